/*
 * Draws a grid of numbered picture-box buttons, one cell for each value from 1 to nSize, where
 * nSize is read from the form's BS, plus a final eraser cell. The grid is laid out ten cells per
 * row. The constructor paints a gray, all-disabled picture once into UnabledImage and copies it
 * into CurrentImage, which is what the control shows. SetAvailableNumber restores CurrentImage
 * from that background, then recolors the allowed and selected values. A click is turned into a
 * cell value and handed to the subclass's InputProcessor, with the eraser sent as 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace NumberPlaceMakerForm.PlayMode
{
    /// <summary>
    /// プレイモードのフォーム用ボタンの基底クラス
    /// </summary>
    public abstract class PlayModeButtonBase : PictureBox
    {
        /// <summary>
        /// 親フォーム
        /// </summary>
        protected PlayModeInputForm PMIF
        { get; private set; }
        /// <summary>
        /// ボタンサイズ
        /// </summary>
        protected int nButtonSize
        {
            get
            {
                // Cell edge length in pixels; every position calculation below multiplies by this.
                return 30;
            }
        }
        /// <summary>
        /// ボタンの余白
        /// </summary>
        protected int nMargin
        {
            get
            {
                // Padding in pixels around the grid; coordinates are offset by this before
                // dividing by the cell size.
                return 5;
            }
        }
        /// <summary>
        /// ナンバリーの最大値+1
        /// </summary>
        protected int nNumberOfButtons
        { get; private set; }

        /// <summary>
        /// 現在選択できる値に色をつけて表示する画像
        /// </summary>
        protected Bitmap CurrentImage;
        /// <summary>
        /// 全ての値を灰色で表示する背景画像
        /// </summary>
        protected Bitmap UnabledImage;

        /// <summary>
        /// Button作成
        /// </summary>
        /// <param name="PMIF">親フォーム</param>
        public PlayModeButtonBase(PlayModeInputForm PMIF)
        {
            this.PMIF = PMIF;
            // One more than the value count, so the last cell is the eraser. For example, nSize 16
            // gives 17 cells.
            nNumberOfButtons = PMIF.BS.nSize + 1;
            // The control is always ten cells wide; row count is (n-1)/10+1. With 17 cells that is
            // 2 rows, so the size is 310×70.
            this.Size = new System.Drawing.Size(
                nMargin * 2 + nButtonSize * 10,
                nMargin * 2 + nButtonSize * ((nNumberOfButtons - 1) / 10 + 1));

            // With fewer than ten cells, the bitmap is only as wide as the cells used. For
            // example, 5 cells gives a width of 5+2+150=157. Otherwise it spans all ten columns.
            if (nNumberOfButtons / 10 == 0)
            {
                UnabledImage
                    = new Bitmap(nMargin + 2 + nButtonSize * nNumberOfButtons,
                nMargin * 2 + nButtonSize * ((nNumberOfButtons - 1) / 10 + 1));
            }
            else
            {
                UnabledImage
                    = new Bitmap(nMargin + 2 + nButtonSize * 10,
                    nMargin * 2 + nButtonSize * ((nNumberOfButtons - 1) / 10 + 1));
            }
            //行の数からサイズ設定する

            Graphics g = Graphics.FromImage(UnabledImage);
            g.FillRectangle(Brushes.Transparent, g.VisibleClipBounds);
            // The khaki background always covers ten columns across every row; unused cells in the
            // last row are whitened further down.
            g.FillRectangle(Brushes.DarkKhaki, nMargin, nMargin,
                nButtonSize * 10,
                nButtonSize * ((nNumberOfButtons - 1) / 10 + 1));//背景を塗りつぶす
            Pen p = new Pen(Brushes.Black, 3F);
            // Eleven vertical lines bound the ten columns.
            for (int i = 0; i <= 10; ++i)
            {
                g.DrawLine(p, nMargin + nButtonSize * i, nMargin,
                    nMargin + nButtonSize * i,
                    nMargin + nButtonSize * ((nNumberOfButtons - 1) / 10 + 1));
            }//縦太線
            // Horizontal lines run from row 0 through the row count, so each row gets a top and a
            // bottom edge.
            for (int i = 0; i <= (nNumberOfButtons - 1) / 10 + 1; ++i)
            {
                g.DrawLine(p, nMargin, nMargin + nButtonSize * i,
                nMargin + nButtonSize * 10,
                    nMargin + nButtonSize * i);
            }//横太線
            if (nNumberOfButtons % 10 != 0)
            {
                // Whitens the unused tail of the last row. With 17 cells, 17%10=7, so the fill
                // starts after column 7 at x=217 and y=35 and is 90 wide. The +2 keeps the grid
                // line at that cell's left edge.
                g.FillRectangle(Brushes.White, nMargin + nButtonSize * (nNumberOfButtons % 10) + 2,
                    nMargin + nButtonSize * ((nNumberOfButtons - 1) / 10),
                    nButtonSize * (10 - nNumberOfButtons % 10),
                    nButtonSize + 2);
            }
            //端数は白く塗りつぶす
            Font f = new Font("MS UI Gothic", 14F, FontStyle.Bold);
            for (int i = 1; i <= nNumberOfButtons; ++i)
            {
                // The x offsets differ so the labels look centred: +3 for the wide eraser glyph,
                // +4 for two digits, +8 for one digit.
                if (i == nNumberOfButtons)
                {
                    g.DrawString("消", f, Brushes.Gray,
                        new PointF(nMargin + nButtonSize * ((i - 1) % 10) + 3,
                        nMargin + nButtonSize * ((i - 1) / 10) + 6));
                }//消しゴムは文字を「消」にする
                else if (i >= 10)
                {
                    g.DrawString(i.ToString(), f, Brushes.Gray,
                        new PointF(nMargin + nButtonSize * ((i - 1) % 10) + 4,
                            nMargin + nButtonSize * ((i - 1) / 10) + 6));
                }//2桁は桁数を調整して文字を置く
                else
                {
                    g.DrawString(i.ToString(), f, Brushes.Gray,
                        new PointF(nMargin + nButtonSize * ((i - 1) % 10) + 8,
                            nMargin + nButtonSize * ((i - 1) / 10) + 6));
                }//それ以外は中寄せで文字を置く
            }
            //番号を書き込む
            p.Dispose();
            f.Dispose();
            g.Dispose();

            // CurrentImage is a separate copy, so later drawing on it leaves UnabledImage intact
            // as the background to restore.
            CurrentImage = new Bitmap(UnabledImage);
            this.Image = CurrentImage;
            this.Click += PlayModeButtonBase_Click;
        }



        void PlayModeButtonBase_Click(object sender, EventArgs e)
        {
            // The mouse position is taken at click time and converted to control coordinates,
            // because Click carries no position.
            Point P = this.PointToClient(Control.MousePosition);
            int PosX = (P.X - nMargin) / nButtonSize;
            // Row times ten plus column, 1-based. For example, a click at (100,40) gives
            // PosX=95/30=3 and row 35/30=1, so Val=14.
            int Val = (P.Y - nMargin) / nButtonSize * 10 + PosX + 1;
            // Values past the last cell, or clicks in the right margin, are ignored.
            if (Val > nNumberOfButtons || Val < 0 || PosX >= 10) return;
            //縁などのクリック時の処理はしない
            if (Val == nNumberOfButtons)
            {
                // The eraser cell is reported as 0, not as its position number.
                InputProcessor(0);
                return;
            }//消しゴムの値は0
            InputProcessor(Val);
        }

        protected abstract void InputProcessor(int nInput);

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // The bitmaps are released only on explicit disposal, after the base control has
                // been disposed.
                CurrentImage.Dispose();
                UnabledImage.Dispose();
            }
        }

        public void SetAvailableNumber(List<int> EnableNumberList, int nSelectedNumber)
        {
            Graphics g = Graphics.FromImage(CurrentImage);

            // Repaints the gray background over the previous highlight state before new colors are
            // applied.
            g.DrawImage(UnabledImage, new Point(0,0));//背景を元に戻す
            Font f = new Font("MS UI Gothic", 14F, FontStyle.Bold);
            // A nonzero selected value is forced into the enabled set so it is always highlighted.
            // The caller's list is modified in place.
            if (nSelectedNumber != 0 && EnableNumberList.Contains(nSelectedNumber) == false)
            {
                EnableNumberList.Add(nSelectedNumber);
            }
            foreach (int i in EnableNumberList)
            {
                // Only values below 26 are highlighted; others keep the gray background.
                if (i < 26)
                {
                    if (nSelectedNumber != i)
                    {
                        // Fills are inset by 2 pixels and are 27 wide, so the 3-pixel grid lines
                        // stay visible. The selected value is coral and the others are khaki.
                        g.FillRectangle(Brushes.Khaki,
                        nMargin + nButtonSize * ((i - 1) % 10) + 2, nMargin + nButtonSize * ((i - 1) / 10) + 2,
                        nButtonSize - 3, nButtonSize - 3);
                    }
                    else
                    {
                        g.FillRectangle(Brushes.Coral,
                        nMargin + nButtonSize * ((i - 1) % 10) + 2, nMargin + nButtonSize * ((i - 1) / 10) + 2,
                        nButtonSize - 3, nButtonSize - 3);
                    }
                    if (i >= 10)
                    {
                        g.DrawString(i.ToString(), f, Brushes.Black,
                            new PointF(nMargin + nButtonSize * ((i - 1) % 10) + 4,
                            nMargin + nButtonSize * ((i - 1) / 10) + 6));
                    }
                    else
                    {
                        g.DrawString(i.ToString(), f, Brushes.Black,
                            new PointF(nMargin + nButtonSize * ((i - 1) % 10) + 8,
                            nMargin + nButtonSize * ((i - 1) / 10) + 6));
                    }
                }
            }
            // The eraser cell is always highlighted in khaki, whatever values are enabled.
            g.FillRectangle(Brushes.Khaki,
                nMargin + nButtonSize * ((nNumberOfButtons - 1) % 10) + 2,
                nMargin + nButtonSize * ((nNumberOfButtons - 1) / 10) + 2,
                nButtonSize - 3, nButtonSize - 3);
            g.DrawString("消", f, Brushes.Black,
                new PointF(nMargin + nButtonSize * ((nNumberOfButtons - 1) % 10) + 3,
                nMargin + nButtonSize * ((nNumberOfButtons - 1) / 10) + 6));
            this.Image = CurrentImage;
            // Invalidate forces a repaint, since the same bitmap object was redrawn in place.
            this.Invalidate();
            g.Dispose();
            f.Dispose();
        }
    }
}
