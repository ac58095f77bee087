/*
 * Keeps an observable flat list of filters plus a separate record of filters whose checked state
 * was changed. That record drives the ShowHasCheckedChildren markers:
 * SetShowHasCheckedChildrenOnFullList marks the unchecked ancestors of checked filters, and
 * UncheckAll unchecks every recorded filter, clears its markers and empties the record.
 */
using System;
using System.Collections.Generic;

namespace Renmevik.ViewModel.Presenter
{

  public class FlatFilterListViewModel : System.Collections.ObjectModel.ObservableCollection<IFilterViewModel>, IFlatFilterListViewModel
  {
    #region Constructors

    public FlatFilterListViewModel()
    {
      m_checkedModifiedFilters = new List<IFilterViewModel>();
    }

    #endregion

    #region IFlatFilterListViewModel Members

    /// <summary>
    /// Ignores a filter already recorded, so each filter is processed once per pass.
    /// </summary>
    public void AddCheckedModifiedFilter(IFilterViewModel filter)
    {
      if (!m_checkedModifiedFilters.Contains(filter))
      {
        m_checkedModifiedFilters.Add(filter);
      }
    }

    /// <summary>
    /// Unchecked recorded filters still get their markers cleared, so no marker set by an earlier
    /// pass survives.
    /// </summary>
    public void UncheckAll()
    {
      foreach (IFilterViewModel filter in m_checkedModifiedFilters)
      {
        if (filter.IsChecked)
        {
          filter.IsChecked = false;
        }
        UnsetShowHasCheckedChildrenFilterAndAncestors(filter);
      }

      m_checkedModifiedFilters.Clear();
    }

    /// <summary>
    /// For root &gt; A &gt; B with only B checked, A and then root are marked, and any marker on B
    /// and its marked descendants is cleared; had A been checked, climbing would stop at A.
    /// </summary>
    public void SetShowHasCheckedChildrenOnFullList()
    {
      foreach (IFilterViewModel filter in m_checkedModifiedFilters)
      {
        if (filter.IsChecked)
        {
          SetShowHasCheckedChildrenAncestors(filter);
          UnsetShowHasCheckedChildrenFilterAndChildren(filter);
        }
      }
    }

    #endregion

    #region Private Members

    /// <summary>
    /// Climbs only while the parent is marked, stopping at the first unmarked ancestor.
    /// </summary>
    private void UnsetShowHasCheckedChildrenFilterAndAncestors(IFilterViewModel filter)
    {
      filter.ShowHasCheckedChildren = false;

      if (filter.HasParent && filter.Parent.ShowHasCheckedChildren)
      {
        UnsetShowHasCheckedChildrenFilterAndAncestors(filter.Parent);
      }
    }

    private void SetShowHasCheckedChildrenAncestors(IFilterViewModel filter)
    {
      // Stops at a checked ancestor or one already marked, so shared ancestors are not walked
      // twice.
      if (filter.HasParent && !filter.Parent.IsChecked && !filter.Parent.ShowHasCheckedChildren)
      {
        filter.Parent.ShowHasCheckedChildren = true;

        SetShowHasCheckedChildrenAncestors(filter.Parent);
      }
    }

    private void UnsetShowHasCheckedChildrenFilterAndChildren(IFilterViewModel filter)
    {
      // Recursion stops at nodes already unmarked, so their subtrees are not visited.
      if (filter.ShowHasCheckedChildren)
      {
        filter.ShowHasCheckedChildren = false;
        foreach (IFilterViewModel childrenFilter in filter.Children)
        {
          UnsetShowHasCheckedChildrenFilterAndChildren(childrenFilter);
        }
      }
    }
    #endregion

    #region Member Data

    private List<IFilterViewModel> m_checkedModifiedFilters;

    #endregion

  }
}
