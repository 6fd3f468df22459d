/*
 * Models one grid entry that owns a fixed array of PossibilityBase candidates and registers itself
 * with each of them when it is built. Removing candidates goes through Disable, which checks its
 * inputs first, or through SetAnswer, which keeps one candidate, disables the rest and reports the
 * fixed value to every GroupElement added with AddGroup. The settled value lives in AnswerPB, and
 * a stack lets callers save and restore it around trial steps. For chain searches, BeginALSALC
 * empties DGPList, AddDGP fills it, and CreateWeakLink then links the entries that don't overlap.
 */
using NumberPlaceMakerForm.Surface.ALSSystem;
using NumberPlaceMakerForm.Surface.Navigation;
using NumberPlaceMakerForm.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace NumberPlaceMakerForm.Surface
{
    public class ButtonElement
    {
        /// <summary>
        /// Used to show alerts through BS.DW and passed to each GroupPossibility that GetDGP
        /// creates.
        /// </summary>
        public BigSurface BS;
        /// <summary>
        /// Null until SetAnswer succeeds; ClearDataExceptBackUp and BackUpPop can set it back, and
        /// BackUpPop may restore null.
        /// </summary>
        public PossibilityBase AnswerPB
        {
            get;
            protected set;
        }

        /// <summary>
        /// Set only by the constructors; every membership test and candidate count in this class
        /// reads this array.
        /// </summary>
        public PossibilityBase[] arrPossibility
        {
            get;
            private set;
        }

        public ButtonAttribute Attr
        {
            get;
            private set;
        }

        /// <summary>
        /// A HashSet, so adding the same group twice has no effect; SetAnswer notifies each group
        /// once.
        /// </summary>
        public HashSet<GroupElement> AllGroupList;
        public void AddGroup(GroupElement GE)
        {
            AllGroupList.Add(GE);
        }

        /// <summary>
        /// Only the first constructor sets this; with the second constructor it stays null and
        /// CreateALS always returns null.
        /// </summary>
        Group ALSGroup;

        /// <summary>
        /// Registers this element with every candidate under the SS and attr pair, the same kind of
        /// pair that GetPossibleButtonList later hands to GetButton.
        /// </summary>
        public ButtonElement(BigSurface BS, SmallSurface SS, PossibilityBase[] arrPossibility, Group g, ButtonAttribute attr)
        {
            this.BS = BS;
            this.arrPossibility = arrPossibility;
            AnswerPB = null;

            // Must exist before any BackUp method is called, because those methods use it
            // directly.
            AnswerPBBackUp = new Stack<PossibilityBase>();

            AllGroupList = new HashSet<GroupElement>();

            foreach (PossibilityBase PB in arrPossibility)
            {
                PB.AddButton(this, SS, attr);
            }

            this.Attr = attr;
            ALSGroup = g;
            DGPList = new HashSet<GroupPossibility>();
        }

        /// <summary>
        /// Same setup as the other constructor but with no ALS group, so this element never
        /// produces an ALSClass.
        /// </summary>
        public ButtonElement(BigSurface BS, SmallSurface SS, PossibilityBase[] arrPossibility, ButtonAttribute attr)
        {
            this.BS = BS;
            this.arrPossibility = arrPossibility;
            AnswerPB = null;

            AnswerPBBackUp = new Stack<PossibilityBase>();

            AllGroupList = new HashSet<GroupElement>();

            foreach (PossibilityBase PB in arrPossibility)
            {
                PB.AddButton(this, SS, attr);
            }

            this.Attr = attr;

            DGPList = new HashSet<GroupPossibility>();
        }

        /// <summary>
        /// Returns an ALSClass only when exactly two candidates are still possible and at least one
        /// of them has two or more possible objects. Example: with A holding possible objects p1
        /// and p2, B holding q1, and C disabled, the result is built from [p1,p2] and [q1]. If A
        /// and B had one object each, or three candidates were still possible, the method returns
        /// null.
        /// </summary>
        public ALSClass CreateALS(bool bNavigation)
        {
            if (ALSGroup == null)
            {
                return null;
            }

            List<PossibilityBase> tempList = new List<PossibilityBase>();
            foreach (PossibilityBase PB in arrPossibility)
            {
                if (PB.bPossible)
                {
                    tempList.Add(PB);
                }
            }

            if (tempList.Count == 2)
            {
                List<PossibilityObject>[] possList = new List<PossibilityObject>[2];
                for (int i = 0; i < 2; i++)
                {
                    possList[i] = new List<PossibilityObject>();
                    foreach (PossibilityObject PO in tempList[i].ReadOnlyPossibilityList)
                    {
                        if (PO.bPossible)
                        {
                            possList[i].Add(PO);
                        }
                    }
                }

                if (possList[0].Count >= 2 || possList[1].Count >= 2)
                {
                    List<NavigationDataSet> ndList = new List<NavigationDataSet>();
                    // Gathers the reason sets of the candidates already ruled out so the ALS can
                    // explain itself; without navigation the list passed on is empty.
                    if (bNavigation)
                    {
                        foreach (PossibilityBase PB in arrPossibility)
                        {
                            if (!tempList.Contains(PB))//どちらにも属さない
                            {
                                ndList.AddRange(PB.ReasonNDSList);
                            }
                        }
                    }
                    return new ALSClass(ALSGroup, possList[0], possList[1], ndList);
                }

            }
            return null;
        }

        /// <summary>
        /// Recounted on every read by scanning the whole array, so the value is always current
        /// after Disable or SetAnswer.
        /// </summary>
        public int nPossibilityCount
        {
            get
            {
                int ans = 0;
                foreach (PossibilityBase PB in arrPossibility)
                {
                    if (PB.bPossible)
                    {
                        ans++;
                    }
                }
                return ans;
            }
        }

        /// <summary>
        /// Asking with this element's own attribute throws. Otherwise the result holds one button
        /// per still-possible candidate, fetched from that candidate under SS and attr.
        /// </summary>
        public List<ButtonElement> GetPossibleButtonList(SmallSurface SS, ButtonAttribute attr)
        {
            if (Attr == attr)
            {
                throw new InvalidOperationException();
            }

            List<ButtonElement> ans = new List<ButtonElement>();
            foreach (PossibilityBase PB in arrPossibility)
            {
                if (PB.bPossible)
                {
                    ans.Add(PB.GetButton(SS, attr));
                }
            }
            return ans;
        }

        public bool ContainPossibilityObject(PossibilityBase PB)
        {
            foreach (PossibilityBase PB2 in arrPossibility)
            {
                if (PB2.Equals(PB))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True as soon as any given candidate belongs to this element; an empty sequence gives
        /// false.
        /// </summary>
        public bool ContainPossibilityObject(IEnumerable<PossibilityBase> PBList)
        {
            foreach (PossibilityBase PB2 in PBList)
            {
                if (ContainPossibilityObject(PB2))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Holds saved AnswerPB values, null included. BackUpPop restores the top value and
        /// BackUpDelete drops it without restoring; on an empty stack both throw
        /// InvalidOperationException, so each must follow a matching BackUpPush.
        /// </summary>
        Stack<PossibilityBase> AnswerPBBackUp;

        public virtual void BackUpPush()
        {
            AnswerPBBackUp.Push(AnswerPB);
        }

        public virtual void BackUpPop()
        {
            AnswerPB = AnswerPBBackUp.Pop();
        }

        public virtual void BackUpDelete()
        {
            AnswerPBBackUp.Pop();
        }

        public virtual void BackUpClear()
        {
            AnswerPBBackUp.Clear();
        }

        /// <summary>
        /// Resets the answer and discards every saved state. ClearDataExceptBackUp keeps the stack
        /// so a later BackUpPop can still restore.
        /// </summary>
        public virtual void ClearData()
        {
            this.ClearDataExceptBackUp();
            this.BackUpClear();
        }

        public virtual void ClearDataExceptBackUp()
        {
            AnswerPB = null;
        }

        /// <summary>
        /// The checks run in order: a foreign candidate, then the current answer, then the last
        /// possible candidate all give Error, and an already-disabled candidate gives NotChanged.
        /// Example: with one possible candidate left, disabling that candidate gives Error, while
        /// disabling one that is already off gives NotChanged, because the third check requires
        /// PB.bPossible.
        /// </summary>
        public InputResult Disable(PossibilityBase PB, bool bAlert)
        {
            if (!(arrPossibility.Contains(PB)))
            {
                if (bAlert)
                {
                    BS.DW.ShowAlert("マスと無関係な可能性を削除しようとしました。", "エラー");
                }

                return InputResult.Error;
            }
            else if (AnswerPB != null && AnswerPB.Equals(PB))
            {
                if (bAlert)
                {
                    BS.DW.ShowAlert("現在の出題/解答状況と矛盾する処理が行われました", "エラー");
                }

                return InputResult.Error;
            }
            else if (nPossibilityCount == 1 && PB.bPossible)
            {
                if (bAlert)
                {
                    BS.DW.ShowAlert("この処理の結果、マスに入る数字の可能性がなくなります", "エラー(マスレベル)");
                }

                return InputResult.Error;
            }
            else if (!(PB.bPossible))
            {
                return InputResult.NotChanged;
            }

            PB.Disable();

            // Compares the exact runtime type, so only an object whose type is ButtonEx itself
            // gets the redraw flag.
            if (this.GetType() == typeof(ButtonEx))
            {
                (this as ButtonEx).bNeedToReviseDisplay = true;
            }

            return InputResult.Success;
        }

        /// <summary>
        /// For every unordered pair of DGPList entries whose object lists share nothing, records a
        /// weak link in both directions with this element as its carrier. With three entries the
        /// pairs tried are (0,1), (0,2) and (1,2). ElementAt enumerates the set again each time,
        /// which stays consistent only because DGPList is not changed inside the loops.
        /// </summary>
        public void CreateWeakLink()
        {
            //DGPList内での内容で結ばれないものを結ぶ
            for (int i = 0; i < DGPList.Count - 1; i++)
            {
                for (int j = i + 1; j < DGPList.Count; j++)
                {
                    if (!(DGPList.ElementAt(i).PossibilityObjectList.IsListOverlap(DGPList.ElementAt(j).PossibilityObjectList)))
                    {
                        DGPList.ElementAt(i).SetWeakLinkProposition(DGPList.ElementAt(j), this);
                        DGPList.ElementAt(j).SetWeakLinkProposition(DGPList.ElementAt(i), this);
                    }
                }
            }
        }

        /// <summary>
        /// Clears DGPList before a new pass, so AddDGP and CreateWeakLink see only that pass's
        /// entries.
        /// </summary>
        public virtual void BeginALSALC()
        {
            DGPList.Clear();
        }

        protected HashSet<GroupPossibility> DGPList;
        public void AddDGP(GroupPossibility DGP)
        {
            DGPList.Add(DGP);
        }
        /// <summary>
        /// Returns the registered entry whose object list IsListSame treats as equal. Otherwise it
        /// returns a new GroupPossibility that is not added to DGPList; the caller must call AddDGP
        /// for it to take part in CreateWeakLink.
        /// </summary>
        public GroupPossibility GetDGP(IEnumerable<PossibilityObject> POList)
        {
            foreach (GroupPossibility DGP in DGPList)
            {
                if (POList.IsListSame(DGP.PossibilityObjectList))
                {
                    return DGP;
                }
            }
            return new GroupPossibility(POList, this.BS);
        }

        /// <summary>
        /// Collects the still-possible objects of all given candidates into one list and looks that
        /// combined list up.
        /// </summary>
        public GroupPossibility GetDGP(IEnumerable<PossibilityBase> PBList)
        {
            List<PossibilityObject> POList = new List<PossibilityObject>();
            foreach (PossibilityBase PB in PBList)
            {
                foreach (PossibilityObject PO in PB.ReadOnlyPossibilityList)
                {
                    if (PO.bPossible)
                    {
                        POList.Add(PO);
                    }
                }
            }
            return this.GetDGP(POList);
        }

        /// <summary>
        /// A second call returns NotChanged even for the same candidate, and a foreign candidate
        /// gives Error. Every other candidate is disabled directly, without this class's Disable
        /// checks. The method stops at the first Error; candidates disabled before that point stay
        /// disabled, and AnswerPB is left unset. AnswerPB is assigned before the groups are
        /// notified, and the first group that reports Error ends the method.
        /// </summary>
        public InputResult SetAnswer(PossibilityBase PB)
        {
            if (AnswerPB != null)
            {
                return InputResult.NotChanged;
            }

            if (!arrPossibility.Contains(PB))
            {
                return InputResult.Error;
            }

            foreach (PossibilityBase PB2 in arrPossibility)
            {
                if (!(PB.Equals(PB2)))
                {
                    if (PB2.Disable() == InputResult.Error)
                    {
                        return InputResult.Error;
                    }
                }
            }

            AnswerPB = PB;

            foreach (GroupElement GE in AllGroupList)
            {
                if (GE.AddSettledButton(PB, this) == InputResult.Error)
                {
                    return InputResult.Error;
                }
            }
            return InputResult.Success;
        }
    }
}
