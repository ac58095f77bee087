/*
 * Lists the results of one smart playlist as a paged view. The constructor builds a search context
 * from the playlist's sort order and filter, sets up paging, and attaches a match strategy.
 * DisplayContent then asks that strategy for the first page and refreshes it. The navigation
 * helpers read the resulting presenter item list.
 */
using System.Linq;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// One playlist of the playlist manager: the matches of the current channel that its filter
    /// gives, in its sort order, up to its number of items, on one page.
    /// </summary>
    public class MatchPlaylistViewModel : PresenterItemListerViewModelBase, IMatchPlaylistViewModel
    {
        private readonly SmartPlayList m_playlist;
        private readonly SearchContext m_searchContext;
        private bool m_isCurrent;

        public MatchPlaylistViewModel(IPresenterContext presenterContext, SmartPlayList playlist)
        {
            m_playlist = playlist;
            // DisplayContent reuses this one context on every refresh.
            m_searchContext = new SearchContext(playlist.SortOrder, playlist.FilterContext);
            PagingViewModel = new PagingViewModel(this, SmartPlayList.MAX_RESULT_ITEM_COUNT);
            // The presenter context is set before the strategy is applied, and the strategy
            // receives the same context.
            InitPresenterContext(presenterContext);
            ApplyStrategy(new PresenterItemListerMatchStrategy(this, presenterContext));
        }

        public string PlaylistName
        {
            get { return m_playlist.Name; }
        }

        public bool IsCurrent
        {
            get { return m_isCurrent; }
            internal set
            {
                m_isCurrent = value;
                RaisePropertyChanged("IsCurrent");
            }
        }

        public int PresenterItemMatchCount
        {
            get { return PresenterItemList.Count; }
        }

        public override void DisplayContent()
        {
            m_strategy.StartIndex = 0;
            // EndIndex is inclusive, so a MaxResultItemCount of 25 requests indices 0 to 24.
            m_strategy.EndIndex = m_playlist.MaxResultItemCount - 1;
            m_strategy.Refresh(m_searchContext);
        }

        /// <summary>
        /// A playlist keeps its own order.
        /// </summary>
        public override bool ShowSorting
        {
            get { return false; }
        }

        protected override void PresenterItemListHasChanged()
        {
            base.PresenterItemListHasChanged();
            // The count is read from the list, so it is re-raised after each list change.
            RaisePropertyChanged("PresenterItemMatchCount");
        }

        public bool IsFirstPresenterItemMatch(DCPReference matchRef)
        {
            return GetPresenterItemIndexInList(matchRef) == 0;
        }

        public bool IsLastPresenterItemMatch(DCPReference matchRef)
        {
            // Only the current page is checked, not the whole result.
            return IsLastPresenterItemOnPage(matchRef);
        }

        public IPresenterItemMatch GetFirstPresenterItemMatch()
        {
            // Returns null when the list is empty or its first item is not a match.
            return PresenterItemList.FirstOrDefault() as IPresenterItemMatch;
        }

        public IPresenterItemMatch GetNextPresenterItemMatch(DCPReference matchRef)
        {
            // The as cast yields null when the next item is not a match.
            return GetNextPresenterItem(matchRef) as IPresenterItemMatch;
        }

        //!\ For internal use only: the match strategy creates its retriever.
        public void InitPresenterItemMatchListDataRetriever(IPresenterItemMatchListDataRetriever presenterItemMatchListDataRetriever)
        {
        }

        //!\ For internal use only: a playlist is not edited.
        public void InitPresenterItemMatchListDataUpdater(IPresenterItemMatchListDataUpdater presenterItemMatchListDataUpdater)
        {
        }
    }
}
