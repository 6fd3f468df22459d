/*
 * Declares the two edit order kinds with fixed values: Input 0, DeletePossibility 1.
 */
using NumberPlaceMakerForm.Surface.Navigation;
using NumberPlaceMakerForm.SurfaceSetting;




namespace NumberPlaceMakerForm.Surface
{
    #region EditOrder
    public enum EditOrderType { Input = 0, DeletePossibility = 1 }
    #endregion
}
