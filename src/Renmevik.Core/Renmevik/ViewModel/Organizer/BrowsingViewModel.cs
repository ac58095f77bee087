/*
 * Adds two editing modes on top of remote browsing. Both share the base class's editing state, and
 * m_isInDefiningMode tells them apart. The constructor binds the two mode commands. Init must then
 * run once the presenter context is available: it sets up the child view models, applies the
 * paging settings and subscribes to the query manager and the session. Every mode switch and every
 * session property change goes through RaiseModeChanged. That re-raises the mode-dependent
 * properties and the CanExecute state of both commands, so buttons and panels follow the current
 * mode and rights.
 */
using System.ComponentModel;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Remote browsing page of the presenter: the match and segment listers, the filter panel,
    /// and the managing (keyword filters) and defining (navigation trees) modes.
    /// </summary>
    public class BrowsingViewModel : RemoteBrowsingViewModel, IBrowsingViewModel
    {
        private readonly IBrowsingViewSettings m_browsingViewSettings;
        private readonly FilterNormalSetViewModel m_filterNormalSetViewModel;
        private readonly FilterEditSetViewModel m_filterEditSetViewModel;
        private readonly NavigationTreeDefinitionListEditViewModel m_navigationTreeDefinitionListEditViewModel;
        /// <summary>
        /// True only while in editing mode entered through EnterDefiningMode. It is false in
        /// managing mode and false again after LeaveEditingMode.
        /// </summary>
        private bool m_isInDefiningMode;

        public BrowsingViewModel(IPresenterContext presenterContext, IQueryManager queryManager,
            IPresenterItemCounterViewModel presenterItemCounterViewModel, IOrganizerSessionViewModel organizerSessionViewModel,
            IBrowsingViewSettings browsingViewSettings)
            : base(presenterContext, queryManager, presenterItemCounterViewModel, organizerSessionViewModel)
        {
            m_browsingViewSettings = browsingViewSettings;
            m_filterNormalSetViewModel = new FilterNormalSetViewModel();
            m_filterEditSetViewModel = new FilterEditSetViewModel();
            m_navigationTreeDefinitionListEditViewModel = new NavigationTreeDefinitionListEditViewModel();

            // Each command's CanExecute reads the matching Can… property. That keeps the command
            // state and the bound properties from diverging, and each executed handler marks the
            // event handled.
            AddLocalCommandBinding(EnterManagingModeCommand,
                (sender, e) => { EnterManagingMode(); e.Handled = true; },
                (sender, e) => { e.CanExecute = CanEnterManagingModeCommand; });
            AddLocalCommandBinding(EnterDefiningModeCommand,
                (sender, e) => { EnterDefiningMode(); e.Handled = true; },
                (sender, e) => { e.CanExecute = CanEnterDefiningModeCommand; });
        }

        /// <summary>
        /// Initialises the filter panels and the navigation tree edition on the presenter context,
        /// and the paging of both listers from the browsing settings.
        /// </summary>
        public void Init()
        {
            m_filterNormalSetViewModel.Init(m_presenterContext, m_presenterContext.LibraryDataRetrieverFactory);
            m_filterEditSetViewModel.Init(FilterEditSetEnum.OrganizerSet, m_presenterContext, m_presenterContext.KeywordManagerHolder,
                m_presenterContext.PresenterItemRetrieverFactory, m_presenterContext.DataUpdaterFactory);
            m_navigationTreeDefinitionListEditViewModel.Init(m_presenterContext);

            // With no browsing settings, both listers keep their own paging. A PagingViewModel
            // that is not the concrete type becomes null through the cast and is skipped by
            // InitPaging.
            if (m_browsingViewSettings != null)
            {
                InitPaging(m_presenterItemMatchListerViewModel.PagingViewModel as PagingViewModel);
                InitPaging(m_presenterItemSegmentListerViewModel.PagingViewModel as PagingViewModel);
            }

            // These handlers are added on each Init call, not in the constructor, because the
            // query manager and session are only read from here on.
            m_queryManager.PropertyChanged += QueryManager_PropertyChanged;
            OrganizerSessionViewModel.PropertyChanged += OrganizerSessionViewModel_PropertyChanged;
        }

        #region IBrowsingViewModel

        public ICommand EnterManagingModeCommand { get { return PresenterCommands.EnterManagingModeCommand; } }
        public ICommand EnterDefiningModeCommand { get { return PresenterCommands.EnterDefiningModeCommand; } }

        public IFilterNormalSetViewModel FilterNormalSetViewModel { get { return m_filterNormalSetViewModel; } }
        public IFilterEditSetViewModel FilterEditSetViewModel { get { return m_filterEditSetViewModel; } }
        public INavigationTreeDefinitionListEditViewModel NavigationTreeDefinitionListEditViewModel { get { return m_navigationTreeDefinitionListEditViewModel; } }

        public FilterContext FilterContext { get { return m_queryManager.FilterContext; } }
        public NavigationContext NavigationContext { get { return m_queryManager.NavigationContext; } }
        public IKeywordManagerHolder KeywordManagerHolder { get { return m_presenterContext.KeywordManagerHolder; } }
        public bool HasFilter { get { return m_queryManager.HasFilter; } }

        public bool ShowNavigationTreeDefinitionListEdit
        {
            // Shown only in defining mode, that is, editing mode with the defining flag set.
            get { return IsInEditingMode && m_isInDefiningMode; }
        }

        public bool CanEnterManagingModeCommand
        {
            // Needs the manage-content right and is refused only while already in managing mode.
            // For example, from defining mode (editing, flag true) the expression is true, so the
            // user can switch straight to managing.
            get { return OrganizerSessionViewModel.CanManageContent && !(IsInEditingMode && !m_isInDefiningMode); }
        }

        public bool CanEnterDefiningModeCommand
        {
            // Needs the keyword-pool right and is refused only while already in defining mode. It
            // is enabled both from browsing and from managing mode.
            get { return OrganizerSessionViewModel.CanDefineKeywordInPool && !(IsInEditingMode && m_isInDefiningMode); }
        }

        #endregion

        #region Managing and defining modes

        /// <summary>
        /// Managing mode: editing the listed matches with the keyword filters.
        /// </summary>
        public void EnterManagingMode()
        {
            // The flag is set before EnterEditingMode because its override ends with
            // RaiseModeChanged, which must already see the new mode.
            m_isInDefiningMode = false;
            EnterEditingMode();
        }

        /// <summary>
        /// Defining mode: editing the keywords and the navigation trees.
        /// </summary>
        public void EnterDefiningMode()
        {
            m_isInDefiningMode = true;
            EnterEditingMode();
        }

        public override void EnterEditingMode()
        {
            base.EnterEditingMode();
            RaiseModeChanged();
        }

        public override void LeaveEditingMode()
        {
            // Cleared first, so the defining flag is already false when RaiseModeChanged reports
            // the mode change.
            m_isInDefiningMode = false;
            base.LeaveEditingMode();
            RaiseModeChanged();
        }

        /// <summary>
        /// Raises every property and command state that depends on the mode or on the session's
        /// rights. It runs after each mode change and after any session property change.
        /// </summary>
        private void RaiseModeChanged()
        {
            RaisePropertyChanged("ShowNavigationTreeDefinitionListEdit");
            RaisePropertyChanged("CanEnterManagingModeCommand");
            RaisePropertyChanged("CanEnterDefiningModeCommand");
            RaiseCanExecuteChanged(EnterManagingModeCommand);
            RaiseCanExecuteChanged(EnterDefiningModeCommand);
        }

        #endregion

        #region Private

        private void InitPaging(PagingViewModel pagingViewModel)
        {
            if (pagingViewModel == null)
                return;

            // The large-layout values are the ones used: the allowed page sizes with the
            // large-layout default, then the number of page indexes shown.
            pagingViewModel.UpdateSupportedItemPerPageList(m_browsingViewSettings.ItemPerPageList, m_browsingViewSettings.ItemPerPage_LargeLayout);
            pagingViewModel.PageIndexListMaxSize = m_browsingViewSettings.PageIndexCount_LargeLayout;
        }

        private void QueryManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // FilterContext, NavigationContext and HasFilter are all read through the query
            // manager. Only a SearchContext change re-raises them; other query manager properties
            // are ignored.
            if (BindableObject.IsProperty(sender, e, "SearchContext"))
            {
                RaisePropertyChanged("FilterContext");
                RaisePropertyChanged("NavigationContext");
                RaisePropertyChanged("HasFilter");
            }
        }

        private void OrganizerSessionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is not checked: any session change may alter CanManageContent or
            // CanDefineKeywordInPool, so every mode property is re-raised.
            RaiseModeChanged();
        }

        #endregion
    }
}
