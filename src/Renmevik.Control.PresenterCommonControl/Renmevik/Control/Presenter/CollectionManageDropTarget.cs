using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Renmevik.Windows;
using Renmevik.Windows.Controls;
using Renmevik.Model.Session;
using Renmevik.Control.Common;
using Renmevik.Control.Presenter;
using Renmevik.Model.Presenter;
using Renmevik.Control.Presenter.Resources;
using Renmevik.Common;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Determines the behavior of the diffrent drop zones
    /// for the CollectionManageControl
    /// </summary>
    public class CollectionManageDropTarget : IDropTargetAdvisor
    {
        #region IDropTargetAdvisor Members

        /// <summary>
        /// Indicates whether or not the sender accepts this kind of DataObject.
        /// The sender needs to know if the dataobject will fit one of its dataListBoxs.
        /// This method checks if the desired elt is being dragged.
        /// </summary>
        /// <param name="sender">UIElement onto which object is dragged</param>
        /// <param name="obj">DataObject being dragged</param>
        /// <returns>True or False</returns>
        public bool IsValidDataObject(object sender, IDataObject obj)
        {
            Guard.ArgumentNull("sender", sender);
            Guard.ArgumentNull("obj", obj); // Check the arguments for null.

            // Only a List<IPresenterItem> payload is accepted; the collection view model payload
            // from CollectionManageDragSource does not pass this check.
            return obj.GetDataPresent(typeof(List<IPresenterItem>));
        }

        /// <summary>
        /// Is called up on Drop operation being completed.
        /// </summary>
        /// <param name="sender">UIElement onto which object is dragged</param>
        /// <param name="obj">DataObject being dragged</param>
        /// <param name="dropPoint">Point where DataObject being dragged is dropped</param>
        public void OnDropCompleted(object sender, IDataObject obj, Point dropPoint)
        {
            Guard.ArgumentNull("sender", sender);
            Guard.ArgumentNull("obj", obj); // Check the arguments for null.

            // The drop needs a CollectionManageControl whose context is the concrete view model,
            // the same gate that GetHint uses to show the hint.
            CollectionManageControl collectionManageControl = sender as CollectionManageControl;
            if (collectionManageControl != null)
            {
                // Check if we can drag the element
                ViewModel.Presenter.CollectionManageViewModel collectionManageViewModel = collectionManageControl.DataContext as ViewModel.Presenter.CollectionManageViewModel;
                if (collectionManageViewModel != null && collectionManageViewModel.IsDraggable && ! collectionManageViewModel.IsChecked)
                {
                    // A CollectionId of zero or less means no collection is selected, so nothing
                    // is dropped and only an alert is raised.
                    if (collectionManageViewModel.PresenterContext.LocationManager.LocationContext.CollectionId <= 0)
                    {
                        // If there is no collection, warn the user and leave
                        ExtendedDispatcher.Dispatcher.TimedInvoke(100, delegate()
                        {
                            collectionManageViewModel.SystemUIHandler.LocalShellHandler.Alert(PresenterCommonStrings.IDS_AlertPleaseSelectCollection);
                        });
                        return;
                    }

                    // A payload of the wrong type gives null here and the drop does nothing.
                    List<IPresenterItem> presenterItemList = obj.GetData(typeof(List<IPresenterItem>)) as List<IPresenterItem>;
                    if (presenterItemList != null)
                    {
                        // The same size is passed to ComputePopupPosition, so the edge flip uses
                        // the popup's real width and height.
                        double popupWidth = 150;
                        double popupHeight = 80;
                        PopupDialog popup = new PopupDialog()
                        {
                            PopupTitle = PresenterCommonStrings.IDS_TxtManageCollectionPopupTitle,
                            Width = popupWidth,
                            Height = popupHeight
                        };

                        // Create and Add the popup content
                        popup.PopupContent = new CollectionManageDropOptionsControl()
                        {
                            PresenterItemList = presenterItemList,
                            CollectionManageViewModel = collectionManageViewModel
                        };

                        // Popup Position (relative to sender)
                        popup.PopupPosition = this.ComputePopupPosition((FrameworkElement)sender, dropPoint, popupWidth, popupHeight);

                        // Clicking outside the popup is the only way to dismiss it other than the
                        // two links in CollectionManageDropOptionsControl.
                        popup.ClickOutside += new MouseEventHandler(popup_ClickOutside);     // Close Popup

                        // Show Popup
                        popup.Show(DialogStyle.Modal);
                    }
                }
            }
        }

        void popup_ClickOutside(object sender, MouseEventArgs e)
        {
            PopupDialog popup = sender as PopupDialog;
            if (popup != null)
            {
                // The handler detaches itself before closing; a new delegate over the same method
                // removes the existing subscription.
                popup.ClickOutside -= new MouseEventHandler(popup_ClickOutside);
                popup.Close();
            }
        }

        /// <summary>
        /// Compute the position on screen
        /// in absolute coordinates of the
        /// popup from the drop position
        /// </summary>
        /// <param name="frameworkElement">FrameworkElement: the source of the drop operation</param>
        /// <param name="pointRelativeToFrameworkElement">Position of the drop scene relative to the FrameworkElement</param>
        /// <param name="popupWidth">Popup's width</param>
        /// <param name="popupHeight">Popup Height</param>
        /// <returns>Absolute position on screen of the popup</returns>
        private Point ComputePopupPosition(FrameworkElement frameworkElement, Point pointRelativeToFrameworkElement, double popupWidth, double popupHeight)
        {
            // The drop point is relative to the sender and is turned into absolute coordinates
            // before it is checked against the application size.
            Point absolutePoint = MouseHelper.GetAbsolutePosition(frameworkElement, pointRelativeToFrameworkElement);

            // Check if the popup fits within the window
            Size applicationSize = DFUserControl.SystemUIHandlerStatic.ApplicationInfo.ApplicationSize;
            
            // If the popup would cross the right edge, it opens to the left of the point instead.
            // For example, with an application width of 1000, a point at X 900 and a width of 150,
            // 1050 > 1000, so X becomes 750.
            if (absolutePoint.X + popupWidth > applicationSize.Width)
            {
                absolutePoint.X = absolutePoint.X - popupWidth;
            }
            // The bottom edge works the same way: with a height of 80 and Y at 700 in a 750-high
            // application, Y becomes 620.
            if (absolutePoint.Y + popupHeight > applicationSize.Height)
            {
                absolutePoint.Y = absolutePoint.Y - popupHeight;
            }            

            return absolutePoint;
        }

        /// <summary>
        /// Set mouse over mode (highlight)
        /// </summary>    
        /// <param name="sender">CollectionManageControl</param>
        /// <param name="e">DragEventArgs</param>
        public void OnDragEnter(object sender, DragEventArgs e)
        {
            CollectionManageControl collectionControl = sender as CollectionManageControl;
            if (collectionControl != null)
            {
                // Highlight when mouse is over
                collectionControl.SetMouseOver(true);
            }

            // Drag events are also forwarded to the enclosing list's filter-set target, so that
            // parent can react while the pointer is over a child collection.
            FilterSetDropTarget dropTarget = GetFilterSetDropTarget(sender);
            if (dropTarget != null)
            {
                dropTarget.OnDragEnterFromChild(sender, e);
            }    
        }

        /// <summary>
        /// Stop mouse over mode (highlight)
        /// </summary>    
        /// <param name="sender">CollectionManageControl</param>
        /// <param name="e">DragEventArgs</param>
        public void OnDragLeave(object sender, DragEventArgs e)
        {
            CollectionManageControl collectionControl = sender as CollectionManageControl;
            if (collectionControl != null)
            {
                // Remove the highlight when mouse leaves
                collectionControl.SetMouseOver(false);
            }

            FilterSetDropTarget dropTarget = GetFilterSetDropTarget(sender);
            if (dropTarget != null)
            {
                dropTarget.OnDragLeaveFromChild(sender, e);
            }               
        }

        /// <summary>
        /// Handle dragover.
        /// </summary>
        /// <param name="sender">UIElement</param>
        /// <param name="e">DragEventArgs</param>
        public void OnDragOver(object sender, DragEventArgs e)
        {
            FilterSetDropTarget dropTarget = GetFilterSetDropTarget(sender);
            if (dropTarget != null)
            {
                dropTarget.OnDragOverFromChild(sender, e);
            }  
        }

        /// <summary>
        /// Access one of the parent UI components whose
        /// data context is a FilterSetViewModel, in charge
        /// of filtersets-related tasks
        /// (new tabs, special view...)
        /// 
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <returns>Target for filterset actions (highlight...)</returns>
        private FilterSetDropTarget GetFilterSetDropTarget(object sender)
        {
            FilterSetDropTarget dropTarget = null;

            // The lookup goes through the visual parents to the nearest
            // CollectionManageListControl; it returns null when the sender has no such parent or
            // its target is of another type.
            CollectionManageListControl collectionManageListControl = DFVisualUtilities.FindParent<CollectionManageListControl>(sender as DependencyObject);
            if (collectionManageListControl != null)
            {
                dropTarget = collectionManageListControl.GetDropTargetForChild() as FilterSetDropTarget;
            }

            return dropTarget;
        }

        /// <summary>
        /// Declared in IDropTargetAdvisor interface. 
        /// Return point where DataObject being dragged is dropped
        /// </summary>
        /// <param name="obj">DataObject being dragged</param>
        /// <returns>Point</returns>
        public Point GetOffsetPoint(IDataObject obj)
        {
            // No offset is applied; the hint is placed at the pointer.
            return new Point();
        }

        /// <summary>
        /// Declared in IDropTargetAdvisor interface. 
        /// Return the UIElement to be dragged.
        /// </summary>
        /// <param name="draggedElt">DataObject being dragged</param>
        /// <param name="obj">DataObject being dragged</param>
        /// <returns>UIElement to be dragged</returns>
        public UIElement GetHint(object sender, UIElement draggedElt, IDataObject obj)
        {
            Guard.ArgumentNull("sender", sender);
            Guard.ArgumentNull("draggedElt", draggedElt); // Check the arguments for null.
            Guard.ArgumentNull("obj", obj); // Check the arguments for null.

            bool isValidData = IsValidDataObject(sender, obj);

            bool isDraggable = false;
            // Only a CollectionManageControl gets a hint; any other sender returns null.
            CollectionManageControl collectionManageControl = sender as CollectionManageControl;
            if (collectionManageControl != null)
            {
                // Check if we can drag the element
                ViewModel.Presenter.CollectionManageViewModel collectionManageViewModel = collectionManageControl.DataContext as ViewModel.Presenter.CollectionManageViewModel;
                if (collectionManageViewModel != null)
                {
                    isDraggable = collectionManageViewModel.IsDraggable && ! collectionManageViewModel.IsChecked;
                }

                // The hint needs both a valid payload and a target that is draggable and
                // unchecked, the same target rules that OnDropCompleted uses.
                if (isValidData && isDraggable)
                {
                    return new CollectionManageDropHint()
                    {
                        Collection = collectionManageViewModel.PresenterItemCollection
                    };
                }
            }

            return null;
        }

        #endregion
    }
}
