/*
 * Declares an execute-only command interface that returns an InputResult, and the three navigation
 * line kinds.
 */
using NumberPlaceMakerForm.Surface.ALSSystem;
using NumberPlaceMakerForm.TechniqueSetting;




namespace NumberPlaceMakerForm.Surface.Navigation
{
    public interface INewEditOrder
    {
        /// <summary>
        /// Takes no arguments, so implementers must hold every input themselves.
        /// </summary>
        InputResult Execute();
    }

    #region NavigationLineType
    public enum NavigationLineType { StrongLink, WeakLink, ExplanationLink }
    #endregion
}
