/*
 * Base class for a possibility held by a number button, button or group, per its summary. It
 * stores a state, the buttons that carry the possibility across small surfaces, and navigation
 * reasons. Buttons sit in a flat array: slot 0 is for the real button, then one block of slots for
 * each small surface. Subclasses supply the state, the list of possibility objects, the reason
 * storage and the answer and disable actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NumberPlaceMakerForm.Surface.Navigation;
using System.Collections.ObjectModel;

namespace NumberPlaceMakerForm.Surface
{
    /// <summary>
    /// possibility for Number/Button
    /// the role : for Number Button, Button and Group
    /// </summary>
    public abstract class PossibilityBase
    {
        #region Possibility state

        public virtual bool bPossible
        {
            // Any state other than NotPossible counts as possible.
            get { return State != PossibilityObjectState.NotPossible; }
        }
        public abstract PossibilityObjectState State { get; protected set; }
        protected PossibilityObjectState _State = PossibilityObjectState.Possible;

        #endregion

        public BigSurface BS { get; private set; }
        protected ButtonElement[] arrButton { get; private set; }
        /// <summary>
        /// Possibilities one level up. Being a HashSet, adding the same parent twice keeps one
        /// entry.
        /// </summary>
        public HashSet<PossibilityBase> UpperPB;
        public void SetUpperPB(PossibilityBase PB)
        {
            UpperPB.Add(PB);
        }

        #region ButtonList management 
        private HashSet<ButtonElement> _AllButtonList;
        /// <summary>
        /// Built on the first read from the non-null slots and then cached, so buttons added
        /// afterwards are not in it.
        /// </summary>
        public HashSet<ButtonElement> AllButtonList
        {
            get
            {
                if (_AllButtonList == null)
                {
                    _AllButtonList = new HashSet<ButtonElement>();
                    foreach (var b in arrButton)
                    {
                        if (b != null)
                        {
                            _AllButtonList.Add(b);
                        }
                    }
                }
                return _AllButtonList;
            }
        }
        public PossibilityBase(BigSurface BS)
        {
            this.BS = BS;
            // With N names in ButtonAttribute, there is one slot for the real button plus N - 1
            // slots for each small surface.
            arrButton = new ButtonElement[(Enum.GetNames(typeof(ButtonAttribute)).Length - 1) * BS.nNumberOfSS + 1];
            for (int i = 0; i < arrButton.Length; i++)
            {
                arrButton[i] = null;
            }
            UpperPB = new HashSet<PossibilityBase>();
        }
        public virtual void AddButton(ButtonElement BE, SmallSurface SS, ButtonAttribute attr)
        {
            // The real button has a single shared slot. Filling any slot twice throws
            // InvalidOperationException.
            if (attr == ButtonAttribute.RealButton)
            {
                if (arrButton[0] != null)
                {
                    throw new InvalidOperationException();
                }
                arrButton[0] = BE;
            }
            else
            {
                // If attribute values run from 1 to N - 1, each small surface gets N - 1
                // consecutive slots. For example, with N = 3, surface number 2 and attribute value
                // 2, the index is 1 + 2*2 + 2 - 1 = 6.
                int nIndex = 1 + (Enum.GetNames(typeof(ButtonAttribute)).Length - 1) * SS.nSmallSurfaceNumber + (int)attr - 1;
                if (arrButton[nIndex] != null)
                {
                    throw new InvalidOperationException();
                }
                arrButton[nIndex] = BE;
            }
        }
        /// <summary>
        /// Uses the same indexing as AddButton. Throws instead of returning null when the slot is
        /// empty.
        /// </summary>
        public ButtonElement GetButton(SmallSurface SS, ButtonAttribute attr)
        {
            if (attr == ButtonAttribute.RealButton)
            {
                if (arrButton[0] == null)
                {
                    throw new InvalidOperationException();
                }
                return arrButton[0];
            }
            else
            {
                int nIndex = 1 + (Enum.GetNames(typeof(ButtonAttribute)).Length - 1) * SS.nSmallSurfaceNumber + (int)attr - 1;
                if (arrButton[nIndex] == null)
                {
                    throw new InvalidOperationException();
                }
                return arrButton[nIndex];
            }
        }
        #endregion
        #region Navigation NDS management
        public void AddNDS(List<NavigationDataSet> NDSList)
        {
            foreach (var NDS in NDSList)
            {
                AddNDS(NDS);
            }
        }
        public abstract List<NavigationDataSet> ReasonNDSList { get; }
        public abstract void AddNDS(NavigationDataSet NDS);
        #endregion
        #region ReadOnly
        public ReadOnlyCollection<PossibilityObject> ReadOnlyPossibilityList
        {
            get
            {
                // Built lazily by the subclass's CreatePossibilityList, which is expected to fill
                // _ReadOnlyPossibilityList. If it leaves the field null, this returns null and the
                // build runs again on the next read.
                if (_ReadOnlyPossibilityList == null)
                {
                    CreatePossibilityList();
                }
                return _ReadOnlyPossibilityList;
            }
        }
        protected ReadOnlyCollection<PossibilityObject> _ReadOnlyPossibilityList;
        protected abstract void CreatePossibilityList();
        
        /// <summary>
        /// Gives 0 when there are no possibility objects. Otherwise it takes the number of the
        /// first one.
        /// </summary>
        public virtual int nNumber
        {
            get
            {
                if (ReadOnlyPossibilityList.Count() == 0)
                {
                    return 0;
                }
                else
                {
                    return ReadOnlyPossibilityList[0].nNumber;
                }
            }
        }
        /// <summary>
        /// Gives null when there are no possibility objects. Otherwise it takes the button of the
        /// first one.
        /// </summary>
        public virtual ButtonEx Button
        {
            get
            {
                if (ReadOnlyPossibilityList.Count() == 0)
                {
                    return null;
                }
                else
                {
                    return ReadOnlyPossibilityList[0].Button;
                }
            }
        }
        #endregion
        public abstract InputResult Disable();
        public abstract void Clear();
        public abstract void ClearExceptBackUp();
        public abstract InputResult SetAnswer();
        protected HashSet<PossibilityObject> _LookAtPOList;
        public abstract HashSet<PossibilityObject> LookAtPOList { get; }
    }
}
