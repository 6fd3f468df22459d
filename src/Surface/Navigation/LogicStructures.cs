using NumberPlaceMakerForm.BasicMotion;
using NumberPlaceMakerForm.Core;
using NumberPlaceMakerForm.Language;
using NumberPlaceMakerForm.Log;
using NumberPlaceMakerForm.Surface.ALSSystem;
using NumberPlaceMakerForm.Technique.DirectTech;
using NumberPlaceMakerForm.TechniqueSetting;




namespace NumberPlaceMakerForm.Surface.Navigation
{
    public interface INewEditOrder
    {
        InputResult Execute();
    }

    #region NavigationLineType
    public enum NavigationLineType { StrongLink, WeakLink, ExplanationLink }
    #endregion
}
