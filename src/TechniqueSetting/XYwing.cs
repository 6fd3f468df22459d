/*
 * Four techniques share the single BigSurface.XYwing routine and differ only in the integer they
 * pass first, from 2 for XY-wing up to 5 for Sue De Coq, and in the name and number each registers
 * with TechBase. All three caller flags are forwarded unchanged.
 */
using NumberPlaceMakerForm.Surface;

namespace NumberPlaceMakerForm.TechniqueSetting
{
    public class XYwing : TechBase
    {
        public XYwing()
            : base("XY-wing", 50)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.XYwing(2, bNavigation, bOutput, bAlert);
        }
    }

    public class XYZwing : TechBase
    {
        public XYZwing()
            : base("XYZ-wing", 51)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.XYwing(3, bNavigation, bOutput, bAlert);
        }
    }

    public class WXYZwing : TechBase
    {
        public WXYZwing()
            : base("WXYZ-wing", 52)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.XYwing(4, bNavigation, bOutput, bAlert);
        }
    }

    /// <summary>
    /// Sue De Coq has no method of its own on BigSurface; it reuses the XYwing routine with 5 as
    /// the first argument.
    /// </summary>
    public class SueDeCoq : TechBase
    {
        public SueDeCoq()
            : base("Sue De Coq", 53)
        {
        }

        public override InputResult Execute(BigSurface BS, bool bNavigation, bool bOutput, bool bAlert)
        {
            return BS.XYwing(5, bNavigation, bOutput, bAlert);
        }
    }
}
