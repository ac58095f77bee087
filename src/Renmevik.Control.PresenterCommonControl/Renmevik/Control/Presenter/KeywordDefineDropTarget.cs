using System.Linq;
using System.Windows;
using Renmevik.Windows;
using Renmevik.Windows.Controls;
using Renmevik.Control.Common;
using Renmevik.Control.Presenter;
using Renmevik.Common;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Determines the behavior of the diffrent drop zones
    /// for the KeywordDefineControl
    /// </summary>
    public class KeywordDefineDropTarget : IDropTargetAdvisor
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

            // Only keyword-tree payloads are accepted; KeywordManageViewModel is accepted only by
            // KeywordListEditDropTarget.
            return obj.GetDataPresent(typeof(ViewModel.Presenter.KeywordDefineViewModel));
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

            // Any FrameworkElement is accepted here, not only KeywordDefineControl, because the
            // drop target is chosen from its DataContext.
            FrameworkElement keywordElement = sender as FrameworkElement;
            if (keywordElement != null)
            {
                ViewModel.Presenter.KeywordDefineViewModel keywordDefineViewModel = keywordElement.DataContext as ViewModel.Presenter.KeywordDefineViewModel;
                if (keywordDefineViewModel != null && keywordDefineViewModel.IsDroppable)
                {
                    ViewModel.Presenter.KeywordDefineViewModel draggedKeywordDefineViewModel = obj.GetData(typeof(ViewModel.Presenter.KeywordDefineViewModel)) as ViewModel.Presenter.KeywordDefineViewModel;

                    // The drop is refused if it is onto the keyword itself, onto its current
                    // parent, or onto one of its descendants (which would make a cycle), or if the
                    // move would exceed the maximum tree depth. This condition must stay the same
                    // as the one in GetHint.
                    if (draggedKeywordDefineViewModel != null && draggedKeywordDefineViewModel.IsDraggable && 
                        keywordDefineViewModel != draggedKeywordDefineViewModel &&
                        keywordDefineViewModel != draggedKeywordDefineViewModel.Parent &&
                        ! draggedKeywordDefineViewModel.IsAncestorOf(keywordDefineViewModel) &&
                        ! draggedKeywordDefineViewModel.IsMaxLevelCountAfterPromotionExceeded(keywordDefineViewModel)) // No infinite loop
                    {
                        // A root drop zone makes the keyword top-level, and passing null to
                        // PromoteKeyword means no parent. A keyword that is already at the root is
                        // left alone.
                        if (keywordDefineViewModel.IsRootDropping)
                        {
                            // Root dropping => if there is a parent: promote to root
                            // otherwise do nothing
                            if (draggedKeywordDefineViewModel.HasParent)
                            {
                                draggedKeywordDefineViewModel.PromoteKeyword(null);
                            }
                        }
                        else
                        {
                            // Otherwise the dragged keyword becomes a child of the target keyword.
                            draggedKeywordDefineViewModel.PromoteKeyword(keywordDefineViewModel);
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Set mouse over mode (highlight)
        /// </summary>    
        /// <param name="sender">KeywordDefineControl</param>
        /// <param name="e">DragEventArgs</param>
        public void OnDragEnter(object sender, DragEventArgs e)
        {
            KeywordDefineControl keywordDefineControl = sender as KeywordDefineControl;
            if (keywordDefineControl == null)
            {
                // When coming from the Delete Sign
                keywordDefineControl = DFVisualUtilities.FindParent<KeywordDefineControl>(sender as DependencyObject);

            }
            if (keywordDefineControl != null)
            {
                // Highlight when mouse is over
                keywordDefineControl.SetMouseOver(true);

                // Delayed expand (expand after dwell time)
                DelayedExpanderSingleton.Instance.DelayedExpand(keywordDefineControl.DataContext as ViewModel.Presenter.IFilterViewModel);
            }

            FilterSetDropTarget dropTarget = GetFilterSetDropTarget(sender);
            if (dropTarget != null)
            {
                dropTarget.OnDragEnterFromChild(sender, e);
            }             
        }

        /// <summary>
        /// Stop mouse over mode (highlight)
        /// </summary>    
        /// <param name="sender">KeywordDefineControl</param>
        /// <param name="e">DragEventArgs</param>
        public void OnDragLeave(object sender, DragEventArgs e)
        {
            KeywordDefineControl keywordDefineControl = sender as KeywordDefineControl;
            if (keywordDefineControl == null)
            {
                // When coming from the Delete Sign
                keywordDefineControl = DFVisualUtilities.FindParent<KeywordDefineControl>(sender as DependencyObject);

            }
            if (keywordDefineControl != null)
            {
                // Remove the highlight when mouse leaves
                keywordDefineControl.SetMouseOver(false);

                // Stop delayed expand (expand after dwell time)
                DelayedExpanderSingleton.Instance.CancelExpand();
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

            // This uses the nearest KeywordDefineTreeControl ancestor; it returns null outside a
            // tree or when that target is not a FilterSetDropTarget.
            KeywordDefineTreeControl keywordDefineTreeControl = DFVisualUtilities.FindParent<KeywordDefineTreeControl>(sender as DependencyObject);
            if (keywordDefineTreeControl != null)
            {
                dropTarget = keywordDefineTreeControl.GetDropTargetForChild() as FilterSetDropTarget;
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

            bool isDroppable = false;
            FrameworkElement keywordElement = sender as FrameworkElement;
            if (keywordElement != null)
            {
                ViewModel.Presenter.KeywordDefineViewModel keywordDefineViewModel = keywordElement.DataContext as ViewModel.Presenter.KeywordDefineViewModel;
                if (keywordDefineViewModel != null && keywordDefineViewModel.IsDroppable)
                {
                    ViewModel.Presenter.KeywordDefineViewModel draggedKeywordDefineViewModel = obj.GetData(typeof(ViewModel.Presenter.KeywordDefineViewModel)) as ViewModel.Presenter.KeywordDefineViewModel;

                    // These are the same conditions as in OnDropCompleted, so the Move hint
                    // appears only where a drop would have an effect.
                    if (draggedKeywordDefineViewModel != null && draggedKeywordDefineViewModel.IsDraggable &&
                        keywordDefineViewModel != draggedKeywordDefineViewModel &&
                        keywordDefineViewModel != draggedKeywordDefineViewModel.Parent &&
                        ! draggedKeywordDefineViewModel.IsAncestorOf(keywordDefineViewModel) &&
                        ! draggedKeywordDefineViewModel.IsMaxLevelCountAfterPromotionExceeded(keywordDefineViewModel)) // No infinite loop
                    {
                        if (keywordDefineViewModel.IsRootDropping)
                        {
                            // On a root drop zone the hint appears only for keywords that have a
                            // parent, matching the case where the drop does nothing.
                            isDroppable = draggedKeywordDefineViewModel.HasParent;
                        }
                        else
                        {
                            isDroppable = true;
                        }
                    }
                }

                if (isValidData && isDroppable)
                {
                    return new KeywordDropHint(DropHintEnum.Move);
                }
            }

            return null;
        }

        #endregion
    }
}
