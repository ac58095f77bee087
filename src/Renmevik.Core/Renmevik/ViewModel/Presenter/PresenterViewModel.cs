/*
 * Coordinates the whole presenter. It builds the login, error, share, organizer, player and
 * match-navigator view models, binds the global commands to them, and switches between organizer
 * and player mode through SetPresenterMode, which activates one side and refreshes every dependent
 * property and command. Presenting a match, scene or segment asks the global cache for its match;
 * BeginRetrievingMatch freezes the presenter until the load or error handlers call
 * EndRetrievingMatch. The freeze manager's change event turns the combined freeze contexts into
 * IsFrozen, which gates most Can properties. Mode changes and browsing write navigation history
 * entries. The player uses this class as its next-match list and player-context factory.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

using Renmevik.Component.Media;
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Player;
using Renmevik.ViewModel.Presenter.Resources;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Presenter
{
    /// <summary>
    /// The presenter: holds the organizer, the player, the match navigator and filter, the share,
    /// login and error views, switches between the organizer and the player mode, and presents
    /// what is asked for (a match, scene or segment in the player, a collection or channel in the
    /// organizer). Matches are loaded through the global cache; while one is retrieved the
    /// presenter is frozen.
    /// </summary>
    public class PresenterViewModel : DisposableViewModelBase, IPresenterViewModel, IMatchListProvider, IPlayerContextFactory
    {
        #region Private fields

        IPresenterContext m_presenterContext;
        IInitManager m_initManager;
        ISettingsManager m_settingsManager;

        LoginViewModel m_loginViewModel;
        ErrorViewModel m_errorViewModel;
        ShareViewModel m_shareViewModel;
        OrganizerViewModel m_organizerViewModel;
        PlayerViewModel m_playerViewModel;
        MatchNavigatorAndFilterViewModel m_matchNavigatorAndFilterViewModel;

        /// <summary>
        /// Organizer is only the value before Startup; Startup chooses the actual starting mode
        /// through SetPresenterMode.
        /// </summary>
        PresenterModeEnum m_presenterMode = PresenterModeEnum.Organizer;

        /// <summary>
        /// m_isMatchNavigatorActivated is the request to show the navigator.
        /// IsMatchNavigatorVisible also needs player mode, so a request made in organizer mode is
        /// kept until the next switch to player mode.
        /// </summary>
        bool m_isMatchNavigatorActivated;
        /// <summary>
        /// True only while ActivateMatchNavigator runs; CanActivateMatchNavigator reads it so the
        /// activation cannot start again from inside itself.
        /// </summary>
        bool m_isActivatingMatchNavigator;
        /// <summary>
        /// Stored and notified only; nothing in this class reads the delay.
        /// </summary>
        long m_matchNavigatorActivationDelay;

        /// <summary>
        /// Set while this presenter waits for a match it asked the global cache for.
        /// </summary>
        bool m_isRetrievingMatch;

        /// <summary>
        /// Set while a navigation history entry is loaded, so loading it writes no new entry.
        /// </summary>
        bool m_isLoadingNavigationHistory;

        /// <summary>
        /// The playlist a match was presented from; the next match is taken from it.
        /// </summary>
        IMatchPlaylistViewModel m_currentPlaylist;

        /// <summary>
        /// The match to add to the favorites once the login asked for it has succeeded.
        /// </summary>
        IPresenterItemMatch m_matchToAddAsFavorite;

        /// <summary>
        /// Filled in the constructor with Match, then Segment; SearchTarget maps the chosen entry
        /// onto the presenter context's DocumentIsTarget.
        /// </summary>
        ObservableCollection<SearchTargetEnum> m_searchTargetList;

        /// <summary>
        /// Optional. While it is null, PersistNavigationHistory writes nothing.
        /// </summary>
        INavigationHistoryPersister m_navigationHistoryPersister;

        #endregion

        #region Events

        /// <summary>
        /// Raised by Startup when the init manager loaded no match, after the starting mode has
        /// been set.
        /// </summary>
        public event NoDefaultMatchLoadedHandler NoDefaultMatchLoaded;

        /// <summary>
        /// Raised only by FinishStartup, which the owner calls when it considers startup done.
        /// </summary>
        public event StartupFinishedHandler StartupFinished;

        #endregion

        #region Ctor and Dispose

        /// <summary>
        /// The shared managers' events are subscribed only after every sub view model exists,
        /// because each handler reads those fields. The command bindings come last, once every
        /// property their can-execute lambdas read is available.
        /// </summary>
        public PresenterViewModel(
            IBasicVideoComponentFactory basicVideoComponentFactory,
            IPresenterContext presenterContext,
            IInitManager initManager,
            ISettingsManager settingsManager)
        {
            m_presenterContext = presenterContext;
            m_initManager = initManager;
            m_settingsManager = settingsManager;

            m_loginViewModel = new LoginViewModel(presenterContext);
            // LoginChanged completes LoginToAddMatchFavorite: the handler adds the remembered
            // match to the favorites once the user is logged in.
            m_loginViewModel.LoginChanged += m_loginViewModel_LoginChanged;

            m_errorViewModel = new ErrorViewModel();

            m_shareViewModel = new ShareViewModel(presenterContext);
            // The share view's IsExpanded decides which of the open and close share commands is
            // enabled, so its changes must reach this class.
            m_shareViewModel.PropertyChanged += m_shareViewModel_PropertyChanged;

            m_organizerViewModel = new OrganizerViewModel();
            m_organizerViewModel.Init(new OrganizerInitParams { PresenterContext = presenterContext, SettingsManager = settingsManager });
            // The organizer, the navigator, the player and the player's match player all report to
            // one handler, which turns editing-mode, navigator-mode and single-sector changes into
            // command refreshes.
            m_organizerViewModel.PropertyChanged += m_subViewModel_PropertyChanged;

            m_matchNavigatorAndFilterViewModel = new MatchNavigatorAndFilterViewModel(presenterContext);
            m_matchNavigatorAndFilterViewModel.Init();
            m_matchNavigatorAndFilterViewModel.PropertyChanged += m_subViewModel_PropertyChanged;

            // The presenter is the match list and the player context factory of its player.
            m_playerViewModel = new PlayerViewModel(basicVideoComponentFactory, presenterContext, settingsManager, this, this);
            // MatchOpened and MatchClosed keep the navigator's match in step with the player's
            // match.
            m_playerViewModel.MatchOpened += m_playerViewModel_MatchOpened;
            m_playerViewModel.MatchClosed += m_playerViewModel_MatchClosed;
            m_playerViewModel.PropertyChanged += m_subViewModel_PropertyChanged;
            m_playerViewModel.MatchPlayerViewModel.PropertyChanged += m_subViewModel_PropertyChanged;

            // The search targets offered to the view; the list order is Match, then Segment.
            m_searchTargetList = new ObservableCollection<SearchTargetEnum>();
            m_searchTargetList.Add(SearchTargetEnum.Match);
            m_searchTargetList.Add(SearchTargetEnum.Segment);

            // MatchLoaded and MatchLoadError end the freeze for a match this presenter asked for.
            // ErrorRaised shows presenter data errors, FreezeContextChanged recomputes IsFrozen,
            // the session's IsUserLoggedIn refreshes the login-dependent commands, and fullscreen
            // changes refresh the fullscreen commands.
            m_presenterContext.GlobalCacheManager.MatchLoaded += GlobalCacheManager_MatchLoaded;
            m_presenterContext.GlobalCacheManager.MatchLoadError += GlobalCacheManager_MatchLoadError;
            m_presenterContext.ErrorManager.ErrorRaised += ErrorManager_ErrorRaised;
            m_presenterContext.FreezeManager.FreezeContextChanged += FreezeManager_FreezeContextChanged;
            m_presenterContext.SessionManager.PropertyChanged += SessionManager_PropertyChanged;
            SystemUIHandler.FullscreenHandler.FullscreenChanged += FullscreenHandler_FullscreenChanged;

            InitCommandBindings();
        }

        /// <summary>
        /// Each subscription made in the constructor is removed here, so no handler can run on the
        /// sub view models disposed below. The player, organizer and login view models are then
        /// disposed before the base class runs its own disposal.
        /// </summary>
        protected override void DisposeDerived()
        {
            m_presenterContext.GlobalCacheManager.MatchLoaded -= GlobalCacheManager_MatchLoaded;
            m_presenterContext.GlobalCacheManager.MatchLoadError -= GlobalCacheManager_MatchLoadError;
            m_presenterContext.ErrorManager.ErrorRaised -= ErrorManager_ErrorRaised;
            m_presenterContext.FreezeManager.FreezeContextChanged -= FreezeManager_FreezeContextChanged;
            m_presenterContext.SessionManager.PropertyChanged -= SessionManager_PropertyChanged;
            SystemUIHandler.FullscreenHandler.FullscreenChanged -= FullscreenHandler_FullscreenChanged;

            m_loginViewModel.LoginChanged -= m_loginViewModel_LoginChanged;
            m_playerViewModel.MatchOpened -= m_playerViewModel_MatchOpened;
            m_playerViewModel.MatchClosed -= m_playerViewModel_MatchClosed;

            m_playerViewModel.Dispose();
            m_organizerViewModel.Dispose();
            m_loginViewModel.Dispose();

            base.DisposeDerived();
        }

        #endregion

        #region Commands

        public ICommand OpenLoginViewCommand { get { return PresenterCommands.OpenLoginViewCommand; } }
        public ICommand OpenShareViewCommand { get { return PresenterCommands.OpenShareViewCommand; } }
        public ICommand CloseShareViewCommand { get { return PresenterCommands.CloseShareViewCommand; } }
        public ICommand EnterOrganizerModeCommand { get { return PresenterCommands.EnterOrganizerModeCommand; } }
        public ICommand EnterPlayerModeCommand { get { return PresenterCommands.EnterPlayerModeCommand; } }
        public ICommand PresentCommand { get { return PresenterCommands.PresentCommand; } }
        public ICommand PresentAndPlayCommand { get { return PresenterCommands.PresentAndPlayCommand; } }
        public ICommand PresentAndPauseCommand { get { return PresenterCommands.PresentAndPauseCommand; } }
        public ICommand DeleteCommand { get { return PresenterCommands.DeleteCommand; } }
        public ICommand ClosePresenterItemCommand { get { return PresenterCommands.ClosePresenterItemCommand; } }
        public ICommand PrintMatchCommand { get { return PresenterCommands.PrintMatchCommand; } }
        public ICommand LoginToAddMatchFavoriteCommand { get { return PresenterCommands.LoginToAddMatchFavoriteCommand; } }
        public ICommand ToggleMatchFavoriteCommand { get { return PresenterCommands.ToggleMatchFavoriteCommand; } }
        public ICommand TogglePromoteMatchCommand { get { return PresenterCommands.TogglePromoteMatchCommand; } }
        public ICommand ActivateMatchNavigatorCommand { get { return PresenterCommands.ActivateMatchNavigatorCommand; } }
        public ICommand DeactivateMatchNavigatorCommand { get { return PresenterCommands.DeactivateMatchNavigatorCommand; } }
        public ICommand ToggleMatchNavigatorCommand { get { return PresenterCommands.ToggleMatchNavigatorCommand; } }
        public ICommand ActivateKeywordManageTreeCommand { get { return PresenterCommands.ActivateKeywordManageTreeCommand; } }
        public ICommand DeactivateKeywordManageTreeCommand { get { return PresenterCommands.DeactivateKeywordManageTreeCommand; } }
        public ICommand EnterMatchNavigatorAndFilterSelectModeCommand { get { return PresenterCommands.EnterMatchNavigatorAndFilterSelectModeCommand; } }
        public ICommand EnterMatchNavigatorAndFilterAssignModeCommand { get { return PresenterCommands.EnterMatchNavigatorAndFilterAssignModeCommand; } }
        public ICommand FilterKeywordCommand { get { return PresenterCommands.FilterKeywordCommand; } }
        public ICommand ToggleEditingModeCommand { get { return PresenterCommands.ToggleEditingModeCommand; } }
        public ICommand EnterEditingModeCommand { get { return PresenterCommands.EnterEditingModeCommand; } }
        public ICommand LeaveEditingModeCommand { get { return PresenterCommands.LeaveEditingModeCommand; } }
        public ICommand EnterFullscreenCommand { get { return PresenterCommands.EnterFullscreenCommand; } }
        public ICommand LeaveFullscreenCommand { get { return PresenterCommands.LeaveFullscreenCommand; } }
        public ICommand LeaveSingleSectorCommand { get { return PlayerCommands.LeaveSingleSectorCommand; } }

        /// <summary>
        /// The commands are global: the page holding the presenter control handles them, whichever
        /// of its views raises them. A command parameter names the item when the command takes
        /// one.
        /// </summary>
        private void InitCommandBindings()
        {
            // The login command opens the login with no messages and with cancel allowed;
            // IsInternalLogin chooses between the in-page login view and the web login page.
            AddGlobalCommandBinding(OpenLoginViewCommand,
                (s, e) => { OpenLoginView(null, null, false, true, IsInternalLogin, LoginMessageTypeEnum.NO_MESSAGE); e.Handled = true; },
                (s, e) => { e.CanExecute = CanOpenLoginView; });
            // The parameter is shared when it is an IShareItem, otherwise CurrentShareItem is.
            // CanExecute checks the same fallback, so the command is disabled when neither exists,
            // for example in player mode with no match loaded.
            AddGlobalCommandBinding(OpenShareViewCommand,
                (s, e) => { OpenShareView(e.Parameter as IShareItem ?? CurrentShareItem); e.Handled = true; },
                (s, e) => { e.CanExecute = CanOpenShareView && (e.Parameter is IShareItem || CurrentShareItem != null); });
            AddGlobalCommandBinding(CloseShareViewCommand,
                (s, e) => { CloseShareView(); e.Handled = true; },
                (s, e) => { e.CanExecute = CanCloseShareView; });
            // The mode commands go through the Can properties, which also refuse switching while
            // the presenter is frozen; entering player mode from a command never loads the default
            // match.
            AddGlobalCommandBinding(EnterOrganizerModeCommand,
                (s, e) => { EnterOrganizerMode(); e.Handled = true; },
                (s, e) => { e.CanExecute = CanEnterOrganizerMode; });
            AddGlobalCommandBinding(EnterPlayerModeCommand,
                (s, e) => { EnterPlayerMode(false); e.Handled = true; },
                (s, e) => { e.CanExecute = CanEnterPlayerMode; });
            // The three present commands differ only in play mode (PlayerLogic, Play, Pause) and
            // share CanPresentParameter, so a reference, a playlist, an item or an item's view
            // model is accepted by all three.
            AddGlobalCommandBinding(PresentCommand,
                (s, e) => { PresentParameter(e.Parameter, PlayModeEnum.PlayerLogic); e.Handled = true; },
                (s, e) => { e.CanExecute = CanPresentParameter(e.Parameter); });
            AddGlobalCommandBinding(PresentAndPlayCommand,
                (s, e) => { PresentParameter(e.Parameter, PlayModeEnum.Play); e.Handled = true; },
                (s, e) => { e.CanExecute = CanPresentParameter(e.Parameter); });
            AddGlobalCommandBinding(PresentAndPauseCommand,
                (s, e) => { PresentParameter(e.Parameter, PlayModeEnum.Pause); e.Handled = true; },
                (s, e) => { e.CanExecute = CanPresentParameter(e.Parameter); });
            // Delete and close take a presenter item or its view model; any other parameter
            // becomes null through ToPresenterItem and disables the command.
            AddGlobalCommandBinding(DeleteCommand,
                (s, e) => { Delete(ToPresenterItem(e.Parameter)); e.Handled = true; },
                (s, e) => { e.CanExecute = CanDelete(ToPresenterItem(e.Parameter)); });
            AddGlobalCommandBinding(ClosePresenterItemCommand,
                (s, e) => { ClosePresenterItem(ToPresenterItem(e.Parameter)); e.Handled = true; },
                (s, e) => { e.CanExecute = CanClosePresenterItem(ToPresenterItem(e.Parameter)); });
            // The match commands take a match, its view model, or no parameter at all; ToMatch
            // reads no parameter as the match currently in the player.
            AddGlobalCommandBinding(PrintMatchCommand,
                (s, e) => { PrintMatch(ToMatch(e.Parameter)); e.Handled = true; },
                (s, e) => { e.CanExecute = CanPrintMatch(ToMatch(e.Parameter)); });
            AddGlobalCommandBinding(LoginToAddMatchFavoriteCommand,
                (s, e) => { LoginToAddMatchFavorite(ToMatch(e.Parameter)); e.Handled = true; },
                (s, e) => { e.CanExecute = CanLoginToAddMatchFavorite(ToMatch(e.Parameter)); });
            AddGlobalCommandBinding(ToggleMatchFavoriteCommand,
                (s, e) => { ToggleMatchFavorite(ToMatch(e.Parameter)); e.Handled = true; },
                (s, e) => { e.CanExecute = CanToggleMatchFavorite(ToMatch(e.Parameter)); });
            AddGlobalCommandBinding(TogglePromoteMatchCommand,
                (s, e) => { TogglePromoteMatch(ToMatch(e.Parameter)); e.Handled = true; },
                (s, e) => { e.CanExecute = CanTogglePromoteMatch(ToMatch(e.Parameter)); });
            // With an item parameter, activating the navigator is enabled only for the match in
            // the player; with no parameter, only the Can property decides.
            AddGlobalCommandBinding(ActivateMatchNavigatorCommand,
                (s, e) => { ActivateMatchNavigator(); e.Handled = true; },
                (s, e) => { e.CanExecute = CanActivateMatchNavigator && IsCurrentMatchOrNone(e.Parameter); });
            AddGlobalCommandBinding(DeactivateMatchNavigatorCommand,
                (s, e) => { DeactivateMatchNavigator(); e.Handled = true; },
                (s, e) => { e.CanExecute = CanDeactivateMatchNavigator; });
            AddGlobalCommandBinding(ToggleMatchNavigatorCommand,
                (s, e) => { ToggleMatchNavigator(); e.Handled = true; },
                (s, e) => { e.CanExecute = CanToggleMatchNavigator; });
            AddGlobalCommandBinding(ActivateKeywordManageTreeCommand,
                (s, e) => { ActivateKeywordManageTree(); e.Handled = true; },
                (s, e) => { e.CanExecute = CanActivateKeywordManageTree; });
            AddGlobalCommandBinding(DeactivateKeywordManageTreeCommand,
                (s, e) => { DeactivateKeywordManageTree(); e.Handled = true; },
                (s, e) => { e.CanExecute = CanDeactivateKeywordManageTree; });
            AddGlobalCommandBinding(EnterMatchNavigatorAndFilterSelectModeCommand,
                (s, e) => { EnterMatchNavigatorAndFilterSelectMode(); e.Handled = true; },
                (s, e) => { e.CanExecute = CanEnterMatchNavigatorAndFilterSelectMode; });
            AddGlobalCommandBinding(EnterMatchNavigatorAndFilterAssignModeCommand,
                (s, e) => { EnterMatchNavigatorAndFilterAssignMode(); e.Handled = true; },
                (s, e) => { e.CanExecute = CanEnterMatchNavigatorAndFilterAssignMode; });
            AddGlobalCommandBinding(FilterKeywordCommand,
                (s, e) => { FilterKeyword(e.Parameter as KeywordFilter); e.Handled = true; },
                (s, e) => { e.CanExecute = CanFilterKeyword(e.Parameter as KeywordFilter); });
            // The three editing commands share the check against the current mode's view model.
            // Leaving checks only IsInEditingMode, so it stays enabled while the presenter is
            // frozen.
            AddGlobalCommandBinding(ToggleEditingModeCommand,
                (s, e) => { ToggleEditingMode(); e.Handled = true; },
                (s, e) => { e.CanExecute = CanToggleEditingModeCommand; });
            AddGlobalCommandBinding(EnterEditingModeCommand,
                (s, e) => { EnterEditingMode(); e.Handled = true; },
                (s, e) => { e.CanExecute = CanToggleEditingModeCommand && !IsInEditingMode; });
            AddGlobalCommandBinding(LeaveEditingModeCommand,
                (s, e) => { LeaveEditingMode(); e.Handled = true; },
                (s, e) => { e.CanExecute = IsInEditingMode; });
            // The fullscreen commands read the fullscreen handler's state and are refreshed by
            // FullscreenHandler_FullscreenChanged.
            AddGlobalCommandBinding(EnterFullscreenCommand,
                (s, e) => { EnterFullscreen(); e.Handled = true; },
                (s, e) => { e.CanExecute = CanEnterFullscreen; });
            AddGlobalCommandBinding(LeaveFullscreenCommand,
                (s, e) => { LeaveFullscreen(); e.Handled = true; },
                (s, e) => { e.CanExecute = CanLeaveFullscreen; });
            AddGlobalCommandBinding(LeaveSingleSectorCommand,
                (s, e) => { LeaveSingleSector(); e.Handled = true; },
                (s, e) => { e.CanExecute = CanLeaveSingleSector; });
        }

        #endregion

        #region Public properties

        public IPresenterContext PresenterContext
        {
            get { return m_presenterContext; }
        }

        public ISettingsManager SettingsManager
        {
            get { return m_settingsManager; }
        }

        public ILoginViewModel LoginViewModel
        {
            get { return m_loginViewModel; }
        }

        public IErrorViewModel ErrorViewModel
        {
            get { return m_errorViewModel; }
        }

        public IRemoteOrganizerViewModel OrganizerViewModel
        {
            get { return m_organizerViewModel; }
        }

        public IPlayerViewModel PlayerViewModel
        {
            get { return m_playerViewModel; }
        }

        public IMatchNavigatorAndFilterViewModel MatchNavigatorAndFilterViewModel
        {
            get { return m_matchNavigatorAndFilterViewModel; }
        }

        public IShareViewModel ShareViewModel
        {
            get { return m_shareViewModel; }
        }

        public PresenterModeEnum PresenterMode
        {
            get { return m_presenterMode; }
        }

        public bool IsPresenterModeOrganizer
        {
            get { return m_presenterMode == PresenterModeEnum.Organizer; }
        }

        public bool IsPresenterModePlayer
        {
            get { return m_presenterMode == PresenterModeEnum.Player; }
        }

        /// <summary>
        /// The header (organizer mode button, navigation tree bar, collection context) belongs to
        /// the hosted presenter; an embedded player shows none.
        /// </summary>
        public bool IsPresenterHeaderVisible
        {
            get { return !m_presenterContext.IsEmbedded && HasOrganizer; }
        }

        public bool IsOrganizerVisible
        {
            get { return HasOrganizer && IsPresenterModeOrganizer; }
        }

        public bool IsOrganizerOrMatchNavigatorVisible
        {
            get { return IsOrganizerVisible || IsMatchNavigatorVisible; }
        }

        /// <summary>
        /// The match navigator shows beside the player only; activating it in organizer mode
        /// keeps the wish for the next player mode.
        /// </summary>
        public bool IsMatchNavigatorVisible
        {
            get { return HasMatchNavigator && IsPresenterModePlayer && m_isMatchNavigatorActivated; }
        }

        public bool HasMatchNavigator
        {
            // The constructor always creates the navigator and nothing here replaces it, so this
            // is true on a constructed presenter.
            get { return m_matchNavigatorAndFilterViewModel != null; }
        }

        public bool IsActivatingMatchNavigator
        {
            get { return m_isActivatingMatchNavigator; }
        }

        public long MatchNavigatorActivationDelay
        {
            get { return m_matchNavigatorActivationDelay; }
            set
            {
                m_matchNavigatorActivationDelay = value;
                RaisePropertyChanged("MatchNavigatorActivationDelay");
            }
        }

        public bool IsSearchVisible
        {
            // Search is offered under the same condition as the header: a hosted presenter that
            // has an organizer.
            get { return !m_presenterContext.IsEmbedded && HasOrganizer; }
        }

        /// <summary>
        /// Searching matches or segments is the presenter context's DocumentIsTarget.
        /// </summary>
        public SearchTargetEnum SearchTarget
        {
            // The target is not stored here; it is read back from DocumentIsTarget, and setting it
            // resets that flag, so the context and this property cannot disagree.
            get { return m_presenterContext.DocumentIsTarget ? SearchTargetEnum.Match : SearchTargetEnum.Segment; }
            set
            {
                m_presenterContext.ResetDocumentIsTarget(value == SearchTargetEnum.Match);
                RaisePropertyChanged("SearchTarget");
            }
        }

        /// <summary>
        /// Setting the text searches it in the search target and shows the result in the
        /// organizer.
        /// </summary>
        public string SearchText
        {
            get { return m_organizerViewModel.SearchViewModel.StringToSearch; }
            // The search goes through only when its Can check accepts the text, but the switch to
            // organizer mode and the change notification happen even when the search was refused.
            set
            {
                ISearchViewModel searchViewModel = m_organizerViewModel.SearchViewModel;
                if (SearchTarget == SearchTargetEnum.Match)
                {
                    if (searchViewModel.CanSearch(value))
                        searchViewModel.Search(value);
                }
                else if (searchViewModel.CanSearchInSegment(value))
                {
                    searchViewModel.SearchInSegment(value);
                }
                if (!IsPresenterModeOrganizer && CanEnterOrganizerMode)
                    EnterOrganizerMode();
                RaisePropertyChanged("SearchText");
            }
        }

        public ObservableCollection<SearchTargetEnum> SearchTargetList
        {
            get { return m_searchTargetList; }
        }

        public bool CanOpenLoginView
        {
            // IsFrozen covers a login in progress, so a second login view cannot open during a
            // login.
            get { return !m_loginViewModel.IsVisible && !m_presenterContext.SessionManager.IsUserLoggedIn && !IsFrozen; }
        }

        public bool CanOpenShareView
        {
            get { return IsSharingActivated && !m_shareViewModel.IsExpanded; }
        }

        public bool CanCloseShareView
        {
            get { return m_shareViewModel.IsExpanded; }
        }

        public bool CanEnterOrganizerMode
        {
            get { return HasOrganizer && !IsPresenterModeOrganizer && !IsFrozen; }
        }

        /// <summary>
        /// Going back to the player needs a match in it.
        /// </summary>
        public bool CanEnterPlayerMode
        {
            // A loaded match is required, so after ClosePresenterItem closes the match the
            // presenter cannot return to an empty player.
            get { return HasPlayer && !IsPresenterModePlayer && m_playerViewModel.IsMatchLoaded && !IsFrozen; }
        }

        public bool CanActivateMatchNavigator
        {
            // m_isActivatingMatchNavigator also blocks the command while ActivateMatchNavigator is
            // running.
            get { return HasMatchNavigator && !m_isMatchNavigatorActivated && !m_isActivatingMatchNavigator && !IsFrozen; }
        }

        public bool CanDeactivateMatchNavigator
        {
            get { return m_isMatchNavigatorActivated && !IsFrozen; }
        }

        public bool CanToggleMatchNavigator
        {
            // The toggle is enabled when either direction is possible, and ToggleMatchNavigator
            // picks the direction from m_isMatchNavigatorActivated.
            get { return CanActivateMatchNavigator || CanDeactivateMatchNavigator; }
        }

        /// <summary>
        /// The keyword manage tree is the managing mode of the filter beside the match navigator.
        /// </summary>
        public bool CanActivateKeywordManageTree
        {
            get { return HasMatchNavigator && m_matchNavigatorAndFilterViewModel.IsManagingModeAvailable && !m_matchNavigatorAndFilterViewModel.IsInManagingMode && !IsFrozen; }
        }

        public bool CanDeactivateKeywordManageTree
        {
            get { return HasMatchNavigator && m_matchNavigatorAndFilterViewModel.IsInManagingMode && !IsFrozen; }
        }

        public bool CanEnterMatchNavigatorAndFilterSelectMode
        {
            get { return HasMatchNavigator && m_matchNavigatorAndFilterViewModel.Mode != MatchNavigatorAndFilterModeEnum.Select && !IsFrozen; }
        }

        public bool CanEnterMatchNavigatorAndFilterAssignMode
        {
            get
            {
                // Assign mode needs at least one of managing or defining mode to be available; the
                // navigator's Mode and IsManagingModeAvailable changes refresh this through
                // m_subViewModel_PropertyChanged.
                return HasMatchNavigator && m_matchNavigatorAndFilterViewModel.Mode != MatchNavigatorAndFilterModeEnum.Assign &&
                    (m_matchNavigatorAndFilterViewModel.IsManagingModeAvailable || m_matchNavigatorAndFilterViewModel.IsDefiningModeAvailable) && !IsFrozen;
            }
        }

        public bool CanToggleEditingModeCommand
        {
            // Showing the toggle and enabling it are separate: the toggle can stay visible while
            // the presenter is frozen but is then disabled.
            get { return ShowToggleEditingModeCommand && !IsFrozen; }
        }

        /// <summary>
        /// Editing is offered where the current mode's view model allows it (the rights of the
        /// session on the collection or match), and always offered for leaving it.
        /// </summary>
        public bool ShowToggleEditingModeCommand
        {
            get
            {
                if (IsInEditingMode)
                    return true;
                // Outside editing mode, the view model of the current mode decides; this is why
                // SetPresenterMode raises the editing notifications again.
                return IsPresenterModeOrganizer ? m_organizerViewModel.CanEnterEditingMode : m_playerViewModel.CanEnterEditingMode;
            }
        }

        /// <summary>
        /// Fullscreen is the player's; it waits while a comment is being written or edited.
        /// </summary>
        public bool CanEnterFullscreen
        {
            get
            {
                // The comment view model is cast to its concrete class. If the panel holds another
                // implementation, the cast gives null and the comment check no longer blocks
                // fullscreen.
                CommentViewModel commentViewModel = m_playerViewModel.MatchPanelViewModel.CommentViewModel as CommentViewModel;
                return IsPresenterModePlayer && m_playerViewModel.IsMatchLoaded &&
                    !SystemUIHandler.FullscreenHandler.IsFullscreen &&
                    (commentViewModel == null || (!commentViewModel.IsWritingNewComment && !commentViewModel.IsEditingComment));
            }
        }

        public bool CanLeaveFullscreen
        {
            get { return SystemUIHandler.FullscreenHandler.IsFullscreen; }
        }

        public bool CanLeaveSingleSector
        {
            // Single-sector mode belongs to the match player, so leaving it is offered only in
            // player mode.
            get { return IsPresenterModePlayer && m_playerViewModel.MatchPlayerViewModel.IsSingleSectorMode; }
        }

        public INavigationHistoryPersister NavigationHistoryPersister
        {
            // Setting the persister raises no notification; entries are written only from the next
            // navigation after it is set.
            get { return m_navigationHistoryPersister; }
            set { m_navigationHistoryPersister = value; }
        }

        #endregion

        #region IEditableViewModel

        /// <summary>
        /// The editing mode is the one of the view model of the current mode.
        /// </summary>
        public bool IsInEditingMode
        {
            // The value depends on the mode, so a mode switch must notify IsInEditingMode again;
            // SetPresenterMode does so through RaiseEditingModeChanged.
            get { return IsPresenterModeOrganizer ? m_organizerViewModel.IsInEditingMode : m_playerViewModel.IsInEditingMode; }
        }

        public void EnterEditingMode()
        {
            // Already editing: return before any notification.
            if (IsInEditingMode)
                return;

            if (IsPresenterModeOrganizer)
            {
                // In organizer mode, entering editing also enlarges the organizer module layout.
                // In player mode the navigator enters editing together with the player, so the two
                // sides agree.
                if (m_organizerViewModel.CanEnterEditingMode)
                    m_organizerViewModel.EnterEditingModeAndDisplayOrganizerModuleLayoutLarge();
            }
            else if (m_playerViewModel.CanEnterEditingMode)
            {
                m_playerViewModel.EnterEditingMode();
                m_matchNavigatorAndFilterViewModel.EnterEditingMode();
            }
            // The notifications are raised even when the current view model's CanEnterEditingMode
            // refused and nothing changed.
            RaiseEditingModeChanged();
        }

        public void LeaveEditingMode()
        {
            if (!IsInEditingMode)
                return;

            if (IsPresenterModeOrganizer)
            {
                // The organizer leaves editing through its small module layout, the counterpart of
                // the large layout used on entry; no separate leave call is made on it.
                m_organizerViewModel.DisplayOrganizerModuleLayoutSmall(null);
            }
            else
            {
                m_playerViewModel.LeaveEditingMode();
                m_matchNavigatorAndFilterViewModel.LeaveEditingMode();
            }
            RaiseEditingModeChanged();
        }

        public void ToggleEditingMode()
        {
            if (IsInEditingMode)
                LeaveEditingMode();
            else
                EnterEditingMode();
        }

        #endregion

        #region IFreezableViewModel

        /// <summary>
        /// The presenter is frozen while it retrieves a match or while the session logs in.
        /// </summary>
        public override bool IsFrozen
        {
            get { return base.IsFrozen; }
            set
            {
                base.IsFrozen = value;
                // Most can-execute checks read IsFrozen, so all commands are re-queried on every
                // freeze change.
                RaiseAllCanExecuteChanged();
            }
        }

        #endregion

        #region Startup

        /// <summary>
        /// Initialises the presenter data (which starts loading the match of the init content
        /// reference) and enters the mode asked for at start.
        /// </summary>
        public void Startup()
        {
            // Autoplay is copied to the video player only when the playback settings implement
            // IPlaybackSettings; otherwise the video player's value is left as it is.
            IPlaybackSettings playbackSettings = m_settingsManager.PlaybackSettings as IPlaybackSettings;
            if (playbackSettings != null)
            {
                m_playerViewModel.VideoPlayerViewModel.AutoPlayOnOpenDocument = playbackSettings.AutoPlay;
            }

            IPresenterInitSettings initSettings = m_settingsManager.PresenterInitSettings;
            DCPReference initContentReference = initSettings != null ? initSettings.InitContentReference : null;
            // For example, an init reference to a segment counts as a match reference, because the
            // segment plays inside its match; a collection reference does not.
            bool isMatchReference = initContentReference != null &&
                (initContentReference.IsMatch || initContentReference.IsScene || initContentReference.IsSegment);

            // A hosted presenter loads the init match within Init, maybe at once out of the cache,
            // so it is frozen before; an embedded one may load playlists instead, later.
            if (isMatchReference && !m_presenterContext.IsEmbedded)
                BeginRetrievingMatch();

            // Init returns whether a match was loaded. Without one, the freeze begun above is
            // released; EndRetrievingMatch does nothing when no freeze was begun, as in the
            // embedded case.
            bool hasMatch = m_initManager.Init();
            if (!hasMatch)
                EndRetrievingMatch();

            // Starting in the player needs a loaded match and a player. Even with a match, an
            // available organizer with a default mode whose ViewMode is Organizer starts in the
            // organizer; a missing organizer, missing settings or a missing default mode all start
            // in the player.
            bool startInPlayer = hasMatch && HasPlayer &&
                (!HasOrganizer || initSettings == null || initSettings.DefaultPresenterMode == null ||
                 initSettings.DefaultPresenterMode.ViewMode == ApplicationMode.ViewModeEnum.Player);
            SetPresenterMode(startInPlayer ? PresenterModeEnum.Player : PresenterModeEnum.Organizer);
            // The organizer enters its init mode whichever presenter mode was chosen, so its
            // content is ready for a later switch.
            m_organizerViewModel.EnterInitOrganizerMode();

            // The event is raised last, when the mode is already set, so handlers see the final
            // starting state.
            if (!hasMatch && NoDefaultMatchLoaded != null)
            {
                NoDefaultMatchLoaded();
            }
        }

        /// <summary>
        /// Startup does not call this, so StartupFinished fires only when the owner calls
        /// FinishStartup.
        /// </summary>
        public void FinishStartup()
        {
            if (StartupFinished != null)
            {
                StartupFinished();
            }
        }

        #endregion

        #region Login, error and share views

        public void OpenLoginView(string topMessage, string bottomMessage, bool showRenmevikTVLink, bool hasCancel, bool internalLogin, LoginMessageTypeEnum loginMessageType)
        {
            // The in-page login view receives the messages, the link flag and the cancel option
            // before Open; the web branch uses only the message type.
            if (internalLogin)
            {
                m_loginViewModel.TopMessage = topMessage;
                m_loginViewModel.BottomMessage = bottomMessage;
                m_loginViewModel.ShowRenmevikTVLink = showRenmevikTVLink;
                m_loginViewModel.HasCancel = hasCancel;
                m_loginViewModel.Open();
            }
            else
            {
                // The web login page tells why the login is asked and comes back to this page.
                IBrowserManager browserManager = SystemUIHandler.BrowserManager;
                // The login URL carries the message type and the current window location, so the
                // login page can say why it was opened and come back to this page.
                string loginUrl = m_presenterContext.SessionManager.GetLoginUrl(loginMessageType, browserManager.WindowLocation);
                browserManager.NavigateInSamePage(new Uri(loginUrl));
            }
            // CanOpenLoginView reads whether the login view is visible, so the command is
            // re-queried once the view has opened.
            RaiseCanExecuteChanged(OpenLoginViewCommand);
        }

        public void OpenErrorView(string message, bool showRenmevikTVLink)
        {
            m_errorViewModel.Message = message;
            m_errorViewModel.ShowRenmevikTVLink = showRenmevikTVLink;
            // The error view shows once IsVisible is set, after the message and link flag are in
            // place.
            m_errorViewModel.IsVisible = true;
        }

        public void OpenShareView(IShareItem shareItem)
        {
            m_shareViewModel.Open(shareItem);
        }

        public void CloseShareView()
        {
            m_shareViewModel.Close();
        }

        #endregion

        #region Presenter modes

        /// <summary>
        /// Nothing happens without an organizer or when the presenter is already in organizer mode.
        /// </summary>
        public void EnterOrganizerMode()
        {
            if (!HasOrganizer || IsPresenterModeOrganizer)
                return;

            // Editing is left before the mode changes, because LeaveEditingMode acts on the view
            // model of the current mode; done afterwards, it would ask the organizer instead of
            // the player.
            LeaveEditingMode();
            SetPresenterMode(PresenterModeEnum.Organizer);
            // Each mode switch writes a history entry, unless a history entry is being loaded.
            PersistNavigationHistory();
        }

        public void EnterPlayerMode(bool loadDefaultMatch)
        {
            if (!HasPlayer)
                return;

            // The mode switch and its history entry happen only when the presenter is not already
            // in player mode; the default-match load below runs in either case.
            if (!IsPresenterModePlayer)
            {
                LeaveEditingMode();
                SetPresenterMode(PresenterModeEnum.Player);
                PersistNavigationHistory();
            }

            if (loadDefaultMatch)
            {
                if (m_presenterContext.IsEmbedded)
                {
                    // An embedded presenter may load a match or a playlist context, so no freeze
                    // is begun for it; a hosted one is frozen until the cache reports the match.
                    m_initManager.LoadInitEmbeddedMatchOrPlaylistContext();
                }
                else
                {
                    BeginRetrievingMatch();
                    m_initManager.LoadInitHostedMatch();
                }
            }
        }

        /// <summary>
        /// Activates the view model of the mode and deactivates the other; the organizer's module
        /// follows through entering its current organizer mode again.
        /// </summary>
        private void SetPresenterMode(PresenterModeEnum presenterMode)
        {
            // The mode is stored first, because the Activate calls below read
            // IsPresenterModePlayer and IsMatchNavigatorVisible from it.
            m_presenterMode = presenterMode;

            m_playerViewModel.Activate(IsPresenterModePlayer);
            // The navigator is activated only when it is both requested and in player mode; in
            // organizer mode it is deactivated but m_isMatchNavigatorActivated is kept.
            m_matchNavigatorAndFilterViewModel.Activate(IsMatchNavigatorVisible);
            m_organizerViewModel.Activate(IsPresenterModeOrganizer);
            // The organizer's current mode is entered again so its module follows the new
            // presenter mode.
            m_organizerViewModel.EnterOrganizerMode(m_organizerViewModel.OrganizerMode);

            RaisePropertyChanged("PresenterMode");
            RaisePropertyChanged("IsPresenterModeOrganizer");
            RaisePropertyChanged("IsPresenterModePlayer");
            RaisePropertyChanged("IsOrganizerVisible");
            RaisePropertyChanged("IsMatchNavigatorVisible");
            RaisePropertyChanged("IsOrganizerOrMatchNavigatorVisible");
            RaiseEditingModeChanged();
            RaiseAllCanExecuteChanged();
        }

        #endregion

        #region Present

        /// <summary>
        /// A match, scene or segment is loaded through the global cache and opened in the player
        /// when it arrives; a collection or channel is browsed in the organizer.
        /// </summary>
        public void Present(DCPReference contentReference, PlayModeEnum playMode)
        {
            // CanPresent refuses while frozen, so a second present is ignored while a match is
            // still being retrieved.
            if (!CanPresent(contentReference))
                return;

            // The playlist is cleared for every present; Present(IMatchPlaylistViewModel) sets it
            // again only after this call returns, which is why its assignment comes after the
            // Present call.
            m_currentPlaylist = null;
            if (contentReference.IsMatch || contentReference.IsScene || contentReference.IsSegment)
            {
                BeginRetrievingMatch();
                // The cache is asked for the whole match (MatchOf) and carries the original
                // reference and play mode as user state. GlobalCacheManager_MatchLoaded recognises
                // that state and opens the match at the scene or segment asked for.
                m_presenterContext.GlobalCacheManager.LoadMatch(contentReference.MatchOf(), new DCPReferenceAndPlayMode(contentReference, playMode));
            }
            else
            {
                // The pool id is used as the channel id; the collection id is passed only for a
                // collection reference, otherwise null, which browses the channel itself.
                Browse(contentReference.PoolId, contentReference.IsCollection ? (long?)contentReference.CollectionId : null);
            }
        }

        /// <summary>
        /// An item of the match in the player is shown at once (the playlist it came from stays
        /// the list of next matches); any other item is presented through its reference.
        /// </summary>
        public void Present(IPresenterItem presenterItem, PlayModeEnum playMode)
        {
            if (!CanPresent(presenterItem))
                return;

            IPresenterItemMatch currentMatch = m_playerViewModel.Match;
            IPresenterItemScene scene = presenterItem as IPresenterItemScene;
            IPresenterItemSegment segment = presenterItem as IPresenterItemSegment;
            // Identity comparison with the player's match: an item of the open match is shown at
            // once, with no cache load and no freeze, and m_currentPlaylist is left unchanged.
            if (currentMatch != null && presenterItem == currentMatch)
            {
                EnterPlayerMode(false);
                m_playerViewModel.OpenMatch(currentMatch, currentMatch.ContentReference, playMode);
            }
            else if (currentMatch != null && scene != null && scene.ParentMatch == currentMatch)
            {
                EnterPlayerMode(false);
                m_playerViewModel.SetCurrentScene(scene, true, playMode);
            }
            else if (currentMatch != null && segment != null && segment.ParentScene != null && segment.ParentScene.ParentMatch == currentMatch)
            {
                EnterPlayerMode(false);
                m_playerViewModel.SetCurrentSegment(segment, true, playMode);
            }
            else
            {
                // Any other item goes through its reference, which clears the current playlist and
                // may load a match.
                Present(presenterItem.ContentReference, playMode);
            }
        }

        /// <summary>
        /// A playlist is presented from its first match; the matches after it come from the
        /// playlist.
        /// </summary>
        public void Present(IMatchPlaylistViewModel matchPlaylistViewModel)
        {
            if (!CanPresent(matchPlaylistViewModel))
                return;

            // CanPresent has already checked that the playlist holds at least one match.
            IPresenterItemMatch firstMatch = matchPlaylistViewModel.GetFirstPresenterItemMatch();
            Present(firstMatch.ContentReference, PlayModeEnum.PlayerLogic);
            m_currentPlaylist = matchPlaylistViewModel;
        }

        public bool CanPresent(DCPReference contentReference)
        {
            // A pool id of zero is refused along with a null reference; a frozen presenter refuses
            // everything.
            return contentReference != null && contentReference.PoolId != 0 && !IsFrozen;
        }

        public bool CanPresent(IPresenterItem presenterItem)
        {
            return presenterItem != null && CanPresent(presenterItem.ContentReference);
        }

        public bool CanPresent(IMatchPlaylistViewModel matchPlaylistViewModel)
        {
            return matchPlaylistViewModel != null && matchPlaylistViewModel.PresenterItemMatchCount > 0 && !IsFrozen;
        }

        public void PresentAndPlay(DCPReference contentReference)
        {
            Present(contentReference, PlayModeEnum.Play);
        }

        public void PresentAndPlay(IPresenterItem presenterItem)
        {
            Present(presenterItem, PlayModeEnum.Play);
        }

        public bool CanPresentAndPlay(DCPReference contentReference)
        {
            return CanPresent(contentReference);
        }

        public bool CanPresentAndPlay(IPresenterItem presenterItem)
        {
            return CanPresent(presenterItem);
        }

        public void PresentAndPause(DCPReference contentReference)
        {
            Present(contentReference, PlayModeEnum.Pause);
        }

        public void PresentAndPause(IPresenterItem presenterItem)
        {
            Present(presenterItem, PlayModeEnum.Pause);
        }

        public bool CanPresentAndPause(DCPReference contentReference)
        {
            return CanPresent(contentReference);
        }

        public bool CanPresentAndPause(IPresenterItem presenterItem)
        {
            return CanPresent(presenterItem);
        }

        /// <summary>
        /// Command parameters are a reference, a playlist, a presenter item or its view model.
        /// </summary>
        private void PresentParameter(object parameter, PlayModeEnum playMode)
        {
            // A DCPReference is checked first, then a playlist; anything else goes through
            // ToPresenterItem, so an unknown parameter becomes null and CanPresent refuses it.
            if (parameter is DCPReference)
                Present((DCPReference)parameter, playMode);
            else if (parameter is IMatchPlaylistViewModel)
                Present((IMatchPlaylistViewModel)parameter);
            else
                Present(ToPresenterItem(parameter), playMode);
        }

        /// <summary>
        /// Uses the same dispatch as PresentParameter, so enabling and executing agree on the kind
        /// of parameter.
        /// </summary>
        private bool CanPresentParameter(object parameter)
        {
            if (parameter is DCPReference)
                return CanPresent((DCPReference)parameter);
            if (parameter is IMatchPlaylistViewModel)
                return CanPresent((IMatchPlaylistViewModel)parameter);
            return CanPresent(ToPresenterItem(parameter));
        }

        /// <summary>
        /// Shows a channel, or a collection of it, in the organizer's browsing mode.
        /// </summary>
        private void Browse(long channelId, long? collectionId)
        {
            if (!HasOrganizer)
                return;

            // A new SearchContext is passed, so browsing starts without the previous search or
            // filters.
            m_organizerViewModel.LoadBrowsingContext(channelId, new ContentContext(new SearchContext(), true, collectionId), false);
            // Already in organizer mode, the history is written here; otherwise EnterOrganizerMode
            // writes it, so browsing writes one entry either way.
            if (IsPresenterModeOrganizer)
                PersistNavigationHistory();
            else
                EnterOrganizerMode();
        }

        #endregion

        #region Presenter items

        /// <summary>
        /// The presenter deletes the segments of the match in the player, after a confirmation.
        /// </summary>
        public void Delete(IPresenterItem presenterItem)
        {
            if (!CanDelete(presenterItem))
                return;

            // CanDelete passes only for segments, so the cast holds here.
            IPresenterItemSegment segment = (IPresenterItemSegment)presenterItem;
            // Refusing the confirmation cancels the deletion with nothing changed.
            if (!SystemUIHandler.LocalShellHandler.Confirm(PresenterViewModelStrings.IDS_ConfirmSegmentDeletion))
                return;

            // The special sector is cleared before the segment is removed, so the match player
            // does not keep the removed segment as its special sector.
            if (m_playerViewModel.MatchPlayerViewModel.SpecialSector == segment)
                m_playerViewModel.MatchPlayerViewModel.ClearSpecialSector();
            segment.ParentScene.RemoveChild(segment, true);
        }

        public bool CanDelete(IPresenterItem presenterItem)
        {
            IPresenterItemSegment segment = presenterItem as IPresenterItemSegment;
            // Only a non-temporary segment of the match in the player can be deleted, and only in
            // player editing mode when the presenter is not frozen; RaiseEditingModeChanged
            // re-queries this.
            return segment != null && !segment.IsTemporary && segment.ParentScene != null &&
                segment.ParentScene.ParentMatch == m_playerViewModel.Match &&
                m_playerViewModel.IsInEditingMode && !IsFrozen;
        }

        /// <summary>
        /// Closing a segment shown in the player goes back to its match; closing the match empties
        /// the player and goes back to the organizer.
        /// </summary>
        public void ClosePresenterItem(IPresenterItem presenterItem)
        {
            if (!CanClosePresenterItem(presenterItem))
                return;

            IMatchPlayerViewModel matchPlayerViewModel = m_playerViewModel.MatchPlayerViewModel;
            // Closing the match also leaves the player, because CanEnterPlayerMode needs a loaded
            // match.
            if (presenterItem == m_playerViewModel.Match)
            {
                m_playerViewModel.CloseMatch();
                EnterOrganizerMode();
            }
            else
            {
                // The item may be both the single sector and the special sector, so both checks
                // run and both can be cleared.
                if (matchPlayerViewModel.SingleSector == presenterItem)
                    matchPlayerViewModel.LeaveSingleSector();
                if (matchPlayerViewModel.SpecialSector == presenterItem)
                    matchPlayerViewModel.ClearSpecialSector();
            }
        }

        public bool CanClosePresenterItem(IPresenterItem presenterItem)
        {
            IMatchPlayerViewModel matchPlayerViewModel = m_playerViewModel.MatchPlayerViewModel;
            // Only the player's match and the match player's special or single sector can be
            // closed.
            return presenterItem != null && !IsFrozen &&
                (presenterItem == m_playerViewModel.Match ||
                 presenterItem == matchPlayerViewModel.SpecialSector ||
                 presenterItem == matchPlayerViewModel.SingleSector);
        }

        /// <summary>
        /// The print page of the match opens in a new window.
        /// </summary>
        public void PrintMatch(IPresenterItemMatch match)
        {
            if (!CanPrintMatch(match))
                return;

            SystemUIHandler.BrowserManager.Navigate(new Uri(match.PrintUrl), NavigateTarget.NewWindow);
        }

        public bool CanPrintMatch(IPresenterItemMatch match)
        {
            // No print URL, no print command: an empty PrintUrl disables it.
            return match != null && !string.IsNullOrEmpty(match.PrintUrl);
        }

        /// <summary>
        /// Opens the login; once logged in, the match is added to the favorites.
        /// </summary>
        public void LoginToAddMatchFavorite(IPresenterItemMatch match)
        {
            if (!CanLoginToAddMatchFavorite(match))
                return;

            // The match is remembered before the login opens, and m_loginViewModel_LoginChanged
            // adds it to the favorites after a successful login.
            m_matchToAddAsFavorite = match;
            OpenLoginView(null, null, false, true, IsInternalLogin, LoginMessageTypeEnum.LOG_IN_FOR_ADDING_DOC_TO_FAVORITES);
        }

        public bool CanLoginToAddMatchFavorite(IPresenterItemMatch match)
        {
            return match != null && !m_presenterContext.SessionManager.IsUserLoggedIn && !IsFrozen;
        }

        public void ToggleMatchFavorite(IPresenterItemMatch match)
        {
            if (!CanToggleMatchFavorite(match))
                return;

            // The flag is flipped on the model first, and UpdateDB is told that only IsFavorite
            // changed.
            match.IsFavorite = !match.IsFavorite;
            match.UpdateDB(PresenterItemPropertyEnum.IsFavorite);
        }

        public bool CanToggleMatchFavorite(IPresenterItemMatch match)
        {
            // Toggling needs a web presenter and a logged-in user; without a login,
            // LoginToAddMatchFavorite is the command offered instead.
            return match != null && m_presenterContext.IsWeb && m_presenterContext.SessionManager.IsUserLoggedIn && !IsFrozen;
        }

        public void TogglePromoteMatch(IPresenterItemMatch match)
        {
            if (!CanTogglePromoteMatch(match))
                return;

            match.IsPromoted = !match.IsPromoted;
            match.UpdateDB(PresenterItemPropertyEnum.IsPromoted);
        }

        /// <summary>
        /// Promoting is a right on the match's collection.
        /// </summary>
        public bool CanTogglePromoteMatch(IPresenterItemMatch match)
        {
            // Each link to the promote right is checked for null; a match with no parent
            // collection or no user bond cannot be promoted.
            return match != null && match.ParentCollection != null &&
                match.ParentCollection.UserCollectionBond != null &&
                match.ParentCollection.UserCollectionBond.CanPromoteMatch && !IsFrozen;
        }

        #endregion

        #region Match navigator and filter

        /// <summary>
        /// The presenter control slides the navigator in after MatchNavigatorActivationDelay.
        /// </summary>
        public void ActivateMatchNavigator()
        {
            if (m_isMatchNavigatorActivated)
                return;

            // The flag is set around the activation and notified on both sides, so the view sees
            // the activation in progress and CanActivateMatchNavigator stays false during it.
            m_isActivatingMatchNavigator = true;
            RaisePropertyChanged("IsActivatingMatchNavigator");

            SetMatchNavigatorActivated(true);

            m_isActivatingMatchNavigator = false;
            RaisePropertyChanged("IsActivatingMatchNavigator");
        }

        public void DeactivateMatchNavigator()
        {
            // Nothing happens when the navigator is not activated.
            if (!m_isMatchNavigatorActivated)
                return;

            SetMatchNavigatorActivated(false);
        }

        public void ToggleMatchNavigator()
        {
            if (m_isMatchNavigatorActivated)
                DeactivateMatchNavigator();
            else
                ActivateMatchNavigator();
        }

        public void ActivateKeywordManageTree()
        {
            // The navigator is activated first so the managing tree can be seen;
            // ActivateMatchNavigator does nothing if it already is.
            ActivateMatchNavigator();
            m_matchNavigatorAndFilterViewModel.EnterManagingMode();
        }

        public void DeactivateKeywordManageTree()
        {
            m_matchNavigatorAndFilterViewModel.EnterSelectingMode();
        }

        public void EnterMatchNavigatorAndFilterSelectMode()
        {
            m_matchNavigatorAndFilterViewModel.Mode = MatchNavigatorAndFilterModeEnum.Select;
        }

        public void EnterMatchNavigatorAndFilterAssignMode()
        {
            // Assign mode also activates the navigator first, as managing mode does; select mode
            // does not.
            ActivateMatchNavigator();
            m_matchNavigatorAndFilterViewModel.Mode = MatchNavigatorAndFilterModeEnum.Assign;
        }

        /// <summary>
        /// Replaces the keyword filters of the search with this one; the result shows in the
        /// organizer.
        /// </summary>
        public void FilterKeyword(KeywordFilter keywordFilter)
        {
            if (!CanFilterKeyword(keywordFilter))
                return;

            // All keyword filters of the shared search context are replaced by this one.
            // EnterOrganizerMode writes the history itself, so either branch below writes one
            // entry.
            m_presenterContext.SearchContext.FilterContext.ReplaceAllKeywordFilter(keywordFilter);
            if (!IsPresenterModeOrganizer)
                EnterOrganizerMode();
            else
                PersistNavigationHistory();
        }

        public bool CanFilterKeyword(KeywordFilter keywordFilter)
        {
            return keywordFilter != null && HasOrganizer && m_presenterContext.SearchContext != null && !IsFrozen;
        }

        private void SetMatchNavigatorActivated(bool isActivated)
        {
            // The flag is stored before Activate reads IsMatchNavigatorVisible from it. In
            // organizer mode this deactivates the navigator while the request is kept for player
            // mode.
            m_isMatchNavigatorActivated = isActivated;
            m_matchNavigatorAndFilterViewModel.Activate(IsMatchNavigatorVisible);

            RaisePropertyChanged("IsMatchNavigatorVisible");
            RaisePropertyChanged("IsOrganizerOrMatchNavigatorVisible");
            RaiseCanExecuteChanged(ActivateMatchNavigatorCommand);
            RaiseCanExecuteChanged(DeactivateMatchNavigatorCommand);
            RaiseCanExecuteChanged(ToggleMatchNavigatorCommand);
        }

        #endregion

        #region Fullscreen and single sector

        public void EnterFullscreen()
        {
            if (CanEnterFullscreen)
                SystemUIHandler.FullscreenHandler.EnterFullscreen(0);
        }

        public void LeaveFullscreen()
        {
            if (CanLeaveFullscreen)
                SystemUIHandler.FullscreenHandler.LeaveFullscreen();
        }

        public void LeaveSingleSector()
        {
            // Leaving single-sector mode changes IsSingleSectorMode, which
            // m_subViewModel_PropertyChanged relays to refresh this command.
            if (CanLeaveSingleSector)
                m_playerViewModel.MatchPlayerViewModel.LeaveSingleSector();
        }

        #endregion

        #region Contexts and navigation history

        /// <summary>
        /// The channel, the mode, what the organizer shows and, in the player, the match.
        /// </summary>
        public ApplicationContext CreateApplicationContext()
        {
            // The channel comes from the location manager, not from the organizer's content
            // context.
            long channelId = m_presenterContext.LocationManager.LocationContext.ChannelId;
            IContentContext contentContext = m_organizerViewModel.CreateContentContext();
            // A player entry is written only when the player holds a match; otherwise even player
            // mode is saved as an organizer entry.
            if (IsPresenterModePlayer && m_playerViewModel.Match != null)
            {
                return new ApplicationContext(channelId, ApplicationMode.ViewModeEnum.Player, contentContext, CreatePlayerContext(m_playerViewModel.Match.ContentReference));
            }
            return new ApplicationContext(channelId, ApplicationMode.ViewModeEnum.Organizer, contentContext, null);
        }

        /// <summary>
        /// A player entry presents its match again; any other entry restores what the organizer
        /// showed.
        /// </summary>
        public void LoadNavigationHistory(IApplicationContext applicationContext)
        {
            if (applicationContext == null)
                return;

            // PersistNavigationHistory checks this flag. The finally block clears it even when
            // presenting or browsing throws, so later navigation is recorded again.
            m_isLoadingNavigationHistory = true;
            try
            {
                IPlayerContext playerContext = applicationContext.PlayerContext;
                // A player entry needs a reference with a non-zero MatchId; otherwise the
                // organizer entry below is used, if there is an organizer.
                if (applicationContext.ApplicationMode.ViewMode == ApplicationMode.ViewModeEnum.Player &&
                    playerContext != null && playerContext.PlayerContentReference != null &&
                    playerContext.PlayerContentReference.MatchId != 0)
                {
                    Present(playerContext.PlayerContentReference, PlayModeEnum.PlayerLogic);
                }
                else if (HasOrganizer)
                {
                    // With no content context, only the mode changes and the organizer keeps what
                    // it showed.
                    if (applicationContext.ContentContext != null)
                        m_organizerViewModel.LoadBrowsingContext(applicationContext.ChannelId, applicationContext.ContentContext, false);
                    EnterOrganizerMode();
                }
            }
            finally
            {
                m_isLoadingNavigationHistory = false;
            }
        }

        public void SaveContext()
        {
            m_playerViewModel.SaveContext();
        }

        public void RestoreContext()
        {
            m_playerViewModel.RestoreContext();
        }

        private void PersistNavigationHistory()
        {
            // Writes the current context as one history entry; nothing is written without a
            // persister or while a history entry is being loaded.
            if (m_navigationHistoryPersister != null && !m_isLoadingNavigationHistory)
            {
                m_navigationHistoryPersister.PersitNavigationHistory(CreateApplicationContext());
            }
        }

        #endregion

        #region IMatchListProvider, IPlayerContextFactory

        /// <summary>
        /// The match after this one in the playlist it was presented from, else in the list the
        /// organizer browses.
        /// </summary>
        public IPresenterItemMatch GetNextMatch(IPresenterItemMatch match)
        {
            // No match, no next match.
            if (match == null)
                return null;

            // When a playlist is set, its answer is returned as it is, even null, with no fallback
            // to the organizer's list.
            if (m_currentPlaylist != null)
                return m_currentPlaylist.GetNextPresenterItemMatch(match.ContentReference);

            IBrowsingViewModelBase browsingViewModel = m_organizerViewModel.BrowsingViewModel;
            // The organizer's list is used only when it contains the match; its next item is
            // returned only if it is a match, otherwise null.
            if (browsingViewModel != null && browsingViewModel.IsPresenterItemInList(match.ContentReference))
                return browsingViewModel.GetNextPresenterItem(match.ContentReference) as IPresenterItemMatch;

            return null;
        }

        public IPlayerContext CreatePlayerContext(DCPReference contentReference)
        {
            // Each call builds a new PlayerContext for the given reference.
            return new PlayerContext(contentReference);
        }

        #endregion

        #region Private helpers

        private bool HasPlayer
        {
            // With no view settings, the player and the organizer are both available; the same
            // default applies to sharing below.
            get { return m_settingsManager.PresenterViewSettings == null || m_settingsManager.PresenterViewSettings.HasPlayer; }
        }

        private bool HasOrganizer
        {
            get { return m_settingsManager.PresenterViewSettings == null || m_settingsManager.PresenterViewSettings.HasOrganizer; }
        }

        private bool IsSharingActivated
        {
            get { return m_settingsManager.FeatureSettings == null || m_settingsManager.FeatureSettings.IsSharingActivated; }
        }

        /// <summary>
        /// An embedded or out-of-browser presenter logs in in its own login view; the hosted one
        /// goes to the web login page.
        /// </summary>
        private bool IsInternalLogin
        {
            get { return m_presenterContext.IsEmbedded || m_presenterContext.IsOutOfBrowser; }
        }

        /// <summary>
        /// What the share view shares when no item is given: the match in the player, or what the
        /// organizer shows.
        /// </summary>
        private IShareItem CurrentShareItem
        {
            get
            {
                if (IsPresenterModePlayer)
                {
                    // The match panel is cast to its concrete class for MatchShareItem; with no
                    // loaded match, or another implementation, nothing is shared from the player.
                    MatchPanelViewModel matchPanelViewModel = m_playerViewModel.MatchPanelViewModel as MatchPanelViewModel;
                    return m_playerViewModel.IsMatchLoaded && matchPanelViewModel != null ? matchPanelViewModel.MatchShareItem : null;
                }
                return m_organizerViewModel.NavigationContextShareItem;
            }
        }

        private static IPresenterItem ToPresenterItem(object parameter)
        {
            IPresenterItemViewModel presenterItemViewModel = parameter as IPresenterItemViewModel;
            // A view model is unwrapped to its item; any other object is cast to IPresenterItem,
            // and an object of another type gives null.
            return presenterItemViewModel != null ? presenterItemViewModel.PresenterItem : parameter as IPresenterItem;
        }

        private IPresenterItemMatch ToMatch(object parameter)
        {
            // No parameter means the match in the player. An item that is not a match gives null,
            // which the match commands refuse.
            return parameter != null ? ToPresenterItem(parameter) as IPresenterItemMatch : m_playerViewModel.Match;
        }

        /// <summary>
        /// An item's own command is enabled on the match in the player only.
        /// </summary>
        private bool IsCurrentMatchOrNone(object parameter)
        {
            // A null parameter passes, and an item or view model passes only when it is the
            // player's match.
            return parameter == null || ToPresenterItem(parameter) == m_playerViewModel.Match;
        }

        private void BeginRetrievingMatch()
        {
            // The flag pairs each Freeze with exactly one Unfreeze: two BeginRetrievingMatch calls
            // in a row freeze once, and one EndRetrievingMatch then fully releases this
            // presenter's freeze.
            if (!m_isRetrievingMatch)
            {
                m_isRetrievingMatch = true;
                m_presenterContext.FreezeManager.Freeze(FreezeContext.PresenterRetrievingMatch);
            }
        }

        private void EndRetrievingMatch()
        {
            if (m_isRetrievingMatch)
            {
                m_isRetrievingMatch = false;
                m_presenterContext.FreezeManager.Unfreeze(FreezeContext.PresenterRetrievingMatch);
            }
        }

        private void RaiseEditingModeChanged()
        {
            RaisePropertyChanged("IsInEditingMode");
            RaisePropertyChanged("ShowToggleEditingModeCommand");
            RaisePropertyChanged("CanToggleEditingModeCommand");
            RaiseCanExecuteChanged(ToggleEditingModeCommand);
            RaiseCanExecuteChanged(EnterEditingModeCommand);
            RaiseCanExecuteChanged(LeaveEditingModeCommand);
            // DeleteCommand is included because CanDelete reads the player's editing mode.
            RaiseCanExecuteChanged(DeleteCommand);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Matches this presenter asked for (by a reference, with or without a play mode) open in
        /// the player; the player's preloads and other loads carry other user states.
        /// </summary>
        void GlobalCacheManager_MatchLoaded(IPresenterItemMatch piMatch, object userState)
        {
            // Only the user-state types this presenter passes to the cache are handled; a load
            // with any other user state returns before anything changes.
            DCPReferenceAndPlayMode referenceAndPlayMode = userState as DCPReferenceAndPlayMode;
            DCPReference contentReference = userState as DCPReference;
            if (referenceAndPlayMode == null && contentReference == null)
                return;

            // The freeze is released before the checks below, so a null match or a missing player
            // cannot leave the presenter frozen.
            EndRetrievingMatch();
            if (piMatch == null || !HasPlayer)
                return;

            // A plain DCPReference state carries no play mode, so it opens with PlayerLogic.
            PlayModeEnum playMode = PlayModeEnum.PlayerLogic;
            if (referenceAndPlayMode != null)
            {
                contentReference = referenceAndPlayMode.ContentReference;
                playMode = referenceAndPlayMode.PlayMode;
            }

            if (!IsPresenterModePlayer)
            {
                // Editing is left while the previous mode is still current, as in EnterPlayerMode;
                // SetPresenterMode is used directly so no separate history entry is written before
                // the one below.
                LeaveEditingMode();
                SetPresenterMode(PresenterModeEnum.Player);
            }
            // The reference may be a scene or a segment, so the player opens the loaded match at
            // that item.
            m_playerViewModel.OpenMatch(piMatch, contentReference, playMode);
            PersistNavigationHistory();
        }

        void GlobalCacheManager_MatchLoadError(IPresenterItemMatch piMatch, object userState, Exception exception)
        {
            // Only a failed load this presenter asked for ends its freeze; other loads' errors are
            // left to their own callers.
            if (userState is DCPReferenceAndPlayMode || userState is DCPReference)
            {
                EndRetrievingMatch();
            }
        }

        /// <summary>
        /// Errors of the presenter data (the match asked for among them) are told in the error
        /// view; a missing right asks for a login first when nobody is logged in. Other errors
        /// are their raisers' (the attachments' upload errors).
        /// </summary>
        void ErrorManager_ErrorRaised(object sender, Exception ex)
        {
            // Only presenter data errors are handled here; any other exception returns at once.
            PresenterDataErrorException presenterDataError = ex as PresenterDataErrorException;
            if (presenterDataError == null)
                return;

            // The error may belong to the match being retrieved, so the freeze is released before
            // any view opens.
            EndRetrievingMatch();

            switch (presenterDataError.Detail)
            {
                case PresenterDataErrorExceptionDetail.MatchDoesNotExist:
                    OpenErrorView(PresenterViewModelStrings.IDS_ErrMatchDoesNotExist, true);
                    break;
                case PresenterDataErrorExceptionDetail.NoAccessRights:
                    // Without a login, a missing right opens the login with its hint and the link
                    // and without cancel; a logged-in user gets the error view instead.
                    if (!m_presenterContext.SessionManager.IsUserLoggedIn)
                        OpenLoginView(PresenterViewModelStrings.IDS_TxtEmbedLoginHint1, null, true, false, IsInternalLogin, LoginMessageTypeEnum.ACCESS_DENIED);
                    else
                        OpenErrorView(PresenterViewModelStrings.IDS_ErrNoAccessRights, true);
                    break;
                case PresenterDataErrorExceptionDetail.InvalidDomain:
                    // The invalid-domain message is formatted with the session's client domain.
                    OpenErrorView(string.Format(PresenterViewModelStrings.IDS_ErrInvalidDomain, m_presenterContext.SessionManager.ClientDomain), false);
                    break;
                case PresenterDataErrorExceptionDetail.ObsoleteEmbeddedPlayer:
                    OpenErrorView(PresenterViewModelStrings.IDS_ErrObsoleteEmbeddedPlayer, false);
                    break;
                default:
                    OpenErrorView(presenterDataError.Message, true);
                    break;
            }
        }

        void FreezeManager_FreezeContextChanged(object sender, FreezeContextChangedArgs e)
        {
            int combinedFreezeContext = m_presenterContext.FreezeManager.CombinedFreezeContext;
            // Only the retrieving-match and logging-in contexts freeze the presenter. For example,
            // a combined value holding just another context, such as a match list retrieval,
            // leaves IsFrozen false.
            bool isFrozen = (combinedFreezeContext & (int)(FreezeContext.PresenterRetrievingMatch | FreezeContext.PresenterLoggingIn)) != 0;
            // IsFrozen is set only on a real change, so all commands are not re-queried for freeze
            // changes that do not concern the presenter.
            if (isFrozen != IsFrozen)
                IsFrozen = isFrozen;
        }

        void SessionManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty(sender, e, "IsUserLoggedIn"))
            {
                // Logging in or out changes the login, favorite and promote conditions, so every
                // command is re-queried.
                RaisePropertyChanged("CanOpenLoginView");
                RaiseAllCanExecuteChanged();
            }
        }

        /// <summary>
        /// A login asked for adding a match to the favorites adds it once it succeeds.
        /// </summary>
        void m_loginViewModel_LoginChanged(object sender, string newSecurityToken)
        {
            // The match is taken and cleared first, so it is added at most once and is dropped
            // even when no login succeeded.
            IPresenterItemMatch match = m_matchToAddAsFavorite;
            m_matchToAddAsFavorite = null;
            // A match that is already a favorite is not written again.
            if (match != null && m_presenterContext.SessionManager.IsUserLoggedIn && !match.IsFavorite)
            {
                match.IsFavorite = true;
                match.UpdateDB(PresenterItemPropertyEnum.IsFavorite);
            }
        }

        /// <summary>
        /// The match navigator follows the match in the player, and shows by itself when the
        /// view settings ask for it.
        /// </summary>
        void m_playerViewModel_MatchOpened(IPresenterItemMatch match)
        {
            // The navigator gets the newly opened match before any auto-activation, so it shows
            // that match.
            m_matchNavigatorAndFilterViewModel.Match = match;

            IPresenterViewSettings viewSettings = m_settingsManager.PresenterViewSettings;
            // Auto-show runs only when the settings ask for it and the navigator is not already
            // activated.
            if (viewSettings != null && viewSettings.AutoShowMatchNavigator && !m_isMatchNavigatorActivated)
            {
                ActivateMatchNavigator();
            }
            RaiseAllCanExecuteChanged();
        }

        void m_playerViewModel_MatchClosed()
        {
            m_matchNavigatorAndFilterViewModel.Match = null;
            RaiseAllCanExecuteChanged();
        }

        void m_subViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Editing-mode properties of any sub view model refresh the editing commands. The
            // navigator's Mode and IsManagingModeAvailable refresh the navigator mode commands,
            // and the match player's IsSingleSectorMode refreshes LeaveSingleSectorCommand.
            if (IsProperty(sender, e, "IsInEditingMode") || IsProperty(sender, e, "CanEnterEditingMode"))
            {
                RaiseEditingModeChanged();
            }
            else if (IsProperty(sender, e, "Mode") || IsProperty(sender, e, "IsManagingModeAvailable"))
            {
                RaiseCanExecuteChanged(ActivateKeywordManageTreeCommand);
                RaiseCanExecuteChanged(DeactivateKeywordManageTreeCommand);
                RaiseCanExecuteChanged(EnterMatchNavigatorAndFilterSelectModeCommand);
                RaiseCanExecuteChanged(EnterMatchNavigatorAndFilterAssignModeCommand);
            }
            else if (IsProperty(sender, e, "IsSingleSectorMode"))
            {
                RaiseCanExecuteChanged(LeaveSingleSectorCommand);
            }
        }

        void m_shareViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty(sender, e, "IsExpanded"))
            {
                // Opening or closing the share view swaps which of the two share commands is
                // enabled.
                RaiseCanExecuteChanged(OpenShareViewCommand);
                RaiseCanExecuteChanged(CloseShareViewCommand);
            }
        }

        void FullscreenHandler_FullscreenChanged(bool newStateIsFullscreen)
        {
            // The new state is read again from the fullscreen handler by both commands, so the
            // event argument is not used.
            RaiseCanExecuteChanged(EnterFullscreenCommand);
            RaiseCanExecuteChanged(LeaveFullscreenCommand);
        }

        #endregion
    }
}
