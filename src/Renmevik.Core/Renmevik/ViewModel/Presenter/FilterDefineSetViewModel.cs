/*
 * Holds two keyword-definition trees, one for document keywords and one for segment keywords, and
 * keeps only the tree chosen by FilterSource active. Init creates both trees and subscribes to
 * their property changes and to freeze-context changes. The busy flags and refresh combine both
 * trees. Activate and the FilterSource setter both go through ActivateAll, which activates the
 * chosen tree only while this view model is itself active. Init must run before IsRetrievingData,
 * IsUpdatingData, CanRefresh or Refresh are used, since they dereference both trees.
 */
using System;
using System.ComponentModel;

using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Common;
using Renmevik.ViewModel;

namespace Renmevik.ViewModel.Presenter
{
  public class FilterDefineSetViewModel : ViewModelBase, IFilterDefineSetViewModel
  {
    private IPresenterContext m_presenterContext;

    private FilterEditSetEnum m_filterEditSet;
    public FilterEditSetEnum FilterEditSet
    {
      get { return m_filterEditSet; }
    }

    public bool IsOrganizerSetDisplayed
    {
      // The constructor defaults to the organizer set; Init may replace it.
      get { return (m_filterEditSet.Equals(FilterEditSetEnum.OrganizerSet)); }
    }

    private FilterSourceEnum m_filterSource;
    public FilterSourceEnum FilterSource
    {
      get { return m_filterSource; }
      // The value is not compared with the old one, so every assignment re-runs ActivateAll and
      // raises all three notifications.
      set 
      {
        m_filterSource = value;

        ActivateAll();

        RaisePropertyChanged("FilterSource");
        RaisePropertyChanged("IsDocumentKeywordTreeVisible");
        RaisePropertyChanged("IsSegmentKeywordTreeVisible");
      }
    }

    private KeywordDefineTreeViewModel m_documentKeywordDefineTreeViewModel;
    public IKeywordDefineTreeViewModel DocumentKeywordDefineTreeViewModel
    {
      get { return m_documentKeywordDefineTreeViewModel; }
    }

    public bool IsDocumentKeywordTreeVisible
    {
      get { return (m_filterSource.Equals(FilterSourceEnum.DocumentKeyword)); }
    }

    private KeywordDefineTreeViewModel m_segmentKeywordDefineTreeViewModel;
    public IKeywordDefineTreeViewModel SegmentKeywordDefineTreeViewModel
    {
      get { return m_segmentKeywordDefineTreeViewModel; }
    }

    public bool IsSegmentKeywordTreeVisible
    {
      get { return (m_filterSource.Equals(FilterSourceEnum.SegmentKeyword)); }
    }

    /// <summary>
    /// Busy when either tree is retrieving, whichever one is visible.
    /// </summary>
    public bool IsRetrievingData
    {
      get { return (m_documentKeywordDefineTreeViewModel.IsRetrievingData || m_segmentKeywordDefineTreeViewModel.IsRetrievingData); }
    }

    /// <summary>
    /// Updating is reported only when no retrieval runs. Example: with the document tree retrieving
    /// and the segment tree updating, IsRetrievingData is true and IsUpdatingData is false.
    /// </summary>
    public bool IsUpdatingData
    {
      get { return (!IsRetrievingData && (m_documentKeywordDefineTreeViewModel.IsUpdatingData || m_segmentKeywordDefineTreeViewModel.IsUpdatingData)); }
    }

    public FilterDefineSetViewModel()
    {
      m_filterEditSet = FilterEditSetEnum.OrganizerSet;

      m_filterSource = FilterSourceEnum.DocumentKeyword;
    }

    #region IFilterDefineSetViewModel Members

