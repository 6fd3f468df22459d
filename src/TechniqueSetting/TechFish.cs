/*
 * Four fish techniques that differ only in the first argument passed to BS.GridAnalysis, 2 for
 * X-Wing up to 5 for Squirmbag. Their numbers 20 to 23 keep them in that order when they are
 * returned to the unselected list.
 */
using NumberPlaceMakerForm.Surface;

namespace NumberPlaceMakerForm.TechniqueSetting
{
    //X-Wing
    public class XWing : TechBase
    {
        /// <summary>
        /// Each constructor passes the display name and the ordering number to TechBase; Execute
        /// forwards the navigation, output and alert flags unchanged.
        /// </summary>
        public XWing()
            : base("X-Wing", 20) { }
        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.GridAnalysis(2, bNavigation, bOutput, bAlert);
        }
    }
    //Sword Fish
    public class SwordFish : TechBase
    {
        public SwordFish()
            : base("Sword Fish", 21) { }
        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.GridAnalysis(3, bNavigation, bOutput, bAlert);
        }
    }

    //Jerry Fish
    public class JerryFish : TechBase
    {
        public JerryFish()
            : base("Jerry Fish", 22) { }
        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.GridAnalysis(4, bNavigation, bOutput, bAlert);
        }
    }

    //Squirmbag
    public class Squirmbag : TechBase
    {
        public Squirmbag()
            : base("Squirmbag", 23) { }
        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.GridAnalysis(5, bNavigation, bOutput, bAlert);
        }
    }
}
