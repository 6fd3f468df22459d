/*
 * Distinguishes the Hidden and Naked kinds.
 */
namespace NumberPlaceMakerForm.Surface
{
    public enum TurplesType { Hidden, Naked }
}
