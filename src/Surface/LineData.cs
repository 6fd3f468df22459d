/*
 * Line weights; NoLine is 0, the value of an uninitialized field.
 */
namespace NumberPlaceMakerForm.Surface
{
    public enum LineData { NoLine = 0, Thin = 1, Thick = 2 }
}
