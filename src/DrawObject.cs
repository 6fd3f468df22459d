/*
 * Names the drawing targets: default, navigation and play mode.
 */
namespace NumberPlaceMakerForm
{
    public enum DrawObject
    {
        Default,
        Navigation,
        PlayMode,
    }
}
