/*
 * Two player-pane view models. DownloadViewModel takes the selected match, its parent collection
 * and the session's login state and turns them into visibility flags and counts. These decide
 * which download page, pane and list title the view shows, and every flag is false while the pane
 * is collapsed. It listens to PropertyChanged on the session, the match and the collection, and
 * answers any relevant change by re-raising all derived properties at once. EmbedViewModel builds
 * an InitParams object in Init and keeps its content reference and video height in step with the
 * selected match or single segment. It exposes the resulting embed code for copying to the
 * clipboard or opening in a preview browser window.
 */
namespace Renmevik.ViewModel.Player
{
    #region Using
    using System;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using System.Threading;
    using System.Collections;
    using System.Windows.Input;

    using Renmevik.Common;
    using Renmevik.Library.Common;
    using Renmevik.Model.Presenter;
    using Renmevik.ViewModel.Session;
    using Renmevik.ViewModel.Player.Resources;
    #endregion

    /// <summary>
    /// Works out what the download tab shows for the current match. DownloadFileCount and
    /// DownloadFileList never apply together: the count can be nonzero only when the collection is
    /// downloadable and the user lacks HQ rights, and the list can be non-null only when the user
    /// has them. So the HQ path shows a file list, and the other path shows login, subscribe or
    /// role pages with a file count.
    /// </summary>
    public class DownloadViewModel : PlayerViewModelBase, IDownloadViewModel
    {
        #region Constructor

        public DownloadViewModel(IPresenterContext presenterContext, ISettingsManager settingsManager)
            : base(presenterContext, settingsManager)
        {
            InitCommandBindings();
            // Login and user-info changes reach SessionManager_PropertyChanged, which refreshes
            // every derived flag.
            PresenterContext.SessionManager.PropertyChanged += this.SessionManager_PropertyChanged;
        }

        #endregion

        #region Public methods

        public override bool IsExpanded
        {
            get
            {
                return base.IsExpanded;
            }
            set
            {
                // Every derived property is gated on IsExpanded, so a change here re-raises them
                // all. Collapsing turns the flags false and DownloadFileListEx null.
                base.IsExpanded = value;
                this.RaiseAllPropertyChanged();
            }
        }

        public IPresenterItemMatch Match
        {
            get 
            { 
                return m_match; 
            }
            set
            {
                // Handlers are detached from the old match and collection before m_match is
                // overwritten, because afterwards the old objects could no longer be reached to
                // unsubscribe.
                if (m_match != null)
                {
                    m_match.PropertyChanged -= this.m_match_PropertyChanged;
                }

                if (m_collection != null)
                {
                    m_collection.PropertyChanged -= this.m_collection_PropertyChanged;
                }

                m_match = value;

                if (m_match != null)
                {
                    // m_collection is read once from ParentCollection here and is replaced only on
                    // the next Match assignment.
                    m_collection = m_match.ParentCollection;
                    m_match.PropertyChanged += this.m_match_PropertyChanged;
                }
                else
                {
                    m_collection = null;
                }

                if (m_collection != null)
                {
                    m_collection.PropertyChanged += this.m_collection_PropertyChanged;
                }

                // Raises Match itself, then every derived flag, then the CanExecute state of the
                // download command so bound buttons query it again.
                base.RaisePropertyChanged("Match");
                this.RaiseAllPropertyChanged();
                base.RaiseCanExecuteChanged(DownloadViaRenmevikPlayerCommand);
            }
        }

        /// <summary>
        /// Null while collapsed, so a list bound to it drops its items. When expanded it forwards
        /// DownloadFileList, which is itself null unless the user has HQ rights.
        /// </summary>
        public ICollection DownloadFileListEx
        {
            get
            {
                if (this.IsExpanded)
                {
                    return this.DownloadFileList;
                }
                else
                {
                    return null;
                }
            }
        }

        public bool IsSingleSegmentMode
        {
            get
            {
                return m_isSingleSegmentMode;
            }
            set
            {
                m_isSingleSegmentMode = value;
                base.RaisePropertyChanged("IsSingleSegmentMode");
            }
        }

