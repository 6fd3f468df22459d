/*
 * Lists the states a form can be in, from creating to play mode.
 */
namespace NumberPlaceMakerForm
{
    public enum FormState
    {
        Default,
        Creating,
        Examining,
        Input,
        Processing,
        Navigation,
        PlayMode,
    }
}
