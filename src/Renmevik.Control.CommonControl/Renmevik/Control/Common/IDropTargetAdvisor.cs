using System.Windows;
using System.Windows.Controls;

namespace Renmevik.Control.Common
{
    /// <summary>
    /// Implements drop target advisor
    /// </summary>
    public interface IDropTargetAdvisor
    {
        /// <summary>
        /// Gets whether the given data object can be dropped on the drop target
        /// </summary>
        /// <param name="sender">The object performing the operation</param>
        /// <param name="obj">The data to be considered</param>
        /// <returns>Flag that indicates if the data object type is valid</returns>
        bool IsValidDataObject(object sender, System.Windows.IDataObject obj);

        /// <summary>
        /// Executes drop operation
        /// </summary>
        /// <param name="sender">The object performing the operation</param>
        /// <param name="obj">The data associated with the drop operation</param>
        /// <param name="dropPoint">The point at which the drop occurred</param>
        void OnDropCompleted(object sender, System.Windows.IDataObject obj, Point dropPoint);

        /// <summary>
        /// Occurs when an object is dragged into the drop target boundaries
        /// </summary>
        /// <param name="sender">The object performing the operation</param>
        /// <param name="e">The drag event arguments</param>
        void OnDragEnter(object sender, DragEventArgs e);

        /// <summary>
        /// Occurs when an object is dragged within the drop target boundaries
        /// </summary>
        /// <param name="sender">The object performing the operation</param>
        /// <param name="e">The drag event arguments</param>
        void OnDragOver(object sender, DragEventArgs e);

        /// <summary>
        /// Occurs when an object is dragged out of the drop target boundaries
        /// </summary>
        /// <param name="sender">The object performing the operation</param>
        /// <param name="e">The drag event arguments</param>
        void OnDragLeave(object sender, DragEventArgs e);

        /// <summary>
        /// Gets offset for drop point
        /// </summary>
        Point GetOffsetPoint(System.Windows.IDataObject obj);

        /// <summary>
        /// Gets the UIElement when the mouse is hovering over the drop area - optional
        /// </summary>
        UIElement GetHint(object sender, UIElement draggedElt, System.Windows.IDataObject obj);
    }
}