    /// <summary>
    /// Init does not activate the trees. If Activate(true) ran before Init, the trees stay inactive
    /// until the activation state or FilterSource changes again.
    /// </summary>
    public void Init(FilterEditSetEnum filterEditSet, IPresenterContext presenterContext, IKeywordManagerHolder keywordManagerHolder)
    {
      Guard.ArgumentNull<IPresenterContext>("presenterContext", presenterContext);
      
      m_presenterContext = presenterContext;

      m_presenterContext.FreezeManager.FreezeContextChanged += new FreezeContextChangedHandler(OnFreezeContextChanged);

      m_filterEditSet = filterEditSet;

      m_documentKeywordDefineTreeViewModel = new KeywordDefineTreeViewModel();
      m_documentKeywordDefineTreeViewModel.Init(filterEditSet, presenterContext, keywordManagerHolder, KeywordManagerType.DocumentKeywordManager);
      m_documentKeywordDefineTreeViewModel.PropertyChanged += new PropertyChangedEventHandler(OnSubViewModelPropertyChanged);
      
      m_segmentKeywordDefineTreeViewModel = new KeywordDefineTreeViewModel();
      m_segmentKeywordDefineTreeViewModel.Init(filterEditSet, presenterContext, keywordManagerHolder, KeywordManagerType.SegmentKeywordManager);
      m_segmentKeywordDefineTreeViewModel.PropertyChanged += new PropertyChangedEventHandler(OnSubViewModelPropertyChanged);
    }

    #endregion

    #region IRefreshable Members

    public bool CanRefresh
    {
      get
      {
        // Both trees must allow a refresh, and Refresh then refreshes both, including the hidden
        // one.
        return (m_documentKeywordDefineTreeViewModel.CanRefresh && m_segmentKeywordDefineTreeViewModel.CanRefresh);
      }
    }

    public void Refresh()
    {
      if (this.CanRefresh)
      {
        m_documentKeywordDefineTreeViewModel.Refresh();
        m_segmentKeywordDefineTreeViewModel.Refresh();
      }
    }

    #endregion

    #region IActivatable Members

    private bool m_isActivated;
    public bool IsActivated
    {
      get { return m_isActivated; }
    }

    public void Activate(bool isActive)
    {
      // Acts only on a change of state.
      if (m_isActivated != isActive)
      {
        m_isActivated = isActive;

        ActivateAll();
      }
    }

    /// <summary>
    /// The null checks cover a FilterSource assignment or an Activate call made before Init.
    /// Example: when active with SegmentKeyword chosen, the document tree gets Activate(false) and
    /// the segment tree Activate(true).
    /// </summary>
    private void ActivateAll()
    {
      if (m_documentKeywordDefineTreeViewModel != null)
      {
        m_documentKeywordDefineTreeViewModel.Activate(m_isActivated && IsDocumentKeywordTreeVisible);
      }

      if (m_segmentKeywordDefineTreeViewModel != null)
      {
        m_segmentKeywordDefineTreeViewModel.Activate(m_isActivated && IsSegmentKeywordTreeVisible);
      }
    }

    #endregion

    /// <summary>
    /// Forwards only the two busy flags, so bindings on the combined properties update.
    /// </summary>
    private void OnSubViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (BindableObject.IsProperty(sender, e, "IsRetrievingData"))
      {
        RaisePropertyChanged("IsRetrievingData");
        return;
      }

      if (BindableObject.IsProperty(sender, e, "IsUpdatingData"))
      {
        RaisePropertyChanged("IsUpdatingData");
        return;
      }
    }

    private void OnFreezeContextChanged(object sender, FreezeContextChangedArgs e)
    {
      // Frozen when any of the five tested bits is set in the combined mask. Other contexts, such
      // as the collection-managing one, are not tested.
      int freezeContext = m_presenterContext.FreezeManager.CombinedFreezeContext;

      IsFrozen = (((freezeContext & (int)FreezeContext.KeywordSelectionFreezeContext) > 0) ||
                  ((freezeContext & (int)FreezeContext.KeywordAvailabilityFreezeContext) > 0) ||
                  ((freezeContext & (int)FreezeContext.MatchMediabilityFreezeContext) > 0) ||
                  ((freezeContext & (int)FreezeContext.MatchListRetrievingFreezeContext) > 0) ||
                  ((freezeContext & (int)FreezeContext.MovingOrCopyingFreezeContext) > 0));
    }
  }
}
