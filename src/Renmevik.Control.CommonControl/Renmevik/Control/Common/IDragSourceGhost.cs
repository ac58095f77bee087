using System.Windows;
using System.Windows.Controls;

namespace Renmevik.Control.Common
{
    /// <summary>
    /// Represents a drag-and-drop feedback provider
    /// </summary>
    public interface IDragSourceGhost
    {
        /// <summary>
        /// Gets/sets the UI element to display as visual feedback
        /// </summary>
        UIElement VisualFeedback
        {
            // The element the ghost renders; it may be null because GetVisualFeedback is optional.
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets for the window to display the dragging ghost
        /// This is setted by the DragSourceAdvisor
        /// </summary>
        UIElement HintUIElement
        {
            // Sets the element the ghost is positioned over while dragging.
            get;
            set;
        }

        /// <summary>
        /// Creates and displays drag-and-drop visual feedback
        /// </summary>
        UIElement GetGhost();
    }
}
