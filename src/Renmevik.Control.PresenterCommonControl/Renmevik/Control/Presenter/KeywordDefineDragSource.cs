using Renmevik.Windows;
using Renmevik.Windows.Controls;
using Renmevik.Control.Presenter;
using Renmevik.Control.Common;
using System.Windows;
using System.Windows.Controls;
using Renmevik.Common;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Drag source logic for KeywordDefineControl
    /// </summary>
    public class KeywordDefineDragSource : IDragSourceAdvisor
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
            // Only a KeywordDefineControl yields data; any other element returns null.
            KeywordDefineControl elt = draggedElt as KeywordDefineControl;
            if (elt != null)
            {
                // Check if we can drag the object
                ViewModel.Presenter.IKeywordDefineViewModel keywordDefineViewModel = elt.DataContext as ViewModel.Presenter.IKeywordDefineViewModel;
                if (keywordDefineViewModel != null && keywordDefineViewModel.IsDraggable)
                {
                    // Drag the object
                    data = new DataObject(keywordDefineViewModel);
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

            // Unlike collections, keywords have no checked state to block a drag; IsDraggable
            // alone decides.
            KeywordDefineControl elt = draggedElt as KeywordDefineControl;
            if (elt != null)
            {
                // Check if we can drag the element
                ViewModel.Presenter.IKeywordDefineViewModel keywordDefineViewModel = elt.DataContext as ViewModel.Presenter.IKeywordDefineViewModel;
                if (keywordDefineViewModel != null)
                {
                    return keywordDefineViewModel.IsDraggable;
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

            // The data object is rebuilt only to read the keyword for the drag feedback.
            IDataObject dataObject = GetDataObject(draggedElt, new Point());
            if (dataObject != null)
            {
                // The lookup uses the concrete KeywordDefineViewModel type; any other
                // implementation gives no feedback.
                ViewModel.Presenter.IKeywordDefineViewModel elt = dataObject.GetData(typeof(ViewModel.Presenter.KeywordDefineViewModel)) as ViewModel.Presenter.IKeywordDefineViewModel;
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
