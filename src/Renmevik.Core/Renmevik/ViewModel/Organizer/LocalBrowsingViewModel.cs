/*
 * Builds a browsing view model whose lister shows the contents of a current collection kept by the
 * context's location manager. The constructor assembles the lister with paging created with
 * Int32.MaxValue, sorting and a match strategy. It then subscribes to the global presenter data
 * cache so that item matches added, removed or moved elsewhere are mirrored in the list. Setting
 * the collection reinitialises the location manager, and every read goes back to it.
 */
using System;

namespace Renmevik.ViewModel.Organizer
{
    using Renmevik.ViewModel.Session;
    using Model.Presenter;
    using Model.Session;

    public class LocalBrowsingViewModel : BrowsingViewModelBase
    {
        #region constructors
        public LocalBrowsingViewModel(IPresenterContext presenterContext, IQueryManager queryManager)
            : base(presenterContext, queryManager)
        {
            CreateSubViewModels(presenterContext);
        }

        #endregion

        #region properties
        public IPresenterItemCollection PresenterItemCollection
        {
            get
            {
                // Not cached here: each read asks the location manager, so the handlers below
                // always compare against its current collection.
                return m_presenterContext.LocationManager.GetCurrentCollection();
            }
            set
            {
                if (value != null)
                { 
                    // The location is built from the parent's id and the collection's own id, so a
                    // non-null value must have a non-null Parent.
                    m_presenterContext.LocationManager.Init(new LocationContext(value.Parent.Id, value.Id));
                }
                else
                {
                    // Clearing the collection resets the location with both ids zero.
                    m_presenterContext.LocationManager.Init(new LocationContext(0, 0));
                }

                RaisePropertyChanged("PresenterItemCollection");
            }
        }
        #endregion

        #region methods

        private void CreateSubViewModels(IPresenterContext presenterContext)
        {
            LocalPresenterItemListerViewModel presenterItemListerViewModel = new LocalPresenterItemListerViewModel(m_queryManager);
            presenterItemListerViewModel.PagingViewModel = new PagingViewModel(presenterItemListerViewModel, Int32.MaxValue);
            presenterItemListerViewModel.SortingViewModel = new SortingViewModel(m_queryManager);
            presenterItemListerViewModel.ApplyStrategy(new LocalPresenterItemListerMatchStrategy(presenterItemListerViewModel, m_presenterContext));
            // Assigning through the base property also hooks the lister's completion event.
            PresenterItemListerViewModel = presenterItemListerViewModel;

            presenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemMatchAdded += HandlePresenterItemMatchAdded;
            presenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemMatchRemoved += HandlePresenterItemMatchRemoved;
            presenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemMatchMovedTo += HandlePresenterItemMatchMovedTo;
        }

        /// <summary>
        /// With no current collection every added match is shown unfiltered; the casts here and
        /// below expect the lister to still be the local lister built in the constructor.
        /// </summary>
        private void HandlePresenterItemMatchAdded(IPresenterItemMatch presenterItemMatch)
        {
            // add presenter item if the current collection is in the owner collections list
            if (PresenterItemCollection != null)
            {
                if (presenterItemMatch.OwnerCollectionList.Contains(PresenterItemCollection))
                    ((LocalPresenterItemListerViewModel)PresenterItemListerViewModel).AddPresenterItemMatch(presenterItemMatch);
            }
            else
                ((LocalPresenterItemListerViewModel)PresenterItemListerViewModel).AddPresenterItemMatch(presenterItemMatch);
        }

        /// <summary>
        /// Removals are forwarded with the cache's index, whatever the current collection is.
        /// </summary>
        private void HandlePresenterItemMatchRemoved(IPresenterItemMatch presenterItemMatch, int index)
        {
            ((LocalPresenterItemListerViewModel)PresenterItemListerViewModel).RemovePresenterItemMatch(presenterItemMatch, index);
        }

        /// <summary>
        /// Example: a match moved from collection 5 to collection 8 is removed while 5 is current
        /// and added while 8 is current; with no current collection, or when neither id matches,
        /// the list stays as it is. Removal passes index 0 rather than a cache index.
        /// </summary>
        private void HandlePresenterItemMatchMovedTo(IPresenterItemMatch presenterItemMatch, IPresenterItemCollection fromCollection, IPresenterItemCollection toCollection)
        {
            if (PresenterItemCollection != null)
            {
                if (PresenterItemCollection.Id == fromCollection.Id)
                {
                    ((LocalPresenterItemListerViewModel)PresenterItemListerViewModel).RemovePresenterItemMatch(presenterItemMatch, 0);
                }
                else if (PresenterItemCollection.Id == toCollection.Id)
                {
                    ((LocalPresenterItemListerViewModel)PresenterItemListerViewModel).AddPresenterItemMatch(presenterItemMatch);
                }
            }
        }
        #endregion
    }
}
