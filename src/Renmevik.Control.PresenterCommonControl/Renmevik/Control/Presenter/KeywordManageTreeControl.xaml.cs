/*
 * Code-behind for a user control that lists keyword-manage filters in m_filterListBox. The
 * constructor sets up drop-target support and a MouseWheelController. Init binds the view model
 * and creates the FilterTreeController. Init must run before any filter mouse-up, because the
 * mouse-up handler forwards to that controller. Mouse-ups are accepted only from
 * KeywordManageControl items and pass on the filter bound to that item.
 */
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows;
using Renmevik.ViewModel.Presenter;
using Renmevik.Control.Common;
using Renmevik.Windows.Controls;
using Renmevik.Common;  

namespace Renmevik.Control.Presenter
{  
  /// <summary>
  /// Interaction logic for KeywordManageTreeControl.xaml
  /// </summary>
  public partial class KeywordManageTreeControl : DFUserControl
  {
    private FilterTreeController m_filterTreeController;

    /// <summary>
    /// Constructor
    /// </summary>
    public KeywordManageTreeControl()
    {
      InitializeComponent();

      InitializeDragDrop();
      new MouseWheelController(m_filterListBox);
    }

    ///-------------------------------------------------------------------
    public void Init(IKeywordManageTreeViewModel keywordManageTreeViewModel, CommandBindingCollection commandBindings)
    {
      base.Init(keywordManageTreeViewModel, commandBindings);

      SetDataContext();
      // This is created after SetDataContext, using the same list box the constructor prepared.
      // OnFilterMouseLeftButtonUp depends on this field being set.
      m_filterTreeController = new FilterTreeController(keywordManageTreeViewModel, m_filterListBox);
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
      // Mouse-ups from any sender other than a KeywordManageControl, or with a non-filter
      // DataContext, are ignored.
      KeywordManageControl sourceControl = sender as KeywordManageControl;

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
