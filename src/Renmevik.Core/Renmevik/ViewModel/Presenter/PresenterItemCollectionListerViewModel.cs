/*
 * Keeps a list of presenter item collections filled by an asynchronous data retriever, and lets
 * callers create, delete, rename, select and sort those collections. Init must run before
 * Activate(true), because activation only subscribes and requests data once a retriever exists.
 * While activated, the view model listens to the retriever's result event and to the global
 * cache's add and remove events. A collection added to or removed from the cache triggers a new
 * request, and each result replaces the list, reapplies the remembered sort order and raises
 * change notifications. Dispose deactivates first and then resets.
 */
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renmevik.ViewModel.Presenter
{
    public class PresenterItemCollectionListerViewModel : ViewModelBase, IPresenterItemCollectionListerViewModel
    {
        #region Member Variables

        /// <summary>
        /// Set by Init. It supplies the global cache used for lookups, for creating temporary
        /// collections and for add and remove events.
        /// </summary>
        private IPresenterContext m_presenterContext;
        /// <summary>
        /// Created by the factory passed to Init. While it is null, activation subscribes to
        /// nothing and DoDisplayContent requests nothing.
        /// </summary>
        private IPresenterItemCollectionListDataRetriever m_collectionListDataRetriever;

        /// <summary>
        /// Live backing list that PresenterItemCollectionList returns directly. Each retrieval
        /// callback clears and refills it, and create and delete change it in place.
        /// </summary>
        private List<IPresenterItemCollection> m_presenterItemList;
        /// <summary>
        /// Filled during Init by looking up the cache item at DCPReference(-1, -1). It is null if
        /// that item is not an IPresenterItemCollection, because of the "as" cast.
        /// </summary>
        private IPresenterItemCollection m_localPresenterItemCollection;
        private IPresenterItemCollection m_selectedPICollection;

        /// <summary>
        /// Set true when a request is made and set false only by the retrieval callback.
        /// </summary>
        private bool m_isRetrievingData;
        private bool m_isActivated;
        private bool m_isRefreshing;
        /// <summary>
        /// Remembered so that every retrieval callback re-sorts the refreshed list in the user's
        /// chosen order. Default keeps the retriever's order.
        /// </summary>
        private SortingOrder m_sortOrder;

        #endregion

        #region Construction / Initialization

        public PresenterItemCollectionListerViewModel()
        {
            m_presenterItemList = new List<IPresenterItemCollection>();
            m_sortOrder = SortingOrder.Default;
        }

        /// <summary>
        /// Inactive instances ignore this call, so no request is sent until Activate(true).
        /// </summary>
        public void DisplayContent()
        {
            if (IsActivated)
            {
                DoDisplayContent();
            }
        }

        /// <summary>
        /// The subscribe and unsubscribe work happens in the IsActivated setter, not here.
        /// </summary>
        public void Activate(bool isActive)
        {
            IsActivated = isActive;
        }

        /// <summary>
        /// Clearing the selection first sets IsSelected to false on the old item's view model
        /// before the list is emptied.
        /// </summary>
        public void Reset()
        {
            SelectedPICollection = null;
            ClearDataRetrieverCache();
            ClearContent();
        }

        /// <summary>
        /// Emptying the list in place raises no events of its own, so the count, the emptiness flag
        /// and the list are announced explicitly.
        /// </summary>
        public void ClearContent()
        {
            m_presenterItemList.Clear();
            CollectionListHasChanged();
        }

        #endregion

        #region Public Properties

        public bool IsRetrievingData
        {
            get { return m_isRetrievingData; }
            private set
            {
                m_isRetrievingData = value;
                RaisePropertyChanged("IsRetrievingData");
            }
        }       

        public bool IsActivated
        {
            get { return m_isActivated; }
            // Removing with a new delegate instance works because .NET delegate equality compares
            // the target and the method.
            private set
            {
                m_isActivated = value;

                // Before Init there is no retriever, so only the flag changes and no events are
                // wired.
                if (m_collectionListDataRetriever != null)
                {
                    if (m_isActivated)
                    {
                        m_collectionListDataRetriever.ManageablePresenterItemCollectionListRetrieved += new PresenterItemCollectionListRetrievedHandler(CollectionListDataRetriever_ManageablePresenterItemCollectionListRetrieved);

                        m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemAdded += new PresenterItemAddedHandler(OnGlobalCachePresenterItemAdded);
                        m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemRemoved += new PresenterItemRemovedHandler(OnGlobalCachePresenterItemRemoved);
                        // Requests data at once so the list matches the current data as soon as it
                        // is activated.
                        DoDisplayContent();
                    }
                    else
                    {
                        m_collectionListDataRetriever.ManageablePresenterItemCollectionListRetrieved -= new PresenterItemCollectionListRetrievedHandler(CollectionListDataRetriever_ManageablePresenterItemCollectionListRetrieved);

                        m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemAdded -= new PresenterItemAddedHandler(OnGlobalCachePresenterItemAdded);
                        m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemRemoved -= new PresenterItemRemovedHandler(OnGlobalCachePresenterItemRemoved);
                    }
                }
            }
        }

        /// <summary>
        /// Only collection items cause a new retrieval. Other presenter item types are ignored.
        /// </summary>
        private void OnGlobalCachePresenterItemRemoved(IPresenterItem presenterItem, int index)
        {
            if (presenterItem is IPresenterItemCollection)
            {
                DoDisplayContent();
            }
        }

        private void OnGlobalCachePresenterItemAdded(IPresenterItem presenterItem)
        {
            if (presenterItem is IPresenterItemCollection)
            {
                DoDisplayContent();
            }
        }

        public bool HasContentData
        {
            get { return ContentCount != 0; }
        }

        public int ContentCount
        {
            get { return m_presenterItemList.Count; }
        }

        /// <summary>
        /// Refresh sets this to true, and only an activated retrieval callback sets it back to
        /// false.
        /// </summary>
        public bool IsRefreshing
        {
            get 
            { 
                return m_isRefreshing;
            }

            set
            {
                m_isRefreshing = value;
                RaisePropertyChanged("IsRefreshing");
            }
        }
        #endregion

        #region Interface Implementation

        /// <summary>
        /// When inactive, DisplayContent does nothing, so IsRefreshing stays true until a later
        /// activated retrieval completes.
        /// </summary>
        public void Refresh()
        {
            IsRefreshing = true;
            DisplayContent();
        }

        public bool CanRefresh
        {
            get { return true; }
        }

        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// Deactivating first unsubscribes from the retriever and cache events before Reset clears
        /// the selection and the list.
        /// </summary>
        public void Dispose()
        {
            if (IsActivated)
            {
                IsActivated = false;
            }

            Reset();
        }

        #endregion

        #region IOnDemandTabContentViewModel Implementation
        public bool IsActive
        {
            get { return IsActivated; }
        }
        #endregion

        #region IPresenterItemCollectionLister Implementation

        /// <summary>
        /// Returns the internal list itself, so callers see every later in-place change.
        /// </summary>
        public IList<IPresenterItemCollection> PresenterItemCollectionList
        {
            get { return m_presenterItemList; }
        }

        public IPresenterItemCollection LocalPresenterItemCollection
        {
            get { return m_localPresenterItemCollection; }
            private set
            {
                m_localPresenterItemCollection = value;
                RaisePropertyChanged("LocalPresenterItemCollection");
            }
        }

        /// <summary>
        /// A same-reference assignment returns without notifying. Otherwise the old item's
        /// IsSelected is set to false and the new item's to true. Each item's Extension must be an
        /// IPresenterItemCollectionViewModel, or the cast throws InvalidCastException.
        /// </summary>
        public IPresenterItemCollection SelectedPICollection
        {
            get { return m_selectedPICollection; }
            set
            {
                if (m_selectedPICollection == value)
                    return;

                if (m_selectedPICollection != null)
                {
                    ((IPresenterItemCollectionViewModel)m_selectedPICollection.Extension).IsSelected = false;
                }

                m_selectedPICollection = value;

                if (m_selectedPICollection != null)
                {
                    ((IPresenterItemCollectionViewModel)m_selectedPICollection.Extension).IsSelected = true;
                }

                RaisePropertyChanged("SelectedPICollection");
            }
        }

        /// <summary>
        /// The context is set first because InitPresenterContext reads the global cache.
        /// Guard.ArgumentNull returns its argument, which is why it can be chained.
        /// </summary>
        public void Init(IPresenterContext presenterContext, IPresenterItemRetrieverFactory dataRetrieverFactory)
        {
            InitPresenterContext(Guard.ArgumentNull("presenterContext", presenterContext));

            InitCollectionListDataRetriever(Guard.ArgumentNull("dataRetrieverFactory", dataRetrieverFactory).CreatePresenterItemCollectionListDataRetriever());
        }

        /// <summary>
        /// Names are compared after RemoveDiacritics and ToLowerInvariant, so "Notes" clashes with
        /// an existing "notes" and a plain Exception is thrown. Otherwise a temporary collection is
        /// created, added as a child of the cache item at DCPReference(-1), and appended locally.
        /// No change notification is raised here.
        /// </summary>
        public IPresenterItemCollection CreateNewSynchronizedCollection(string collectionName)
        {
            Guard.ArgumentNullOrEmpty("collectionName", collectionName);

            string newCollectionNameWithoutDiacritics = DataFormatter.RemoveDiacritics(collectionName);

            if (null != PresenterItemCollectionList.FirstOrDefault(x => DataFormatter.RemoveDiacritics(x.Name).ToLowerInvariant() == newCollectionNameWithoutDiacritics.ToLowerInvariant()))
            {
                // Name already used, we should signalize that to the UI.
                throw new Exception("A collection with the same name already exists");
            }

            IPresenterItemCollection collection = m_presenterContext.GlobalCacheManager.PresenterItemFactory.CreateTempCollection(true, collectionName);


            m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(new DCPReference(-1L)).AddChild(collection);

            // For the moment no need to retrieve the entire list of synchronized collections, the local data is refreshed
            // (adding / removing) upon receiving notification for local collection list changes.

            if (!m_presenterItemList.Contains(collection))
            {
                m_presenterItemList.Add(collection);
            }

            return collection;
        }

        /// <summary>
        /// The guard rejects ids below 1. An id that is not in the local list does nothing. A match
        /// is removed from the list before DeleteCollection is called on it, and no notification is
        /// raised.
        /// </summary>
        public void DeleteSynchronizedCollection(long collectionId)
        {
            Guard.ArgumentBelowLowerBound("collectionId", collectionId, 1L);

            IPresenterItemCollection collection = m_presenterItemList.FirstOrDefault(x => x.Id == collectionId);

            if (collection != null)
            {
                if (m_presenterItemList.Contains(collection))
                {
                    m_presenterItemList.Remove(collection);
                }

                collection.DeleteCollection();
            }
        }

        /// <summary>
        /// The duplicate check runs against every name, including the target's own. For example,
        /// renaming "Notes" to "NOTES" throws because its current name matches. An unknown id
        /// passes the check and then changes nothing.
        /// </summary>
        public void RenameSyncronizedCollection(long collectionId, string collectionName)
        {
            Guard.ArgumentBelowLowerBound("collectionId", collectionId, 1L);
            Guard.ArgumentNullOrEmpty("collectionName", collectionName);

            string newCollectionNameWithoutDiacritics = DataFormatter.RemoveDiacritics(collectionName);

            if (null != PresenterItemCollectionList.FirstOrDefault(x => DataFormatter.RemoveDiacritics(x.Name).ToLowerInvariant() == newCollectionNameWithoutDiacritics.ToLowerInvariant()))
            {
                // Name already used, we should signalize that to the UI.
                throw new Exception("A collection with the same name already exists");
            }

            IPresenterItemCollection collection = m_presenterItemList.FirstOrDefault(x => x.Id == collectionId);

            if (collection != null)
            {
                // Ideally this should be an asynchronous operation, for now trigger update on DDLRenderer for the creation or update of a sync list.
                // currently the sync list collection names are effective only for the user view .NET side, no server update is required.
                collection.Name = collectionName;

            }
        }

        /// <summary>
        /// Each public sort stores the order for later retrievals, then sorts and notifies
        /// immediately.
        /// </summary>
        public void SortAlphaAZ()
        {
            m_sortOrder = SortingOrder.AlphaAZ;
            SortAlphaAZ(true);
        }

        public void SortAlphaZA()
        {
            m_sortOrder = SortingOrder.AlphaZA;
            SortAlphaZA(true);
        }

        public void SortMostContent()
        {
            m_sortOrder = SortingOrder.MostContent;
            SortMostContent(true);
        }

        public enum SortingOrder
        {
            Default,
            AlphaAZ,
            AlphaZA,
            MostContent
        }

        /// <summary>
        /// Fewer than two items are left as they are. Names are lowered before RemoveDiacritics and
        /// compared with string.CompareTo, which uses the current culture.
        /// </summary>
        protected void SortAlphaAZ(bool notify)
        {
            if (m_presenterItemList != null && m_presenterItemList.Count >= 2)
            {
                m_presenterItemList.Sort((x, y) => DataFormatter.RemoveDiacritics(x.Name.ToLowerInvariant()).CompareTo(DataFormatter.RemoveDiacritics(y.Name.ToLowerInvariant())));

                if (notify)
                {
                    RaisePropertyChanged("PresenterItemCollectionList");
                }
            }
        }

        protected void SortAlphaZA(bool notify)
        {
            if (m_presenterItemList != null && m_presenterItemList.Count >= 2)
            {
                // The list is sorted ascending and then reversed to get Z-A.
                m_presenterItemList.Sort((x, y) => DataFormatter.RemoveDiacritics(x.Name.ToLowerInvariant()).CompareTo(DataFormatter.RemoveDiacritics(y.Name.ToLowerInvariant())));
                m_presenterItemList.Reverse();

                if (notify)
                {
                    RaisePropertyChanged("PresenterItemCollectionList");
                }
            }
        }

        protected void SortMostContent(bool notify)
        {
            if (m_presenterItemList != null && m_presenterItemList.Count >= 2)
            {
                // The list is sorted ascending by child count and then reversed, so counts 3, 10,
                // 5 become 3, 5, 10 and finally 10, 5, 3.
                m_presenterItemList.Sort((x, y) => x.GetChildCount().CompareTo(y.GetChildCount()));
                m_presenterItemList.Reverse(); // Result isn't what we expect, reverse.

                if (notify)
                {
                    RaisePropertyChanged("PresenterItemCollectionList");
                }
            }
        }

        /// <summary>
        /// Default returns early, leaving the list in the order the retriever delivered it.
        /// </summary>
        private void ApplySortingOrder(bool notify)
        {
            if (m_sortOrder == SortingOrder.Default)
            {
                return;
            }
            else
            {
                switch (m_sortOrder)
                {
                    case SortingOrder.AlphaAZ:
                        SortAlphaAZ(notify);
                        break;
                    case SortingOrder.AlphaZA:
                        SortAlphaZA(notify);
                        break;
                    case SortingOrder.MostContent:
                        SortMostContent(notify);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        #region Init Implementation

        private void InitPresenterContext(IPresenterContext presenterContext)
        {
            m_presenterContext = presenterContext;
            LocalPresenterItemCollection = m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindOrCreatePresenterItem(new DCPReference(-1L, -1L)) as IPresenterItemCollection;
        }

        private void InitCollectionListDataRetriever(IPresenterItemCollectionListDataRetriever collectionListDataRetriever)
        {
            m_collectionListDataRetriever = Guard.ArgumentNull("collectionListDataRetriever", collectionListDataRetriever);
        }
        #endregion

        #region Private Methods

        private void ClearDataRetrieverCache()
        {
            // Emtpy for the moment
        }

        /// <summary>
        /// List&lt;T&gt; raises no change events, so the three dependent properties are announced
        /// by name after each in-place change.
        /// </summary>
        private void CollectionListHasChanged()
        {
            RaisePropertyChanged("HasContentData");
            RaisePropertyChanged("ContentCount");
            RaisePropertyChanged("PresenterItemCollectionList");
        }

        /// <summary>
        /// Marks the retrieval as in progress before requesting. The result arrives through the
        /// retriever's event, not as a return value.
        /// </summary>
        private void DoDisplayContent()
        {
            IsRetrievingData = true;

            if (m_collectionListDataRetriever != null)
            {
                m_collectionListDataRetriever.RetrieveManageablePresenterItemCollectionList(null, null, null);
            }
        }

        /// <summary>
        /// Results that arrive while inactive are dropped. Sorting runs without its own
        /// notification because CollectionListHasChanged announces the list afterwards, which
        /// avoids a duplicate notification.
        /// </summary>
        private void CollectionListDataRetriever_ManageablePresenterItemCollectionListRetrieved(IEnumerable<IPresenterItemCollection> presenterItemCollectionList, QueryToken queryToken)
        {
            if (IsActivated)
            {
                // The contents are replaced, not merged, so any item added locally and not
                // returned by the retriever disappears.
                m_presenterItemList.Clear();
                m_presenterItemList.AddRange(presenterItemCollectionList);

                // Apply previously set sorting either when runtime or when opening front from TOC.
                ApplySortingOrder(false);

                IsRetrievingData = false;

                if (IsRefreshing)
                {
                    IsRefreshing = false;
                }

                CollectionListHasChanged();
            }
        }

        #endregion
    }
}
