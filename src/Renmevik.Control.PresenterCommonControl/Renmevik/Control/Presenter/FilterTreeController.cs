/*
 * Adds shared mouse and keyboard behavior to a list box that shows a filter tree view model. A
 * mouse-up selects the clicked filter and starts a 200 ms timer. A second mouse-up before the
 * timer ticks toggles expansion; otherwise the tick runs the single-click action. Arrow keys move
 * the selection through the view model. Enter runs the single-click action once per press. Both
 * routes end in ManageSelectFilter, which toggles a check box or starts renaming. Other handlers
 * restore a cleared selection and scroll to the top after a search hit or after expand/collapse
 * all.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using Renmevik.Common;
using Renmevik.Windows.Controls;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.Control.Presenter
{
  /// <summary>
  /// Class to centralize filter tree reusable GUI behavior
  /// </summary>
  public class FilterTreeController
  {
    /// <summary>
    /// One timer per controller, reused for every click, separates a single click from a double
    /// click.
    /// </summary>
    private DispatcherTimer m_doubleClickTimer = new DispatcherTimer();

    private IFilterTreeViewModel m_filterTree;
    private ListBox m_listBox;

    /// <summary>
    /// The selection as it was before the latest click or arrow move. ManageSelectFilter compares
    /// against it, so renaming an existing filter starts only when that filter was already
    /// selected.
    /// </summary>
    private IFilterViewModel m_lastSelectedFilter;

    #region ClickDoubleClick properties
    
    /// <summary>
    /// The filter from the latest mouse-up, which the delayed single-click or double-click action
    /// applies to.
    /// </summary>
    private IFilterViewModel m_clickedFilter;
    /// <summary>
    /// True while the timer is running and a second mouse-up would count as a double click.
    /// </summary>
    private bool m_doubleClickFlag;

    #endregion

    #region PressedArrowsAndEnter properties

    /// <summary>
    /// The last SelectedIndex seen while something was selected. It starts at -1 and is used to
    /// restore a selection that gets cleared.
    /// </summary>
    private int m_selectedIndex;
    /// <summary>
    /// Kept by the GotFocus/LostFocus handlers; the scroll reset after a search only happens while
    /// the list box lacks focus.
    /// </summary>
    private bool m_listBoxHasFocus;
    /// <summary>
    /// Set on the first Enter KeyDown and cleared on KeyUp, so auto-repeated KeyDowns from a held
    /// Enter key are ignored.
    /// </summary>
    private bool m_enterKeyHasBeenPressed;

    #endregion

    ///-------------------------------------------------------------------
    public FilterTreeController(IFilterTreeViewModel filterTree, ListBox listBox)
    {
      // If either argument is null, no handler is attached and every field stays at its default.
      if (filterTree != null && listBox != null)
      {
        m_filterTree = filterTree;
        m_listBox = listBox;

        m_lastSelectedFilter = null;

        InitializeClickDoubleClick();
        InitializePressedArrowsAndEnter();
        InitializeFixScrollAfterSearch();
        InitializeFixScrollAfterExpandCollapseAll();
      }
    }

    #region Click/DoubleClick

    ///-------------------------------------------------------------------
    private void InitializeClickDoubleClick()
    {
      // global properties initialization
      m_clickedFilter = null;

      // initialize the timer
      m_doubleClickTimer.Interval = TimeSpan.FromMilliseconds(200);
      // The tick fires only when no second mouse-up stopped the timer within 200 ms.
      m_doubleClickTimer.Tick += my_clickTimer_Tick;

      m_doubleClickFlag = false;
    }

    ///-------------------------------------------------------------------
    public void OnFilterMouseLeftButtonUp(IFilterViewModel clickedFilter)
    {
      m_clickedFilter = clickedFilter;

      if (m_clickedFilter != null)
      {
        // The previous selection is read before the clicked filter is marked selected. Clicking A
        // while A is already selected stores A, which lets ManageSelectFilter start renaming.
        // Clicking A while B is selected stores B, so it does not.
        m_lastSelectedFilter = m_filterTree.SelectedFilter;
        m_clickedFilter.IsSelected = true;

        ManageDoubleClick();
      }
    }

    ///-------------------------------------------------------------------
    private void ManageDoubleClick()
    {
      // This is the second mouse-up while the timer is pending. The pending single click is
      // cancelled, so a double click never runs the single-click action.
      if (m_doubleClickFlag == true)
      {
        m_doubleClickTimer.Stop();
        m_doubleClickFlag = false;
        DoDoubleClick();
      }
      else
      {
        // This is the first mouse-up: arm the timer and wait for a possible second one.
        m_doubleClickTimer.Start();
        m_doubleClickFlag = true;
      }
    }

    ///-------------------------------------------------------------------
    void my_clickTimer_Tick(object sender, EventArgs e)
    {
      // A DispatcherTimer keeps ticking until stopped, so it is stopped before the single-click
      // action runs only once.
      m_doubleClickTimer.Stop();
      m_doubleClickFlag = false;
      DoSingleClick();
    }

    ///-------------------------------------------------------------------
    private void DoSingleClick()
    {
      if (m_clickedFilter != null)
        ManageSelectFilter(m_clickedFilter);
    } 

    ///-------------------------------------------------------------------
    private void DoDoubleClick()
    {
      // Only expandable filters react to a double click; on any other filter the selection from
      // the mouse-up is the only effect.
      if (m_clickedFilter != null && m_clickedFilter.IsExpandable)
        m_clickedFilter.IsExpanded = !m_clickedFilter.IsExpanded;
    }

    #endregion

    #region PressedArrowsAndEnter

    ///-------------------------------------------------------------------
    private void InitializePressedArrowsAndEnter()
    {
      // KeyDown event is handle to support auto repeat
      m_listBox.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(OnListBoxKeyDown), true);
      // The KeyDown handler above is added with handledEventsToo set to true, so it still runs
      // when the list box has already handled the key. Releasing Enter re-arms the Enter guard.
      m_listBox.KeyUp += OnListBoxKeyUp;

      m_enterKeyHasBeenPressed = false;
    }

    ///-------------------------------------------------------------------
    private void OnListBoxKeyDown(object sender, KeyEventArgs e)
    {
      if (m_listBox != null)
      {
        // this is not :
        // m_listBox.SelectedItem
        // because can fail in the RenamingValueControl case
        IFilterViewModel selectedFilter = m_filterTree.SelectedFilter;

        if (selectedFilter != null)
        {
          IKeywordDefineViewModel keywordDefinedFilter = selectedFilter as IKeywordDefineViewModel;
          // While a keyword filter is being renamed, keys belong to the editor and nothing happens
          // here.
          if (keywordDefinedFilter != null && keywordDefinedFilter.IsEditing)
            return;

          // Arrow keys move the selection through the view model, not through the list box's own
          // navigation.
          if (e.Key == System.Windows.Input.Key.Up || e.Key == System.Windows.Input.Key.Down || e.Key == System.Windows.Input.Key.Left || e.Key == System.Windows.Input.Key.Right)
          {
            if (e.Key == System.Windows.Input.Key.Up)
              m_filterTree.MoveToPreviousFilter();
            else if (e.Key == System.Windows.Input.Key.Down)
              m_filterTree.MoveToNextFilter();
            else if (e.Key == System.Windows.Input.Key.Left)
            {
              // Left jumps to the parent and does not collapse; on a root filter it does nothing.
              if (selectedFilter.HasParent)
                selectedFilter.Parent.IsSelected = true;
            }
            else if (e.Key == System.Windows.Input.Key.Right)
            {
              // Right moves to the next filter only when the current filter is expandable and
              // expanded; otherwise it does nothing.
              if (selectedFilter.IsExpandable && selectedFilter.IsExpanded)
                m_filterTree.MoveToNextFilter();
            }
            // Recording the selection here means a following Enter on the same filter counts as a
            // repeated selection, so ManageSelectFilter starts renaming.
            m_lastSelectedFilter = m_filterTree.SelectedFilter;
          }
          else if (e.Key == System.Windows.Input.Key.Return && !m_enterKeyHasBeenPressed)
          {
            // Auto-repeated KeyDowns from a held Enter are skipped until KeyUp clears the flag.
            m_enterKeyHasBeenPressed = true;
            ManageSelectFilter(selectedFilter);
          }
        }
      }
    }

    ///-------------------------------------------------------------------
    private void OnListBoxKeyUp(object sender, KeyEventArgs e)
    {
      // Only Enter resets the guard, and only while a filter is selected.
      if (m_listBox != null && m_filterTree.SelectedFilter != null && e.Key == System.Windows.Input.Key.Return)
        m_enterKeyHasBeenPressed = false;
    }

    #endregion

    #region FixScrollAfterSearch

    ///-------------------------------------------------------------------
    private void InitializeFixScrollAfterSearch()
    {
      // avoid UI bug: force to go to the top after a search although the first found item is not the first one
      m_selectedIndex = -1;
      m_listBoxHasFocus = false;
      // These three handlers keep m_selectedIndex and m_listBoxHasFocus up to date for the scroll
      // fix.
      m_listBox.SelectionChanged += new SelectionChangedEventHandler(OnListBoxSelectionChanged);
      m_listBox.GotFocus += new RoutedEventHandler(OnListBoxGotFocus);
      m_listBox.LostFocus += new RoutedEventHandler(OnListBoxLostFocus);
    }

    ///-------------------------------------------------------------------
    private void OnListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // If the selection was cleared and the list has more items than the stored index, the stored
      // index is put back; otherwise the new index is stored. Example: index 3 is stored, the
      // selection is cleared, and 10 items remain, so SelectedIndex becomes 3 again.
      if (m_listBox.SelectedItems.Count == 0 && m_listBox.Items.Count > m_selectedIndex)
        m_listBox.SelectedIndex = m_selectedIndex;
      else
        m_selectedIndex = m_listBox.SelectedIndex;

      if (e.AddedItems.Count > 0)
      {
        IFilterViewModel filter = e.AddedItems[0] as IFilterViewModel;
        
        // A found filter selected while the list box lacks focus comes from a search, not from the
        // user, so the view scrolls back to the top.
        if (!m_listBoxHasFocus && filter != null && filter.IsFound)
        {
          // The ScrollViewer is searched for inside the list box's visual tree; if none is found,
          // no scrolling happens.
          ScrollViewer scrollViewer = DFVisualUtilities.FindChild<ScrollViewer>(m_listBox);
          if (scrollViewer != null)
            scrollViewer.ScrollToVerticalOffset(0);
        }
      }
    }

    ///-------------------------------------------------------------------
    private void OnListBoxGotFocus(object sender, RoutedEventArgs e)
    {
      m_listBoxHasFocus = true;
    }

    ///-------------------------------------------------------------------
    private void OnListBoxLostFocus(object sender, RoutedEventArgs e)
    {
      m_listBoxHasFocus = false;
    }

    #endregion

    #region ExpandCollapseAllScroll

    ///-------------------------------------------------------------------
    private void InitializeFixScrollAfterExpandCollapseAll()
    {
      // Only a FilterTreeViewModelBase gets subscribed here; any other view model gets no scroll
      // reset after expand/collapse all.
      FilterTreeViewModelBase filterTreeViewModelBase = m_filterTree as FilterTreeViewModelBase;
      if (filterTreeViewModelBase != null)
        filterTreeViewModelBase.PropertyChanged += OnFilterTreeViewModelPropertyChanged;
    }

    ///-------------------------------------------------------------------
    private void OnFilterTreeViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // Expanding or collapsing everything changes the list length, so the view returns to the
      // top.
      if (BindableObject.IsProperty(sender, e, "ExpandCollapseAllFilterState"))
      {
        ScrollViewer scrollViewer = DFVisualUtilities.FindChild<ScrollViewer>(m_listBox);
        if (scrollViewer != null)
          scrollViewer.ScrollToVerticalOffset(0);
      }
    }

    #endregion

    ///-------------------------------------------------------------------
    private void ManageSelectFilter(IFilterViewModel selectedFilter)
    {
      if (selectedFilter != null)
      {
        // A checkable filter toggles its check state and never enters rename mode.
        if (selectedFilter.IsCheckable)
        {
          selectedFilter.IsChecked = !selectedFilter.IsChecked;
        }
        else
        {
          IKeywordDefineViewModel selectedRenamingFilter = selectedFilter as IKeywordDefineViewModel;
          // A filter that is neither checkable nor a name-editable keyword filter is left
          // unchanged.
          if (selectedRenamingFilter != null && selectedRenamingFilter.IsNameEditable)
          {
            // A filter that is being created goes straight into rename mode without needing a
            // prior selection.
            if (selectedRenamingFilter.IsRootCreating || selectedRenamingFilter.IsCreating)
            {
              selectedRenamingFilter.IsEditing = true;
            }
            else
            {
              IKeywordDefineViewModel lastSelectedRenamingFilter = m_lastSelectedFilter as IKeywordDefineViewModel;
              // An existing filter enters rename mode only when it was already the selected filter
              // before this click or Enter.
              if (lastSelectedRenamingFilter != null && selectedRenamingFilter.Equals(lastSelectedRenamingFilter))
                selectedRenamingFilter.IsEditing = true;
            }
          }
        }
      }
    }
  }
}
