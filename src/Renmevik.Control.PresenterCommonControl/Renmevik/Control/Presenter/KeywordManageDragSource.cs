using System.Windows;
using Renmevik.Control.Common;
using Renmevik.Common;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Drag source logic for KeywordManageControl: a keyword of the manage tree is dragged (onto
    /// a keyword list being edited, KeywordListEditDropTarget).
    /// </summary>
    public class KeywordManageDragSource : IDragSourceAdvisor
    {
        #region IDragSourceAdvisor Members

        public UIElement SourceUI { get; set; }

        public DragDropEffects SupportedEffects
        {
            get { return DragDropEffects.All; }
        }

        /// <summary>
        /// The keyword's view model, when the element is a draggable KeywordManageControl; else
        /// null (nothing to drag).
        /// </summary>
        public IDataObject GetDataObject(UIElement draggedElt, Point offsetPoint)
        {
            Guard.ArgumentNull("draggedElt", draggedElt); // Check the arguments for null.

            DataObject data = null;
            KeywordManageControl elt = draggedElt as KeywordManageControl;
            if (elt != null)
            {
                ViewModel.Presenter.IKeywordManageViewModel keywordManageViewModel = elt.DataContext as ViewModel.Presenter.IKeywordManageViewModel;
                if (keywordManageViewModel != null && keywordManageViewModel.IsDraggable)
                {
                    data = new DataObject(keywordManageViewModel);
                }
            }

            return data;
        }

        public void StartDrag(UIElement draggedElt, DragDropEffects beginEffects)
        {
        }

        public void FinishDrag(UIElement draggedElt, DragDropEffects finalEffects)
        {
        }

        public bool IsDraggable(UIElement draggedElt, UIElement originalSource)
        {
            Guard.ArgumentNull("draggedElt", draggedElt); // Check the arguments for null.
            Guard.ArgumentNull("originalSource", originalSource); // Check the arguments for null.

            KeywordManageControl elt = draggedElt as KeywordManageControl;
            if (elt != null)
            {
                ViewModel.Presenter.IKeywordManageViewModel keywordManageViewModel = elt.DataContext as ViewModel.Presenter.IKeywordManageViewModel;
                if (keywordManageViewModel != null)
                {
                    return keywordManageViewModel.IsDraggable;
                }
            }

            return false;
        }

        /// <summary>
        /// The dragged keyword, shown by its last part.
        /// </summary>
        public UIElement GetVisualFeedback(UIElement draggedElt)
        {
            Guard.ArgumentNull("draggedElt", draggedElt); // Check the arguments for null.

            IDataObject dataObject = GetDataObject(draggedElt, new Point());
            if (dataObject != null)
            {
                ViewModel.Presenter.IKeywordManageViewModel elt = dataObject.GetData(typeof(ViewModel.Presenter.KeywordManageViewModel)) as ViewModel.Presenter.IKeywordManageViewModel;
                if (elt != null)
                {
                    return new KeywordDragFeedback()
                    {
                        Keyword = elt.Keyword
                    };
                }
            }

            return null;
        }

        #endregion
    }
}
