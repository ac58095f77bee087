/*
 * Builds and coordinates the organizer of a presenter context. Init creates one item counter, one
 * session view model and one query manager, and shares them between the search, browsing,
 * favorite, navigation and (when present) playlist view models. One organizer mode is current at a
 * time: entering a mode activates its module and deactivates the others, and only while the
 * organizer itself is active. The layout is small or large, and the large one is used for editing.
 * Content contexts capture the search context, target and collection, and later write them back
 * into the live presenter context before a refresh. Session property changes are turned into
 * changes of the organizer's own derived properties.
 */
using System.ComponentModel;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Organizer of a remote presenter context: browsing (matches and segments with paging and
    /// sorting), favorites, the session's rights on the current channel and collection, the
    /// organizer modes and layouts, and the content contexts that save and restore what is shown.
    /// </summary>
    public class RemoteOrganizerViewModel : OrganizerViewModelBase, IRemoteOrganizerViewModel
    {
        #region Fields

        /// <summary>
        /// Favorites page size, passed to their PagingViewModel in Init.
        /// </summary>
        protected const long FAVORITE_PER_PAGE = 60;

        protected IPresenterItemCounterViewModel m_presenterItemCounterViewModel;
        protected IOrganizerSessionViewModel m_organizerSessionViewModel;
        protected IPresenterItemMatchListerViewModel m_favoritePresenterItemMatchViewModel;
        protected NavigationContextShareItem m_navigationContextShareItem;
        protected INavigationViewModel m_navigationViewModel;
        protected IPlaylistListViewModel m_playlistListViewModel;

        /// <summary>
        /// Browsing is the mode before any EnterOrganizerMode call, even when GetInitOrganizerMode
        /// would choose another.
        /// </summary>
        private OrganizerModeEnum m_organizerMode = OrganizerModeEnum.Browsing;
        private OrganizerModuleLayoutEnum m_organizerModuleLayout = OrganizerModuleLayoutEnum.Small;

        #endregion

        #region Constructors

        public RemoteOrganizerViewModel()
        {
            // Both handlers set Handled, so the command does not route past this view model.
            AddLocalCommandBinding(LeaveCollectionContextCommand,
                (sender, e) => { LeaveCollectionContext(); e.Handled = true; },
                (sender, e) => { e.CanExecute = CanLeaveCollectionContext; });
            AddLocalCommandBinding(EnterOrganizerModeCommand,
                (sender, e) => { EnterOrganizerMode((OrganizerModeEnum)e.Parameter); e.Handled = true; },
                (sender, e) => { e.CanExecute = e.Parameter is OrganizerModeEnum && CanEnterOrganizerMode((OrganizerModeEnum)e.Parameter); });
        }

        #endregion

        #region Init

        /// <summary>
        /// Creates the view models of the organizer on the presenter context: they share one
        /// query manager, one item counter and one session view model.
        /// </summary>
        public override void Init(OrganizerInitParams organizerInitParams)
        {
            // Every line below reads m_presenterContext, which this class never assigns, so
            // base.Init has to run first.
            base.Init(organizerInitParams);

            // An extension factory already on the shared factory is kept; one is created only when
            // none is set.
            if (m_presenterContext.GlobalCacheManager.PresenterItemFactory.PresenterItemExtensionFactory == null)
            {
                m_presenterContext.GlobalCacheManager.PresenterItemFactory.PresenterItemExtensionFactory = new PresenterItemViewModelFactory();
            }

            m_presenterItemCounterViewModel = new PresenterItemCounterViewModel();
            OrganizerSessionViewModel organizerSessionViewModel = new OrganizerSessionViewModel();
            organizerSessionViewModel.InitPresenterContext(m_presenterContext);
            m_organizerSessionViewModel = organizerSessionViewModel;
            // Handled by OrganizerSessionViewModel_PropertyChanged, which turns session changes
            // into the organizer's own notifications.
            m_organizerSessionViewModel.PropertyChanged += OrganizerSessionViewModel_PropertyChanged;

            // The search, browsing and favorite sorting view models all use this one query
            // manager, so it must exist before CreateBrowsingViewModel and the favorites below.
            m_queryManager = new RemoteQueryManager(this, m_presenterContext);
            m_searchViewModel = new SearchViewModel(m_queryManager);
            m_browsingViewModel = CreateBrowsingViewModel(organizerInitParams);

            FavoritePresenterItemMatchListViewModel favoritePresenterItemMatchViewModel = new FavoritePresenterItemMatchListViewModel(m_presenterItemCounterViewModel);
            // Favorites page by 60 items, whatever paging the browsing view model uses.
            favoritePresenterItemMatchViewModel.PagingViewModel = new PagingViewModel(favoritePresenterItemMatchViewModel, FAVORITE_PER_PAGE);
            favoritePresenterItemMatchViewModel.SortingViewModel = new RemoteSortingViewModel(m_queryManager, favoritePresenterItemMatchViewModel);
            favoritePresenterItemMatchViewModel.InitPresenterContext(m_presenterContext);
            m_favoritePresenterItemMatchViewModel = favoritePresenterItemMatchViewModel;

            m_navigationContextShareItem = new NavigationContextShareItem();
            // Uses the same item counter as the browsing and favorite listers.
            m_navigationContextShareItem.Init(organizerInitParams, m_presenterItemCounterViewModel);

            NavigationViewModel navigationViewModel = new NavigationViewModel(this);
            navigationViewModel.Init(organizerInitParams);
            m_navigationViewModel = navigationViewModel;

            // The playlist mode exists when the presenter context was given playlists: only an
            // embedded one is (the mobile context has no playlist manager).
            if (m_presenterContext.IsEmbedded && m_presenterContext.PlaylistManager.HasPlaylists)
            {
                PlaylistListViewModel playlistListViewModel = new PlaylistListViewModel();
                playlistListViewModel.Init(organizerInitParams);
                m_playlistListViewModel = playlistListViewModel;
            }
        }

        /// <summary>
        /// Creates the browsing view model; it shares the organizer's presenter context, query
        /// manager, item counter and session view model.
        /// </summary>
        public virtual IRemoteBrowsingViewModel CreateBrowsingViewModel(OrganizerInitParams organizerInitParams)
        {
            // Passes the fields set earlier in Init, so an override called before the counter,
            // session view model and query manager exist would get nulls.
            return new RemoteBrowsingViewModel(m_presenterContext, m_queryManager, m_presenterItemCounterViewModel, m_organizerSessionViewModel);
        }

        #endregion

        #region Properties

        public ICommand LeaveCollectionContextCommand { get { return OrganizerCommands.LeaveCollectionContextCommand; } }
        public ICommand EnterOrganizerModeCommand { get { return OrganizerCommands.EnterOrganizerModeCommand; } }

        public bool SearchInContext
        {
            // Reads false when there is no remote browsing view model; the setter still raises the
            // change in that case.
            get { return RemoteBrowsingViewModel != null && RemoteBrowsingViewModel.SearchInContext; }
            set
            {
                if (RemoteBrowsingViewModel != null)
                    RemoteBrowsingViewModel.SearchInContext = value;
                RaisePropertyChanged("SearchInContext");
            }
        }

        public INavigationViewModel NavigationViewModel { get { return m_navigationViewModel; } }
        public IPlaylistListViewModel PlaylistListViewModel { get { return m_playlistListViewModel; } }
        public IPresenterItemMatchListerViewModel FavoritePresenterItemMatchViewModel { get { return m_favoritePresenterItemMatchViewModel; } }
        public IOrganizerSessionViewModel OrganizerSessionViewModel { get { return m_organizerSessionViewModel; } }
        public IShareItem NavigationContextShareItem { get { return m_navigationContextShareItem; } }

        public OrganizerModeEnum OrganizerMode { get { return m_organizerMode; } }
        public bool IsOrganizerModeBrowsing { get { return m_organizerMode == OrganizerModeEnum.Browsing; } }
        public bool IsOrganizerModeNavigation { get { return m_organizerMode == OrganizerModeEnum.Navigation; } }
        public bool IsOrganizerModePlaylist { get { return m_organizerMode == OrganizerModeEnum.Playlist; } }
        public bool IsOrganizerModeFavorite { get { return m_organizerMode == OrganizerModeEnum.Favorite; } }

        public bool IsOrganizerModuleLayoutSmall { get { return m_organizerModuleLayout == OrganizerModuleLayoutEnum.Small; } }
        public bool IsOrganizerModuleLayoutLarge { get { return m_organizerModuleLayout == OrganizerModuleLayoutEnum.Large; } }

        public bool CanLeaveCollectionContext
        {
            // Needs a session that is in a collection context and an organizer that is not frozen.
            get { return m_organizerSessionViewModel != null && m_organizerSessionViewModel.IsInCollectionContext && !IsFrozen; }
        }

        public bool CanEnterEditingMode
        {
            // Needs a browsing view model and a session that can manage content, and is false
            // while frozen.
            get { return m_browsingViewModel != null && m_organizerSessionViewModel != null && m_organizerSessionViewModel.CanManageContent && !IsFrozen; }
        }

        public bool ShowOrganizerHeader
        {
            get { return m_organizerSessionViewModel != null && m_organizerSessionViewModel.IsInCollectionContext; }
        }

        public string OrganizerHeaderTitle
        {
            get { return m_organizerSessionViewModel != null ? m_organizerSessionViewModel.CurrentCollectionName : string.Empty; }
        }

        private IRemoteBrowsingViewModel RemoteBrowsingViewModel
        {
            get { return m_browsingViewModel as IRemoteBrowsingViewModel; }
        }

        #endregion

        #region Organizer mode

        /// <summary>
        /// The playlists when there are, else browsing, unless the search context starts on a
        /// navigation and there is a navigation view model.
        /// </summary>
        public OrganizerModeEnum GetInitOrganizerMode()
        {
            // The order sets the priority: with playlists present the mode is Playlist even if the
            // search context has a navigation.
            if (m_playlistListViewModel != null)
                return OrganizerModeEnum.Playlist;
            // NavigationContext is dereferenced without a null check, so the search context is
            // expected to always have one.
            if (m_navigationViewModel != null && m_presenterContext != null && m_presenterContext.SearchContext != null
                && m_presenterContext.SearchContext.NavigationContext.HasNavigation)
                return OrganizerModeEnum.Navigation;
            return OrganizerModeEnum.Browsing;
        }

        /// <summary>
        /// Shows the module of the mode and activates it; the others are deactivated.
        /// </summary>
        public void EnterOrganizerMode(OrganizerModeEnum organizerMode)
        {
            // CanEnterOrganizerMode refuses the current mode, so re-entering it is handled here:
            // it only re-applies activation and raises no change.
            if (organizerMode == m_organizerMode)
            {
                ActivateModules();
                return;
            }
            // A frozen organizer or a mode without its module leaves the mode unchanged, without
            // any signal.
            if (!CanEnterOrganizerMode(organizerMode))
                return;

            m_organizerMode = organizerMode;
            ActivateModules();

            RaisePropertyChanged("OrganizerMode");
            RaisePropertyChanged("IsOrganizerModeBrowsing");
            RaisePropertyChanged("IsOrganizerModeNavigation");
            RaisePropertyChanged("IsOrganizerModePlaylist");
            RaisePropertyChanged("IsOrganizerModeFavorite");
            // CanExecute depends on the current mode, so the command is asked again after each
            // change.
            RaiseCanExecuteChanged(EnterOrganizerModeCommand);
        }

        public bool CanEnterOrganizerMode(OrganizerModeEnum organizerMode)
        {
            if (IsFrozen || organizerMode == m_organizerMode)
                return false;

            switch (organizerMode)
            {
                case OrganizerModeEnum.Browsing:
                    return m_browsingViewModel != null;
                case OrganizerModeEnum.Navigation:
                    return m_navigationViewModel != null;
                case OrganizerModeEnum.Playlist:
                    return m_playlistListViewModel != null;
                case OrganizerModeEnum.Favorite:
                    return m_favoritePresenterItemMatchViewModel != null;
                default:
                    return false;
            }
        }

        public void EnterDefaultOrganizerMode()
        {
            EnterOrganizerMode(OrganizerModeEnum.Browsing);
        }

        public void EnterInitOrganizerMode()
        {
            EnterOrganizerMode(GetInitOrganizerMode());
        }

        private void ActivateModules()
        {
            // With the organizer inactive, every module is deactivated; otherwise only the module
            // of the current mode is active.
            bool isActive = IsActive;
            if (RemoteBrowsingViewModel != null)
                RemoteBrowsingViewModel.Activate(isActive && IsOrganizerModeBrowsing);
            if (m_favoritePresenterItemMatchViewModel != null)
                m_favoritePresenterItemMatchViewModel.Activate(isActive && IsOrganizerModeFavorite);
            if (m_navigationViewModel != null)
                m_navigationViewModel.Activate(isActive && IsOrganizerModeNavigation);
            if (m_playlistListViewModel != null)
                m_playlistListViewModel.Activate(isActive && IsOrganizerModePlaylist);
        }

        #endregion

        #region Layout and editing

        public void DisplayOrganizerModuleLayoutLarge()
        {
            SetOrganizerModuleLayout(OrganizerModuleLayoutEnum.Large);
        }

        public void EnterEditingModeAndDisplayOrganizerModuleLayoutLarge()
        {
            // The layout becomes large even when editing is not allowed.
            DisplayOrganizerModuleLayoutLarge();
            if (CanEnterEditingMode)
                EnterEditingMode();
        }

        /// <summary>
        /// The small layout leaves the editing mode and shows the given item, if listed.
        /// </summary>
        public void DisplayOrganizerModuleLayoutSmall(DCPReference dcpReferenceToShow)
        {
            // Editing is left before the layout goes small, so the small layout is never shown in
            // editing mode.
            if (IsInEditingMode)
                LeaveEditingMode();
            SetOrganizerModuleLayout(OrganizerModuleLayoutEnum.Small);

            if (dcpReferenceToShow != null && m_browsingViewModel != null && m_browsingViewModel.PresenterItemListerViewModel != null)
            {
                IPresenterItemListerViewModel presenterItemListerViewModel = m_browsingViewModel.PresenterItemListerViewModel;
                // A negative index means the item is not in the list, and the current item stays
                // as it was.
                int index = presenterItemListerViewModel.GetPresenterItemIndexInList(dcpReferenceToShow);
                if (index >= 0)
                    presenterItemListerViewModel.CurrentItemIndex = index;
            }
        }

        public override void EnterEditingMode()
        {
            // Base state changes first, then the browsing view model follows; LeaveEditingMode
            // keeps the same order.
            base.EnterEditingMode();
            if (m_browsingViewModel != null)
                m_browsingViewModel.EnterEditingMode();
        }

        public override void LeaveEditingMode()
        {
            base.LeaveEditingMode();
            if (m_browsingViewModel != null)
                m_browsingViewModel.LeaveEditingMode();
        }

        private void SetOrganizerModuleLayout(OrganizerModuleLayoutEnum organizerModuleLayout)
        {
            m_organizerModuleLayout = organizerModuleLayout;
            RaisePropertyChanged("IsOrganizerModuleLayoutSmall");
            RaisePropertyChanged("IsOrganizerModuleLayoutLarge");
        }

        #endregion

        #region Contexts

        /// <summary>
        /// Goes back from the collection to its channel.
        /// </summary>
        public void LeaveCollectionContext()
        {
            if (!CanLeaveCollectionContext)
                return;

            IPresenterItemChannel channel = m_presenterContext.LocationManager.GetCurrentChannel();
            // Without a current channel, 0 is passed as the channel id; the new location drops the
            // collection.
            m_presenterContext.LocationManager.Init(new LocationContext(channel != null ? channel.Id : 0));
        }

        /// <summary>
        /// No filter and no navigation.
        /// </summary>
        public void ResetBrowsingAndNavigationContexts()
        {
            // Changes the live search context in place and starts no refresh here.
            SearchContext searchContext = m_presenterContext.SearchContext;
            searchContext.FilterContext.ClearAllFilter();
            searchContext.NavigationContext.ResetNavigationPathAndHeader(NavigationHeader.NavigationSourceEnum.DocumentNavigationSource, false);
        }

        /// <summary>
        /// What is shown now: the search context, the target and the current collection.
        /// </summary>
        public IContentContext CreateContentContext()
        {
            IPresenterItemCollection collection = m_presenterContext.LocationManager.GetCurrentCollection();
            // The collection id is null when there is no current collection.
            return new ContentContext(m_presenterContext.SearchContext, m_presenterContext.DocumentIsTarget, collection != null ? (long?)collection.Id : null);
        }

        public void LoadContentContext(IContentContext contentContext, bool organizerModuleLayoutLarge)
        {
            // The live filter and navigation objects take the loaded values, so their listeners are told;
            // the navigation goes first, so the list's refresh on the new filter sees it.
            SearchContext searchContext = m_presenterContext.SearchContext;
            searchContext.NavigationContext.UpdateNavigationPathAndHeader(contentContext.SearchContext.NavigationContext);
            // The cast throws if the clone of the loaded filter context is not a FilterContext.
            searchContext.FilterContext.ReplaceAllFilter(((FilterContext)contentContext.SearchContext.FilterContext.DeepClone()).GetAllFilterList());
            searchContext.UpdateSortingContext(contentContext.SearchContext.SortingContext);
            m_presenterContext.ResetDocumentIsTarget(contentContext.DocumentIsTarget);

            // The small layout is set directly, so unlike DisplayOrganizerModuleLayoutSmall it
            // does not leave editing mode.
            if (organizerModuleLayoutLarge)
                DisplayOrganizerModuleLayoutLarge();
            else
                SetOrganizerModuleLayout(OrganizerModuleLayoutEnum.Small);

            // One refresh after all loaded values are in place.
            Refresh();
        }

        public void LoadBrowsingContext(long channelId, IContentContext contentContext, bool organizerModuleLayoutLarge)
        {
            // The location is set first, with collection 0 when the context has none, so the
            // content loaded next applies to that channel and collection.
            m_presenterContext.LocationManager.Init(new LocationContext(channelId, contentContext.ContentCollectionId ?? 0));
            LoadContentContext(contentContext, organizerModuleLayoutLarge);
            // After the load the organizer always ends in browsing mode; if that mode cannot be
            // entered, the current mode is kept.
            if (!IsOrganizerModeBrowsing)
                EnterOrganizerMode(OrganizerModeEnum.Browsing);
        }

        #endregion

        private void OrganizerSessionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any session property change raises all four derived properties, whichever session
            // property changed.
            RaisePropertyChanged("CanLeaveCollectionContext");
            RaisePropertyChanged("CanEnterEditingMode");
            RaisePropertyChanged("ShowOrganizerHeader");
            RaisePropertyChanged("OrganizerHeaderTitle");
            RaiseCanExecuteChanged(LeaveCollectionContextCommand);
        }
    }
}
