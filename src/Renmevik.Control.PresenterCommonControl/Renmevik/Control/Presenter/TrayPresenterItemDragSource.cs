using System.Collections.Generic;
using System.Windows;
using Renmevik.Control.Common;
using Renmevik.Model.Presenter;
using Renmevik.Common;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Drag source logic for TrayPresenterItemControl: the tray's presenter item is dragged as a
    /// List of IPresenterItem, the data the collection and keyword drop targets take.
    /// </summary>
    public class TrayPresenterItemDragSource : IDragSourceAdvisor
    {
        #region IDragSourceAdvisor Members

        public UIElement SourceUI { get; set; }

        public DragDropEffects SupportedEffects
        {
            get { return DragDropEffects.All; }
        }

        /// <summary>
        /// The item of the control's DataContext, or null (nothing to drag) for any other context.
        /// </summary>
        public IDataObject GetDataObject(UIElement draggedElt, Point offsetPoint)
        {
            Guard.ArgumentNull("draggedElt", draggedElt); // Check the arguments for null.

            DataObject data = null;
            TrayPresenterItemControl elt = draggedElt as TrayPresenterItemControl;
            if (elt != null)
            {
                IPresenterItem presenterItem = elt.DataContext as IPresenterItem;
                if (presenterItem != null)
                {
                    data = new DataObject(new List<IPresenterItem>() { presenterItem });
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

            TrayPresenterItemControl elt = draggedElt as TrayPresenterItemControl;
            return elt != null && elt.DataContext is IPresenterItem;
        }

        /// <summary>
        /// No feedback of its own: the ghost shows the drop targets' hints.
        /// </summary>
        public UIElement GetVisualFeedback(UIElement draggedElt)
        {
            return null;
        }

        #endregion
    }
}