        public bool IsDownloadContentPageVisible
        {
            get
            {
                 if (!this.IsExpanded)
                 {
                     return false;
                 }

                var result = this.IsCollectionDownloadable;
                // When CanDownloadHQVideo is false, DownloadFileList is null, so this test reduces
                // to: downloadable, no HQ rights and a zero file count. Example: a downloadable
                // collection, no HQ rights and a match DownloadFileCount of 0 give false, and
                // IsNoDownloadContentPageVisible becomes true instead.
                if (this.IsCollectionDownloadable && 
                    (this.DownloadFileList == null || this.DownloadFileListCount <= 0) && 
                    !this.CanDownloadHQVideo && 
                    this.DownloadFileCount == 0)
                {
                    result = false;
                }
                
                return result;
            }
        }

        /// <summary>
        /// Exact complement of IsDownloadContentPageVisible while expanded, so one of the two
        /// content pages is shown.
        /// </summary>
        public bool IsNoDownloadContentPageVisible
        {
            get
            {
                return (this.IsExpanded && !this.IsDownloadContentPageVisible);
            }
        }

        public bool IsDownloadTabItemLoginPageVisible
        {
            get 
            {
                if (!this.IsExpanded)
                {
                    return false;
                }

                // Shown for a logged-out user without HQ rights. The check below removes the case
                // where nothing can be downloaded, so in effect it also needs DownloadFileCount
                // above zero.
                var result = this.IsCollectionDownloadable && 
                    !this.CanDownloadHQVideo && 
                    !this.IsUserLoggedIn;

                if (this.IsCollectionDownloadable && 
                    (this.DownloadFileList == null || this.DownloadFileListCount <= 0) && 
                    !this.CanDownloadHQVideo && 
                    this.DownloadFileCount == 0)
                {
                    result = false;
                }

                return result;
            }
        }

        /// <summary>
        /// This page and the insufficient-role page split the logged-in, no-HQ case. A subscribable
        /// collection the user has not subscribed to comes here, and every other case goes to the
        /// role page. Unlike the login page, neither one checks DownloadFileCount.
        /// </summary>
        public bool IsDownloadTabItemSubscribePageVisible
        {
            get 
            { 
                return this.IsExpanded && 
                    this.IsCollectionDownloadable && 
                    !this.CanDownloadHQVideo && 
                    this.IsUserLoggedIn && 
                    this.IsCollectionSubscribable && 
                    !this.IsUserSubscribedToCollection;
            }
        }

        /// <summary>
        /// Logged in without HQ rights although already subscribed, or the collection cannot be
        /// subscribed to, so subscribing would not change anything.
        /// </summary>
        public bool IsDownloadTabItemInsufficientRolePageVisible
        {
            get 
            {
                return this.IsExpanded && 
                    this.IsCollectionDownloadable && 
                    !this.CanDownloadHQVideo && 
                    this.IsUserLoggedIn && 
                    (this.IsUserSubscribedToCollection || !this.IsCollectionSubscribable);
            }
        }

        /// <summary>
        /// Only the HQ path can make this true, since DownloadFileList is null otherwise.
        /// </summary>
        public bool IsDownloadFilesListScrollViewerVisible
        {
            get 
            {
                return this.IsExpanded && 
                    this.DownloadFileList != null && 
                    this.DownloadFileListCount > 0;
            }
        }

        /// <summary>
        /// The download and install panes differ only in their last term; both need a downloadable
        /// collection and HQ rights.
        /// </summary>
        public bool IsDFPlayerPaneDownloadVisible
        {
            get 
            {
                return this.IsExpanded && 
                    this.IsCollectionDownloadable && 
                    this.CanDownloadHQVideo && 
                    this.CanDownloadViaRenmevikPlayer;
            }
        }

        public bool IsDFPlayerPaneInstallVisible
        {
            get 
            {
                return this.IsExpanded && 
                    this.IsCollectionDownloadable && 
                    this.CanDownloadHQVideo && 
                    this.CanInstallRenmevikPlayer;
            }
        }

        /// <summary>
        /// Shown for a downloadable collection when neither player pane is. This covers users
        /// without HQ rights as well as HQ users who can neither download through the player nor
        /// install it.
        /// </summary>
        public bool IsNoDFPlayerPaneVisible
        {
            get 
            {
                return this.IsExpanded && 
                    this.IsCollectionDownloadable && 
                    !this.IsDFPlayerPaneDownloadVisible && 
                    !this.IsDFPlayerPaneInstallVisible;
            }
        }

