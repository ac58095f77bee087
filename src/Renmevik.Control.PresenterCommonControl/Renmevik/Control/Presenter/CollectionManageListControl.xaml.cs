/*
 * Hosts the collection list. The constructor gives the list box a FilterSetDropTarget, and Init
 * binds the view model and builds the FilterTreeController that handles clicks on entries. Init
 * must run before any mouse-up on an entry, because the handler calls the controller created
 * there.
 */
using System.Windows.Input;
using Renmevik.ViewModel.Presenter;
using Renmevik.Control.Common;

namespace Renmevik.Control.Presenter
{
  /// <summary>
  /// The collection list of the filter manage set: one CollectionManageControl per collection,
  /// driven by the same FilterTreeController as the keyword trees.
  /// </summary>
  public partial class CollectionManageListControl : DFUserControl
  {
    private FilterTreeController m_filterTreeController;

    ///-------------------------------------------------------------------
    public CollectionManageListControl()
    {
      InitializeComponent();

      InitializeDragDrop();
      new MouseWheelController(m_filterListBox);
    }

    ///-------------------------------------------------------------------
    public void Init(ICollectionManageListViewModel collectionManageListViewModel, CommandBindingCollection commandBindings)
    {
      base.Init(collectionManageListViewModel, commandBindings);

      SetDataContext();
      // The controller gets the same view model and list box that the keyword trees' controllers
      // are built from.
      m_filterTreeController = new FilterTreeController(collectionManageListViewModel, m_filterListBox);
    }

    #region DragDrop

    ///-------------------------------------------------------------------
    private void InitializeDragDrop()
    {
      DragDropManager.SetDropTargetAdvisor(m_filterListBox, new FilterSetDropTarget());
    }

    ///-------------------------------------------------------------------
    internal IDropTargetAdvisor GetDropTargetForChild()
    {
      // Returns the advisor set in InitializeDragDrop, the FilterSetDropTarget, so child entries
      // can forward their drag events to it.
      return DragDropManager.GetDropTargetAdvisor(m_filterListBox);
    }

    #endregion

    #region FilterMouseEvent

    ///-------------------------------------------------------------------
    private void OnFilterMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      // Mouse-ups reach the controller only when the sender is a CollectionManageControl whose
      // DataContext is a filter view model. Any other sender is ignored.
      CollectionManageControl sourceControl = sender as CollectionManageControl;

      if (sourceControl != null)
      {
        IFilterViewModel filter = sourceControl.DataContext as IFilterViewModel;

        if (filter != null)
          m_filterTreeController.OnFilterMouseLeftButtonUp(filter);
      }
    }

    #endregion
  }
}
