/*
 * Base for filter trees. It holds a hierarchical Filters list, flattens it into FlatFilters and
 * exposes that list through a CollectionViewSource whose filter hides rows that are collapsed or
 * are not matched by the search. Subclasses fill Filters and call SetFlatFilters; changes to the
 * flat list hook each filter's property events, so selection, expansion and other changes flow
 * back here. Subclasses set their busy flags through SetIsRetrievingData and SetIsUpdatingData,
 * which also freeze or unfreeze a context on the presenter context and re-evaluate the
 * expand/collapse-all command.
 */
using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Renmevik.ViewModel.Presenter
{
	public class FilterTreeViewModelBase : ViewModelBase, IFilterTreeViewModel
	{
		private IPresenterContext m_presenterContext;

		private UserChannelRights m_userChannelRights;

		private string m_searchText;

		/// <summary>
		/// Lower-cased once per search so that the recursive match compares case-insensitively.
		/// </summary>
		private string m_lowerSearchText;

		private bool m_isInSearchMode;

		/// <summary>
		/// The root of the first match in depth-first order, cleared at the start of each search.
		/// </summary>
		private IFilterViewModel m_firstFoundFilter;

		private IFilterListViewModel m_filters;

		private IFlatFilterListViewModel m_flatFilters;

		/// <summary>
		/// The filters whose PropertyChanged is hooked, kept because a Reset carries no OldItems
		/// and the handlers must still be removed.
		/// </summary>
		private IFlatFilterListViewModel m_addedFilters;

		private CollectionViewSource m_flatFiltersCVS;

		private IFilterViewModel m_selectedFilter;

		/// <summary>
		/// Set during a bulk expand or collapse so that each IsExpanded change skips its own view
		/// refresh; one refresh runs at the end.
		/// </summary>
		private bool m_isExpandingAllFilters;

		private bool m_isRetrievingData;

		private bool m_isUpdatingData;

		/// <summary>
		/// Toggled between 0 and 1 by 1 - state; 1 means expand.
		/// </summary>
		private int m_expandCollapseAllFilterState;

		public ICommand ExpandCollapseAllFilterCommand => PresenterCommands.ExpandCollapseAllFilterCommand;

		public virtual IPresenterContext PresenterContext
		{
			get
			{
				return m_presenterContext;
			}
			set
			{
				m_presenterContext = value;
				RaisePropertyChanged("PresenterContext");
			}
		}

		public virtual string SearchText
		{
			get
			{
				return m_searchText;
			}
			set
			{
				// Only a real change searches again; per string.Equals, a change from null to an
				// empty string counts as a change.
				if (!string.Equals(m_searchText, value))
				{
					m_searchText = value;
					UpdateFoundFilters();
					RaisePropertyChanged("SearchText");
				}
			}
		}

		public virtual bool IsInSearchMode
		{
			get
			{
				return m_isInSearchMode;
			}
			// Raises no notification.
			set
			{
				m_isInSearchMode = value;
			}
		}

		public virtual IFilterListViewModel Filters
		{
			get
			{
				return m_filters;
			}
			set
			{
				m_filters = value;
				RaisePropertyChanged("Filters");
			}
		}

		public virtual IFlatFilterListViewModel FlatFilters => m_flatFilters;

		public virtual DependencyObject FlatFiltersCVS => m_flatFiltersCVS;

		/// <summary>
		/// Counts only top-level filters.
		/// </summary>
		public virtual bool HasFilters
		{
			get
			{
				if (m_filters != null)
				{
					return m_filters.Count > 0;
				}
				return false;
			}
		}

		public virtual IFilterViewModel SelectedFilter => m_selectedFilter;

		public virtual bool IsRetrievingData => m_isRetrievingData;

		public virtual bool IsUpdatingData => m_isUpdatingData;

		public virtual bool CanExpandCollapseAllFilter
		{
			get
			{
				if (!m_isRetrievingData)
				{
					return !m_isUpdatingData;
				}
				return false;
			}
		}

		public virtual int ExpandCollapseAllFilterState
		{
			get
			{
				return m_expandCollapseAllFilterState;
			}
			set
			{
				m_expandCollapseAllFilterState = value;
				RaisePropertyChanged("ExpandCollapseAllFilterState");
			}
		}

		public FilterTreeViewModelBase()
		{
			m_presenterContext = null;
			m_searchText = string.Empty;
			m_isInSearchMode = false;
			m_filters = new FilterListViewModel();
			m_flatFilters = new FlatFilterListViewModel();
			m_addedFilters = new FlatFilterListViewModel();
			m_flatFiltersCVS = new CollectionViewSource();
			m_selectedFilter = null;
			m_isExpandingAllFilters = false;
			m_isRetrievingData = false;
			m_isUpdatingData = false;
			m_expandCollapseAllFilterState = 0;
			// Must run after the flat list and the view source exist; it wires one to the other.
			RegisterFiltersEvents();
			InitCommandBindings();
		}

		public void ExpandCollapseAllFilter()
		{
			// The state is toggled even when there are no filters. Example: 0 becomes 1 and every
			// visible flat filter expands; going back to 0 collapses every filter, visible or not.
			ExpandCollapseAllFilterState = 1 - ExpandCollapseAllFilterState;
			if (HasFilters)
			{
				m_isExpandingAllFilters = true;
				foreach (IFilterViewModel flatFilter in m_flatFilters)
				{
					if (ExpandCollapseAllFilterState == 0 || IsFilterVisible(flatFilter))
					{
						flatFilter.ExpandCollapse(ExpandCollapseAllFilterState == 1);
					}
				}
				RefreshTreeView();
				m_isExpandingAllFilters = false;
			}
		}

		/// <summary>
		/// Searches first, then rebuilds the flat list with the view filter detached. Clear raises
		/// Reset, which unhooks all filters, and each Add hooks its filter again.
		/// </summary>
		public void SetFlatFilters()
		{
			SetFoundFilters();
			DisableFlatFiltersCVSFilterEvents();
			m_flatFilters.Clear();
			SetFlatFilters(m_filters);
			EnableFlatFiltersCVSFilterEvents();
		}

		public void RefreshTreeView()
		{
			if (m_flatFiltersCVS.View != null)
			{
				m_flatFiltersCVS.View.Refresh();
			}
		}

		public void MoveToNextFilter()
		{
			// Needs View to be non-null. Stepping runs through the filtered view, so hidden rows
			// are skipped; the selection flows back through the IsSelected handler, and stepping
			// past either end selects nothing.
			m_flatFiltersCVS.View.MoveCurrentTo(m_selectedFilter);
			m_flatFiltersCVS.View.MoveCurrentToNext();
			if (m_flatFiltersCVS.View.CurrentItem is IFilterViewModel filterViewModel)
			{
				filterViewModel.IsSelected = true;
			}
		}

		public void MoveToPreviousFilter()
		{
			m_flatFiltersCVS.View.MoveCurrentTo(m_selectedFilter);
			m_flatFiltersCVS.View.MoveCurrentToPrevious();
			if (m_flatFiltersCVS.View.CurrentItem is IFilterViewModel filterViewModel)
			{
				filterViewModel.IsSelected = true;
			}
		}

		private void ExpandCollapseAllFilter_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			ExpandCollapseAllFilter();
		}

		private void ExpandCollapseAllFilter_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanExpandCollapseAllFilter;
		}

		protected bool IsCtrlKeyPressed => (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;

		protected UserChannelRights UserChannelRights => m_userChannelRights;

		protected string GetFilterName(Keyword keyword)
		{
			// A multi-valued keyword is named after its head sub-keyword at index 1.
			if (!keyword.HasMultiValues)
			{
				return keyword.ToString();
			}
			return keyword.GetHeadSubKeyword(1).ToString();
		}

		protected void SetIsRetrievingData(bool isRetrievingData, FreezeContext freezeContext)
		{
			// PresenterContext must be set first; otherwise FreezeUnfreezeContext throws after the
			// flag has been stored and before any notification is raised.
			m_isRetrievingData = isRetrievingData;
			FreezeUnfreezeContext(isRetrievingData, freezeContext);
			RaisePropertyChanged("IsRetrievingData");
			RaisePropertyChanged("CanExpandCollapseAllFilter");
			RaiseCanExecuteChanged(PresenterCommands.ExpandCollapseAllFilterCommand);
		}

		protected void SetIsUpdatingData(bool isUpdatingData, FreezeContext freezeContext)
		{
			m_isUpdatingData = isUpdatingData;
			FreezeUnfreezeContext(isUpdatingData, freezeContext);
			RaisePropertyChanged("IsUpdatingData");
			RaisePropertyChanged("CanExpandCollapseAllFilter");
			RaiseCanExecuteChanged(PresenterCommands.ExpandCollapseAllFilterCommand);
		}

		/// <summary>
		/// Deselects and clears the current filter, then raises SelectedFilter.
		/// </summary>
		protected void ResetSelectedFilter()
		{
			if (m_selectedFilter != null)
			{
				m_selectedFilter.IsSelected = false;
			}
			m_selectedFilter = null;
			RaisePropertyChanged("SelectedFilter");
		}

		/// <summary>
		/// When inactive or when there is no current channel, the rights already held are kept.
		/// </summary>
		protected void InitUserChannelRights(bool isActivated)
		{
			if (isActivated && m_presenterContext != null)
			{
				IPresenterItemChannel currentChannel = m_presenterContext.LocationManager.GetCurrentChannel();
				if (currentChannel != null)
				{
					m_userChannelRights = currentChannel.UserChannelBond;
				}
			}
		}

		private void InitCommandBindings()
		{
			AddLocalCommandBinding(PresenterCommands.ExpandCollapseAllFilterCommand, ExpandCollapseAllFilter_Execute, ExpandCollapseAllFilter_CanExecute);
		}

		private void RegisterFiltersEvents()
		{
			if (m_flatFilters is FlatFilterListViewModel flatFilterListViewModel)
			{
				flatFilterListViewModel.CollectionChanged += OnFiltersCollectionChanged;
			}
			m_flatFiltersCVS.Source = m_flatFilters;
			EnableFlatFiltersCVSFilterEvents();
		}

		private void EnableFlatFiltersCVSFilterEvents()
		{
			m_flatFiltersCVS.Filter += OnFlatFiltersCVSFilter;
		}

		private void DisableFlatFiltersCVSFilterEvents()
		{
			m_flatFiltersCVS.Filter -= OnFlatFiltersCVSFilter;
		}

		private void FreezeUnfreezeContext(bool needFreeze, FreezeContext freezeContext)
		{
			if (m_presenterContext == null)
			{
				throw new MemberNullException("m_presenterContext");
			}
			// A zero context means nothing is frozen. Freeze or Unfreeze is called only when the
			// bit differs from the wanted state; for example, asking to freeze a bit that is
			// already set does nothing.
			if (freezeContext != 0)
			{
				bool isFrozen = (m_presenterContext.FreezeManager.CombinedFreezeContext & (int)freezeContext) != 0;
				if (needFreeze && !isFrozen)
				{
					m_presenterContext.FreezeManager.Freeze(freezeContext);
				}
				else if (!needFreeze && isFrozen)
				{
					m_presenterContext.FreezeManager.Unfreeze(freezeContext);
				}
			}
		}

		/// <summary>
		/// When filters exist, only one of the two steps does any work: reset when the search text
		/// is empty, mark matches when it is not.
		/// </summary>
		private void UpdateFoundFilters()
		{
			ResetFoundFilters();
			SetFoundFilters();
			RefreshTreeView();
		}

		/// <summary>
		/// Clearing the search collapses every flat filter and removes its found mark.
		/// </summary>
		private void ResetFoundFilters()
		{
			if (!HasFilters || !string.IsNullOrEmpty(m_searchText))
			{
				return;
			}
			m_isInSearchMode = false;
			foreach (IFilterViewModel flatFilter in m_flatFilters)
			{
				flatFilter.ExpandCollapse(expand: false);
				flatFilter.IsFound = false;
			}
		}

		private void SetFoundFilters()
		{
			// When nothing matches, the old selection is dropped without a SelectedFilter
			// notification.
			if (HasFilters && !string.IsNullOrEmpty(m_searchText))
			{
				m_isInSearchMode = true;
				m_firstFoundFilter = null;
				m_lowerSearchText = m_searchText.ToLower();
				SetFoundFilters(m_filters);
				if (m_firstFoundFilter != null)
				{
					m_firstFoundFilter.IsSelected = true;
				}
				else if (m_selectedFilter != null)
				{
					m_selectedFilter.IsSelected = false;
					m_selectedFilter = null;
				}
			}
		}

		private bool IsFilterVisible(IFilterViewModel filter)
		{
			// In search mode a row must be found and also visible through its expansion;
			// IsVisibleAnyway overrides both rules.
			if (!(IsInSearchMode ? (filter.IsFound && filter.IsExpandedVisible) : filter.IsExpandedVisible))
			{
				return filter.IsVisibleAnyway;
			}
			return true;
		}

		/// <summary>
		/// Only the previous filter is deselected; the new one already reported IsSelected true.
		/// </summary>
		private void SelectFilter(IFilterViewModel selectedFilter)
		{
			if (m_selectedFilter != null && m_selectedFilter != selectedFilter)
			{
				m_selectedFilter.IsSelected = false;
			}
			m_selectedFilter = selectedFilter;
			RaisePropertyChanged("SelectedFilter");
		}

		private void OnFiltersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			NotifyCollectionChangedAction action = e.Action;
			// Add hooks the new items and Remove unhooks the old ones; Reset unhooks everything
			// tracked in m_addedFilters. Replace and Move are ignored.
			if (action.Equals(NotifyCollectionChangedAction.Add))
			{
				if (e.NewItems == null || e.NewItems.Count <= 0)
				{
					return;
				}
				foreach (FilterViewModelBase newItem in e.NewItems)
				{
					newItem.PropertyChanged += OnFiltersCommonPropertyChanged;
					m_addedFilters.Add(newItem);
				}
				return;
			}
			action = e.Action;
			if (action.Equals(NotifyCollectionChangedAction.Remove))
			{
				if (e.OldItems == null || e.OldItems.Count <= 0)
				{
					return;
				}
				{
					foreach (FilterViewModelBase oldItem in e.OldItems)
					{
						oldItem.PropertyChanged -= OnFiltersCommonPropertyChanged;
						m_addedFilters.Remove(oldItem);
					}
					return;
				}
			}
			action = e.Action;
			if (action.Equals(NotifyCollectionChangedAction.Reset))
			{
				foreach (FilterViewModelBase addedFilter in m_addedFilters)
				{
					addedFilter.PropertyChanged -= OnFiltersCommonPropertyChanged;
				}
				m_addedFilters.Clear();
			}
		}

		private void OnFiltersCommonPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "IsSelected"))
			{
				// A change to not selected is ignored, so SelectedFilter follows only new
				// selections.
				if (sender is IFilterViewModel filterViewModel && filterViewModel.IsSelected)
				{
					SelectFilter(filterViewModel);
				}
			}
			else if (BindableObject.IsProperty(sender, e, "IsExpanded"))
			{
				if (!m_isExpandingAllFilters)
				{
					RefreshTreeView();
				}
			}
			else
			{
				// Any other property change goes to the virtual hook for subclasses.
				OnFiltersPropertyChanged(sender, e);
			}
		}

		protected virtual void OnFiltersPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		private void OnFlatFiltersCVSFilter(object sender, FilterEventArgs e)
		{
			if (e.Item is IFilterViewModel filter)
			{
				e.Accepted = IsFilterVisible(filter);
			}
		}

		/// <summary>
		/// Pre-order, depth first: a filter A with children B and C yields A, B, C.
		/// </summary>
		private void SetFlatFilters(IFilterListViewModel filters)
		{
			if (filters != null)
			{
				{
					foreach (IFilterViewModel filter in filters)
					{
						m_flatFilters.Add(filter);
						SetFlatFilters(filter.Children);
					}
					return;
				}
			}
		}

		/// <summary>
		/// Returns true when any filter in the list or any of its descendants matches. Every filter
		/// is collapsed while it is marked. Example: the search "ab" marks "Tab" as found.
		/// </summary>
		private bool SetFoundFilters(IFilterListViewModel filters)
		{
			if (filters == null || string.IsNullOrEmpty(m_lowerSearchText))
			{
				return false;
			}
			bool anyFound = false;
			foreach (IFilterViewModel filter in filters)
			{
				filter.ExpandCollapse(expand: false);
				filter.IsFound = filter.Name.ToLower().Contains(m_lowerSearchText);
				if (filter.IsFound && m_firstFoundFilter == null)
				{
					// The root of the match is recorded, not the match itself, so the search
					// selects that root.
					m_firstFoundFilter = filter.RootFilter;
				}
				bool anyChildFound = SetFoundFilters(filter.Children);
				// Runs whenever no descendant matches, whether or not this filter matched.
				if (!anyChildFound)
				{
					filter.SetChildrenAsFound();
				}
				if (filter.IsFound || anyChildFound)
				{
					anyFound = true;
				}
			}
			return anyFound;
		}
	}
}