        /// <summary>
        /// The four title flags pick a heading for the file list. Each requires the list to be
        /// visible and then follows which pane is shown.
        /// </summary>
        public bool IsDFPlayerInstallFileListTitleVisible
        {
            get 
            {
                return this.IsExpanded &&
                    this.IsDownloadFilesListScrollViewerVisible &&
                    this.IsDFPlayerPaneInstallVisible;
            }
        }

        public bool IsDFPlayerDownloadFileListTitleVisible
        {
            get 
            {
                return this.IsExpanded &&
                    this.IsDownloadFilesListScrollViewerVisible &&
                    this.IsDFPlayerPaneDownloadVisible;
            }
        }

        public bool IsNoDFPlayerDownloadTitleVisible
        {
            get 
            {
                return this.IsExpanded && 
                    this.IsDownloadFilesListScrollViewerVisible && 
                    this.IsNoDFPlayerPaneVisible;
            }
        }

        /// <summary>
        /// Complement of IsNoDFPlayerNoDownloadTitle's sibling: while the list is visible, this is
        /// true exactly when IsNoDFPlayerDownloadTitleVisible is false, that is, when one of the
        /// player panes is shown.
        /// </summary>
        public bool IsNoDFPlayerNoDownloadTitleVisible
        {
            get
            {
                return this.IsExpanded && 
                    this.IsDownloadFilesListScrollViewerVisible && 
                    !this.IsNoDFPlayerPaneVisible;
            }
        }

        public bool IsWaitTextVisible
        {
            get 
            {
                return false;
            }
        }
 
        public bool IsSubscribeLinkVisible
        {
            get 
            {
                // The subscribe link and the two login entries share one base case: downloadable,
                // no HQ rights, an empty file list and at least one file. Without HQ rights the
                // list is null, so DownloadFileListCount == 0 always holds there.
                return this.IsExpanded && 
                    this.IsCollectionDownloadable && 
                    this.DownloadFileListCount == 0 && 
                    !this.CanDownloadHQVideo && 
                    this.DownloadFileCount > 0 && 
                    this.IsUserLoggedIn && 
                    !IsUserSubscribedToCollection;
            }
        }

        /// <summary>
        /// The login control appears inside an embedded presenter. IsLoginLinkVisible covers the
        /// same case outside one, so at most one of the two shows.
        /// </summary>
        public bool IsLoginControlVisible
        {
            get 
            {
                return this.IsExpanded && 
                    this.IsCollectionDownloadable && 
                    this.DownloadFileListCount == 0 && 
                    !this.CanDownloadHQVideo && 
                    this.DownloadFileCount > 0 && 
                    !this.IsUserLoggedIn &&
                    this.PresenterContext.IsEmbedded;
            }
        }

        public bool IsLoginLinkVisible
        {
            get
            {
                return this.IsExpanded && 
                    this.IsCollectionDownloadable && 
                    this.DownloadFileListCount == 0 && 
                    !this.CanDownloadHQVideo && 
                    this.DownloadFileCount > 0 && 
                    !this.IsUserLoggedIn &&
                    !this.PresenterContext.IsEmbedded;
            }
        }

        /// <summary>
        /// Feeds the file count into whichever of the login, subscribe or role pages is shown. It
        /// is 0 otherwise, so a hidden page never carries a stale count.
        /// </summary>
        public int LoginOrSubscribeDownloadFileCount
        {
            get 
            {
                if (this.IsExpanded &&
                    (this.IsDownloadTabItemLoginPageVisible || 
                    this.IsDownloadTabItemSubscribePageVisible || 
                    this.IsDownloadTabItemInsufficientRolePageVisible))
                {
                    return this.DownloadFileCount;
                }

                return 0;
            }
        }

        public string SubscribeUrl
        {
            get 
            {
                // The collection's web page, or null when there is no match and so no collection.
                return m_collection == null ? null : m_collection.WebUrl;
            }
        }

