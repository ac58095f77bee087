using System.Collections.Generic;
using System.Windows;
using Renmevik.Control.Common;
using Renmevik.Model.Presenter;
using Renmevik.Windows.Controls;
using Renmevik.Common;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Drop target of a keyword of the manage tree (KeywordManageControl): presenter items dropped
    /// on it get the keyword assigned.
    /// </summary>
    public class KeywordManageDropTarget : IDropTargetAdvisor
    {
        #region IDropTargetAdvisor Members

        /// <summary>
        /// Only a list of presenter items is accepted.
        /// </summary>
        public bool IsValidDataObject(object sender, IDataObject obj)
        {
            Guard.ArgumentNull("sender", sender);
            Guard.ArgumentNull("obj", obj); // Check the arguments for null.

            return obj.GetDataPresent(typeof(List<IPresenterItem>));
        }

        /// <summary>
        /// The keyword is found through the DataContext of the element dropped on (the keyword
        /// control, or its name).
        /// </summary>
        public void OnDropCompleted(object sender, IDataObject obj, Point dropPoint)
        {
            Guard.ArgumentNull("sender", sender);
            Guard.ArgumentNull("obj", obj); // Check the arguments for null.

            FrameworkElement keywordElement = sender as FrameworkElement;
            if (keywordElement != null)
            {
                ViewModel.Presenter.IKeywordManageViewModel keywordManageViewModel = keywordElement.DataContext as ViewModel.Presenter.IKeywordManageViewModel;
                List<IPresenterItem> presenterItemList = obj.GetData(typeof(List<IPresenterItem>)) as List<IPresenterItem>;
                if (keywordManageViewModel != null && presenterItemList != null)
                {
                    keywordManageViewModel.AssignKeyword(presenterItemList);
                }
            }
        }

        /// <summary>
        /// Highlights the keyword and expands it after the dwell time.
        /// </summary>
        public void OnDragEnter(object sender, DragEventArgs e)
        {
            KeywordManageControl keywordManageControl = DFVisualUtilities.FindParent<KeywordManageControl>(sender as DependencyObject);
            if (keywordManageControl != null)
            {
                keywordManageControl.SetMouseOver(true);

                DelayedExpanderSingleton.Instance.DelayedExpand(keywordManageControl.DataContext as ViewModel.Presenter.IFilterViewModel);
            }

            FilterSetDropTarget dropTarget = GetFilterSetDropTarget(sender);
            if (dropTarget != null)
            {
                dropTarget.OnDragEnterFromChild(sender, e);
            }
        }

        public void OnDragLeave(object sender, DragEventArgs e)
        {
            KeywordManageControl keywordManageControl = DFVisualUtilities.FindParent<KeywordManageControl>(sender as DependencyObject);
            if (keywordManageControl != null)
            {
                keywordManageControl.SetMouseOver(false);

                DelayedExpanderSingleton.Instance.CancelExpand();
            }

            FilterSetDropTarget dropTarget = GetFilterSetDropTarget(sender);
            if (dropTarget != null)
            {
                dropTarget.OnDragLeaveFromChild(sender, e);
            }
        }

        public void OnDragOver(object sender, DragEventArgs e)
        {
            FilterSetDropTarget dropTarget = GetFilterSetDropTarget(sender);
            if (dropTarget != null)
            {
                dropTarget.OnDragOverFromChild(sender, e);
            }
        }

        /// <summary>
        /// The filter list's target, from the nearest KeywordManageTreeControl ancestor.
        /// </summary>
        private FilterSetDropTarget GetFilterSetDropTarget(object sender)
        {
            FilterSetDropTarget dropTarget = null;

            KeywordManageTreeControl keywordManageTreeControl = DFVisualUtilities.FindParent<KeywordManageTreeControl>(sender as DependencyObject);
            if (keywordManageTreeControl != null)
            {
                dropTarget = keywordManageTreeControl.GetDropTargetForChild() as FilterSetDropTarget;
            }

            return dropTarget;
        }

        public Point GetOffsetPoint(IDataObject obj)
        {
            return new Point();
        }

        /// <summary>
        /// The Add hint over a keyword, for a list of presenter items.
        /// </summary>
        public UIElement GetHint(object sender, UIElement draggedElt, IDataObject obj)
        {
            Guard.ArgumentNull("sender", sender);
            Guard.ArgumentNull("obj", obj); // Check the arguments for null.

            FrameworkElement keywordElement = sender as FrameworkElement;
            if (keywordElement != null && keywordElement.DataContext is ViewModel.Presenter.IKeywordManageViewModel && IsValidDataObject(sender, obj))
            {
                return new KeywordDropHint(DropHintEnum.Add);
            }

            return null;
        }

        #endregion
    }
}
