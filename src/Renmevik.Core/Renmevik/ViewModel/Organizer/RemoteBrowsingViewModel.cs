/*
 * Remote browsing view model that owns two listers, one for matches and one for segments, and
 * shows one or the other depending on whether the presenter context targets a document. The
 * constructor gives each lister its own paging at 60 items per page and its own remote sorting.
 * The match lister gets a retriever, an updater and the context, the segment lister a retriever
 * and the context, and the view starts in match mode. Activate(true) resolves the mode and
 * activates only that mode's lister, deactivating the other; Activate(false) turns both off.
 */
using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
	public class RemoteBrowsingViewModel : BrowsingViewModelBase, IRemoteBrowsingViewModel
	{
		#region Constants

		/// <summary>
		/// Both layouts use 60 items per page; only the page-index counts (7 and 3) differ.
		/// </summary>
		protected const long PRESENTERITEM_PER_PAGE_LARGE_LAYOUT = 60;
		protected const long PRESENTERITEM_PER_PAGE_SMALL_LAYOUT = 60;

		protected const int PAGE_INDEX_COUNT_LARGE_LAYOUT = 7;
		protected const int PAGE_INDEX_COUNT_SMALL_LAYOUT = 3;

		/// <summary>
		/// Items-per-page choices for editing mode, starting at the large-layout page size.
		/// </summary>
		protected readonly long[] SUPPORTED_ITEMPERPAGE_LIST_FOR_EDITINGMODE = new long[] { PRESENTERITEM_PER_PAGE_LARGE_LAYOUT, 180, 300, 600, 1500 };

		#endregion

		#region PresenterItemListModeEnum

		protected enum PresenterItemListModeEnum
		{
			LIST_MATCHES,
			LIST_SEGMENTS
		}
		/// <summary>
		/// Set to LIST_MATCHES in the constructor and changed only in
		/// ConfigPresenterItemListModeEnum.
		/// </summary>
		protected PresenterItemListModeEnum m_presenterItemListModeEnum;
		#endregion

		protected IPresenterItemMatchListerViewModel m_presenterItemMatchListerViewModel;
		protected IPresenterItemSegmentListerViewModel m_presenterItemSegmentListerViewModel;

		#region C'tors

		public RemoteBrowsingViewModel(IPresenterContext presenterContext, IQueryManager queryManager,
			IPresenterItemCounterViewModel presenterItemCounterViewModel, IOrganizerSessionViewModel organizerSessionViewModel)
			: base(presenterContext, queryManager)
		{
			// Both listers are built from these stored values just below, so they must be assigned
			// first.
			m_presenterItemCounterViewModel = Guard.ArgumentNull<IPresenterItemCounterViewModel>("presenterItemCounterViewModel", presenterItemCounterViewModel);
			m_organizerSessionViewModel = Guard.ArgumentNull<IOrganizerSessionViewModel>("organizerSessionViewModel", organizerSessionViewModel);

			m_presenterItemMatchListerViewModel = new PresenterItemMatchListerViewModel(m_presenterItemCounterViewModel, m_organizerSessionViewModel);
			// IsFrozen is copied from the lister once, when the paging model is created; this code
			// does not carry later changes to the lister's flag over.
			m_presenterItemMatchListerViewModel.PagingViewModel = new PagingViewModel(m_presenterItemMatchListerViewModel, PRESENTERITEM_PER_PAGE_LARGE_LAYOUT)
				{ IsFrozen = m_presenterItemMatchListerViewModel.IsFrozen };
			m_presenterItemMatchListerViewModel.SortingViewModel = new RemoteSortingViewModel(queryManager, m_presenterItemMatchListerViewModel);

			m_presenterItemSegmentListerViewModel = new PresenterItemSegmentListerViewModel(m_presenterItemCounterViewModel);
			m_presenterItemSegmentListerViewModel.PagingViewModel = new PagingViewModel(m_presenterItemSegmentListerViewModel, PRESENTERITEM_PER_PAGE_LARGE_LAYOUT)
				{ IsFrozen = m_presenterItemSegmentListerViewModel.IsFrozen };
			m_presenterItemSegmentListerViewModel.SortingViewModel = new RemoteSortingViewModel(queryManager, m_presenterItemSegmentListerViewModel);

			m_presenterItemListModeEnum = PresenterItemListModeEnum.LIST_MATCHES;

			// Data sources are passed before InitPresenterContext is called on each lister; the
			// segment lister gets no updater.
			m_presenterItemMatchListerViewModel.InitPresenterItemMatchListDataRetriever(m_presenterContext.PresenterItemRetrieverFactory.CreatePresenterItemMatchListDataRetriever());
			m_presenterItemMatchListerViewModel.InitPresenterItemMatchListDataUpdater(m_presenterContext.DataUpdaterFactory.CreatePresenterItemMatchListDataUpdater());
			m_presenterItemMatchListerViewModel.InitPresenterContext(m_presenterContext);

			m_presenterItemSegmentListerViewModel.InitPresenterItemSegmentListDataRetriever(m_presenterContext.PresenterItemRetrieverFactory.CreatePresenterItemSegmentListDataRetriever());
			m_presenterItemSegmentListerViewModel.InitPresenterContext(m_presenterContext);

			// Match mode is the starting mode, so the match lister is shown until Activate
			// switches modes.
			PresenterItemListerViewModel = m_presenterItemMatchListerViewModel;
		}

		#endregion

		#region Search & display scope

		public IPresenterItemCounterViewModel PresenterItemCounterViewModel
		{
			get
			{
				return m_presenterItemCounterViewModel;
			}
		}
		private IPresenterItemCounterViewModel m_presenterItemCounterViewModel;

        public IOrganizerSessionViewModel OrganizerSessionViewModel
        {
            get
            {
                return m_organizerSessionViewModel;
            }
        }
        private IOrganizerSessionViewModel m_organizerSessionViewModel;

		public bool SearchInContext
		{
			get
			{
				// Search-in-context is kept only on the match lister; the segment lister is not
				// affected.
				return m_presenterItemMatchListerViewModel.SearchInContext;
			}
			set
			{
				m_presenterItemMatchListerViewModel.SearchInContext = value;
			}
		}

		#endregion

		#region Activate (don't forget to overload when adding more PresenterItemListerViewModel that need specific behaviors)

		public bool IsActivated
		{
			get
			{
				// True if either lister is active; after Activate(true) that is the lister for the
				// current mode.
				return m_presenterItemMatchListerViewModel.IsActivated || m_presenterItemSegmentListerViewModel.IsActivated;
			}
		}

		public virtual void Activate(bool isActivated)
		{
			if (isActivated)
			{
				// The mode is resolved first so the calls below use it; e.g. a context that does
				// not target a document switches to segments, activating the segment lister and
				// deactivating the match lister.
				ConfigPresenterItemListModeEnum();

                m_presenterItemMatchListerViewModel.Activate(IsPresenterItemListModeMatch);
                m_presenterItemSegmentListerViewModel.Activate(IsPresenterItemListModeSegment);
            }
			else
			{
				m_presenterItemMatchListerViewModel.Activate(false);
				m_presenterItemSegmentListerViewModel.Activate(false);
			}
		}

		protected bool IsPresenterItemListModeMatch
		{
			get
			{
				return m_presenterItemListModeEnum == PresenterItemListModeEnum.LIST_MATCHES;
			}
		}

		protected bool IsPresenterItemListModeSegment
		{
			get
			{
				return m_presenterItemListModeEnum == PresenterItemListModeEnum.LIST_SEGMENTS;
            }
		}

		protected virtual void ConfigPresenterItemListModeEnum()
		{
			PresenterItemListModeEnum newPresenterItemListModeEnum = DocumentIsTarget ? PresenterItemListModeEnum.LIST_MATCHES : PresenterItemListModeEnum.LIST_SEGMENTS;

			// PresenterItemListerViewModel is reassigned only when the mode actually changes, so
			// repeated activation in the same mode keeps the current lister.
			if (m_presenterItemListModeEnum != newPresenterItemListModeEnum)
			{
				m_presenterItemListModeEnum = newPresenterItemListModeEnum;
				switch (m_presenterItemListModeEnum)
				{
					case PresenterItemListModeEnum.LIST_MATCHES:
						PresenterItemListerViewModel = m_presenterItemMatchListerViewModel;
						break;
					case PresenterItemListModeEnum.LIST_SEGMENTS:
						PresenterItemListerViewModel = m_presenterItemSegmentListerViewModel;
						break;
				}
			}
        }

        private bool DocumentIsTarget
        {
            get
            {
                // A missing context counts as not targeting a document, which selects segment
                // mode.
                return m_presenterContext != null && m_presenterContext.DocumentIsTarget;
            }
        }
        #endregion
    }
}
