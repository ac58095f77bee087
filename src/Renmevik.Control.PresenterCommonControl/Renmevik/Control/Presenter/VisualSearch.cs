using System.Windows;
using System.Windows.Media;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Where an element stands in the visual tree.
    /// </summary>
    public static class VisualSearch
    {
        /// <summary>
        /// Whether the element is shown in a window: its visual tree reaches a presentation
        /// source. Elements built but not (or no longer) placed in a window give false.
        /// </summary>
        public static bool IsInLiveTree(DependencyObject element)
        {
            Visual visual = element as Visual;
            return visual != null && PresentationSource.FromVisual(visual) != null;
        }
    }
}
