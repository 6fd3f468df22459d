/*
 * Chain techniques that all run through BigSurface.ALSALCMain and differ only in what they pass:
 * two integer sets, a grouping flag, and the LinkTechNames value that labels the result. The three
 * caller flags go through unchanged. Each grouped variant repeats the sets of its plain
 * counterpart, with the grouping flag set to true. New sets are built on every call, so any change
 * ALSALCMain makes to them cannot carry over into a later run.
 */
using NumberPlaceMakerForm.Surface;
using System.Collections.Generic;

namespace NumberPlaceMakerForm.TechniqueSetting
{
    public class Xchain : TechBase
    {
        public Xchain()
            : base("X-chain", 70)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            // The mirror of XY-chain: here the first set is empty and only the second holds 1.
            return BS.ALSALCMain(new HashSet<int>(), new HashSet<int> { 1 }, false, bNavigation, bOutput, bAlert, LinkTechNames.Xchain);
        }
    }

    public class GroupedXchain : TechBase
    {
        public GroupedXchain()
            : base("X-chain(グルーピングあり)", 71)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.ALSALCMain(new HashSet<int>(), new HashSet<int> { 1 }, true, bNavigation, bOutput, bAlert, LinkTechNames.Xchain);
        }
    }

    public class XYchain : TechBase
    {
        public XYchain()
            : base("XY-chain", 75)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            // Swaps the sets of X-chain: the first holds 1 and the second is empty.
            return BS.ALSALCMain(new HashSet<int> { 1 }, new HashSet<int>(), false, bNavigation, bOutput, bAlert, LinkTechNames.XYchain);
        }
    }

    public class NiceLoop : TechBase
    {
        public NiceLoop()
            : base("NiceLoop/AIC", 80)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            // Both sets hold 1, combining what X-chain and XY-chain each pass alone.
            return BS.ALSALCMain(new HashSet<int> { 1 }, new HashSet<int> { 1 }, false, bNavigation, bOutput, bAlert, LinkTechNames.AIC);
        }
    }

    public class GroupedNiceLoop : TechBase
    {
        public GroupedNiceLoop()
            : base("NiceLoop/AIC(グルーピングあり)", 81)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.ALSALCMain(new HashSet<int> { 1 }, new HashSet<int> { 1 }, true, bNavigation, bOutput, bAlert, LinkTechNames.AIC);
        }
    }

    public class ALSALCChain : TechBase
    {
        public ALSALCChain()
            : base("ALS/ALC-chain", 90)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            // The widest setting in this file: both sets hold every value from 1 to 5.
            return BS.ALSALCMain(new HashSet<int> { 1, 2, 3, 4, 5 }, new HashSet<int> { 1, 2, 3, 4, 5 }, false, bNavigation, bOutput, bAlert, LinkTechNames.ALSALCChain);
        }
    }

    public class GroupedALSALCChain : TechBase
    {
        public GroupedALSALCChain()
            : base("ALS/ALC-chain(グルーピングあり)", 91)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.ALSALCMain(new HashSet<int> { 1, 2, 3, 4, 5 }, new HashSet<int> { 1, 2, 3, 4, 5 }, true, bNavigation, bOutput, bAlert, LinkTechNames.ALSALCChain);
        }
    }

    public class ALSALCTest : TechBase
    {
        public ALSALCTest()
            : base("ALS/ALC(試験)", 200)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            // Passes the same sets and grouping flag as NiceLoop but labels its results with the
            // XY-chain name.
            return BS.ALSALCMain(new HashSet<int> { 1 }, new HashSet<int> { 1 }, false, bNavigation, bOutput, bAlert, LinkTechNames.XYchain);
        }
    }
}
