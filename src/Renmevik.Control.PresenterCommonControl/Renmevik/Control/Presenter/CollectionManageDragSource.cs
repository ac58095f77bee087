using Renmevik.Windows;
using Renmevik.Windows.Controls;
using Renmevik.Control.Common;
using System.Windows;
using System.Windows.Controls;
using Renmevik.Common;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Drag source logic for CollectionManageControl
    /// </summary>
    public class CollectionManageDragSource : IDragSourceAdvisor
    {
        #region IDragSourceAdvisor Members

        /// <summary>
        /// UIElement to apply Drag-n-Drop
        /// </summary>
        public UIElement SourceUI { get; set; }

        /// <summary>
        /// Return possible drop effects
        /// </summary>
        public DragDropEffects SupportedEffects
        {
            get { return DragDropEffects.All; }
        }

        /// <summary>
        /// Return the item being dragged
        /// </summary>
        /// <param name="draggedElt"></param>
        /// <param name="offsetPoint"></param>
        /// <returns></returns>
        public IDataObject GetDataObject(UIElement draggedElt, Point offsetPoint)
        {
            Guard.ArgumentNull("draggedElt", draggedElt); // Check the arguments for null.
            Guard.ArgumentNull("offsetPoint", offsetPoint); // Check the arguments for null.

            // If can be dragged deal with CLR objects
            DataObject data = null;
            // Only a CollectionManageControl yields data; any other element makes this method
            // return null, which callers treat as nothing to drag.
            CollectionManageControl elt = draggedElt as CollectionManageControl;
            if (elt != null)
            {
                // Check if we can drag the object
                ViewModel.Presenter.ICollectionManageViewModel collectionManageViewModel = elt.DataContext as ViewModel.Presenter.ICollectionManageViewModel;
                // Only IsDraggable is tested here, not IsChecked, so this can build data for an
                // element that IsDraggable below would refuse.
                if (collectionManageViewModel != null && collectionManageViewModel.IsDraggable)
                {
                    // Drag the object
                    data = new DataObject(collectionManageViewModel);
                }
            }


            return data; // Return the DataObject or NULL
        }

        /// <summary>
        /// Declared in IDragSourceAdvisor interface. 
        /// Called when drag is initiated.
        /// </summary>
        /// <param name="draggedElt">UIElement to be dragged</param>
        /// <param name="beginEffects">DragDropEffects</param>
        public void StartDrag(UIElement draggedElt, DragDropEffects beginEffects)
        {
        }

        /// <summary>
        /// Declared in IDragSourceAdvisor interface.
        /// Called when drag operation is finished.
        /// </summary>
        /// <param name="draggedElt">Element being dragged</param>
        /// <param name="finalEffects">Drag and Drop effect</param>
        public void FinishDrag(UIElement draggedElt, DragDropEffects finalEffects)
        {
        }
        /// <summary>
        /// Determines whether the element can be dragged
        /// </summary>
        public bool IsDraggable(UIElement draggedElt, UIElement originalSource)
        {
            Guard.ArgumentNull("draggedElt", draggedElt); // Check the arguments for null.
            Guard.ArgumentNull("originalSource", originalSource); // Check the arguments for null.

            // Both a DataContext of the interface type and IsDraggable are needed; any other
            // element or context returns false.
            CollectionManageControl elt = draggedElt as CollectionManageControl;
            if (elt != null)
            {
                // Check if we can drag the element
                ViewModel.Presenter.ICollectionManageViewModel collectionManageViewModel = elt.DataContext as ViewModel.Presenter.ICollectionManageViewModel;
                if (collectionManageViewModel != null)
        		{
        			// A checked collection cannot start a drag even when it is draggable.
        			return collectionManageViewModel.IsDraggable && 
                        ! collectionManageViewModel.IsChecked;
        		}
            }

            return false;
        }

        /// <summary>
        /// Declared in IDragSourceAdvisor interface. 
        /// Describes what exactly to drag.
        /// </summary>
        /// <param name="draggedElt">UIElement</param>
        /// <returns>UIElement to be dragged</returns>
        public UIElement GetVisualFeedback(UIElement draggedElt)
        {
            Guard.ArgumentNull("draggedElt", draggedElt); // Check the arguments for null.

            // The data object is rebuilt here only to reach the view model, so the feedback
            // follows the same rules as GetDataObject; the offset point is not used.
            IDataObject dataObject = GetDataObject(draggedElt, new Point());
            if (dataObject != null)
            {
                // The lookup uses the concrete CollectionManageViewModel type, so a view model
                // that only implements the interface gives null here and no feedback is shown.
                ViewModel.Presenter.ICollectionManageViewModel elt = dataObject.GetData(typeof(ViewModel.Presenter.CollectionManageViewModel)) as ViewModel.Presenter.ICollectionManageViewModel;
                if (elt != null)
                {
                    return new CollectionDragFeedback()
                    {
                        Collection = elt.PresenterItemCollection
                    };
                }
            }

            // Null means no visual feedback for this drag.
            return null;
        }

        #endregion
    }
}
