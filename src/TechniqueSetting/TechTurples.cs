/*
 * Three variants that forward to BS.Turples with 2, 3 or 4 as the first argument; they differ only
 * in that value, their display name and their ordering numbers 10 to 12.
 */
using NumberPlaceMakerForm.Surface;

namespace NumberPlaceMakerForm.TechniqueSetting
{
    //２組同盟
    //数字を２種類に限定する
    public class TechTurples2 : TechBase
    {
        public TechTurples2()
            : base("2国同盟", 10) { }

        /// <summary>
        /// All three start in the unselected list and are reinserted there between the
        /// locked-candidate and fish entries.
        /// </summary>
        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.Turples(2, bNavigation, bOutput, bAlert);
        }
    }

    //３組同盟
    //数字を３種類に限定する
    public class TechTurples3 : TechBase
    {
        public TechTurples3()
            : base("3国同盟", 11) { }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.Turples(3, bNavigation, bOutput, bAlert);
        }
    }

    //４組同盟
    //数字を４種類に限定する
    public class TechTurples4 : TechBase
    {
        public TechTurples4()
            : base("4国同盟", 12) { }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.Turples(4, bNavigation, bOutput, bAlert);
        }
    }
}
