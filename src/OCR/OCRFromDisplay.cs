/*
 * Captures the primary screen into a bitmap when constructed, then shows that picture as a
 * borderless, topmost, full-screen form on which the user drags a rectangle. Mouse down starts the
 * drag, each mouse move rebuilds the rectangle and repaints, and mouse up clips it to the capture.
 * If the selection is at least 9 pixels each way, mouse up copies that region into the result,
 * sets IsImageOK and closes the form. Escape closes the form without a result. Callers read
 * IsImageOK and GetImage after the form closes, and Dispose releases only the screen capture.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NumberPlaceMakerForm.OCR
{
    /// <summary>
    /// 画面を撮影し、ナンプレの範囲をドラッグで選択させるフォーム
    /// </summary>
    public class OCRFromDisplay : Form
    {
        /// <summary>
        /// 撮影した画面
        /// </summary>
        private Bitmap ScreenImage;
        /// <summary>
        /// ドラッグ開始位置
        /// </summary>
        private Point pStart;
        /// <summary>
        /// 選択中の範囲
        /// </summary>
        private Rectangle SelectedRectangle = Rectangle.Empty;
        /// <summary>
        /// True from mouse down until mouse up; it gates move handling and the drawing of the red
        /// selection frame.
        /// </summary>
        private bool bDragging = false;
        private Bitmap ResultImage;

        /// <summary>
        /// 範囲の選択が確定したか
        /// </summary>
        public bool IsImageOK { get; private set; }

        public OCRFromDisplay()
        {
            Rectangle Bounds = Screen.PrimaryScreen.Bounds;
            ScreenImage = new Bitmap(Bounds.Width, Bounds.Height);
            using (Graphics g = Graphics.FromImage(ScreenImage))
            {
                g.CopyFromScreen(Bounds.Location, Point.Empty, Bounds.Size);
            }

            this.Text = "画面から読み込み";
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            // The form covers exactly the captured area with no border, so client coordinates
            // match pixel positions in ScreenImage one to one.
            this.Bounds = Bounds;
            this.TopMost = true;
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.Cursor = Cursors.Cross;
            IsImageOK = false;
        }

        /// <summary>
        /// 選択された範囲の画像を返す
        /// </summary>
        public Bitmap GetImage()
        {
            // Stays null until a selection of at least 9 by 9 pixels has been confirmed.
            return ResultImage;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(ScreenImage, Point.Empty);
            // A fixed 560 by 24 banner is painted over the capture so the instruction text stays
            // readable on any background.
            e.Graphics.FillRectangle(Brushes.LightYellow, 0, 0, 560, 24);
            e.Graphics.DrawString("ナンプレの枠をドラッグで囲んでください。(Escキーで中止)", this.Font, Brushes.Black, 4, 5);
            if (bDragging)
            {
                e.Graphics.DrawRectangle(Pens.Red, SelectedRectangle);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            bDragging = true;
            pStart = e.Location;
            SelectedRectangle = new Rectangle(e.Location, Size.Empty);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!bDragging)
            {
                return;
            }
            // Min and max keep width and height positive whichever way the mouse goes; a drag from
            // (100,100) to (40,150) gives left 40, top 100, width 60, height 50.
            SelectedRectangle = Rectangle.FromLTRB(
                System.Math.Min(pStart.X, e.X), System.Math.Min(pStart.Y, e.Y),
                System.Math.Max(pStart.X, e.X), System.Math.Max(pStart.Y, e.Y));
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!bDragging)
            {
                return;
            }
            // Applies the release point, since the last move event may not have been at that
            // position.
            OnMouseMove(e);
            bDragging = false;
            // Drags that leave the captured area can give coordinates outside it, so the rectangle
            // is clipped before Clone uses it.
            SelectedRectangle.Intersect(new Rectangle(Point.Empty, ScreenImage.Size));
            // A plain click or a tiny drag is discarded; the form stays open, and because
            // bDragging is now false the repaint removes the red frame.
            if (SelectedRectangle.Width < 9 || SelectedRectangle.Height < 9)
            {
                Invalidate();
                return;
            }
            ResultImage = ScreenImage.Clone(SelectedRectangle, ScreenImage.PixelFormat);
            IsImageOK = true;
            Close();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                // Closing here leaves IsImageOK false and ResultImage unset.
                Close();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ScreenImage.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
