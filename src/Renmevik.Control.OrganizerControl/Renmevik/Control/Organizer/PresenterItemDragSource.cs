using System.Collections.Generic;
using System.Windows;
using Renmevik.Common;
using Renmevik.Control.Common;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Organizer;
using Renmevik.Windows.Controls;

namespace Renmevik.Control.Organizer
{
    /// <summary>
    /// Drag source logic for the tiled list of PresenterItemListerControl: the selected presenter
    /// items are dragged as a List of IPresenterItem, the data the collection drop targets take.
    /// </summary>
    public class PresenterItemDragSource : IDragSourceAdvisor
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
        /// Return the items being dragged: the selection of the list, which the list has already
        /// extended to the pressed item when the drag starts. Nothing selected gives null, which
        /// cancels the drag.
        /// </summary>
        public IDataObject GetDataObject(UIElement draggedElt, Point offsetPoint)
        {
            Guard.ArgumentNull("draggedElt", draggedElt); // Check the arguments for null.

            DataObject data = null;
            List<IPresenterItem> presenterItemList = GetSelectedPresenterItemList(draggedElt);
            if (presenterItemList.Count > 0)
            {
                data = new DataObject(presenterItemList);
            }

            return data; // Return the DataObject or NULL
        }

        public void StartDrag(UIElement draggedElt, DragDropEffects beginEffects)
        {
        }

        public void FinishDrag(UIElement draggedElt, DragDropEffects finalEffects)
        {
        }

        /// <summary>
        /// Only a press on an item card drags; a press on the empty space of the list starts the
        /// lasso instead, and a press on a tool button of a card locks the list's left button.
        /// </summary>
        public bool IsDraggable(UIElement draggedElt, UIElement originalSource)
        {
            Guard.ArgumentNull("draggedElt", draggedElt); // Check the arguments for null.

            BrowsingItemsControl itemsControl = draggedElt as BrowsingItemsControl;
            return itemsControl != null
                && itemsControl.IsSelectionAllowed()
                && !DFItemsControl.m_isMouseLeftButtonLocked
                && DFVisualUtilities.FindParent<PresenterItemTiledGenericControl>(originalSource) != null;
        }

        /// <summary>
        /// The image of the first selected item; the ghost reads the item from its DataContext.
        /// </summary>
        public UIElement GetVisualFeedback(UIElement draggedElt)
        {
            Guard.ArgumentNull("draggedElt", draggedElt); // Check the arguments for null.

            List<IPresenterItem> presenterItemList = GetSelectedPresenterItemList(draggedElt);
            if (presenterItemList.Count > 0)
            {
                return new PresenterItemTiledImageControl()
                {
                    DataContext = presenterItemList[0],
                    Width = 160,
                    Height = 90
                };
            }

            // Null means no visual feedback for this drag.
            return null;
        }

        #endregion

        private static List<IPresenterItem> GetSelectedPresenterItemList(UIElement draggedElt)
        {
            List<IPresenterItem> presenterItemList = new List<IPresenterItem>();
            FrameworkElement elt = draggedElt as FrameworkElement;
            IPresenterItemListerViewModel listerViewModel = elt != null ? elt.DataContext as IPresenterItemListerViewModel : null;
            if (listerViewModel != null)
            {
                presenterItemList.AddRange(listerViewModel.SelectedPresenterItems);
            }
            return presenterItemList;
        }
    }
}
