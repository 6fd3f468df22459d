/*
 * Defines the button kinds and an interface through which a group accepts a settled button.
 */
using NumberPlaceMakerForm.Surface.ALSSystem;
using NumberPlaceMakerForm.SurfaceSetting;




namespace NumberPlaceMakerForm.Surface
{
    #region ButtonAttribute
    /// <summary>
    /// Each value is explicit and RealButton is 0, so a default-initialized field reads as
    /// RealButton and int casts map to fixed members.
    /// </summary>
    public enum ButtonAttribute
    {
        RealButton = 0,
        ColNumberButton = 1,
        RowNumberButton = 2,
        BlockNumberButton = 3,
        CrossNumberButtonA = 4,
        CrossNumberButtonB = 5,
        LockedCandidateButtonA = 6,
        LockedCandidateButtonB = 7,
        LockedCandidateButtonC = 8,
        LockedCandidateButtonD = 9
    }
    #endregion

    #region PossibilityBase
    public interface GroupElement
    {
        /// <summary>
        /// Implementers receive the possibility and the sender button, and report the outcome as an
        /// InputResult.
        /// </summary>
        InputResult AddSettledButton(PossibilityBase PB, ButtonElement SenderButton);
    }
    #endregion
}
