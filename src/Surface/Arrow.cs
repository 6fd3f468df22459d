/*
 * Enumerates the four arrow directions: Up, Down, Left and Right.
 */
namespace NumberPlaceMakerForm.Surface
{
    public enum ArrowDirections { Up, Down, Left, Right }
}
