/*
 * Recognises a single digit from one cell image by looking at its shape. The image is first
 * reduced to a dark/light array, then a stack-based 8-connected flood fill keeps only the largest
 * dark region. That region must reach the middle half of the cell, and it is then bounded by a
 * rectangle. Very narrow shapes are read as 1. Otherwise CheckLine scans a vertical column for the
 * light gaps between strokes and records whether each gap opens to the left, opens to the right,
 * or is closed. The digit is chosen from the number of gaps, their directions and where they sit.
 * Any failure returns 'E'.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NumberPlaceMakerForm.OCR
{
    /// <summary>
    /// OCRで取得した画像を解析し、数字を判別するクラス
    /// </summary>
    public class ONOCR
    {
        /// <summary>
        /// Bitmap内の画像を解析し、OCR判定結果を取得する
        /// </summary>
        /// <param name="image">判別したい画像</param>
        /// <param name="nBorder">画像中の黒白判定のしきい値</param>
        /// <param name="bNeedAlert">エラー時にメッセージを表示するか</param>
        /// <returns>判定結果(判別できなかった場合は'E'を返す)</returns>
        public char Execute(Bitmap image, int nBorder, bool bNeedAlert)
        {
            bool[,] arrImage;

            //Bitmapの情報をbool配列へ書き込ませる
            arrImage = new bool[image.Size.Width, image.Size.Height];
            for (int i = 0; i < image.Size.Width; i++)
            {
                for (int j = 0; j < image.Size.Height; j++)
                {
                    // The channel sum runs from 0 to 765; with nBorder 384, a pixel (100, 100,
                    // 100) sums to 300 and is marked dark.
                    if (image.GetPixel(i, j).R + image.GetPixel(i, j).G + image.GetPixel(i, j).B < nBorder)
                    {
                        arrImage[i, j] = true;
                    }
                    else
                    {
                        arrImage[i, j] = false;
                    }
                }
            }

            //解析処理へ
            return Execute(arrImage, image.Width, image.Height, bNeedAlert);
        }

        //黒部分の面積計算(大きな領域でもスタックが溢れないよう、再帰せずに探索待ちの座標を積んでいく)
        private int CheckFunc(bool[,] arrBitmap, int nWidth, int nHeight, int nLocationX, int nLocationY)
        {
            // Counts the 8-connected dark region containing the start pixel, clearing each pixel
            // as it is found so none is counted twice; the caller's array ends up with the region
            // erased.
            int nReturn = 1;
            arrBitmap[nLocationX, nLocationY] = false;
            Stack<Point> Waiting = new Stack<Point>();
            Waiting.Push(new Point(nLocationX, nLocationY));

            while (Waiting.Count > 0)
            {
                Point Current = Waiting.Pop();
                for (int i = -1; i <= 1; i++)
                {
                    for (int j = -1; j <= 1; j++)
                    {
                        // Checks the eight neighbours against the array bounds; the centre pixel
                        // itself (i = j = 0) is already cleared, so it is never added again.
                        if ((0 <= Current.X + i && Current.X + i < nWidth) && (0 <= Current.Y + j && Current.Y + j < nHeight) && arrBitmap[Current.X + i, Current.Y + j])
                        {
                            arrBitmap[Current.X + i, Current.Y + j] = false;
                            nReturn++;
                            Waiting.Push(new Point(Current.X + i, Current.Y + j));
                        }
                    }
                }
            }
            return nReturn;
        }

        //数字本体の切り分け(CheckFuncと同じく、再帰せずに探索する)
        private void CreateFunc(bool[,] arrBitmap, bool[,] arrOutput, int nWidth, int nHeight, int nLocationX, int nLocationY)
        {
            // Same fill as CheckFunc, but it also copies each reached pixel into arrOutput, so
            // arrOutput gains exactly that one region.
            arrBitmap[nLocationX, nLocationY] = false;
            arrOutput[nLocationX, nLocationY] = true;
            Stack<Point> Waiting = new Stack<Point>();
            Waiting.Push(new Point(nLocationX, nLocationY));

            while (Waiting.Count > 0)
            {
                Point Current = Waiting.Pop();
                for (int i = -1; i <= 1; i++)
                {
                    for (int j = -1; j <= 1; j++)
                    {
                        if ((0 <= Current.X + i && Current.X + i < nWidth) && (0 <= Current.Y + j && Current.Y + j < nHeight) && arrBitmap[Current.X + i, Current.Y + j])
                        {
                            arrBitmap[Current.X + i, Current.Y + j] = false;
                            arrOutput[Current.X + i, Current.Y + j] = true;
                            Waiting.Push(new Point(Current.X + i, Current.Y + j));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// OCRの判別結果を取得する
        /// </summary>
        /// <param name="arrBitmap">判別対象の画像</param>
        /// <param name="nWidth">判別画像の幅</param>
        /// <param name="nHeight">判別画像の高さ</param>
        /// <param name="bNeedAlert">略</param>
        public char Execute(bool[,] arrBitmap, int nWidth, int nHeight, bool bNeedAlert)
        {
            #region 初期処理
            try
            {
                // Probes the last element; if nWidth or nHeight exceed the array, or either one is
                // 0, the access throws and 'E' is returned.
                bool bDammy = arrBitmap[nWidth - 1, nHeight - 1];
            }
            catch
            {
                if (bNeedAlert)
                    MessageBox.Show("nWidth、nHeightの値が、実際の配列よりも大きいです。", "エラー");
                return 'E';
            }

            //本関数処理内で変化があっても元画像が変わらないようにするため、深いコピーをする。
            bool[,] arrOutline = new bool[nWidth, nHeight];

            for (int i = 0; i < nWidth; i++)
            {
                for (int j = 0; j < nHeight; j++)
                {
                    arrOutline[i, j] = arrBitmap[i, j];
                }
            }

            //浮いている文字を取り除く(最も面積の広い箇所以外を除外)
            //最大面積
            int nMaxArea = 0;

            //最大面積になった座標
            System.Drawing.Point MaxPoint = new Point(-1, -1);

            // Every dark pixel is erased by the CheckFunc calls, so after this loop arrOutline is
            // all false, ready to receive only the largest region.
            for (int i = 0; i < nWidth; i++)
            {
                for (int j = 0; j < nHeight; j++)
                {
                    if (arrOutline[i, j])
                    {
                        int nResult = CheckFunc(arrOutline, nWidth, nHeight, i, j);
                        if (nResult > nMaxArea)
                        {
                            MaxPoint = new Point(i, j);
                            nMaxArea = nResult;
                        }
                    }
                }
            }

            // A largest region of five pixels or fewer is treated as empty.
            if (nMaxArea <= 5)
            {
                if (bNeedAlert)
                    MessageBox.Show("数字の描画面積が狭すぎます", "エラー");
                return 'E';
            }
            else
            {
                // A clone is filled so the caller's array stays intact; from here on, arrBitmap
                // and arrOutline refer to the same single-region array.
                CreateFunc((bool[,])arrBitmap.Clone(), arrOutline, nWidth, nHeight, MaxPoint.X, MaxPoint.Y);
                arrBitmap = arrOutline;
            }

            //数字ど真ん中にある内容を数字本体と判定し、それ以外の線を除外する。
            bool bExist = false;

            // The region must touch the middle half of the cell, bounds inclusive; for a width of
            // 28, that means columns 7 to 21.
            for (int i = nWidth / 4; i <= nWidth * 3 / 4; i++)
            {
                if (bExist == true)
                    break;
                for (int j = nHeight / 4; j <= nHeight * 3 / 4; j++)
                {
                    if (arrBitmap[i, j] == true)
                    {
                        bExist = true;
                        break;
                    }
                }
            }

            if (!bExist)
            {
                if (bNeedAlert)
                    MessageBox.Show("中心付近に描画内容がありません", "エラー");
                return 'E';
            }
            #endregion

            //数字を囲む矩形を定義し、それに接する用に上下左右の座標を定義する

            //左
            int nLeft = nWidth;

            bool bHitSomething = false;

            // The four scans below find the first and last dark column and row of the region.
            for (int i = 0; i < nWidth; i++)
            {
                for (int j = 0; j < nHeight; j++)
                {
                    if (arrBitmap[i, j] == true)
                    {
                        nLeft = i;
                        bHitSomething = true;
                        break;
                    }
                }
                if (bHitSomething == true)
                    break;
            }

            if (nLeft == nWidth || nLeft == nWidth - 1)
            {
                if (bNeedAlert)
                    MessageBox.Show("描画内容がありません", "エラー");
                return 'E';
            }

            //右

            int nRight = nWidth;

            bHitSomething = false;
            for (int i = nWidth - 1; i >= 0; i--)
            {
                for (int j = 0; j < nHeight; j++)
                {
                    if (arrBitmap[i, j] == true)
                    {
                        nRight = i;
                        bHitSomething = true;
                        break;
                    }
                }
                if (bHitSomething == true)
                    break;
            }

            //上

            int nUpper = nHeight;
            bHitSomething = false;
            for (int j = 0; j < nHeight; j++)
            {
                for (int i = 0; i < nWidth; i++)
                {
                    if (arrBitmap[i, j] == true)
                    {
                        nUpper = j;
                        bHitSomething = true;
                        break;
                    }
                }
                if (bHitSomething == true)
                    break;
            }

            //下

            int nLower = nHeight;
            bHitSomething = false;
            for (int j = nHeight - 1; j >= 0; j--)
            {
                for (int i = 0; i < nWidth; i++)
                {
                    if (arrBitmap[i, j] == true)
                    {
                        nLower = j;
                        bHitSomething = true;
                        break;
                    }
                }
                if (bHitSomething == true)
                    break;
            }

            // Width and height are differences, not counts, so Right and Bottom equal the last
            // dark column and row, which the loops below read inclusively.
            Rectangle ImageRect = new Rectangle(nLeft, nUpper, nRight - nLeft, nLower - nUpper);


            // A box 3 pixels wide or 8 pixels tall is too small to judge.
            if (ImageRect.Width <= 3 || ImageRect.Height <= 8)
            {
                if (bNeedAlert)
                    MessageBox.Show("描画内容が小さすぎて判定できません", "エラー");
                return 'E';
            }

            // A tall, thin shape is a 1; with a height of 20, any width up to 5 qualifies.
            if (ImageRect.Width <= ImageRect.Height / 4.0f)
                return '1';

            //判定開始

            CheckLineResult cNums;

            // Checks the middle column of the box for light gaps lying between two dark strokes.
            cNums = CheckLine(arrBitmap, ImageRect, (ImageRect.Left + ImageRect.Right) / 2);

            if (cNums.nHitNumber == 0)
            {
                int nNum = 0;
                for (int i = ImageRect.Left; i <= ImageRect.Right; i++)
                {
                    // No gap in the middle column: a top row at least two-thirds dark means 7; a
                    // width of 15 needs 10 dark pixels.
                    if (arrOutline[i, ImageRect.Top])
                        nNum += 1;
                }
                if (nNum >= (ImageRect.Right - ImageRect.Left) / 1.5)
                    return '7';

                // Tries columns further left, up to 20% of the width, for a single closed gap,
                // which indicates 4.
                for (int i = 0; i < ImageRect.Width * 0.2; i++)
                {
                    CheckLineResult cHit3 = CheckLine(arrBitmap, ImageRect, (ImageRect.Left + ImageRect.Right) / 2 - i);
                    if (cHit3.nHitNumber == 1 && cHit3.arrDirections[0] == Direction2.Closed)
                        return '4';
                }

                return '1';
            }
            else if (cNums.nHitNumber == 1)
            {
                // One gap open to the left may be the upper half of a 3, so columns to the right
                // are tried for two left-open gaps before settling on 7.
                if (cNums.arrDirections[0] == Direction2.Left)
                {
                    for (int i = 0; i < ImageRect.Width * 0.2; i++)
                    {
                        CheckLineResult cHit3 = CheckLine(arrBitmap, ImageRect, (ImageRect.Left + ImageRect.Right) / 2 + i);
                        if (cHit3.nHitNumber == 2 && cHit3.arrDirections[0] == Direction2.Left && cHit3.arrDirections[1] == Direction2.Left)
                            return '3';
                    }
                    return '7';
                }
                else if (cNums.arrDirections[0] == Direction2.Closed)
                {
                    // A single closed gap is placed by its midpoint: with Top 0 and Bottom 30, the
                    // limits are 10 and 20, so rows 4 to 8 (midpoint 6) give 9.
                    if (((cNums.arrClosedRange[0][0] + cNums.arrClosedRange[0][1]) / 2) <= ImageRect.Top + (ImageRect.Bottom - ImageRect.Top) / 3)
                        return '9';
                    else if (((cNums.arrClosedRange[0][0] + cNums.arrClosedRange[0][1]) / 2) <= ImageRect.Top + 2 * (ImageRect.Bottom - ImageRect.Top) / 3)
                        return '4';
                    else if (((cNums.arrClosedRange[0][0] + cNums.arrClosedRange[0][1]) / 2) >= ImageRect.Top + 2 * (ImageRect.Bottom - ImageRect.Top) / 3)
                        return '6';
                }
            }
            else if (cNums.nHitNumber == 2)
            {
                // Two gaps are matched on their directions from top to bottom; for example, Right
                // then Left is 5, since the upper gap of a 5 opens right and the lower one opens
                // left.
                if (cNums.arrDirections[0] == Direction2.Closed && cNums.arrDirections[1] == Direction2.Closed)
                    return '8';
                if (cNums.arrDirections[0] == Direction2.Right && cNums.arrDirections[1] == Direction2.Left)
                    return '5';
                else if (cNums.arrDirections[0] == Direction2.Left && cNums.arrDirections[1] == Direction2.Right)
                    return '2';
                else if (cNums.arrDirections[0] == Direction2.Left && cNums.arrDirections[1] == Direction2.Closed)
                    return '2';
                else if (cNums.arrDirections[0] == Direction2.Right && cNums.arrDirections[1] == Direction2.Closed)
                    return '6';
                else if (cNums.arrDirections[0] == Direction2.Closed && cNums.arrDirections[1] == Direction2.Left)
                    return '9';
                else if (cNums.arrDirections[0] == Direction2.Left && cNums.arrDirections[1] == Direction2.Left)
                    return '3';
                else
                {
                    if (bNeedAlert)
                        MessageBox.Show("候補となる数字が見つかりませんでした。", "エラー");
                    return 'E';
                }
            }

            // This return is reached by three or more gaps, and by a single gap that opens to the
            // right or to both sides.
            if (bNeedAlert)
                MessageBox.Show("候補となる数字が見つかりませんでした。", "エラー");
            return 'E';

        }

        /// <summary>
        /// Reports whether (X, Y) is dark; otherwise, whether no dark pixel lies within nBase rows
        /// above and below it. bLeft and bRight always stay false.
        /// </summary>
        private Directions CheckDirections(bool[,] arrBitmap, int X, int Y, int nBase)
        {
            //線がPoint X,Yから何ドット以内に存在するか解析する
            Directions r = new Directions();
            r.bLeft = false;
            r.bRight = false;
            r.bUp = false;
            r.bDown = false;
            r.bOnPoint = false;

            if (arrBitmap[X, Y])
            {
                r.bOnPoint = true;
                return r;
            }

            //上側
            bool bContinue = true;

            // Leaving the array through the top counts as open, unless a dark pixel was found
            // before the edge.
            try
            {
                for (int i = 1; i <= nBase; i++)
                {
                    if (arrBitmap[X, Y - i])
                    {
                        bContinue = false;
                        break;
                    }
                }

                if (bContinue)
                {
                    r.bUp = true;
                }
            }
            catch
            {
                if (bContinue)
                {
                    r.bUp = true;
                }
            }

            //下側
            bContinue = true;

            try
            {
                for (int i = 1; i <= nBase; i++)
                {
                    if (arrBitmap[X, Y + i])
                    {
                        bContinue = false;
                        break;
                    }
                }

                if (bContinue)
                {
                    r.bDown = true;
                }
            }
            catch
            {
                if (bContinue)
                {
                    r.bDown = true;
                }
            }

            return r;
        }

        /// <summary>
        /// 指定したX座標の縦線上で数字の線を探索し、各線の開いている方向を調べる
        /// </summary>
        /// <param name="arrBitmap">ビットマップ配列</param>
        /// <param name="ImageRect">数字が入っている矩形</param>
        /// <param name="nLocationX">探索を始めるX座標</param>
        private CheckLineResult CheckLine(bool[,] arrBitmap, Rectangle ImageRect, int nLocationX)
        {
            List<int> LineRangeResult = new List<int>();

            // Records each row where the column switches between dark and light, starting from the
            // box's top row.
            bool bStart = arrBitmap[nLocationX, ImageRect.Top];
            bool bFirst = bStart;

            for (int i = ImageRect.Top; i <= ImageRect.Bottom; i++)
            {
                if (arrBitmap[nLocationX, i] != bStart)
                {
                    LineRangeResult.Add(i);
                    bStart = arrBitmap[nLocationX, i];
                }
            }

            CheckLineResult r = new CheckLineResult();

            // Pairs transitions so each range is a light run bounded by dark above and below; if
            // the top is dark with switches at 5, 9 and 14, the single gap is rows 5 to 8.
            if (bFirst)
            {
                r.nHitNumber = LineRangeResult.Count / 2;
                for (int i = 0; i < r.nHitNumber; i++)
                {
                    r.arrClosedRange[i][0] = LineRangeResult[i * 2];
                    r.arrClosedRange[i][1] = LineRangeResult[i * 2 + 1] - 1;

                }
            }
            else
            {
                r.nHitNumber = (LineRangeResult.Count - 1) / 2;
                for (int i = 0; i < r.nHitNumber; i++)
                {
                    r.arrClosedRange[i][0] = LineRangeResult[i * 2 + 1];
                    r.arrClosedRange[i][1] = LineRangeResult[i * 2 + 2] - 1;
                }
            }

            // For each gap row, the column is scanned out to the box edge; if any row finds no
            // dark pixel on a side, the gap counts as open on that side.
            for (int i = 0; i < r.nHitNumber; i++)
            {
                bool bRight = false;
                bool bLeft = false;


                for (int j = r.arrClosedRange[i][0]; j <= r.arrClosedRange[i][1]; j++)
                {
                    if (!bRight)
                    {
                        bool bHitInThis;
                        bHitInThis = false;
                        for (int k = nLocationX; k <= ImageRect.Right; k++)
                        {
                            if (arrBitmap[k, j])
                            {
                                bHitInThis = true;
                                break;
                            }
                        }
                        if (!bHitInThis)
                            bRight = true;

                    }

                    if (!bLeft)
                    {
                        bool bHitInThis;
                        bHitInThis = false;
                        for (int k = nLocationX; k >= ImageRect.Left; k--) //左向き
                        {
                            if (arrBitmap[k, j])
                            {
                                bHitInThis = true;
                                break;
                            }
                        }
                        if (!bHitInThis)
                            bLeft = true;

                    }

                }

                // Open on both sides is Error; open on neither side is Closed, as in the loop of
                // an 8.
                if (bLeft && bRight)
                    r.arrDirections[i] = Direction2.Error;
                else if (!bLeft && bRight)
                    r.arrDirections[i] = Direction2.Right;
                else if (bLeft && !bRight)
                    r.arrDirections[i] = Direction2.Left;
                else if (!bLeft && !bRight)
                    r.arrDirections[i] = Direction2.Closed;
            }

            return r;
        }
    }
    /// <summary>
    /// Per-side openness flags, plus whether the probed point itself is dark.
    /// </summary>
    public struct Directions
    {
        public bool bRight { get; set; }
        public bool bLeft { get; set; }
        public bool bUp { get; set; }
        public bool bDown { get; set; }

        public bool bOnPoint { get; set; }
    }

    /// <summary>
    /// Light gaps found by CheckLine: each has a row range (first and last row) and an opening
    /// direction.
    /// </summary>
    internal struct CheckLineResult
    {
        int _nNumber;

        public int nHitNumber
        {
            get
            {
                return _nNumber;
            }
            // Setting the count recreates both arrays at that length, erasing what they held, so
            // it must be set before the ranges and directions are filled.
            set
            {
                _nNumber = value;
                arrClosedRange = new int[value][];
                for (int i = 0; i < value; i++)
                {
                    arrClosedRange[i] = new int[2];
                }
                arrDirections = new Direction2[value];
            }
        }

        public Direction2[] arrDirections;

        public int[][] arrClosedRange;
    }

    /// <summary>
    /// Which side a gap opens to; Error means both sides.
    /// </summary>
    internal enum Direction2
    {
        Right,
        Left,
        Closed,
        Error
    }

}
