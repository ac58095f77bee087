using System.Windows;
using System.Windows.Controls;
using Renmevik.Control.Common;
using Renmevik.Windows.Controls;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Drop target of a whole filter list (keyword trees, collection list). The list itself takes
    /// no drop, so the drag events tunnel on to its entries; the entries' drop targets forward
    /// their drag events here, and a drag held near the top or bottom edge of the list scrolls it,
    /// so that entries out of view can be reached.
    /// </summary>
    public class FilterSetDropTarget : IDropTargetAdvisor
    {
        /// <summary>
        /// Height of the band along the top and bottom edges where a drag scrolls the list.
        /// </summary>
        private const double ScrollEdgeHeight = 20;

        #region IDropTargetAdvisor Members

        public bool IsValidDataObject(object sender, IDataObject obj)
        {
            return false;
        }

        public void OnDropCompleted(object sender, IDataObject obj, Point dropPoint)
        {
        }

        public void OnDragEnter(object sender, DragEventArgs e)
        {
        }

        public void OnDragOver(object sender, DragEventArgs e)
        {
        }

        public void OnDragLeave(object sender, DragEventArgs e)
        {
        }

        public Point GetOffsetPoint(IDataObject obj)
        {
            return new Point();
        }

        public UIElement GetHint(object sender, UIElement draggedElt, IDataObject obj)
        {
            return null;
        }

        #endregion

        #region Forwarded by the entries

        internal void OnDragEnterFromChild(object sender, DragEventArgs e)
        {
            ScrollNearEdge(sender, e);
        }

        internal void OnDragOverFromChild(object sender, DragEventArgs e)
        {
            ScrollNearEdge(sender, e);
        }

        internal void OnDragLeaveFromChild(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Scrolls the list holding the entry by one line when the pointer is within the edge band.
        /// </summary>
        private void ScrollNearEdge(object sender, DragEventArgs e)
        {
            ListBox listBox = DFVisualUtilities.FindParent<ListBox>(sender as DependencyObject);
            if (listBox != null)
            {
                ScrollViewer scrollViewer = DFVisualUtilities.FindChild<ScrollViewer>(listBox);
                if (scrollViewer != null)
                {
                    double y = e.GetPosition(scrollViewer).Y;
                    if (y < ScrollEdgeHeight)
                    {
                        scrollViewer.LineUp();
                    }
                    else if (y > scrollViewer.ActualHeight - ScrollEdgeHeight)
                    {
                        scrollViewer.LineDown();
                    }
                }
            }
        }

        #endregion
    }
}
