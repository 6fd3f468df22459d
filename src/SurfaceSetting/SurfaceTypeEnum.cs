/*
 * Surface layouts; NotDefined is 0, the value of an unset field.
 */
namespace NumberPlaceMakerForm.SurfaceSetting
{
    #region SurfaceType
    public enum SurfaceTypeEnum { NotDefined = 0, Default = 1, Zigzag = 2 }
    #endregion
}
