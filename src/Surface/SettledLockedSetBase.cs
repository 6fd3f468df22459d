/*
 * A locked set that starts with no buttons and grows one A/B pair at a time through
 * AddSettledButton. Copy rebuilds a new instance by replaying every pair in index order, so the
 * A[i]-to-B[i] pairing is kept. ContainButton looks for a button on whichever side its exact
 * runtime type matches.
 */
using NumberPlaceMakerForm.Surface.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NumberPlaceMakerForm.Surface
{
    public class SettledLockedSetBase<ButtonTypeA, ButtonTypeB> : LockedSetBase<ButtonTypeA, ButtonTypeB> where ButtonTypeA : ButtonElement where ButtonTypeB : ButtonElement
    {
        public SettledLockedSetBase(BigSurface BS, SmallSurface SS, GroupBase<ButtonTypeA, ButtonTypeB> g) : base(BS, SS, new List<ButtonTypeA>(), new List<ButtonTypeB>(), g)
        {

        }
        public override LockedSetBase<ButtonTypeA, ButtonTypeB> Copy()
        {
            var sls = new SettledLockedSetBase<ButtonTypeA, ButtonTypeB>(BS, SS, g);
            // Pairs are replayed by index so each A button stays paired with its B button;
            // ReasonNDSList is not carried over.
            for (int i = 0; i < this.nNumberOfButtons; i++)
            {
                sls.AddSettledButton(this.ButtonListA[i], this.ButtonListB[i]);
            }
            return sls;
        }

        /// <summary>
        /// Both lists grow together, keeping their lengths equal; nothing checks for duplicates.
        /// </summary>
        public void AddSettledButton(ButtonTypeA ButtonA, ButtonTypeB ButtonB)
        {
            ButtonListA.Add(ButtonA);
            ButtonListB.Add(ButtonB);
        }
        public bool ContainButton(ButtonElement BE)
        {
            // Exact type match, so a button of a derived type returns false; when both type
            // parameters are the same type, the A side is checked first and then the B side.
            if (BE.GetType() == typeof(ButtonTypeA) && ButtonListA.Contains(BE as ButtonTypeA))
            {
                return true;
            }
            if (BE.GetType() == typeof(ButtonTypeB) && ButtonListB.Contains(BE as ButtonTypeB))
            {
                return true;
            }
            return false;
        }
    }
}
