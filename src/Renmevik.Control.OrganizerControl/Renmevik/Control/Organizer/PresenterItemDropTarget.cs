using System.Collections.Generic;
using System.Windows;
using Renmevik.Common;
using Renmevik.Control.Common;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.Control.Organizer
{
    /// <summary>
    /// Drop target of a presenter item of the organizer: a collection dragged from the collection
    /// list of the filter panel and dropped on the item adds the item to that collection.
    /// </summary>
    public class PresenterItemDropTarget : IDropTargetAdvisor
    {
        #region IDropTargetAdvisor Members

        /// <summary>
        /// Only the collection payload of the collection list is accepted.
        /// </summary>
        public bool IsValidDataObject(object sender, IDataObject obj)
        {
            Guard.ArgumentNull("sender", sender);
            Guard.ArgumentNull("obj", obj); // Check the arguments for null.

            return obj.GetDataPresent(typeof(CollectionManageViewModel));
        }

        /// <summary>
        /// Copies the item the collection was dropped on into the collection; the item stays where
        /// it is.
        /// </summary>
        public void OnDropCompleted(object sender, IDataObject obj, Point dropPoint)
        {
            Guard.ArgumentNull("sender", sender);
            Guard.ArgumentNull("obj", obj); // Check the arguments for null.

            FrameworkElement dropSender = sender as FrameworkElement;
            if (dropSender != null)
            {
                IPresenterItem presenterItem = dropSender.DataContext as IPresenterItem;
                ICollectionManageViewModel collectionManageViewModel = obj.GetData(typeof(CollectionManageViewModel)) as ICollectionManageViewModel;
                if (presenterItem != null && collectionManageViewModel != null)
                {
                    collectionManageViewModel.MovePresenterItemsToCollection(new List<IPresenterItem>() { presenterItem }, false);
                }
            }
        }

        /// <summary>
        /// Set mouse over mode (highlight)
        /// </summary>
        public void OnDragEnter(object sender, DragEventArgs e)
        {
            SetMouseOver(sender, true);
        }

        /// <summary>
        /// Stop mouse over mode (highlight)
        /// </summary>
        public void OnDragLeave(object sender, DragEventArgs e)
        {
            SetMouseOver(sender, false);
        }

        public void OnDragOver(object sender, DragEventArgs e)
        {
        }

        public Point GetOffsetPoint(IDataObject obj)
        {
            return new Point();
        }

        /// <summary>
        /// No hint over an item.
        /// </summary>
        public UIElement GetHint(object sender, UIElement draggedElt, IDataObject obj)
        {
            return null;
        }

        #endregion

        private static void SetMouseOver(object sender, bool isMouseOver)
        {
            PresenterItemTiledGenericControl tiledControl = sender as PresenterItemTiledGenericControl;
            if (tiledControl != null)
            {
                tiledControl.IsMouseOverEx = isMouseOver;
            }

            DFUserControl userControl = sender as DFUserControl;
            if (userControl != null)
            {
                userControl.SetMouseOver(isMouseOver);
            }
        }
    }
}
