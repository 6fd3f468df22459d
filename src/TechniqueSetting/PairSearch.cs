/*
 * Registers this technique with TechBase under number 60 and runs it through
 * BigSurface.PairSearch, passing bAlert second and bOutput third.
 */
using NumberPlaceMakerForm.Surface;

namespace NumberPlaceMakerForm.TechniqueSetting
{
    public class PairSearch : TechBase
    {
        public PairSearch()
            : base("Remote Paris", 60)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.PairSearch(bNavigation, bAlert, bOutput);
        }
    }
}
