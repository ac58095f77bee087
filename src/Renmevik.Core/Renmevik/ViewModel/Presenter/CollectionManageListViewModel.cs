/*
 * Shows the available collections as a filter tree and keeps their checked state in step with the
 * collection id of the presenter's location context. Init wires three things: the presenter
 * context, whose location changes are subscribed to; the collection list retriever, whose result
 * and error events are subscribed to; and the match-list updater that every collection item
 * receives. Refresh marks the list stale and sends a request. When the list arrives, Filters is
 * rebuilt with one CollectionManageViewModel per collection, and the collection whose id matches
 * the location context is checked. When the user checks an item, the others are unchecked and
 * Filter writes a new location context holding that collection's id. Init must run before Activate
 * or Refresh, because RetrieveCollections throws when the retriever or context is missing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Renmevik.Common;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Presenter
{
  public class CollectionManageListViewModel : FilterTreeViewModelBase, ICollectionManageListViewModel
  {
    private IPresenterItemCollectionListDataRetriever m_collectionListDataRetriever;
    private IPresenterItemMatchListDataUpdater m_presenterItemMatchListDataUpdater;

    /// <summary>
    /// The warning depends on visibility, so it is re-raised with IsVisible.
    /// </summary>
    private bool m_isVisible;
    public bool IsVisible
    {
      get { return m_isVisible; }
      set
      {
        m_isVisible = value;
        RaisePropertyChanged("IsVisible");
        RaisePropertyChanged("MustShowCollectionSelectionWarning");
      }
    }

    /// <summary>
    /// Starts false, so Activate alone sends no request until Refresh has set it.
    /// RetrieveCollections clears it again before the request goes out.
    /// </summary>
    private bool m_collectionNeedToBeRetrieved;

    /// <summary>
    /// Guards against re-entry: unchecking and rechecking filters inside OnFiltersPropertyChanged
    /// can raise further IsChecked notifications, and this flag makes those nested calls do
    /// nothing.
    /// </summary>
    private bool m_isOnPropertyChangedActive;

    private bool m_isActivated;

    /// <summary>
    /// Creates an instance of the <see cref="CollectionManageListViewModel"/> class.
    /// </summary>
    public CollectionManageListViewModel()
    {
    }

    /// <summary>
    /// Only a positive id counts as a collection; zero or a negative id means the location names
    /// none.
    /// </summary>
    public bool IsLocationContextCollection
    {
      get { return (PresenterContext.LocationManager.LocationContext.CollectionId > 0); }
    }

    /// <summary>
    /// True only while active and visible and the location context names no collection.
    /// </summary>
    public bool MustShowCollectionSelectionWarning
    {
      get { return (IsActivated && IsVisible && !IsLocationContextCollection); }
    }

    #region IManageable Members

    /// <summary>
    /// Takes the collection list retriever and the data updater from the factories.
    /// </summary>
    public void Init(IPresenterContext presenterContext, IPresenterItemRetrieverFactory dataRetrieverFactory, IDataUpdaterFactory dataUpdaterFactory)
    {
      // The other two arguments are guarded inside the helper methods called below.
      Guard.ArgumentNull<IPresenterItemRetrieverFactory>("dataRetrieverFactory", dataRetrieverFactory);

      InitPresenterContext(presenterContext);

      InitCollectionListDataRetriever(dataRetrieverFactory.CreatePresenterItemCollectionListDataRetriever());

      InitDataUpdater(dataUpdaterFactory);
    }

    #endregion

    #region IFilterable Members

    /// <summary>
    /// Skipped while frozen and while InitCheckedCollection is applying checks, so that checks
    /// copied from the location are not written back to it. The current channel id is kept; the
    /// first checked collection's id is added, or the context is channel-only when nothing is
    /// checked.
    /// </summary>
    public void Filter()
    {
      if (IsActivated && !IsFrozen && !m_isInitingCheckedCollections)
      {
        if (HasFilters)
        {
          LocationContext locationContext = null;

          ICollectionManageViewModel checkedCollection = GetCheckedCollection();

          if (checkedCollection != null)
          {
            locationContext = new LocationContext(PresenterContext.LocationManager.LocationContext.ChannelId,
              checkedCollection.PresenterItemCollection.Id);
          }
          else
          {
            locationContext = new LocationContext(PresenterContext.LocationManager.LocationContext.ChannelId);
          }

          PresenterContext.LocationManager.UpdateLocationContext(locationContext);
        }
      }
    }

    #endregion

    #region IRefreshable Members

    /// <summary>
    /// Refresh is refused while a request is pending, so requests cannot overlap.
    /// </summary>
    public bool CanRefresh
    {
      get
      {
        return (IsActivated && !IsRetrievingData);
      }
    }

    public void Refresh()
    {
      if (this.CanRefresh)
      {
        // Without this flag, RetrieveCollections would send nothing.
        m_collectionNeedToBeRetrieved = true;

        RetrieveCollections();
      }
    }

    #endregion

    #region IActivatable Members

    public bool IsActivated
    {
      get { return m_isActivated; }
    }

    /// <summary>
    /// The value is stored without comparing it to the old one, so every call retries retrieval and
    /// re-syncs the checks. InitCheckedCollection skips itself while a request is pending;
    /// OnCollectionListRetrieved calls it again once the list arrives.
    /// </summary>
    public void Activate(bool isActive)
    {
      m_isActivated = isActive;

      RetrieveCollections();
      
      InitCheckedCollection();

      RaisePropertyChanged("MustShowCollectionSelectionWarning");
    }

    #endregion

    /// <summary>
    /// Handles only IsChecked changes. The sender is selected, every flat filter is unchecked, and
    /// the sender is rechecked and recorded when it reports IsChecked. Filter then runs even when
    /// the sender is not a collection item.
    /// </summary>
    protected override void OnFiltersPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (BindableObject.IsProperty(sender, e, "IsChecked"))
      {
        if (!m_isOnPropertyChangedActive && !m_isInitingCheckedCollections)
        {
          m_isOnPropertyChangedActive = true;

          ICollectionManageViewModel collection = sender as ICollectionManageViewModel;

          if (collection != null)
          {
            collection.IsSelected = true;
            
            FlatFilters.UncheckAll();

            if (collection.IsChecked)
            {
              CheckCollection(collection, true);
            }
          }

          Filter();

          m_isOnPropertyChangedActive = false;
        }

        return;
      }
    }

    private void InitPresenterContext(IPresenterContext presenterContext)
    {
      Guard.ArgumentNull<IPresenterContext>("presenterContext", presenterContext);

      PresenterContext = presenterContext;

      // Location changes re-sync the checks and the warning through
      // OnLocationManagerPropertyChanged.
      this.PresenterContext.LocationManager.PropertyChanged +=
        new PropertyChangedEventHandler(OnLocationManagerPropertyChanged);
    }

    private void InitCollectionListDataRetriever(IPresenterItemCollectionListDataRetriever collectionListDataRetriever)
    {
      Guard.ArgumentNull<IPresenterItemCollectionListDataRetriever>("collectionListDataRetriever", collectionListDataRetriever);

      m_collectionListDataRetriever = collectionListDataRetriever;

      m_collectionListDataRetriever.ManageablePresenterItemCollectionListRetrieved +=
        new PresenterItemCollectionListRetrievedHandler(OnCollectionListRetrieved);

      m_collectionListDataRetriever.PresenterItemCollectionListDataRetrieverError +=
        new DataAccessorErrorHandler(OnCollectionListDataRetrieverError);
    }

    private void InitDataUpdater(IDataUpdaterFactory dataUpdaterFactory)
    {
      Guard.ArgumentNull<IDataUpdaterFactory>("dataUpdaterFactory", dataUpdaterFactory);

      m_presenterItemMatchListDataUpdater = dataUpdaterFactory.CreatePresenterItemMatchListDataUpdater();
    }

    /// <summary>
    /// Throws MemberNullException when Init has not run. Setting the retrieving state here makes
    /// CanRefresh false and blocks InitCheckedCollection until a result or error handler clears it.
    /// </summary>
    private void RetrieveCollections()
    {
      if (m_collectionListDataRetriever == null)
      {
        throw new MemberNullException("m_collectionListDataRetriever");
      }

      if (PresenterContext == null)
      {
        throw new MemberNullException("PresenterContext");
      }
      
      if (IsActivated && m_collectionNeedToBeRetrieved)
      {
        SetIsRetrievingData(true);

        m_collectionNeedToBeRetrieved = false;

        m_collectionListDataRetriever.RetrieveManageablePresenterItemCollectionList(PresenterContext.SessionManager,
          PresenterContext.LocationManager, null);
      }
    }

    /// <summary>
    /// Sets the <see cref="BindableObject.IsRetrievingData"/> property of 
    /// <c>this</c> <see cref="BindableObject"/> object to the specified value. 
    /// </summary>
    /// <param name="isRetrievingData">
    /// True or false according to the new value to set to the 
    /// <see cref="BindableObject.IsRetrievingData"/> property of 
    /// <c>this</c> <see cref="BindableObject"/> object.
    /// </param>
    private void SetIsRetrievingData(bool isRetrievingData)
    {
      // Tags the busy state with the collection-managing freeze context.
      SetIsRetrievingData(isRetrievingData, FreezeContext.CollectionManagingFreezeContext);
    }

    /// <summary>
    /// Returns the first checked filter that is a collection item, or null when there are no
    /// filters or none is checked.
    /// </summary>
    private ICollectionManageViewModel GetCheckedCollection()
    {
      if (HasFilters)
      {
        foreach (IFilterViewModel filter in Filters)
        {
          if (filter.IsChecked)
          {
            ICollectionManageViewModel collection = filter as ICollectionManageViewModel;

            if (collection != null)
            {
              return collection;
            }
          }
        }
      }

      return null;
    }

    /// <summary>
    /// True while InitCheckedCollection sets checks, so Filter and OnFiltersPropertyChanged ignore
    /// those changes.
    /// </summary>
    private bool m_isInitingCheckedCollections;

    /// <summary>
    /// Runs only once the list is loaded and no request is pending. Example: with location
    /// collection id 7 and collections 3, 7 and 9, items 3 and 9 are unchecked and item 7 is
    /// checked and recorded. With id 0, every item ends unchecked unless a collection has id 0.
    /// </summary>
    private void InitCheckedCollection()
    {
      if (IsActivated && !m_collectionNeedToBeRetrieved && !IsRetrievingData)
      {
        if (HasFilters)
        {
          m_isInitingCheckedCollections = true;

          long currentCollectionId = PresenterContext.LocationManager.LocationContext.CollectionId;

          foreach (ICollectionManageViewModel collection in FlatFilters)
          {
            CheckCollection(collection, collection.PresenterItemCollection.Id == currentCollectionId);
          }

          m_isInitingCheckedCollections = false;
        }
      }
    }

    /// <summary>
    /// Only checked items are added to the modified list; unchecking removes nothing from it.
    /// </summary>
    private void CheckCollection(IFilterViewModel collection, bool isChecked)
    {
      collection.IsChecked = isChecked;

      if (isChecked)
      {
        FlatFilters.AddCheckedModifiedFilter(collection);
      }
    }

    private void OnLocationManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (BindableObject.IsProperty(sender, e, "LocationContext"))
      {
        // Copies the new location's collection into the checks and updates the warning, which
        // depends on the collection id.
        InitCheckedCollection();

        RaisePropertyChanged("MustShowCollectionSelectionWarning");
      }
    }

    /// <summary>
    /// A null list leaves Filters empty. The retrieving state must be cleared before
    /// InitCheckedCollection, which skips itself while data is being retrieved. SetFlatFilters must
    /// run first so that the new items are the ones checked.
    /// </summary>
    private void OnCollectionListRetrieved(IEnumerable<IPresenterItemCollection> collectionList, QueryToken queryToken)
    {
      if (PresenterContext == null)
      {
        throw new MemberNullException("PresenterContext");
      }

      Filters.Clear();

      if (collectionList != null)
      {
        foreach (IPresenterItemCollection presenterItemCollection in collectionList)
        {
          Filters.Add(new CollectionManageViewModel(PresenterContext, m_presenterItemMatchListDataUpdater, presenterItemCollection));
        }
      }

      SetIsRetrievingData(false);
      
      SetFlatFilters();

      InitCheckedCollection();

      RaisePropertyChanged("HasFilters");
    }

    /// <summary>
    /// Ends the retrieving state so Refresh is allowed again, and leaves an empty list. The checks
    /// are not re-synced here.
    /// </summary>
    private void OnCollectionListDataRetrieverError(Exception e)
    {
      if (e != null)
      {
        SystemUIHandler.ReportException(e);
      }

      Filters.Clear();

      SetIsRetrievingData(false);

      RaisePropertyChanged("HasFilters");
    }
  }
}
