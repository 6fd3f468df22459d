/*
 * Enumerates the four sides where an explanation can sit.
 */
namespace NumberPlaceMakerForm.Surface.Navigation
{
    #region ExplanationPosition
    public enum ExplanationPositionEnum
    {
        Right,
        Top,
        Bottom,
        Left
    }

    #endregion
}
