/*
 * Registers the Turbot Fish technique with TechBase under number 32 and runs it by forwarding all
 * three flags to BigSurface.TurbotFish.
 */
using NumberPlaceMakerForm.Surface;

namespace NumberPlaceMakerForm.TechniqueSetting
{
    public class TurbotFish : TechBase
    {
        public TurbotFish()
            : base("Turbot Fish", 32)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.TurbotFish(bNavigation, bOutput, bAlert);
        }
    }
}
