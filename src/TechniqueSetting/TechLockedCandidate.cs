/*
 * Three locked-candidate variants that forward to BS.LockedCandidate with 1, 2 or 3 as the first
 * argument. Their numbers 0 to 2 place them ahead of the pair and fish techniques shown here, and
 * the one-line version starts in the execution list from the settings window's constructor.
 */
using NumberPlaceMakerForm.Surface;

namespace NumberPlaceMakerForm.TechniqueSetting
{
    //ロックド・キャンディデート
    //マスが１行列にしかない数字を数え、他のマスにはその数字が来ないように消す
    public class TechLockedCandidate1 : TechBase
    {
        /// <summary>
        /// Number 0 is the lowest after the basic technique's -1.
        /// </summary>
        public TechLockedCandidate1()
            : base("Locked Candidate(1行・列版)", 0) { }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.LockedCandidate(1, bNavigation, bOutput, bAlert);
        }
    }

    //ロックド・キャンディデート
    //マスが2行列にしかない数字を数え、他のマスにはその数字が来ないように消す
    public class TechLockedCandidate2 : TechBase
    {
        public TechLockedCandidate2()
            : base("Locked Candidate(2行・列版)", 1) { }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.LockedCandidate(2, bNavigation, bOutput, bAlert);
        }
    }

    //ロックド・キャンディデート
    //マスが3行列にしかない数字を数え、他のマスにはその数字が来ないように消す
    public class TechLockedCandidate3 : TechBase
    {
        public TechLockedCandidate3()
            : base("Locked Candidate(3行・列版)", 2) { }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.LockedCandidate(3, bNavigation, bOutput, bAlert);
        }
    }

}
