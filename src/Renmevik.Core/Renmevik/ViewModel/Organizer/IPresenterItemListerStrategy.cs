using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using ILocationManager = Renmevik.Model.Presenter.ILocationManager;
using System.Collections.Generic;
using System.ComponentModel;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Retrieve strategy of a presenter item collection.
    /// </summary>
    public interface IPresenterItemListerStrategy : INotifyPropertyChanged
    {
        /// <summary>
        /// Presenter items
        /// </summary>
        IList<IPresenterItem> PresenterItemList { get; }

        /// <summary>
        /// Whole amount of retrieved items with the search context applied.
        /// </summary>
        long TotalItemCount { get; }

        /// <summary>
        /// Session Manager owner of the collection.
        /// </summary>
        ISessionManager SessionManager { get; set; }

        /// <summary>
        /// LocationManager owner of the collection.
        /// </summary>
        ILocationManager LocationManager { get; set; }

        /// <summary>
        /// Index of the first item retrieved.
        /// </summary>
        long StartIndex { get; set; }

        /// <summary>
        /// Index of the last item retrieved.
        /// </summary>
        long EndIndex { get; set; }        

        /// <summary>
        /// Token of the retrieve in progress, so results from an older retrieve can be told apart
        /// from the current one.
        /// </summary>
        QueryToken CurrentRetrieveToken { get; }

        // Methods
        void Refresh(SearchContext searchContext);
        /// <summary>
        /// Refresh reloads the list for a search context; StartIndex and EndIndex select the page
        /// to fetch.
        /// </summary>
        bool CanRefresh(SearchContext searchContext);
        void Expand(DCPReference reference);
        bool CanExpand(DCPReference reference);
        /// <summary>
        /// Expand, collapse and select operations act on the items already in PresenterItemList.
        /// </summary>
        void ToggleExpand(IPresenterItem item);
        bool CanToggleExpand(IPresenterItem item);
        void ExpandAll();
        bool CanExpandAll();
        void CollapseAll();
        bool CanCollapseAll();
        /// <summary>
        /// Reset and ClearDataRetrieverCache are separate so the list can be emptied without
        /// dropping cached retrieval data, or the reverse.
        /// </summary>
        void Reset();
        void SelectAll();
        bool CanSelectAll();
        void DeselectAll();
        bool CanDeselectAll();
        /// <summary>
        /// Forces the next Refresh to fetch again instead of reusing cached results.
        /// </summary>
        void ClearDataRetrieverCache();                
    }
}
