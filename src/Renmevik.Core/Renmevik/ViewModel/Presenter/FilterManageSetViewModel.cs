/*
 * Builds and coordinates up to three child view models, a collection list and document and segment
 * keyword trees, chosen by the edit set passed to Init, and shows one of them at a time according
 * to FilterSource. Init must run before anything else is useful: it subscribes to the presenter
 * context's freeze and location events and then creates the children. Activation cascades down, so
 * a child is active only while this view model is active and that child's source is selected. Busy
 * and refresh state are combined from whichever children exist, and child busy changes are raised
 * again here.
 */
using Renmevik.Common;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using System.ComponentModel;

namespace Renmevik.ViewModel.Presenter
{
	public class FilterManageSetViewModel : ViewModelBase, IFilterManageSetViewModel, Renmevik.ViewModel.Session.IRefreshableViewModel, Renmevik.ViewModel.IServiceViewModel, Renmevik.ViewModel.IActivatableViewModel
	{
		private IPresenterContext m_presenterContext;

		/// <summary>
		/// Assigned in Init before the children are built, because each keyword tree's Init
		/// receives it.
		/// </summary>
		private FilterEditSetEnum m_filterEditSet;

		/// <summary>
		/// Picks which child is visible and active; starts as DocumentKeyword.
		/// </summary>
		private FilterSourceEnum m_filterSource;

		private CollectionManageListViewModel m_collectionManageListViewModel;

		private KeywordManageTreeViewModel m_documentKeywordManageTreeViewModel;

		private KeywordManageTreeViewModel m_segmentKeywordManageTreeViewModel;

		/// <summary>
		/// Last value given to Activate; ActivateAll combines it with each child's visibility.
		/// </summary>
		private bool m_isActivated;

		public FilterEditSetEnum FilterEditSet => m_filterEditSet;

		public bool IsOrganizerSetDisplayed => m_filterEditSet.Equals(FilterEditSetEnum.OrganizerSet);

		public FilterSourceEnum FilterSource
		{
			get
			{
				return m_filterSource;
			}
			// There is no equality check, so every assignment cascades activation again and raises
			// all four notifications, even when the value is unchanged. The field is written first
			// so that ActivateAll and IsCollectionListVisible read the new source.
			set
			{
				m_filterSource = value;
				ActivateAll();
				if (m_collectionManageListViewModel != null)
				{
					// Only the collection list is given IsVisible; the keyword trees follow the
					// source only through activation.
					m_collectionManageListViewModel.IsVisible = IsCollectionListVisible;
				}
				RaisePropertyChanged("FilterSource");
				RaisePropertyChanged("IsCollectionListVisible");
				RaisePropertyChanged("IsDocumentKeywordTreeVisible");
				RaisePropertyChanged("IsSegmentKeywordTreeVisible");
			}
		}

		public ICollectionManageListViewModel CollectionManageListViewModel => m_collectionManageListViewModel;

		public bool IsCollectionListVisible => m_filterSource.Equals(FilterSourceEnum.Collection);

		public IKeywordManageTreeViewModel DocumentKeywordManageTreeViewModel => m_documentKeywordManageTreeViewModel;

		public bool IsDocumentKeywordTreeVisible => m_filterSource.Equals(FilterSourceEnum.DocumentKeyword);

		public IKeywordManageTreeViewModel SegmentKeywordManageTreeViewModel => m_segmentKeywordManageTreeViewModel;

		public bool IsSegmentKeywordTreeVisible => m_filterSource.Equals(FilterSourceEnum.SegmentKeyword);

		public bool IsRetrievingData
		{
			// True when any existing child is retrieving; a child that was never created counts as
			// idle.
			get
			{
				if ((m_collectionManageListViewModel == null || !m_collectionManageListViewModel.IsRetrievingData) && (m_documentKeywordManageTreeViewModel == null || !m_documentKeywordManageTreeViewModel.IsRetrievingData))
				{
					if (m_segmentKeywordManageTreeViewModel != null)
					{
						return m_segmentKeywordManageTreeViewModel.IsRetrievingData;
					}
					return false;
				}
				return true;
			}
		}