        public string SubscribeNavigateTarget
        {
            get 
            {
                // Embedded presenters open the link in a new window; otherwise the link replaces
                // the parent window. BrowserManager turns the enum into the target string the view
                // binds to.
                NavigateTarget target = PresenterContext.IsEmbedded ?
                    NavigateTarget.NewWindow :
                    NavigateTarget.ParentWindow;

                return SystemUIHandler.BrowserManager.GetNavigateTargetString(target);
            }
        }

        public int DFPlayerDownloadFileListCount
        {
            get 
            {
                // Zero unless the player download pane is shown, so the count appears only
                // alongside that pane.
                if (this.IsExpanded && IsDFPlayerPaneDownloadVisible)
                {
                    return this.DownloadFileListCount;
                }

                return 0;
            }
        }

        #endregion

        #region Private properties

        private bool IsUserLoggedIn
        {
            get
            {
                // Read live from the session manager each time. SessionManager_PropertyChanged
                // refreshes the flags when it changes.
                return PresenterContext.SessionManager.IsUserLoggedIn;
            }
        }

        private bool IsCollectionDownloadable
        {
            get
            {
                if (m_collection == null)
                {
                    return false;
                }

                return m_collection.IsDownloadable;
            }
        }

        private bool IsCollectionSubscribable
        {
            get
            {
                if (m_collection == null)
                {
                    return false;
                }

                return m_collection.IsSubscribable;
            }
        }

        /// <summary>
        /// HQ download rights come from the user's bond with the collection. No collection or no
        /// bond means false.
        /// </summary>
        private bool CanDownloadHQVideo
        {
            get
            {
                if (m_collection != null)
                {
                    var userRights = m_collection.UserCollectionBond;
                    if (userRights != null)
                    {
                        return userRights.CanDownload;
                    }
                }

                return false;
            }
        }

        private bool IsUserSubscribedToCollection
        {
            get 
            { 
                // False whenever the user is logged out, even if a bond says subscribed, so
                // logging out switches the shown page at once.
                if (m_collection != null && IsUserLoggedIn)
                {
                    var userRights = m_collection.UserCollectionBond;
                    if (userRights != null)
                    {
                        return userRights.IsSubscribed;
                    }
                }

                return false;
            }
        }

        private int DownloadFileCount
        {
            get
            {
                // Returns 0 when the collection is not downloadable, and also when the user
                // already has HQ rights, since those users get the file list instead.
                if (!IsCollectionDownloadable || CanDownloadHQVideo)
                {
                    return 0;
                }

                if (m_match != null)
                {
                    return m_match.DownloadFileCount;
                }

                return 0;
            }
        }

        private ObservableCollection<Renmevik.Library.Base.DownloadFileInfo> DownloadFileList
        {
            get
            {
                // The file list exists only for users with HQ rights on a downloadable collection.
                // It is null in every other case, including when there is no match.
                if (!IsCollectionDownloadable || !CanDownloadHQVideo)
                {
                    return null;
                }

                if (m_match != null)
                {
                    return m_match.DownloadFileList;
                }

                return null;
            }
        }

        private int DownloadFileListCount
        {
            get
            {
                var list = this.DownloadFileList;

                // A null list counts as 0, so callers can compare with zero without a null check.
                if (list == null)
                {
                    return 0;
                }
                else
                {
                    return list.Count;
                }
            }
        }

        #endregion

        #region User commands / Events handling


        /// <summary>
        /// Each command is a shared PlayerCommands instance. InitCommandBindings attaches this
        /// instance's Execute and CanExecute handlers to it locally.
        /// </summary>
        public ICommand InstallRenmevikPlayerCommand
        {
            get
            {
                return PlayerCommands.InstallRenmevikPlayerCommand;
            }
        }

        private void InstallRenmevikPlayer_Execute(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.InstallRenmevikPlayer();
        }

        private void InstallRenmevikPlayer_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // CanExecute reads the matching Can* property, so the command is enabled only while
            // that property is true.
            e.CanExecute = this.CanInstallRenmevikPlayer;
        }

        public void InstallRenmevikPlayer()
        {
        }

        public bool CanInstallRenmevikPlayer
        {
            get 
            { 
                return false;
            }
        }

