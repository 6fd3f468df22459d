/*
 * Shows a horizontal strip of column numbers that can be scrolled. Setting nWidth draws the labels
 * 1 through n onto one wide bitmap with a light green background. ShowScale then copies a slice of
 * that bitmap, starting at a pixel offset, into a new bitmap as wide as the visible area, and
 * resizes the control to match. ShowScale reads the strip that the nWidth setter builds, and the
 * constructor runs that setter once with 9.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace NumberPlaceMakerForm
{
    public class ColPictureBox : PictureBox
    {
        /// <summary>
        /// Width in pixels of one column cell; the strip width and every label position are
        /// multiples of it.
        /// </summary>
        private int nBigButtonSize = 40;
        private int nMargin = 5;

        private Bitmap BigColNumberImage;
        private Bitmap CurrentImage;

        private float fCurrentLocation;
        private float fCurrentWidth;
        private Brush SmallBackBrush;
        private Brush BigBackBrush;

        private Bitmap NowLoadingImage;

        private int _nWidth;

        public ColPictureBox()
        {
            Size = new Size(9 * nBigButtonSize + 40, 20);
            fCurrentLocation = 0.0f;
            fCurrentWidth = 0.0f;

            SmallBackBrush = Brushes.LightBlue;
            BigBackBrush = Brushes.LightGreen;

            // Runs the setter, so the nine-column strip exists and is displayed before ShowScale
            // is first called.
            nWidth = 9;

            NowLoadingImage = new Bitmap(Size.Width, Size.Height);
        }

        public int nWidth
        {
            private get { return _nWidth; }
            set
            {
                Image = NowLoadingImage;

                _nWidth = value;

                if (BigColNumberImage != null)
                {
                    BigColNumberImage.Dispose();
                }
                // One cell per column plus 40 spare pixels, all 20 high; for 9 columns that is 9 *
                // 40 + 40 = 400 pixels wide.
                BigColNumberImage = new Bitmap(value * nBigButtonSize + 40, 20);
                Graphics g = Graphics.FromImage(BigColNumberImage);
                g.FillRectangle(BigBackBrush, g.VisibleClipBounds);

                Font font = new Font("MS UI Gothic", 10.0f);
                for (int i = 0; i < value; i++) 
                {
                    // The label for column i + 1 sits at x = 40 * i + 5 + 14, so column 1 is drawn
                    // at x 19 and column 9 at x 339.
                    g.DrawString((i + 1).ToString(), font, Brushes.Black, new PointF(nBigButtonSize * i + nMargin + 14, 3));
                }
                g.Dispose();
                font.Dispose();

                Image = BigColNumberImage;
                Invalidate();
            }
        }
        public void ShowScale(float fLocation, float fWidth)
        {
            fCurrentLocation = fLocation;
            fCurrentWidth = fWidth;
            // Location and width are recorded even when the width is zero or negative, but then
            // nothing is redrawn and the control keeps its size.
            if (fWidth <= 0.0f)
            {
                return;
            }

            // Any exception thrown while building the slice is swallowed, leaving the control
            // showing whatever Image it had before.
            try
            {
                if (CurrentImage != null)
                {
                    CurrentImage.Dispose();
                }
                CurrentImage = new Bitmap((int)fWidth, 20);
                Size = new Size((int)fWidth, 20);

                Graphics g = Graphics.FromImage(CurrentImage);
                g.FillRectangle(BigBackBrush, g.VisibleClipBounds);


                
                // Source and destination have the same width, so the slice is copied pixel for
                // pixel without scaling; ShowScale(80, 200) copies strip pixels 80 to 279, which
                // hold the labels of columns 3 through 7.
                Rectangle bigRectangle = new Rectangle((int)fLocation, 0, (int)fWidth, 20);
                Rectangle dstRectangle = new Rectangle(0,0, CurrentImage.Size.Width, CurrentImage.Size.Height);

                g.DrawImage(
                    BigColNumberImage,
                    dstRectangle,
                    bigRectangle,
                    GraphicsUnit.Pixel
                    );

                g.Dispose();

                Image = CurrentImage;
                Invalidate();
            }
            catch (Exception)
            {
            }

        }
    }

}
