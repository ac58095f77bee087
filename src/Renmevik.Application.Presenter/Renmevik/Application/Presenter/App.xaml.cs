/*
 * The App class starts the presenter in one of three modes: embedded, stand-alone in the browser,
 * or out of browser. The mode depends on whether the app runs out of browser and whether the host
 * parameters carry a security token. The constructor hands one system UI handler to error
 * reporting, the view model and control bases, and the query retry strategy, then hooks the
 * startup, exit and unhandled-error events. Embedded and stand-alone starts go straight to
 * InitPhase2. Out of browser, a login and channel screen comes first, and choosing a channel
 * starts a chain of asynchronous web calls (channel info, then navigation tree definitions) whose
 * last handler calls InitPhase2. The fields m_initParams, m_settingsManager and m_presenterData
 * carry state from Application_Startup through those callbacks.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Input;

using Renmevik.Application.Presenter.Resources;

using Renmevik.Common;
using static Renmevik.Common.StatisticsHelper;

using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;

using Renmevik.Control.Common;
using Renmevik.Control.Player;
using Renmevik.Control.Presenter;

using Renmevik.Library.Base;
using Renmevik.Library.Common;

using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Model.WebPresenter;
using Renmevik.Model.WebSession;

using Renmevik.ViewModel;
using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;

using Renmevik.Windows;

namespace Renmevik.Application.Presenter
{
    public partial class App : System.Windows.Application
    {

        #region Construction / Destruction

        /// <summary>
        /// Constructor
        /// </summary>
        public App()
        {
            // Read once here. The value goes to PresenterUIHandler and decides whether an update
            // check is started.
            bool isOutOfBrowser = this.IsRunningOutOfBrowser;
            bool hasElevatedPermission = this.HasElevatedPermissions;

                // Lets Application_UnhandledException offer a page reload only once. It clears the
                // flag after the first unhandled error in the browser.
                m_askReloadPageOnError = true;

                m_globalSystemUIHandler = new PresenterUIHandler(isOutOfBrowser);

                // The same handler instance is given to ErrorHelper, ViewModelBase and
                // DFUserControl before Startup creates any view model or page.
                m_globalSystemUIHandler.ServerErrorHandler.ErrorServerReporter = new ErrorServerReporter();
                ErrorHelper.Init(m_globalSystemUIHandler);
                ViewModelBase.SystemUIHandlerStatic = m_globalSystemUIHandler;
                DFUserControl.SystemUIHandlerStatic = m_globalSystemUIHandler;

                // All retries start off. Application_Startup turns invalid-token retry on for
                // out-of-browser mode, while InitPhase2 sets it off when it creates PresenterData
                // itself.
                QueryRetryStrategy.Instance.DoRetryOnTimeout = false;
                QueryRetryStrategy.Instance.DoRetryOnNetworkError = false;
                QueryRetryStrategy.Instance.DoRetryOnInvalidToken = false;
                QueryRetryStrategy.Instance.ErrorReporter = m_globalSystemUIHandler;
                QueryRetryStrategy.Instance.ComponentLogger = m_globalSystemUIHandler;

            // If construction throws, the exception is dropped and the field keeps its default
            // null.
            try
            {
                m_scriptablePresenterEmbedded = new ScriptablePresenterEmbedded();
            }
            catch (Exception ex)
            {
            }

            // Startup is raised after the constructor returns, so attaching the handlers here is
            // enough for them to run.
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;

            this.UnhandledException += this.Application_UnhandledException;

            // Only out of browser: the runtime checks for a newer application version, and the
            // outcome arrives in Application_CheckAndDownloadUpdateCompleted.
            if (isOutOfBrowser)
            {
                this.CheckAndDownloadUpdateCompleted += Application_CheckAndDownloadUpdateCompleted;
                this.CheckAndDownloadUpdateAsync();
            }

            this.InitializeComponent();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// UpdateAvailable true means a new version was downloaded. Otherwise an error is shown
        /// with its text appended to the message. With neither, nothing is shown.
        /// </summary>
        void Application_CheckAndDownloadUpdateCompleted(object sender, CheckAndDownloadUpdateCompletedEventArgs e)
        {
            if (e.UpdateAvailable == true)
            {
                MessageBox.Show(PresenterAppStrings.IDS_OOB_UPDATE_DOWNLOADED);
            }
            else if (e.Error != null)
            {
                MessageBox.Show(PresenterAppStrings.IDS_OOB_UPDATE_ERROR + e.Error);
            }
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // The theme dictionaries are merged in this order (colors, control templates, styles)
            // before any page is created, so pages built later can resolve their resources.
            ResourceDictionary dictionaryPresenterColors = new ResourceDictionary();
            dictionaryPresenterColors.Source = new Uri("/Renmevik.Control.PresenterTheme;component/Colors/PresenterColors.xaml", UriKind.Relative);
            Current.Resources.MergedDictionaries.Add(dictionaryPresenterColors);

            ResourceDictionary dictionaryPresenterTemplates = new ResourceDictionary();
            dictionaryPresenterTemplates.Source = new Uri("/Renmevik.Control.PresenterTheme;component/ControlTemplates/PresenterTemplates.xaml", UriKind.Relative);
            Current.Resources.MergedDictionaries.Add(dictionaryPresenterTemplates);

            ResourceDictionary dictionaryPresenterStyles = new ResourceDictionary();
            dictionaryPresenterStyles.Source = new Uri("/Renmevik.Control.PresenterTheme;component/Styles/PresenterStyles.xaml", UriKind.Relative);
            Current.Resources.MergedDictionaries.Add(dictionaryPresenterStyles);

            // CreateInitParams also picks the application mode from the runtime and the host
            // parameters.
            InitParams initParams = CreateInitParams(e);
            // Out of browser, the server, content reference and logged-out state are set here, and
            // the thread UI culture is set from initParams.UICulture. DomainHelper is pointed at
            // the same server.
            if (initParams.ApplicationType == ApplicationType.OutOfBrowser)
            {
                initParams.Server = "https://www.sportvideo.example";
                initParams.ContentReference = new DCPReference("p999999999");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(initParams.UICulture);
                initParams.IsUserLoggedIn = false;

                DomainHelper.BaseUrlOverride = initParams.Server;
            }
            // Normalizes playlist and panel widths for the chosen mode before the settings objects
            // copy them.
            CheckInitParams(initParams);

            this.m_globalSystemUIHandler.ServerErrorHandler.LogErrorOnServer = initParams.LogErrorOnServer;
            // This dispatcher is later used to defer disposal of the startup view model.
            ExtendedDispatcher.Dispatcher = new ExtendedDispatcher(Deployment.Current.Dispatcher);

            m_presenterItemViewModelFactory = new PresenterItemViewModelFactory();

            // The settings group the init parameters by concern. Out of browser, this instance is
            // kept in m_settingsManager until InitPhase2 runs after a channel is chosen.
            SettingsManager settingsManager = new SettingsManager();
            settingsManager.PresenterInitSettings = new PresenterInitSettings(
                initParams.ContentReference, initParams.DefaultPresenterMode, initParams.UpdatedByApplicationContext, initParams.PlayerContext);
            settingsManager.PresenterViewSettings = new PresenterViewSettings(
                initParams.HasPlayer, initParams.HasOrganizer,
                initParams.VideoWidth, initParams.VideoHeight, initParams.ControlsHeight, initParams.NavigatorHeight,
                initParams.MatchPanelHeight, initParams.MatchNavigatorWidth, initParams.PlayListWidth,
                initParams.MatchPanelBelow, initParams.AutoSize, initParams.AutoShowMenu, initParams.AutoShowMatchNavigator);
            settingsManager.BrowsingViewSettings = new BrowsingViewSettings(initParams.IsItemViewPaged, initParams.ItemPerPage_LargeLayout, 
                initParams.ItemPerPage_SmallLayout, initParams.ItemPerPageList, initParams.PageIndexCount_LargeLayout, initParams.PageIndexCount_SmallLayout);
            settingsManager.PlaybackSettings = new PlaybackSettings(initParams.PlayListPlayAll, initParams.AutoPlay, initParams.PreviewVideoSource);
            settingsManager.FeatureSettings = new FeatureSettings(initParams.ActivateSharing);

            if (initParams.ApplicationType == ApplicationType.OutOfBrowser)
            {
                // Out of browser there is no scriptable embedded object. PresenterData is created
                // here, earlier than in the other modes, because the startup screen's login needs
                // its session manager.
                m_scriptablePresenterEmbedded = null;

                m_presenterData = new PresenterData(m_presenterItemViewModelFactory, initParams);
                QueryRetryStrategy.Instance.SessionManager = m_presenterData.SessionManager;
                QueryRetryStrategy.Instance.DoRetryOnInvalidToken = true;
                QueryRetryStrategy.Instance.WantSynchronousNotifications = true;

                NetworkInformation networkInformation = NetworkInformation.Instance;

                // The container stays the RootVisual for the whole run. Silverlight allows
                // RootVisual to be set only once, so InitPhase2 later swaps the container's
                // content instead.
                m_mainPageContainer = new MainPageContainerOutOfBrowser();
                this.RootVisual = m_mainPageContainer;

                StartupControl startupControl = new StartupControl();

                // The channel list retriever uses the global cache manager's item factory, cast to
                // ICommonPresenterItemFactory.
                IPresenterItemChannelListDataRetriever channelListDataRetriever = new Model.WebPresenter.ChannelListDataRetriever((Model.PresenterCommon.ICommonPresenterItemFactory)m_presenterData.GlobalCacheManager.PresenterItemFactory);
                IStartupViewModel startupViewModel = new StartupViewModel(m_presenterData, channelListDataRetriever);

                m_mainPageContainer.SetControl(startupControl);
                // InitPhase2 later moves the mouse root to the main page.
                MouseHelper.SetRootVisual(startupControl);
                startupControl.Init(startupViewModel);

                // Kept for the asynchronous chain that ends in InitPhase2, which has no other way
                // to reach these objects.
                m_initParams = initParams;
                m_settingsManager = settingsManager;
                // Later WebServiceClient.Create calls use this base URL.
                WebServiceClient.ServerBaseUrl = initParams.Server;

                {
                    // Restores a remembered login from cookies. A missing cookie leaves the login
                    // field as it is. A value that fails to decrypt clears the field.
                    string username = m_globalSystemUIHandler.BrowserManager.GetCookie("username");
                    if (username != null)
                    {
                        try
                        {
                            startupViewModel.LoginViewModel.UserName = Encryptor.Decrypt(username);
                        }
                        catch (Exception ex)
                        {
                            startupViewModel.LoginViewModel.UserName = String.Empty;
                        }
                    }
                    // startupViewModel_ChannelSelected clears this cookie in both of its branches
                    // and never sets it.
                    string password = m_globalSystemUIHandler.BrowserManager.GetCookie("password");
                    if (password != null)
                    {
                        try
                        {
                            startupViewModel.LoginViewModel.Password = Encryptor.Decrypt(password);
                        }
                        catch (Exception ex)
                        {
                            startupViewModel.LoginViewModel.Password = string.Empty;
                        }
                    }
                    string mustRememberLogin = m_globalSystemUIHandler.BrowserManager.GetCookie("mustrememberlogin");
                    if (mustRememberLogin != null)
                    {
                        try
                        {
                            // Boolean.Parse accepts the "True" or "False" text written by
                            // startupViewModel_ChannelSelected, ignoring case. Any other text
                            // throws and falls back to false.
                            startupViewModel.LoginViewModel.MustRememberLogin = Boolean.Parse(mustRememberLogin);
                        }
                        catch (Exception ex)
                        {
                            startupViewModel.LoginViewModel.MustRememberLogin = false;
                        }
                    }
                }

                // Start runs after the remembered values are copied in. LoginChanged and
                // ChannelSelected are attached only afterward.
                startupViewModel.Start();

                startupViewModel.LoginViewModel.LoginChanged += this.LoginViewModel_LoginChanged;
                startupViewModel.ChannelSelected += startupViewModel_ChannelSelected;

                m_startupViewModel = startupViewModel;
            }
            else
            {
                // Embedded and stand-alone modes already have their token and content reference
                // from the host page, so they skip the startup screen.
                InitPhase2(initParams, settingsManager);
            }
        }

        /// <summary>
        /// After each login, the session token auto-refresh interval becomes 210 × 60 = 12600
        /// seconds. The new token argument is not read here.
        /// </summary>
        void LoginViewModel_LoginChanged(object sender, string newSecurityToken)
        {
            int loginCookieExpiryTimeInMinutes = 210;
            this.m_presenterData.SessionManager.SecurityTokenAutoRefreshIntervalInSec = loginCookieExpiryTimeInMinutes * 60;
        }

        /// <summary>
        /// Turns the chosen channel id into the content reference and copies the login session's
        /// token into m_initParams as logged in. It then updates the remembered-login cookies and
        /// starts GetChannelInfo, whose completion continues toward InitPhase2.
        /// </summary>
        void startupViewModel_ChannelSelected(long channelId)
        {
            this.m_initParams.ContentReference = new DCPReference(channelId);

            string securityToken = this.m_startupViewModel.LoginViewModel.SessionContext.SessionManager.SecurityToken;
            this.m_initParams.SecurityToken = securityToken;
            this.m_initParams.IsUserLoggedIn = true;

            // When remember is on, only the encrypted user name is stored. The mustrememberlogin
            // cookie is written in both cases as bool text.
            if (this.m_startupViewModel.LoginViewModel.MustRememberLogin)
            {
                string username = Encryptor.Encrypt(this.m_startupViewModel.LoginViewModel.UserName);
                m_globalSystemUIHandler.BrowserManager.SetCookie("username", username);
                m_globalSystemUIHandler.BrowserManager.ClearCookie("password");
            }
            else
            {
                m_globalSystemUIHandler.BrowserManager.ClearCookie("username");
                m_globalSystemUIHandler.BrowserManager.ClearCookie("password");
            }
            m_globalSystemUIHandler.BrowserManager.SetCookie("mustrememberlogin", this.m_startupViewModel.LoginViewModel.MustRememberLogin.ToString());

            WebServiceClient service = WebServiceClient.Create();
            service.GetChannelInfoCompleted += service_GetChannelInfoCompleted;
            service.GetChannelInfoAsync(this.m_initParams.ContentReference.PoolId, securityToken);

            // BeginInvoke queues disposal until after this handler, which is raised by the startup
            // view model itself, has returned. The null check covers Application_Exit having
            // disposed it first.
            ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
            {
                if (this.m_startupViewModel != null)
                {
                    this.m_startupViewModel.Dispose();
                    this.m_startupViewModel = null;
                }
            });
        }

        /// <summary>
        /// useNonImpersonatedToken is fixed at false, so the CreateSecurityToken branch runs. Both
        /// branches continue in service_GetChannelInfoCompleted.
        /// </summary>
        void RetrieveToken()
        {
            bool useNonImpersonatedToken = false;

            if (useNonImpersonatedToken)
            {
                WebServiceClient service = WebServiceClient.Create();
                service.GetAnonymousTokenCompleted += service_GetAnonymousTokenCompleted;
                service.GetAnonymousTokenAsync();
            }
            else
            {
                WebServiceClient service = WebServiceClient.Create();
                service.CreateSecurityTokenCompleted += service_CreateSecurityTokenCompleted;
                service.CreateSecurityTokenAsync("USERNAME_PLACEHOLDER", "PASSWORD_PLACEHOLDER");
            }
        }

        /// <summary>
        /// On success, the token is stored and the user marked logged in only when the status is
        /// TokenOk. Channel info is requested with the token text in either case. On error nothing
        /// further happens.
        /// </summary>
        void service_CreateSecurityTokenCompleted(object sender, AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult> e)
        {
            if (e.Error == null)
            {
                String securityToken = e.Result.SecurityToken.ToString();
                if (e.Result.OperationStatus == DCPSecurity.Base.CreateSecurityTokenOperationStatusEnum.TokenOk)
                {
                    m_initParams.SecurityToken = securityToken;
                    m_initParams.IsUserLoggedIn = true;
                }
                WebServiceClient service = WebServiceClient.Create();
                service.GetChannelInfoCompleted += service_GetChannelInfoCompleted;
                service.GetChannelInfoAsync(m_initParams.ContentReference.PoolId, securityToken);
            }
        }

        /// <summary>
        /// The anonymous token is stored without setting IsUserLoggedIn.
        /// </summary>
        void service_GetAnonymousTokenCompleted(object sender, AsyncCompletedEventArgs<string> e)
        {
            if (e.Error == null)
            {
                string securityToken = e.Result;
                m_initParams.SecurityToken = securityToken;

                WebServiceClient service = WebServiceClient.Create();
                service.GetChannelInfoCompleted += service_GetChannelInfoCompleted;
                service.GetChannelInfoAsync(m_initParams.ContentReference.PoolId, securityToken);
            }
        }

        /// <summary>
        /// On success, the channel is stored, navigation tree definitions are requested with
        /// m_initParams.SecurityToken, and the channel name is appended to the window title. For
        /// example, "Presenter" with channel "Cup" becomes "Presenter   (Cup)". On error, the app
        /// reports it, asks for a restart and closes the main window whatever the answer.
        /// </summary>
        void service_GetChannelInfoCompleted(object sender, AsyncCompletedEventArgs<ChannelBasic> e)
        {
            if (e.Error == null)
            {
                m_initParams.ChannelBasic = e.Result;

                WebServiceClient service = WebServiceClient.Create();
                service.GetNavigationTreeDefinitionListCompleted += service_GetNavigationTreeDefinitionListCompleted;
                service.GetNavigationTreeDefinitionListAsync(m_initParams.ContentReference.PoolId, m_initParams.SecurityToken);
                this.MainWindow.Title += string.Format("   ({0})", m_initParams.ChannelBasic.Name);
            }
            else
            {
                m_globalSystemUIHandler.ReportException(e.Error);
                m_globalSystemUIHandler.LocalShellHandler.Confirm(PresenterAppStrings.IDS_OOB_MUST_RESTART_APPLICATION);
                this.MainWindow.Close();
            }
        }

        /// <summary>
        /// A null result leaves NavigationTreeDefinitionList as it was, but phase 2 still runs. On
        /// error the chain stops here and InitPhase2 is not called.
        /// </summary>
        void service_GetNavigationTreeDefinitionListCompleted(object sender, AsyncCompletedEventArgs<byte[]> e)
        {
            if (e.Error == null)
            {
                if (e.Result != null)
                {
                    var list = new NavigationTreeDefinitionList();
                    list.FromBytes(e.Result);
                    m_initParams.NavigationTreeDefinitionList = list;
                }
                InitPhase2(m_initParams, m_settingsManager);
            }
        }

        /// <summary>
        /// Builds the presenter view model and the mode's main page. PresenterData is created only
        /// if Application_Startup has not done so already, which happens out of browser.
        /// </summary>
        void InitPhase2(InitParams initParams, SettingsManager settingsManager)
        {
            if (m_presenterData == null)
            {
                m_presenterData = new PresenterData(m_presenterItemViewModelFactory, initParams);
                QueryRetryStrategy.Instance.SessionManager = m_presenterData.SessionManager;
                QueryRetryStrategy.Instance.DoRetryOnInvalidToken = false;
                QueryRetryStrategy.Instance.WantSynchronousNotifications = true;
            }
            // Two factories are involved: the static platform factory is the WebMedia one, while
            // the MediaCore one is passed to the view model.
            BasicVideoComponentFactory.PlatformBasicVideoComponentFactory = new Component.WebMedia.BasicVideoComponentFactory();
            IBasicVideoComponentFactory basicVideoComponentFactory = new Component.MediaCore.BasicVideoComponentFactory();

            // Converts 0.1 seconds into reference-time units.
            PIScene.CueOutCorrection = TimeConversion.SecondsToReferenceTime(0.1);

            // m_presenterData fills two constructor parameters.
            m_presenterViewModel = new PresenterViewModel(
                basicVideoComponentFactory,
                m_presenterData, m_presenterData, settingsManager);

            // Startup runs before the page is built. FinishStartup runs only after the page is
            // initialized and the event handlers are attached.
            m_presenterViewModel.Startup();


            UserControl mainPage = null;
            // Embedded mode gives the view model to the scriptable object and makes
            // MainPageEmbedded the root. Stand-alone drops the scriptable object and uses
            // MainPage.
            if (initParams.ApplicationType == ApplicationType.Embedded)
            {
                m_scriptablePresenterEmbedded.Init(m_presenterViewModel);

                MainPageEmbedded uc = new MainPageEmbedded();
                uc.Init(m_presenterViewModel);
                mainPage = uc;
                this.RootVisual = mainPage;
            }
            else if (initParams.ApplicationType == ApplicationType.StandAlone)
            {
                m_scriptablePresenterEmbedded = null;

                MainPage uc = new MainPage();
                uc.Init(m_presenterViewModel, initParams);
                mainPage = uc;
                this.RootVisual = mainPage;
            }
            else if (initParams.ApplicationType == ApplicationType.OutOfBrowser)
            {
                // RootVisual is already the container out of browser, so the page goes inside it
                // instead of replacing it.
                MainPageOutOfBrowser uc = new MainPageOutOfBrowser();
                m_mainPageContainer.SetControl(uc);
                uc.Init(m_presenterViewModel, initParams);
                mainPage = uc;
            }

            MouseHelper.SetRootVisual(mainPage);

            // These subscriptions keep the user name converter in sync and drive the statistics
            // checks when a match loads.
            m_presenterViewModel.PresenterContext.SessionManager.PropertyChanged += this.SessionManager_PropertyChanged;

            m_presenterViewModel.PresenterContext.GlobalCacheManager.MatchLoaded += this.GlobalCacheManager_MatchLoaded;

            m_presenterViewModel.FinishStartup();
            if (initParams.ApplicationType == ApplicationType.OutOfBrowser)
            {
                mainPage.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Culture strings are taken from the current thread before Init reads the host parameters.
        /// Outside the browser the mode is OutOfBrowser. In the browser, a security token in the
        /// host parameters selects StandAlone and its absence selects Embedded.
        /// </summary>
        private InitParams CreateInitParams(StartupEventArgs e)
        {
            InitParams initParams = new InitParams();

            initParams.UICulture = Thread.CurrentThread.CurrentUICulture.ToString();
            initParams.Culture = Thread.CurrentThread.CurrentCulture.ToString();

            if (this.IsRunningOutOfBrowser)
            {
                initParams.ApplicationType = ApplicationType.OutOfBrowser;
            }
            else
            {
                bool hasSecurityToken = InitParams.HasSecurityToken(e.InitParams);
                initParams.ApplicationType = hasSecurityToken ? ApplicationType.StandAlone : ApplicationType.Embedded;
            }

            initParams.Init(e.InitParams);
            if (initParams.ApplicationType == ApplicationType.StandAlone)
            {
                // Passed by ref, so the bookmark update can replace the instance that is returned.
                NavigationHistoryManager.UpdateInitParamsBasedOnUrlBookmark(ref initParams);
            }

            return initParams;
        }

        /// <summary>
        /// When IsEmbedded is false, playlists are dropped and their width set to 0. Embedded mode
        /// forces a logged-out state and a zero match panel width, and sets the playlist width to 0
        /// when there are no playlists.
        /// </summary>
        private void CheckInitParams(InitParams initParams)
        {

            if (!initParams.IsEmbedded)
            {
                initParams.PlaylistList = null;
                initParams.PlayListWidth = 0;
            }
            else
            {
                initParams.IsUserLoggedIn = false;
                initParams.MatchPanelWidth = 0;

                if (!initParams.HasPlaylists)
                {
                    initParams.PlayListWidth = 0;
                }
            }
        }

        #region Statistics

        /// <summary>
        /// Gives "EmbedPlaylist" for embedded with playlists, "EmbedPlayer" for embedded without,
        /// and "Presenter" otherwise. "Presenter" is also returned when any exception is thrown,
        /// for example while m_presenterViewModel is still null.
        /// </summary>
        protected string StatisticsPageName
        {
            get
            {
                try
                {
                    if (m_presenterViewModel.PresenterContext.IsEmbedded)
                    {
                        if (m_presenterViewModel.PresenterContext.PlaylistManager != null && m_presenterViewModel.PresenterContext.PlaylistManager.HasPlaylists)
                        {
                            return "EmbedPlaylist";
                        }
                        else
                        {
                            return "EmbedPlayer";
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                return "Presenter";
            }
        }

        /// <summary>
        /// A host such as "localhost:8080" gives true. A null or empty host, or an exception, gives
        /// false.
        /// </summary>
        protected bool IsDevelopmentApp
        {
            get
            {
                try
                {
                    var host = DomainHelper.GetHost();
                    return (!String.IsNullOrEmpty(host) && (host.Contains("localhost") || host.Contains("dcpdev")));
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// SignedIn only when the whole view model, context and session manager chain exists and
        /// the user is logged in; otherwise Anonymous.
        /// </summary>
        protected StatisticsUserType StatisticsUserType
        {
            get
            {
                if (m_presenterViewModel != null &&
                    m_presenterViewModel.PresenterContext != null &&
                    m_presenterViewModel.PresenterContext.SessionManager != null)
                {
                    if (m_presenterViewModel.PresenterContext.SessionManager.IsUserLoggedIn)
                    {
                        return StatisticsUserType.SignedIn;
                    }
                }
                return StatisticsUserType.Anonymous;
            }
        }

        #endregion

        private void GlobalCacheManager_MatchLoaded(IPresenterItemMatch piMatch, object userState)
        {
            if (this.MustUpdateStatistics(piMatch, userState))
            {
                this.UpdateStatistics(piMatch);
            }
        }

        /// <summary>
        /// m_presenterViewModel is used without a null check because MatchLoaded is subscribed only
        /// after InitPhase2 has created it. Returns false when embedded, and otherwise true only
        /// when userState is a DCPReferenceAndPlayMode.
        /// </summary>
        private bool MustUpdateStatistics(IPresenterItemMatch piMatch, object userState)
        {
            bool mustUpdateStatistics = !m_presenterViewModel.PresenterContext.IsEmbedded;

            if (mustUpdateStatistics == true)
            {
                mustUpdateStatistics = (userState as DCPReferenceAndPlayMode != null);
            }

            return mustUpdateStatistics;
        }

        private void UpdateStatistics(IPresenterItemMatch newMatchLoaded)
        {
            if (this.IsRunningOutOfBrowser == true)
            {
                return;
            }
        }

        /// <summary>
        /// On a UserInfo change, the app-level UserNameConverter gets the account id, or 0 when
        /// UserInfo is null. A missing or differently typed resource makes the as-cast null, and
        /// nothing changes.
        /// </summary>
        private void SessionManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "UserInfo"))
            {
                UserNameConverter userNameConverter = this.Resources["UserNameConverter"] as UserNameConverter;
                if (userNameConverter != null)
                {
                    DCPSecurity.Base.UserInfo userInfo = m_presenterViewModel.PresenterContext.SessionManager.UserInfo;
                    userNameConverter.LoggedUserId = userInfo == null ? 0 : userInfo.AccountId;
                }
            }
        }

        /// <summary>
        /// Returns unhandled when the UI handler was never created. Out of browser, every error
        /// asks for a restart and closes the window. In the browser, only the first error offers a
        /// reload of the current page for a non-embedded presenter, and later ones are only
        /// reported.
        /// </summary>
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (m_globalSystemUIHandler == null)
            {
                return;
            }

            m_globalSystemUIHandler.ReportException(new Exception(PresenterAppStrings.IDS_UNHANDLED_ERROR, e.ExceptionObject));

            if (this.IsRunningOutOfBrowser == true)
            {
                m_globalSystemUIHandler.LocalShellHandler.Confirm(PresenterAppStrings.IDS_OOB_MUST_RESTART_APPLICATION);
                this.MainWindow.Close();

                e.Handled = true;
            }
            else
            {
                if (m_askReloadPageOnError == true)
                {
                    if (m_presenterViewModel != null && m_presenterViewModel.PresenterContext != null && m_presenterViewModel.PresenterContext.IsEmbedded == false)
                    {
                        bool selectedOk = m_globalSystemUIHandler.LocalShellHandler.Confirm(PresenterAppStrings.IDS_RELOAD_PAGE);
                        if (selectedOk)
                        {
                            m_globalSystemUIHandler.BrowserManager.NavigateInSamePage(HtmlPage.Document.DocumentUri);
                        }
                    }
                    // Cleared even when no prompt was shown, such as in embedded mode or before
                    // the view model exists, so no later error prompts either.
                    m_askReloadPageOnError = false;
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// The startup view model may already be null here after a channel was chosen.
        /// </summary>
        private void Application_Exit(object sender, EventArgs e)
        {
            if (m_presenterViewModel != null)
            {
                m_presenterViewModel.Dispose();
                m_presenterViewModel = null;
            }

            if (m_startupViewModel != null)
            {
                m_startupViewModel.Dispose();
                m_startupViewModel = null;
            }
        }

        #endregion

        #region Private members

        /// <summary>
        /// Created in Application_Startup out of browser, otherwise in InitPhase2.
        /// </summary>
        Renmevik.Model.WebPresenter.PresenterData m_presenterData;
        IPresenterViewModel m_presenterViewModel;
        PresenterItemViewModelFactory m_presenterItemViewModelFactory;

        ISystemUIHandler m_globalSystemUIHandler;

        bool m_askReloadPageOnError;

        ScriptablePresenterEmbedded m_scriptablePresenterEmbedded;

        /// <summary>
        /// Set only out of browser, where it is the RootVisual that InitPhase2 fills.
        /// </summary>
        private MainPageContainerOutOfBrowser m_mainPageContainer;
        private IStartupViewModel m_startupViewModel;

        /// <summary>
        /// Set only out of browser, where they carry startup state into the asynchronous channel
        /// chain.
        /// </summary>
        private InitParams m_initParams;
        private SettingsManager m_settingsManager;
        #endregion
    }
}
