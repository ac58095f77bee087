/*
 * Declares a lister of presenter items that supports paging, sorting, layout and selection, with
 * its presenter context given through InitPresenterContext. It exposes the items and their total
 * count, flags for an empty list and for showing sorting or paging, and lookups by reference. The
 * lookups cover the next item, last-item tests, membership and index. A settable current item and
 * current index are also exposed.
 */
using System;
using System.Collections.Generic;
using Renmevik.Common;
using Renmevik.Library.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    public interface IPresenterItemListerViewModel : IContentListerWithPagingViewModel, IContentListerWithSortingViewModel, IContentListerLayoutViewModel, IPresenterItemSelectionViewModel
    {
        // Initialization
        void InitPresenterContext(IPresenterContext presenterContext);

        // PresenterItems
        IList<IPresenterItem> PresenterItemList { get; }
        /// <summary>
        /// The count is a long while GetPresenterItemIndexInList returns an int, so the total may
        /// be larger than the range of any index into the list.
        /// </summary>
        long TotalItemCount { get; }

        // UI updated
        bool HasNoItem { get; }
        bool ShowSortingOrPaging { get; }

        // Misc
        IPresenterItem GetNextPresenterItem(DCPReference reference);
        /// <summary>
        /// This is the asynchronous form of GetNextPresenterItem. It returns void, and the item
        /// arrives through the GetNextPresenterItemCompleted event.
        /// </summary>
        void GetNextPresenterItemAsync(DCPReference reference);
        event EventHandler<Renmevik.Common.EventArgs<IPresenterItem>> GetNextPresenterItemCompleted;
        bool IsLastPresenterItem(DCPReference reference);
        bool IsLastPresenterItemOnPage(DCPReference reference);

        bool IsPresenterItemInList(DCPReference reference);
        int GetPresenterItemIndexInList(DCPReference reference);

        IPresenterItem CurrentItem { set; get; }
        int CurrentItemIndex { set; get; }
        bool HasAlwaysCurrentItem { set; get; }
        bool SearchInContext { get; set; }
        bool IsRefreshing { get;  }
    }
}
