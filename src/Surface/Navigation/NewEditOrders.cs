/*
 * Three INewEditOrder types, each holding its target and applying one board change when Execute is
 * called. NavigationDataSet stores such orders and runs them in sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NumberPlaceMakerForm.Surface.Navigation
{
    #region SetAnswerEditOrder
    /// <summary>
    /// 選択肢を確定させる編集命令
    /// </summary>
    public class SetAnswerEditOrder : INewEditOrder
    {
        private PossibilityObject PO;

        public SetAnswerEditOrder(PossibilityObject PO)
        {
            this.PO = PO;
        }

        public InputResult Execute()
        {
            return PO.SetAnswer();
        }
    }
    #endregion

    #region DeletePossibilityEditOrder
    /// <summary>
    /// 選択肢を消去する編集命令
    /// </summary>
    public class DeletePossibilityEditOrder : INewEditOrder
    {
        private List<PossibilityBase> PBList;

        public DeletePossibilityEditOrder(PossibilityBase PB)
        {
            PBList = new List<PossibilityBase> { PB };
        }

        public DeletePossibilityEditOrder(IEnumerable<PossibilityBase> PBList)
        {
            // Copies the sequence, so later changes to the caller's collection do not alter this
            // order.
            this.PBList = new List<PossibilityBase>(PBList);
        }

        public InputResult Execute()
        {
            // Disables each entry in turn through the shared ExecuteInOrder; the first Error stops
            // the loop, so later entries stay enabled.
            return NavigationDataSet.ExecuteInOrder(PBList.Select(PB => (Func<InputResult>)PB.Disable));
        }
    }
    #endregion

    #region SeperateLockedSetOrder
    /// <summary>
    /// LockedSetを分割する編集命令
    /// </summary>
    public class SeperateLockedSetOrder<ButtonTypeA, ButtonTypeB> : INewEditOrder where ButtonTypeA : ButtonElement where ButtonTypeB : ButtonElement
    {
        private LockedSetBase<ButtonTypeA, ButtonTypeB> LS;
        private List<ButtonTypeA> l1;
        private List<ButtonTypeB> l2;

        public SeperateLockedSetOrder(LockedSetBase<ButtonTypeA, ButtonTypeB> LS, List<ButtonTypeA> l1, List<ButtonTypeB> l2)
        {
            this.LS = LS;
            // Both lists are kept by reference, so changes the caller makes to them before Execute
            // alter what gets separated.
            this.l1 = l1;
            this.l2 = l2;
        }

        public InputResult Execute()
        {
            LS.SeperateLockedSet(l1, l2);
            // Reports Success regardless of whether the separation changed anything.
            return InputResult.Success;
        }
    }
    #endregion
}
