/*
 * Draws a puzzle grid held in BS into off-screen bitmaps and shows one of them as this
 * PictureBox's Image. SetBS builds a blank grid with cell borders. DrawCell then paints each
 * flagged cell onto three working images: question plus answer, candidates, and question only.
 * Once their output copies exist, it mirrors the cell onto them over a selection color, and Mode
 * or a temporary bitmap decides which output ReviseImages shows. Play mode (StartPlayMode, the
 * PlayMode* methods, PlayModeInvalidate, EndPlayMode) swaps in a stack of transparent layers
 * composited into one displayed bitmap. Navigation drawing clones the candidate image, tints cells
 * and candidates, and routes link lines over arrLineData, a grid of three by three slots per cell
 * whose counts make later lines and labels avoid earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using NumberPlaceMakerForm.Surface;
using NumberPlaceMakerForm.Surface.Navigation;

namespace NumberPlaceMakerForm
{
    /// <summary>
    /// All pixel arithmetic in this class uses one layout: cell (X,Y) starts at nMargin +
    /// nBigButtonSize*X horizontally and nMargin + nBigButtonSize*Y vertically, and its interior is
    /// drawn from 2 pixels inside that corner.
    /// </summary>
    public class OutputSystem : PictureBox
    {
        /// <summary>
        /// Fixes the layout at 40-pixel cells with a 5-pixel margin and precomputes the in-cell
        /// reference points; nothing here touches BS, so SetBS has to run before any drawing method
        /// or mouse handler is used.
        /// </summary>
        public OutputSystem()
        {
            // InitializeComponent attaches the MouseMove handler; the Click handler is attached a
            // few lines below.
            InitializeComponent();
            this.nMargin = 5;
            this.nBigButtonSize = 40;
            // BigFont is used for given and answered digits in every image; candidate digits use
            // PossibilityFont, which SetBS chooses per board size.
            this.BigFont = new Font("MS UI Gothic", 25, FontStyle.Bold);

            this.Click += new EventHandler(OutputSystem_Click);

            #region PointData
            // Offsets are from a cell's top-left corner without the margin. With nBigButtonSize
            // 40, the corners sit at 2 and 39, the center is (20,20) because 2 + 37/2 = 20, and
            // the Special points sit at height 2 + (int)(37 * 0.79) = 31, so LeftSpecial is
            // (2,31), RightSpecial (39,31) and TopSpecial (20,2).
            this.sSmallLeftTop = new Size(2, 2);
            this.sSmallRightTop = new Size(this.nBigButtonSize - 1, 2);
            this.sSmallRightBottom = new Size(this.nBigButtonSize - 1, this.nBigButtonSize - 1);
            this.sSmallLeftBottom = new Size(2, this.nBigButtonSize - 1);
            this.sSmallCenter = new Size(2 + (this.nBigButtonSize - 3) / 2, 2 + (this.nBigButtonSize - 3) / 2);
            this.sSmallLeftSpecial = new Size(2, 2 + (int)((this.nBigButtonSize - 3) * 0.79));
            this.sSmallRightSpecial = new Size(this.nBigButtonSize - 1, 2 + (int)((this.nBigButtonSize - 3) * 0.79));
            this.sSmallTopSpecial = new Size(2 + (this.nBigButtonSize - 3) / 2, 2);

            // The sBig* points use the same formulas as the sSmall* set; DrawNavigation adds them
            // to a cell corner to cut the cell into one to four colored regions.
            this.sBigLeftTop = new Size(2, 2);
            this.sBigRightTop = new Size(this.nBigButtonSize - 1, 2);
            this.sBigRightBottom = new Size(this.nBigButtonSize - 1, this.nBigButtonSize - 1);
            this.sBigLeftBottom = new Size(2, this.nBigButtonSize - 1);
            this.sBigCenter = new Size(2 + (this.nBigButtonSize - 3) / 2, 2 + (this.nBigButtonSize - 3) / 2);
            this.sBigLeftSpecial = new Size(2, 2 + (int)((this.nBigButtonSize - 3) * 0.79));
            this.sBigRightSpecial = new Size(this.nBigButtonSize - 1, 2 + (int)((this.nBigButtonSize - 3) * 0.79));
            this.sBigTopSpecial = new Size(2 + (this.nBigButtonSize - 3) / 2, 2);
            #endregion

            // The loading bitmap takes the control's Size at construction time, before SetBS
            // resizes the control to BigPicBoxSize.
            this.NowLoadingImage = new Bitmap(this.Size.Width, this.Size.Height);
            Graphics g = Graphics.FromImage(this.NowLoadingImage);
            g.FillRectangle(Brushes.LightSeaGreen, 0, 0, Size.Width, Size.Height);
            g.DrawString("Now Loading...", new Font("MS UI Gothic", 20), Brushes.Black, new Point((int)(this.Size.Width * 0.9), (int)(this.Size.Height * 0.4)));
            g.Dispose();
        }

        #region Internal Variable

        /// <summary>
        /// Assigned only in SetBS; every drawing method and both mouse handlers dereference it, so
        /// none of them can run before the first SetBS call.
        /// </summary>
        Surface.BigSurface BS = null;			        //問題データへの参照

        Bitmap NowLoadingImage = null;			        //Now Loading画

        /// <summary>
        /// Lives only between StartPlayMode and EndPlayMode: cloned from QCurrentImage at start,
        /// updated per cell by PlayModeDrawCell, disposed at the end.
        /// </summary>
        Bitmap PlayModeCurrentImage = null;		        //プレイモードで使用する，元になる画像

        /// <summary>
        /// Overlay layer for candidate circles drawn by PlayModeDrawOutput and erased by the
        /// PlayModeDeleteOutput overloads; it starts fully transparent.
        /// </summary>
        Bitmap PlayModeOutputImage = null;		        //プレイモードで使用する，出力用の画像
        /// <summary>
        /// Overlay layer for the green circle or purple cross of PlayModeDrawResult, erased per
        /// cell by PlayModeClearResult.
        /// </summary>
        Bitmap PlayModeResultImage = null;
        /// <summary>
        /// Overlay layer holding the selection color of the selected cell, maintained by
        /// PlayModeReviseSelect.
        /// </summary>
        Bitmap PlayModeSelectImage = null;

        /// <summary>
        /// PlayModeInvalidate redraws the four play-mode layers into this bitmap, and StartPlayMode
        /// makes it the displayed Image.
        /// </summary>
        Bitmap PlayModeRealOutputimage = null;	        //実際に出力している画像

        /// <summary>
        /// One cell-sized tile with every candidate drawn in blue at the same in-cell position
        /// DrawCell uses; PlayModeDrawOutput cuts one candidate's square out of it.
        /// </summary>
        Bitmap PossibilityImageForPlayMode = null;      //プレイモードで使用する，可能性表示の数字画像

        OutputMode _Mode;
        /// <summary>
        /// Changing the value re-selects the displayed image through ReviseImages; assigning the
        /// current value returns early and does not repaint.
        /// </summary>
        public OutputMode Mode
        {
            get
            {
                return this._Mode;
            }
            set
            {
                if (this._Mode == value)
                {
                    return;
                }
                this._Mode = value;
                this.ReviseImages();
            }
        }

        /// <summary>
        /// White grid with crossed cells pre-filled light gray and all border lines; SetBS copies
        /// it into every working and output image of the board.
        /// </summary>
        Bitmap BlankImage;

        /// <summary>
        /// 可能性表示画像（編集画面）
        /// </summary>
        Bitmap PossibilityCurrentImage = null;

        /// <summary>
        /// 可能性表示画像（出力用）
        /// </summary>
        Bitmap PossibilityOutputImage = null;

        /// <summary>
        /// Working image with given digits in black and answers in blue on plain cell backgrounds;
        /// DrawCell copies each cell from here into QAOutputImage over the selection color.
        /// </summary>
        Bitmap QACurrentImage;
        /// <summary>
        /// 問･答を出力するときの，本来の大きさの画像。訂正可能
        /// </summary>
        public Bitmap QAOutputImage { get; private set; }

        /// <summary>
        /// Working image with given digits only; answers and candidates are never drawn here, and
        /// StartPlayMode starts play mode from it.
        /// </summary>
        Bitmap QCurrentImage;
        /// <summary>
        /// Output counterpart of QCurrentImage, shown for OutputMode.QuestionOnly.
        /// </summary>
        Bitmap QOutputImage;
        /// <summary>
        /// 大きいパネルの大きさ
        /// </summary>
        public int nBigButtonSize { get; private set; }

        /// <summary>
        /// Computed in the constructor with the same values as the sBig* points; nothing in this
        /// class reads them.
        /// </summary>
        Size sSmallLeftTop;
        Size sSmallRightTop;
        Size sSmallRightBottom;
        Size sSmallLeftBottom;
        Size sSmallCenter;
        Size sSmallLeftSpecial;
        Size sSmallRightSpecial;
        Size sSmallTopSpecial;

        /// <summary>
        /// Corner, center and Special offsets used by DrawNavigation to split a tinted cell into
        /// regions.
        /// </summary>
        Size sBigLeftTop;
        Size sBigRightTop;
        Size sBigRightBottom;
        Size sBigLeftBottom;
        Size sBigCenter;
        Size sBigLeftSpecial;
        Size sBigRightSpecial;
        Size sBigTopSpecial;


        /// <summary>
        /// Pixels between the control edge and the grid; added to every cell coordinate when
        /// drawing and subtracted when converting mouse positions to cells.
        /// </summary>
        public int nMargin { get; private set; }
        /// <summary>
        /// When non-null, ReviseImages shows this bitmap instead of any mode image, and
        /// bForbitModeChange reports true.
        /// </summary>
        Bitmap BigBitmapTemp;
        /// <summary>
        /// 大きいパネルの文字のフォント
        /// </summary>
        Font BigFont;
        /// <summary>
        /// 可能性表示のフォント
        /// </summary>
        Font PossibilityFont;

        /// <summary>
        /// 大きい方の画像の大きさ
        /// </summary>
        Size BigPicBoxSize;

        /// <summary>
        /// Holds the Image that StartPlayMode replaces, so EndPlayMode can put it back.
        /// </summary>
        Image ImageTempForPlayMode;
        /// <summary>
        /// Slot grid three times finer than the board on each axis: slot (X*3+c, Y*3+r) is column c
        /// and row r of cell (X,Y), matching candidates laid out three per row. A slot's value
        /// counts use: set to 1 for the candidates a link joins, +1 for each routed line passing
        /// through it, and +2 for each number label.
        /// </summary>
        int[,] arrLineData;
        /// <summary>
        /// Gets one ConnectionData for every DrawLine call; FormatArrLineData replaces it with an
        /// empty list.
        /// </summary>
        List<ConnectionData> ConnectionLit;

        public DrawObject DO { get; set; }
        /// <summary>
        /// True exactly while SetTempImage has a bitmap in place, meaning a Mode change would not
        /// alter the displayed image.
        /// </summary>
        public bool bForbitModeChange
        {
            get
            {
                return (this.BigBitmapTemp != null);
            }
        }
        #endregion

        #region Function
        /// <summary>
        /// Rebuilds all board bitmaps for a new BS. It shows the loading image, disposes the
        /// previous board bitmaps and candidate font, builds BlankImage and the working images,
        /// draws every cell, then creates the output copies and resizes the control. Last it builds
        /// the play-mode candidate tile. The output copies are created after DrawAll so that they
        /// start with every cell already drawn.
        /// </summary>
        public void SetBS(BigSurface BS)
        {
            // The displayed Image is switched to the loading bitmap before the old output bitmaps,
            // one of which may be on display, are disposed below.
            this.Image = this.NowLoadingImage;

            //画像のもろもろを吹っ飛ばす
            #region Dispose
            if (this.BlankImage != null)
            {
                this.BlankImage.Dispose();
                this.BlankImage = null;
            }


            if (QACurrentImage != null)
            {
                this.QACurrentImage.Dispose();
                this.QACurrentImage = null;
            }
            if (QAOutputImage != null)
            {
                this.QAOutputImage.Dispose();
                this.QAOutputImage = null;
            }


            if (QCurrentImage != null)
            {
                this.QCurrentImage.Dispose();
                this.QCurrentImage = null;
            }
            if (QOutputImage != null)
            {
                this.QOutputImage.Dispose();
                this.QOutputImage = null;
            }

            if (PossibilityCurrentImage != null)
            {
                this.PossibilityCurrentImage.Dispose();
                this.PossibilityCurrentImage = null;
            }
            if (PossibilityOutputImage != null)
            {
                this.PossibilityOutputImage.Dispose();
                this.PossibilityOutputImage = null;
            }
            if (PossibilityFont != null)
            {
                this.PossibilityFont.Dispose();
                this.PossibilityFont = null;
            }

            if (PossibilityImageForPlayMode != null)
            {
                this.PossibilityImageForPlayMode.Dispose();
                this.PossibilityImageForPlayMode = null;
            }
            #endregion

            this.BS = BS;

            // Board width and height in cells times nBigButtonSize plus 10, which is nMargin on
            // both sides; a 9×9 board gives 9*40+10 = 370 by 370 pixels.
            this.BigPicBoxSize = new Size(this.BS.SurfaceSize.Width * this.nBigButtonSize + 10, this.BS.SurfaceSize.Height * this.nBigButtonSize + 10);
            //Make blank image （問題用）
            this.BlankImage = new Bitmap(this.BigPicBoxSize.Width, this.BigPicBoxSize.Height);
            // This Graphics stays open through the border loop and is disposed only after every
            // cell's lines are drawn.
            Graphics g = Graphics.FromImage(this.BlankImage);
            g.FillRectangle(Brushes.White, g.VisibleClipBounds);
            // Candidate font size by nSize: 16 for 4, 11 for 5 to 9, 10 for 16, 9 for 25. Sizes 10
            // to 15 and any unlisted value leave PossibilityFont null, and the candidate-drawing
            // switches below and in DrawCell draw nothing for those sizes.
            switch (this.BS.nSize)
            {
                case 4:
                    this.PossibilityFont = new Font("MS UI Gothic", 16);
                    break;
                case 5:
                    this.PossibilityFont = new Font("MS UI Gothic", 11);
                    break;
                case 6:
                    this.PossibilityFont = new Font("MS UI Gothic", 11);
                    break;
                case 7:
                    this.PossibilityFont = new Font("MS UI Gothic", 11);
                    break;
                case 8:
                    this.PossibilityFont = new Font("MS UI Gothic", 11);
                    break;
                case 9:
                    this.PossibilityFont = new Font("MS UI Gothic", 11);
                    break;
                case 10:
                    break;
                case 11:
                    break;
                case 12:
                    break;
                case 13:
                    break;
                case 14:
                    break;
                case 15:
                    break;
                case 16:
                    this.PossibilityFont = new Font("MS UI Gothic", 10);
                    break;
                case 25:
                    this.PossibilityFont = new Font("MS UI Gothic", 9);
                    break;

            }

            // A 3-pixel pen for the outer top and left edges and for Thick cell edges, and a
            // 1-pixel pen for Thin edges.
            Pen boldPen = new Pen(Color.Black, 3);
            Pen thinPen = new Pen(Color.Black, 1);

            // Visits every position of the board rectangle, including null cells, because the
            // right and bottom edge data is read for every position.
            for (int X = 0; X < this.BS.SurfaceSize.Width; X++)
            {
                for (int Y = 0; Y < this.BS.SurfaceSize.Height; Y++)
                {
                    if (this.BS.arrButton[X, Y] != null)
                    {
                        // Crossed cells are filled light gray over a 37×37 square starting 2
                        // pixels inside the cell, leaving room for the border lines.
                        if (this.BS.arrButton[X, Y].bCrossButton)
                        {
                            g.FillRectangle(Brushes.LightGray, (this.nBigButtonSize * X) + this.nMargin + 2, (this.nBigButtonSize * Y) + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3);
                        }
                    }
                    // The outer top edge is drawn only above row-0 cells that exist, and the outer
                    // left edge only beside column-0 cells. Right and bottom edges, including the
                    // board's outer right and bottom, come only from arrRightLineData and
                    // arrBottomLineData.
                    if (Y == 0 && this.BS.arrButton[X, 0] != null)
                    {
                        g.DrawLine(boldPen, this.nMargin + X * this.nBigButtonSize, this.nMargin, this.nMargin + (X + 1) * this.nBigButtonSize, this.nMargin);
                    }
                    if (X == 0 && this.BS.arrButton[0, Y] != null)
                    {
                        g.DrawLine(boldPen, this.nMargin, this.nMargin + Y * this.nBigButtonSize, this.nMargin, this.nMargin + (Y + 1) * this.nBigButtonSize);
                    }


                    LineData ld = default(LineData);
                    // The right edge of cell (X,Y) runs at x = nMargin + (X+1)*40, from y =
                    // nMargin + Y*40 to nMargin + (Y+1)*40; LineData values other than Thin and
                    // Thick draw nothing.
                    ld = this.BS.arrRightLineData[X, Y];
                    switch (ld)
                    {
                        case LineData.Thin:
                            g.DrawLine(thinPen, this.nMargin + (X + 1) * this.nBigButtonSize, this.nMargin + Y * this.nBigButtonSize, this.nMargin + (X + 1) * this.nBigButtonSize, this.nMargin + (Y + 1) * this.nBigButtonSize);
                            break;
                        case LineData.Thick:
                            g.DrawLine(boldPen, this.nMargin + (X + 1) * this.nBigButtonSize, this.nMargin + Y * this.nBigButtonSize, this.nMargin + (X + 1) * this.nBigButtonSize, this.nMargin + (Y + 1) * this.nBigButtonSize);
                            break;
                    }
                    // The bottom edge works the same way along y = nMargin + (Y+1)*40.
                    ld = this.BS.arrBottomLineData[X, Y];
                    switch (ld)
                    {
                        case LineData.Thin:
                            g.DrawLine(thinPen, this.nMargin + X * this.nBigButtonSize, this.nMargin + (Y + 1) * this.nBigButtonSize, this.nMargin + (X + 1) * this.nBigButtonSize, this.nMargin + (Y + 1) * this.nBigButtonSize);
                            break;
                        case LineData.Thick:
                            g.DrawLine(boldPen, this.nMargin + X * this.nBigButtonSize, this.nMargin + (Y + 1) * this.nBigButtonSize, this.nMargin + (X + 1) * this.nBigButtonSize, this.nMargin + (Y + 1) * this.nBigButtonSize);
                            break;
                    }
                }
            }

            // The pens and the BlankImage Graphics are released before the copies below are taken
            // from BlankImage.
            g.Dispose();
            boldPen.Dispose();
            thinPen.Dispose();

            //画像関連

            this.QACurrentImage = new Bitmap(this.BlankImage);
            // Each working image is its own copy of the blank grid, so drawing on one never shows
            // in another.
            this.PossibilityCurrentImage = new Bitmap(this.BlankImage);

            this.QCurrentImage = new Bitmap(this.BlankImage);
            // QOutputImage is created here, before DrawAll, while QAOutputImage and
            // PossibilityOutputImage are copied after it. DrawCell's output branch needs all three
            // outputs to exist, so it is skipped during this DrawAll.
            this.QOutputImage = new Bitmap(this.BlankImage);

            // Draws every cell whose bNeedToReviseDisplay is set onto the three working images.
            this.DrawAll();

            // The output images start as plain copies of the drawn working images, so no cell
            // carries a selection color yet.
            this.QAOutputImage = new Bitmap(this.QACurrentImage);
            this.PossibilityOutputImage = new Bitmap(this.PossibilityCurrentImage);

            // Shows the output matching Mode and then sizes the control to the whole grid
            // including its margins.
            this.ReviseImages();
            this.Size = this.BigPicBoxSize;

            //プレイモード関連
            this.PossibilityImageForPlayMode = new Bitmap(this.nBigButtonSize, this.nBigButtonSize);
            // The tile is white and nBigButtonSize square; candidates are drawn in blue so that
            // PlayModeDrawOutput can remap blue to any text color.
            g = Graphics.FromImage(this.PossibilityImageForPlayMode);
            g.FillRectangle(Brushes.White, 0, 0, this.nBigButtonSize, this.nBigButtonSize);

            // Same positions as the candidate switch in DrawCell. For nSize 9, candidate 5 (Y = 4)
            // lands at x = 12*(4%3)+4 = 16 and y = 12*(4/3)+1 = 13.
            switch (this.BS.nSize)
            {
                case 4:
                    for (int Y = 0; Y < 4; Y++)
                    {
                        // Four candidates in a 2×2 layout with a 17-pixel pitch; candidate 4 (Y =
                        // 3) lands at (20,20).
                        g.DrawString((Y + 1).ToString(), PossibilityFont, Brushes.Blue, new PointF(17 * (Y % 2) + 3, 17 * (Y / 2) + 3));
                    }
                    break;
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                    for (int Y = 0; Y < this.BS.nSize; Y++)
                    {
                        g.DrawString((Y + 1).ToString(), PossibilityFont, Brushes.Blue, new PointF(12 * (Y % 3) + 4, 12 * (Y / 3) + 1));
                    }
                    break;
                case 10:
                    break;
                case 11:
                    break;
                case 12:
                    break;
                case 13:
                    break;
                case 14:
                    break;
                case 15:
                    break;
                case 16:
                    for (int Y = 0; Y < 16; Y++)
                    {
                        // Sixteen candidates are drawn as asterisks in a 4×4 layout with a 9-pixel
                        // pitch; position k is at (9*(k%4)+3, 9*(k/4)+1).
                        g.DrawString("*", PossibilityFont, Brushes.Blue, new PointF(9 * (Y % 4) + 3, 9 * (Y / 4) + 1));
                    }
                    break;
                case 25:
                    for (int Y = 0; Y < 25; Y++)
                    {
                        // Twenty-five candidates are drawn as asterisks in a 5×5 layout with a
                        // 7-pixel pitch.
                        g.DrawString("*", PossibilityFont, Brushes.Blue, new PointF(7 * (Y % 5) + 2, 7 * (Y / 5) + 1));
                    }
                    break;
            }
            g.Dispose();
        }


        /// <summary>
        /// Uses the current cursor position rather than the event arguments, converted to client
        /// coordinates, then divides by the cell size. A click at x = 90 gives (90-5)/40 = 2.
        /// Integer division truncates toward zero, so margin pixels 0 to 4 give -4/40 = 0 and also
        /// map to index 0. A click in the far margin can give an index equal to the board width.
        /// </summary>
        void OutputSystem_Click(object sender, EventArgs e)
        {
            Point pPoint = this.PointToClient(System.Windows.Forms.Control.MousePosition);
            this.BS.SelectButton((pPoint.X - this.nMargin) / this.nBigButtonSize, (pPoint.Y - this.nMargin) / this.nBigButtonSize);
        }
        /// <summary>
        /// Acts only while BS.DW.CurrentFormState is Navigation, and then forwards the cell under
        /// the cursor on every mouse move, using the same conversion as the click handler.
        /// </summary>
        void OutputSystem_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.BS.DW.CurrentFormState == FormState.Navigation)
            {
                Point pPoint = this.PointToClient(System.Windows.Forms.Control.MousePosition);
                this.BS.SetInputButton((pPoint.X - this.nMargin) / this.nBigButtonSize, (pPoint.Y - this.nMargin) / this.nBigButtonSize);
            }
        }

        #region Draw Images

        #region Methods for Mode PlayMode False

        /// <summary>
        /// 問題モード用画像の再描画
        /// </summary>
        public void DrawAll()
        {
            // Passes false so DrawCell does not invalidate per cell; the single Invalidate after
            // the loop repaints once. Null cells are skipped, and DrawCell itself skips cells
            // whose bNeedToReviseDisplay is false.
            for (int X = 0; X < this.BS.SurfaceSize.Width; X++)
                for (int Y = 0; Y < this.BS.SurfaceSize.Height; Y++)
                {
                    if (this.BS.arrButton[X, Y] != null)
                    {
                        this.DrawCell(this.BS.arrButton[X, Y], false);
                    }
                }
            this.Invalidate();
        }

        /// <summary>
        /// セルの再描画
        /// 出力用は出力用で書き換えてやる
        /// </summary>
        /// <param name="b"></param>
        public void DrawCell(ButtonEx b, bool bNeedToInvalidate)
        {
            // A null cell is ignored. Otherwise the cell is redrawn on all three working images
            // and then, if the output images exist, copied onto them over its selection color.
            if (b == null)
            {
                return;
            }
            // Only cells flagged bNeedToReviseDisplay are redrawn; this method reads the flag but
            // never clears it.
            if (!b.bNeedToReviseDisplay)
            {
                return;
            }
            //Location取得 事前計算
            int bX = b.pAbsoluteLocation.X;
            // pAbsoluteLocation is the cell's board index, not pixels; every rectangle below
            // multiplies it by nBigButtonSize and adds nMargin.
            int bY = b.pAbsoluteLocation.Y;

            // One Graphics per working image. Given digits go on all three, answers on the first
            // two, and candidates only on the candidate image.
            Graphics GQA = Graphics.FromImage(this.QACurrentImage);			//問題＋回答の描画用
            Graphics GPO = Graphics.FromImage(this.PossibilityCurrentImage);//可能性表示＋回答の描画用
            Graphics GQ = Graphics.FromImage(this.QCurrentImage);		    //問題のみの描画用

            //パネルを白くする
            if (!b.bCrossButton)
            {
                // Working backgrounds are 36×36 from 2 pixels inside the cell, one pixel short of
                // the 37 used for output fills, so the right and bottom grid lines are never
                // overpainted. Crossed cells are refilled light gray to match BlankImage.
                GQA.FillRectangle(Brushes.White, this.nMargin + this.nBigButtonSize * bX + 2, this.nMargin + this.nBigButtonSize * bY + 2, this.nBigButtonSize - 4, this.nBigButtonSize - 4);
                GPO.FillRectangle(Brushes.White, this.nMargin + this.nBigButtonSize * bX + 2, this.nMargin + this.nBigButtonSize * bY + 2, this.nBigButtonSize - 4, this.nBigButtonSize - 4);
                GQ.FillRectangle(Brushes.White, this.nMargin + this.nBigButtonSize * bX + 2, this.nMargin + this.nBigButtonSize * bY + 2, this.nBigButtonSize - 4, this.nBigButtonSize - 4);
            }
            else
            {
                GQA.FillRectangle(Brushes.LightGray, this.nMargin + this.nBigButtonSize * bX + 2, this.nMargin + this.nBigButtonSize * bY + 2, this.nBigButtonSize - 4, this.nBigButtonSize - 4);
                GPO.FillRectangle(Brushes.LightGray, this.nMargin + this.nBigButtonSize * bX + 2, this.nMargin + this.nBigButtonSize * bY + 2, this.nBigButtonSize - 4, this.nBigButtonSize - 4);
                GQ.FillRectangle(Brushes.LightGray, this.nMargin + this.nBigButtonSize * bX + 2, this.nMargin + this.nBigButtonSize * bY + 2, this.nBigButtonSize - 4, this.nBigButtonSize - 4);
            }
            //回答ならば
            if (this.BS.arrButton[bX, bY].nQuestion == 0 && this.BS.arrButton[bX, bY].nAnswer != 0)
            {
                // An answered cell with no given digit gets a blue answer on the
                // question-plus-answer and candidate images only, so the question-only image keeps
                // the cell empty. Two-digit answers start further left, and the two images use
                // different offsets: +5 or +2 on one, +4 or -3 on the other.
                if (this.BS.arrButton[bX, bY].nAnswer < 10)
                {
                    GQA.DrawString(this.BS.arrButton[bX, bY].nAnswer.ToString(), this.BigFont, Brushes.Blue, new PointF(this.nBigButtonSize * bX + this.nMargin + 5, this.nBigButtonSize * bY + this.nMargin + 4));
                    GPO.DrawString(this.BS.arrButton[bX, bY].nAnswer.ToString(), this.BigFont, Brushes.Blue, new Point(this.nMargin + this.nBigButtonSize * bX + 4, this.nMargin + this.nBigButtonSize * bY + 4));
                }
                else
                {
                    GQA.DrawString(this.BS.arrButton[bX, bY].nAnswer.ToString(), this.BigFont, Brushes.Blue, new PointF(this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 4));
                    GPO.DrawString(this.BS.arrButton[bX, bY].nAnswer.ToString(), this.BigFont, Brushes.Blue, new Point(this.nMargin + this.nBigButtonSize * bX - 3, this.nMargin + this.nBigButtonSize * bY + 4));
                }
            }
            else if (this.BS.arrButton[bX, bY].nQuestion != 0)  //問題ならば
            {
                // Given digits are black on all three images; two-digit values start 3 pixels left
                // of the cell corner so that both digits fit.
                if (this.BS.arrButton[bX, bY].nQuestion < 10)
                {
                    GQA.DrawString(this.BS.arrButton[bX, bY].nQuestion.ToString(), this.BigFont, Brushes.Black, new Point(this.nMargin + this.nBigButtonSize * bX + 4, this.nMargin + this.nBigButtonSize * bY + 4));
                    GPO.DrawString(this.BS.arrButton[bX, bY].nQuestion.ToString(), this.BigFont, Brushes.Black, new Point(this.nMargin + this.nBigButtonSize * bX + 4, this.nMargin + this.nBigButtonSize * bY + 4));
                    GQ.DrawString(this.BS.arrButton[bX, bY].nQuestion.ToString(), this.BigFont, Brushes.Black, new Point(this.nMargin + this.nBigButtonSize * bX + 4, this.nMargin + this.nBigButtonSize * bY + 4));
                }
                else
                {
                    GQA.DrawString(this.BS.arrButton[bX, bY].nQuestion.ToString(), this.BigFont, Brushes.Black, new Point(this.nMargin + this.nBigButtonSize * bX - 3, this.nMargin + this.nBigButtonSize * bY + 4));
                    GPO.DrawString(this.BS.arrButton[bX, bY].nQuestion.ToString(), this.BigFont, Brushes.Black, new Point(this.nMargin + this.nBigButtonSize * bX - 3, this.nMargin + this.nBigButtonSize * bY + 4));
                    GQ.DrawString(this.BS.arrButton[bX, bY].nQuestion.ToString(), this.BigFont, Brushes.Black, new Point(this.nMargin + this.nBigButtonSize * bX - 3, this.nMargin + this.nBigButtonSize * bY + 4));
                }
            }
            else//回答不明
            {
                // A cell with neither a given digit nor an answer shows every candidate for which
                // IsExist(n) is true, on the candidate image only. For nSize 9, candidate 5 (L =
                // 4) of cell (bX,bY) lands at x = nMargin + 40*bX + 16 and y = nMargin + 40*bY +
                // 13.
                switch (this.BS.nSize)
                {
                    case 4:
                        for (int L = 0; L < 4; L++)
                        {
                            if (this.BS.arrButton[bX, bY].IsExist(L + 1))
                            {
                                GPO.DrawString((L + 1).ToString(), this.PossibilityFont, Brushes.Blue, new PointF(this.nMargin + this.nBigButtonSize * bX + 17 * (L % 2) + 3, this.nMargin + this.nBigButtonSize * bY + 17 * (L / 2) + 3));
                            }
                        }
                        break;
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        for (int L = 0; L < this.BS.nSize; L++)
                        {
                            if (this.BS.arrButton[bX, bY].IsExist(L + 1))
                            {
                                GPO.DrawString((L + 1).ToString(), this.PossibilityFont, Brushes.Blue, new PointF(this.nMargin + this.nBigButtonSize * bX + 12 * (L % 3) + 4, this.nMargin + this.nBigButtonSize * bY + 12 * (L / 3) + 1));
                            }
                        }
                        break;
                    case 10:
                        break;
                    case 11:
                        break;
                    case 12:
                        break;
                    case 13:
                        break;
                    case 14:
                        break;
                    case 15:
                        break;
                    case 16:
                        for (int L = 0; L < 16; L++)
                        {
                            if (this.BS.arrButton[bX, bY].IsExist(L + 1))
                            {
                                GPO.DrawString("*", this.PossibilityFont, Brushes.Blue, new PointF(this.nMargin + this.nBigButtonSize * bX + 9 * (L % 4) + 3, this.nMargin + this.nBigButtonSize * bY + 9 * (L / 4) + 1));
                            }
                        }
                        break;
                    case 25:
                        for (int L = 0; L < 25; L++)
                        {
                            if (this.BS.arrButton[bX, bY].IsExist(L + 1))
                            {
                                GPO.DrawString("*", this.PossibilityFont, Brushes.Blue, new PointF(this.nMargin + this.nBigButtonSize * bX + 7 * (L % 5) + 2, this.nMargin + this.nBigButtonSize * bY + 7 * (L / 5) + 1));
                            }
                        }
                        break;
                }
            }

            // All three working Graphics are released before the output images are opened below.
            GQA.Dispose();
            GPO.Dispose();
            GQ.Dispose();

            GQA = null;
            GQ = null;
            GPO = null;



            // The copy to the outputs needs all three output bitmaps. It does not run during the
            // DrawAll inside SetBS, because two of them are assigned only after that call.
            if (this.QAOutputImage != null && this.PossibilityOutputImage != null && this.QOutputImage != null)
            {
                #region Draw

                GQA = Graphics.FromImage(this.QAOutputImage);
                GPO = Graphics.FromImage(this.PossibilityOutputImage);
                GQ = Graphics.FromImage(this.QOutputImage);

                SolidBrush sb1 = null;
                // The selected cell gets red when it has no given digit and aqua when it does. Any
                // other cell gets the same light gray or white as its working background, which
                // also removes an earlier selection color.
                if (this.BS.SelectedButton == b)
                {
                    if (b.nQuestion == 0)
                        sb1 = (SolidBrush)Brushes.Red;
                    else
                        sb1 = (SolidBrush)Brushes.Aqua;
                }
                else if (b.bCrossButton)
                    sb1 = (SolidBrush)Brushes.LightGray;
                else
                    sb1 = (SolidBrush)Brushes.White;
                // Output fills cover 37×37 from 2 pixels inside the cell and replace whatever the
                // cell showed before.
                GQA.FillRectangle(sb1, this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3);
                GPO.FillRectangle(sb1, this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3);
                GQ.FillRectangle(sb1, this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3);

                // White and light gray become transparent during the copy, so only the digit
                // pixels from the working image land on top of the fill and the selection color
                // shows behind them.
                ColorMap[] cMap = new ColorMap[2];
                cMap[0] = new ColorMap();
                cMap[0].OldColor = Color.White;
                cMap[0].NewColor = Color.Transparent;
                cMap[1] = new ColorMap();
                cMap[1].OldColor = Color.LightGray;
                cMap[1].NewColor = Color.Transparent;
                ImageAttributes iattr = new ImageAttributes();
                iattr.SetRemapTable(cMap);


                // Source and destination rectangles are the same pixels, so each output copies its
                // own working image's cell in place.
                GQA.DrawImage(this.QACurrentImage, new Rectangle(this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3), this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3, GraphicsUnit.Pixel, iattr);
                GPO.DrawImage(this.PossibilityCurrentImage, new Rectangle(this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3), this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3, GraphicsUnit.Pixel, iattr);
                GQ.DrawImage(this.QCurrentImage, new Rectangle(this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3), this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3, GraphicsUnit.Pixel, iattr);
                iattr.Dispose();
                #endregion

                // DrawAll passes false and invalidates once itself; single-cell callers pass true
                // to repaint immediately.
                if (bNeedToInvalidate)
                {
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region Methods for Mode PlayMode True

        /// <summary>
        /// プレイモードの開始
        /// </summary>
        public void StartPlayMode()
        {
            // Play mode starts from the question-only image, so edit-mode answers and candidates
            // are not carried over; the cells PlayModeDrawCell redraws are painted on this clone.
            this.PlayModeCurrentImage = (Bitmap)this.QCurrentImage.Clone();																					//プレイモードで使用する，元になる画像

            // The three overlay layers are created empty. A Bitmap made from width and height
            // alone is 32-bit ARGB with every pixel transparent, so each layer hides nothing until
            // something is drawn on it.
            this.PlayModeOutputImage = new Bitmap(this.QCurrentImage.Size.Width, this.QCurrentImage.Size.Height);											//プレイモードで使用する，出力用の画像
            this.PlayModeResultImage = new Bitmap(this.QCurrentImage.Size.Width, this.QCurrentImage.Size.Height);
            this.PlayModeSelectImage = new Bitmap(this.QCurrentImage.Size.Width, this.QCurrentImage.Size.Height);

            // This composite bitmap is overwritten completely by every PlayModeInvalidate call.
            this.PlayModeRealOutputimage = (Bitmap)this.QCurrentImage.Clone();																				//実際に出力している画像

            // The edit-mode image is kept so EndPlayMode can restore it; the edit-mode bitmaps are
            // neither disposed nor updated while play mode runs.
            this.ImageTempForPlayMode = this.Image;																											//プレイモードへの移行に伴い，画像を一時保管
            this.Image = this.PlayModeRealOutputimage;																										//新しい出力用画像に差し替え

            // The first composite shows the base image with all three layers still empty.
            this.PlayModeInvalidate();
        }

        /// <summary>
        /// プレイモード用画像のうち，指定したパネルのみ書き換え（トランザクション）
        /// </summary>
        public void PlayModeDrawCell(ButtonEx b)
        {
            // Redraws one cell on the play-mode base layer only, from nPlayModeAnswer and
            // bPlayModePossible instead of the edit-mode values. The change is not visible until
            // PlayModeInvalidate composites the layers.
            if (b == null)
            {
                return;
            }
            int bX = b.pAbsoluteLocation.X;
            int bY = b.pAbsoluteLocation.Y;

            Graphics GRA = Graphics.FromImage(this.PlayModeCurrentImage);			//プレイモードの描画用

            // The background fills match DrawCell's: 36×36, white, or light gray for crossed
            // cells.
            if (!b.bCrossButton)
            {
                GRA.FillRectangle(Brushes.White, this.nMargin + this.nBigButtonSize * bX + 2, this.nMargin + this.nBigButtonSize * bY + 2, this.nBigButtonSize - 4, this.nBigButtonSize - 4);
            }
            else
            {
                GRA.FillRectangle(Brushes.LightGray, this.nMargin + this.nBigButtonSize * bX + 2, this.nMargin + this.nBigButtonSize * bY + 2, this.nBigButtonSize - 4, this.nBigButtonSize - 4);
            }
            //回答ならば
            if (this.BS.arrButton[bX, bY].nQuestion == 0 && this.BS.arrButton[bX, bY].nPlayModeAnswer != 0)
            {
                // A cell without a given digit and with a nonzero nPlayModeAnswer shows that value
                // in blue, with the same offsets DrawCell uses for answers.
                if (this.BS.arrButton[bX, bY].nPlayModeAnswer < 10)
                {
                    GRA.DrawString(this.BS.arrButton[bX, bY].nPlayModeAnswer.ToString(), this.BigFont, Brushes.Blue, new PointF(this.nBigButtonSize * bX + this.nMargin + 5, this.nBigButtonSize * bY + this.nMargin + 4));
                }
                else
                {
                    GRA.DrawString(this.BS.arrButton[bX, bY].nPlayModeAnswer.ToString(), this.BigFont, Brushes.Blue, new PointF(this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 4));
                }
            }
            else if (this.BS.arrButton[bX, bY].nQuestion != 0)  //問題ならば
            {
                // Given cells are drawn in black with the text taken from nPlayModeAnswer, while
                // the offset is chosen from nQuestion's digit count.
                if (this.BS.arrButton[bX, bY].nQuestion < 10)
                {
                    GRA.DrawString(this.BS.arrButton[bX, bY].nPlayModeAnswer.ToString(), this.BigFont, Brushes.Black, new Point(this.nMargin + this.nBigButtonSize * bX + 4, this.nMargin + this.nBigButtonSize * bY + 4));
                }
                else
                {
                    GRA.DrawString(this.BS.arrButton[bX, bY].nPlayModeAnswer.ToString(), this.BigFont, Brushes.Black, new Point(this.nMargin + this.nBigButtonSize * bX - 3, this.nMargin + this.nBigButtonSize * bY + 4));
                }
            }
            else//回答不明
            {
                // Candidates come from GetPossibilityObject(n).bPlayModePossible and use the same
                // per-size layouts as DrawCell.
                switch (this.BS.nSize)
                {
                    case 4:
                        for (int L = 0; L < 4; L++)
                        {
                            if (this.BS.arrButton[bX, bY].GetPossibilityObject(L + 1).bPlayModePossible)
                            {
                                GRA.DrawString((L + 1).ToString(), this.PossibilityFont, Brushes.Blue, new PointF(this.nMargin + this.nBigButtonSize * bX + 17 * (L % 2) + 3, this.nMargin + this.nBigButtonSize * bY + 17 * (L / 2) + 3));
                            }
                        }
                        break;
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        for (int L = 0; L < this.BS.nSize; L++)
                        {
                            if (this.BS.arrButton[bX, bY].GetPossibilityObject(L + 1).bPlayModePossible)
                            {
                                GRA.DrawString((L + 1).ToString(), this.PossibilityFont, Brushes.Blue, new PointF(this.nMargin + this.nBigButtonSize * bX + 12 * (L % 3) + 4, this.nMargin + this.nBigButtonSize * bY + 12 * (L / 3) + 1));
                            }
                        }
                        break;
                    case 10:
                        break;
                    case 11:
                        break;
                    case 12:
                        break;
                    case 13:
                        break;
                    case 14:
                        break;
                    case 15:
                        break;
                    case 16:
                        for (int L = 0; L < 16; L++)
                        {
                            if (this.BS.arrButton[bX, bY].GetPossibilityObject(L + 1).bPlayModePossible)
                            {
                                GRA.DrawString("*", this.PossibilityFont, Brushes.Blue, new PointF(this.nMargin + this.nBigButtonSize * bX + 9 * (L % 4) + 3, this.nMargin + this.nBigButtonSize * bY + 9 * (L / 4) + 1));
                            }
                        }
                        break;
                    case 25:
                        for (int L = 0; L < 25; L++)
                        {
                            if (this.BS.arrButton[bX, bY].GetPossibilityObject(L + 1).bPlayModePossible)
                            {
                                GRA.DrawString("*", this.PossibilityFont, Brushes.Blue, new PointF(this.nMargin + this.nBigButtonSize * bX + 7 * (L % 5) + 2, this.nMargin + this.nBigButtonSize * bY + 7 * (L / 5) + 1));
                            }
                        }
                        break;
                }
            }
            GRA.Dispose();

            // For the selected cell, the selection layer is rebuilt too, because it carries a copy
            // of the cell's digits taken from the base layer.
            if (this.BS.SelectedButton == b)
            {
                this.PlayModeReviseSelect(b);
            }
        }

        /// <summary>
        /// プレイモード用画像のうち，選択色の部分の描画だけを置き換える（トランザクション）
        /// </summary>
        /// <param name="b"></param>
        public void PlayModeReviseSelect(ButtonEx b)
        {
            // Rebuilds the selection layer for one cell. A cell that is not BS.SelectedButton is
            // only cleared, so moving the selection needs one call for the old cell and one for
            // the new.
            if (b == null)
            {
                return;
            }
            int bX = b.pAbsoluteLocation.X;
            int bY = b.pAbsoluteLocation.Y;

            Graphics g = Graphics.FromImage(this.PlayModeSelectImage);
            // Cells are erased by painting them black and then turning black transparent.
            g.FillRectangle(Brushes.Black, this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3);

            g.Dispose();
            g = null;

            // MakeTransparent converts every black pixel of the whole layer, not just this cell's
            // square, so any black pixel on this layer becomes transparent here.
            this.PlayModeSelectImage.MakeTransparent(Color.Black);
            g = Graphics.FromImage(this.PlayModeSelectImage);
            SolidBrush sb1 = null;
            // sb1 stays null unless b is the selected cell, which leaves the cell cleared and
            // skips the copy below.
            if (this.BS.SelectedButton == b)
            {
                if (b.nQuestion == 0)
                    sb1 = (SolidBrush)Brushes.Red;
                else
                    sb1 = (SolidBrush)Brushes.Aqua;
            }
            if (sb1 != null)
            {
                // The selected cell is filled red or aqua, then the base layer's cell is copied
                // over it with white and light gray made transparent, so the digits stay readable
                // on the color.
                g.FillRectangle(sb1, this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3);
                ColorMap[] cMap = new ColorMap[2];
                cMap[0] = new ColorMap();
                cMap[0].OldColor = Color.White;
                cMap[0].NewColor = Color.Transparent;
                cMap[1] = new ColorMap();
                cMap[1].OldColor = Color.LightGray;
                cMap[1].NewColor = Color.Transparent;
                ImageAttributes iattr = new ImageAttributes();
                iattr.SetRemapTable(cMap);

                g.DrawImage(this.PlayModeCurrentImage, new Rectangle(this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3), this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3, GraphicsUnit.Pixel, iattr);
            }
            g.Dispose();
        }

        /// <summary>
        /// Erases a whole cell on the candidate overlay with the same paint-black-then-transparent
        /// step, which also clears every other black pixel on that layer.
        /// </summary>
        public void PlayModeDeleteOutput(ButtonEx b)
        {
            if (b == null)
            {
                return;
            }
            int bX = b.pAbsoluteLocation.X;
            int bY = b.pAbsoluteLocation.Y;

            Graphics g = Graphics.FromImage(this.PlayModeOutputImage);
            g.FillRectangle(Brushes.Black, this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3);
            g.Dispose();
            this.PlayModeOutputImage.MakeTransparent(Color.Black);
        }

        /// <summary>
        /// Erases one candidate's square on the overlay. The square side is (40-3)/3 = 12, column
        /// (n-1)%3 and row (n-1)/3. Candidate 5 of cell (2,1) gives the rectangle (2*40+5+2+12,
        /// 1*40+5+2+12, 12, 12) = (99, 59, 12, 12).
        /// </summary>
        public void PlayModeDeleteOutput(PossibilityObject PO)
        {
            Graphics g = Graphics.FromImage(this.PlayModeOutputImage);
            int size = (this.nBigButtonSize - 3) / 3;
            Rectangle rect = new Rectangle(
                PO.Button.pAbsoluteLocation.X * this.nBigButtonSize + this.nMargin + 2 + size * ((PO.nNumber - 1) % 3),
                PO.Button.pAbsoluteLocation.Y * this.nBigButtonSize + this.nMargin + 2 + size * ((PO.nNumber - 1) / 3),
                size, size);
            g.FillRectangle(Brushes.Black, rect);
            g.Dispose();
            this.PlayModeOutputImage.MakeTransparent(Color.Black);
        }

        /// <summary>
        /// Draws nothing for a cell that already has a play-mode answer. Otherwise it puts a
        /// BGColor circle in the candidate's 12-pixel square and copies that square from the
        /// candidate tile, with white and light gray made transparent and blue recolored to
        /// TextColor. The digit therefore appears in the chosen colors over the circle.
        /// </summary>
        public void PlayModeDrawOutput(PossibilityObject PO, PossibilityColorSet PCS)
        {
            if (PO.Button.nPlayModeAnswer != 0)
            {
                return;
            }

            // The square uses the same three-per-row math as PlayModeDeleteOutput, so a circle
            // drawn here can be erased there.
            Graphics g = Graphics.FromImage(this.PlayModeOutputImage);
            int size = (this.nBigButtonSize - 3) / 3;
            Rectangle rect = new Rectangle(
                PO.Button.pAbsoluteLocation.X * this.nBigButtonSize + this.nMargin + 2 + size * ((PO.nNumber - 1) % 3),
                PO.Button.pAbsoluteLocation.Y * this.nBigButtonSize + this.nMargin + 2 + size * ((PO.nNumber - 1) / 3),
                size, size);
            SolidBrush sb = new SolidBrush(PCS.BGColor);
            g.FillEllipse(sb, rect);
            ColorMap[] cMap = new ColorMap[3];
            cMap[0] = new ColorMap();
            cMap[0].OldColor = Color.White;
            cMap[0].NewColor = Color.Transparent;
            cMap[1] = new ColorMap();
            cMap[1].OldColor = Color.LightGray;
            cMap[1].NewColor = Color.Transparent;
            cMap[2] = new ColorMap();
            cMap[2].OldColor = Color.Blue;
            cMap[2].NewColor = PCS.TextColor;
            ImageAttributes iattr = new ImageAttributes();
            iattr.SetRemapTable(cMap);
            // The tile source is offset by 2 to match the cell interior. Candidate 5 reads
            // (14,14,12,12), which contains the tile digit drawn from (16,13) for sizes 5 to 9.
            g.DrawImage(this.PossibilityImageForPlayMode, rect, 2 + size * ((PO.nNumber - 1) % 3), 2 + size * ((PO.nNumber - 1) / 3), size, size, GraphicsUnit.Pixel, iattr);

            sb.Dispose();
            iattr.Dispose();
            g.Dispose();
        }





        /// <summary>
        /// プレイモード用画像を連結して出力用に再描画せよ
        /// </summary>
        public void PlayModeInvalidate()
        {
            // Layers are drawn in a fixed order: base, selection, candidate overlay, result. Later
            // layers cover earlier ones only where they are not transparent. The opaque base comes
            // first, so the previous composite is fully overwritten.
            Graphics g = Graphics.FromImage(this.PlayModeRealOutputimage);
            g.DrawImage(PlayModeCurrentImage, new Point(0, 0));
            g.DrawImage(PlayModeSelectImage, new Point(0, 0));
            g.DrawImage(PlayModeOutputImage, new Point(0, 0));
            g.DrawImage(PlayModeResultImage, new Point(0, 0));
            g.Dispose();
            this.Invalidate();
        }

        /// <summary>
        /// Clears the cell's result mark first, so a new mark replaces the old one instead of
        /// stacking. Correct shows a green circle inset 4 pixels and 33 pixels wide; wrong shows a
        /// purple cross between (x0+4, y0+4) and (x0+37, y0+37), where x0 = 40*bX + 5 and y0 =
        /// 40*bY + 5.
        /// </summary>
        public void PlayModeDrawResult(ButtonEx b, bool bCorrect)
        {
            if (b == null)
            {
                return;
            }
            int bX = b.pAbsoluteLocation.X;
            int bY = b.pAbsoluteLocation.Y;

            this.PlayModeClearResult(b);

            Graphics g = Graphics.FromImage(this.PlayModeResultImage);
            if (bCorrect)
            {
                g.DrawEllipse(Pens.Green, this.nBigButtonSize * bX + this.nMargin + 4, this.nBigButtonSize * bY + this.nMargin + 4, this.nBigButtonSize - 7, this.nBigButtonSize - 7);
            }
            else
            {
                g.DrawLine(Pens.Purple, this.nBigButtonSize * bX + this.nMargin + 4, this.nBigButtonSize * bY + this.nMargin + 4, this.nBigButtonSize * bX + this.nMargin + this.nBigButtonSize - 3, this.nBigButtonSize * bY + this.nMargin + this.nBigButtonSize - 3);
                g.DrawLine(Pens.Purple, this.nBigButtonSize * bX + this.nMargin + 4, this.nBigButtonSize * bY + this.nMargin + this.nBigButtonSize - 3, this.nBigButtonSize * bX + this.nMargin + this.nBigButtonSize - 3, this.nBigButtonSize * bY + this.nMargin + 4);
            }
            g.Dispose();
        }

        /// <summary>
        /// Erases one cell of the result layer by painting it black and making black transparent,
        /// which applies to every black pixel on that layer.
        /// </summary>
        public void PlayModeClearResult(ButtonEx b)
        {
            if (b == null)
            {
                return;
            }
            int bX = b.pAbsoluteLocation.X;
            int bY = b.pAbsoluteLocation.Y;

            Graphics g = Graphics.FromImage(this.PlayModeResultImage);
            g.FillRectangle(Brushes.Black, this.nBigButtonSize * bX + this.nMargin + 2, this.nBigButtonSize * bY + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3);
            g.Dispose();
            this.PlayModeResultImage.MakeTransparent(Color.Black);
        }


        /// <summary>
        /// プレイモード終了処理
        /// </summary>
        public void EndPlayMode()
        {
            // The saved edit-mode image is put back before the play-mode bitmaps are disposed, so
            // the control never displays a disposed bitmap. Calling this without a prior
            // StartPlayMode throws on the first Dispose, because those fields are null.
            this.Image = this.ImageTempForPlayMode;
            this.ImageTempForPlayMode = null;

            this.PlayModeRealOutputimage.Dispose();
            this.PlayModeRealOutputimage = null;
            this.PlayModeCurrentImage.Dispose();
            this.PlayModeCurrentImage = null;
            this.PlayModeOutputImage.Dispose();
            this.PlayModeOutputImage = null;
            this.PlayModeResultImage.Dispose();
            this.PlayModeResultImage = null;
            this.PlayModeSelectImage.Dispose();
            this.PlayModeSelectImage = null;
        }
        #endregion

        #region Methods for Mode Navigator


        /// <summary>
        /// ナビゲータのデータを描画し，OutputSystemに反映させます．
        /// </summary>
        /// <param name="ND">描画するデータ</param>
        public void DrawNavigation(NavigationData ND)
        {
            // Brings the working images up to date first; DrawAll also updates the outputs of
            // flagged cells and invalidates the control. The tinted result goes into ND.BigBitmap,
            // and this method does not display it; SetTempImage is what shows an arbitrary bitmap
            // here.
            this.DrawAll();

            // The clone belongs to ND from here on; this class keeps no reference to it.
            ND.BigBitmap = (Bitmap)this.PossibilityCurrentImage.Clone();
            Graphics BigGRA = Graphics.FromImage(ND.BigBitmap);

            #region PossibilityColor
            SolidBrush sb = null;
            Point[] pts = null;
            foreach (NavigationDataButton NDB in ND.ButtonColorData)
            {
                // Cells with no navigation colors keep their normal look.
                if (NDB.NavigtionColorList.Count == 0)
                {
                    continue;
                }

                // Cell corner in pixels including the margin; the eight offsets below are added to
                // it. Cell (0,0) gives (5,5), so its center is (25,25) and its LeftSpecial point
                // is (7,36).
                Point ptData = new Point(NDB.Button.pAbsoluteLocation.X * this.nBigButtonSize + this.nMargin, NDB.Button.pAbsoluteLocation.Y * this.nBigButtonSize + this.nMargin);
                Point[] ptss = new Point[8];

                #region 描画プログラム
                ptss[0] = ptData + this.sBigLeftTop;
                ptss[1] = ptData + this.sBigRightTop;
                ptss[2] = ptData + this.sBigRightBottom;
                ptss[3] = ptData + this.sBigLeftBottom;
                ptss[4] = ptData + this.sBigCenter;
                ptss[5] = ptData + this.sBigLeftSpecial;
                ptss[6] = ptData + this.sBigRightSpecial;
                ptss[7] = ptData + this.sBigTopSpecial;

                // One color fills the square. Two colors split it along the diagonal from
                // top-right to bottom-left. Three colors give two upper quadrilaterals meeting at
                // the top middle and the center, plus a lower pentagon. Four or more give four
                // triangles meeting at the center, and colors after the fourth are not used.
                switch (NDB.NavigtionColorList.Count)
                {
                    case 1:
                        sb = new SolidBrush(NDB.NavigtionColorList.ElementAt(0));
                        pts = new Point[4];
                        pts[0] = ptss[0];
                        pts[1] = ptss[1];
                        pts[2] = ptss[2];
                        pts[3] = ptss[3];
                        BigGRA.FillPolygon(sb, pts);
                        sb.Dispose();
                        break;
                    case 2:
                        // First triangle is top-left, top-right, bottom-left; the second is
                        // top-right, bottom-right, bottom-left.
                        sb = new SolidBrush(NDB.NavigtionColorList.ElementAt(0));
                        pts = new Point[3];
                        pts[0] = ptss[0];
                        pts[1] = ptss[1];
                        pts[2] = ptss[3];
                        BigGRA.FillPolygon(sb, pts);
                        sb.Dispose();

                        sb = new SolidBrush(NDB.NavigtionColorList.ElementAt(1));
                        pts = new Point[3];
                        pts[0] = ptss[1];
                        pts[1] = ptss[2];
                        pts[2] = ptss[3];
                        BigGRA.FillPolygon(sb, pts);
                        sb.Dispose();
                        break;
                    case 3:
                        // Region 1 is left-top, top-middle, center, left-special; region 2 is
                        // top-middle, right-top, right-special, center; region 3 is the pentagon
                        // below them down to the bottom corners.
                        sb = new SolidBrush(NDB.NavigtionColorList.ElementAt(0));
                        pts = new Point[4];
                        pts[0] = ptss[0];
                        pts[1] = ptss[7];
                        pts[2] = ptss[4];
                        pts[3] = ptss[5];
                        BigGRA.FillPolygon(sb, pts);
                        sb.Dispose();

                        sb = new SolidBrush(NDB.NavigtionColorList.ElementAt(1));
                        pts = new Point[4];
                        pts[0] = ptss[7];
                        pts[1] = ptss[1];
                        pts[2] = ptss[6];
                        pts[3] = ptss[4];
                        BigGRA.FillPolygon(sb, pts);
                        sb.Dispose();

                        sb = new SolidBrush(NDB.NavigtionColorList.ElementAt(2));
                        pts = new Point[5];
                        pts[0] = ptss[4];
                        pts[1] = ptss[6];
                        pts[2] = ptss[2];
                        pts[3] = ptss[3];
                        pts[4] = ptss[5];
                        BigGRA.FillPolygon(sb, pts);
                        sb.Dispose();
                        break;
                    default:
                        // Each triangle uses two adjacent corners and the center: top, right,
                        // bottom, left, in that order.
                        sb = new SolidBrush(NDB.NavigtionColorList.ElementAt(0));
                        pts = new Point[3];
                        pts[0] = ptss[0];
                        pts[1] = ptss[1];
                        pts[2] = ptss[4];
                        BigGRA.FillPolygon(sb, pts);
                        sb.Dispose();

                        sb = new SolidBrush(NDB.NavigtionColorList.ElementAt(1));
                        pts = new Point[3];
                        pts[0] = ptss[1];
                        pts[1] = ptss[2];
                        pts[2] = ptss[4];
                        BigGRA.FillPolygon(sb, pts);
                        sb.Dispose();

                        sb = new SolidBrush(NDB.NavigtionColorList.ElementAt(2));
                        pts = new Point[3];
                        pts[0] = ptss[2];
                        pts[1] = ptss[3];
                        pts[2] = ptss[4];
                        BigGRA.FillPolygon(sb, pts);
                        sb.Dispose();

                        sb = new SolidBrush(NDB.NavigtionColorList.ElementAt(3));
                        pts = new Point[3];
                        pts[0] = ptss[3];
                        pts[1] = ptss[0];
                        pts[2] = ptss[4];
                        BigGRA.FillPolygon(sb, pts);
                        sb.Dispose();
                        break;
                }
                #endregion
                sb = null;


                // After tinting, the cell's digits are copied back from the candidate image with
                // white and light gray made transparent, so the tint stays behind the digits.
                ColorMap[] cMap = new ColorMap[2];
                cMap[0] = new ColorMap();
                cMap[0].OldColor = Color.White;
                cMap[0].NewColor = Color.Transparent;
                cMap[1] = new ColorMap();
                cMap[1].OldColor = Color.LightGray;
                cMap[1].NewColor = Color.Transparent;
                ImageAttributes iattr = new ImageAttributes();
                iattr.SetRemapTable(cMap);

                // Copies 38×38 starting at the cell corner, so the grid-line pixels at that corner
                // are copied back as well.
                BigGRA.DrawImage(this.PossibilityCurrentImage, new Rectangle(ptData.X, ptData.Y, this.nBigButtonSize - 2, this.nBigButtonSize - 2), ptData.X, ptData.Y, this.nBigButtonSize - 2, this.nBigButtonSize - 2, GraphicsUnit.Pixel, iattr);
            }
            #endregion

            #region NavigationLine By User
            // Colors single candidates only in cells whose edit-mode nAnswer is 0. Each gets a
            // BGColor circle in its 12-pixel square, and the blue candidate digit copied from the
            // candidate image is recolored to TextColor.
            foreach (NavigationDataPossibility NDP in ND.PossibilityColorData)
            {
                if (NDP.PO.Button.nAnswer == 0)
                {
                    int size = (this.nBigButtonSize - 3) / 3;
                    Rectangle rect = new Rectangle(
                        NDP.PO.Button.pAbsoluteLocation.X * this.nBigButtonSize + this.nMargin + 2 + size * ((NDP.PO.nNumber - 1) % 3),
                        NDP.PO.Button.pAbsoluteLocation.Y * this.nBigButtonSize + this.nMargin + 2 + size * ((NDP.PO.nNumber - 1) / 3),
                        size, size);
                    sb = new SolidBrush(NDP.BGColor);
                    BigGRA.FillEllipse(sb, rect);
                    ColorMap[] cMap = new ColorMap[3];
                    cMap[0] = new ColorMap();
                    cMap[0].OldColor = Color.White;
                    cMap[0].NewColor = Color.Transparent;
                    cMap[1] = new ColorMap();
                    cMap[1].OldColor = Color.LightGray;
                    cMap[1].NewColor = Color.Transparent;
                    cMap[2] = new ColorMap();
                    cMap[2].OldColor = Color.Blue;
                    cMap[2].NewColor = NDP.TextColor;
                    ImageAttributes iattr = new ImageAttributes();
                    iattr.SetRemapTable(cMap);
                    BigGRA.DrawImage(this.PossibilityCurrentImage, rect, rect.X, rect.Y, rect.Width, rect.Height, GraphicsUnit.Pixel, iattr);
                }
            }
            #endregion

            // A fresh slot grid for each call, so lines routed by a previous DrawNavigation do not
            // constrain this one.
            this.FormatArrLineData();

            #region LineData
            #region LineDraw
            // Before each link is routed, every candidate slot in both of its groups is set to 1.
            // Routing tries slots of count 0 first and accepts 1 only in its second pass, so lines
            // avoid these candidates where they can. The value is assigned, not added, which
            // resets a slot that already held a label count.
            foreach (NavigationLineData NLD in ND.LineData)
            {
                foreach (PossibilityObject PO in NLD.DGP1.PossibilityObjectList)
                {
                    // Candidate 5 of cell (2,1) maps to slot (2*3 + 4%3, 1*3 + 4/3) = (7,4).
                    this.arrLineData[PO.Button.pAbsoluteLocation.X * 3 + (PO.nNumber - 1) % 3, PO.Button.pAbsoluteLocation.Y * 3 + (PO.nNumber - 1) / 3] = 1;
                }
                foreach (PossibilityObject PO in NLD.DGP2.PossibilityObjectList)
                {
                    this.arrLineData[PO.Button.pAbsoluteLocation.X * 3 + (PO.nNumber - 1) % 3, PO.Button.pAbsoluteLocation.Y * 3 + (PO.nNumber - 1) / 3] = 1;
                }
                this.DrawGuideLine(NLD, BigGRA);
            }
            #endregion

            #region SimpleLineDraw
            // Simple links are routed with a pen picked from the link type and labelled with
            // NLSD.n; no candidate slots are marked for them first.
            foreach (NavigationLineSimpleData NLSD in ND.SimpleLineData)
            {
                switch (NLSD.LineType)
                {
                    case NavigationLineType.StrongLink:
                        this.DrawRedGuideLine(NLSD.b1, NLSD.b2, NLSD.n, BigGRA);
                        break;
                    case NavigationLineType.WeakLink:
                        this.DrawBlueDashedGuideLine(NLSD.b1, NLSD.b2, NLSD.n, BigGRA);
                        break;
                    case NavigationLineType.ExplanationLink:
                        this.DrawYellowGuideLine(NLSD.b1, NLSD.b2, NLSD.n, BigGRA);
                        break;
                }
            }
            #endregion
            #endregion

            BigGRA.Dispose();
        }

        /// <summary>
        /// 大きい位置の画像を強制的に書き換えます．
        /// </summary>
        /// <param name="BigBitmap"></param>
        public void SetTempImage(Bitmap BigBitmap)
        {
            // Keeps the caller's bitmap by reference without copying, and shows it until
            // ClearTempImage is called. Changing Mode in the meantime re-runs ReviseImages but
            // keeps showing this bitmap.
            this.BigBitmapTemp = BigBitmap;
            this.ReviseImages();
        }

        /// <summary>
        /// 大きい位置の画像の書き換えを解除します．
        /// </summary>
        public void ClearTempImage()
        {
            // Drops the reference without disposing the bitmap and returns to the image selected
            // by Mode.
            this.BigBitmapTemp = null;
            this.ReviseImages();
        }

        #region NavigationDataDrawMethod
        /// <summary>
        /// Sizes the slot grid to three slots per cell on each axis, so a 9×9 board gets 27×27
        /// slots, and resets the connection list.
        /// </summary>
        public void FormatArrLineData()
        {
            this.arrLineData = new int[this.BS.SurfaceSize.Width * 3, this.BS.SurfaceSize.Height * 3];
            for (int i = 0; i < this.BS.SurfaceSize.Width * 3; i++)
            {
                for (int j = 0; j < this.BS.SurfaceSize.Height * 3; j++)
                {
                    this.arrLineData[i, j] = 0;
                }
            }
            this.ConnectionLit = new List<ConnectionData>();
        }
        /// <summary>
        /// If both groups hold exactly one button and it is the same button, the link stays inside
        /// one cell: a combined label is placed there instead of drawing a line. Otherwise the
        /// closest pair of buttons from the two groups is joined, labelled with the first number in
        /// DGP1's NumberList.
        /// </summary>
        public void DrawGuideLine(NavigationLineData NLD, Graphics BigGRA)
        {
            if (NLD.DGP1.POButtonList.Count == 1 && NLD.DGP2.POButtonList.Count == 1 && NLD.DGP1.POButtonList.ElementAt(0).Equals(NLD.DGP2.POButtonList.ElementAt(0)))
            {
                switch (NLD.LineType)
                {
                    case Surface.Navigation.NavigationLineType.StrongLink:
                        this.DrawRedCellNavi(NLD.DGP1.POButtonList.ElementAt(0), NLD.DGP1.PossibilityObjectList.ElementAt(0).nNumber, NLD.DGP2.PossibilityObjectList.ElementAt(0).nNumber, BigGRA); break;
                    case Surface.Navigation.NavigationLineType.WeakLink:
                        this.DrawBlueCellNavi(NLD.DGP1.POButtonList.ElementAt(0), NLD.DGP1.PossibilityObjectList.ElementAt(0).nNumber, NLD.DGP2.PossibilityObjectList.ElementAt(0).nNumber, BigGRA); break;
                    case Surface.Navigation.NavigationLineType.ExplanationLink:
                        this.DrawYellowCellNavi(NLD.DGP1.POButtonList.ElementAt(0), NLD.DGP1.PossibilityObjectList.ElementAt(0).nNumber, NLD.DGP2.PossibilityObjectList.ElementAt(0).nNumber, BigGRA); break;
                }
                return;
            }

            #region 描画プログラム
            else
            {

                //描画する座標データを手に入れる
                ButtonEx[] ArrNearestButton = GetNearestButtonArray(NLD.DGP1.POButtonList, NLD.DGP2.POButtonList);

                // The link type picks the pen: strong links are solid magenta, weak links dotted
                // dark cyan, explanation links dotted dark khaki.
                switch (NLD.LineType)
                {
                    case Surface.Navigation.NavigationLineType.StrongLink:
                        this.DrawRedGuideLine(ArrNearestButton[0], ArrNearestButton[1], NLD.DGP1.NumberList.ElementAt(0), BigGRA); break;
                    case Surface.Navigation.NavigationLineType.WeakLink:
                        this.DrawBlueDashedGuideLine(ArrNearestButton[0], ArrNearestButton[1], NLD.DGP1.NumberList.ElementAt(0), BigGRA); break;
                    case Surface.Navigation.NavigationLineType.ExplanationLink:
                        this.DrawYellowGuideLine(ArrNearestButton[0], ArrNearestButton[1], NLD.DGP1.NumberList.ElementAt(0), BigGRA); break;
                }
                return;
                #endregion

            }
        }

        /// <summary>
        /// 距離を返すメソッド．マンハッタン距離．
        /// </summary>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <returns></returns>
        int GetButtonDistance(ButtonEx b1, ButtonEx b2)
        {
            // Sum of the absolute index differences; cells (1,2) and (4,0) are 3 + 2 = 5 apart.
            return Math.Abs(b1.pAbsoluteLocation.X - b2.pAbsoluteLocation.X) + Math.Abs(b1.pAbsoluteLocation.Y - b2.pAbsoluteLocation.Y);
        }


        /// <summary>
        /// 配列ボタン２つで一番近い組み合わせを返すメソッド．
        /// </summary>
        /// <param name="ButtonList1"></param>
        /// <param name="ButtonList2"></param>
        /// <returns></returns>
        ButtonEx[] GetNearestButtonArray(IEnumerable<ButtonEx> ButtonList1, IEnumerable<ButtonEx> ButtonList2)
        {
            // Both entries stay null if either list is empty.
            ButtonEx[] NearestButtonArray = new ButtonEx[2];
            NearestButtonArray[0] = null;
            NearestButtonArray[1] = null;
            int nMinDistance = Int32.MaxValue;
            foreach (ButtonEx b1 in ButtonList1)
            {
                foreach (ButtonEx b2 in ButtonList2)
                {
                    int nDistance = this.GetButtonDistance(b1, b2);
                    // Uses <=, so among equally close pairs the last one enumerated wins.
                    if (nDistance <= nMinDistance)
                    {
                        NearestButtonArray[0] = b1;
                        NearestButtonArray[1] = b2;
                        nMinDistance = nDistance;
                    }
                }
            }
            return NearestButtonArray;
        }

        /// <summary>
        /// Dark khaki, 2 pixels, dotted; used for explanation links.
        /// </summary>
        public void DrawYellowGuideLine(ButtonEx b1, ButtonEx b2, int nNumber, Graphics BigGRA)
        {
            Pen p = new Pen(Color.DarkKhaki, 2);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.DrawLine(b1, b2, p, nNumber, BigGRA);
            p.Dispose();
        }

        /// <summary>
        /// Magenta, 2 pixels, solid; used for strong links.
        /// </summary>
        public void DrawRedGuideLine(ButtonEx b1, ButtonEx b2, int nNumber, Graphics BigGRA)
        {
            Pen p = new Pen(Color.Magenta, 2);
            this.DrawLine(b1, b2, p, nNumber, BigGRA);
            p.Dispose();
        }

        /// <summary>
        /// Dark cyan, 2 pixels, dotted; used for weak links.
        /// </summary>
        public void DrawBlueDashedGuideLine(ButtonEx b1, ButtonEx b2, int nNumber, Graphics BigGRA)
        {
            Pen p = new Pen(Color.DarkCyan, 2);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.DrawLine(b1, b2, p, nNumber, BigGRA);
            p.Dispose();
        }





        /// <summary>
        /// Converts both buttons to board indices and routes between them.
        /// </summary>
        public void DrawLine(ButtonEx b1, ButtonEx b2, Pen pDrawPen, int nNumber, Graphics BigGRA)
        {
            this.DrawLine(b1.pAbsoluteLocation.X, b1.pAbsoluteLocation.Y, b2.pAbsoluteLocation.X, b2.pAbsoluteLocation.Y, pDrawPen, nNumber, BigGRA);
        }
        /// <summary>
        /// Routes one link between cells on the slot grid. It tries a straight run, then detours
        /// through the neighbouring lines of cells on either side, first with LevelMax 0 (endpoints
        /// unused) and then 1. The first route that fits is drawn and labelled at both ends, and
        /// the method returns. If none fits, a direct route is drawn anyway.
        /// </summary>
        public void DrawLine(int nAbsoluteX1, int nAbsoluteY1, int nAbsoluteX2, int nAbsoluteY2, Pen pDrawPen, int nNumber, Graphics BigGRA)
        {
            ConnectionData CD = new ConnectionData();
            // Reads both cells from BS.arrButton, so the indices must be inside the board.
            CD.SetData(this.BS.arrButton[nAbsoluteX1, nAbsoluteY1], this.BS.arrButton[nAbsoluteX2, nAbsoluteY2]);



            this.ConnectionLit.Add(CD);
            // Order in which the three thirds of a cell are tried: middle first, then the first,
            // then the last.
            int[] nArrPri = { 1, 0, 2 };

            #region 直線(縦）
            // Same column: the line runs vertically between the two cells.
            if (nAbsoluteX1 == nAbsoluteX2)//直線（縦）
            {
                //何も邪魔する線がない場合．
                int nMax = 0;
                int nMin = 0;
                // nMin and nMax are the upper and lower row, whichever argument order was given.
                if (nAbsoluteY1 > nAbsoluteY2)
                {
                    nMax = nAbsoluteY1;
                    nMin = nAbsoluteY2;
                }
                else
                {
                    nMax = nAbsoluteY2;
                    nMin = nAbsoluteY1;
                }
                // LevelMax 0 accepts only endpoint slots with count 0; LevelMax 1 also accepts
                // slots set to 1, such as marked candidates or slots crossed once by a line.
                for (int LevelMax = 0; LevelMax <= 1; LevelMax++)//上下限最大
                {
                    //まっすぐ
                    for (int i = 0; i < 3; i++)
                    {
                        try
                        {
                            // The endpoints are the top slot of the row below the upper cell and
                            // the bottom slot of the row above the lower cell. For cells (2,1) and
                            // (2,4) with the middle third, that is slot column 7 from (7,6) to
                            // (7,11), and rows 7 to 10 must each be below 2. Indices outside the
                            // grid throw, and the empty catch moves on to the next third.
                            if (this.arrLineData[nAbsoluteX1 * 3 + nArrPri[i], nMin * 3 + 3] <= LevelMax && this.arrLineData[nAbsoluteX1 * 3 + nArrPri[i], nMax * 3 - 1] <= LevelMax)
                            {
                                Point ptA = new Point(nAbsoluteX1 * 3 + nArrPri[i], nMin * 3 + 3);
                                Point ptB = new Point(nAbsoluteX1 * 3 + nArrPri[i], nMax * 3 - 1);
                                // IsLineEmpty checks only the slots between the endpoints; the
                                // endpoint counts were checked against LevelMax just above.
                                if (this.IsLineEmpty(ptA, ptB))
                                {
                                    this.GetAndDrawLine(ptA, ptB, pDrawPen, BigGRA);
                                    this.DrawNaviNumber(ptA.X, ptA.Y, nNumber, pDrawPen, BigGRA);
                                    this.DrawNaviNumber(ptB.X, ptB.Y, nNumber, pDrawPen, BigGRA);
                                    return;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    //左回り迂回
                    if (nAbsoluteX1 > 0)
                    {
                        // Left detour: both endpoints sit in the rightmost slot column of the
                        // cells to the left, in some third of the upper and of the lower cell's
                        // row.
                        for (int iv1 = 0; iv1 < 3; iv1++)
                        {
                            try
                            {
                                // Only tried when a column exists to the left; any out-of-range
                                // slot throws and the catch skips that choice of third.
                                if (this.arrLineData[nAbsoluteX1 * 3 - 1, nMin * 3 + nArrPri[iv1]] <= LevelMax)
                                {
                                    Point ptA = new Point(nAbsoluteX1 * 3 - 1, nMin * 3 + nArrPri[iv1]);
                                    for (int iv2 = 0; iv2 < 3; iv2++)
                                    {
                                        if (this.arrLineData[nAbsoluteX1 * 3 - 1, nMax * 3 + nArrPri[iv2]] <= LevelMax)
                                        {
                                            Point ptB = new Point(nAbsoluteX1 * 3 - 1, nMax * 3 + nArrPri[iv2]);

                                            // The vertical run is moved one or two slots further
                                            // left, to slot column X*3-2 or X*3-3. Both of its
                                            // corner slots must have count 0, not merely be within
                                            // LevelMax.
                                            for (int k = -2; k >= -3; k--)
                                            {
                                                if (this.arrLineData[nAbsoluteX1 * 3 + k, ptA.Y] == 0 && this.arrLineData[nAbsoluteX1 * 3 + k, ptB.Y] == 0)
                                                {
                                                    Point ptC = new Point(nAbsoluteX1 * 3 + k, ptA.Y);
                                                    Point ptD = new Point(nAbsoluteX1 * 3 + k, ptB.Y);
                                                    // Draws endpoint A to corner C, C to corner D, and D
                                                    // to endpoint B, only if all three segments are
                                                    // clear.
                                                    if (this.DrawConnecterA(ptA, ptB, ptC, ptD, nNumber, pDrawPen, BigGRA))
                                                    {
                                                        return;
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }


                    //右回り迂回
                    if (nAbsoluteX1 < this.BS.SurfaceSize.Width - 1)
                    {

                        // Right detour mirrors the left one: endpoints in slot column X*3+3 and
                        // vertical runs at X*3+4 or X*3+5.
                        for (int iv1 = 0; iv1 < 3; iv1++)
                        {
                            try
                            {
                                if (this.arrLineData[nAbsoluteX1 * 3 + 3, nMin * 3 + nArrPri[iv1]] <= LevelMax)
                                {
                                    Point ptA = new Point(nAbsoluteX1 * 3 + 3, nMin * 3 + nArrPri[iv1]);
                                    for (int iv2 = 0; iv2 < 3; iv2++)
                                    {
                                        if (this.arrLineData[nAbsoluteX1 * 3 + 3, nMax * 3 + nArrPri[iv2]] <= LevelMax)
                                        {
                                            Point ptB = new Point(nAbsoluteX1 * 3 + 3, nMax * 3 + nArrPri[iv2]);

                                            for (int k = 4; k <= 5; k++)
                                            {
                                                if (this.arrLineData[nAbsoluteX1 * 3 + k, ptA.Y] == 0 && this.arrLineData[nAbsoluteX1 * 3 + k, ptB.Y] == 0)
                                                {
                                                    Point ptC = new Point(nAbsoluteX1 * 3 + k, ptA.Y);
                                                    Point ptD = new Point(nAbsoluteX1 * 3 + k, ptB.Y);
                                                    if (this.DrawConnecterA(ptA, ptB, ptC, ptD, nNumber, pDrawPen, BigGRA))
                                                    {
                                                        return;
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }

                }
                // When no route fits, the middle third is used anyway: the slots between the usual
                // endpoints are counted and the line and labels are drawn without checking, so
                // overlapping another line is possible only here.
                try
                {
                    // The loop covers exactly the slots strictly between the endpoints nMin*3+3
                    // and nMax*3-1, the same range GetAndDrawLine would count.
                    for (int i = nMin * 3 + 4; i <= nMax * 3 - 2; i++)
                    {
                        this.arrLineData[nAbsoluteX1 * 3 + nArrPri[0], i]++;
                    }
                    this.DrawGuideLine(nAbsoluteX1 * 3 + nArrPri[0], nMin * 3 + 3, nAbsoluteX1 * 3 + nArrPri[0], nMax * 3 - 1, pDrawPen, BigGRA);
                    this.DrawNaviNumber(nAbsoluteX1 * 3 + nArrPri[0], nMin * 3 + 3, nNumber, pDrawPen, BigGRA);
                    this.DrawNaviNumber(nAbsoluteX1 * 3 + nArrPri[0], nMax * 3 - 1, nNumber, pDrawPen, BigGRA);
                }
                catch
                {
                }
                return;
            }
            #endregion
            #region 直線（横）
            else if (nAbsoluteY1 == nAbsoluteY2)//直線（横）
            {
                //何も邪魔する線がない場合．
                int nMax = 0;
                int nMin = 0;
                // Same row: the same search as the vertical case with the axes swapped, nMin and
                // nMax being the left and right column.
                if (nAbsoluteX1 > nAbsoluteX2)
                {
                    nMax = nAbsoluteX1;
                    nMin = nAbsoluteX2;
                }
                else
                {
                    nMax = nAbsoluteX2;
                    nMin = nAbsoluteX1;
                }
                for (int LevelMax = 0; LevelMax <= 1; LevelMax++)//上下限最大
                {

                    //まっすぐ
                    for (int i = 0; i < 3; i++)
                    {
                        try
                        {
                            // Endpoints are the left slot of the column right of the left cell and
                            // the right slot of the column left of the right cell, in one third of
                            // the row.
                            if (this.arrLineData[nMin * 3 + 3, nAbsoluteY1 * 3 + nArrPri[i]] <= LevelMax && this.arrLineData[nMax * 3 - 1, nAbsoluteY1 * 3 + nArrPri[i]] <= LevelMax)
                            {
                                Point ptA = new Point(nMin * 3 + 3, nAbsoluteY1 * 3 + nArrPri[i]);
                                Point ptB = new Point(nMax * 3 - 1, nAbsoluteY1 * 3 + nArrPri[i]);
                                if (this.IsLineEmpty(ptA, ptB))
                                {
                                    this.GetAndDrawLine(ptA, ptB, pDrawPen, BigGRA);
                                    this.DrawNaviNumber(ptA.X, ptA.Y, nNumber, pDrawPen, BigGRA);
                                    this.DrawNaviNumber(ptB.X, ptB.Y, nNumber, pDrawPen, BigGRA);
                                    return;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    //上回り迂回
                    if (nAbsoluteY1 > 0)
                    {
                        // Upper detour: endpoints in the bottom slot row of the cells above, with
                        // the horizontal run moved up to slot row Y*3-2 or Y*3-3.
                        for (int iv1 = 0; iv1 < 3; iv1++)
                        {
                            try
                            {
                                if (this.arrLineData[nMin * 3 + nArrPri[iv1], nAbsoluteY1 * 3 - 1] <= LevelMax)
                                {
                                    Point ptA = new Point(nMin * 3 + nArrPri[iv1], nAbsoluteY1 * 3 - 1);
                                    for (int iv2 = 0; iv2 < 3; iv2++)
                                    {
                                        if (this.arrLineData[nMax * 3 + nArrPri[iv2], nAbsoluteY1 * 3 - 1] <= LevelMax)
                                        {
                                            Point ptB = new Point(nMax * 3 + nArrPri[iv2], nAbsoluteY1 * 3 - 1);

                                            for (int k = -2; k >= -3; k--)
                                            {
                                                if (this.arrLineData[ptA.X, nAbsoluteY1 * 3 + k] == 0 && this.arrLineData[ptB.X, nAbsoluteY1 * 3 + k] == 0)
                                                {
                                                    // Corners C and D keep the endpoints' slot columns;
                                                    // only the row changes.
                                                    Point ptC = new Point(nMin * 3 + nArrPri[iv1], nAbsoluteY1 * 3 + k);
                                                    Point ptD = new Point(nMax * 3 + nArrPri[iv2], nAbsoluteY1 * 3 + k);
                                                    if (this.DrawConnecterA(ptA, ptB, ptC, ptD, nNumber, pDrawPen, BigGRA))
                                                    {
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }

                    //下回り迂回
                    if (nAbsoluteY1 < this.BS.SurfaceSize.Height - 1)
                    {
                        // Lower detour: endpoints in slot row Y*3+3, runs at Y*3+4 or Y*3+5.
                        for (int iv1 = 0; iv1 < 3; iv1++)
                        {
                            try
                            {
                                if (this.arrLineData[nMin * 3 + nArrPri[iv1], nAbsoluteY1 * 3 + 3] <= LevelMax)
                                {
                                    Point ptA = new Point(nMin * 3 + nArrPri[iv1], nAbsoluteY1 * 3 + 3);
                                    for (int iv2 = 0; iv2 < 3; iv2++)
                                    {
                                        if (this.arrLineData[nMax * 3 + nArrPri[iv2], nAbsoluteY1 * 3 + 3] <= LevelMax)
                                        {
                                            Point ptB = new Point(nMax * 3 + nArrPri[iv2], nAbsoluteY1 * 3 + 3);
                                            for (int k = 4; k <= 5; k++)
                                            {
                                                if (this.arrLineData[ptA.X, nAbsoluteY1 * 3 + k] == 0 && this.arrLineData[ptB.X, nAbsoluteY1 * 3 + k] == 0)
                                                {
                                                    Point ptC = new Point(ptA.X, nAbsoluteY1 * 3 + k);
                                                    Point ptD = new Point(ptB.X, nAbsoluteY1 * 3 + k);
                                                    if (this.DrawConnecterA(ptA, ptB, ptC, ptD, nNumber, pDrawPen, BigGRA))
                                                    {
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }

                }

                // Fallback for a horizontal link: counts the middle-third slots between the usual
                // endpoints and draws without checking.
                try
                {
                    for (int i = nMin * 3 + 4; i <= nMax * 3 - 2; i++)
                    {
                        this.arrLineData[i, nAbsoluteY1 * 3 + nArrPri[0]]++;
                    }
                    this.DrawGuideLine(nMin * 3 + 3, nAbsoluteY1 * 3 + nArrPri[0], nMax * 3 - 1, nAbsoluteY1 * 3 + nArrPri[0], pDrawPen, BigGRA);
                    this.DrawNaviNumber(nMin * 3 + 3, nAbsoluteY1 * 3 + nArrPri[0], nNumber, pDrawPen, BigGRA);
                    this.DrawNaviNumber(nMax * 3 - 1, nAbsoluteY1 * 3 + nArrPri[0], nNumber, pDrawPen, BigGRA);
                }
                catch
                {
                }
            }
            #endregion
            #region 斜め
            else
            {
                // Different row and column. The flags record whether each coordinate decreases (1)
                // or increases (2) from the first cell to the second.
                int nMaxX = 0;
                int nMinX = 0;
                int nFlagX = 0;
                if (nAbsoluteX1 > nAbsoluteX2)
                {
                    nMaxX = nAbsoluteX1;
                    nMinX = nAbsoluteX2;
                    nFlagX = 1;
                }
                else
                {
                    nMaxX = nAbsoluteX2;
                    nMinX = nAbsoluteX1;
                    nFlagX = 2;
                }

                int nMaxY = 0;
                int nMinY = 0;
                int nFlagY = 0;
                if (nAbsoluteY1 > nAbsoluteY2)
                {
                    nMaxY = nAbsoluteY1;
                    nMinY = nAbsoluteY2;
                    nFlagY = 1;
                }
                else
                {
                    nMaxY = nAbsoluteY2;
                    nMinY = nAbsoluteY1;
                    nFlagY = 2;
                }
                // Equal flags mean both coordinates change the same way, so one cell is up-left of
                // the other: the upper-left cell is (nMinX,nMinY) and the lower-right cell is
                // (nMaxX,nMaxY).
                if (nFlagX == nFlagY)
                {
                    for (int LevelMax = 0; LevelMax <= 1; LevelMax++)//上下限最大
                    {
                        #region 隣接している
                        // Diagonal neighbours are joined corner to corner, from the bottom-right
                        // slot of the upper cell to the top-left slot of the lower one. Cells
                        // (1,1) and (2,2) use slots (5,5) and (6,6).
                        if (nMaxX - nMinX == 1 && nMaxY - nMinY == 1)
                        {
                            try
                            {
                                //マスは隣接している
                                if (this.arrLineData[nMinX * 3 + 2, nMinY * 3 + 2] <= LevelMax && this.arrLineData[nMaxX * 3, nMaxY * 3] <= LevelMax)
                                {
                                    //完全に隣接しているので描画だけしてしまいましょう
                                    this.DrawGuideLine(nMinX * 3 + 2, nMinY * 3 + 2, nMaxX * 3, nMaxY * 3, pDrawPen, BigGRA);
                                    this.DrawNaviNumber(nMinX * 3 + 2, nMinY * 3 + 2, nNumber, pDrawPen, BigGRA);
                                    this.DrawNaviNumber(nMaxX * 3, nMaxY * 3, nNumber, pDrawPen, BigGRA);
                                    return;
                                }
                            }
                            catch
                            {
                                // An out-of-range index skips the detour search for this LevelMax
                                // and goes straight to the next pass.
                                continue;
                            }
                        }
                        #endregion
                        #region 迂回
                        {
                            // First L-shape: it starts in the slot right of the upper-left cell,
                            // runs horizontally to corner C above the lower-right cell, then drops
                            // to the slot just above that cell.
                            for (int iv1 = 0; iv1 < 3; iv1++)
                            {
                                try
                                {
                                    // A is in slot column nMinX*3+3, the first slot of the next
                                    // column, on one third of the upper cell's row.
                                    Point ptA = new Point(nMinX * 3 + 3, nMinY * 3 + nArrPri[iv1]);

                                    //マスが近くにない．
                                    if (this.arrLineData[ptA.X, ptA.Y] > LevelMax)
                                    {
                                        continue;
                                    }

                                    for (int iv2 = 0; iv2 < 3; iv2++)
                                    {
                                        Point ptB = new Point(nMaxX * 3 + nArrPri[iv2], nMaxY * 3 - 1);
                                        if (this.arrLineData[ptB.X, ptB.Y] <= LevelMax)
                                        {
                                            // Corner C takes B's column and A's row; its own count
                                            // must also be within LevelMax.
                                            Point ptC = new Point(nMaxX * 3 + nArrPri[iv2], nMinY * 3 + nArrPri[iv1]);
                                            if (this.arrLineData[ptC.X, ptC.Y] <= LevelMax)
                                            {
                                                if (this.DrawConnecterB(ptA, ptB, ptC, nNumber, pDrawPen, BigGRA))
                                                {
                                                    return;
                                                }
                                            }
                                        }
                                    }

                                }
                                catch
                                {
                                }
                            }

                            // Second L-shape: it starts in the slot below the upper-left cell,
                            // runs down to corner C level with the lower-right cell, then goes
                            // across to the slot just left of it.
                            for (int iv1 = 0; iv1 < 3; iv1++)
                            {
                                try
                                {
                                    Point ptA = new Point(nMinX * 3 + nArrPri[iv1], nMinY * 3 + 3);

                                    //マスが近くにない．
                                    if (this.arrLineData[ptA.X, ptA.Y] > LevelMax)
                                    {
                                        continue;
                                    }

                                    for (int iv2 = 0; iv2 < 3; iv2++)
                                    {
                                        Point ptB = new Point(nMaxX * 3 - 1, nMaxY * 3 + nArrPri[iv2]);
                                        if (this.arrLineData[ptB.X, ptB.Y] <= LevelMax)
                                        {
                                            Point ptC = new Point(nMinX * 3 + nArrPri[iv1], nMaxY * 3 + nArrPri[iv2]);
                                            if (this.arrLineData[ptC.X, ptC.Y] <= LevelMax)
                                            {
                                                if (this.DrawConnecterB(ptA, ptB, ptC, nNumber, pDrawPen, BigGRA))
                                                {
                                                    return;
                                                }
                                            }
                                        }
                                    }

                                }
                                catch
                                {
                                }
                            }
                        }
                        #endregion
                    }

                    // Fallback for this orientation: a straight diagonal between the slots just
                    // inside the gap, which adds no counts except its labels.
                    try
                    {
                        this.DrawGuideLine(nMinX * 3 + 3, nMinY * 3 + 3, nMaxX * 3 - 1, nMaxY * 3 - 1, pDrawPen, BigGRA);
                        this.DrawNaviNumber(nMinX * 3 + 3, nMinY * 3 + 3, nNumber, pDrawPen, BigGRA);
                        this.DrawNaviNumber(nMaxX * 3 - 1, nMaxY * 3 - 1, nNumber, pDrawPen, BigGRA);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // Opposite flags mean the cells are upper-right (nMaxX,nMinY) and lower-left
                    // (nMinX,nMaxY); the same search runs mirrored.
                    for (int LevelMax = 0; LevelMax <= 1; LevelMax++)//上下限最大
                    {
                        #region 隣接している
                        if (nMaxX - nMinX == 1 && nMaxY - nMinY == 1)
                        {
                            try
                            {
                                //マスは隣接している
                                if (this.arrLineData[nMinX * 3 + 2, nMaxY * 3] <= LevelMax && this.arrLineData[nMaxX * 3, nMinY * 3 + 2] <= LevelMax)
                                {
                                    //完全に隣接しているので描画だけしてしまいましょう
                                    this.DrawGuideLine(nMinX * 3 + 2, nMaxY * 3, nMaxX * 3, nMinY * 3 + 2, pDrawPen, BigGRA);
                                    this.DrawNaviNumber(nMinX * 3 + 2, nMaxY * 3, nNumber, pDrawPen, BigGRA);
                                    this.DrawNaviNumber(nMaxX * 3, nMinY * 3 + 2, nNumber, pDrawPen, BigGRA);
                                    return;
                                }
                            }
                            catch
                            {
                                continue;
                            }
                        }
                        #endregion
                        #region 迂回
                        {
                            // First L-shape: from the slot below the upper-right cell, down to
                            // corner C level with the lower-left cell, across to the slot right of
                            // it. In this orientation only the segment checks inside
                            // DrawConnecterB look at C; its own count is not tested.
                            for (int iv1 = 0; iv1 < 3; iv1++)
                            {
                                try
                                {
                                    Point ptA = new Point(nMaxX * 3 + nArrPri[iv1], nMinY * 3 + 3);

                                    //マスが近くにない．
                                    if (this.arrLineData[ptA.X, ptA.Y] > LevelMax)
                                    {
                                        continue;
                                    }

                                    for (int iv2 = 0; iv2 < 3; iv2++)
                                    {
                                        Point ptB = new Point(nMinX * 3 + 3, nMaxY * 3 + nArrPri[iv2]);
                                        if (this.arrLineData[ptB.X, ptB.Y] <= LevelMax)
                                        {
                                            Point ptC = new Point(ptA.X, ptB.Y);
                                            if (this.DrawConnecterB(ptA, ptB, ptC, nNumber, pDrawPen, BigGRA))
                                            {
                                                return;
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // Second L-shape: from the slot left of the upper-right cell, across
                            // to corner C above the lower-left cell, down to the slot just above
                            // it.
                            for (int iv1 = 0; iv1 < 3; iv1++)
                            {
                                try
                                {
                                    Point ptA = new Point(nMaxX * 3 - 1, nMinY * 3 + nArrPri[iv1]);

                                    //マスが近くにない．
                                    if (this.arrLineData[ptA.X, ptA.Y] > LevelMax)
                                    {
                                        continue;
                                    }

                                    for (int iv2 = 0; iv2 < 3; iv2++)
                                    {
                                        Point ptB = new Point(nMinX * 3 + nArrPri[iv2], nMaxY * 3 - 1);
                                        if (this.arrLineData[ptB.X, ptB.Y] <= LevelMax)
                                        {
                                            Point ptC = new Point(ptB.X, ptA.Y);
                                            if (this.DrawConnecterB(ptA, ptB, ptC, nNumber, pDrawPen, BigGRA))
                                            {
                                                return;
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                        #endregion
                    }

                    // Fallback for this orientation: a direct diagonal between the slots just
                    // inside the gap, with labels at both ends.
                    try
                    {
                        this.DrawGuideLine(nMaxX * 3 - 1, nMinY * 3 + 3, nMinX * 3 + 3, nMaxY * 3 - 1, pDrawPen, BigGRA);
                        this.DrawNaviNumber(nMaxX * 3 - 1, nMinY * 3 + 3, nNumber, pDrawPen, BigGRA);
                        this.DrawNaviNumber(nMinX * 3 + 3, nMaxY * 3 - 1, nNumber, pDrawPen, BigGRA);
                    }
                    catch
                    {
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Only horizontal or vertical runs can be clear; any diagonal pair returns false. The
        /// endpoints are excluded, and a slot blocks only at 2 or more, so a slot already crossed
        /// once may be crossed again. Equal or adjacent endpoints have nothing between them and
        /// return true.
        /// </summary>
        private bool IsLineEmpty(Point ptA, Point ptB)
        {
            if (ptA.X == ptB.X)
            {
                if (ptA.Y < ptB.Y)
                {
                    for (int i = ptA.Y + 1; i <= ptB.Y - 1; i++)
                    {
                        if (this.arrLineData[ptA.X, i] >= 2)
                        {
                            return false;
                        }
                    }
                    return true;
                }
                else
                {
                    for (int i = ptB.Y + 1; i <= ptA.Y - 1; i++)
                    {
                        if (this.arrLineData[ptA.X, i] >= 2)
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            else if (ptA.Y == ptB.Y)
            {
                if (ptA.X < ptB.X)
                {
                    for (int i = ptA.X + 1; i <= ptB.X - 1; i++)
                    {
                        if (this.arrLineData[i, ptA.Y] >= 2)
                        {
                            return false;
                        }
                    }
                    return true;
                }
                else
                {
                    for (int i = ptB.X + 1; i <= ptA.X - 1; i++)
                    {
                        if (this.arrLineData[i, ptA.Y] >= 2)
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Adds 1 to each slot strictly between the endpoints, then draws. The endpoints themselves
        /// get no count here, and a diagonal pair is drawn without counting anything.
        /// </summary>
        private void GetAndDrawLine(Point ptA, Point ptB, Pen pDrawPen, Graphics BigGRA)
        {
            if (ptA.X == ptB.X)
            {
                if (ptA.Y < ptB.Y)
                {
                    for (int i = ptA.Y + 1; i <= ptB.Y - 1; i++)
                    {
                        this.arrLineData[ptA.X, i]++;
                    }
                }
                else
                {
                    for (int i = ptB.Y + 1; i <= ptA.Y - 1; i++)
                    {
                        this.arrLineData[ptA.X, i]++;
                    }
                }
            }
            else if (ptA.Y == ptB.Y)
            {
                if (ptA.X < ptB.X)
                {
                    for (int i = ptA.X + 1; i <= ptB.X - 1; i++)
                    {
                        this.arrLineData[i, ptA.Y]++;
                    }
                }
                else
                {
                    for (int i = ptB.X + 1; i <= ptA.X - 1; i++)
                    {
                        this.arrLineData[i, ptA.Y]++;
                    }
                }
            }
            this.DrawGuideLine(ptA.X, ptA.Y, ptB.X, ptB.Y, pDrawPen, BigGRA);
        }

        /// <summary>
        /// All three segments are checked before any is drawn or counted, so a failed attempt
        /// leaves the slot grid unchanged. Only A and B get labels; corners C and D stay at their
        /// counts.
        /// </summary>
        private bool DrawConnecterA(Point ptA, Point ptB, Point ptC, Point ptD, int nNumber, Pen pDrawPen, Graphics BigGRA)
        {
            if (this.IsLineEmpty(ptA, ptC) && this.IsLineEmpty(ptC, ptD) && this.IsLineEmpty(ptD, ptB))
            {
                this.GetAndDrawLine(ptA, ptC, pDrawPen, BigGRA);
                this.GetAndDrawLine(ptC, ptD, pDrawPen, BigGRA);
                this.GetAndDrawLine(ptD, ptB, pDrawPen, BigGRA);
                this.DrawNaviNumber(ptA.X, ptA.Y, nNumber, pDrawPen, BigGRA);
                this.DrawNaviNumber(ptB.X, ptB.Y, nNumber, pDrawPen, BigGRA);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Two-segment version for L-shaped routes: both segments are checked before drawing, and
        /// only A and B get labels.
        /// </summary>
        private bool DrawConnecterB(Point ptA, Point ptB, Point ptC, int nNumber, Pen pDrawPen, Graphics BigGRA)
        {
            if (this.IsLineEmpty(ptA, ptC) && this.IsLineEmpty(ptC, ptB))
            {
                this.GetAndDrawLine(ptA, ptC, pDrawPen, BigGRA);
                this.GetAndDrawLine(ptC, ptB, pDrawPen, BigGRA);
                this.DrawNaviNumber(ptA.X, ptA.Y, nNumber, pDrawPen, BigGRA);
                this.DrawNaviNumber(ptB.X, ptB.Y, nNumber, pDrawPen, BigGRA);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Number 0 draws no label and leaves the count alone. Otherwise the slot gains 2, which
        /// makes IsLineEmpty treat it as blocked and puts it above any LevelMax used in routing.
        /// The label is a square nBigButtonSize/3 = 13 pixels wide in the pen color with the number
        /// in black.
        /// </summary>
        private void DrawNaviNumber(int nLineCoordinationX, int nLineCoordinationY, int nNumber, Pen pDrawPen, Graphics BigGRA)
        {
            if (nNumber == 0)
            {
                return;
            }

            this.arrLineData[nLineCoordinationX, nLineCoordinationY] += 2;
            SolidBrush sb = new SolidBrush(pDrawPen.Color);
            // Slot (7,4) maps to x = 5 + 40*(7/3) + 13*(7%3) = 98 and y = 5 + 40*1 + 13*1 = 58.
            BigGRA.FillRectangle(sb, this.nMargin + nBigButtonSize * (nLineCoordinationX / 3) + nBigButtonSize / 3 * (nLineCoordinationX % 3), nMargin + nBigButtonSize * (nLineCoordinationY / 3) + nBigButtonSize / 3 * (nLineCoordinationY % 3), nBigButtonSize / 3, nBigButtonSize / 3);
            sb.Dispose();
            // Single digits use a 12-point font; larger values, including two-number labels such
            // as 37 from DrawCellNavi, use 9 points and start 2 pixels further left.
            Font font = new Font("MS UI Gothic", nNumber < 10 ? 12 : 9);
            if (nNumber < 10)
            {
                BigGRA.DrawString(nNumber.ToString(), font, Brushes.Black, this.nMargin + nBigButtonSize * (nLineCoordinationX / 3) + nBigButtonSize / 3 * (nLineCoordinationX % 3), nMargin + nBigButtonSize * (nLineCoordinationY / 3) + nBigButtonSize / 3 * (nLineCoordinationY % 3) - 2);
            }
            else
            {
                BigGRA.DrawString(nNumber.ToString(), font, Brushes.Black, this.nMargin + nBigButtonSize * (nLineCoordinationX / 3) + nBigButtonSize / 3 * (nLineCoordinationX % 3) - 2, nMargin + nBigButtonSize * (nLineCoordinationY / 3) + nBigButtonSize / 3 * (nLineCoordinationY % 3));
            }
            font.Dispose();
        }

        /// <summary>
        /// Converts slot indices to slot centers by adding 13/2 = 6 pixels, so slot column 7 is
        /// drawn at x = 98 + 6 = 104.
        /// </summary>
        private void DrawGuideLine(int nLineCoordinationX1, int nLineCoordinationY1, int nLineCoordinationX2, int nLineCoordinationY2, Pen pDrawPen, Graphics BigGRA)
        {
            BigGRA.DrawLine(pDrawPen, this.nMargin + nBigButtonSize * (nLineCoordinationX1 / 3) + nBigButtonSize / 3 * (nLineCoordinationX1 % 3) + nBigButtonSize / 3 / 2, nMargin + nBigButtonSize * (nLineCoordinationY1 / 3) + nBigButtonSize / 3 * (nLineCoordinationY1 % 3) + nBigButtonSize / 3 / 2, nMargin + nBigButtonSize * (nLineCoordinationX2 / 3) + nBigButtonSize / 3 * (nLineCoordinationX2 % 3) + nBigButtonSize / 3 / 2, nMargin + nBigButtonSize * (nLineCoordinationY2 / 3) + nBigButtonSize / 3 * (nLineCoordinationY2 % 3) + nBigButtonSize / 3 / 2);
        }

        /// <summary>
        /// In-cell label with the strong-link color, magenta.
        /// </summary>
        public void DrawRedCellNavi(ButtonEx b, int nNumber1, int nNumber2, Graphics BigGRA)
        {
            Pen p = new Pen(Color.Magenta, 2);
            this.DrawCellNavi(b, nNumber1, nNumber2, p, BigGRA);
            p.Dispose();
        }

        /// <summary>
        /// In-cell label with the weak-link color, dark cyan.
        /// </summary>
        public void DrawBlueCellNavi(ButtonEx b, int nNumber1, int nNumber2, Graphics BigGRA)
        {
            Pen p = new Pen(Color.DarkCyan, 2);
            this.DrawCellNavi(b, nNumber1, nNumber2, p, BigGRA);
            p.Dispose();
        }
        /// <summary>
        /// In-cell label with the explanation-link color, dark khaki.
        /// </summary>
        public void DrawYellowCellNavi(ButtonEx b, int nNumber1, int nNumber2, Graphics BigGRA)
        {
            Pen p = new Pen(Color.DarkKhaki, 2);
            this.DrawCellNavi(b, nNumber1, nNumber2, p, BigGRA);
            p.Dispose();
        }


        /// <summary>
        /// Joins the two numbers into one label, smaller first: 7 and 3 become 10*3 + 7 = 37. The
        /// label goes in the first slot whose count is exactly 0: the center first, then all nine
        /// slots column by column. That search is repeated for count exactly 1, and the center is
        /// used if nothing matches.
        /// </summary>
        public void DrawCellNavi(ButtonEx b, int nNumber1, int nNumber2, Pen pDrawPen, Graphics BigGRA)
        {
            int nNumber;
            if (nNumber1 > nNumber2)
            {
                nNumber = 10 * nNumber2 + nNumber1;
            }
            else
            {
                nNumber = 10 * nNumber1 + nNumber2;
            }

            for (int iPriority = 0; iPriority <= 1; iPriority++)
            {
                #region 優先度の高い場所から描画
                #region 中心

                // The center is checked on its own first, so a free center wins over a free
                // corner.
                if (this.arrLineData[b.pAbsoluteLocation.X * 3 + 1, b.pAbsoluteLocation.Y * 3 + 1] == iPriority)
                {
                    this.DrawNaviNumber(b.pAbsoluteLocation.X * 3 + 1, b.pAbsoluteLocation.Y * 3 + 1, nNumber, pDrawPen, BigGRA);
                    return;
                }
                #endregion
                for (int infX = 0; infX < 3; infX++)
                    for (int infY = 0; infY < 3; infY++)
                    {
                        if (this.arrLineData[b.pAbsoluteLocation.X * 3 + infX, b.pAbsoluteLocation.Y * 3 + infY] == iPriority)
                        {
                            this.DrawNaviNumber(b.pAbsoluteLocation.X * 3 + infX, b.pAbsoluteLocation.Y * 3 + infY, nNumber, pDrawPen, BigGRA);
                            return;
                        }
                    }

                #endregion
            }
            // With every slot at 2 or above the label still goes to the center, adding another 2
            // there.
            this.DrawNaviNumber(b.pAbsoluteLocation.X * 3 + 1, b.pAbsoluteLocation.Y * 3 + 1, nNumber, pDrawPen, BigGRA);
            return;
        }
        #endregion
        #endregion

        /// <summary>
        /// Saves the candidate output image, including any selection colors, onto a white
        /// background. With bDeleteCandidate the interior of every cell whose nAnswer is 0 is
        /// painted white, which hides both its candidates and any digit drawn there. The file is
        /// written in the given format and the temporary bitmap is disposed afterwards.
        /// </summary>
        public void SaveCurrentBigImage(string sFileName, bool bDeleteCandidate, ImageFormat format)
        {
            Bitmap tmpBitmap = new Bitmap(this.BigPicBoxSize.Width, this.BigPicBoxSize.Height);
            Graphics g = Graphics.FromImage(tmpBitmap);
            g.FillRectangle(Brushes.White, g.VisibleClipBounds);
            g.DrawImage(this.PossibilityOutputImage, new Point(0, 0));

            if (bDeleteCandidate)
            {
                for (int i = 0; i < this.BS.SurfaceSize.Width; i++)
                {
                    for (int j = 0; j < this.BS.SurfaceSize.Height; j++)
                    {
                        if (this.BS.arrButton[i, j] != null && this.BS.arrButton[i, j].nAnswer == 0)
                        {
                            g.FillRectangle(Brushes.White, this.nBigButtonSize * i + this.nMargin + 2, this.nBigButtonSize * j + this.nMargin + 2, this.nBigButtonSize - 3, this.nBigButtonSize - 3);
                        }
                    }
                }
            }

            g.Dispose();


            tmpBitmap.Save(sFileName, format);
            tmpBitmap.Dispose();
        }
        #endregion
        #endregion

        /// <summary>
        /// ModeもしくはSetTempImageの状態に応じて用いる画像を切り替える
        /// </summary>
        void ReviseImages()
        {
            // A temporary image takes priority over Mode; Mode values other than the three listed
            // leave Image as it was, and the control is invalidated either way.
            if (this.BigBitmapTemp != null)
            {
                this.Image = this.BigBitmapTemp;
            }
            else
            {
                switch (this.Mode)
                {
                    case OutputMode.Possibility:
                        this.Image = this.PossibilityOutputImage;
                        break;
                    case OutputMode.QuestionAndAnswer:
                        this.Image = this.QAOutputImage;
                        break;
                    case OutputMode.QuestionOnly:
                        this.Image = this.QOutputImage;
                        break;
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Wraps the setup in BeginInit/EndInit and only attaches the MouseMove handler and clears
        /// ImageLocation; the Click handler is attached in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // OutputSystem
            // 
            this.ImageLocation = "";
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OutputSystem_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Returns the live working candidate image, not a copy. DrawCell keeps drawing on it and
        /// SetBS disposes it, so a caller should neither dispose it nor hold it across SetBS.
        /// </summary>
        public Bitmap GetCurrentBigBitmap()
        {
            return PossibilityCurrentImage;
        }
    }
}
