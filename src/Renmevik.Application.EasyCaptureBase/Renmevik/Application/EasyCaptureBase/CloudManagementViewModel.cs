/*
 * Computes summary figures for a cloud management screen: how many matches sit in the local
 * library, how many belong to synchronized collections with media online or offline, their sizes
 * in bytes, and how many collections exist. Init creates the match and collection retrievers and
 * subscribes to the global presenter cache. Reading any figure calls GetMatches or GetCollections,
 * which starts one retrieval and reports 0 until its callback fills the cached list and raises
 * PropertyChanged so bindings read again. Cache add, remove and move events clear the retrieved
 * flags so the next read fetches the lists again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel;
using Renmevik.Windows.Input;

namespace Renmevik.Application.EasyCaptureBase
{
    public class CloudManagementViewModel : DisposableViewModelBase, IMainViewModel, ICommandBinding
    {
        /// <summary>
        /// A match whose parent collection has this Id counts as local library; a match in any
        /// other non-null parent collection counts as synchronized, and a match with no parent
        /// collection counts in neither group.
        /// </summary>
        private const long MyLibraryCollectionId = -1;

        /// <summary>
        /// Only stored and reported by IsActive and Activate; no other member here reads it.
        /// </summary>
        private bool m_isActive = false;
        /// <summary>
        /// Each list has a pair of flags: Retrieving blocks a second request while one is
        /// outstanding, and Retrieved lets reads use the cached list until a cache event clears it.
        /// </summary>
        private bool m_matchListIsRetrieved = false;
        private bool m_matchListIsRetrieving = false;
        private bool m_collectionListIsRetrieved = false;
        private bool m_collectionListIsRetrieving = false;
        /// <summary>
        /// Null until Init creates both lists, and the same instances are refilled on every
        /// retrieval after that.
        /// </summary>
        private List<IPresenterItemMatch> m_matchList = null;
        private List<IPresenterItemCollection> m_collectionList = null;
        private IPresenterItemMatchListDataRetriever m_presenterItemMatchListDataRetriever = null;
        private IPresenterItemCollectionListDataRetriever m_collectionListDataRetriever = null;
        /// <summary>
        /// Kept so DisposeDerived can detach the three handlers that Init attached.
        /// </summary>
        private IPresenterDataGlobalCache m_presenterDataGlobalCache = null;

        public CloudManagementViewModel()
        {
        }

        public bool IsActive
        {
            get { return m_isActive; }
        }

        public void Activate(bool isActive)
        {
            m_isActive = isActive;
        }

        /// <summary>
        /// Removing the handlers stops the shared cache from calling into a disposed view model and
        /// from keeping it reachable. The new delegate instances still remove the originals because
        /// delegate equality compares target and method.
        /// </summary>
        protected override void DisposeDerived()
        {
            if (m_presenterDataGlobalCache != null)
            {
                m_presenterDataGlobalCache.PresenterItemAdded -= new PresenterItemAddedHandler(PresenterItemAdded);
                m_presenterDataGlobalCache.PresenterItemRemoved -= new PresenterItemRemovedHandler(PresenterItemRemoved);
                m_presenterDataGlobalCache.PresenterItemMoved -= new PresenterItemMovedHandler(PresenterItemMoved);
            }
            base.DisposeDerived();
        }

        #region Properties

        /// <summary>
        /// Example: matches A in collection -1, B in collection 5 with local media, C in collection
        /// 7 without, and D with no parent collection give 1 here, 1 online, 1 offline, and D is
        /// counted nowhere.
        /// </summary>
        public int MatchesInLocalLibraryCount
        {
            get
            {
                if (GetMatches())
                {
                    // An exception thrown while the items are evaluated is logged, and the
                    // property then returns 0 instead of failing the binding.
                    try
                    {
                        return m_matchList.Where(x => x.ParentCollection != null && x.ParentCollection.Id == MyLibraryCollectionId).Count();
                    }
                    catch (Exception e)
                    {
                        SystemUIHandlerStatic.LogError(e);
                    }                    
                }

                return 0;
            }
        }

        /// <summary>
        /// Sums OverallMediaSizeInBytes over the same local-library matches that
        /// MatchesInLocalLibraryCount counts, and stays 0 until the match list has been retrieved.
        /// </summary>
        public long SizeOfMatchesInLocalLibrary
        {
            get
            {
                long overallSize = 0;
                if (GetMatches())
                {
                    try
                    {
                        foreach (IPresenterItemMatch match in m_matchList.Where(x => x.ParentCollection != null && x.ParentCollection.Id == MyLibraryCollectionId))
                        {
                            overallSize += match.OverallMediaSizeInBytes;
                        }
                    }
                    catch (Exception e)
                    {
                        SystemUIHandlerStatic.LogError(e);
                    }                    
                }

                return overallSize;
            }
        }

        /// <summary>
        /// Counts matches in synchronized collections whose media are not held locally.
        /// </summary>
        public int SynchronizedMatchesOnLineCount
        {
            get
            {
                if (GetMatches())
                {
                    try
                    {
                        return m_matchList.Where(x => x.ParentCollection != null && x.ParentCollection.Id != MyLibraryCollectionId).Where(x => x.MediaAreLocal == false).Count();
                    }
                    catch (Exception e)
                    {
                        SystemUIHandlerStatic.LogError(e);
                    }
                }

                return 0;
            }
        }

        /// <summary>
        /// The same filter as SynchronizedMatchesOnLineCount, but keeping the matches whose media
        /// are local.
        /// </summary>
        public int SynchronizedMatchesOffLineCount
        {
            get
            {
                if (GetMatches())
                {
                    try
                    {
                        return m_matchList.Where(x => x.ParentCollection != null && x.ParentCollection.Id != MyLibraryCollectionId).Where(x => x.MediaAreLocal == true).Count();
                    }
                    catch (Exception e)
                    {
                        SystemUIHandlerStatic.LogError(e);
                    }
                }

                return 0;
            }
        }

        /// <summary>
        /// Byte total for exactly the matches that SynchronizedMatchesOffLineCount counts. If an
        /// item throws part way through, the partial sum gathered so far is returned.
        /// </summary>
        public long SizeOfSynchronizedMatchesOffLine
        {
            get
            {
                long overallSize = 0;
                if (GetMatches())
                {
                    try
                    {
                        foreach (IPresenterItemMatch match in m_matchList.Where(x => x.ParentCollection != null && x.ParentCollection.Id != MyLibraryCollectionId).Where(x => x.MediaAreLocal == true))
                        {
                            overallSize += match.OverallMediaSizeInBytes;
                        }
                    }
                    catch (Exception e)
                    {
                        SystemUIHandlerStatic.LogError(e);
                    }
                }

                return overallSize;
            }
        }

        /// <summary>
        /// Counts every collection the manageable-collection retrieval returned, with no filtering
        /// by Id.
        /// </summary>
        public int SynchronizedCollectionCount
        {
            get
            {
                if (GetCollections())
                {
                    try
                    {
                        return m_collectionList.Count();
                    }
                    catch (Exception e)
                    {
                        SystemUIHandlerStatic.LogError(e);
                    }
                }
            
                return 0;
            }
        }

        /// <summary>
        /// False before the first match callback and again after any cache event marks the list
        /// stale.
        /// </summary>
        public bool MatchListIsRetrieved
        {
            get { return m_matchListIsRetrieved; }
        }

        #endregion

        /// <summary>
        /// Must run before any count property is read, because GetMatches and GetCollections use
        /// the retrievers and lists created here.
        /// </summary>
        public void Init(IPresenterContext presenterContext)
        {
            IPresenterContext checkedContext = Guard.ArgumentNull("presenterContext", presenterContext);

            if (checkedContext.PresenterItemRetrieverFactory != null)
            {
                m_presenterItemMatchListDataRetriever = presenterContext.PresenterItemRetrieverFactory.CreatePresenterItemMatchListDataRetriever();
                m_collectionListDataRetriever = presenterContext.PresenterItemRetrieverFactory.CreatePresenterItemCollectionListDataRetriever();
            }

            // Subscribes only when a shared cache exists; without it the lists are fetched once
            // and never marked stale.
            if (presenterContext.GlobalCacheManager != null && presenterContext.GlobalCacheManager.PresenterDataGlobalCache != null)
            {
                m_presenterDataGlobalCache = presenterContext.GlobalCacheManager.PresenterDataGlobalCache;
                presenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemAdded += new PresenterItemAddedHandler(PresenterItemAdded);
                presenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemRemoved += new PresenterItemRemovedHandler(PresenterItemRemoved);
                presenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemMoved += new PresenterItemMovedHandler(PresenterItemMoved);
            }

            m_matchList = new List<IPresenterItemMatch>();
            m_collectionList = new List<IPresenterItemCollection>();
        }

        /// <summary>
        /// Only match moves matter here. Clearing the flag and raising the change makes the binding
        /// read the count again, which starts a fresh retrieval.
        /// </summary>
        void PresenterItemMoved(IPresenterItem presenterItem, int oldIndex, int newIndex)
        {
            if (presenterItem is IPresenterItemMatch)
            {
                m_matchListIsRetrieved = false;
                RaisePropertyChanged("MatchesInLocalLibraryCount");
            }
        }

        /// <summary>
        /// Removing a collection can change which collection its matches fall under, so both lists
        /// are marked stale.
        /// </summary>
        void PresenterItemRemoved(Renmevik.Model.Presenter.IPresenterItem presenterItem, int index)
        {
            if (presenterItem is IPresenterItemMatch)
            {
                m_matchListIsRetrieved = false;
                RaisePropertyChanged("MatchesInLocalLibraryCount");
            }
            if (presenterItem is IPresenterItemCollection)
            {
                m_matchListIsRetrieved = false;
                RaisePropertyChanged("MatchesInLocalLibraryCount");
                m_collectionListIsRetrieved = false;
                RaisePropertyChanged("SynchronizedCollectionCount");
            }
        }

        /// <summary>
        /// Mirrors PresenterItemRemoved, so an added match or collection is picked up on the next
        /// read.
        /// </summary>
        void PresenterItemAdded(IPresenterItem presenterItem)
        {
            if (presenterItem is IPresenterItemMatch)
            {
                m_matchListIsRetrieved = false;
                RaisePropertyChanged("MatchesInLocalLibraryCount");
            }
            if (presenterItem is IPresenterItemCollection)
            {
                m_matchListIsRetrieved = false;
                RaisePropertyChanged("MatchesInLocalLibraryCount");            
                m_collectionListIsRetrieved = false;
                RaisePropertyChanged("SynchronizedCollectionCount");
            }        
        }

        /// <summary>
        /// Returns true only when the cached list is current. Otherwise it starts at most one
        /// request, whose callback fills the list later.
        /// </summary>
        private bool GetMatches()
        {
            if (!m_matchListIsRetrieving && !m_matchListIsRetrieved)
            {
                m_matchListIsRetrieving = true;

                // The handler runs when the retriever delivers results and replaces the cached
                // list with the returned matches.
                m_presenterItemMatchListDataRetriever.PresenterItemMatchListRetrieved += delegate(IEnumerable<IPresenterItemMatch> presenterItemMatchList, QueryToken queryToken)
                {
                    foreach (IPresenterItemMatch match in presenterItemMatchList)
                    {
                        if (match.ParentCollection != null)
                        {
                            long x = match.ParentCollection.Id;
                        }
                    }

                    m_matchList.Clear();
                    m_matchList.AddRange(presenterItemMatchList);
                    // The flags are set before the change notifications, so the reads those
                    // notifications trigger find current data and start no new request.
                    m_matchListIsRetrieved = true;
                    m_matchListIsRetrieving = false;
                    RaisePropertyChanged("MatchesInLocalLibraryCount");
                    RaisePropertyChanged("SynchronizedMatchesOnLineCount");
                    RaisePropertyChanged("SynchronizedMatchesOffLineCount");
                    RaisePropertyChanged("SizeOfMatchesInLocalLibrary");
                    RaisePropertyChanged("SizeOfSynchronizedMatchesOffLine");
                };

                // The return value is checked after this call. If the retriever raises its event
                // during the call, the first read already sees the data; otherwise it returns
                // false and the figures stay 0 until the callback.
                m_presenterItemMatchListDataRetriever.RetrievePresenterItemMatchTotalCountAndList(null, null, new SearchContext(), 0, 1000000, null, null);            
            }

            return m_matchList != null && m_matchListIsRetrieved == true;
        }

        /// <summary>
        /// Follows the same request, callback and flag sequence as GetMatches, applied to the
        /// collection list.
        /// </summary>
        private bool GetCollections()
        {
            if (!m_collectionListIsRetrieving && !m_collectionListIsRetrieved)
            {
                m_collectionListIsRetrieving = true;

                m_collectionListDataRetriever.ManageablePresenterItemCollectionListRetrieved += delegate(IEnumerable<IPresenterItemCollection> presenterItemCollectionList, QueryToken queryToken)
                {
                    m_collectionList.Clear();
                    m_collectionList.AddRange(presenterItemCollectionList);
                    m_collectionListIsRetrieved = true;
                    m_collectionListIsRetrieving = false;
                    RaisePropertyChanged("SynchronizedCollectionCount");
                };

                // Like the match request, a result delivered during this call lets the same read
                // return true.
                m_collectionListDataRetriever.RetrieveManageablePresenterItemCollectionList(null, null, null);                
            }

            return m_collectionList != null && m_collectionListIsRetrieved == true;
        }
    }
}
