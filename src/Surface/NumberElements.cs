
/*
 * Possibility states; NotPossible is 0, the value of an unset field.
 */
namespace NumberPlaceMakerForm.Surface
{
    #region PossibilityState
    public enum PossibilityObjectState { NotPossible = 0, Possible = 1, Answer = 2, Question = 3 }
    #endregion

}
