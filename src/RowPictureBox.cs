/*
 * Draws the row-number strip beside the board as a 20-pixel-wide PictureBox. The nHeight setter
 * renders the numbers 1 to n into one tall bitmap, and ShowScale copies a vertical slice of that
 * bitmap into a smaller image and resizes the control to it. nHeight must be set before ShowScale
 * so that the tall bitmap exists. While the tall bitmap is rebuilt, the control shows a blank
 * placeholder bitmap.
 */
using System.Windows.Forms;
using System.Drawing;

namespace NumberPlaceMakerForm
{
    //ナンバープレースの縦軸
    //ナンバー入力中に段数を変更しやすいように、縮尺可能な仕様。
    public class RowPictureBox:PictureBox
    {
        /// <summary>
        /// Vertical pitch of one number in pixels; row i is drawn at y = 40*i + nMargin + 10, so
        /// row 1 sits at 15 and row 9 at 335.
        /// </summary>
        int nBigButtonSize=40; //初期化
        int nMargin = 5; //マージン調整。中央揃えに調整してください。

        Bitmap BigRowNumberImage;
        Bitmap CurrentImage;

        public RowPictureBox()
        {
            this.Size = new Size(20, 9*nBigButtonSize+40); //20×(9×40+40)
            fCurrentLocation = 0;
            fCurrentHeight = 0;
            // The brushes are assigned before nHeight because the nHeight setter fills its bitmap
            // with BigBackBrush.
            SmallBackBrush = Brushes.LightBlue;
            BigBackBrush = Brushes.LightGreen;
            
            nHeight = 9;
            NowLoadingImage = new Bitmap(this.Size.Width, this.Size.Height);
        }

        private Brush SmallBackBrush;
        private Brush BigBackBrush;

        private int _nHeight;
        public int nHeight
        {
            private get
            { 
                return _nHeight;
            }
            set
            {
                // The control switches to the placeholder before the previous tall bitmap is
                // disposed, so it is not left showing a disposed image.
                Image = NowLoadingImage;
                _nHeight = value;
                if (BigRowNumberImage != null)
                {
                    BigRowNumberImage.Dispose();
                }
                // The height is value*40+40, so 9 rows give 400 px, which matches the size set in
                // the constructor.
                BigRowNumberImage = new Bitmap(20, value * nBigButtonSize+40); //CurrentImageをリサイズすればいいんだけど、ここで改めて大きいのを作る
                Graphics g = Graphics.FromImage(BigRowNumberImage);
                g.FillRectangle(BigBackBrush, g.VisibleClipBounds);
                Font font = new Font("MS UI Gothic",10);
                for (int i = 0; i < value; i++)
                {
                    // Two-digit numbers (10 and up) start at x=2 instead of 5 so they fit in the
                    // 20-pixel width.
                    if (i < 9)
                    {
                        g.DrawString(
                         (i+1).ToString(), font, Brushes.Black, new PointF(5, nBigButtonSize * i + nMargin+10));
                    }
                    else
                    {
                        g.DrawString(
                         (i + 1).ToString(), font, Brushes.Black, new PointF(2, nBigButtonSize * i + nMargin + 10));
                    }
                }
                g.Dispose();
                font.Dispose();
                Image = BigRowNumberImage; //ここからShowScaleを直に呼ばれるので
                this.Invalidate();
            }
        }


        private Bitmap NowLoadingImage;

        float fCurrentLocation;
        float fCurrentHeight;

        public void ShowScale(float fLocation, float fHeight)
        {
            fCurrentLocation = fLocation;
            fCurrentHeight = fHeight;
            // A zero or negative height still stores the values but leaves the current image
            // untouched.
            if(fHeight <= 0)
            {
                return;
            }

            //現在サーフェスに表示されてるやつを読み取る
            try
            {
                //画像の場所を作り直す。
                if(CurrentImage != null){
                    CurrentImage.Dispose();
                }
                CurrentImage = new Bitmap(20, (int)fHeight); //CurrentImageをリサイズすればいいんだけど、ここで改めて大きいのを作る
                this.Size = new Size(20, (int)fHeight);

                Graphics g = Graphics.FromImage(CurrentImage);

                g.FillRectangle(BigBackBrush, g.VisibleClipBounds);

                // The source and destination rectangles are the same size, so the slice starting
                // at y=fLocation is copied 1:1 without scaling; fLocation 80 with fHeight 200
                // shows rows 3 to 7.
                Rectangle rect = new Rectangle(0, (int)fLocation, 20, (int)fHeight);
                Rectangle sizerect = new Rectangle(0, 0, CurrentImage.Size.Width, CurrentImage.Size.Height);
                g.DrawImage(BigRowNumberImage, sizerect, rect, GraphicsUnit.Pixel);
                g.Dispose();
                Image = CurrentImage;
                this.Invalidate();
            }
            catch
            {
                //無視するだけ
            }
        }
    }
}
