/*
 * Adds AddRange to HashSet; repeated items in the input are skipped, just as with repeated Add
 * calls.
 */
using System.Collections.Generic;

namespace NumberPlaceMakerForm.Tools
{
    public class HashSetEx<T> : HashSet<T>
    {
        public void AddRange(IEnumerable<T> AddList)
        {
            foreach (T aTemp in AddList)
            {
                this.Add(aTemp);
            }
        }
    }
}
