/*
 * Registers the Skyscraper technique with TechBase under number 30 and runs it by forwarding all
 * three flags to BigSurface.Skyscraper.
 */
using NumberPlaceMakerForm.Surface;

namespace NumberPlaceMakerForm.TechniqueSetting
{
    public class Skyscraper : TechBase
    {
        public Skyscraper()
            : base("Skyscraper", 30)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.Skyscraper(bNavigation, bOutput, bAlert);
        }
    }
}
