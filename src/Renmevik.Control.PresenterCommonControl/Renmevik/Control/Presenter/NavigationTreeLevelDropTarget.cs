using System.Windows;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;
using Renmevik.Common;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Drop target of a navigation tree level (NavigationTreeLevelControl): a keyword dragged from
    /// a keyword tree becomes the keyword of the level, with the tree's source (document or
    /// segment keywords).
    /// </summary>
    public class NavigationTreeLevelDropTarget : IDropTargetAdvisor
    {
        #region IDropTargetAdvisor Members

        /// <summary>
        /// Keywords are accepted from the keyword filter (KeywordManageViewModel) or the keyword
        /// tree (KeywordDefineViewModel).
        /// </summary>
        public bool IsValidDataObject(object sender, IDataObject obj)
        {
            Guard.ArgumentNull("sender", sender);
            Guard.ArgumentNull("obj", obj); // Check the arguments for null.

            return obj.GetDataPresent(typeof(KeywordManageViewModel)) || obj.GetDataPresent(typeof(KeywordDefineViewModel));
        }

        public void OnDropCompleted(object sender, IDataObject obj, Point dropPoint)
        {
            Guard.ArgumentNull("sender", sender);
            Guard.ArgumentNull("obj", obj); // Check the arguments for null.

            FrameworkElement levelElement = sender as FrameworkElement;
            if (levelElement != null)
            {
                INavigationTreeLevelViewModel navigationTreeLevelViewModel = levelElement.DataContext as INavigationTreeLevelViewModel;
                if (navigationTreeLevelViewModel != null && navigationTreeLevelViewModel.IsDroppable)
                {
                    if (obj.GetDataPresent(typeof(KeywordManageViewModel)))
                    {
                        KeywordManageViewModel keyword = obj.GetData(typeof(KeywordManageViewModel)) as KeywordManageViewModel;
                        if (keyword != null)
                        {
                            navigationTreeLevelViewModel.UpdateNavigationTreeLevel(keyword.Keyword, keyword.FilterSource);
                        }
                    }
                    else
                    {
                        KeywordDefineViewModel keyword = obj.GetData(typeof(KeywordDefineViewModel)) as KeywordDefineViewModel;
                        if (keyword != null)
                        {
                            navigationTreeLevelViewModel.UpdateNavigationTreeLevel(keyword.Keyword, keyword.FilterSource);
                        }
                    }
                }
            }
        }

        public void OnDragEnter(object sender, DragEventArgs e)
        {
        }

        public void OnDragLeave(object sender, DragEventArgs e)
        {
        }

        public void OnDragOver(object sender, DragEventArgs e)
        {
        }

        public Point GetOffsetPoint(IDataObject obj)
        {
            return new Point();
        }

        /// <summary>
        /// The Add hint over a level that can take a keyword.
        /// </summary>
        public UIElement GetHint(object sender, UIElement draggedElt, IDataObject obj)
        {
            Guard.ArgumentNull("sender", sender);
            Guard.ArgumentNull("obj", obj); // Check the arguments for null.

            FrameworkElement levelElement = sender as FrameworkElement;
            if (levelElement != null)
            {
                INavigationTreeLevelViewModel navigationTreeLevelViewModel = levelElement.DataContext as INavigationTreeLevelViewModel;
                if (navigationTreeLevelViewModel != null && navigationTreeLevelViewModel.IsDroppable && IsValidDataObject(sender, obj))
                {
                    return new KeywordDropHint(DropHintEnum.Add);
                }
            }

            return null;
        }

        #endregion
    }
}
