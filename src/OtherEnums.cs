/*
 * Navigation levels from Result to Beginner, and the output modes for question, answer and
 * possibilities.
 */
namespace NumberPlaceMakerForm
{
    public enum NavigationLevel
    {
        Result,
        Advanced,
        Intermediate,
        Basic,
        Beginner,
    }

    public enum OutputMode
    {
        QuestionAndAnswer,
        Possibility,
        QuestionOnly,
    }
}
