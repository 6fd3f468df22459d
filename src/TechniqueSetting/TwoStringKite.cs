/*
 * Registers the 2-String Kite technique under number 31 and runs it by forwarding all three flags
 * to BigSurface.TwoStringKite.
 */
using NumberPlaceMakerForm.Surface;

namespace NumberPlaceMakerForm.TechniqueSetting
{
    public class TwoStringKite : TechBase
    {
        public TwoStringKite()
            : base("2-String Kite", 31)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.TwoStringKite(bNavigation, bOutput, bAlert);
        }
    }
}
