/*
 * Models one puzzle group (column, row, block or cross group) as its cells plus one NumberButton
 * per digit. The NumberButton for digit i holds digit i's possibility object from every cell of
 * the group. A subclass constructor first builds those NumberButtons with CreateNumberButton. The
 * Group constructor then indexes them and points each one back at this group, and the subclass
 * body registers the group on its cells. Locked-set bookkeeping starts from one LockedSet spanning
 * the whole group, and the remaining methods forward solving steps to the NumberButtons, gather
 * ALS/ALC lists and build navigation explanations for naked and hidden tuples.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NumberPlaceMakerForm.Tools;

namespace NumberPlaceMakerForm.Surface
{
    public class Group : GroupBase<ButtonEx, NumberButton>
    {
        /// <summary>
        /// Holds the NumberButtons indexed by digit minus one. It is filled once in the constructor
        /// and read by GetNumberButton, NumberButtonList and Basic.
        /// </summary>
        private NumberButton[] arrNumberButton { get; set; }

        public Group(SmallSurface SS, List<ButtonEx> ListA, List<NumberButton> ListB)
            : base(SS.BS, SS, ListA, ListB, false, true) //TrueTypeとGroup同士の交差包含関係はGroup側で定義する。こちらはfalse
        {
            // The array is sized from SS.nSize, not from ListB.Count, so ListB must hold at least
            // nSize entries in digit order 1..nSize. Entries past nSize are not indexed, but they
            // still get SetGroup below.
            arrNumberButton = new NumberButton[nSize];
            for (int i = 0; i < nSize; i++)
            {
                arrNumberButton[i] = ListB[i];
            }
            foreach (NumberButton nb in ListB)
            {
                // This back-link must exist before a NumberButton reads nSize or raises an alert,
                // because both go through its g.
                nb.SetGroup(this);
            }
        }

        /// <summary>
        /// Builds the starting state: a fresh settled set, a single LockedSet spanning all cells
        /// and number buttons, an empty pending list and empty backup stacks.
        /// </summary>
        protected override void CreateDefaultLSSystem()
        {
            //settled系
            SettledLS = new SettledLockedSetBase<ButtonEx, NumberButton>(BS, SS, this);

            //Create
            LSList = new List<LockedSetBase<ButtonEx, NumberButton>>();
            LSList.Add(new LockedSet(this, ButtonListA, ButtonListB));

            // NewLSList receives the sets passed to AddLockedSet. It is kept apart from LSList,
            // which is the only list GetALSList and GetALCList read.
            NewLSList = new List<LockedSetBase<ButtonEx, NumberButton>>();

            SettledLSBackUp = new Stack<SettledLockedSetBase<ButtonEx, NumberButton>>();
            LSListBackUp = new Stack<List<LockedSetBase<ButtonEx, NumberButton>>>();
        }

        /// <summary>
        /// Full reset: the locked sets go back to the single whole-group set, the settled set is
        /// replaced, every number button is cleared, and both backup stacks are emptied too.
        /// </summary>
        public override void ClearData()
        {
            //Create
            LSList.Clear();
            LSList.Add(new LockedSet(this, ButtonListA, ButtonListB));

            SettledLS = new SettledLockedSetBase<ButtonEx, NumberButton>(BS, SS, this);

            foreach (NumberButton nb in ButtonListB)
            {
                nb.ClearData();
            }

            //BackUp
            LSListBackUp.Clear();
            SettledLSBackUp.Clear();
        }

        /// <summary>
        /// Same rebuild as ClearData, but LSListBackUp and SettledLSBackUp keep their contents, and
        /// the number buttons are cleared through ClearDataExceptBackUp.
        /// </summary>
        public override void ClearExceptBackUp()
        {
            //Create
            LSList.Clear();
            LSList.Add(new LockedSet(this, ButtonListA, ButtonListB));

            SettledLS = new SettledLockedSetBase<ButtonEx, NumberButton>(BS, SS, this);

            foreach (NumberButton nb in ButtonListB)
            {
                nb.ClearDataExceptBackUp();
            }

        }

        public override void AddLockedSet(IEnumerable<ButtonEx> ListA, IEnumerable<NumberButton> ListB)
        {
            // ToList evaluates lazy sequences now and gives the LockedSet its own lists,
            // independent of the caller's collections.
            LockedSet ls = new LockedSet(this, ListA.ToList(), ListB.ToList());
            this.NewLSList.Add(ls);
        }

        /// <summary>
        /// Builds a new list on every read by casting each ButtonListA element with as, so an
        /// element that is not a ButtonEx shows up as null.
        /// </summary>
        public List<ButtonEx> ButtonList { get { List<ButtonEx> result = new List<ButtonEx>(); foreach (ButtonElement b in ButtonListA) { result.Add(b as ButtonEx); } return result; } }

        //以下の方法はGroupにしか効かないので、こちらに書くべき。
        public InputResult Disable(int n, bool bAlert)
        {
            // Removing a digit from a whole group is always refused: an optional alert is shown,
            // then Error is returned whatever n is.
            if (bAlert) { BS.DW.ShowAlert("グループの中から特定の数字の可能性を除外しようとしました。", "解析エラー"); }
            return InputResult.Error;
        }
        public InputResult Disable(IEnumerable<int> NumberList, bool bAlert)
        {
            // The list form behaves the same way, returning Error even for an empty NumberList.
            if (bAlert) { BS.DW.ShowAlert("グループの中から特定の数字の可能性を除外しようとしました。", "解析エラー"); }
            return InputResult.Error;
        }

        public void CreateAndAddDeletePossibilityEditOrder(BigSurface BS, IEnumerable<int> DisableNumberList)
        {
            //CellBaseを持たないGroupではEditOrderを作らない
        }

        public void CreateAndAddDeletePossibilityEditOrder(BigSurface BS, int n)
        {
            //CellBaseを持たないGroupではEditOrderを作らない
        }

        //これらのメソッドはButtonBaseが動的に使うためにGroupにしか定義しない
        public bool IsExist(int n) { return true; }
        /// <summary>
        /// Like IsExist(int), these answer true for any input, including an empty list.
        /// </summary>
        public bool IsExist(IEnumerable<int> NumberList) { return true; }
        public bool IsExistAll(IEnumerable<int> NumberList) { return true; }

        public List<int> GetPossibleNumberList()
        {
            // Returns 1..nSize ascending; for example, nSize 9 gives [1,2,...,9]. Placed digits
            // are not filtered out.
            List<int> result = new List<int>(nSize);
            for (int i = 1; i <= nSize; i++) { result.Add(i); }
            return result;
        }
        /// <summary>
        /// Returns a new List each call, so callers can change it without touching arrNumberButton.
        /// </summary>
        public List<NumberButton> NumberButtonList { get { return arrNumberButton.ToList(); } }

        /// <summary>
        /// This is 1-based: GetNumberButton(1) returns arrNumberButton[0], and n outside 1..nSize
        /// throws IndexOutOfRangeException.
        /// </summary>
        public NumberButton GetNumberButton(int n) { return arrNumberButton[n - 1]; }

        /// <summary>
        /// Read through SS on every access rather than stored.
        /// </summary>
        public int nSize { get { return SS.nSize; } }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Concatenates the ToString of cells 0..nSize-1 with no separators.
            for (int i = 0; i < nSize; i++) { sb.Append(ButtonList[i].ToString()); }
            return sb.ToString();
        }


        /// <summary>
        /// Appends three navigation steps to NDS: two detail steps and a summary. The distinct true
        /// digits and the sorted cell list are formatted once and reused in every step's text.
        /// </summary>
        public override void CreateNakedTurpleExplanation(int nNumberOfButtons, IEnumerable<ButtonEx> ButtonListA, IEnumerable<NumberButton> ButtonListB, IEnumerable<PossibilityBase> TruePOList, IEnumerable<PossibilityBase> DisablePOList, Navigation.NavigationDataSet NDS)
        {
            #region 共通数値計算

            //ButtonListB内のTruePO確認
            HashSet<int> TrueNumberList = new HashSet<int>();
            foreach (PossibilityBase pb in TruePOList)
            {
                // The HashSet collapses repeats; for example, true possibilities for 2 in two
                // cells and 7 in one cell give {2,7}, shown sorted below.
                TrueNumberList.Add(pb.nNumber);
            }

            //TrueNumberListの表示
            String sTrueNumber = TrueNumberList.OrderBy(n => n).ListToString();
            String sButtonListA = "[" + ButtonListA.OrderBy(n => n).ListToString() + "]";

            #endregion

            #region EO作成部

            //due EO//本来はここでNewLSの生成が必要だが、所属関係を変更しない(=登録処理は行われないので)ためにやらない。

            #endregion

            #region NDS

            Navigation.NavigationData nd;

            //ND1
            nd = new Navigation.NavigationData();
            {
                #region データ記入

                nd.sTitle = nNumberOfButtons.ToString() + "国同盟(Naked Type)(詳細解説1/2)";
                nd.sContent = nNumberOfButtons.ToString() + "個のマス" + sButtonListA + "(薄青で表示)に注目します。\n" +
                    "これらのマスには" + sTrueNumber + "(" + nNumberOfButtons.ToString() + "個)の可能性のみが存在しています。\n" +
                    "従って、" + sTrueNumber + "は必ず淡青のマスに入ります。";
                #endregion

                #region 表示色

                // nFlag is set to 4 on the two detail steps only; the summary step ND3 leaves it
                // at whatever NavigationData starts with.
                nd.nFlag = 4;

                nd.AddButtonColor(ButtonListA, ColorSelector.SubColor_Blue);

                nd.AddPossibilityColor(TruePOList, ColorSelector.ExplanationPossibilityColorYellow);

                #endregion

            }
            NDS.AddND(nd);

            //ND2
            nd = new Navigation.NavigationData();
            {
                #region データ記入

                nd.sTitle = nNumberOfButtons.ToString() + "国同盟(Naked Type)(詳細解説2/2)";
                nd.sContent = "薄緑で示されたグループに注目すると、薄青のマスは全てこのグループに含まれています。\n" +
                    "従って、このグループの、薄青で示されていないマスには" + sTrueNumber + "が入りません。";
                #endregion

                #region 表示色

                nd.nFlag = 4;

                nd.AddButtonColor(ButtonListA, ColorSelector.SubColor_Blue);
                nd.AddPossibilityColor(TruePOList, ColorSelector.ExplanationPossibilityColorYellow);
                // Step two keeps the blue cells and yellow possibilities and adds the whole group
                // in sub green.
                nd.AddButtonColor(this, ColorSelector.SubColor_Green);

                #endregion

            }
            NDS.AddND(nd);

            //ND3
            nd = new Navigation.NavigationData();
            {
                #region データ記入

                nd.sTitle = nNumberOfButtons.ToString() + "国同盟(Naked Type)";
                nd.sContent = "マス" + sButtonListA + "(薄青で表示)には、必ず" + sTrueNumber + "が全て入ります。\n" +
                    "従って、薄青のマス全てを含む薄緑で示したグループの、その他の部分にはこれらの数字が入りません。\nこのことにより変化を受けるマスが濃緑で示されています。";
                #endregion

                #region 表示色

                nd.AddButtonColor(ButtonListA, ColorSelector.SubColor_Blue);

                //どのグループが変化を受けるかわからないので下のように解説。本当はONにするだけ
                nd.AddButtonColor(this, ColorSelector.SubColor_Green);

                // Only the summary step passes DisablePOList to AddButtonColor in main green and
                // paints those possibilities in the deny colour.
                nd.AddButtonColor(DisablePOList, ColorSelector.MainColor_Green);

                nd.AddPossibilityColor(TruePOList, ColorSelector.ExplanationPossibilityColorYellow);
                nd.AddPossibilityColor(DisablePOList, ColorSelector.DenyPossibilityColor);
                #endregion

            }
            NDS.AddND(nd);

            #endregion
        }

        /// <summary>
        /// Appends two steps, a detail step with nFlag 4 and a summary, built from the same
        /// formatted digit and cell strings as the naked case.
        /// </summary>
        public override void CreateHiddenTurpleExplanation(int nNumberOfButtons, IEnumerable<ButtonEx> ButtonListA, IEnumerable<NumberButton> ButtonListB, IEnumerable<PossibilityBase> TruePOList, IEnumerable<PossibilityBase> DisablePOList, Navigation.NavigationDataSet NDS)
        {
            #region 共通数値計算

            //ButtonListB内のTruePO確認
            HashSet<int> TrueNumberList = new HashSet<int>();
            foreach (PossibilityBase pb in TruePOList)
            {
                TrueNumberList.Add(pb.nNumber);
            }

            //TrueNumberListの表示
            String sTrueNumber = TrueNumberList.OrderBy(n => n).ListToString();
            String sButtonListA = "[" + ButtonListA.OrderBy(n => n).ListToString() + "]";

            #endregion

            #region EO作成部

            //due EO//本来はここでNewLSの生成が必要だが、所属関係を変更しない(=登録処理は行われないので)ためにやらない。

            #endregion

            #region NDS

            Navigation.NavigationData nd;

            //-- ND1
            nd = new Navigation.NavigationData();
            {
                #region データ記入

                nd.sTitle = nNumberOfButtons.ToString() + "国同盟(Hidden Type)(詳細解説1/1)";
                nd.sContent = "薄緑で示されたグループで、" + sTrueNumber + "(" + nNumberOfButtons.ToString() + "個)が入り得るマスを探します。\nそのようなマスは、" +
                    sButtonListA + "(" + nNumberOfButtons.ToString() + "個)です。\n仮に" + sTrueNumber + "以外の数字が薄青のマスに入るなら、このグループ内で" + sTrueNumber + "の入るマスが無くなってしまいます。\n" +
                    "従って、" + sTrueNumber + "は必ず薄青のマスに入ります。つまり、薄青のマスにはそれ以外の数字は入りません。";
                #endregion

                #region 表示色

                nd.nFlag = 4;

                nd.AddButtonColor(ButtonListA, ColorSelector.SubColor_Blue);
                // The detail step colours the candidate cells blue and the whole group green, with
                // the true possibilities in yellow.
                nd.AddButtonColor(this, ColorSelector.SubColor_Green);

                nd.AddPossibilityColor(TruePOList, ColorSelector.ExplanationPossibilityColorYellow);
                #endregion

            }
            NDS.AddND(nd);

            //--- ND2
            nd = new Navigation.NavigationData();
            {
                #region データ記入

                nd.sTitle = nNumberOfButtons.ToString() + "国同盟(Hidden Type)";
                nd.sContent = "薄緑で示されたグループで、" + sTrueNumber + "が入りうるマスは" + sButtonListA + "(薄青で表示)のみです。\n" +
                    "従って、薄青のマスにはそれ以外の数字が入りません。";
                #endregion

                #region 表示色

                nd.AddButtonColor(ButtonListA, ColorSelector.SubColor_Blue);
                nd.AddButtonColor(this, ColorSelector.SubColor_Green);

                nd.AddPossibilityColor(TruePOList, ColorSelector.ExplanationPossibilityColorYellow);
                // Only the summary step marks DisablePOList in the deny colour.
                nd.AddPossibilityColor(DisablePOList, ColorSelector.DenyPossibilityColor);

                #endregion

            }
            NDS.AddND(nd);

            #endregion

        }

        /// <summary>
        /// Scans digits 1..nSize in order and returns at the first NumberButton whose Basic gives
        /// Error or Success, so one call places at most one answer. For example, if digit 3
        /// succeeds, digits 4..nSize are not examined this call. NotChanged comes back only when
        /// every digit reports NotChanged.
        /// </summary>
        public InputResult Basic(bool bNavigation, bool bOutput, bool bAlert)
        {
            for (int i = 1; i <= nSize; i++)
            {
                InputResult ret = arrNumberButton[i - 1].Basic(bNavigation, bOutput, bAlert);
                if (ret == InputResult.Error)
                {
                    return InputResult.Error;
                }
                else if (ret == InputResult.Success)
                {
                    return InputResult.Success;
                }
            }
            return InputResult.NotChanged;
        }

        public List<Surface.ALSSystem.ALSClass> GetALSList(int nElement, bool bNavigation)
        {
            List<Surface.ALSSystem.ALSClass> result = new List<Surface.ALSSystem.ALSClass>();
            foreach (LockedSetBase<ButtonEx, NumberButton> ls in LSList)
            {
                // Only LSList is read, so sets waiting in NewLSList are not included. An entry
                // that is not a LockedSet makes this cast throw InvalidCastException.
                result.AddRange(((LockedSet)ls).GetALSList(nElement, bNavigation));
            }
            return result;
        }

        public List<Surface.ALSSystem.ALCClass> GetALCList(int nElement, bool bNavigation)
        {
            List<Surface.ALSSystem.ALCClass> result = new List<Surface.ALSSystem.ALCClass>();
            // Declaring the loop variable as LockedSet casts each element explicitly, with the
            // same InvalidCastException for other types.
            foreach (LockedSet ls in LSList)
            {
                result.AddRange(ls.GetALCList(nElement, bNavigation));
            }
            return result;
        }

        /// <summary>
        /// Each NumberButton builds its own weak links; this method only loops over a fresh copy of
        /// the list.
        /// </summary>
        public void CreateWeakLink() { foreach (NumberButton nb in NumberButtonList) { nb.CreateWeakLink(); } }

        /// <summary>
        /// Turns cells into digits. For each digit i in 1..Count it builds a NumberButton whose
        /// possibility array holds digit i's PossibilityObject from each cell j, in list order.
        /// With 9 cells this gives 9 NumberButtons of 9 entries each, and entry j of NumberButton 5
        /// is cell j's possibility of 5. It is static because subclass base initializers call it
        /// before the object exists.
        /// </summary>
        protected static List<NumberButton> CreateNumberButton(SmallSurface SS, List<ButtonEx> ButtonList, ButtonAttribute attr)
        {
            // The size comes from the cell count, and an empty list throws
            // ArgumentOutOfRangeException at ButtonList[0].
            int nSize = ButtonList.Count;            //ゴリ押し
            BigSurface BS = ButtonList[0].BS;
            List<NumberButton> result = new List<NumberButton>();
            for (int i = 1; i <= nSize; i++)
            {
                PossibilityObject[] arrPossibility = new PossibilityObject[nSize];
                for (int j = 0; j < nSize; j++)
                {
                    arrPossibility[j] = ButtonList[j].GetPossibilityObject(i);
                }
                result.Add(new NumberButton(BS, SS, i, arrPossibility, attr));
            }
            return result;
        }

        /// <summary>
        /// Returns the cells that belong to both groups, as a set.
        /// </summary>
        public static HashSet<ButtonEx> GetButtonCrossPoint(Group G1, Group G2) { return G1.ButtonList.GetListOverlap(G2.ButtonList); }

    }

    /// <summary>
    /// The NumberButtons are built in the base initializer, before Group's constructor runs. The
    /// body then registers this group on each cell and labels every NumberButton "c" plus the
    /// column number; NumberButton.ToString returns that label and CompareTo sorts on it.
    /// </summary>
    public class ColGroup : Group
    {
        public ColGroup(SmallSurface SS, List<ButtonEx> ButtonList, int nColNumber)
            : base(SS, ButtonList, CreateNumberButton(SS, ButtonList, ButtonAttribute.ColNumberButton))
        {

            foreach (ButtonEx bx in ButtonList) { bx.SetColGroup(this); }
            foreach (NumberButton nb in NumberButtonList)
            {
                nb.SetString("c" + nColNumber.ToString());
            }
        }
    }

    /// <summary>
    /// Same as ColGroup, but the cells get SetRowGroup and the labels use "r" plus the row number.
    /// </summary>
    public class RowGroup : Group
    {
        public RowGroup(SmallSurface SS, List<ButtonEx> ButtonList, int nRowNumber)
            : base(SS, ButtonList, CreateNumberButton(SS, ButtonList, ButtonAttribute.RowNumberButton))
        {

            foreach (ButtonEx bx in ButtonList) { bx.SetRowGroup(this); }
            foreach (NumberButton nb in NumberButtonList)
            {
                nb.SetString("r" + nRowNumber.ToString());
            }
        }
    }

    /// <summary>
    /// No label is set here, so these NumberButtons keep the empty string from their constructor.
    /// </summary>
    public class BlockGroup : Group
    {
        public BlockGroup(SmallSurface SS, List<ButtonEx> ButtonList)
            : base(SS, ButtonList, CreateNumberButton(SS, ButtonList, ButtonAttribute.BlockNumberButton))
        {

            foreach (ButtonEx bx in ButtonList) { bx.SetBlockGroup(this); }
        }
    }

    public class CrossGroup : Group
    {
        /// <summary>
        /// nCrossGroupNumber 0 selects CrossNumberButtonA, and any other value selects
        /// CrossNumberButtonB; no labels are set.
        /// </summary>
        public CrossGroup(SmallSurface SS, List<ButtonEx> ButtonList, int nCrossGroupNumber)
            : base(SS, ButtonList, CreateNumberButton(SS, ButtonList, nCrossGroupNumber == 0 ? ButtonAttribute.CrossNumberButtonA : ButtonAttribute.CrossNumberButtonB))
        {

            foreach (ButtonEx bx in ButtonList) { bx.SetCrossGroup(this); }
        }
    }
}
