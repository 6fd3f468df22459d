/*
 * Stores, for one cell in one SmallSurface, that surface's column, row, block and up to two cross
 * groups, plus the cell's position relative to the surface. ButtonEx creates and fills these
 * records.
 */
using System.Collections.Generic;
using System.Drawing;

namespace NumberPlaceMakerForm.Surface
{
    public class SmallSurfaceDataInButton
    {
        public SmallSurface SS { get; set; }

        public ColGroup Col { get; set; }
        public RowGroup Row { get; set; }
        public BlockGroup Block { get; set; }
        public CrossGroup Cross1 { get; set; }
        public CrossGroup Cross2 { get; set; }
        /// <summary>
        /// A new list on every read, skipping groups that are null, in the order Col, Row, Block,
        /// Cross1, Cross2.
        /// </summary>
        public List<Group> GetGroupList
        {
            get
            {
                var l = new List<Group>();

                if (this.Col != null)
                {
                    l.Add(this.Col);
                }
                if (this.Row != null)
                {
                    l.Add(this.Row);
                }
                if (this.Block != null)
                {
                    l.Add(this.Block);
                }
                if (this.Cross1 != null)
                {
                    l.Add(this.Cross1);
                }
                if (this.Cross2 != null)
                {
                    l.Add(this.Cross2);
                }
                return l;
            }
        }

        // 相対座標
        public Point pRelativeLocation { get; set; }

        /// <summary>
        /// The groups start null and are filled later. The relative point is the cell's absolute
        /// position minus the surface's, so a cell at (4,3) on a surface at (3,3) gets (1,0).
        /// </summary>
        public SmallSurfaceDataInButton(SmallSurface SS, ButtonEx b)
        {
            this.SS = SS;
            this.Col = null;
            this.Row = null;
            this.Block = null;
            this.Cross1 = null;
            this.Cross2 = null;
            this.pRelativeLocation = new Point(b.pAbsoluteLocation.X - SS.pAbsoluteLocation.X,
                b.pAbsoluteLocation.Y - SS.pAbsoluteLocation.Y);
        }
    }
}
