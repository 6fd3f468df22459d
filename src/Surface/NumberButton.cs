/*
 * Represents one digit n inside one group. Its possibility array holds, per cell of the group in
 * group order, that cell's possibility object for n, so it tracks where n can still go. Group
 * builds it and attaches itself with SetGroup, which must happen before nSize, alerts or
 * SetAnswerPost are used. Disable removes cells from the candidates but refuses the answer cell or
 * the last remaining one. SetAnswer marks one cell as holding n, SetAnswerPost disables the rest,
 * and Basic finds a digit with a single remaining cell and commits it through SetAnswer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace NumberPlaceMakerForm.Surface
{
    public class NumberButton : ButtonElement, IComparable
    {

        /// <summary>
        /// The digit this button stands for, 1..nSize; GetDGP uses it to pick each cell's
        /// possibility.
        /// </summary>
        public int n { get; private set; }

        /// <summary>
        /// The cell holding n according to AnswerPB, or null while no answer is set.
        /// </summary>
        public ButtonEx bxAnswer { get { if (AnswerPB != null) { return AnswerPB.Button; } else { return null; } } }

        /// <summary>
        /// Non-null only when the answer's state is Question, so answers in any other state give
        /// null here.
        /// </summary>
        public ButtonEx bxQuestion { get { if (AnswerPB != null && AnswerPB.State == PossibilityObjectState.Question) { return AnswerPB.Button; } else { return null; } } }

        public Group g { get; private set; }

        public void SetGroup(Group g) { this.g = g; }

        /// <summary>
        /// The label returned by ToString and compared by CompareTo. It stays "" until SetString is
        /// called, which ColGroup and RowGroup do.
        /// </summary>
        private String _RetStr;

        public NumberButton(BigSurface BS, SmallSurface SS, int n, PossibilityObject[] arrPossibility, ButtonAttribute attr)
            : base(BS, SS, arrPossibility, attr)
        {
            this.n = n;
            _RetStr = "";
            // A list holding only this button, with capacity 1.
            NumberButtonList = new List<NumberButton>(1);
            NumberButtonList.Add(this);
        }

        public int nSize { get { return g.nSize; } }

        public Surface.ALSSystem.GroupPossibility GetDGP(IEnumerable<ButtonEx> ButtonList)
        {
            // The HashSet drops repeats when the same cell appears twice, before the set goes to
            // the base GetDGP.
            HashSet<PossibilityObject> POList = new HashSet<PossibilityObject>();
            foreach (ButtonEx bx in ButtonList)
            {
                POList.Add(bx.GetPossibilityObject(n));
            }
            return base.GetDGP(POList);
        }

        public bool IsExist(ButtonEx b)
        {
            // Returns false both when b is not a cell of this group and when b's possibility of n
            // is no longer possible.
            PossibilityObject po = GetPossibilityObject(b);
            if (po != null) { if (po.bPossible) { return true; } else { return false; } }
            return false;
        }

        public PossibilityObject GetPossibilityObject(ButtonEx b)
        {
            foreach (PossibilityObject pos in arrPossibility)
            {
                // Linear search by Equals over the group's cells; returns null when b is not in
                // this group.
                if (pos.Button.Equals(b)) { return pos; }
            }
            return null;
        }

        public int NumberOfPossibility
        {
            get
            {
                // This local n is a counter that shadows the digit property n. It counts entries
                // whose state is anything other than NotPossible.
                int n = 0;
                foreach (PossibilityBase pb in arrPossibility)
                {
                    if (((PossibilityObject)pb).State != PossibilityObjectState.NotPossible) { n++; }
                }
                return n;
            }
        }

        public List<PossibilityObject> GetPossiblePossibilityObjectList()
        {
            List<PossibilityObject> result = new List<PossibilityObject>();
            foreach (PossibilityObject pos in arrPossibility)
            {
                if (pos.bPossible) { result.Add(pos); }
            }
            return result;
        }

        public List<ButtonEx> GetPossibleButtonList()
        {
            List<ButtonEx> result = new List<ButtonEx>();
            foreach (PossibilityObject pos in arrPossibility)
            {
                if (pos.bPossible) { result.Add(pos.Button); }
            }
            return result;
        }

        /// <summary>
        /// Checks run in order: a candidate that is not possible gives Error, the current answer
        /// gives NotChanged without touching the possibility object, and otherwise
        /// PossibilityObject.SetAnswer's result is passed through.
        /// </summary>
        public InputResult SetAnswer(ButtonEx bxAnswerCandidate, bool bAlert)
        {
            if (!IsExist(bxAnswerCandidate)) { if (bAlert) { g.BS.DW.ShowAlert("解の設定処理過程でエラーが発生しました。\n設定できない値を入力しようとしています。", "入力エラー"); } return InputResult.Error; }

            if (bxAnswer == bxAnswerCandidate) { return InputResult.NotChanged; }

            InputResult ret = GetPossibilityObject(bxAnswerCandidate).SetAnswer();
            if (ret == InputResult.Error) { if (bAlert) { g.BS.DW.ShowAlert("解の設定処理過程でエラーが発生しました。", "入力エラー"); } return InputResult.Error; }

            return ret;

        }

        /// <summary>
        /// Disables n in every other cell of the group without alerts and stops at the first Error,
        /// keeping the disables already made. It returns Success even if every other cell was
        /// already impossible.
        /// </summary>
        public InputResult SetAnswerPost(ButtonEx b)
        {
            for (int i = 0; i < nSize; i++)
            {
                if (arrPossibility[i].Button.Equals(b)) { continue; }
                if (Disable(arrPossibility[i].Button, false) == InputResult.Error) { return InputResult.Error; }
            }
            return InputResult.Success;
        }

        /// <summary>
        /// Checks run in order: the answer cell gives Error, and the last remaining possible cell
        /// gives Error. A cell that is already impossible or not in the group gives NotChanged, and
        /// otherwise Success. For example, if b is n's only possible cell, the second check stops
        /// it.
        /// </summary>
        public InputResult Disable(ButtonEx b, bool bAlert)
        {
            if (bxAnswer == b) { if (bAlert) { g.BS.DW.ShowAlert("現在の出題/解答状況と矛盾する処理が行われました", "エラー"); } return InputResult.Error; }
            if (NumberOfPossibility == 1 && IsExist(b)) { if (bAlert) { g.BS.DW.ShowAlert("この処理の結果、グループに入る数字の可能性がなくなります", "エラー(グループレベル)"); } return InputResult.Error; }
            if (!IsExist(b)) { return InputResult.NotChanged; }

            GetPossibilityObject(b).Disable();
            return InputResult.Success;
        }

        /// <summary>
        /// Finds a digit that fits in exactly one cell of the group. It gives NotChanged when n is
        /// already answered or has zero or several possible cells.
        /// </summary>
        public InputResult Basic(bool bNavigation, bool bOutput, bool bAlert)
        {
            if (bxAnswer != null) { return InputResult.NotChanged; }

            List<PossibilityObject> POList = GetPossiblePossibilityObjectList();
            if (POList.Count != 1) { return InputResult.NotChanged; }

            PossibilityObject poAnswerCandidate = POList[0];
            ButtonEx bxResult = poAnswerCandidate.Button;

            if (bNavigation)
            {
                Navigation.NavigationDataSet NDS = new Navigation.NavigationDataSet(BS);
                NDS.AddEO(new Navigation.SetAnswerEditOrder(poAnswerCandidate));

                // The edit order comes with the reasons recorded on every other possibility, since
                // those eliminations are what leave a single cell.
                foreach (PossibilityBase PB in arrPossibility)
                {
                    if (!PB.Equals(poAnswerCandidate))
                    {
                        NDS.AddYieldNDS(PB.ReasonNDSList);
                    }
                }

                // This flag is set only on the navigation path, and before SetAnswer has run.
                BS.bInputOccurred = true;

                if (bOutput)
                {
                    Navigation.NavigationData nd = new Navigation.NavigationData();
                    nd.sTitle = "基本解法(Hidden Type)";
                    nd.sContent = "表示中のグループにおいて、" + n.ToString() + "が入り得るのは、マス" + bxResult.ToString() +
                        "のみです。\n従って、このマスの解は" + n.ToString() + "に確定します。";

                    nd.AddButtonColor(g, ColorSelector.SubColor_Green);
                    nd.ClearButtonColor(bxResult);
                    nd.AddButtonColor(bxResult, ColorSelector.MainColor_Green);

                    nd.AddPossibilityColor(GetPossibilityObject(bxResult), ColorSelector.AnswerPossibilityColor);

                    NDS.AddND(nd);
                }
            }

            // Runs without an alert, so a failure shows only the Hidden Type alert below.
            InputResult outRet = SetAnswer(bxResult, false);
            if (outRet == InputResult.Error)
            {
                if (bAlert) { g.BS.DW.ShowAlert("基本解法(Hidden Type)の盤面処理中にエラーが発生しました。", "解析エラー"); }
                return InputResult.Error;
            }
            else if (outRet == InputResult.Success)
            {
                return InputResult.Success;
            }
            return InputResult.NotChanged;
        }

        public List<NumberButton> NumberButtonList { get; private set; }


        /// <summary>
        /// Returns Success if any cell changed and NotChanged for an empty list. An Error stops at
        /// once, and the disables already made stay in place.
        /// </summary>
        public InputResult Disable(IEnumerable<ButtonEx> ButtonList, bool bAlert)
        {
            InputResult ret = InputResult.NotChanged;

            foreach (ButtonEx bx in ButtonList)
            {
                InputResult ret2 = Disable(bx, bAlert);
                if (ret2 == InputResult.Success) { ret = InputResult.Success; }
                else if (ret2 == InputResult.Error) { return InputResult.Error; }
            }
            return ret;
        }

        /// <summary>
        /// True if any given cell is still possible; false for an empty list.
        /// </summary>
        public bool IsExist(IEnumerable<ButtonEx> ButtonList)
        {
            foreach (ButtonEx b in ButtonList)
            {
                if (IsExist(b)) { return true; }
            }
            return false;

        }

        /// <summary>
        /// True only if every given cell is still possible; true for an empty list.
        /// </summary>
        public bool IsExistAll(IEnumerable<ButtonEx> ButtonList)
        {
            foreach (ButtonEx b in ButtonList)
            {
                if (!IsExist(b)) { return false; }
            }
            return true;
        }

        public override String ToString() { return _RetStr; }

        public void SetString(String str) { _RetStr = str; }

        public int CompareTo(object obj)
        {
            // Compares labels ordinally, so "c10" sorts before "c2". A null obj throws
            // NullReferenceException.
            return String.CompareOrdinal(ToString(), obj.ToString());
        }


    }
}
