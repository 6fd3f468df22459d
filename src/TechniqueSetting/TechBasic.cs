/*
 * Runs the board's basic step, reading the prefer-Naked checkbox of the settings window at each
 * call rather than once at construction.
 */
using NumberPlaceMakerForm.Surface;

namespace NumberPlaceMakerForm.TechniqueSetting
{
    public class TechBasic : TechBase
    {
        private ExamineSttingWindow ESW;

        public TechBasic(ExamineSttingWindow ESW):base("基本解法(実行必須)",-1)
        {
            this.ESW = ESW;
        }
        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.Basic(bNavigation, this.ESW.BasicPriorNakedCheckBox.Checked, bOutput, bAlert);
        }
    }
}
