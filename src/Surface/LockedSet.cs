/*
 * Holds one group's locked set as a pair of cell-button and number-button lists and searches it
 * for almost-locked sets of cells (ALS) and of numbers (ALC). The constructor copies both lists
 * into local lists, and the removal overrides update those lists alongside the base state, so the
 * searches see the current members. GetALSList and GetALCList search the same way from opposite
 * sides: they take each combination that TypeMatch yields, merge the candidates of its members,
 * and keep it when the merged set has exactly nElement + 1 entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NumberPlaceMakerForm.Surface.ALSSystem;
using NumberPlaceMakerForm.Tools;
using NumberPlaceMakerForm.Surface.Navigation;


namespace NumberPlaceMakerForm.Surface
{
    public class LockedSet : LockedSetBase<ButtonEx, NumberButton>
    {

        public List<ButtonEx> ButtonList { get; private set; }
        public List<NumberButton> NumberButtonList { get; private set; }
        /// <summary>
        /// One value n for each number button passed to the constructor, in the same order.
        /// </summary>
        private List<int> PossibleNumberList;


        /// <summary>
        /// The group supplies the BigSurface and SmallSurface for the base. Both lists are copied,
        /// so later removals here don't change the caller's lists.
        /// </summary>
        public LockedSet(Group g, List<ButtonEx> ButtonList, List<NumberButton> NumberButtonList)
            : base(g.BS, g.SS, ButtonList, NumberButtonList, g)
        {
            this.ButtonList = new List<ButtonEx>();
            this.ButtonList.AddRange(ButtonList);
            this.NumberButtonList = new List<NumberButton>();
            this.NumberButtonList.AddRange(NumberButtonList);
            this.PossibleNumberList = new List<int>();
            foreach (NumberButton NB in this.NumberButtonList)
            {
                this.PossibleNumberList.Add(NB.n);
            }
        }
        public override LockedSetBase<ButtonEx, NumberButton> Copy()
        {
            // Rebuilds from the base's lists and group, not from the local lists.
            return new LockedSet(this.g as Group, this.ButtonListA, this.ButtonListB);
        }
        public override InputResult RemoveButtonPair(ButtonEx ButtonA, NumberButton ButtonB)
        {
            // Both members must still be present. Otherwise Error is returned and neither list nor
            // the base is changed.
            if (!this.ButtonList.Contains(ButtonA) || !this.NumberButtonList.Contains(ButtonB))
            {
                return InputResult.Error;
            }
            this.ButtonList.Remove(ButtonA);
            this.NumberButtonList.Remove(ButtonB);
            return base.RemoveButtonPair(ButtonA, ButtonB);
        }
        public override void SeperateLockedSet(IEnumerable<ButtonEx> ButtonListA, IEnumerable<NumberButton> ButtonListB)
        {
            // The base is updated first, then the same members are dropped from the local lists.
            // List.Remove simply returns false for a member that is already absent.
            base.SeperateLockedSet(ButtonListA, ButtonListB);
            foreach (ButtonEx BE in ButtonListA)
            {
                this.ButtonList.Remove(BE);
            }
            foreach (NumberButton NB in ButtonListB)
            {
                this.NumberButtonList.Remove(NB);
            }
        }
        /// <summary>
        /// Returns an empty list rather than null when there are too few cells. Each result pairs a
        /// cell combination with its merged candidate numbers.
        /// </summary>
        public List<ALSClass> GetALSList(int nElement, bool bNavigation)
        {
            if (this.ButtonList.Count < nElement + 1)
            {
                return new List<ALSClass>();
            }
            List<ALSClass> result = new List<ALSClass>();
            foreach (ButtonEx[] temp_ButtonList in this.ButtonList.TypeMatch(nElement))
            {
                List<ButtonEx> temp_temp_ButtonList = temp_ButtonList.ToList();
                HashSet<int> hs_possibleNumberList = new HashSet<int>();
                foreach (ButtonEx BU in temp_temp_ButtonList)
                {
                    foreach (int i in BU.GetPossibleNumberList())
                    {
                        hs_possibleNumberList.Add(i);
                    }
                }
                // Keeps the combination only when its cells share exactly nElement + 1 numbers.
                // For example, with nElement 2, cells holding {1,2}, {2,5} and {1,5} merge to
                // {1,2,5}, which has three entries and is kept.
                if (hs_possibleNumberList.Count == nElement + 1)
                {
                    List<NavigationDataSet> NDSList = new List<NavigationDataSet>();
                    // For navigation, the reasons collected are why each cell lost every digit 1
                    // to 9 outside the merged set.
                    if (bNavigation)
                    {
                        foreach (ButtonEx BU in temp_temp_ButtonList)
                        {
                            for (int i = 1; i <= 9; i++)
                            {
                                if (!hs_possibleNumberList.Contains(i))
                                {
                                    NDSList.AddRange(BU.GetPossibilityObject(i).ReasonNDSList);
                                }
                            }
                        }
                    }
                    ALSClass newClass = new ALSClass(g as Group, temp_temp_ButtonList, hs_possibleNumberList, NDSList);
                    result.Add(newClass);
                }
            }
            return result;
        }
        /// <summary>
        /// Mirror of GetALSList with numbers and cells swapped. Each result pairs a number
        /// combination with the union of cells where any of those numbers is still possible.
        /// </summary>
        public List<ALCClass> GetALCList(int nElement, bool bNavigation)
        {
            if (this.ButtonList.Count < nElement + 1)
            {
                return new List<ALCClass>();
            }
            List<ALCClass> result = new List<ALCClass>();
            foreach (NumberButton[] temp_ButtonList in this.NumberButtonList.TypeMatch(nElement))
            {
                List<NumberButton> temp_temp_ButtonList = temp_ButtonList.ToList();
                HashSet<ButtonEx> hs_possibleButtonList = new HashSet<ButtonEx>();
                foreach (NumberButton NB in temp_temp_ButtonList)
                {
                    foreach (ButtonEx BU in NB.GetPossibleButtonList())
                    {
                        hs_possibleButtonList.Add(BU);
                    }
                }
                // Kept when those numbers fit into exactly nElement + 1 cells. For example, with
                // nElement 1, two numbers whose possible cells together are three cells give a
                // match.
                if (hs_possibleButtonList.Count == nElement + 1)
                {
                    List<NavigationDataSet> NDSList = new List<NavigationDataSet>();
                    if (bNavigation)
                    {
                        foreach (NumberButton NB in temp_temp_ButtonList)
                        {
                            // Only cells from the group's own list are checked. The reasons
                            // gathered are why each chosen number was ruled out of every group
                            // cell outside the union.
                            foreach (ButtonEx BU in this.g.ButtonListA)
                            {
                                if (!hs_possibleButtonList.Contains(BU))
                                {
                                    NDSList.AddRange(NB.GetPossibilityObject(BU).ReasonNDSList);
                                }
                            }
                        }
                    }
                    ALCClass newClass = new ALCClass(this.g as Group, temp_temp_ButtonList, hs_possibleButtonList, NDSList);
                    result.Add(newClass);
                }
            }

            return result;
        }
    }
}
