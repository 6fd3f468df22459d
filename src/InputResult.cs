/*
 * Outcome of an input: success, unchanged, or error.
 */
namespace NumberPlaceMakerForm
{
    public enum InputResult
    {
        Success,
        NotChanged,
        Error
    }
}
