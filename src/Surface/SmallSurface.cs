/*
 * Models one square sub-grid of a larger puzzle board. It borrows its cells from BigSurface at a
 * fixed offset and groups them into columns, rows, blocks and optional diagonals. It then runs
 * candidate-elimination searches over those groups; each search returns Success, NotChanged or
 * Error and, when navigation is on, records a NavigationDataSet explaining the step before
 * disabling candidates. A second part builds digit placement patterns, each one cell per column,
 * row and block, and uses them to generate random filled answers and to test whether the
 * candidates allow exactly one completion. The constructor builds the groups, then the
 * locked-candidate helpers, then either adopts the shared 9×9 pattern table or leaves generation
 * pending until StartPatternCreating runs it asynchronously. bPatternReady reports when patterns
 * exist.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using NumberPlaceMakerForm.Tools;
using NumberPlaceMakerForm.Surface.Navigation;
using NumberPlaceMakerForm.SurfaceSetting;

namespace NumberPlaceMakerForm.Surface
{
    /// <summary>
    /// Cells are indexed [x, y] throughout: a column group fixes x and a row group fixes y. The
    /// pattern-based methods need PatternList and arrStartNumber, which are never built when nSize
    /// is 10 or more and are only complete once bPatternReady is true.
    /// </summary>
    public class SmallSurface
    {
        /// <summary>
        /// 小局面を構成するBigSurface。
        /// </summary>
        public BigSurface BS { get; private set; }

        /// <summary>
        /// ButtonExの二次元配列
        /// [i,k]と表記したとき、左からi番目、上からk番目のマス(どの小局面であっても共通)
        /// </summary>
        public ButtonEx[,] arrButton { get; private set; }
        private ColGroup[] arrColGroup; //[k](k=0~8)と表記したとき、左から1+k列目を表す
        private RowGroup[] arrRowGroup; //[k](k=0~8)と表記したとき、上から1+k行目を表す
        //[k](k=0~8)と表記したとき、k番目のブロックを表す
        private BlockGroup[] arrBlockGroup;
        //左上から右下への対角線 => [0]
        //右上から左下への対角線 => [1]
        private CrossGroup[] arrCrossGroup;
        /// <summary>
        /// One ColRowGroup per digit index. Entry i joins the i-th NumberButton of every column
        /// group and every row group, so a search on it treats that digit's column-by-row candidate
        /// grid as one unit. FinnedFish and GridAnalysis work on these.
        /// </summary>
        private ColRowGroup[] arrColRowGroup;
        /// <summary>
        /// Each entry has nSize bytes, and byte k is the y index used in column x = k. A pattern
        /// therefore places one digit once per column and once per row, since the values are
        /// distinct, and never twice in a block or, with diagonals, twice on a diagonal. The list
        /// is either built by CreatePatterns or shared with DefaultPatternList.
        /// </summary>
        private System.Collections.Generic.List<byte[]> PatternList;
        /// <summary>
        /// arrStartNumber[v] is the index of the first pattern whose byte 0 equals v. Patterns are
        /// produced in increasing order of byte 0, so the slice from arrStartNumber[v] up to
        /// arrStartNumber[v + 1], or to the list end for the last v, holds the patterns that put
        /// the digit at y = v in column 0.
        /// </summary>
        private int[] arrStartNumber;
        /// <summary>
        /// Shared by every instance and built once, on the first construction, by
        /// CreateDefaultPattern. It is adopted only by 9×9 surfaces that have the standard 3×3
        /// block layout and no diagonals.
        /// </summary>
        public static System.Collections.Generic.List<byte[]> DefaultPatternList;
        /// <summary>
        /// Every entry is a multiple of 5184, because the 46656 patterns split evenly over the nine
        /// possible values of byte 0.
        /// </summary>
        public static int[] arrDefaultStartNumber;
        

        /// <summary>
        /// 小局面中での、各マスの座標を(0,0)~(8,8)と表記する絶対方位
        /// ボタンはBigSurface.arrButton[ , ]から呼ばれているため、(x1+i,y1+k)となる
        /// </summary>
        public System.Drawing.Point pAbsoluteLocation { get; private set; }

        /// <summary>
        /// [j-1]と表記したとき、数字jについての列とブロックのロックトキャンディデイト用グループを表す
        /// </summary>
        public LockedCandidateGroup[] arrColBlockGroup { get; private set; }

        /// <summary>
        /// Same as arrColBlockGroup, but pairing rows with blocks; index j - 1 serves digit j.
        /// </summary>
        public LockedCandidateGroup[] arrRowBlockGroup { get; private set; }

        /// <summary>
        /// Holds blocks, then columns, then rows, then the two diagonals when present. The
        /// ColRowGroup and LockedCandidateGroup arrays are kept apart from it, which is why the
        /// Clear and BackUp methods walk all four collections.
        /// </summary>
        public System.Collections.Generic.List<Group> GroupList { get; private set; }

        /// <summary>
        /// Set true in the constructor when the shared table is adopted, or by the asynchronous
        /// callback once CreatePatterns has finished. It stays false for nSize of 10 or more.
        /// </summary>
        public  bool bPatternReady { get; private set; }
            

        /// <summary>
        /// arrCrossGroup is created only when the setting data asks for diagonals, so its null
        /// check doubles as the diagonal flag.
        /// </summary>
        public bool bCross { get { return arrCrossGroup != null; } }

        /// <summary>
        /// Read from BigSurface, so every small surface of a board has the same size.
        /// </summary>
        public int nSize { get { return BS.nSize; } }

        public int nSmallSurfaceNumber { get; private set; }

        /// <summary>
        /// [x, y] gives the block index, 0 to nSize - 1, of that cell. The constructor indexes
        /// blockButtons with these values, so a value outside that range throws there.
        /// </summary>
        public  int[,] arrBlockSeperatePattern;    // ブロック分割のパターン

        /// <summary>
        /// Diagonal cells that belong to this small surface alone, as reported by GetNumberOfSS. It
        /// is passed to BigSurface.CreateSurfacePart by CreateCrossAnswer and stays null when the
        /// surface has no diagonals.
        /// </summary>
        private System.Collections.Generic.List<ButtonEx> CrossAndNotOverlapButtonList;

        /// <summary>
        /// Parameterless signature matching CreatePatterns, so that method can be started through
        /// the delegate's BeginInvoke.
        /// </summary>
        private delegate void PatternCreatingDelegate();
        //解答パターンの作成を待っているか(重なるマスを持つ他の小盤面が全て作られてから始める)
        private bool bPatternCreatingWaiting = false;
        /// <summary>
        /// 待っている解答パターンの作成を始めます。大盤面が全ての小盤面を作り終えてから呼びます。
        /// </summary>
        public void StartPatternCreating()
        {
            // The flag is cleared before the call, so a second StartPatternCreating does not start
            // another generation. Surfaces that adopted the shared table, or whose size is 10 or
            // more, never set the flag, so for them this method does nothing.
            if (bPatternCreatingWaiting)
            {
                bPatternCreatingWaiting = false;
                CallPatternCreatingDelegate();
            }
        }
        /// <summary>
        /// Starts CreatePatterns asynchronously through BeginInvoke. The delegate itself is passed
        /// as the state object so the callback can get it back and call EndInvoke on it.
        /// </summary>
        private System.IAsyncResult CallPatternCreatingDelegate()
        {
            PatternCreatingDelegate pcd = new PatternCreatingDelegate(CreatePatterns);

            return pcd.BeginInvoke(PatternCreatingDelegateCallBack, pcd);
        }
        /// <summary>
        /// Runs after CreatePatterns returns. EndInvoke rethrows any exception raised inside
        /// CreatePatterns, and in that case the line below is never reached and bPatternReady stays
        /// false.
        /// </summary>
        private void PatternCreatingDelegateCallBack(System.IAsyncResult ar)
        {
            ((PatternCreatingDelegate)ar.AsyncState).EndInvoke(ar);

            // Anything that reads PatternList or arrStartNumber must wait for this flag.
            // CreatePatterns replaces both at its start and fills them while it runs.
            bPatternReady = true;
        } 
        /// <summary>
        /// 解答通り，アッセンブリエラーも起こさない配列を生成します
        /// </summary>
        /// <returns>Success=>正しく生成された、Error=>エラーであり、生成に失敗した</returns>
        public InputResult CreateCrossAnswer(byte[,] arrMainAnswer, int nLimit)
        {
            // Only the diagonal cells not shared with other surfaces are handed over. BigSurface
            // does the rest of the generation with the same board array and nLimit.
            return BS.CreateSurfacePart(arrMainAnswer, CrossAndNotOverlapButtonList, nLimit);
        }
        /// <summary>
        /// 解答通り，アッセンブリエラーも起こさない配列を生成します
        /// </summary>
        /// <returns>Success=>正しく生成された、Error=>エラーであり、生成に失敗した</returns>
        public InputResult CreateAnswer(byte[,] arrMainAnswer, int nLimit)
        {
            // Seeded from the clock. arrFixed and arrAnswer are instance fields, so this method
            // shares them with CreateAnswerEasilySub, whose result is read back below.
            Random rdm = new Random();
            arrFixed = new byte[nSize, nSize];
            arrAnswer = new byte[nSize, nSize];
            bool bIsFixed = false;

            for (int i = 0; i < nSize; i++)
            {
                for (int k = 0; k < nSize; k++)
                {
                    // Copies this surface's window of the board answer: local [i, k] maps to board
                    // [i + X, k + Y]. A nonzero value is a digit that the result must keep.
                    arrFixed[i, k] = arrMainAnswer[i + pAbsoluteLocation.X, k + pAbsoluteLocation.Y];
                    if (arrFixed[i, k] != 0) bIsFixed = true;
                }
            }
            //固定されたマスがなければ、パターンから自由に生成する
            if (!bIsFixed)
            {
                // With nothing fixed, the faster generator based on the arrStartNumber slices is
                // used, and its arrAnswer is copied back into the board window.
                if (CreateAnswerEasily(nLimit) == InputResult.Error)
                {
                    return InputResult.Error;
                }
                for (int i = 0; i < nSize; i++)
                {
                    for (int k = 0; k < nSize; k++)
                    {
                        arrMainAnswer[i + pAbsoluteLocation.X, k + pAbsoluteLocation.Y] = arrAnswer[i, k];
                    }
                }
                return InputResult.Success;
            }

            //固定されたマスに適合するパターンを数字ごとに抜き出す
            int nFailCount = 0;
            // arrFixedList[i - 1] will hold the indexes of the patterns for digit i that agree
            // with every fixed cell. l is reused as the candidate list on each attempt.
            List<int> l = new List<int>();
            List<int>[] arrFixedList = new List<int>[nSize];
            for (int i = 1; i <= nSize; i++)
            {
                arrFixedList[i - 1] = new List<int>();
                for (int j = 0; j < PatternList.Count; j++)
                {
                    bool b = true;
                    for (int k = 0; k < nSize; k++)
                    {
                        if (!b) break;
                        for (int s = 0; s < nSize; s++)
                        {
                            // A pattern agrees with a fixed cell [k, s] when it passes through
                            // that cell exactly if the cell holds i. A cell holding i requires
                            // pattern[k] == s, and a cell holding another digit requires
                            // pattern[k] != s. Example: a fixed 4 at [2, 5]; for i = 4 byte 2 must
                            // be 5, for any other i it must not be 5.
                            if (arrFixed[k, s] != 0)
                            {
                                if (arrFixed[k, s] == (byte)i)
                                {
                                    if (PatternList[j][k] == (byte)s) continue;
                                    b = false;
                                    break;
                                }
                                if (PatternList[j][k] == (byte)s)
                                {
                                    b = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (b) arrFixedList[i - 1].Add(j);
                }
            }
            // Each attempt restarts from the fixed cells and places digits 1 to nSize in order,
            // choosing a random compatible pattern for each. nLimit counts dead ends, not
            // successes: nLimit = 10 allows ten attempts in which some digit had no pattern left.
            while (nFailCount < nLimit)
            {
                bool bTillFail = false;
                for (int k = 0; k < nSize; k++)
                {
                    for (int s = 0; s < nSize; s++)
                    {
                        arrAnswer[k, s] = arrFixed[k, s];
                    }
                }
                for (int i = 1; i <= nSize; i++)
                {
                    l.Clear();
                    // For digit 1 the grid holds only fixed cells, which arrFixedList already
                    // respects. Later digits must also avoid the cells taken by digits placed
                    // earlier in this attempt, so their prefiltered list is checked again against
                    // arrAnswer using the same agreement rule.
                    if (i == 1)
                    {
                        l.AddRange(arrFixedList[i - 1]);
                    }
                    else
                    {
                        for (int j = 0; j < arrFixedList[i - 1].Count; j++)
                        {
                            bool b = true;
                            int nPatternNumber = arrFixedList[i - 1][j];
                            for (int k = 0; k < nSize; k++)
                            {
                                if (!b) break;
                                for (int s = 0; s < nSize; s++)
                                {
                                    if (arrAnswer[k, s] != 0)
                                    {
                                        if (arrAnswer[k, s] == (byte)i)
                                        {
                                            if (PatternList[nPatternNumber][k] == (byte)s) continue;
                                            b = false;
                                            break;
                                        }
                                        if (PatternList[nPatternNumber][k] == (byte)s)
                                        {
                                            b = false;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (b)
                            {
                                l.Add(nPatternNumber);
                            }
                        }
                    }
                    // No pattern fits, so the attempt is abandoned. Unfixed cells are cleared, and
                    // the for loop is left with bTillFail set so that the while loop starts
                    // another attempt.
                    if (l.Count == 0)
                    {
                        for (int k = 0; k < nSize; k++)
                        {
                            for (int s = 0; s < nSize; s++)
                            {
                                if (arrFixed[k, s] == 0)
                                {
                                    arrAnswer[k, s] = 0;
                                }
                            }
                        }
                        nFailCount++;
                        bTillFail = true;
                        break;
                    }
                    // Writes digit i into the chosen pattern's cell in every column, so each
                    // column receives one cell per digit.
                    int nRandom = rdm.Next(l.Count);
                    for (int k = 0; k < nSize; k++)
                    {
                        arrAnswer[k, PatternList[l[nRandom]][k]] = (byte)i;
                    }
                }

                // All digits were placed, so every cell of arrAnswer is filled. The window is
                // written back into the board answer only on this path.
                if (!bTillFail)
                {
                    for (int k = 0; k < nSize; k++)
                    {
                        for (int s = 0; s < nSize; s++)
                        {
                            arrMainAnswer[k + pAbsoluteLocation.X, s + pAbsoluteLocation.Y] = arrAnswer[k, s];
                        }
                    }
                    return InputResult.Success;
                }
            }
            // Reached after nLimit failed attempts; arrMainAnswer has not been written in that
            // case.
            return InputResult.Error;
        }
        /// <summary>
        /// 固定されたマスがない場合に解答を生成します
        /// </summary>
        /// <returns>Success=>正しく生成できた　Error=>エラーとなって生成できなかった</returns>
        private InputResult CreateAnswerEasily(int nLimit)
        {
            // Makes up to nLimit + 1 independent attempts, because i runs from 0 to nLimit
            // inclusive; for nLimit = 3 that is four tries. Each attempt rebuilds arrAnswer from
            // scratch.
            for (int i = 0; i <= nLimit; i++)
            {
                InputResult ir = CreateAnswerEasilySub(nLimit);

                if (ir == InputResult.Success) return InputResult.Success;
            }
            return InputResult.Error;
        }

        /// <summary>
        /// 多層になった矛盾を回避し、小局面の独立性を失わないブロックを返します
        /// 私法が思いつかないので、当初矛盾なしを仮定し、矛盾したら0乱数を振りなおすやり方になります
        /// つまり、確実に矛盾を回避できるとは言えないわけです
        /// </summary>
        /// <returns>Successは成功 Errorは失敗を示します</returns>
        private InputResult CreateAnswerEasilySub(int nLimit)
        {
            arrAnswer = new byte[nSize, nSize];            
            for(int i = 0; i < nSize; i++)
            {
                for (int k = 0; k < nSize; k++)
                {
                    arrAnswer[i, k] = 0;
                }
            }
            //続けて呼ばれても同じ乱数列にならないよう、時刻ではなくGuidから種を取る
            Random rdm = new Random(Guid.NewGuid().GetHashCode());
            // Digit i is restricted to the patterns in the arrStartNumber slice for value i - 1.
            // Digit 1 therefore sits at y = 0 in column 0, digit 2 at y = 1, and so on, so column
            // 0 never clashes and the check below starts from column 1.
            for (int i = 1; i <= nSize; i++)
            {
                List<int> l = new List<int>();
                int nTmp = arrStartNumber[i - 1];
                // The slice ends at the next start index, or at PatternList.Count for the last
                // digit. Example with the default table: digit 3 scans indexes 10368 to 15551.
                while (nTmp < (i == nSize ? PatternList.Count : arrStartNumber[i]))
                {
                    bool b = true;
                    for (int k = 1; k < nSize; k++)
                    {
                        if (arrAnswer[k, PatternList[nTmp][k]] != 0)
                        {
                            b = false;
                            break;
                        }
                    }
                    if (b) l.Add(nTmp);
                    nTmp++;
                }
                // Some digit has no free pattern, so this partial fill cannot be completed. The
                // whole attempt fails, and CreateAnswerEasily may retry with a new random
                // sequence.
                if (l.Count == 0) return InputResult.Error;
                int nRandom = rdm.Next(l.Count);
                int nRandomNext = l[nRandom];
                for (int k = 0; k < nSize; k++)
                {
                    arrAnswer[k, PatternList[nRandomNext][k]] = (byte)i;
                }
            }

            // Relabels the digits with a random permutation so that column 0 does not always read
            // 1 to nSize from top to bottom; a cell holding v becomes n[v - 1] + 1. Example with
            // nSize 3 and n = {2, 0, 1}: 1 becomes 3, 2 becomes 1, 3 becomes 2. Every cell is
            // nonzero at this point, so v - 1 is a valid index.
            int[] n = new int[nSize];
            for (int i = 0; i < nSize; i++) n[i] = i;
            // Sorting by fresh Guid keys gives a random order of the values 0 to nSize - 1.
            n = n.OrderBy(i => Guid.NewGuid()).ToArray();
            for (int i = 0; i < nSize; i++)
            {
                for (int k = 0; k < nSize; k++)
                {
                    arrAnswer[i, k] = (byte)(n[arrAnswer[i, k] - 1] + 1);
                }
            }


            return InputResult.Success;
        }


        /// <summary>
        /// ナビゲーションに使用するマス操作を初期化する
        /// </summary>
        public void ClearNDS()
        {
            // GroupList does not contain the ColRowGroup or LockedCandidateGroup objects, so each
            // collection is visited separately. The same four-collection walk is repeated by the
            // methods down to ClearExceptBackUp.
            foreach (var group in GroupList) group.ClearNDS();
            foreach (var group in arrColRowGroup) group.ClearNDS();
            foreach (var group in arrColBlockGroup) group.ClearNDS();
            foreach (var group in arrRowBlockGroup) group.ClearNDS();
        }
        /// <summary>
        /// バックアップデータを数値で上書きする
        /// </summary>
        public void BackUpPush()
        {
            // Pairs with BackUpPop and BackUpDelete, which visit the same groups in the same
            // order.
            foreach (var group in GroupList) group.BackUpPush();
            foreach (var group in arrColRowGroup) group.BackUpPush();
            foreach (var group in arrColBlockGroup) group.BackUpPush();
            foreach (var group in arrRowBlockGroup) group.BackUpPush();
        }
        /// <summary>
        /// バックアップデータから数値を復元する
        /// </summary>
        public void BackUpPop()
        {
            foreach (var group in GroupList) group.BackUpPop();
            foreach (var group in arrColRowGroup) group.BackUpPop();
            foreach (var group in arrColBlockGroup) group.BackUpPop();
            foreach (var group in arrRowBlockGroup) group.BackUpPop();
        }
        /// <summary>
        /// バックアップデータを削除する
        /// </summary>
        public void BackUpDelete()
        {
            foreach (var group in GroupList) group.BackUpDelete();
            foreach (var group in arrColRowGroup) group.BackUpDelete();
            foreach (var group in arrColBlockGroup) group.BackUpDelete();
            foreach (var group in arrRowBlockGroup) group.BackUpDelete();
        }
        /// <summary>
        /// 可能性データを初期化する
        /// </summary>
        public void ClearData()
        {
            for (int i = 0; i < GroupList.Count; i++) GroupList[i].ClearData();
            // These three arrays hold exactly nSize entries, one per digit index, so nSize serves
            // as their bound.
            for (int i = 0; i < nSize; i++) arrColRowGroup[i].ClearData();
            for (int i = 0; i < nSize; i++) arrColBlockGroup[i].ClearData();
            for (int i = 0; i < nSize; i++) arrRowBlockGroup[i].ClearData();
        }
        /// <summary>
        /// Same walk as ClearData over all four collections, but calling each group's
        /// ClearExceptBackUp instead.
        /// </summary>
        public void ClearExceptBackUp()
        {
            for (int i = 0; i < GroupList.Count; i++) GroupList[i].ClearExceptBackUp();
            for (int i = 0; i < nSize; i++) arrColRowGroup[i].ClearExceptBackUp();
            for (int i = 0; i < nSize; i++) arrColBlockGroup[i].ClearExceptBackUp();
            for (int i = 0; i < nSize; i++) arrRowBlockGroup[i].ClearExceptBackUp();
        }

        /// <summary>
        /// Solved means every cell of this surface has a nonzero nAnswer; candidates are not
        /// inspected. Most search methods below return NotChanged at once when this holds.
        /// </summary>
        public bool IsSolved()
        {
            foreach (var v in arrButton)
            {
                if (v.nAnswer == 0) return false;
            }
            return true;
        }

        /// <summary>
        /// ロックトキャンディデイトを行うためのグループ作成を補助するデータを生成します
        /// </summary>
        private void CreateGroupPO()
        {
            // For each column k and block i, stores per digit one PossibilityBase standing for the
            // digit's place where they meet. It is an ImpossiblePossibilityObject when they share
            // no cell, the single cell's own possibility when they share one, and a
            // GroupedPossibilityObject over all shared cells otherwise. Example in a standard 9×9:
            // column 0 meets block 0 in three cells and block 1 in none.
            PossibilityBase[,,] arrPossibilityForLockA=new PossibilityBase[nSize,nSize,nSize] ;
            for (int k = 0; k < nSize; k++)
            {
                for (int i = 0; i <nSize; i++)
                {
                    HashSet<ButtonEx> buttons = Group.GetButtonCrossPoint(arrColGroup[k], arrBlockGroup[i]);
                    if(buttons.Count==0)
                    {
                        for (int j = 1; j <= nSize; j++)
                        {
                            arrPossibilityForLockA[k, i, j - 1] = new ImpossiblePossibilityObject(arrColGroup[k], arrBlockGroup[i], j);
                        }
                    }
                    else if(buttons.Count==1)
                    {
                        for (int j= 1;j<=nSize;j++)
                        {
                            arrPossibilityForLockA[k,i,j-1]=buttons.ElementAt(0).arrPossibility[j-1];
                        }
                    }
                    else
                    {
                        for (int j = 1; j <= nSize; j++)
                        {
                            List<PossibilityBase> pbl = new List<PossibilityBase>();
                            foreach (ButtonEx bx in buttons)
                            {
                                pbl.Add(bx.arrPossibility[j - 1]);
                            }
                            arrPossibilityForLockA[k, i, j - 1] = new GroupedPossibilityObject(this.BS, pbl);
                        }
                    }
                }
            }
            // For digit j, the nSize×nSize matrix of column/block meeting points is wrapped twice.
            // Acpb has one element per column listing its nSize block entries, and Bcpb has one
            // per block listing its nSize column entries. LockedCandidateGroup receives both
            // views, and they share the very same PossibilityBase objects.
            arrColBlockGroup = new LockedCandidateGroup[nSize];
            for (int j = 1; j <= nSize; j++)
            {
                List<ButtonElement> Acpb = new List<ButtonElement>();
                for (int k = 0; k < nSize; k++)
                {
                    PossibilityBase[] tmpArr = new PossibilityBase[nSize];
                    for(int i=0;i<nSize;i++)
                    {
                        tmpArr[i] = arrPossibilityForLockA[k, i, j - 1];
                    }
                    Acpb.Add(new ButtonElement(this.BS, this, tmpArr, arrColGroup[k], ButtonAttribute.LockedCandidateButtonA));
                }
                List<ButtonElement> Bcpb = new List<ButtonElement>();
                for (int i = 0; i < nSize; i++)
                {
                    PossibilityBase[] tmpArr = new PossibilityBase[nSize];
                    for (int k = 0; k < nSize; k++)
                    {
                        tmpArr[k] = arrPossibilityForLockA[k, i, j - 1];
                    }
                    Bcpb.Add(new ButtonElement(this.BS, this, tmpArr, arrBlockGroup[i], ButtonAttribute.LockedCandidateButtonB));
                }
                arrColBlockGroup[j - 1] = new LockedCandidateGroup(this.BS, this, Acpb, Bcpb);
            }


            // Repeats the construction with rows in place of columns, producing the C and D views
            // stored in arrRowBlockGroup.
            PossibilityBase[,,] arrPossibilityForLockB = new PossibilityBase[nSize, nSize, nSize];
            for (int k = 0; k < nSize; k++)
            {
                for (int i = 0; i < nSize; i++)
                {
                    HashSet<ButtonEx> buttons = Group.GetButtonCrossPoint(arrRowGroup[k], arrBlockGroup[i]);
                    if (buttons.Count == 0)
                    {
                        for (int j = 1; j <= nSize; j++)
                        {
                            arrPossibilityForLockB[k, i, j - 1] = new ImpossiblePossibilityObject(arrRowGroup[k], arrBlockGroup[i], j);
                        }
                    }
                    else if (buttons.Count == 1)
                    {
                        for (int j = 1; j <= nSize; j++)
                        {
                            arrPossibilityForLockB[k, i, j - 1] = buttons.ElementAt(0).arrPossibility[j - 1];
                        }
                    }
                    else
                    {
                        for (int j = 1; j <= nSize; j++)
                        {
                            List<PossibilityBase> pbl = new List<PossibilityBase>();
                            foreach (ButtonEx bx in buttons)
                            {
                                pbl.Add(bx.arrPossibility[j - 1]);
                            }
                            arrPossibilityForLockB[k, i, j - 1] = new GroupedPossibilityObject(this.BS, pbl);
                        }
                    }
                }
            }
            arrRowBlockGroup = new LockedCandidateGroup[nSize];
            for (int j = 1; j <= nSize; j++)
            {
                List<ButtonElement> Ccpb = new List<ButtonElement>();
                for (int k = 0; k < nSize; k++)
                {
                    PossibilityBase[] tmpArr = new PossibilityBase[nSize];
                    for (int i = 0; i < nSize; i++)
                    {
                        tmpArr[i] = arrPossibilityForLockB[k, i, j - 1];
                    }
                    Ccpb.Add(new ButtonElement(this.BS, this, tmpArr, arrRowGroup[k], ButtonAttribute.LockedCandidateButtonC));
                }
                List<ButtonElement> Dcpb = new List<ButtonElement>();
                for (int i = 0; i <nSize; i++)
                {
                    PossibilityBase[] tmpArr = new PossibilityBase[nSize];
                    for (int k = 0; k < nSize; k++)
                    {
                        tmpArr[k] = arrPossibilityForLockB[k, i, j - 1];
                    }
                    Dcpb.Add(new ButtonElement(this.BS, this, tmpArr, arrBlockGroup[i], ButtonAttribute.LockedCandidateButtonD));
                }
                arrRowBlockGroup[j - 1] = new LockedCandidateGroup(this.BS, this, Ccpb, Dcpb);
            }
        }

        #region アルゴリズムメソッド　小局面内探索手法の提供
        /// <summary>
        /// Runs each group's Basic in GroupList order. With navigation on, the first Success is
        /// returned at once so that only one explained step is recorded. Without it every group
        /// runs, and Success is kept if any group changed. An Error from any group ends the scan
        /// immediately.
        /// </summary>
        public InputResult Basic(bool bNavigation,bool bOutput, bool bAlert)
        {
            if (this.IsSolved()) return InputResult.NotChanged;

            InputResult ir = InputResult.NotChanged;

            for (int i = 0; i < GroupList.Count; i++)
            {
                InputResult result = GroupList[i].Basic(bNavigation, bOutput, bAlert);
                if (result == InputResult.Success)
                {
                    if (bNavigation) return result;
                    ir = result;
                }
                else if (result == InputResult.Error)
                {
                    return InputResult.Error;
                }

            }
            return ir;
        }

        /// <summary>
        /// FinnedFish二手法の実装
        /// </summary>
        public InputResult FinnedFish(bool bNavigation, bool bOutput, bool bAlert)
        {
            // Skipped for solved surfaces and for nSize of 10 or more. Sizes 2 and then 3 are
            // tried over each digit's ColRowGroup, and unlike Basic the first Success is returned
            // whatever bNavigation is.
            if (this.IsSolved() || nSize >= 10) return InputResult.NotChanged;
            for (int i = 2; i <= 3; i++)
            {
                foreach (ColRowGroup crg in arrColRowGroup)
                {
                    InputResult result = crg.FinnedFish(i, bNavigation, bOutput, bAlert);
                    if (result == InputResult.Success)
                    {
                        return InputResult.Success;
                    }
                    else if (result == InputResult.Error)
                    {
                        return InputResult.Error;
                    }

                }
            }
            return InputResult.NotChanged;
        }
        /// <summary>
        /// 組計算を行います
        /// 引数で指定した組数のNPGを検索します
        /// </summary>
        public InputResult NewTurples(int nNumberOfButtons, bool bNavigation, bool bOutput, bool bAlert)
        {
            // Same accumulation rule as Basic: with navigation the first Success returns,
            // otherwise every group runs. nNumberOfButtons is passed unchanged to each group.
            if (this.IsSolved()) return InputResult.NotChanged;

            InputResult ir = InputResult.NotChanged;

            for (int i = 0; i < GroupList.Count; i++)
            {
                InputResult result = GroupList[i].NewTurples(nNumberOfButtons, bNavigation, bOutput, bAlert);
                if (result == InputResult.Success)
                {
                    if (bNavigation) return result;
                    ir = result;
                }
                else if (result == InputResult.Error)
                {
                    return InputResult.Error;
                }

            }
            return ir;
        }

        /// <summary>
        /// 組計算を行います
        /// 引数で指定した組数のNPGを検索します
        /// </summary>
        public InputResult GridAnalysis(int nNumberOfGroups, bool bNavigation, bool bOutput, bool bAlert)
        {
            // Applies the same NewTurples search, but to each digit's ColRowGroup rather than to
            // the cell groups, using nNumberOfGroups as the set size.
            if (this.IsSolved()) return InputResult.NotChanged;

            InputResult ir = InputResult.NotChanged;

            foreach (ColRowGroup cr in arrColRowGroup)
            {
                InputResult result = cr.NewTurples(nNumberOfGroups, bNavigation, bOutput, bAlert);
                if (result == InputResult.Success)
                {
                    if (bNavigation) return result;
                    ir = result;
                }
                else if (result == InputResult.Error)
                {
                    return InputResult.Error;
                }
            }
            return ir;
        }
        /// <summary>
        /// ロックトキャンディデイトを行います
        /// 引数で指定した組数のNPGを検索します
        /// </summary>
        public InputResult LockedCandidate(int nNumberOfGroups, bool bNavigation, bool bOutput, bool bAlert)
        {
            // Column/block groups are scanned before row/block groups. With navigation on, the
            // first Success from either pass returns.
            if (this.IsSolved()) return InputResult.NotChanged;

            InputResult ir = InputResult.NotChanged;

            foreach (LockedCandidateGroup lcg in arrColBlockGroup)
            {
                InputResult result = lcg.NewTurples(nNumberOfGroups, bNavigation, bOutput, bAlert);
                if (result == InputResult.Success)
                {
                    if (bNavigation) return result;
                    ir = result;
                }
                else if (result == InputResult.Error)
                {
                    return InputResult.Error;
                }

            }
            foreach (LockedCandidateGroup lcg in arrRowBlockGroup)
            {
                InputResult result = lcg.NewTurples(nNumberOfGroups, bNavigation, bOutput, bAlert);
                if (result == InputResult.Success)
                {
                    if (bNavigation) return result;
                    ir = result;
                }
                else if (result == InputResult.Error)
                {
                    return InputResult.Error;
                }

            }
            return ir;
        }
        /// <summary>
        /// スカイスクレイパーを行います
        /// </summary>
        public InputResult Skyscraper(GroupType GT1,GroupType GT2,string sTechName, bool bNavigation, bool bOutput, bool bAlert)
        {
            // Returns NotChanged for nSize above 10 and, unlike most other searches, does not
            // check IsSolved first. GT1 and GT2 choose which group kinds supply the two groups;
            // any other GroupType throws InvalidOperationException.
            if (nSize > 10) return InputResult.NotChanged;

            for (int i = 1; i <= nSize; i++)
            {
                List<Group> L1 = new List<Group>();
                List<Group> L2 = new List<Group>();
                switch (GT1)
                {
                    case GroupType.Block:
                        L1.AddRange(arrBlockGroup);
                        break;
                    case GroupType.Col:
                        L1.AddRange(arrColGroup);
                        break;
                    case GroupType.Row:
                        L1.AddRange(arrRowGroup);
                        break;
                    default:
                        throw new InvalidOperationException();
                }
                switch (GT2)
                {
                    case GroupType.Block:
                        L2.AddRange(arrBlockGroup);
                        break;
                    case GroupType.Col:
                        L2.AddRange(arrColGroup);
                        break;
                    case GroupType.Row:
                        L2.AddRange(arrRowGroup);
                        break;
                    default:
                        throw new InvalidOperationException();
                }
                foreach (Group gL1 in L1)
                {
                    NumberButton nbi = gL1.GetNumberButton(i);
                    // Only groups in which digit i has exactly two remaining cells take part; nbi
                    // is that digit's NumberButton in gL1.
                    if (nbi.nPossibilityCount == 2)
                    {
                        foreach (Group gL2 in L2)
                        {
                            NumberButton nbj= gL2.GetNumberButton(i);
                            // Rejecting nbj equal to nbi stops a group from being paired with
                            // itself when GT1 and GT2 are the same kind.
                            if (nbj.nPossibilityCount == 2 && !nbi.Equals(nbj))
                            {
                                List<PossibilityObject> pboGroup1 = nbi.GetPossiblePossibilityObjectList();
                                List<PossibilityObject> pboGroup2 = nbj.GetPossiblePossibilityObjectList();
                                // No candidate of one group may equal a candidate of the other, so
                                // the two groups must give four distinct cells.
                                if (!pboGroup1[0].Equals(pboGroup2[0]) && !pboGroup1[1].Equals(pboGroup2[1])
                                    && !pboGroup1[0].Equals(pboGroup2[1]) && !pboGroup1[1].Equals(pboGroup2[0]))
                                {
                                    PossibilityObject pboA = null, pboB = null;
                                    PossibilityObject pboC = null, pboD = null;
                                    bool[] bSkyscraper = new bool[4];
                                    // Each flag tests one pairing: one candidate from each group
                                    // must see the other, meaning LookAtPOList contains it, while
                                    // the two remaining candidates must not see each other.
                                    // Example for digit 5: column 2 holds 5 only at y 1 and y 7,
                                    // and column 6 only at y 1 and y 4. The two y 1 cells share a
                                    // row, so the flag for that pairing is set, leaving the y 7
                                    // and y 4 cells as the free ends.
                                    if (pboGroup1[0].LookAtPOList.Contains(pboGroup2[0]) && !pboGroup1[1].LookAtPOList.Contains(pboGroup2[1]))
                                    {
                                        bSkyscraper[0] = true;
                                    }
                                    else
                                    {
                                        bSkyscraper[0] = false;
                                    }
                                    if (pboGroup1[0].LookAtPOList.Contains(pboGroup2[1]) && !pboGroup1[1].LookAtPOList.Contains(pboGroup2[0]))
                                    {
                                        bSkyscraper[1] = true;
                                    }
                                    else
                                    {
                                        bSkyscraper[1] = false;
                                    }
                                    if (pboGroup1[1].LookAtPOList.Contains(pboGroup2[0]) && !pboGroup1[0].LookAtPOList.Contains(pboGroup2[1]))
                                    {
                                        bSkyscraper[2] = true;
                                    }
                                    else
                                    {
                                        bSkyscraper[2] = false;
                                    }
                                    if (pboGroup1[1].LookAtPOList.Contains(pboGroup2[1]) && !pboGroup1[0].LookAtPOList.Contains(pboGroup2[0]))
                                    {
                                        bSkyscraper[3] = true;
                                    }
                                    else
                                    {
                                        bSkyscraper[3] = false;
                                    }
                                    // Pairings are tried in flag order. A and C are the linked
                                    // ends and B and D the free ends. A and C cannot both hold i,
                                    // and each group must place i in one of its two cells, so at
                                    // least one of B and D holds i.
                                    for (int j = 0; j < 4; j++)
                                    {
                                        if (bSkyscraper[j])
                                        {
                                            switch (j)
                                            {
                                                case 0:
                                                    pboA = pboGroup1[0];
                                                    pboB = pboGroup1[1];
                                                    pboC = pboGroup2[0];
                                                    pboD = pboGroup2[1];
                                                    break;
                                                case 1:
                                                    pboA = pboGroup1[0];
                                                    pboB = pboGroup1[1];
                                                    pboC = pboGroup2[1];
                                                    pboD = pboGroup2[0];
                                                    break;
                                                case 2:
                                                    pboA = pboGroup1[1];
                                                    pboB = pboGroup1[0];
                                                    pboC = pboGroup2[0];
                                                    pboD = pboGroup2[1];
                                                    break;
                                                case 3:
                                                    pboA = pboGroup1[1];
                                                    pboB = pboGroup1[0];
                                                    pboC = pboGroup2[1];
                                                    pboD = pboGroup2[0];
                                                    break;
                                            }
                                            // Candidates seen by both free ends are the removal
                                            // targets. Those already impossible are filtered out,
                                            // so an empty result moves on to the next pairing.
                                            var lpo = pboB.LookAtPOList.Intersect(pboD.LookAtPOList);
                                            List<PossibilityObject> pListRemoved = new List<PossibilityObject>();
                                            foreach (PossibilityObject po in lpo)
                                            {
                                                if (po.bPossible) pListRemoved.Add(po);
                                            }
                                            if (pListRemoved.Count() != 0)
                                            {
                                                // The navigation set records the deletion and, as
                                                // its reasons, the existing eliminations inside both
                                                // groups that left only two cells for i. Each
                                                // removed candidate is then linked to this set.
                                                if (bNavigation)
                                                {
                                                    NavigationDataSet nds = new NavigationDataSet(BS);
                                                    nds.AddEO(new DeletePossibilityEditOrder(pListRemoved));

                                                    foreach (PossibilityObject po in nbi.arrPossibility)
                                                    {
                                                        if (!po.bPossible) nds.AddYieldNDS(po.ReasonNDSList);
                                                    }
                                                    foreach (PossibilityObject po in nbj.arrPossibility)
                                                    {
                                                        if (!po.bPossible) nds.AddYieldNDS(po.ReasonNDSList);
                                                    }

                                                    foreach (PossibilityObject po in pListRemoved)
                                                    {
                                                        po.AddNDS(nds);
                                                    }
                                                    // Builds four explanation pages: the two groups and
                                                    // their four cells, the linked pair A and C, why B
                                                    // and D cannot both lose i, and the conclusion with
                                                    // the affected cells shaded.
                                                    if (bOutput)
                                                    {
                                                        var buttons = new List<ButtonEx>();
                                                        buttons.Add(pboA.Button);
                                                        buttons.Add(pboB.Button);
                                                        buttons.Add(pboC.Button);
                                                        buttons.Add(pboD.Button);

                                                        string sLimitButtons = "[" + buttons.OrderBy(m => m).ListToString() + "]";
                                                        NavigationData nd = new NavigationData();
                                                        nd.sTitle = sTechName + "(詳細解説1/3)";
                                                        nd.sContent = "薄青で示されたグループに注目します。\n"
                                                            + "このグループの中で" + i.ToString() + "が入り得るマスは" + sLimitButtons + "(橙色で表示)のみです。\n"
                                                            + "薄青のグループには2つずつ橙色のマスが存在しています。";
                                                        nd.AddButtonColor(nbi, ColorSelector.SubColor_Blue);
                                                        nd.AddButtonColor(nbj, ColorSelector.SubColor_Blue);
                                                        nd.ClearButtonColor(pboA);
                                                        nd.AddButtonColor(pboA, ColorSelector.SubColor_Orange);
                                                        nd.ClearButtonColor(pboB);
                                                        nd.AddButtonColor(pboB, ColorSelector.SubColor_Orange);
                                                        nd.ClearButtonColor(pboC);
                                                        nd.AddButtonColor(pboC, ColorSelector.SubColor_Orange);
                                                        nd.ClearButtonColor(pboD);
                                                        nd.AddButtonColor(pboD, ColorSelector.SubColor_Orange);
                                                        nd.AddPossibilityColor(pboA, ColorSelector.ExplanationPossibilityColorYellow);
                                                        nd.AddPossibilityColor(pboB, ColorSelector.ExplanationPossibilityColorYellow);
                                                        nd.AddPossibilityColor(pboC, ColorSelector.ExplanationPossibilityColorYellow);
                                                        nd.AddPossibilityColor(pboD, ColorSelector.ExplanationPossibilityColorYellow);
                                                        nds.AddND(nd);
                                                        nd = new NavigationData();
                                                        nd.sTitle = sTechName + "(詳細解説2/3)";
                                                        nd.sContent = "先程橙色で示されたマスの中で、" + pboA.Button.ToString() + "と" + pboC.Button.ToString() + "は同一のグループ(薄緑)に属しています。\n"
                                                            + "従って、これら2マスに" + i.ToString() + "が同時に入ることはありません。";
                                                        nd.AddButtonColor(pboA.Button.GetButtonGroup(pboC.Button, this), ColorSelector.SubColor_Green);
                                                        nd.ClearButtonColor(pboA);
                                                        nd.AddButtonColor(pboA, ColorSelector.SubColor_Orange);
                                                        nd.ClearButtonColor(pboC);
                                                        nd.AddButtonColor(pboC, ColorSelector.SubColor_Orange);
                                                        nd.AddPossibilityColor(pboA, ColorSelector.ExplanationPossibilityColorYellow);
                                                        nd.AddPossibilityColor(pboC, ColorSelector.ExplanationPossibilityColorYellow);
                                                        nd.AddLineData(pboA.Button, pboC.Button, 1, NavigationLineType.WeakLink);
                                                        nds.AddND(nd);
                                                        nd = new NavigationData();
                                                        nd.sTitle = sTechName + "(詳細解説3/3)";
                                                        nd.sContent = "このとき、橙色の残りの2マス、" + pboB.Button.ToString() + "と" + pboD.Button.ToString() + "の" + i.ToString() + "の可能性を同時に否定することはできません。\n"
                                                            + "もし否定されてしまうと、薄青のグループで" + i.ToString() + "の可能性を持つマスは" + pboA.Button.ToString() + "と" + pboC.Button.ToString() + "のみとなりますが、\n"
                                                            + "両者に同時に" + i.ToString() + "が入ることはあり得ないためです。";
                                                        nd.AddButtonColor(nbi, ColorSelector.SubColor_Blue);
                                                        nd.AddButtonColor(nbj, ColorSelector.SubColor_Blue);
                                                        nd.AddButtonColor(pboA.Button.GetButtonGroup(pboC.Button, this), ColorSelector.SubColor_Green);
                                                        nd.ClearButtonColor(pboA);
                                                        nd.AddButtonColor(pboA, ColorSelector.SubColor_Orange);
                                                        nd.ClearButtonColor(pboB);
                                                        nd.AddButtonColor(pboB, ColorSelector.SubColor_Orange);
                                                        nd.ClearButtonColor(pboC);
                                                        nd.AddButtonColor(pboC, ColorSelector.SubColor_Orange);
                                                        nd.ClearButtonColor(pboD);
                                                        nd.AddButtonColor(pboD, ColorSelector.SubColor_Orange);
                                                        nd.AddPossibilityColor(pboA, ColorSelector.ExplanationPossibilityColorYellow);
                                                        nd.AddPossibilityColor(pboB, ColorSelector.ExplanationPossibilityColorBrown);
                                                        nd.AddPossibilityColor(pboC, ColorSelector.ExplanationPossibilityColorYellow);
                                                        nd.AddPossibilityColor(pboD, ColorSelector.ExplanationPossibilityColorBrown);
                                                        nd.AddLineData(pboA.Button, pboC.Button, 1, NavigationLineType.WeakLink);
                                                        nds.AddND(nd);

                                                        nd = new NavigationData();
                                                        nd.sTitle = sTechName + "(結論)";
                                                        nd.sContent = "薄青で示されたグループに注目します。\n"
                                                            + "このグループの中で" + i.ToString() + "が入り得るマスは" + sLimitButtons + "(橙色で表示)のみです。\n"
                                                            + "このうち、" + pboA.Button.ToString() + "と" + pboC.Button.ToString() + "は同一のグループに属しています。\n"
                                                            + "すると、橙色の残りの2マス、" + pboB.Button.ToString() + "と" + pboD.Button.ToString() + "の" + i.ToString() + "の可能性を同時に否定することはできないことになります。\n"
                                                            + "この処理で影響を受けるマスが濃緑で示されています。";
                                                        nd.AddButtonColor(nbi, ColorSelector.SubColor_Blue);
                                                        nd.AddButtonColor(nbj, ColorSelector.SubColor_Blue);
                                                        nd.AddButtonColor(pboA.Button.GetButtonGroup(pboC.Button, this), ColorSelector.SubColor_Green);
                                                        nd.ClearButtonColor(pboA);
                                                        nd.AddButtonColor(pboA, ColorSelector.SubColor_Orange);
                                                        nd.ClearButtonColor(pboB);
                                                        nd.AddButtonColor(pboB, ColorSelector.SubColor_Orange);
                                                        nd.ClearButtonColor(pboC);
                                                        nd.AddButtonColor(pboC, ColorSelector.SubColor_Orange);
                                                        nd.ClearButtonColor(pboD);
                                                        nd.AddButtonColor(pboD, ColorSelector.SubColor_Orange);
                                                        nd.AddPossibilityColor(pboA, ColorSelector.ExplanationPossibilityColorYellow);
                                                        nd.AddPossibilityColor(pboB, ColorSelector.ExplanationPossibilityColorBrown);
                                                        nd.AddPossibilityColor(pboC, ColorSelector.ExplanationPossibilityColorYellow);
                                                        nd.AddPossibilityColor(pboD, ColorSelector.ExplanationPossibilityColorBrown);
                                                        nd.AddLineData(pboA.Button, pboC.Button, 1, NavigationLineType.WeakLink);
                                                        nd.ClearButtonColor(pListRemoved);
                                                        nd.AddButtonColor(pListRemoved, ColorSelector.MainColor_Green);
                                                        nd.AddPossibilityColor(pListRemoved, ColorSelector.DenyPossibilityColor);
                                                        nds.AddND(nd);
                                                    }
                                                }
                                                // Candidates are disabled only after the navigation
                                                // data is built, so the reasons above are gathered
                                                // from the state before this step. The first disable
                                                // error aborts, and any candidates already disabled
                                                // in this loop stay disabled.
                                                foreach (PossibilityObject po in pListRemoved)
                                                {
                                                    InputResult ir = po.Disable();
                                                    if (ir == InputResult.Error)
                                                    {
                                                        if (bAlert) BS.DW.ShowAlert(sTechName + "の処理の途中でエラーが発生しました。\n可能性を正常に排除できません。", "エラー");
                                                        return InputResult.Error;
                                                    }
                                                };
                                                // Only one elimination is applied per call, whether
                                                // or not navigation is on.
                                                return InputResult.Success;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return InputResult.NotChanged;
        }
        /// <summary>
        /// Looks for chains of cells whose only candidates are the same two digits, each cell
        /// sharing a group with the next. Unlike the other searches, the alert flag comes before
        /// the output flag, and solved surfaces are not skipped.
        /// </summary>
        public InputResult PairSearch(bool bNavigation, bool bAlert, bool bOutput)
        {
            for (int i = 1; i < nSize; i++)
            {
                for (int j = i + 1; j <= nSize; j++)
                {
                    List<ButtonEx> lButton = new List<ButtonEx>();
                    for (int k = 0; k < nSize; k++)
                    {
                        for (int s = 0; s < nSize; s++)
                        {
                            // Collects the bivalue cells that hold exactly i and j. i runs to
                            // nSize - 1 and j starts above i, so each unordered pair of digits is
                            // tried once.
                            if (arrButton[k, s].nPossibilityCount == 2 && arrButton[k, s].IsExist(i) && arrButton[k, s].IsExist(j))
                            {
                                lButton.Add(arrButton[k, s]);
                            }
                        }
                    }
                    int nCount = lButton.Count;
                    if (nCount >= 2)
                    {
                        bool[,] canConnect = new bool[nCount, nCount];
                        for (int k = 0; k < nCount; k++)
                        {
                            for (int s = 0; s < nCount; s++)
                            {
                                canConnect[k, s] = false;
                            }

                        }
                        // canConnect is the symmetric adjacency of these cells: two cells are
                        // linked when IsInTheSameGroup holds.
                        for (int k = 0; k < nCount - 1; k++)
                        {
                            for (int s = k + 1; s < nCount; s++)
                            {
                                if (lButton[k].IsInTheSameGroup(lButton[s]))
                                {
                                    canConnect[k, s] = true;
                                    canConnect[s, k] = true;
                                }
                            }
                        }
                        for (int k0 = 0; k0 < nCount - 1; k0++)
                        {
                            for (int k1 = k0 + 1; k1 < nCount; k1++)
                            {
                                // For each start k0 and target k1, tier labels reached cells, with
                                // 1 for k0, and from records the cell each label came from. nCount
                                // in from means no predecessor.
                                int[] tier = new int[nCount];
                                int[] from = new int[nCount];
                                for (int s = 0; s < nCount; s++)
                                {
                                    tier[s] = 0;
                                    from[s] = nCount;
                                }
                                tier[k0] = 1;
                                int nNow = 1;
                                int nNumberCount;
                                do
                                {
                                    // One sweep labels the unlabelled neighbours of labelled
                                    // cells. Labels written earlier in the same sweep can be
                                    // expanded later in it, so one sweep may extend the reach by
                                    // more than one link. The loop stops once k1 is labelled or a
                                    // sweep adds nothing, which shows as equal counts before and
                                    // after.
                                    nNow = 0;
                                    for (int s = 0; s < nCount; s++)
                                    {
                                        if (tier[s] != 0) nNow++;
                                    }
                                    for (int s = 0; s < nCount; s++)
                                    {
                                        if (tier[s] != 0)
                                        {
                                            for (int n = 0; n < nCount; n++)
                                            {
                                                if (tier[n] == 0 && canConnect[s, n])
                                                {
                                                    tier[n] = tier[s] + 1;
                                                    from[n] = s;
                                                }
                                            }
                                        }
                                    }
                                    nNumberCount = 0;
                                    for (int s = 0; s < nCount; s++)
                                    {
                                        if (tier[s] != 0) nNumberCount++;
                                    }

                                } while (tier[k1] == 0 && nNow != nNumberCount);
                                // A tier t for k1 means a chain of t cells and t - 1 links, since
                                // each label is its source's plus one. Values alternate along the
                                // chain. Example: A-B-C-D gives D tier 4 and three links, so A and
                                // D hold i and j in some order.
                                if (tier[k1] != 0)
                                {
                                    //k0~k1間にリンクが通った
                                    if (tier[k1] % 2 == 0)
                                    {
                                        //両末端の間に存在するリンク個数は奇数→矛盾が起きる
                                        List<ButtonEx> lButtonForFalse = new List<ButtonEx>();
                                        // Targets are cells other than the two ends that share a
                                        // group with both ends and still hold i or j.
                                        for (int k = 0; k < nSize; k++)
                                        {
                                            for (int s = 0; s < nSize; s++)
                                            {
                                                if (!arrButton[k, s].Equals(lButton[k0]) && !arrButton[k, s].Equals(lButton[k1]) &&
                                                    arrButton[k, s].IsInTheSameGroup(lButton[k0]) && arrButton[k, s].IsInTheSameGroup(lButton[k1]))
                                                {
                                                    if (arrButton[k, s].IsExist(i) || arrButton[k, s].IsExist(j))
                                                    {
                                                        lButtonForFalse.Add(arrButton[k, s]);
                                                    }
                                                }
                                            }
                                        }
                                        //もし、候補を持つならば，矛盾する候補を消す
                                        if (lButtonForFalse.Count != 0)
                                        {
                                            if (bNavigation)
                                            {
                                                // Rebuilds the chain backwards from k1 through from,
                                                // filling buttons from the last slot down. Labels
                                                // drop by one at each step, so slot 0 ends on k0.
                                                ButtonEx[] buttons = new ButtonEx[tier[k1]];
                                                int nIndicate = k1;
                                                for (int x = tier[k1] - 1; x >= 0; x--)
                                                {
                                                    buttons[x] = lButton[nIndicate];
                                                    nIndicate = from[nIndicate];
                                                }

                                                {
                                                    //xにiがあり、ylにjがあるときどちらも消す
                                                    //xにjがあり、ylにiがありなときどちらも消す
                                                    NavigationDataSet nds = new NavigationDataSet(this.BS);
                                                    // For each target cell, every remaining i or j
                                                    // candidate gets its own delete order and is linked
                                                    // to the navigation set.
                                                    List<PossibilityObject> lNavi = new List<PossibilityObject>();
                                                    foreach (ButtonEx b in lButtonForFalse)
                                                    {
                                                        if (b.IsExist(i))
                                                        {
                                                            PossibilityObject po = b.GetPossibilityObject(i);
                                                            po.AddNDS(nds);
                                                            nds.AddEO(new DeletePossibilityEditOrder(po));
                                                            lNavi.Add(po);
                                                        }
                                                        if (b.IsExist(j))
                                                        {
                                                            PossibilityObject po = b.GetPossibilityObject(j);
                                                            po.AddNDS(nds);
                                                            nds.AddEO(new DeletePossibilityEditOrder(po));
                                                            lNavi.Add(po);
                                                        }
                                                    }
                                                    //①左辺を満たしたときに(つまりボタンがi,jのどちらかしかない状態になったとき)
                                                    //②可能性を消せないならば
                                                    //理由：()内の状況から右辺が矛盾していると判断される
                                                    foreach (ButtonEx b in buttons)
                                                    {
                                                        // The reasons are the eliminations of every other
                                                        // digit in each chain cell, which are what leave
                                                        // those cells with only i and j.
                                                        for (int n = 1; n <= nSize; n++)
                                                        {
                                                            if (n != i && n != j) nds.AddYieldNDS(b.GetPossibilityObject(n).ReasonNDSList);
                                                        }
                                                    }


                                                    if (bOutput)
                                                    {
                                                        //操作解説を打つ
                                                        NavigationData nd = null;
                                                        // One page per link names the group the two cells
                                                        // share. A null group from GetButtonGroup returns
                                                        // Error before any candidate has been removed.
                                                        for (int x = 0; x < buttons.Length - 1; x++)
                                                        {
                                                            nd = new NavigationData();
                                                            Group g = buttons[x].GetButtonGroup(buttons[x + 1], this);
                                                            if (g == null)
                                                            {
                                                                if (bAlert) BS.DW.ShowAlert("Remote Pairsのナビ内容作成中にエラーが発生しました。", "解析エラー");
                                                                return InputResult.Error;
                                                            }
                                                            nd.AddButtonColor(g, ColorSelector.SubColor_Blue);
                                                            nd.ClearButtonColor(buttons[x]);
                                                            nd.ClearButtonColor(buttons[x + 1]);
                                                            for (int v = 0; v <= x + 1; v++)
                                                            {
                                                                nd.AddButtonColor(buttons[v], ColorSelector.SubColor_Green);
                                                                nd.AddPossibilityColor(buttons[v], i, ColorSelector.ExplanationPossibilityColorYellow);
                                                                nd.AddPossibilityColor(buttons[v], j, ColorSelector.ExplanationPossibilityColorYellow);
                                                                if (v != x + 1) nd.AddLineData(buttons[v], buttons[v + 1], 0, NavigationLineType.WeakLink);

                                                            }
                                                            nd.sTitle = "Remote Pairs リンク探索";
                                                            nd.sContent = "マス" + buttons[x].ToString() + "と、マス" + buttons[x + 1].ToString() + "(薄緑で表示)は、共に薄青で示したグループに含まれ、\n"
                                                                + "数字" + i.ToString() + "と" + j.ToString() + "のみを可能性に持っています。";
                                                            nds.AddND(nd);
                                                        }
                                                        // evens and odds split the chain by position for the
                                                        // two hypothesis pages: under one assumption the
                                                        // even positions hold i and the odd ones j, and
                                                        // under the other the reverse.
                                                        List<ButtonEx> evens = new List<ButtonEx>();
                                                        List<ButtonEx> odds = new List<ButtonEx>();
                                                        for (int k = 0; k < buttons.Length; k++)
                                                        {
                                                            if (k % 2 == 0)
                                                            {
                                                                evens.Add(buttons[k]);
                                                            }
                                                            else
                                                            {
                                                                odds.Add(buttons[k]);
                                                            }
                                                        }
                                                        nd = new NavigationData();
                                                        nd.AddButtonColor(buttons, ColorSelector.SubColor_Green);
                                                        for (int x = 0; x < buttons.Length - 1; x++)
                                                        {
                                                            nd.AddLineData(buttons[x], buttons[x + 1], 0, NavigationLineType.WeakLink);
                                                        }
                                                        //偶数番目のマスにiが,奇数番目のマスにjがあるとき
                                                        for (int k = 0; k < buttons.Length; k++)
                                                        {
                                                            if (k % 2 == 0)
                                                            {
                                                                nd.AddPossibilityColor(buttons[k], i, ColorSelector.AnswerPossibilityColor);
                                                                nd.AddPossibilityColor(buttons[k], j, ColorSelector.DenyPossibilityColor);
                                                            }
                                                            else
                                                            {
                                                                nd.AddPossibilityColor(buttons[k], j, ColorSelector.AnswerPossibilityColor);
                                                                nd.AddPossibilityColor(buttons[k], i, ColorSelector.DenyPossibilityColor);
                                                            }

                                                        }
                                                        nd.sTitle = "Remote Pairs 可能性考察1";
                                                        nd.sContent = "ここで、マス" + buttons[0].ToString() + "に数字" + i.ToString()
                                                            + "が入ると仮定します。\n"
                                                            + "すると、先程までのリンクを順に辿ることにより、" + evens.ListToString()
                                                            + "には" + i.ToString() + "が入り、\n" + odds.ListToString() + "には" + j.ToString()
                                                            + "が入ります。\n"
                                                            + "結果、" + buttons[0].ToString() + "に" + i.ToString()
                                                            + "が入るならば" + buttons[buttons.Length - 1].ToString()
                                                            + "に" + j.ToString() + "が入ることが分かりました。";
                                                        nds.AddND(nd);

                                                        nd = new NavigationData();
                                                        nd.AddButtonColor(buttons, ColorSelector.SubColor_Green);
                                                        for (int x = 0; x < buttons.Length - 1; x++)
                                                        {
                                                            nd.AddLineData(buttons[x], buttons[x + 1], 0, NavigationLineType.WeakLink);
                                                        }
                                                        //奇数番目のマスにiが,偶数番目のマスにjがあるとき
                                                        for (int k = 0; k < buttons.Length; k++)
                                                        {
                                                            if (k % 2 != 0)
                                                            {
                                                                nd.AddPossibilityColor(buttons[k], i, ColorSelector.AnswerPossibilityColor);
                                                                nd.AddPossibilityColor(buttons[k], j, ColorSelector.DenyPossibilityColor);
                                                            }
                                                            else
                                                            {
                                                                nd.AddPossibilityColor(buttons[k], j, ColorSelector.AnswerPossibilityColor);
                                                                nd.AddPossibilityColor(buttons[k], i, ColorSelector.DenyPossibilityColor);
                                                            }

                                                        }
                                                        nd.sTitle = "Remote Pairs 可能性考察2";
                                                        nd.sContent = "次に、マス" + buttons[0].ToString() + "に数字" + j.ToString()
                                                            + "が入ると仮定します。\n"
                                                            + "すると、先程までのリンクを順に辿ることにより、" + evens.ListToString()
                                                            + "には" + j.ToString() + "が入り、\n" + odds.ListToString() + "には" + i.ToString() + "が入ります。\n"
                                                            + "結果、" + buttons[0].ToString() + "に" + j.ToString() + "が入るならば"
                                                            + buttons[buttons.Length - 1].ToString() + "に" + i.ToString() + "が入ることが分かりました。";
                                                        nds.AddND(nd);


                                                        // The last two pages state that cells seen by both
                                                        // ends can hold neither digit, then shade the target
                                                        // cells whose i and j are denied.
                                                        nd = new NavigationData();
                                                        nd.AddButtonColor(buttons, ColorSelector.SubColor_Green);
                                                        for (int x = 0; x < buttons.Length - 1; x++)
                                                        {
                                                            nd.AddLineData(buttons[x], buttons[x + 1], 0, NavigationLineType.WeakLink);

                                                        }
                                                        nd.AddPossibilityColor(buttons, i, ColorSelector.ExplanationPossibilityColorYellow);
                                                        nd.AddPossibilityColor(buttons, j, ColorSelector.ExplanationPossibilityColorYellow);
                                                        nd.sTitle = "Remote Pairs 可能性考察3";
                                                        nd.sContent = "以上より、マス" + buttons[0].ToString() + "、マス" + buttons[buttons.Length - 1].ToString() + "について、\n"
                                                            + "一方に" + i.ToString() + "が入れば、他方に" + j.ToString() + "が入る、という関係が成り立つことが分かりました。\n"
                                                            + "そこで、これらのマス両方から見られる（つまり同一のグループに属する）マスには"
                                                            + i.ToString() + "も" + j.ToString() + "も入らないことになります。";
                                                        nds.AddND(nd);

                                                        nd = new NavigationData();
                                                        nd.AddButtonColor(buttons, ColorSelector.SubColor_Green);
                                                        for (int x = 0; x < buttons.Length - 1; x++)
                                                        {
                                                            nd.AddLineData(buttons[x], buttons[x + 1], 0, NavigationLineType.WeakLink);

                                                        }
                                                        nd.AddPossibilityColor(buttons, i, ColorSelector.ExplanationPossibilityColorYellow);
                                                        nd.AddPossibilityColor(buttons, j, ColorSelector.ExplanationPossibilityColorYellow);
                                                        nd.AddButtonColor(lButtonForFalse, ColorSelector.MainColor_Green);
                                                        nd.AddPossibilityColor(lButtonForFalse, i, ColorSelector.DenyPossibilityColor);
                                                        nd.AddPossibilityColor(lButtonForFalse, j, ColorSelector.DenyPossibilityColor);
                                                        nd.sTitle = "Remote Pairs(結論)";
                                                        nd.sContent = "薄緑で示したマス" + buttons.ListToString() + "は全て、" + i.ToString() + "と"
                                                            + j.ToString() + "のみを候補に持ち、\n"
                                                            + "緑点線（2つが同一のグループに属することを示します）で"
                                                            + "示すようなリンクの関係にあります。\n"
                                                            + "このとき、リンク両端のマス" + buttons[0].ToString()
                                                            + "、マス" + buttons[buttons.Length - 1].ToString()
                                                            + "両方から見られるマスには" + i.ToString()
                                                            + "," + j.ToString() + "は入りません。\n"
                                                            + "この処理により可能性が否定されるマスが濃緑で表示されています。";
                                                        nds.AddND(nd);
                                                    }
                                                }

                                            }
                                            // Both digits are disabled in each target. Because of
                                            // ||, when disabling i reports Error, j is not
                                            // attempted for that cell. The call ends at the first
                                            // chain that removed something.
                                            foreach (ButtonEx b in lButtonForFalse)
                                            {
                                                if (b.Disable(i, false) == InputResult.Error || b.Disable(j,false) == InputResult.Error)
                                                {
                                                    if (bAlert) BS.DW.ShowAlert("Remote Pairsの可能性編集過程でエラーが発生しました。", "解析エラー");
                                                    return InputResult.Error;
                                                }
                                            }
                                            return InputResult.Success;
                                        }
                                    }

                                }
                            }
                        }
                    }

                }
            }




            // No digit pair, start and target produced a removal.
            return InputResult.NotChanged;
        }
        #endregion

        #region Create関係
        private void CreateDefaultPattern()
        {
            // The patterns are enumerated in lexicographic order, so each value of byte 0 owns a
            // run of 46656 / 9 = 5184 consecutive entries, and value v starts at 5184 * v.
            arrDefaultStartNumber = new int[9];
            for (int i = 0; i < 9; i++)
            {
                arrDefaultStartNumber[i] = 5184 * i;
            }


            // b[v] says whether value v is still allowed at position d. n holds the current
            // pattern, with 9 meaning no value chosen yet; d is the position being changed and c
            // counts the recorded patterns.
            bool[] b = new bool[9];
            DefaultPatternList = new System.Collections.Generic.List<byte[]>(46656);
            byte[] n = new byte[9];
            int c = 0;
            int d = 8;
            // Starts from the lexicographically first valid pattern, which is recorded before any
            // search step.
            n[0] = 0;
            n[1] = 3;
            n[2] = 6;
            n[3] = 1;
            n[4] = 4;
            n[5] = 7;
            n[6] = 2;
            n[7] = 5;
            n[8] = 8;
            do
            {
                byte[] tmp = new byte[9];
                for (int i = 0; i <= 8; i++)
                {
                    tmp[i] = n[i];
                }
                DefaultPatternList.Add(tmp);
                c++;
                // 46656 is the total of valid placements for a standard 9×9 grid:
                // 9·6·3·6·4·2·3·2·1. Breaking here is the only way out of the loop, so the search
                // stops right after the last pattern and never backs up past position 0.
                if(c == 46656) break;
                d = 8;
                while(true)
                {
                    // Recomputes the allowed values for position d. Values used by positions 0 to
                    // d - 1 are barred, and so are whole bands of three values already used
                    // earlier in d's own group of three positions, because such cells would share
                    // a block. Example: d = 4, so d % 3 == 1, and n[3] = 1 bars values 0, 1 and 2.
                    for (int i = 0; i <= 8; i++)
                    {
                        b[i] = true;
                    }
                    for (int i = 0; i <= d-1; i++)
                    {
                        b[n[i]] = false;
                    }
                    switch(d%3)
                    {
                        case 0:
                            break;
                        case 1:
                            {
                                int j = n[d - 1];
                                for (int x = (j / 3) * 3; x <= (j / 3) * 3 + 2; x++) b[x] = false;
                            }
                            break;
                        case 2:
                            {
                                int j = n[d - 2];
                                for (int x = (j / 3) * 3; x <= (j / 3) * 3 + 2; x++) b[x] = false;
                                j = n[d - 1];
                                for (int x = (j / 3) * 3; x <= (j / 3) * 3 + 2; x++) b[x] = false;
                            }
                            break;
                    }
                    bool bStepBack = false;
                    while(true)
                    {
                        // Advances n[d] to its next allowed value. 9 restarts at 0, while passing
                        // 8 marks the position unset and backs up to d - 1, which the outer loop
                        // then advances after recomputing b.
                        switch (n[d])
                        {
                            case 8:
                                n[d] = 9;
                                d--;
                                bStepBack = true;
                                break;
                            case 9:
                                n[d] = 0;
                                break;
                            default:
                                n[d]++;
                                break;
                        }
                        if (bStepBack || b[n[d]]) break;
                    }
                    if (bStepBack) continue;
                    // After a successful choice before position 8, the next position is opened
                    // with 9 and its allowed values are recomputed. Once position 8 holds a real
                    // value, the pattern is complete and is recorded.
                    if(d!=8)
                    {
                        d++;
                        n[d] = 9;
                    }
                    if (d == 8 && n[d] != 9) break;
                }
            }
            while (true);

        }
        /// <summary>
        /// パターンの配置をブロック先頭配置固定法則に従って作成する
        /// </summary>
        private void CreatePatterns()
        {
            // General backtracking version: column x = nPointed gets a y value unused by earlier
            // columns, as tracked in bFlags. The chosen cell must not share a block or diagonal
            // with the cells chosen for columns 0 to x - 1. nSize + 1 marks a column with no value
            // yet, and patterns come out in lexicographic order.
            PatternList = new List<byte[]>();
            arrStartNumber = new int[nSize];
            arrStartNumber[0] = 0;
            int nNowBlock = 0;
            bool[] bFlags = new bool[nSize];
            byte[] bNowPatterns = new byte[nSize];
            for (int i = 0; i < nSize; i++)
            {
                bNowPatterns[i] = (byte)(nSize + 1);
                bFlags[i] = false;
            }
            // Column 0 starts at y = 0 and the search begins at column 1; column 0 is advanced
            // only when all its completions are exhausted.
            int nPointed = 1;
            bNowPatterns[0] = 0;
            bFlags[0] = true;
            do
            {
                if (nPointed == nSize)
                {
                    byte[] bAdd = new byte[nSize];
                    for (int i = 0; i < nSize; i++)
                    {
                        bAdd[i] = bNowPatterns[i];
                    }
                    PatternList.Add(bAdd);
                    // The first pattern with a new value in byte 0 fixes that value's start index.
                    // A value with no pattern at all keeps the initial 0.
                    if (bAdd[0] != nNowBlock)
                    {
                        nNowBlock = bAdd[0];
                        arrStartNumber[nNowBlock] = PatternList.Count - 1;//もうすでに加えるを追加しているので1減らす
                    }
                    // After recording, the last column is released and the search resumes at
                    // column nSize - 2. Once nSize - 1 columns use distinct rows, only one row is
                    // left for the last column, so that column has no alternative to try.
                    bFlags[bNowPatterns[nSize - 1]] = false;
                    bNowPatterns[nPointed - 1] = (byte)(nSize + 1);
                    nPointed -= 2;
                }
                else
                {
                    do
                    {
                        // An unset column scans upward from 0 to the first free row; a set column
                        // first frees its row and then scans above it. Reaching nSize means no row
                        // is left.
                        if (bNowPatterns[nPointed] == nSize + 1)
                        {
                            bNowPatterns[nPointed] = 0;
                            while (bFlags[bNowPatterns[nPointed]])
                            {
                                bNowPatterns[nPointed]++;
                                if (bNowPatterns[nPointed] == nSize) break;
                            }
                        }
                        else
                        {
                            bFlags[bNowPatterns[nPointed]] = false;
                            do
                            {
                                bNowPatterns[nPointed]++;
                                if (bNowPatterns[nPointed] == nSize) break;
                            }
                            while (bFlags[bNowPatterns[nPointed]]);
                        }
                        // Exhausted column: unset it, back up one column and free that column's
                        // row so the next pass advances it. Backing up past column 0 ends the
                        // whole search.
                        if (bNowPatterns[nPointed] == nSize)
                        {
                            bNowPatterns[nPointed] = (byte)(nSize + 1);
                            nPointed--;
                            if (nPointed == -1) break;
                            bFlags[bNowPatterns[nPointed]] = false;
                            continue;//ここでカウントアップ頂点の動作をすべて行った
                        }
                        else
                        {
                            bFlags[bNowPatterns[nPointed]] = true;
                            bool bIsOK = true;
                            for (int i = 0; i < nPointed; i++)
                            {
                                // A free row can still clash, so it is tested with
                                // IsInTheSameBlockOrCross against each earlier chosen cell. On a
                                // clash the loop repeats for the same column, which frees the flag
                                // just set and tries the next row.
                                if (arrButton[nPointed, (int)bNowPatterns[nPointed]].
                                    IsInTheSameBlockOrCross(arrButton[i, (int)bNowPatterns[i]]))
                                {
                                    bIsOK = false;
                                    break;
                                }
                            }
                            if (!bIsOK) continue;//内積的矛盾…リストに加えない
                            // Accepted: move to the next column and mark it unset if it exists.
                            // When nPointed reaches nSize, the outer loop records the pattern.
                            nPointed++;
                            if (nPointed < nSize)
                            {
                                bNowPatterns[nPointed] = (byte)(nSize + 1);
                            }
                            break;
                        }
                    }
                    while (true);
                }
            }
            while (nPointed > -1);
        }
        /// <summary>
        /// SmallSurfaceコンストラクタ
        /// </summary>
        /// <param name="BS">生成オブジェクト大局面</param>
        /// <param name="SettingData">小局面セッティングデータ</param>
        /// <param name="nSSNumber">小局面ナンバー(1~SurfaceSetting.SurfaceList.Count())</param>
        public SmallSurface(BigSurface BS,SmallSurfaceData SettingData,int nSSNumber)
        {
            this.BS = BS;

            //セッティングデータから流し込みます
            this.nSmallSurfaceNumber = nSSNumber;
            this.arrBlockSeperatePattern = SettingData.arrGroupSetting;
            pAbsoluteLocation = new System.Drawing.Point(SettingData.nSystemPositionX, SettingData.nSystemPositionY);


            //ここからButtonEx配置作業
            arrButton = new ButtonEx[nSize, nSize];
            for (int k = 0; k < nSize; k++)
            {
                for (int x = 0; x < nSize; x++)
                {
                    // The cell objects are the BigSurface's own, offset by pAbsoluteLocation, so
                    // overlapping small surfaces share cells. SetSmallSurface tells each cell
                    // about this surface.
                    arrButton[k, x] = BS.arrButton[pAbsoluteLocation.X + k, pAbsoluteLocation.Y + x];
                    arrButton[k, x].SetSmallSurface(this);
                }
            }
            arrColGroup = new ColGroup[nSize];
            arrRowGroup = new RowGroup[nSize];
            arrBlockGroup = new BlockGroup[nSize];
            var blockButtons = new List<ButtonEx>[nSize];
            for (int s = 0; s < nSize; s++)
            {
                blockButtons[s] = new List<ButtonEx>(nSize);
            }
            for (int k = 0; k < nSize; k++)
            {
                for (int i = 0; i < nSize; i++)
                {
                    // Block membership comes from the setting pattern: cell [k, i] joins block
                    // arrBlockSeperatePattern[k, i].
                    blockButtons[arrBlockSeperatePattern[k, i]].Add(arrButton[k, i]);
                }
            }
            //RowColGroupの作成
            {
                List<ButtonEx> LbC = new List<ButtonEx>();
                List<ButtonEx> LbR = new List<ButtonEx>();
                for (int i = 0; i < nSize; i++)
                {
                    LbC.Clear();
                    LbR.Clear();
                    for (int j = 0; j < nSize; j++)
                    {
                        // Column i holds the cells with x = i, and row i holds those with y = i.
                        // The numbers passed to the group constructors are 1-based.
                        LbC.Add(arrButton[i, j]);
                        LbR.Add(arrButton[j, i]);
                    }
                    arrColGroup[i] = new ColGroup(this, LbC, i + 1);
                    arrRowGroup[i] = new RowGroup(this, LbR, i + 1);
                    arrBlockGroup[i] = new BlockGroup(this, blockButtons[i]);
                }
            }
            GroupList = new List<Group>();
            // This order is the order in which Basic and NewTurples visit groups.
            GroupList.AddRange(arrBlockGroup);
            GroupList.AddRange(arrColGroup);
            GroupList.AddRange(arrRowGroup);
            if(SettingData.bCross)
            {
                arrCrossGroup = new CrossGroup[2];
                List<ButtonEx> LbC0 = new List<ButtonEx>();
                List<ButtonEx> LbC1 = new List<ButtonEx>();
                for (int i = 0; i < nSize; i++)
                {
                    // Diagonal 0 runs from [0, 0] to [nSize - 1, nSize - 1]. Diagonal 1 pairs x =
                    // nSize - 1 - i with y = i, running from the right end of the top row to the
                    // left end of the bottom row.
                    LbC0.Add(arrButton[i, i]);
                    LbC1.Add(arrButton[nSize - i - 1, i]);
                }
                arrCrossGroup[0] = new CrossGroup(this, LbC0, 0);
                arrCrossGroup[1] = new CrossGroup(this, LbC1, 1);
                GroupList.AddRange(arrCrossGroup);
            }

            //対角線上で他の小局面と重ならないマスを記録します
            if(bCross)
            {
                CrossAndNotOverlapButtonList = new List<ButtonEx>();
                foreach(var v in arrCrossGroup)
                {
                    foreach(var w in v.ButtonList)
                    {
                        // For odd nSize the centre cell lies on both diagonals, so when it belongs
                        // to this surface alone it is listed twice.
                        if(w.GetNumberOfSS() == 1)
                        {
                            CrossAndNotOverlapButtonList.Add(w);
                        }
                    }
                }
            }

            arrColRowGroup = new ColRowGroup[nSize];
            for (int i = 0; i < nSize; i++)
            {
                List<NumberButton> nbC = new List<NumberButton>();
                List<NumberButton> nbR = new List<NumberButton>();
                for (int j = 0; j < nSize; j++)
                {
                    // ColRowGroup i gathers digit index i's NumberButton from every column group
                    // and every row group.
                    nbC.Add(arrColGroup[j].NumberButtonList[i]);
                    nbR.Add(arrRowGroup[j].NumberButtonList[i]);
                }
                arrColRowGroup[i] = new ColRowGroup(this, nbC, nbR);
            }
            // Must follow group creation, because it intersects the column, row and block groups
            // built above.
            CreateGroupPO();//作成ルーチン呼び出し

            bPatternReady = false;
                    
            // The shared table is built on the first construction regardless of this surface's
            // size or layout.
            if (DefaultPatternList == null)
            {
                CreateDefaultPattern();
            }
            // Surfaces of size 10 or more get no patterns at all, so bPatternReady stays false for
            // them.
            if (nSize < 10)
            {
                ;
            }
            else
            {
                return;
            }
            if(nSize==9)
            {
                bool Flag = true;
                if(bCross)
                {
                    Flag = false;
                }
                else
                {
                    for(int i=0;i<3;i++)
                    {
                        if(!Flag)
                        {
                            break;
                        }
                        for(int j=0;j<3;j++)
                        {
                            if (!Flag)
                            {
                                break;
                            }
                            for (int k = 0; k < 3; k++)
                            {
                                if (!Flag)
                                {
                                    break;
                                }
                                for (int s = 0; s < 3; s++)
                                {
                                    if (!Flag)
                                    {
                                        break;
                                    }
                                    // The shared table encodes only the standard layout: the block
                                    // of cell [3i + k, 3j + s] must be 3j + i. Example: cell [4,
                                    // 1], with i = 1, k = 1, j = 0, s = 1, must be in block 1.
                                    // Diagonals are not encoded in the table, so a surface with
                                    // diagonals builds its own patterns.
                                    if (SettingData.arrGroupSetting[3 * i + k, 3 * j + s] != 3 * j + i)
                                    {
                                        Flag = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                if(Flag)
                {
                    arrStartNumber = arrDefaultStartNumber;
                    PatternList = DefaultPatternList;
                    bPatternReady = true;
                    return;
                } else
                {
                    // Nonstandard 9×9 surfaces, and every size up to 8, defer CreatePatterns until
                    // StartPatternCreating is called.
                    bPatternCreatingWaiting = true;
                    return;
                }

            }
            else if (nSize <= 8)
            {
                bPatternCreatingWaiting = true;
                return;
            }
            return;
        }
        #endregion

        #region 完成描写
        /// <summary>
        /// arrFixed holds the window of the board answer read at the start of CreateAnswer.
        /// arrAnswer is the working fill shared by CreateAnswer and CreateAnswerEasilySub. Both are
        /// indexed [x, y], with 0 meaning empty.
        /// </summary>
        private byte[,] arrFixed;
        private byte[,] arrAnswer;
        /// <summary>
        /// 入る通りの数が何番目に少ないかを表す
        /// </summary>
        private int[] arrRank;
        /// <summary>
        /// 完成描写計算の順序。
        /// </summary>
        private int[] arrOrder;
        /// <summary>
        /// 各数字が入りうるパターン番号のリスト
        /// </summary>
        private List<int>[] arrList;
        ///<summary>
        /// 第(i+1)段の選択でどのパターンを選んだか
        /// </summary>
            int[] arrRoot;
        /// <summary>
        /// 可能な組み合わせが格納される
        /// </summary>
        List<int[]> arrPossibleCombination;

        #region Move
        /// <summary>
        /// The search stops once more than this many complete combinations are found. With 1,
        /// finding a second solution ends CompleteCheckB3's recursion.
        /// </summary>
        private int nCombinationLimit=1;        
        /// <summary>
        /// 指定のパターンの全てのマスに数字nが入り得るならばtrue
        /// </summary>
        private bool IsPossible(int n, int nPatternNumber)
        {

            // Returns false at the first column whose pattern cell no longer reports n through
            // IsExist.
            for (int i = 0; i < nSize; i++)
            {
                if (!arrButton[i, PatternList[nPatternNumber][i]].IsExist(n))
                    return false;
            }
            return true;

        }

        /// <summary>
        /// 解答数を確認し、可能な数字が複数存在した時に数を限定しつつ割合を探索を行い解を記録します。
        /// </summary>
        public InputResult CompleteCheckA()
        {
            // Counts how many assignments of one pattern per digit fit the current candidates and
            // set answers. Zero reports an error, exactly one is written into the cells, and more
            // stops the search early and leaves the cells unchanged.
            if (this.IsSolved()) return InputResult.NotChanged;
            //各数字ごとにの入りうるパターンのリストを作成します
            arrList = new System.Collections.Generic.List<int>[nSize];
            for (int k = 1; k <= nSize; k++)
            {
                arrList[k - 1] = new System.Collections.Generic.List<int>();
                for (int j = 0; j < PatternList.Count; j++)
                {
                    if (this.IsPossible(k, j))
                    {
                        arrList[k - 1].Add(j);
                    }
                }
            }
            int[] arrPossibilityCount;
            arrPossibilityCount = new int[nSize];
            //arrPossibility[i] に配置されるパターンの数
            for (int i = 0; i < nSize; i++)
            {
                arrPossibilityCount[i] = arrList[i].Count;
            }
            //入りうるパターンがない数字があればエラー
            for (int i = 0; i < nSize; i++)
            {
                if (arrPossibilityCount[i] == 0)
                {
                    // This alert, like the ones below, is shown without checking any alert flag.
                    BS.DW.ShowAlert("該当する数字の組み合わせが存在しません。", "エラー");
                    return InputResult.Error;
                }
            }
            

            arrOrder = new int[nSize];
            arrRank = new int[nSize];
            
            for (int i = 1; i <= nSize; i++)
            {
                arrOrder[i - 1] = i - 1;
                arrRank[i - 1] = i - 1;
            }
            //入る通りの数が少ない順にソート
            for (int i = 0; i < nSize - 1; i++)
            {
                // Adjacent entries are swapped when the earlier digit has more candidate patterns,
                // moving digits with fewer patterns toward the front so that dead ends are met
                // sooner. The search below visits every digit whatever order results. Each swap
                // also swaps the two digits' arrRank values, keeping arrOrder[arrRank[d]] == d.
                for (int k = i; k < nSize - 1; k++)
                {
                    if (arrPossibilityCount[arrOrder[k]] > arrPossibilityCount[arrOrder[k + 1]])
                    {
                        int nomove;
                        nomove = arrOrder[k + 1]; arrOrder[k + 1] = arrOrder[k]; arrOrder[k] = nomove;
                        nomove = arrRank[arrOrder[k + 1]]; arrRank[arrOrder[k + 1]] = arrRank[arrOrder[k]]; arrRank[arrOrder[k]] = nomove;
                    }
                }
            }
            
            int[,] arrNoMove;
            arrNoMove = new int[nSize, nSize];
            for (int i = 0; i < nSize; i++)
            {
                for (int k = 0; k < nSize; k++)
                {
                    // arrNoMove[x, y] is the placed digit minus one, or -1 for an empty cell,
                    // matching the 0-based digit indexes held in arrOrder.
                    arrNoMove[i, k] = arrButton[i, k].nAnswer - 1;
                }
            }
            
            arrRoot = new int[nSize];
            
            for (int i = 0; i < nSize; i++)
            {
                // PatternList.Count lies past every valid index and marks a step with no pattern
                // chosen.
                arrRoot[i] = PatternList.Count;
            }
            //一番小さい値でインデックスを更新していきます。
            arrPossibleCombination = new List<int[]>();
            // Each pattern of the first digit in arrOrder seeds a depth-first search;
            // CompleteCheckB3 appends every full combination it finds to arrPossibleCombination.
            foreach (int nIndexOfCombination in arrList[arrOrder[0]])
            {
                //ルート確定パターン探索
                CompleteCheckB3(arrNoMove, 0, nIndexOfCombination);
            }
            if (arrPossibleCombination.Count == 0)
            {
                BS.DW.ShowAlert("該当する数字の組み合わせが存在しません。", "エラー");
                return InputResult.Error;
            }
            else if (arrPossibleCombination.Count == 1)
            {
                // The single combination is indexed by digit minus one, so digit k goes into the
                // cells of pattern arrPossibleCombination[0][k - 1].
                for (int k = 1; k <= nSize; k++)
                {
                    for (int i = 0; i < nSize; i++)
                    {
                        arrButton[i, PatternList[arrPossibleCombination[0][k - 1]][i]].SetAnswer(k, true);
                    }
                }
                return InputResult.Success;
            }
            // Two or more combinations were found, so the cells are not uniquely determined by the
            // patterns and nothing is written.
            return InputResult.NotChanged;
        }
        private void CompleteCheckB3(int[,] arrReceivedSituation, int nStep, int nPatternNumber)
        {
            // Once more than nCombinationLimit combinations exist, every pending branch returns
            // immediately.
            if(arrPossibleCombination.Count > nCombinationLimit)
            {
                return;
            }
            // Each level works on its own copy, so sibling branches start from the same grid and
            // writes here never reach the caller's array.
            var b = new int[nSize, nSize];
            for (int i = 0; i < nSize; i++)
            {
                for (int k = 0; k < nSize; k++)
                {
                    b[i, k] = arrReceivedSituation[i, k];
                }
            }
            //もし、入れていくパターンが矛盾を起こしたらここで切って切り落とします
            for (int i = 0; i < nSize; i++)
            {
                // A pattern cell is usable when it is empty (-1) or already holds this step's
                // digit. Any other digit ends the branch, leaving the partly written copy unused.
                if (b[i, PatternList[nPatternNumber][i]] != -1 && b[i, PatternList[nPatternNumber][i]] != arrOrder[nStep])
                {
                    return;//書き込めない
                }
                b[i, PatternList[nPatternNumber][i]] = arrOrder[nStep];//上記を抑えて書き込む
            }
            // arrRoot[step] is the pattern for digit arrOrder[step]; the later steps are reset to
            // the unset marker.
            arrRoot[nStep] = nPatternNumber;//現状のパターンを挿入
            for (int i = nStep + 1; i < nSize; i++)
            {
                arrRoot[i] = PatternList.Count;//今後の枝伐探索過程のパターン上限を示す
            }
            if (nStep == nSize - 1)
            {
                //ルートの末端まで着いたら、ルート記録を複製して記録する
                    int[] arrBackUpForNode = new int[nSize];
                    // arrRank converts from step order back to digit order, so entry i is the
                    // pattern for digit i + 1.
                    for (int i = 0; i < nSize; i++)
                    {
                        arrBackUpForNode[i] = arrRoot[arrRank[i]];
                    }
                    arrPossibleCombination.Add(arrBackUpForNode);

                // Only the call that pushes the count past the limit shows this notice, because
                // later calls return at the top check before adding.
                if (arrPossibleCombination.Count > nCombinationLimit)
                {
                    BS.DW.ShowAlert("可能な解答のパターンが複数見つかったため、解析を終了します", "通知");
                    return;
                }
            }
            else
            {
                // Otherwise every candidate pattern of the next digit in arrOrder is tried in
                // turn.
                foreach (int nIndexOfCombination in arrList[arrOrder[nStep + 1]])
                {
                    //ルート確定パターン探索
                    CompleteCheckB3(b, nStep + 1, nIndexOfCombination);
                }
            }
        }
        #endregion
        #endregion
    }
}
