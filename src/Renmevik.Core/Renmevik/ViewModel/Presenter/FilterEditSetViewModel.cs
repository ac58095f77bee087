/*
 * Switches between a managing view model and a defining view model, and passes refresh and
 * activation only to the child for the current mode. Both children are created in the constructor
 * and initialized together in Init. After either Enter call the two mode flags are opposites.
 */
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Common;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel;

namespace Renmevik.ViewModel.Presenter
{
  public class FilterEditSetViewModel : ViewModelBase, IFilterEditSetViewModel
  {
    private IFilterManageSetViewModel m_filterManageSetViewModel;
    public IFilterManageSetViewModel FilterManageSetViewModel
    {
      get { return m_filterManageSetViewModel; }
    }

    private IFilterDefineSetViewModel m_filterDefineSetViewModel;
    public IFilterDefineSetViewModel FilterDefineSetViewModel
    {
      get { return m_filterDefineSetViewModel; }
    }

    /// <summary>
    /// Each setter keeps the two flags opposite. Both start false, so before any Enter call neither
    /// child is activated.
    /// </summary>
    private bool m_isInManagingMode;
    public bool IsInManagingMode
    {
      get { return m_isInManagingMode; }
      private set
      {
        m_isInManagingMode = value;
        m_isInDefiningMode = !m_isInManagingMode;

        RaisePropertyChanged("IsInManagingMode");
        RaisePropertyChanged("IsInDefiningMode");
      }
    }

    private bool m_isInDefiningMode;
    public bool IsInDefiningMode
    {
      get { return m_isInDefiningMode; }
      private set
      {
        m_isInDefiningMode = value;
        m_isInManagingMode = !m_isInDefiningMode;

        RaisePropertyChanged("IsInManagingMode");
        RaisePropertyChanged("IsInDefiningMode");
      }
    }

    public FilterEditSetViewModel()
    {
      m_filterManageSetViewModel = new FilterManageSetViewModel();
      m_filterDefineSetViewModel = new FilterDefineSetViewModel();

      m_isInManagingMode = false;
      m_isInDefiningMode = false;
    }

    #region IFilterEditSetViewModel Members

    public void Init(FilterEditSetEnum filterEditSet, IPresenterContext presenterContext, IKeywordManagerHolder keywordManagerHolder,
      IPresenterItemRetrieverFactory dataRetrieverFactory, IDataUpdaterFactory dataUpdaterFactory)
    {
      m_filterManageSetViewModel.Init(filterEditSet, presenterContext, keywordManagerHolder, dataRetrieverFactory, dataUpdaterFactory);
      m_filterDefineSetViewModel.Init(filterEditSet, presenterContext, keywordManagerHolder);
    }

    #endregion

    #region IManageDefineViewModel Members

    public void EnterManagingMode()
    {
      // The mode is set before ActivateAll so the right child is switched on. Example: while
      // active, EnterManagingMode gives the manage set Activate(true) and the define set
      // Activate(false).
      IsInManagingMode = true;

      ActivateAll();
    }

    public void EnterDefiningMode()
    {
      IsInDefiningMode = true;

      ActivateAll();
    }

    #endregion

    #region IRefreshable Members

    public bool CanRefresh
    {
      get
      {
        // When neither mode has been entered, both flags are false and the define set is used.
        if (m_isInManagingMode)
        {
          return m_filterManageSetViewModel.CanRefresh;
        }
        else
        {
          return m_filterDefineSetViewModel.CanRefresh;
        }
      }
    }

    public void Refresh()
    {
      if (this.CanRefresh)
      {
        if (m_isInManagingMode)
        {
          m_filterManageSetViewModel.Refresh();
        }
        else
        {
          m_filterDefineSetViewModel.Refresh();
        }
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
      // Acts only on a change of state; mode switches reactivate through the Enter methods.
      if (m_isActivated != isActive)
      {
        m_isActivated = isActive;

        ActivateAll();
      }
    }

    private void ActivateAll()
    {
      m_filterManageSetViewModel.Activate(m_isInManagingMode && m_isActivated);
      m_filterDefineSetViewModel.Activate(m_isInDefiningMode && m_isActivated);
    }

    #endregion
  }
}
