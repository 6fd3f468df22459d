/*
 * Models one board cell that holds one possibility object per number from 1 to nSize, stored at
 * index n-1 of arrPossibility. Its answer and its given (question) number are both read from
 * AnswerPB. Entry points such as SetQuestion, SetAnswer, Disable and Basic check the request, then
 * hand the change to the matching possibility object, and report back through InputResult. Backup,
 * clear and ALS calls go to the base element first and then to each possibility in turn. Each
 * SmallSurface the cell belongs to gets its own SmallSurfaceDataInButton, which holds that
 * surface's column, row, block and cross groups; the group queries search these records.
 * bNeedToReviseDisplay is a read-once flag that tells the form to redraw the cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using NumberPlaceMakerForm.Tools;
using NumberPlaceMakerForm.Surface.ALSSystem;
using NumberPlaceMakerForm.Surface.Navigation;
using NumberPlaceMakerForm.PlayMode;

namespace NumberPlaceMakerForm.Surface
{
	/// <summary>
	/// 可能性ボタンを内包して、それを管理、一般化にしたやつ
	/// </summary>
    public class ButtonEx:ButtonElement,IComparable
    {
        /// <summary>
        /// One entry per SmallSurface the cell belongs to, added by SetSmallSurface. A cell where
        /// surfaces overlap has several entries.
        /// </summary>
        private List<SmallSurfaceDataInButton> SSDataList;
		/// <summary>
		/// Set by StartPlayMode, and SetPlayModeNumber calls into it, so play mode must be started
		/// first.
		/// </summary>
		private PlayModeOutputLayer PMOL;

        /// <summary>
        /// Backing field of bNeedToReviseDisplay. Reading that property clears it, but reading this
        /// field does not.
        /// </summary>
        public bool _bNeedToReviseDisplay;	//フォームにこのボタンの表示を見直させるか。．

        /// <summary>
        /// X is the column and Y the row, both zero-based, as ToString adds 1 to each. The ordering
        /// operators also use this point.
        /// </summary>
        public Point pAbsoluteLocation { get; private set; }   //絶対座標

		public int nPlayModeAnswer{get;private set;}

		/// <summary>
		/// Resets the player's number to 0 and passes the same output layer to every possibility.
		/// </summary>
		public void StartPlayMode(PlayModeOutputLayer PMOL)
		{
			this.nPlayModeAnswer = 0;
			this.PMOL = PMOL;
			foreach(PossibilityBase PB in this.arrPossibility){
				((PossibilityObject)PB).StartPlayMode(PMOL);
			}
		}

		/// <summary>
		/// The player's number is kept apart from nAnswer and is not range-checked here. The layer
		/// is told which cell changed.
		/// </summary>
		public void SetPlayModeNumber(int n)
		{
			this.nPlayModeAnswer = n;
			this.PMOL.PlayModeChanged(this);
		}

        /// <summary>
        /// 0 means no answer, since numbers start at 1.
        /// </summary>
        public int nAnswer
        {
            get
            {
                if (this.AnswerPB != null)
                {
                    return this.AnswerPB.nNumber;
                }
                return 0;
            }
        }

        /// <summary>
        /// Nonzero only when the answer possibility is in the Question state. A solved cell that is
        /// not a given has nAnswer n and nQuestion 0.
        /// </summary>
        public int nQuestion
        {
            get
            {
                if (this.AnswerPB != null)
                {
                    return this.AnswerPB.State == PossibilityObjectState.Question
                        ? this.AnswerPB.nNumber
                        : 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// A given that is waiting to be committed by ToRealQuestion; 0 means none is pending.
        /// </summary>
        public int nVirtualQuestion { get; set; }

        /// <summary>
        /// Calls SetQuestion with its alerts off and shows one general alert itself when bAlert is
        /// set. The redraw flag is set even if the result is NotChanged. The pending value stays
        /// until ClearVirtualData is called.
        /// </summary>
        public InputResult ToRealQuestion(bool bAlert)
        {
            if (this.nVirtualQuestion == 0)
            {
                return InputResult.NotChanged;
            }

            bNeedToReviseDisplay = true;

            var ans = this.SetQuestion(this.nVirtualQuestion, false);
            if (ans == InputResult.Error)
            {
                if (bAlert) BS.DW.ShowAlert("入力処理時にエラーが発生しました。", "入力エラー");
                return InputResult.Error;
            }

            return ans;
        }

        public void ClearVirtualData()
        {
            this.nVirtualQuestion = 0;
        }

        /// <summary>
        /// Saves the base state first and then each possibility, so the cell and its candidates are
        /// restored as a matched pair.
        /// </summary>
        public override void BackUpPush()
        {
            base.BackUpPush();
            foreach (PossibilityBase PB in this.arrPossibility)
            {
                ((PossibilityObject)PB).BackUpPush();
            }
        }

        public override void BackUpPop()
        {
            base.BackUpPop();
            foreach (PossibilityBase PB in this.arrPossibility)
            {
                ((PossibilityObject)PB).BackUpPop();
            }
            // The restored candidates may differ from what is on screen, so the cell is flagged
            // for redraw.
            bNeedToReviseDisplay = true;
        }

        public override void BackUpDelete()
        {
            base.BackUpDelete();
            foreach (PossibilityBase PB in this.arrPossibility)
            {
                ((PossibilityObject)PB).BackUpDelete();
            }
        }

        public override void BackUpClear()
        {
            base.BackUpClear();
            foreach (PossibilityBase PB in this.arrPossibility)
            {
                ((PossibilityObject)PB).BackUpClear();
            }
        }

        /// <summary>
        /// Clears the possibilities, then removes the backup stacks, then the base data. i counts
        /// from 1 and indexes with i-1.
        /// </summary>
        public override void ClearData()
        {
            bNeedToReviseDisplay = true;

            for (int i = 1; i <= this.nSize; ++i)
            {
                this.arrPossibility[i - 1].Clear();
            }

            this.BackUpClear();

            base.ClearData();
        }

        /// <summary>
        /// Same as ClearData except that BackUpClear is not called, so earlier states can still be
        /// popped.
        /// </summary>
        public override void ClearDataExceptBackUp()
        {
            bNeedToReviseDisplay = true;

            for (int i = 1; i <= this.nSize; ++i)
            {
                this.arrPossibility[i - 1].ClearExceptBackUp();
            }

            base.ClearDataExceptBackUp();
        }

        /// <summary>
        /// Returns true at most once per set: after the flag is set to true, the first read gives
        /// true and the next gives false. Only one reader sees each change.
        /// </summary>
        public bool bNeedToReviseDisplay
        {
            get
            {
                if (this._bNeedToReviseDisplay)
                {
                    this._bNeedToReviseDisplay = false;
                    return true;
                }
                return false;
            }
            set { this._bNeedToReviseDisplay = value; }
        }

        /// <summary>
        /// ButtonList holds just this cell, so a single cell exposes the same ButtonList member the
        /// groups do. The display flag starts true so the first read causes a draw.
        /// </summary>
        public ButtonEx(BigSurface BS, int X, int Y, PossibilityObject[] arrPossibility)
            : base(BS, null, arrPossibility, ButtonAttribute.RealButton)
        {
            this.BS = BS;

            this.pAbsoluteLocation = new Point(X, Y);
            this.ButtonList = new List<ButtonEx>(1);
            this.ButtonList.Add(this);
            this.SSDataList = new List<SmallSurfaceDataInButton>();

            this.nVirtualQuestion = 0;

            this.bNeedToReviseDisplay = true;
        }

        /// <summary>
        /// If n is already the given, nothing changes. Otherwise n is set as the answer first, and
        /// that possibility is then marked as a question.
        /// </summary>
        public InputResult SetQuestion(int n,bool bAlert)
        {
            // Example: the cell is solved as 5 but 5 is not a given. nQuestion is 0, so
            // SetQuestion(5) goes on; SetAnswer returns NotChanged, which is not an error, and
            // possibility 5 is then marked as a question.
            if (this.nQuestion == n)
            {
                return InputResult.NotChanged;
            }

			//Answerは自動的に削除される。
            var ans = this.SetAnswer(n, bAlert);

            if (ans == InputResult.Error)
            {
                return InputResult.Error;
            }

            if (this.GetPossibilityObject(n).SetQuestion() == InputResult.Error)
            {
                if (bAlert)
                {
                    BS.DW.ShowAlert("入力処理の過程でエラーが発生しました。", "入力エラー");
                }
                return InputResult.Error;
            }

            return InputResult.Success;
        }

		/// <summary>
		/// 解登録と制約処理をセットで行います
		/// </summary>
        public InputResult SetAnswer(int n,bool bAlert)
        {
            // The checks run in this order: too large, no longer possible, already the answer. On
            // a size-9 board n=10 fails at the size check, before IsExist would index past the
            // array.
            if (n > nSize)
            {
                if (bAlert)
                {
                    BS.DW.ShowAlert("この盤面には、" + this.nSize.ToString()
                    + "までの数字しか入力できません。", "入力エラー");
                }
                return InputResult.Error;
            }

            if (!this.IsExist(n))
            {
                if (bAlert)
                {
                    BS.DW.ShowAlert("このマスには、" + n + "が入る可能性が無いため、この解は設定できません。"
                    , "入力エラー");
                }
                return InputResult.Error;
            }

            if (this.nAnswer == n)
            {
                return InputResult.NotChanged;
            }

            // The possibility object does the answer registration and the constraint work. Its
            // Success or NotChanged result is passed back unchanged.
            var ans = arrPossibility[n - 1].SetAnswer();
            if (ans == InputResult.Error)
            {
                if (bAlert)
                {
                    BS.DW.ShowAlert("解の設定処理過程でエラーが発生しました。", "入力エラー");
                }
                return InputResult.Error;
            }

			return ans;
        }

        /// <summary>
        /// n is 1-based. The `as` cast gives null if that element is not a PossibilityObject.
        /// </summary>
        public PossibilityObject GetPossibilityObject(int n)
        {
            return this.arrPossibility[n - 1] as PossibilityObject;
        }

        /// <summary>
        /// Refuses to remove the current answer or given, or the last remaining candidate. Example:
        /// if the only candidate is 3, Disable(3) returns Error. Removing a number that is already
        /// impossible returns NotChanged.
        /// </summary>
        public InputResult Disable(int n, bool bAlert)
        {
            if (this.nAnswer == n || this.nQuestion == n)
            {
                if (bAlert)
                {
                    BS.DW.ShowAlert("現在の出題/解答状況と矛盾する処理が行われました", "エラー");
                }
                return InputResult.Error;
            }

            if (this.nPossibilityCount == 1 && this.IsExist(n))
            {
                if (bAlert)
                {
                    BS.DW.ShowAlert("この処理の結果、マスに入る数字の可能性がなくなります", "エラー(マスレベル)");
                }
                return InputResult.Error;
            }

            if (this.arrPossibility[n - 1].bPossible == false)
            {
                return InputResult.NotChanged;
            }

            arrPossibility[n - 1].Disable();

            bNeedToReviseDisplay = true;

            return InputResult.Success;
        }

        /// <summary>
        /// Starts ALS calculation on the base element and then on each possibility.
        /// </summary>
        public override void BeginALSALC()
        {
            base.BeginALSALC();

            foreach (PossibilityBase PB in this.arrPossibility)
            {
                ((PossibilityObject)PB).BeginALSALC();
            }
        }

		/// <summary>
		/// Duplicate numbers collapse to one possibility object in the set before it is passed to
		/// the base GetDGP.
		/// </summary>
		public GroupPossibility GetDGP(IEnumerable<int> NumberList)
		{
			HashSet<PossibilityObject> POHS = new HashSet<PossibilityObject>();
			foreach (int n in NumberList)
			{
				POHS.Add(this.GetPossibilityObject(n));
			}
			return base.GetDGP(POHS);
		}

        public bool IsExist(int n)
        {
            return this.arrPossibility[n - 1].bPossible;
        }

        /// <summary>
        /// Returns Success if any number was removed, NotChanged if none was, and stops at the
        /// first Error. Example: for {1,2,3} where 2 is the answer, 1 is removed, Error is
        /// returned, and 3 is not touched.
        /// </summary>
        public InputResult Disable(IEnumerable<int> NumberList, bool bAlert)
        {
            var flag = InputResult.NotChanged;
            foreach (int n in NumberList)
            {
                var ans = this.Disable(n, bAlert);
                if (ans == InputResult.Success)
                {
                    flag = ans;
                }
                if (ans == InputResult.Error)
                {
                    return InputResult.Error;
                }
            }
            return flag;
        }

        /// <summary>
        /// True if any listed number is still possible; an empty list gives false.
        /// </summary>
        public bool IsExist(IEnumerable<int> NumberList)
        {
            foreach (int n in NumberList)
            {
                if (this.IsExist(n))
                {
                    return true;
                }
            }
            return false;
        }

		public List<ButtonEx> ButtonList{private set;get;}
        /// <summary>
        /// True if every listed number is still possible; an empty list gives true.
        /// </summary>
        public bool IsExistAll(IEnumerable<int> NumberList)
        {
            foreach (int n in NumberList)
            {
                if (!this.IsExist(n))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True if any surface record of this cell has a cross group.
        /// </summary>
        public bool bCrossButton
        {
            get
            {
                foreach (var SSData in this.SSDataList)
                {
                    if (SSData.Cross1 != null || SSData.Cross2 != null)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Must run before the Set*Group calls, which only fill records whose surface matches the
        /// group's SS.
        /// </summary>
        public void SetSmallSurface(SmallSurface SS)
        {
            this.SSDataList.Add(new SmallSurfaceDataInButton(SS, this));
        }

        public void SetColGroup(ColGroup g)
        {
            for (int i = 0; i < this.SSDataList.Count; ++i)
            {
                if (this.SSDataList[i].SS.Equals(g.SS))
                {
                    this.SSDataList[i].Col = g;
                }
            }
        }

        public void SetRowGroup(RowGroup g)
        {
            for (int i = 0; i < this.SSDataList.Count; ++i)
            {
                if (this.SSDataList[i].SS.Equals(g.SS))
                {
                    this.SSDataList[i].Row = g;
                }
            }
        }

        public void SetBlockGroup(BlockGroup g)
        {
            for (int i = 0; i < this.SSDataList.Count; ++i)
            {
                if (this.SSDataList[i].SS.Equals(g.SS))
                {
                    this.SSDataList[i].Block = g;
                }
            }
        }

        /// <summary>
        /// The first cross group of a surface goes to Cross1 and the next to Cross2; any further
        /// one overwrites Cross2.
        /// </summary>
        public void SetCrossGroup(CrossGroup g)
        {
            for (int i = 0; i < this.SSDataList.Count; ++i)
            {
                if (this.SSDataList[i].SS.Equals(g.SS))
                {
                    if (this.SSDataList[i].Cross1 == null)
                    {
                        this.SSDataList[i].Cross1 = g;
                    }
                    else
                    {
                        this.SSDataList[i].Cross2 = g;
                    }
                }
            }
        }
		
		/// <summary>
		/// Passes ClearNDS to every possibility.
		/// </summary>
		public void ClearNDS()
		{
			foreach(PossibilityBase PB in this.arrPossibility){
				((PossibilityObject)PB).ClearNDS();
			}
		}

        public int nSize
        {
            get
            {
                return BS.nSize;
            }
        }

        /// <summary>
        /// Gives a one-based row and column label; for example, a location of (2,0) gives "r1c3".
        /// </summary>
        public override string ToString()
        {
            return "r"
                + (this.pAbsoluteLocation.Y + 1).ToString()
                + "c"
                + (this.pAbsoluteLocation.X + 1).ToString();
        }

        /// <summary>
        /// Col, Row and Block are read with no null check, so all three must be set on every
        /// surface record before this is called. The crosses are optional.
        /// </summary>
        public bool IsInTheSameGroup(ButtonEx b)
        {
            for (int i = 0; i < this.SSDataList.Count; ++i)
            {
                if (this.SSDataList[i].Col.ButtonList.Contains(b))
                {
                    return true;
                }
                if (this.SSDataList[i].Row.ButtonList.Contains(b))
                {
                    return true;
                }
                if (this.SSDataList[i].Block.ButtonList.Contains(b))
                {
                    return true;
                }
                if (this.SSDataList[i].Cross1 != null &&
                    this.SSDataList[i].Cross1.ButtonList.Contains(b))
                {
                    return true;
                }
                if (this.SSDataList[i].Cross2 != null &&
                    this.SSDataList[i].Cross2.ButtonList.Contains(b))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Like IsInTheSameGroup, but checks only the block and cross groups.
        /// </summary>
        public bool IsInTheSameBlockOrCross(ButtonEx b)
        {
            for (int i = 0; i < this.SSDataList.Count; ++i)
            {
                if (this.SSDataList[i].Block.ButtonList.Contains(b))
                {
                    return true;
                }
                if (this.SSDataList[i].Cross1 != null &&
                    this.SSDataList[i].Cross1.ButtonList.Contains(b))
                {
                    return true;
                }
                if (this.SSDataList[i].Cross2 != null &&
                    this.SSDataList[i].Cross2.ButtonList.Contains(b))
                {
                    return true;
                }
            }
            return false;
        }


		/// <summary>
		/// このマスと同じグループ(同じブロック、同じ列、同じ行、同じクロス)にある
		/// マス全てを返します。
		/// </summary>
		public List<ButtonEx> GetSameGroupButtonList()
		{
			// Collects the members of every group in every surface, removes this cell, and removes
			// duplicates through the HashSet. The order of the returned list should not be relied
			// on.
			HashSet<ButtonEx> SameList = new HashSet<ButtonEx>();
			List<ButtonEx> UncertainList = new List<ButtonEx>();

			for(int i = 0;i < this.SSDataList.Count;++i){
				
				UncertainList.AddRange(this.SSDataList[i].Col.ButtonList);
				UncertainList.AddRange(this.SSDataList[i].Row.ButtonList);
				UncertainList.AddRange(this.SSDataList[i].Block.ButtonList);
				
				if(this.SSDataList[i].Cross1 != null){
					UncertainList.AddRange(this.SSDataList[i].Cross1.ButtonList);
				}
				if(this.SSDataList[i].Cross2 != null){
					UncertainList.AddRange(this.SSDataList[i].Cross2.ButtonList);
				}
			}

			for(int i = 0;i < UncertainList.Count;++i){
				if(!UncertainList[i].Equals(this)){
					SameList.Add(UncertainList[i]);
				}
			}

			return SameList.ToList();
		}

        public bool IsInTheSameBlock(ButtonEx b)
        {
            for (int i = 0; i < this.SSDataList.Count; ++i)
            {
                if (this.SSDataList[i].Block.ButtonList.Contains(b))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lists the candidates in ascending order; for example, candidates 2 and 7 give [2, 7].
        /// </summary>
        public List<int> GetPossibleNumberList()
        {
            var l = new List<int>();

            for (int i = 1; i <= this.nSize; ++i)
            {
                if (this.IsExist(i))
                {
                    l.Add(i);
                }
            }

            return l;
        }

        /// <summary>
        /// One block per surface record, in the order the records were added.
        /// </summary>
        public List<BlockGroup> GetBlockGroupList()
        {
            List<BlockGroup> l = new List<BlockGroup>(this.SSDataList.Count);
            for (int i = 0; i < this.SSDataList.Count; ++i)
            {
                l.Add(this.SSDataList[i].Block);
            }
            return l;
        }

        public bool bExistInTheSameBlock(ButtonEx b)
        {
            return ListExtension.IsListSame(this.GetBlockGroupList(), b.GetBlockGroupList());
        }

        /// <summary>
        /// Naked single: an empty cell with one candidate gets that number as its answer. With
        /// bNavigation set, it builds an edit order for the answer, adds the reasons stored on the
        /// other possibilities, and marks BS.bInputOccurred. bOutput also adds the explanation text
        /// and colours.
        /// </summary>
        public InputResult Basic(bool bNavigation, bool bOutput, bool bAlert)
        {
            if (this.nAnswer != 0)
            {
                return InputResult.NotChanged;
            }

            if (this.nPossibilityCount == 1)
            {
                // Index 0 is taken because the count check just above passed.
                var ansnum = this.GetPossibleNumberList()[0];
                var PO = (PossibilityObject)this.arrPossibility[ansnum - 1];

                if (bNavigation)
                {
                    var NDS = new NavigationDataSet(BS);
                    NDS.AddEO(new SetAnswerEditOrder(PO));
                    foreach (var PBdata in this.arrPossibility)
                    {
                        if (!((PossibilityObject)PBdata).Equals(PO))
                        {
                            NDS.AddYieldNDS(PBdata.ReasonNDSList);
                        }
                    }

                    BS.bInputOccurred = true;

                    if (bOutput)
                    {
                        var nd = new NavigationData();
                        nd.sTitle = "基本解法(Naked Type)";
                        nd.sContent =
                            "マス" + this.ToString() + "には、可能性が1つしか存在しません。\n"
                            + "従って、このマスの解は" + ansnum + "に確定します。";
                        nd.AddButtonColor(this, ColorSelector.MainColor_Green);
                        nd.AddPossibilityColor(this.GetPossibilityObject(ansnum),
                            ColorSelector.AnswerPossibilityColor);
                        NDS.AddND(nd);
                    }
                }

                // Alerts are off in this call so that only the solver-specific message below is
                // shown.
                if (this.SetAnswer(ansnum, false) == InputResult.Error)
                {
                    if (bAlert)
                    {
                        BS.DW.ShowAlert("基本解法(Naked Type)の盤面処理中にエラーが発生しました。", "解析エラー");
                    }
                    return InputResult.Error;
                }
                return InputResult.Success;
            }
            return InputResult.NotChanged;
        }

        public int GetNumberOfSS()
        {
            return this.SSDataList.Count;
        }

        /// <summary>
        /// Orders cells by column first and then by row, so (0,5) comes before (1,0). CompareTo
        /// uses the same order and returns 0 for the same position.
        /// </summary>
        public static bool operator <(ButtonEx BXA, ButtonEx BXB)
        {
            if (BXA.pAbsoluteLocation.X != BXB.pAbsoluteLocation.X)
            {
                return BXA.pAbsoluteLocation.X < BXB.pAbsoluteLocation.X;
            }
            return BXA.pAbsoluteLocation.Y < BXB.pAbsoluteLocation.Y;
        }
        public static bool operator >(ButtonEx BXA, ButtonEx BXB)
        {
            if (BXA.pAbsoluteLocation.X != BXB.pAbsoluteLocation.X)
            {
                return BXA.pAbsoluteLocation.X > BXB.pAbsoluteLocation.X;
            }
            return BXA.pAbsoluteLocation.Y > BXB.pAbsoluteLocation.Y;
        }
        /// <summary>
        /// The cast throws if obj is not a ButtonEx.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (this.pAbsoluteLocation.X != ((ButtonEx)obj).pAbsoluteLocation.X)
            {
                return this.pAbsoluteLocation.X < ((ButtonEx)obj).pAbsoluteLocation.X ? -1 : 1;
            }
            if (this.pAbsoluteLocation.Y != ((ButtonEx)obj).pAbsoluteLocation.Y)
            {
                return this.pAbsoluteLocation.Y < ((ButtonEx)obj).pAbsoluteLocation.Y ? -1 : 1;
            }
            return 0;
        }

        /// <summary>
        /// Joins the groups of every surface record; a group that appears in several records is
        /// listed more than once.
        /// </summary>
        public List<Group> GetAllGoupList()
        {
            var l = new List<Group>();
            foreach (var SSData in this.SSDataList)
            {
                l.AddRange(SSData.GetGroupList);
            }
            return l;
        }

        /// <summary>
        /// Finds the groups shared by both cells. With SS null, the first shared group is returned.
        /// Otherwise the first shared group in SS.GroupList is returned, and null if there is none.
        /// Intersect is lazy, so Count and ElementAt each enumerate it again.
        /// </summary>
        public Group GetButtonGroup(ButtonEx b, SmallSurface SS)
        {
            var l = this.GetAllGoupList();
            var l1 = b.GetAllGoupList();
            var commongroup = l.Intersect(l1);
            if (commongroup.Count() == 0)
            {
                return null;
            }

            if (SS == null)
            {
                return commongroup.ElementAt(0);
            }
            foreach (var group in commongroup)
            {
                if (SS.GroupList.Contains(group))
                {
                    return group;
                }
            }
            return null;
        }
    }
}
