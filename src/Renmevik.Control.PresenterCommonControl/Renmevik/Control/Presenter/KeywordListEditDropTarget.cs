using System.Linq;
using System.Windows;
using System.ComponentModel;
using Renmevik.Windows;
using Renmevik.Windows.Controls;
using Renmevik.Control.Common;
using Renmevik.Control.Presenter;
using Renmevik.ViewModel.Session;
using Renmevik.Common;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Determines the behavior of the diffrent drop zones
    /// for the KeywordListEditControl, for drop operations
    /// from the keyword filter or from the keyword tree.
    /// </summary>
    public class KeywordListEditDropTarget : IDropTargetAdvisor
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

            // Keywords are accepted from either the keyword filter (KeywordManageViewModel) or the
            // keyword tree (KeywordDefineViewModel); any other payload is refused.
            if (obj.GetDataPresent(typeof(ViewModel.Presenter.KeywordManageViewModel)))
            { return true; }
            if (obj.GetDataPresent(typeof(ViewModel.Presenter.KeywordDefineViewModel)))
            { return true; }
            else return false;
            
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

            FrameworkElement dropSender = sender as FrameworkElement;
            if (dropSender != null)
            {
                // The target is found through the DataContext, so any element bound to an
                // IKeywordListDragDropEditViewModel can take the drop.
                ViewModel.Session.IKeywordListDragDropEditViewModel dragDropViewModel = dropSender.DataContext as ViewModel.Session.IKeywordListDragDropEditViewModel;
                if (dragDropViewModel != null)
                {
                    // When both formats are present, the KeywordManageViewModel payload wins;
                    // GetHint keeps the same order.
                    if (obj.GetDataPresent(typeof(ViewModel.Presenter.KeywordManageViewModel)))
                    {
                        ViewModel.Presenter.KeywordManageViewModel elt1 = obj.GetData(typeof(ViewModel.Presenter.KeywordManageViewModel)) as ViewModel.Presenter.KeywordManageViewModel;
                        if (elt1 != null)
                        {
                            // The drop itself does not call CanAddKeyword; it relies on
                            // AddKeyword, and on the hint having been shown only when
                            // CanAddKeyword was true.
                            dragDropViewModel.AddKeyword(elt1.Keyword);
                        }
                    }
                    else if (obj.GetDataPresent(typeof(ViewModel.Presenter.KeywordDefineViewModel)))
                    {
                        ViewModel.Presenter.KeywordDefineViewModel elt1 = obj.GetData(typeof(ViewModel.Presenter.KeywordDefineViewModel)) as ViewModel.Presenter.KeywordDefineViewModel;
                        if (elt1 != null)
                        {
                            dragDropViewModel.AddKeyword(elt1.Keyword);
                        }
                    }
                }
            }
                       
        }
        
        /// <summary>
        /// Set mouse over mode (highlight)
        /// </summary>    
        /// <param name="sender">KeywordListEditControl</param>
        /// <param name="e">DragEventArgs</param>
        public void OnDragEnter(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Stop mouse over mode (highlight)
        /// </summary>    
        /// <param name="sender">KeywordListEditControl</param>
        /// <param name="e">DragEventArgs</param>
        public void OnDragLeave(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Handle dragover.
        /// </summary>
        /// <param name="sender">UIElement</param>
        /// <param name="e">DragEventArgs</param>
        public void OnDragOver(object sender, DragEventArgs e)
        {
            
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

            bool canAdd = false;
            FrameworkElement dropSender = sender as FrameworkElement;
            if (dropSender != null)
            {
                ViewModel.Session.IKeywordListDragDropEditViewModel dragDropViewModel = dropSender.DataContext as ViewModel.Session.IKeywordListDragDropEditViewModel;
                if (dragDropViewModel != null)
                {
                    if (obj.GetDataPresent(typeof(ViewModel.Presenter.KeywordManageViewModel)))
                    {
                        ViewModel.Presenter.KeywordManageViewModel elt1 = obj.GetData(typeof(ViewModel.Presenter.KeywordManageViewModel)) as ViewModel.Presenter.KeywordManageViewModel;
                        if (elt1 != null)
                        {
                            // Whether the Add hint appears is left to the view model's
                            // CanAddKeyword check, for example to refuse a keyword that is already
                            // in the list.
                            canAdd = dragDropViewModel.CanAddKeyword(elt1.Keyword);
                        }
                    }
                    else if (obj.GetDataPresent(typeof(ViewModel.Presenter.KeywordDefineViewModel)))
                    {
                        ViewModel.Presenter.KeywordDefineViewModel elt1 = obj.GetData(typeof(ViewModel.Presenter.KeywordDefineViewModel)) as ViewModel.Presenter.KeywordDefineViewModel;
                        if (elt1 != null)
                        {
                            canAdd = dragDropViewModel.CanAddKeyword(elt1.Keyword);
                        }
                    }

                }                
                // Null means no hint is shown over this target.
                if (isValidData && canAdd)
                {
                    return new KeywordDropHint(DropHintEnum.Add);
                }
            }
            return null; 
        }

        #endregion

    }    
}
