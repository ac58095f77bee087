/*
 * Code-behind for a user control that lists keyword-define filters in m_filterListBox. The
 * constructor sets up drop-target support and a MouseWheelController. Init binds the view model
 * and creates the FilterTreeController. Init must run before any filter mouse-up, because the
 * mouse-up handler forwards to that controller. Mouse-ups are accepted only from
 * KeywordDefineControl items and pass on the filter bound to that item.
 */
using System.Windows.Input;
using System.Windows.Controls;
using Renmevik.ViewModel.Presenter;
using System.Windows;
using Renmevik.Control.Common;
using Renmevik.Windows.Controls;
using Renmevik.Common;

namespace Renmevik.Control.Presenter
{
  /// <summary>
  /// Interaction logic for KeywordDefineTreeControl.xaml
  /// </summary>
  public partial class KeywordDefineTreeControl : DFUserControl
  {
    private FilterTreeController m_filterTreeController;

    ///-------------------------------------------------------------------
    public KeywordDefineTreeControl()
    {
      InitializeComponent();

      InitializeDragDrop();
      new MouseWheelController(m_filterListBox);
    }

    ///-------------------------------------------------------------------
    public void Init(IKeywordDefineTreeViewModel keywordDefineTreeViewModel, CommandBindingCollection commandBindings)
    {
      base.Init(keywordDefineTreeViewModel, commandBindings);

      SetDataContext();
      // This is created after SetDataContext, using the same list box the constructor prepared.
      // OnFilterMouseLeftButtonUp depends on this field being set.
      m_filterTreeController = new FilterTreeController(keywordDefineTreeViewModel, m_filterListBox);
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
      // Returns the FilterSetDropTarget attached in InitializeDragDrop, so child controls can
      // share it.
      return DragDropManager.GetDropTargetAdvisor(m_filterListBox);
    }

    #endregion

    #region FilterMouseEvent

    ///-------------------------------------------------------------------
    private void OnFilterMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      // Mouse-ups from any sender other than a KeywordDefineControl, or with a non-filter
      // DataContext, are ignored.
      KeywordDefineControl sourceControl = sender as KeywordDefineControl;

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
