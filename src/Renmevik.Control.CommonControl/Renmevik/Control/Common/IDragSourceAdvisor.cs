using System.Windows;
using System.Windows.Controls;

namespace Renmevik.Control.Common
{
    /// <summary>
    /// Implements drag source logic
    /// </summary>
    public interface IDragSourceAdvisor
    {
        /// <summary>
        /// Gets/sets FrameworkElement to which this advisor is attached
        /// </summary>
        UIElement SourceUI
        {
            // Set by whatever attaches the advisor to an element; implementations read it as the
            // drag source.
            get;
            set;
        }

        /// <summary>
        /// Gets drag/drop operations this drag sources supports
        /// </summary>
        DragDropEffects SupportedEffects
        {
            // Flags combination passed to the drag operation; FinishDrag receives the effect
            // actually performed.
            get;
        }

        /// <summary>
        /// Gets the data for this drag operation
        /// </summary>
        System.Windows.IDataObject GetDataObject(UIElement draggedElt, Point offsetPoint);

        /// <summary>
        /// Initiates a drag-and-drop operation
        /// </summary>
        /// <param name="draggedElt"></param>
        void StartDrag(UIElement draggedElt, DragDropEffects beginEffects);

        /// <summary>
        /// Finalizes the drag-and-drop operation
        /// </summary>
        /// <param name="draggedElt"></param>
        void FinishDrag(UIElement draggedElt, DragDropEffects finalEffects);

        /// <summary>
        /// Checks whether the given element is draggable
        /// </summary>
        bool IsDraggable(UIElement draggedElt, UIElement originalSource);

        /// <summary>
        /// Return an element that serves as visual feedback throughout the drag operation, like a semi-transparent rendering of the dragged element - optional
        /// </summary>
        UIElement GetVisualFeedback(UIElement draggedElt);
    }
}
