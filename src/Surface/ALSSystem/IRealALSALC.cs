/*
 * Declares a contract whose implementers expose their ButtonEx elements as a set, through a getter
 * only.
 */
using System.Collections.Generic;

namespace NumberPlaceMakerForm.Surface.ALSSystem
{
    interface IRealALSALC
    {
        HashSet<ButtonEx> ButtonList { get; }
    }
}
