/*
 * User control for a single presenter item that registers itself as a drop target when it is
 * constructed. Once its item is known, it wires command bindings from the item's extension.
 */
using Renmevik.Control.Common;
using Renmevik.Model.Presenter;
using Renmevik.Windows.Input;
using System.Windows.Input;

namespace Renmevik.Control.Organizer {
  /// <summary>
  /// Used in resources, together with PresenterItemControl.xaml
  /// </summary>
  public partial class PresenterItemControl : DFUserControl {

    public PresenterItemControl() {
      InitializeComponent();

      InitializeDragDrop();
    }

    public void InitFromDerivedLoaded(IPresenterItem presenterItem, CommandBindingCollection commandBindings) {
      if (presenterItem != null) {
        // When the extension does not implement ICommandBinding, the cast yields null and null is
        // passed on.
        InitFromCommandBinding(presenterItem.Extension as ICommandBinding, commandBindings);
      }
    }


    #region DnD
    void InitializeDragDrop() {
      DragDropManager.SetDropTargetAdvisor(this, new PresenterItemDropTarget());
    }
    #endregion
  }
}
