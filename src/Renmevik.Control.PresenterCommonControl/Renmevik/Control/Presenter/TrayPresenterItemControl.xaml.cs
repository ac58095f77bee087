using System.Windows;
using System.Windows.Controls;
using Renmevik.Control.Common;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Represents a control representing any Tray Presenter Item.
    /// It handles drag and drop of any TrayPresenterItemViewModel.
    /// </summary>
    public partial class TrayPresenterItemControl : UserControl
    {
        public TrayPresenterItemControl()
        {
            InitializeComponent();
            // Each tray item registers itself with the drag manager as a drag source and supplies
            // the ghost shown while it is dragged.
            InitializeDragDrop();
        }

        private void InitializeDragDrop()
        {
            DragDropManager.SetDragSourceAdvisor(this, new TrayPresenterItemDragSource());
            DragDropManager.SetDragSourceGhost(this, new KeywordManageDragGhostControl());
        }
    }
}
