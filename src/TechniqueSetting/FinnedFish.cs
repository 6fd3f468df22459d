/*
 * Registers the Finned Fish technique with TechBase under number 45 and runs it through
 * BigSurface.FinnedFish with all three flags unchanged.
 */
using NumberPlaceMakerForm.Surface;

namespace NumberPlaceMakerForm.TechniqueSetting
{
    public class FinnedFish : TechBase
    {
        public FinnedFish()
            : base("Finned Fish", 45)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.FinnedFish(bNavigation, bOutput, bAlert);
        }
    }
}
