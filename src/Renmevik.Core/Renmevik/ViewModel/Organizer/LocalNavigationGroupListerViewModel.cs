#region Using directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

using Renmevik.ViewModel.Session;
using Renmevik.Common;
using Renmevik.Model.Session;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;

#endregion Using directives

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Content Lister View Model that organizes LocalPresenterItems (from a local search)
    /// into navigable groups based on date or name of the PI.  This is NOT meant 
    /// to match on navigation groups built from a Library Search.
    /// </summary>
    public class LocalNavigationGroupListerViewModel : ViewModelBase, INavigationGroupListerViewModel
    {
        /// <summary>
        /// Groups are rebuilt from the item lister whenever its PresenterItemList changes, so both
        /// arguments are required and the lister must implement INotifyPropertyChanged for the
        /// subscription below to work.
        /// </summary>
        public LocalNavigationGroupListerViewModel(IPresenterItemListerViewModel itemLister, IQueryManager queryManager)
        {
            this.m_itemLister = Guard.ArgumentNull(nameof(itemLister), itemLister);
            this.m_queryManager = Guard.ArgumentNull(nameof(queryManager), queryManager);

            this.m_navigationGroups = new List<INavigationGroupViewModel>();


            // Listen for changes in the item lister's item list.
            // When that happens, re-compute our own items.

            this.m_itemLister.PropertyChanged += ItemLister_PropertyChanged;
        }

        /// <summary>
        /// Subclasses that want to group by Collection should set this to true after construction.
        /// </summary>
        public bool ShowCollection { get; set; }

        /// <summary>
        /// Adds one match to the group matching the current mode. Change notifications are raised
        /// only when the number of groups changes, so an item joining an existing group raises
        /// nothing here.
        /// </summary>
        public void AddPresenterItemMatch(IPresenterItemMatch piMatch)
        {
            int oldCount = this.ContentCount;

            if (!this.ShowCollection)
            {
                if (m_queryManager.SearchContext.SortingContext.SortOrder == SortingContext.SortOrderEnum.OrderByDate)
                {
                    this.AddPresenterItemToLocalDateNavigationGroup(piMatch);
                }
                else if (m_queryManager.SearchContext.SortingContext.SortOrder == SortingContext.SortOrderEnum.OrderByName)
                {
                    this.AddPresenterItemToLocalNameNavigationGroup(piMatch);
                }
            }
            else
            {
                AddPresenterItemToLocalCollectionNavigationGroup(piMatch);
            }

            if (oldCount != this.ContentCount)
            {
                RaisePropertyChanged("NavigationGroupList");
                RaisePropertyChanged("HasContentData");
                RaisePropertyChanged("ContentCount");
            }

        }

        /// <summary>
        /// Removal does not edit groups in place. A refresh of the item lister is scheduled
        /// instead, so a burst of removals within 100 ms triggers a single rebuild through
        /// ItemLister_PropertyChanged. The index argument is not used.
        /// </summary>
        public void RemovePresenterItemMatch(IPresenterItemMatch piMatch, int index)
        {
            m_lastActionTimer.TimedInvoke(100,
                                          () =>
                                              {
                                                  //based on the filtering conditions, we might need to recompute navigation groups
                                                  //so recompute everything each time something changes
                                                  this.m_itemLister.Refresh();
                                              });
        }

        #region IContentListerViewModel Members

        public bool IsRetrievingData
        {
            get { return false; }
        }

        public bool IsActivated
        {
            get { return false; }
        }

        public bool HasContentData
        {
            get { return this.m_navigationGroups.Count != 0; }
        }

        public int ContentCount
        {
            get { return this.m_navigationGroups.Count; }
        }



        #endregion




        #region IContentListerViewModel actions

        /// <summary>
        /// The groups are built from the items of the item lister: displaying builds them again,
        /// resetting empties them, and activating activates the item lister, whose new list
        /// rebuilds them.
        /// </summary>
        public void DisplayContent()
        {
            this.ClearNavigationGroups();
            if (this.m_itemLister.PresenterItemList.Count() != 0)
            {
                this.ComputeNavigationGroups();
            }

            RaisePropertyChanged("NavigationGroupList");
            RaisePropertyChanged("HasContentData");
            RaisePropertyChanged("ContentCount");
        }

        public void ClearContent()
        {
            this.ClearNavigationGroups();
            RaisePropertyChanged("NavigationGroupList");
            RaisePropertyChanged("HasContentData");
            RaisePropertyChanged("ContentCount");
        }

        public void Reset()
        {
            ClearContent();
        }

        public void Activate(bool isActive)
        {
            this.m_itemLister.Activate(isActive);
        }

        public void RefreshCurrentPage()
        {
            Refresh();
        }

        /// <summary>
        /// Local groups are not retrieved from a library search, so no retriever and no context
        /// are used.
        /// </summary>
        public void InitNavigationGroupListDataRetriever(INavigationGroupListDataRetriever navigationGroupListDataRetriever)
        {
        }

        public void InitPresenterContext(IPresenterContext presenterContext)
        {
        }

        #endregion

        #region IContentListerWithPagingViewModel Members

        public IPagingViewModel PagingViewModel { get; set; }

        public bool ShowPaging
        {
            get { return false; }
        }

        #endregion IContentListerWithPagingViewModel Members




        #region INavigationGroupListerViewModel Members

        public System.Collections.ObjectModel.ReadOnlyObservableCollection<INavigationGroupViewModel> NavigationGroupList
        {
            // Each read returns a new snapshot wrapper, so bindings only see changes when
            // NavigationGroupList is raised again.
            get { return new System.Collections.ObjectModel.ReadOnlyObservableCollection<INavigationGroupViewModel>(new System.Collections.ObjectModel.ObservableCollection<INavigationGroupViewModel>(this.m_navigationGroups)); }
        }

        public bool DocumentIsTarget 
        {
            get { return true; }
        }




        #endregion



        #region IRefreshableViewModel Members

        public bool CanRefresh
        {
            get
            {
                return true;
            }
        }

        public void Refresh()
        {
            if (this.m_itemLister != null)
            {
                this.m_itemLister.Refresh();
            }
        }

        #endregion




        /// <summary>
        /// The selection is stored before the groups are cleared, and it is reapplied after they
        /// are recomputed. With an empty item list nothing is computed and the groups stay empty.
        /// </summary>
        private void ItemLister_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "PresenterItemList"))
            {
                // Item lister just changed its item list
                // We need to recompute navigation groups
                this.ClearNavigationGroups();

                // Compute navigation groups
                if (this.m_itemLister.PresenterItemList.Count() != 0)
                {
                    this.ComputeNavigationGroups();
                }

                RaisePropertyChanged("NavigationGroupList");
                RaisePropertyChanged("HasContentData");
                RaisePropertyChanged("ContentCount");
            }
        }

        /// <summary>
        /// Save the last selected navigation group so it can
        /// automatically be selected when we apply a new datasource
        /// </summary>
        private void StoreLastSelected()
        {
            // The cast assumes every group in the list implements INavigationGroupViewModelEx.
            INavigationGroupViewModelEx selectedGroup = this.m_navigationGroups.Cast<INavigationGroupViewModelEx>()
                .FirstOrDefault(x => x.IsNavGroupSelected);

            // If nothing is selected, the previously stored name is kept, so it can still be
            // reselected after a later refresh.
            if (selectedGroup != null)
            {
                this.m_lastSelectedNavigationGroup = selectedGroup.GroupName;
            }
        }

        /// <summary>
        /// After applying a new datasource, just to be nice, we auto-select
        /// the last previously selected navigation group if it still exists.
        /// If that fails, don't do anything, the new navigation group list will 
        /// be displayed without anything selected.
        /// </summary>
        private void ReapplyLastSelected()
        {
            if (!string.IsNullOrEmpty(this.m_lastSelectedNavigationGroup))
            {
                // Groups are matched by GroupName only. A group with the same name in a different
                // grouping mode will also be selected.
                INavigationGroupViewModelEx navGroup = this.m_navigationGroups.Cast<INavigationGroupViewModelEx>()
                    .FirstOrDefault(x => x.GroupName == this.m_lastSelectedNavigationGroup);
                if (navGroup != null)
                {
                    navGroup.IsNavGroupSelected = true;
                }
            }
        }

        private void ClearNavigationGroups()
        {
            // Store the last navigation group so it can be selected again once the groups are recomputed
            this.StoreLastSelected();
            this.m_navigationGroups.Clear();

        }

        private void ComputeNavigationGroups()
        {
            // Usage counts must start from zero on every rebuild, otherwise thumbnails from
            // discarded groups would block reuse decisions.
            this.m_thumbnailUsage.Clear();

            if (!this.ShowCollection)
            {
                if (m_queryManager.SearchContext.SortingContext.SortOrder == SortingContext.SortOrderEnum.OrderByDate)
                {
                    this.ComputeDateNavigationGroups();
                }
                else if (m_queryManager.SearchContext.SortingContext.SortOrder == SortingContext.SortOrderEnum.OrderByName)
                {
                    this.ComputeNameNavigationGroups();
                }
            }
            else
            {
                ComputeCollectionNavigationGroups();
            }

            RaisePropertyChanged("NavigationGroupList");
            RaisePropertyChanged("HasContentData");
            RaisePropertyChanged("ContentCount");

            // This runs after the notifications, so the selection is set on the new group
            // instances that the view now holds.
            ReapplyLastSelected();
        }

        #region Name Navigation Groups

        private void ComputeNameNavigationGroups()
        {
            foreach (var presenterItem in this.m_itemLister.PresenterItemList)
            {
                this.AddPresenterItemToLocalNameNavigationGroup(presenterItem);
            }
        }

        private void AddPresenterItemToLocalNameNavigationGroup(IPresenterItem presenterItem)
        {
            // Items with a null or empty name are placed in no group at all.
            if (!string.IsNullOrEmpty(presenterItem.Name))
            {
                // Find the Name Navigation Group
                var noDiacriticsName = DataFormatter.RemoveDiacritics(presenterItem.Name);
                // Diacritics are removed first, so that for example "Élan" and "Egg" both fall
                // under "E".
                var firstChar = Char.ToUpper(noDiacriticsName[0]);

                // The cast assumes that only name groups are present while in name mode.
                var group = this.m_navigationGroups.FirstOrDefault(x => ((LocalNameNavigationGroup)x).StartNameQuery == firstChar.ToString()) as LocalNameNavigationGroup;

                if (group == null)
                {
                    group = new LocalNameNavigationGroup(firstChar.ToString(), firstChar.ToString());
                    this.m_navigationGroups.Add(group);
                }

                // Add the Presenter Item to the navigation group
                group.AddPresenterItem(presenterItem);
            }
        }

        #endregion Name Navigation Groups




        #region Date Navigation Groups

        private void ComputeDateNavigationGroups()
        {
            foreach (var presenterItem in this.m_itemLister.PresenterItemList)
            {
                this.AddPresenterItemToLocalDateNavigationGroup(presenterItem);
            }
        }

        /// <summary>
        /// One item can join several groups at once, for example today, this week and its month.
        /// Each call recomputes the boundaries from the current UTC clock.
        /// </summary>
        private void AddPresenterItemToLocalDateNavigationGroup(IPresenterItem presenterItem)
        {
            // Compute start and end date for today, week and month
            var utcToday = DateTime.UtcNow;
            // This is midnight of the current UTC day. The item's CreatedDate is truncated the
            // same way without any conversion, so it is compared as if it were UTC.
            DateTime today = new DateTime(utcToday.Year, utcToday.Month, utcToday.Day, 0, 0, 0);
 
            // Despite its name, this holds the day before today and is used for the yesterday
            // group.
            DateTime tomorrow = today.Subtract(new TimeSpan(1, 0, 0, 0));

            // Compute the first day of the current week in UTC
            DayOfWeek firstDayOfWeek = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            DateTime startDateOfThisWeek = DateTime.UtcNow; 
            // Steps back to the culture's first day of the week. For example, on a Wednesday (3)
            // with a Sunday start (0), (7+3-0)%7 = 3 days back. The +7 keeps the value
            // non-negative when the week starts later than the current day.
            startDateOfThisWeek = startDateOfThisWeek.AddDays(-1 * ((7 + ((int)(DateTime.UtcNow.DayOfWeek)) - (int)(firstDayOfWeek)) % 7));
            startDateOfThisWeek = startDateOfThisWeek.Date; // Beginning of this week
            DateTime endDateOfThisWeek = startDateOfThisWeek.AddDays(7);

            // Last week
            DateTime endDateOfLastWeek = startDateOfThisWeek; 
            DateTime startDateOfLastWeek = endDateOfLastWeek.Subtract(new TimeSpan(7, 0, 0, 0));

            // This month
            DateTime startDateOfThisMonth = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1, 0, 0, 0);
            // The month's end is its last day at midnight, for example 1 March → 31 March 00:00.
            // That is not an exclusive upper bound like the week ranges use.
            DateTime endDateOfThisMonth = startDateOfThisMonth.AddMonths(1).Subtract(new TimeSpan(1, 0, 0, 0));


            // Day of creation of the item
            var utcDate = presenterItem.CreatedDate;
            DateTime date = new DateTime(utcDate.Year, utcDate.Month, utcDate.Day, 0, 0, 0);


            // Match for today

            if (today == date)
            {
                // Find today's navigation group
                var navGroup = this.FindOrCreateLocalDateNavigationGroup(today, today.AddDays(1));
                navGroup.AddPresenterItem(presenterItem);

                // Use the first GPI for Thumbnail
                if (navGroup.PresenterItemForThumbnail == null)
                {
                    navGroup.PresenterItemForThumbnail = presenterItem.ContentReference;
                    this.IncrementUsageCount(presenterItem);
                }
            }

            // Match for yesterday

            if (tomorrow == date)
            {
                // Find yesterday's navigation group
                var navGroup = this.FindOrCreateLocalDateNavigationGroup(tomorrow, tomorrow.AddDays(1));
                navGroup.AddPresenterItem(presenterItem);

                // Use the first GPI for Thumbnail
                if (navGroup.PresenterItemForThumbnail == null)
                {
                    navGroup.PresenterItemForThumbnail = presenterItem.ContentReference;
                    this.IncrementUsageCount(presenterItem);
                }
            }

            // Match for current week

            if (date >= startDateOfThisWeek && date < endDateOfThisWeek)
            {
                // Find this week's navigation goup
                var navGroup = this.FindOrCreateLocalDateNavigationGroup(startDateOfThisWeek, endDateOfThisWeek);
                navGroup.AddPresenterItem(presenterItem);

                this.SetPresenterItemThumbnail(presenterItem, navGroup);
            }

            // Match for last week

            if (date >= startDateOfLastWeek && date < endDateOfLastWeek)
            {
                // Find last week's navigation goup
                var navGroup = this.FindOrCreateLocalDateNavigationGroup(startDateOfLastWeek, endDateOfLastWeek);
                navGroup.AddPresenterItem(presenterItem);

                this.SetPresenterItemThumbnail(presenterItem, navGroup);
            }

            // Match for month
            {
                // Month group is the month in which the GPI was created
                var utcMonthDate = presenterItem.CreatedDate;
                // The month group follows the item's creation month, not the current month, so
                // older items create one group per month.
                var monthDate = new DateTime(utcMonthDate.Year, utcMonthDate.Month, 1, 0, 0, 0);
                if (startDateOfThisMonth != monthDate)
                {
                    startDateOfThisMonth = monthDate;
                    endDateOfThisMonth = startDateOfThisMonth.AddMonths(1).Subtract(new TimeSpan(1, 0, 0, 0));
                }
                var navGroup = this.FindOrCreateLocalDateNavigationGroup(startDateOfThisMonth, endDateOfThisMonth);
                navGroup.AddPresenterItem(presenterItem);

                this.SetPresenterItemThumbnail(presenterItem, navGroup);
            }
        }

        /// <summary>
        /// Each group aims for a thumbnail not shared with other groups. The current thumbnail is
        /// replaced only when the new item already has a usage entry and the current one is used by
        /// more than one group.
        /// </summary>
        private void SetPresenterItemThumbnail(IPresenterItem presenterItem, INavigationGroupViewModelEx navGroup)
        {
            if (navGroup.PresenterItemForThumbnail == null)
            {
                // The presenter item that started the group becomes the thumbnail item of the group
                navGroup.PresenterItemForThumbnail = presenterItem.ContentReference;
                this.IncrementUsageCount(presenterItem);
            }
            else
            {
                // For other presenter items, we will use them to replace the current thumbnail only if the current thumbnail
                // is used by any other navigation group
                if (this.m_thumbnailUsage.ContainsKey(presenterItem.ContentReference) &&
                        this.m_thumbnailUsage[navGroup.PresenterItemForThumbnail] > 1)
                {
                    // The current thumbnail item is used by any other navigation group
                    this.m_thumbnailUsage[navGroup.PresenterItemForThumbnail]--;
                    navGroup.PresenterItemForThumbnail = presenterItem.ContentReference;
                    this.IncrementUsageCount(presenterItem);
                }
            }
        }

        private void IncrementUsageCount(IPresenterItem presenterItem)
        {
            if (this.m_thumbnailUsage.ContainsKey(presenterItem.ContentReference))
            {
                this.m_thumbnailUsage[presenterItem.ContentReference]++;
            }
            else
            {
                this.m_thumbnailUsage.Add(presenterItem.ContentReference, 1);
            }
        }

        /// <summary>
        /// Groups are matched on exact start and end dates. After each insert the list is sorted in
        /// descending order, so the newest ranges come first.
        /// </summary>
        private LocalDateNavigationGroup FindOrCreateLocalDateNavigationGroup(DateTime startDate, DateTime endDate)
        {
            // The cast assumes that only date groups are present while in date mode.
            var navGroup = this.m_navigationGroups.Cast<LocalDateNavigationGroup>()
                .FirstOrDefault(x => x.StartDateQuery == startDate && x.EndDateQuery == endDate);


            if (navGroup == null)
            {
                navGroup = new LocalDateNavigationGroup(startDate, endDate);
                this.m_navigationGroups.Add(navGroup);

                this.m_navigationGroups.Sort((x, y) => { return y.CompareTo(x); });
            }

            return navGroup;
        }

        #endregion Date Navigation Groups




        #region Collection Navigation Groups

        private void ComputeCollectionNavigationGroups()
        {
            foreach (var presenterItem in this.m_itemLister.PresenterItemList)
            {
                this.AddPresenterItemToLocalCollectionNavigationGroup(presenterItem);
            }
        }

        private void AddPresenterItemToLocalCollectionNavigationGroup(IPresenterItem presenterItem)
        {
            // The cast requires every item's Parent to be an IPresenterItemCollection; a null
            // Parent fails at the Id lookup.
            var collection = (IPresenterItemCollection)presenterItem.Parent;
            this.FindOrCreateLocalCollectionNavigationGroup(collection).AddPresenterItem(presenterItem);
        }

        private LocalCollectionNavigationGroup FindOrCreateLocalCollectionNavigationGroup(IPresenterItemCollection piCollection)
        {
            // Collections are matched by Id rather than by reference, so separate instances of the
            // same collection share one group.
            var navGroup = this.m_navigationGroups.Cast<LocalCollectionNavigationGroup>().FirstOrDefault(x => x.Collection.Id == piCollection.Id);

            if (navGroup == null)
            {
                navGroup = new LocalCollectionNavigationGroup(piCollection);
                this.m_navigationGroups.Add(navGroup);
                // Collection groups are sorted ascending, the reverse of the date groups.
                this.m_navigationGroups.Sort((x, y) => { return x.CompareTo(y); });
            }

            return navGroup;
        }

        #endregion Collection Navigation Groups




        #region Fields

        private IPresenterItemListerViewModel m_itemLister = null;
        private IQueryManager m_queryManager = null;
        private List<INavigationGroupViewModel> m_navigationGroups = null;

        private Renmevik.Common.LastActionDispatcherTimer m_lastActionTimer = new LastActionDispatcherTimer();

        // For local navigation group list, we keep a track of the thumbnail items
        // with the number of groups that use them
        private Dictionary<DCPReference, int> m_thumbnailUsage = new Dictionary<DCPReference, int>();

        // Remember the last selected navigation group so it can be reselected.
        private string m_lastSelectedNavigationGroup = null;

        #endregion Fields
    }


}