		public bool IsUpdatingData
		{
			// The collection list is never consulted. The document tree's flag counts only while
			// nothing is retrieving, and the segment tree's flag is returned whenever that tree
			// exists.
			get
			{
				if (!IsRetrievingData && m_documentKeywordManageTreeViewModel != null && m_documentKeywordManageTreeViewModel.IsUpdatingData)
				{
					return true;
				}
				if (m_segmentKeywordManageTreeViewModel != null)
				{
					return m_segmentKeywordManageTreeViewModel.IsUpdatingData;
				}
				return false;
			}
		}

		/// <summary>
		/// No children exist until Init, so IsRetrievingData and IsUpdatingData report false and
		/// CanRefresh reports true.
		/// </summary>
		public FilterManageSetViewModel()
		{
			m_filterEditSet = FilterEditSetEnum.OrganizerSet;
			m_filterSource = FilterSourceEnum.DocumentKeyword;
			m_isActivated = false;
		}

		public void Init(FilterEditSetEnum filterEditSet, IPresenterContext presenterContext, IKeywordManagerHolder keywordManagerHolder, IPresenterItemRetrieverFactory dataRetrieverFactory, IDataUpdaterFactory dataUpdaterFactory)
		{
			Guard.ArgumentNull("presenterContext", presenterContext);
			m_presenterContext = presenterContext;
			// The handlers are attached before the children are built, so later freeze and
			// location changes reach this instance.
			m_presenterContext.FreezeManager.FreezeContextChanged += OnFreezeContextChanged;
			m_presenterContext.LocationManager.PropertyChanged += OnLocationManagerPropertyChanged;
			m_filterEditSet = filterEditSet;
			switch (m_filterEditSet)
			{
			case FilterEditSetEnum.OrganizerSet:
				InitOrganizerFilterSet(keywordManagerHolder, dataRetrieverFactory, dataUpdaterFactory);
				break;
			case FilterEditSetEnum.PlayerSet:
				InitPlayerFilterSet(keywordManagerHolder, dataUpdaterFactory);
				break;
			// Unknown edit sets get the organizer layout, but m_filterEditSet keeps the unknown
			// value, so IsOrganizerSetDisplayed is false and location changes are ignored.
			default:
				InitOrganizerFilterSet(keywordManagerHolder, dataRetrieverFactory, dataUpdaterFactory);
				break;
			}
		}