        private void InstallRenmevikPlayer(string playerDownloadUrl)
        {
        }

        public ICommand DownloadViaRenmevikPlayerCommand
        {
            get
            {
                return PlayerCommands.DownloadViaRenmevikPlayerCommand;
            }
        }

        private void DownloadViaRenmevikPlayer_Execute(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.DownloadViaRenmevikPlayer();
        }

        private void DownloadViaRenmevikPlayer_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Queried again after each Match change, since the Match setter raises
            // CanExecuteChanged for this command.
            e.CanExecute = this.CanDownloadViaRenmevikPlayer;
        }

        public void DownloadViaRenmevikPlayer()
        {
        }

        public bool CanDownloadViaRenmevikPlayer
        {
            get 
            { 
                return false;
            }
        }

        public ICommand LearnMoreCommand
        {
            get
            {
                return PlayerCommands.LearnMoreCommand;
            }
        }

        private void LearnMore_Execute(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.LearnMore();
        }

        private void LearnMore_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanLearnMore;
        }

        public void LearnMore()
        {
        }

        public bool CanLearnMore
        {
            get 
            { 
                return false;
            }
        }

        private void LearnMore(string playerInfoUrl)
        {
        }

        #endregion

        #region Misc protected methods

        /// <summary>
        /// Called once from the constructor. Each binding pairs a routed command with this view
        /// model's handlers, so commands routed here are handled locally.
        /// </summary>
        private void InitCommandBindings()
        {
            this.AddLocalCommandBinding(PlayerCommands.InstallRenmevikPlayerCommand,
                this.InstallRenmevikPlayer_Execute,
                this.InstallRenmevikPlayer_CanExecute);

            this.AddLocalCommandBinding(PlayerCommands.DownloadViaRenmevikPlayerCommand,
                this.DownloadViaRenmevikPlayer_Execute,
                this.DownloadViaRenmevikPlayer_CanExecute);

            this.AddLocalCommandBinding(PlayerCommands.LearnMoreCommand,
                this.LearnMore_Execute,
                this.LearnMore_CanExecute);
        }

        #endregion

        #region Misc private methods

        /// <summary>
        /// Every computed public property is listed here. A new derived property must be added to
        /// this list as well, or the view will not refresh it when the expansion, match, collection
        /// or session changes.
        /// </summary>
        private void RaiseAllPropertyChanged()
        {
            this.RaisePropertyChanged("DownloadFileListEx");
            this.RaisePropertyChanged("IsDFPlayerDownloadFileListTitleVisible");
            this.RaisePropertyChanged("IsDFPlayerInstallFileListTitleVisible");
            this.RaisePropertyChanged("IsDFPlayerPaneDownloadVisible");
            this.RaisePropertyChanged("IsDFPlayerPaneInstallVisible");
            this.RaisePropertyChanged("IsDownloadContentPageVisible");
            this.RaisePropertyChanged("IsDownloadFilesListScrollViewerVisible");
            this.RaisePropertyChanged("IsDownloadTabItemInsufficientRolePageVisible");
            this.RaisePropertyChanged("IsDownloadTabItemLoginPageVisible");
            this.RaisePropertyChanged("IsDownloadTabItemSubscribePageVisible");
            this.RaisePropertyChanged("IsLoginControlVisible");
            this.RaisePropertyChanged("IsLoginLinkVisible");
            this.RaisePropertyChanged("IsNoDFPlayerDownloadTitleVisible");
            this.RaisePropertyChanged("IsNoDFPlayerNoDownloadTitleVisible");
            this.RaisePropertyChanged("IsNoDFPlayerPaneVisible");
            this.RaisePropertyChanged("IsNoDownloadContentPageVisible");
            this.RaisePropertyChanged("IsSubscribeLinkVisible");
            this.RaisePropertyChanged("IsWaitTextVisible");
            this.RaisePropertyChanged("LoginOrSubscribeDownloadFileCount");
            this.RaisePropertyChanged("SubscribeUrl");
            this.RaisePropertyChanged("SubscribeNavigateTarget");
            this.RaisePropertyChanged("DFPlayerDownloadFileListCount");
        }

        #endregion

        #region Event handlers

        private void SessionManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Login state and user info both affect the rights-based flags, so either one
            // re-raises everything. Other session properties are ignored.
            if (BindableObject.IsProperty(sender, e, "IsUserLoggedIn"))
            {
                this.RaiseAllPropertyChanged();
            }
            else if (BindableObject.IsProperty(sender, e, "UserInfo"))
            {
                this.RaiseAllPropertyChanged();
            }
        }

        private void m_match_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the two match properties that feed DownloadFileCount and DownloadFileList
            // trigger a refresh.
            if (BindableObject.IsProperty(sender, e, "DownloadFileCount"))
            {
                this.RaiseAllPropertyChanged();
            }
            else if (BindableObject.IsProperty(sender, e, "DownloadFileList"))
            {
                this.RaiseAllPropertyChanged();
            }
        }

        private void m_collection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // UserCollectionBond carries the download and subscription rights, while
            // IsDownloadable and IsSubscribable gate the pages. A change to any of them re-raises
            // all flags.
            if (BindableObject.IsProperty(sender, e, "UserCollectionBond"))
            {
                this.RaiseAllPropertyChanged();
            }
            else if (BindableObject.IsProperty(sender, e, "IsDownloadable"))
            {
                this.RaiseAllPropertyChanged();
            }
            else if (BindableObject.IsProperty(sender, e, "IsSubscribable"))
            {
                this.RaiseAllPropertyChanged();
            }
        }

        #endregion

        #region Data members

        /// <summary>
        /// m_match and m_collection are the objects currently subscribed to; the Match setter keeps
        /// them and their handlers in step.
        /// </summary>
        private IPresenterItemMatch m_match;
        private IPresenterItemCollection m_collection;
        private bool m_isSingleSegmentMode;

        #endregion
    }

    #region EmbedViewModel

    /// <summary>
    /// Builds the embed code for the current match or single segment and offers copy and preview
    /// commands. Init must run before any embed code exists: until then EmbedCode is empty and
    /// UpdateInitParams does nothing.
    /// </summary>
    public class EmbedViewModel : PlayerViewModelBase, IEmbedViewModel
    {
        #region Constructor

        public EmbedViewModel(IPresenterContext presenterContext, ISettingsManager settingsManager)
            : base(presenterContext, settingsManager)
        {
            // Created here so the IsExpanded override and the Collection setter can forward to it
            // without a null check.
            this.m_collectionEx = new ExpandableItem<IPresenterItemCollection>();
            InitCommandBindings();
        }

        #endregion

        #region Public methods

        public override bool IsExpanded 
        {
            get
            {
                return base.IsExpanded;
            }
            set
            {
                base.IsExpanded = value;
                // Expansion is mirrored onto CollectionEx, so views bound to it expand and
                // collapse together with this pane.
                this.m_collectionEx.IsExpanded = value;
            }
        }

        public void Init()
        {
            // Builds fresh parameters from the thread cultures, the session server, the configured
            // initial content and fixed layout values. Calling Init again discards earlier values
            // and starts over.
            m_initParams = new InitParams();
            m_initParams.UICulture = Thread.CurrentThread.CurrentUICulture.ToString();
            m_initParams.Culture = Thread.CurrentThread.CurrentCulture.ToString();
            m_initParams.Server = PresenterContext.SessionManager.Server;
            m_initParams.ContentReference = new Library.Base.DCPReference(SettingsManager.PresenterInitSettings.InitContentReference);
            m_initParams.VideoWidth = 480;
            m_initParams.VideoHeight = 352;
            m_initParams.ControlsHeight = 40;
            m_initParams.MatchPanelHeight = 202;
            m_initParams.MatchPanelWidth = 0;
            m_initParams.NavigatorHeight = 0;
            m_initParams.MatchNavigatorWidth = -1;
            m_initParams.PlayListWidth = 300;
            m_initParams.AutoSize = true;
            m_initParams.AutoPlay = false;
            m_initParams.AutoShowMenu = true;
            m_initParams.PlayListPlayAll = false;
            m_initParams.MatchPanelBelow = true;
            m_initParams.LogErrorOnServer = true;
            m_initParams.PreviewVideoSource = ((Renmevik.ViewModel.Media.IPlaybackSettings)SettingsManager.PlaybackSettings).PreviewVideoSource;
            m_initParams.Threshold = 0;

            // A match or segment set before Init takes effect here, because UpdateInitParams
            // skipped it while m_initParams was null.
            this.UpdateInitParams();
        }

        public IPresenterItemMatch Match
        {
            get 
            { 
                return m_match; 
            }
            set
            {
                m_match = value;

                // The collection follows the match. It is set through the Collection setter so
                // that CollectionEx and its notifications stay in step.
                if (m_match != null)
                {
                    this.Collection = m_match.ParentCollection;
                }
                else
                {
                    this.Collection = null;
                }

                UpdateInitParams();

                base.RaisePropertyChanged("Match");
            }
        }

        public IPresenterItemCollection Collection
        {
            get
            {
                return m_collection;
            }
            set
            {
                m_collection = value;
                m_collectionEx.Item = value;

                this.RaisePropertyChanged("Collection");
                this.RaisePropertyChanged("EmbedCode");
            }
        }

        public IPresenterItemSegment SingleSegment
        {
            get
            {
                return m_singleSegment;
            }
            set
            {
                // A single segment overrides the match's content reference in UpdateInitParams.
                // Setting it back to null restores the match reference at once when a match is
                // set.
                m_singleSegment = value;
                UpdateInitParams();
                base.RaisePropertyChanged("SingleSegment");
            }
        }

        public IExpandableItem<IPresenterItemCollection> CollectionEx
        {
            get
            {
                return m_collectionEx;
            }
        }

        public string EmbedCode
        {
            get
            {
                // Empty until Init has created the parameters. After that the code is built from
                // them on each read.
                if (m_initParams == null)
                {
                    return String.Empty;
                }
                return m_initParams.GetEmbedCode(false);
            }
        }

        public bool HasPopupBlockerHint
        {
            get
            {
                // The hint matters only where a preview can be opened, so it also requires
                // CanPreviewEmbeddedPlayer.
                return this.CanPreviewEmbeddedPlayer && this.SystemUIHandler.BrowserManager.BrowserBlocksPopup;
            }
        }

        #endregion

        #region User commands / Events handling

        public ICommand CopyEmbedCodeCommand
        {
            get
            {
                return PlayerCommands.CopyEmbedCodeCommand;
            }
        }

        private void CopyEmbedCode_Execute(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.CopyEmbedCode();
        }

        private void CopyEmbedCode_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanCopyEmbedCode;
        }

        public void CopyEmbedCode()
        {
            // SetClipboardText reports failure by returning false, and the user is then alerted
            // instead of getting an exception.
            bool result = this.SystemUIHandler.LocalShellHandler.SetClipboardText(EmbedCode);

            if (!result)
            {
                this.SystemUIHandler.LocalShellHandler.Alert(PlayerViewModelStrings.IDS_MsgCantUseClipboard);
            }
        }

        public bool CanCopyEmbedCode
        {
            get
            {
                return true;
            }
        }

        public ICommand PreviewEmbeddedPlayerCommand
        {
            get
            {
                return PlayerCommands.PreviewEmbeddedPlayerCommand;
            }
        }

        private void PreviewEmbeddedPlayer_Execute(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.PreviewEmbeddedPlayer();
        }

        private void PreviewEmbeddedPlayer_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanPreviewEmbeddedPlayer;
        }

        public void PreviewEmbeddedPlayer()
        {
            try
            {
                // The window height is the video plus the controls, plus the match panel when it
                // sits below. Example with the Init values and a 16:9 first scene: roughly 270 +
                // 40 + 202 = 512 before the margins are added. Any exception, including a call
                // before Init, is passed to ReportException rather than thrown.
                int width = m_initParams.VideoWidth;
                int height = m_initParams.VideoHeight + m_initParams.ControlsHeight;
                if (m_initParams.MatchPanelBelow)
                {
                    height += m_initParams.MatchPanelHeight;
                }

                // The embed code reaches the preview page through a browser global, so the URL
                // carries only the variable name. A fresh GUID gives each preview its own
                // variable.
                string varName = Guid.NewGuid().ToString();
                string setGlobalVarScript = InitParams.GetGlobalEmbedCodeSetterJsCode(this.EmbedCode, varName);
                base.SystemUIHandler.BrowserManager.ExecuteScript(setGlobalVarScript);

                // The embed preview window is slightly larger than the video
                int newWindowWidth = width + InitParams.EMBED_PREVIEW_WIDTH_MARGIN;
                int newWindowHeight = height + InitParams.EMBED_PREVIEW_HEIGHT_MARGIN;

                // Get the url that will load the embed preview
                Uri url = new Uri(this.PresenterContext.WebUrlBuilder.BuildEmbedPreviewUrl(varName, newWindowWidth, newWindowHeight));

                // Show the embed preview window
                base.SystemUIHandler.BrowserManager.Navigate(url, NavigateTarget.NewWindow, newWindowWidth, newWindowHeight, false, false);
            }
            catch (Exception ex1)
            {
                this.SystemUIHandler.ReportException(ex1);
            }
        }

        public bool CanPreviewEmbeddedPlayer
        {
            get 
            { 
                // A preview needs a host browser page, so it is unavailable when this presenter is
                // itself embedded or running out of browser.
                return !this.PresenterContext.IsEmbedded && 
                    !this.PresenterContext.IsOutOfBrowser;
            }
        }

        #endregion

        #region Misc protected methods

        /// <summary>
        /// Called once from the constructor to route the copy and preview commands to this
        /// instance's handlers.
        /// </summary>
        private void InitCommandBindings()
        {
            this.AddLocalCommandBinding(PlayerCommands.CopyEmbedCodeCommand,
                this.CopyEmbedCode_Execute,
                this.CopyEmbedCode_CanExecute);

            this.AddLocalCommandBinding(PlayerCommands.PreviewEmbeddedPlayerCommand,
                this.PreviewEmbeddedPlayer_Execute,
                this.PreviewEmbeddedPlayer_CanExecute);
        }

        #endregion

        #region Misc private methods

        private void UpdateInitParams()
        {
            if (m_initParams == null)
            {
                return;
            }

            // The height is derived from VideoWidth and the first scene's aspect ratio. It falls
            // back to 480:352 when there is no scene or its size is not positive. Example: a
            // 1280x720 scene gives a ratio of about 1.78 and a height of roughly 270 for width
            // 480; the int cast truncates.
            double ratio = 480.0 / 352.0;
            if (m_match != null &&
                m_match.SceneList != null &&
                m_match.SceneList.Count > 0)
            {
                var scene = m_match.SceneList[0];

                if (scene != null &&
                    scene.MediaProperties != null &&
                    scene.MediaProperties.Width > 0 &&
                    scene.MediaProperties.Height > 0)
                {
                    ratio = (double)scene.MediaProperties.Width / (double)scene.MediaProperties.Height;
                }
            }

            // A single segment wins over the match and is played from position 0. With neither
            // set, the reference from Init or an earlier update is kept.
            if (m_singleSegment != null)
            {
                m_initParams.ContentReference = new Renmevik.Library.Base.DCPReference(this.m_singleSegment.ContentReference);
                m_initParams.ContentReference.Position = 0;
            }
            else if (m_match != null)
            {
                m_initParams.ContentReference = new Renmevik.Library.Base.DCPReference(this.m_match.ContentReference);
            }

            m_initParams.VideoHeight = (int)((double)m_initParams.VideoWidth / ratio);
            // Always forced to true, so preview sizing always includes the match panel height.
            m_initParams.MatchPanelBelow = true;

            // EmbedCode is rebuilt from m_initParams on each read, so raising the property is
            // enough to refresh bound views.
            this.RaisePropertyChanged("EmbedCode");
        }

        #endregion

        #region Data members

        private IPresenterItemMatch m_match;
        private IPresenterItemCollection m_collection;
        private IPresenterItemSegment m_singleSegment;
        private ExpandableItem<IPresenterItemCollection> m_collectionEx;
        /// <summary>
        /// Null until Init. UpdateInitParams and EmbedCode check for that, while
        /// PreviewEmbeddedPlayer relies on its catch block.
        /// </summary>
        private InitParams m_initParams;

        #endregion
    }

    #endregion
}
