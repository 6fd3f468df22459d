/*
 * Defines the members a navigation element exposes: its current NavigationData, plus flags for
 * recalculation and detail display.
 */
using NumberPlaceMakerForm.Surface.Navigation;

namespace NumberPlaceMakerForm
{
    public interface INavigationElement
    {
        NavigationData CurrentND { get; set; }

        bool bRecalculate { get; set; }

        bool bShowDetailInNavigation { get; set; }
    }
}