		public bool CanRefresh
		{
			// True only when every existing child can refresh.
			get
			{
				if ((m_collectionManageListViewModel == null || m_collectionManageListViewModel.CanRefresh) && (m_documentKeywordManageTreeViewModel == null || m_documentKeywordManageTreeViewModel.CanRefresh))
				{
					if (m_segmentKeywordManageTreeViewModel != null)
					{
						return m_segmentKeywordManageTreeViewModel.CanRefresh;
					}
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Refreshes every existing child, not only the visible one.
		/// </summary>
		public void Refresh()
		{
			if (CanRefresh)
			{
				if (m_collectionManageListViewModel != null)
				{
					m_collectionManageListViewModel.Refresh();
				}
				if (m_documentKeywordManageTreeViewModel != null)
				{
					m_documentKeywordManageTreeViewModel.Refresh();
				}
				if (m_segmentKeywordManageTreeViewModel != null)
				{
					m_segmentKeywordManageTreeViewModel.Refresh();
				}
			}
		}

		public bool IsActivated => m_isActivated;

		/// <summary>
		/// A repeated call with the same value does nothing.
		/// </summary>
		public void Activate(bool isActive)
		{
			if (m_isActivated != isActive)
			{
				m_isActivated = isActive;
				ActivateAll();
			}
		}

		private void InitOrganizerFilterSet(IKeywordManagerHolder keywordManagerHolder, IPresenterItemRetrieverFactory dataRetrieverFactory, IDataUpdaterFactory dataUpdaterFactory)
		{
			// The collection list is built first because its IsLocationContextCollection decides
			// the starting source.
			m_collectionManageListViewModel = new CollectionManageListViewModel();
			m_collectionManageListViewModel.Init(m_presenterContext, dataRetrieverFactory, dataUpdaterFactory);
			m_collectionManageListViewModel.PropertyChanged += OnSubViewModelPropertyChanged;
			m_documentKeywordManageTreeViewModel = new KeywordManageTreeViewModel();
			m_documentKeywordManageTreeViewModel.Init(m_filterEditSet, m_presenterContext, keywordManagerHolder, KeywordManagerType.Document, dataUpdaterFactory);
			m_documentKeywordManageTreeViewModel.PropertyChanged += OnSubViewModelPropertyChanged;
			if (m_collectionManageListViewModel.IsLocationContextCollection)
			{
				// This goes through the property so activation and notifications follow; while the
				// set is inactive, ActivateAll here deactivates every child.
				FilterSource = FilterSourceEnum.Collection;
			}
		}

		/// <summary>
		/// The player set has no collection list, and FilterSource stays DocumentKeyword until a
		/// caller changes it. Both trees are limited to assigning.
		/// </summary>
		private void InitPlayerFilterSet(IKeywordManagerHolder keywordManagerHolder, IDataUpdaterFactory dataUpdaterFactory)
		{
			m_documentKeywordManageTreeViewModel = new KeywordManageTreeViewModel();
			m_documentKeywordManageTreeViewModel.Init(m_filterEditSet, m_presenterContext, keywordManagerHolder, KeywordManagerType.Document, dataUpdaterFactory);
			m_documentKeywordManageTreeViewModel.PropertyChanged += OnSubViewModelPropertyChanged;
			m_documentKeywordManageTreeViewModel.IsAssignOnly = true;
			m_segmentKeywordManageTreeViewModel = new KeywordManageTreeViewModel();
			m_segmentKeywordManageTreeViewModel.Init(m_filterEditSet, m_presenterContext, keywordManagerHolder, KeywordManagerType.Segment, dataUpdaterFactory);
			m_segmentKeywordManageTreeViewModel.PropertyChanged += OnSubViewModelPropertyChanged;
			m_segmentKeywordManageTreeViewModel.IsAssignOnly = true;
		}

		/// <summary>
		/// Example: active with source SegmentKeyword gives false to the collection list, false to
		/// the document tree and true to the segment tree.
		/// </summary>
		private void ActivateAll()
		{
			if (m_collectionManageListViewModel != null)
			{
				m_collectionManageListViewModel.Activate(m_isActivated && IsCollectionListVisible);
			}
			if (m_documentKeywordManageTreeViewModel != null)
			{
				m_documentKeywordManageTreeViewModel.Activate(m_isActivated && IsDocumentKeywordTreeVisible);
			}
			if (m_segmentKeywordManageTreeViewModel != null)
			{
				m_segmentKeywordManageTreeViewModel.Activate(m_isActivated && IsSegmentKeywordTreeVisible);
			}
		}

		private void OnFreezeContextChanged(object sender, FreezeContextChangedArgs e)
		{
			// IsFrozen becomes true when the combined bitmask has any of these seven keyword,
			// organizer or match-list bits; other bits alone leave it false.
			int combinedFreezeContext = m_presenterContext.FreezeManager.CombinedFreezeContext;
			IsFrozen = ((combinedFreezeContext & (int)FreezeContext.KeywordManagerRetrieve) != 0 || (combinedFreezeContext & (int)FreezeContext.KeywordManagerUpdate) != 0 || (combinedFreezeContext & (int)FreezeContext.KeywordManagerUpdate2) != 0 || (combinedFreezeContext & (int)FreezeContext.OrganizerRetrieveCollectionList) != 0 || (combinedFreezeContext & (int)FreezeContext.OrganizerRetrievePresenterItemList) != 0 || (combinedFreezeContext & (int)FreezeContext.PresenterItemMatchListAddKeyword) != 0 || (combinedFreezeContext & (int)FreezeContext.PresenterItemMatchListUnassignKeyword) != 0);
		}

		private void OnLocationManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only the organizer set reacts, and it always has a collection list. A collection
			// location selects Collection, and any other location returns to DocumentKeyword.
			if (BindableObject.IsProperty(sender, e, "LocationContext") && m_filterEditSet.Equals(FilterEditSetEnum.OrganizerSet))
			{
				if (m_collectionManageListViewModel.IsLocationContextCollection)
				{
					FilterSource = FilterSourceEnum.Collection;
				}
				else
				{
					FilterSource = FilterSourceEnum.DocumentKeyword;
				}
			}
		}

		/// <summary>
		/// Raises the combined property again so bindings read the value across all children.
		/// </summary>
		private void OnSubViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "IsRetrievingData"))
			{
				RaisePropertyChanged("IsRetrievingData");
			}
			else if (BindableObject.IsProperty(sender, e, "IsUpdatingData"))
			{
				RaisePropertyChanged("IsUpdatingData");
			}
		}
	}
}
