namespace Renmevik.ViewModel.Session
{
    #region Using directives

    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Input;

    using Renmevik.Common;
    using Renmevik.DCPSecurity.Base;
    using Renmevik.Model.Session;
    using Renmevik.Component.ReporterLib;
    using Renmevik.Windows.Input;
    #endregion

    public class LoginViewModel : DisposableViewModelBase, ILoginViewModel, IDisposable, INotifyPropertyChanged, ICommandBinding
    {
        #region Fields  -------------------------------------------------------------------------------

        /// <summary>
        /// Login view visibility.
        /// </summary>
        bool m_isVisible;

        /// <summary>
        /// Login view username
        /// </summary>
        string m_userName;
        /// <summary>
        /// Login view password
        /// </summary>
        string m_password;
        /// <summary>
        /// Login view external provider id
        /// </summary>
        string m_automaticLoginId;

        /// <summary>
        /// Account id of the currently logged in user or zero if not logged in.
        /// </summary>
        int m_accountId;
        /// <summary>
        /// Id of the personal channel of the logged in user or -1 of not logged in.
        /// </summary>
        long m_personalChannelId;

        /// <summary>
        /// Login view client app info
        /// </summary>
        ClientAppInfo m_clientAppInfo;

        /// <summary>
        /// Message at the top of the login UI
        /// </summary>
        string m_topMessage;
        /// <summary>
        /// Message at the bottom of the login UI
        /// </summary>
        string m_bottomMessage;

        bool m_staySignedIn;

        CreateSecurityTokenResult m_result;

        /// <summary>
        /// Indicates if the Renmevik.TV link should be shown
        /// </summary>
        bool m_showRenmevikTVLink;

        /// <summary>
        /// Indicates if Cancel should be allowed
        /// </summary>
        bool m_hasCancel;

        /// <summary>
        /// Indicates if RemeberLogin should be shown
        /// </summary>
        bool m_hasRememberLogin;

        /// <summary>
        /// Must the Remember Login check box be checked
        /// </summary>
        bool m_mustRememberLogin;

        /// <summary>
        /// Indicates that we are currently waiting for the login token
        /// </summary>
        bool m_isRetrievingToken;

        /// <summary>
        /// Indicates that login has failed
        /// </summary>
        bool m_hasLoginFailed;
        /// <summary>
        /// Exception of login has gone wrong.
        /// </summary>
        Exception m_loginFailedException;

        bool m_hasLogoutFailed;
        /// <summary>
        /// Upgrade Security token has gone wrong.
        /// </summary>
        Exception m_upgradeSecurityTokenFailedException;
        /// <summary>
        /// Indicates that we failed upgrading security token.
        /// </summary>
        bool m_upgradeSecurityTokenHasFailed;

        /// <summary>
        /// Exception of logout has gone wrong.
        /// </summary>
        Exception m_logoutFailedException;

        /// <summary>
        /// Store the session Context
        /// </summary>
        ISessionContext m_sessionContext;

        /// <summary>
        /// Login id saved on preferences.
        /// </summary>
        ILoginSettings m_loginSettings;

        /// <summary>
        /// Prefix of the user name to indicate that the developer wants to switch to the DCP webservice server.
        /// </summary>
        const string WEBSERVICE_SWITCH_DCPDEV = @"#dcpdev#";

        /// <summary>
        /// Indicates that a logout was requested while execution was frozen.
        /// </summary>
        bool m_logoutWaitUntilNotIsFrozen;

        /// <summary>
        /// Timer used to post a logout requested while execution was frozen.
        /// </summary>
        OneTimeDispatcherTimer m_logoutWaitTimer;
        #endregion ------------------------------------------------------------------------------------

        #region Constructors  -------------------------------------------------------------------------
        public LoginViewModel(ISessionContext sessionContext)
        {
            m_sessionContext = Guard.ArgumentNull("sessionContext", sessionContext);
            this.m_staySignedIn = true;

            var sessionManager = m_sessionContext.SessionManager;

            if (sessionManager != null)
            {
                sessionManager.LoggedIn += sessionManager_LoggedIn;
                sessionManager.LoginFailed += sessionManager_LoginFailed;
                sessionManager.LoggedOut += sessionManager_LoggedOut;
                sessionManager.LogoutFailed += sessionManager_LogoutFailed;
                sessionManager.UpgradeSecurityTokenSuccess += sessionManager_upgradeSecurityTokenSuccess;
                sessionManager.UpgradeSecurityTokenFailed += sessionManager_upgradeSecurityTokenFailed;

                sessionManager.PropertyChanged += sessionManager_PropertyChanged;

                if (sessionManager.IsUserLoggedIn)
                {
                    // In the case where the session manager is already logged in but UserName is not set,
                    // we shouldn't try to login again but consider we are already logged in
                    if (string.IsNullOrEmpty(this.UserName))
                    {
                        this.UserName = sessionManager.UserName;

                        // Add switch webservice prefix
                        if (sessionManager.Server == "https://dcpdev.vendor.example")
                        {
                            this.UserName = WEBSERVICE_SWITCH_DCPDEV + this.UserName;
                        }
                    }
                    // We already have a username entered in the UI different from the login id we know. We simply update the user name to avoid
                    // doing an useless login
                    else if (string.IsNullOrEmpty(sessionManager.UserName) || !this.UserName.Contains(sessionManager.UserName))
                    {
                        this.UserName = sessionManager.UserName;
                    }
                }
            }

            // Subscribe to the status of the execution context
            // When execution is frozen, log-out will be made possible only after execution is restored
            m_sessionContext.FreezeManager.FreezeContextChanged += OnFreezeContextChanged;

            this.InitCommandBindings();
        }

        protected override void DisposeDerived()
        {
            // Desubscribe from the execution context.
            if (m_sessionContext != null && m_sessionContext.FreezeManager != null)
            {
                m_sessionContext.FreezeManager.FreezeContextChanged -= OnFreezeContextChanged;
            }
            if (m_sessionContext != null && m_sessionContext.SessionManager != null)
            {
                var sessionManager = m_sessionContext.SessionManager;
                sessionManager.LoggedIn -= sessionManager_LoggedIn;
                sessionManager.LoginFailed -= sessionManager_LoginFailed;
                sessionManager.LoggedOut -= sessionManager_LoggedOut;
                sessionManager.LogoutFailed -= sessionManager_LogoutFailed;
                sessionManager.UpgradeSecurityTokenSuccess -= sessionManager_upgradeSecurityTokenSuccess;
                sessionManager.UpgradeSecurityTokenFailed -= sessionManager_upgradeSecurityTokenFailed;
                sessionManager.PropertyChanged -= sessionManager_PropertyChanged;
            }

            base.DisposeDerived();
        }

        /// <summary>
        /// Method that request to open up the login view.
        /// </summary>
        /// <returns>Whether we opened the login view.</returns>
        public bool Open()
        {
            if (this.IsVisible)
            {
                return false;
            }

            // Reset the state
            this.IsRetrievingToken = false;
            this.HasLoginFailed = false;
            this.LoginFailedException = null;

            // Show the login view
            this.IsVisible = true;

            FocusProperty = "UserName";

            // Request for user to login successfully.
            return true;
        }

        /// <summary>
        /// Method that request to close the login view.
        /// </summary>
        /// <returns>Whether we closed the view.</returns>
        public bool Close()
        {
            if (!IsVisible)
            {
                return false;
            }

            // Reset the state
            IsRetrievingToken = false;
            HasLoginFailed = false;
            LoginFailedException = null;

            // Hide the login view
            IsVisible = false;

            return true;
        }

        /// <summary>
        /// Resulting operation status.
        /// </summary>
        public CreateSecurityTokenOperationStatusEnum OperationStatus
        {
            get
            {
                if (this.LoginResponse != null)
                {
                    return this.LoginResponse.OperationStatusFromInt;
                }
                else if (m_sessionContext != null && m_sessionContext.SessionManager != null && !string.IsNullOrEmpty(m_sessionContext.SessionManager.SecurityToken))
                {
                    return CreateSecurityTokenOperationStatusEnum.TokenOk;
                }
                return CreateSecurityTokenOperationStatusEnum.TokenInvalid;
            }
        }

        /// <summary>
        /// Result of login attempt.
        /// </summary>
        public CreateSecurityTokenResult LoginResponse
        {
            get { return this.m_result; }
            protected set
            {
                this.m_result = value;
                this.RaisePropertyChanged("LoginResponse");
                this.RaisePropertyChanged("OperationStatus");
            }
        }

        /// <summary>
        /// User name of the current user.
        /// </summary>
        public string UserName
        {
            get { return this.m_userName; }
            set
            {
                if (this.m_userName == value)
                {
                    return;
                }
                this.m_userName = value;
                if (m_loginSettings != null)
                {
                    m_loginSettings.Username = this.m_userName;
                }

                this.RaisePropertyChanged("UserName");
                this.RaiseCanExecuteChanged(TryLoginCommand);
            }
        }

        /// <summary>
        /// Password of the current user.
        /// </summary>
        public string Password
        {
            get { return this.m_password; }
            set
            {
                if (this.m_password == value)
                {
                    return;
                }
                this.m_password = value;
                if (m_loginSettings != null)
                {
                    m_loginSettings.Password = this.m_password;
                }

                this.RaisePropertyChanged("Password");
                this.RaiseCanExecuteChanged(TryLoginCommand);
            }
        }

        /// <summary>
        /// Email of the user.
        /// </summary>
        public string Email
        {
            get
            {
                if (m_sessionContext.SessionManager.UserInfo == null)
                    return null;
                return m_sessionContext.SessionManager.UserInfo.UserEmail;
            }
        }

        /// <summary>
        /// HasDefaultAvatar of the user.
        /// </summary>
        public bool HasDefaultAvatar
        {
            get
            {
                if (m_sessionContext.SessionManager.UserInfo == null)
                    return false;
                return m_sessionContext.SessionManager.UserInfo.HasDefaultAvatar;
            }
        }

        /// <summary>
        /// AvatarInitial of the user.
        /// </summary>
        public string AvatarInitial
        {
            get
            {
                if (m_sessionContext.SessionManager.UserInfo == null)
                    return null;
                return m_sessionContext.SessionManager.UserInfo.AvatarInitial;
            }
        }

        /// <summary>
        /// AvatarBgdColor of the user.
        /// </summary>
        public string AvatarBgdColor
        {
            get
            {
                if (m_sessionContext.SessionManager.UserInfo == null)
                    return null;
                return m_sessionContext.SessionManager.UserInfo.DefaultAvatarBackgroundColor;
            }
        }

        /// <summary>
        /// AvatarUrl of the user.
        /// </summary>
        public string AvatarUrl
        {
            get
            {
                if (m_sessionContext.SessionManager.UserInfo == null)
                    return null;
                return m_sessionContext.SessionManager.UserInfo.AvatarUrl;
            }
        }

        /// <summary>
        /// Login id used for login in automatically.
        /// </summary>
        public string AutomaticLoginId
        {
            get { return this.m_automaticLoginId; }
            set
            {
                if (this.m_automaticLoginId == value)
                {
                    return;
                }
                this.m_automaticLoginId = value;
                if (m_loginSettings != null)
                {
                    m_loginSettings.AutomaticLoginId = this.m_automaticLoginId;
                }

                this.RaisePropertyChanged("AutomaticLoginId");
            }
        }

        /// <summary>
        /// Account id of the currently logged in user. Zero if not logged in.
        /// </summary>
        public int AccountId
        {
            get
            {
                return m_accountId;
            }
            set
            {
                if (m_accountId == value)
                {
                    return;
                }
                m_accountId = value;
                if (m_loginSettings != null)
                {
                    m_loginSettings.AccountId = m_accountId;
                }

                this.RaisePropertyChanged("AccountId");
            }
        }

        /// <summary>
        /// Id of the personal channel of the logged in user or -1 of not logged in.
        /// </summary>
        public long PersonalChannelId
        {
            get
            {
                return m_personalChannelId;
            }
            set
            {
                if (m_personalChannelId == value)
                {
                    return;
                }
                m_personalChannelId = value;
                if (m_loginSettings != null)
                {
                    m_loginSettings.PersonalChannelId = m_personalChannelId;
                }

                RaisePropertyChanged("PersonalChannelId");
            }
        }

        /// <summary>
        /// Get/set the current client application info.
        /// </summary>
        public ClientAppInfo ClientAppInfo
        {
            get { return this.m_clientAppInfo; }
            set
            {
                if (ReferenceEquals(this.m_clientAppInfo, value))
                {
                    return;
                }
                this.m_clientAppInfo = value;
                this.RaisePropertyChanged("ClientAppInfo");
            }
        }

        /// <summary>
        /// Link to the forgot login page
        /// </summary>
        public string ForgotLoginUrl
        {
            get { return "http://www.vendor.example/ForgotLogin"; }
        }
        /// <summary>
        /// Stay signed-in checkbox status
        /// </summary>
        public bool StaySignedIn
        {
            get { return m_staySignedIn; }
            set
            {
                if (m_staySignedIn == value)
                {
                    return;
                }

                m_staySignedIn = value;
                RaisePropertyChanged("StaySignedIn");
            }
        }

        /// <summary>
        /// Message at the top of the login UI
        /// </summary>
        public string TopMessage
        {
            get { return m_topMessage; }
            set
            {
                m_topMessage = value;
                RaisePropertyChanged("TopMessage");
                RaisePropertyChanged("HasTopMessage");
            }
        }
        /// <summary>
        /// Message at the bottom of the login UI
        /// </summary>
        public string BottomMessage
        {
            get { return m_bottomMessage; }
            set
            {
                m_bottomMessage = value;
                RaisePropertyChanged("BottomMessage");
                RaisePropertyChanged("HasBottomMessage");
            }
        }

        public bool HasTopMessage
        {
            get { return (!string.IsNullOrEmpty(m_topMessage)); }
        }
        public bool HasBottomMessage
        {
            get { return (!string.IsNullOrEmpty(m_bottomMessage)); }
        }

        /// <summary>
        /// Indicates if the Renmevik.TV link should be shown
        /// </summary>
        public bool ShowRenmevikTVLink
        {
            get
            {
                return m_showRenmevikTVLink;
            }
            set
            {
                m_showRenmevikTVLink = value;
                RaisePropertyChanged("ShowRenmevikTVLink");
            }
        }

        /// <summary>
        /// Indicates if Cancel should be allowed
        /// </summary>
        public bool HasCancel
        {
            get
            {
                return m_hasCancel;
            }
            set
            {
                m_hasCancel = value;
                RaisePropertyChanged("HasCancel");
                RaiseCanExecuteChanged(CancelLoginCommand);
            }
        }

        /// <summary>
        /// Indicates if RemeberLogin should be shown
        /// </summary>
        public bool HasRememberLogin
        {
            get { return m_hasRememberLogin; }
            set
            {
                m_hasRememberLogin = value;
                RaisePropertyChanged("HasRememberLogin");
            }
        }

        /// <summary>
        /// Must the Remember Login check box be checked
        /// </summary>
        public bool MustRememberLogin
        {
            get
            {
                return m_mustRememberLogin;
            }
            set
            {
                m_mustRememberLogin = value;
                RaisePropertyChanged("MustRememberLogin");
            }
        }

        /// <summary>
        /// Login view visibility.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return m_isVisible;
            }
            set
            {
                m_isVisible = value;
                RaisePropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Indicates if the user is logged in.
        /// If the user is logged in, he is logged in with anonymous or real username.
        /// </summary>
        public bool IsUserLoggedIn
        {
            get
            {
                return m_sessionContext.SessionManager.IsUserLoggedIn;
            }
        }
        /// <summary>
        /// Indicates if the user is logged in anonymously.
        /// If the user is logged in, he is not logged in with a real username.
        /// </summary>
        public bool IsAnonymouslyLoggedIn
        {
            get
            {
                return !(SessionContext.SessionManager.IsUserLoggedIn) &&
                       !string.IsNullOrEmpty(SessionContext.SessionManager.SecurityToken);
            }

        }

        /// <summary>
        /// Indicates that we are currently waiting for the login token.
        /// </summary>
        public bool IsRetrievingToken
        {
            get { return m_isRetrievingToken; }
            set
            {
                m_isRetrievingToken = value; RaisePropertyChanged("IsRetrievingToken");

                RaisePropertyChanged("CanTryLogin");
                RaisePropertyChanged("CanLogout");

                RaiseCanExecuteChanged(TryLoginCommand);
                RaiseCanExecuteChanged(CancelLoginCommand);
                RaiseCanExecuteChanged(LogoutCommand);
            }
        }

        /// <summary>
        /// Indicates that login has failed.
        /// </summary>
        public bool HasLoginFailed
        {
            get { return m_hasLoginFailed; }
            set
            {
                m_hasLoginFailed = value; RaisePropertyChanged("HasLoginFailed");
            }
        }
        /// <summary>
        /// Exception of login failed.
        /// </summary>
        public Exception LoginFailedException
        {
            get { return m_loginFailedException; }
            set { m_loginFailedException = value; RaisePropertyChanged("LoginFailedException"); }
        }

        /// <summary>
        /// Exception of upgrading security token failed.
        /// </summary>
        public Exception UpgradeSecurityTokenFailedException
        {
            get { return m_upgradeSecurityTokenFailedException; }
            set { m_upgradeSecurityTokenFailedException = value; RaisePropertyChanged("UpgradeSecurityTokenFailedException"); }
        }
        /// <summary>
        /// Indicates that upgrading security token has failed.
        /// </summary>
        public bool UpgradeSecurityTokenHasFailed
        {
            get { return m_upgradeSecurityTokenHasFailed; }
            set
            {
                m_upgradeSecurityTokenHasFailed = value; RaisePropertyChanged("UpgradeSecurityTokenHasFailed");
            }
        }

        /// <summary>
        /// Indicates that logout has failed.
        /// </summary>
        public bool HasLogoutFailed
        {
            get { return m_hasLogoutFailed; }
            set { m_hasLogoutFailed = value; RaisePropertyChanged("HasLogoutFailed"); }
        }
        /// <summary>
        /// Exception of logout failed.
        /// </summary>
        public Exception LogoutFailedException
        {
            get { return m_logoutFailedException; }
            set { m_logoutFailedException = value; RaisePropertyChanged("LogoutFailedException"); }
        }

        /// <summary>
        /// Get the login id saved in preferences.
        /// </summary>
        public ILoginSettings LoginSettings
        {
            set
            {
                // Set the value
                m_loginSettings = value;

                if (m_loginSettings != null)
                {
                    // And update the public properties
                    this.m_automaticLoginId = m_loginSettings.AutomaticLoginId;
                    this.m_userName = m_loginSettings.Username;
                    this.m_password = m_loginSettings.Password;
                    this.m_accountId = m_loginSettings.AccountId;
                    this.m_personalChannelId = m_loginSettings.PersonalChannelId;
                }
            }
            get { return m_loginSettings; }
        }

        /// <summary>
        /// Getting the session context.
        /// </summary>
        public ISessionContext SessionContext
        {
            get { return this.m_sessionContext; }
        }
        #endregion ------------------------------------------------------------------------------------

        #region Events --------------------------------------------------------------------------------

        public event LoginEventHandler LoginChanged;

        public event EventHandler UpgradeSecurityTokenSuccess;

        #endregion ------------------------------------------------------------------------------------

        #region Try Login Command Bindings
        public ICommand TryLoginCommand
        {
            get { return PresenterCommands.TryLoginCommand; }
        }

        void TryLogin_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            TryLogin();
            e.Handled = true;
        }

        void TryLogin_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanTryLogin;
        }

        /// <summary>
        /// Attempts to perform login using the current property settings.
        /// </summary>
        public void TryLogin()
        {
            LogHelper.LogInfo(this.SystemUIHandler, string.Format("Trying to log-in. Username is {0}", this.UserName));

            try
            {
                if (this.CanTryLogin)
                {
                    this.IsRetrievingToken = true;

                    LoginInfo info = new LoginInfo();
                    info.UserNameOrEmail = this.m_userName;
                    info.Password = this.m_password;
                    info.ClientAppInfo = this.m_clientAppInfo;

                    // If user names starts with a special flag, we switch the session manager to the DCP Webservice
                    if (!string.IsNullOrEmpty(this.m_userName) &&
                        this.m_userName.StartsWith(WEBSERVICE_SWITCH_DCPDEV, true, CultureInfo.InvariantCulture))
                    {
                        m_sessionContext.SessionManager.Server = "https://dcpdev.vendor.example";
                        info.UserNameOrEmail = this.m_userName.Substring(WEBSERVICE_SWITCH_DCPDEV.Length);
                    }
                    else
                    {
                        m_sessionContext.SessionManager.Server = "https://www.vendor.example";
                    }

                    m_sessionContext.SessionManager.Login(info);

                    this.HasLoginFailed = false;
                    this.LoginFailedException = null;
                }
            }
            catch (Exception err)
            {
                LogHelper.LogException(this.SystemUIHandler, "LoginViewModel.TryLogin has failed", err);

                this.IsRetrievingToken = false;

                this.HasLoginFailed = true;
                this.LoginFailedException = err;
            }
        }

        /// <summary>
        /// Indicates if we can login.
        /// </summary>
        public bool CanTryLogin
        {
            get
            {
                return !string.IsNullOrEmpty(this.m_userName) && !string.IsNullOrEmpty(this.m_password) && !this.IsRetrievingToken && !this.IsUserLoggedIn;
            }
        }

        /// <summary>
        /// Attempts to perform login with an external authentication provider token.
        /// </summary>
        /// <param name="externalLoginInfo"></param>
        public void TryExternalLogin(ExternalLoginInfo externalLoginInfo)
        {
            LogHelper.LogInfo(this.SystemUIHandler, string.Format("Trying to log-in with an external authentication provider : {0}", externalLoginInfo));

            try
            {
                this.IsRetrievingToken = true;

                m_sessionContext.SessionManager.Login(externalLoginInfo);

                this.HasLoginFailed = false;
                this.LoginFailedException = null;
            }
            catch (Exception err)
            {
                LogHelper.LogException(this.SystemUIHandler, "LoginViewModel.TryExternalLogin has failed", err);

                this.IsRetrievingToken = false;

                this.HasLoginFailed = true;
                this.LoginFailedException = err;
            }
        }

        /// <summary>
        /// Attempts to perform login with an automatic login id.
        /// </summary>
        public void TryAutomaticLogin()
        {
            LogHelper.LogInfo(this.SystemUIHandler, "Trying to log-in with automatic login id");

            try
            {
                this.IsRetrievingToken = true;

                AutomaticLoginInfo info = new AutomaticLoginInfo();
                info.AutomaticLoginId = this.m_automaticLoginId;
                info.ClientAppInfo = this.m_clientAppInfo;

                // If user names starts with a special flag, we switch the session manager to the DCP Webservice
                if (!string.IsNullOrEmpty(this.m_userName) &&
                     this.m_userName.StartsWith(WEBSERVICE_SWITCH_DCPDEV, true, CultureInfo.InvariantCulture))
                {
                    m_sessionContext.SessionManager.Server = "https://dcpdev.vendor.example";
                }
                else
                {
                    m_sessionContext.SessionManager.Server = "https://www.vendor.example";
                }

                m_sessionContext.SessionManager.Login(info);

                this.HasLoginFailed = false;
                this.LoginFailedException = null;
            }
            catch (Exception err)
            {
                LogHelper.LogException(this.SystemUIHandler, "LoginViewModel.TryExternalLogin has failed", err);

                this.IsRetrievingToken = false;

                this.HasLoginFailed = true;
                this.LoginFailedException = err;
            }
        }

        /// <summary>
        /// Attempts to upgrade the security token to give user editing rights to a channel.
        /// </summary>
        public void TryUpgradingSecurityToken(Guid accessId, long collectionId)
        {
            LogHelper.LogInfo(this.SystemUIHandler, string.Format("Trying to upgrading security token. AccessId is {0}", accessId));

            try
            {
                if (!this.CanTryUpgradingSecurityToken(accessId))
                {
                    return;
                }

                UpgradeSecurityTokenHasFailed = false;
                UpgradeSecurityTokenFailedException = null;

                m_sessionContext.SessionManager.UpgradeSecurityToken(accessId, collectionId);
            }
            catch (Exception err)
            {
                LogHelper.LogException(this.SystemUIHandler, "LoginViewModel.TryUpgradingSecurityToken has failed", err);

                UpgradeSecurityTokenHasFailed = true;
                UpgradeSecurityTokenFailedException = err;
            }
        }

        /// <summary>
        /// Indicates if we can perform upgrading of the security token.
        /// </summary>
        bool CanTryUpgradingSecurityToken(Guid accessId)
        {
            return accessId != Guid.Empty && this.IsUserLoggedIn;
        }

        #endregion ------------------------------------------------------------------------------------
        #region Logout command bindings

        public ICommand LogoutCommand
        {
            get
            {
                return PresenterCommands.LogoutCommand;
            }
        }

        void Logout_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            Logout();
            e.Handled = true;
        }

        void Logout_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanLogout;
        }

        public void Logout()
        {
            LogHelper.LogInfo(this.SystemUIHandler, string.Format("Trying to log-out. Strategy is {0}", m_sessionContext.SessionManager.LogoutStrategy));

            try
            {
                m_logoutWaitUntilNotIsFrozen = false;
                if (m_logoutWaitTimer != null)
                {
                    m_logoutWaitTimer.Cancel();
                    m_logoutWaitTimer = null;
                }

                if (CanLogout)
                {
                    IsRetrievingToken = true;

                    HasLogoutFailed = false;
                    LogoutFailedException = null;

                    m_sessionContext.SessionManager.Logout(m_clientAppInfo);
                }
                else if (IsFrozen  && IsUserLoggedIn)
                {
                    // If the control UI was frozen, post the execution of the logout command after some time.
                    // This happens when the user has a session open and clicks on the logout link with no intention to save.
                    m_logoutWaitUntilNotIsFrozen = true;

                    if (m_logoutWaitTimer == null)
                    {
                        m_logoutWaitTimer = new OneTimeDispatcherTimer(5000, () =>
                                                                                 {
                                                                                     IsRetrievingToken = true;

                                                                                     HasLogoutFailed = false;
                                                                                     LogoutFailedException = null;

                                                                                     m_sessionContext.SessionManager.Logout(m_clientAppInfo);
                                                                                 }
                            );
                    }

                }
            }
            catch (Exception err)
            {
                LogHelper.LogException(this.SystemUIHandler, "LoginViewModel.Logout has failed", err);

                IsRetrievingToken = false;
                HasLogoutFailed = true;
                LogoutFailedException = err;
            }
        }

        /// <summary>
        /// Indicates if we can logout.
        /// </summary>
        public bool CanLogout
        {
            get
            {
                return !IsRetrievingToken && !IsFrozen && (IsUserLoggedIn || m_sessionContext.SessionManager.LogoutStrategy == LogoutStrategy.ANONYMOUS_LOGIN);
            }
        }
        #endregion ------------------------------------------------------------------------------------

        #region Cancel Login Command Bindings
        public ICommand CancelLoginCommand
        {
            get { return PresenterCommands.CancelLoginCommand; }
        }

        void CancelLogin_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            CancelLogin();
            e.Handled = true;
        }

        void CancelLogin_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanCancelLogin;
        }

        /// <summary>
        /// Closes the login view.
        /// </summary>
        public void CancelLogin()
        {
            Close();
        }

        /// <summary>
        /// Indicates if we can cancel login.
        /// If we cancel login, it means we accept the current and could be anonymous user.
        /// </summary>
        public bool CanCancelLogin
        {
            get
            {
                return this.HasCancel && !IsRetrievingToken;
            }
        }
        #endregion ------------------------------------------------------------------------------------

        #region IsFrozen Overriding
        public override bool IsFrozen
        {
            get
            {
                return base.IsFrozen;
            }

            set
            {
                base.IsFrozen = value;

                // Special case for event log-in : force the log-out if logout has been asked but was not possible because execution was frozen
                // This happens when the user has a session open and clicks on the logout link with no intention to save.
                if (!IsFrozen && m_logoutWaitUntilNotIsFrozen)
                {
                    Logout();
                }

                RaisePropertyChanged("CanLogout");
                RaiseCanExecuteChanged(LogoutCommand);
            }
        }
        #endregion ------------------------------------------------------------------------------------

        #region Private Methods -----------------------------------------------------------------------

        /// <summary>
        /// Initializes the command bindings of the view model.
        /// </summary>
        void InitCommandBindings()
        {
            // Try login
            AddLocalCommandBinding(PresenterCommands.TryLoginCommand, TryLogin_Execute, TryLogin_CanExecute);

            // Cancel login
            AddLocalCommandBinding(PresenterCommands.CancelLoginCommand, CancelLogin_Execute, CancelLogin_CanExecute);

            // Logout
            AddLocalCommandBinding(PresenterCommands.LogoutCommand, Logout_Execute, Logout_CanExecute);

        }

        /// <summary>
        /// Processes Login result
        /// </summary>
        void sessionManager_LoggedIn(object sender, CreateSecurityTokenResult loginResponse)
        {
            if (loginResponse.OperationStatusFromInt == CreateSecurityTokenOperationStatusEnum.TokenOk)
            {
                this.LoginResponse = loginResponse;

                if (string.IsNullOrEmpty(this.UserName) ||
                    string.IsNullOrEmpty(this.m_sessionContext.SessionManager.UserName) ||
                    !this.UserName.Contains(this.m_sessionContext.SessionManager.UserName))
                {
                    this.UserName = this.m_sessionContext.SessionManager.UserName;
                }

                this.AutomaticLoginId = m_sessionContext.SessionManager.AutomaticLoginId;

                this.LoginFailedException = null;

                this.IsRetrievingToken = false;

                this.HasLoginFailed = false;

                if (this.LoginChanged != null)
                {
                    this.LoginChanged(this, loginResponse.SecurityToken.ToString());
                }
            }

            this.Close();
        }

        void sessionManager_LoginFailed(object sender, CreateSecurityTokenResult loginResponse, Exception exception)
        {
            LogHelper.LogException(base.SystemUIHandler, string.Format("Login has failed. Status is {0}", loginResponse.OperationStatusFromInt), exception);
            LogHelper.LogError(base.SystemUIHandler, string.Format("Login has failed. Status is {0}", loginResponse.OperationStatusFromInt));

            this.LoginResponse = loginResponse;

            this.LoginFailedException = exception;

            this.IsRetrievingToken = false;

            this.HasLoginFailed = true;
        }

        void sessionManager_LogoutFailed(object sender, CreateSecurityTokenResult loginResponse, Exception exception)
        {
            LogHelper.LogException(base.SystemUIHandler, string.Format("Login has failed. Status is {0}", loginResponse.OperationStatusFromInt), exception);

            this.LoginResponse = loginResponse;

            this.LogoutFailedException = exception;

            this.IsRetrievingToken = false;

            this.HasLogoutFailed = true;
            this.AutomaticLoginId = null; // Reset the automatic login upon logout
            this.UserName = null; // Reset the username upon logout such that when the user attempts to login with the same settings we will process the actual login
        }

        void sessionManager_LoggedOut(object sender)
        {
            this.LoginResponse = null;
            this.LogoutFailedException = null;

            this.IsRetrievingToken = false;

            this.HasLogoutFailed = false;

            this.AutomaticLoginId = null; // Reset the automatic login upon logout
            this.UserName = null; // Reset the username upon logout such that when the user attempts to login with the same settings we will process the actual login

            if (m_loginSettings != null)
            {
                m_loginSettings.SetDefaultValueForChannelAndCollection();
            }

            this.RaisePropertyChanged("IsAnonymouslyLoggedIn");
        }

        void sessionManager_upgradeSecurityTokenSuccess(object sender)
        {
            if (this.UpgradeSecurityTokenSuccess != null)
            {
                this.UpgradeSecurityTokenSuccess(this, new EventArgs());
            }
        }

        void sessionManager_upgradeSecurityTokenFailed(object sender, Exception exception)
        {
            LogHelper.LogException(base.SystemUIHandler, "Upgrade security token has failed.", exception);

            UpgradeSecurityTokenFailedException = exception;
            UpgradeSecurityTokenHasFailed = true;
        }

        /// <summary>
        /// Process changes in session manager's properties
        /// </summary>
        void sessionManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "IsUserLoggedIn"))
            {
                RaisePropertyChanged("IsUserLoggedIn");
                RaiseCanExecuteChanged(TryLoginCommand);
                RaiseCanExecuteChanged(LogoutCommand);
            }
            else if (BindableObject.IsProperty(sender, e, "UserName"))
            {
                var sessionManager = m_sessionContext.SessionManager;
                // Update the user name settings, if username is empty or if we already have a different username (we
                // don't want to overwrite only case change).
                if (string.IsNullOrEmpty(sessionManager.UserName) ||
                    string.IsNullOrEmpty(this.UserName) ||
                    !this.UserName.Contains(sessionManager.UserName))
                {
                    this.UserName = sessionManager.UserName;
                }
            }
            else if (BindableObject.IsProperty(sender, e, "AutomaticLoginId"))
            {
                this.AutomaticLoginId = m_sessionContext.SessionManager.AutomaticLoginId;
            }
            else if (BindableObject.IsProperty(sender, e, "UserInfo"))
            {
                var sessionManager = m_sessionContext.SessionManager;
                this.AccountId = (sessionManager.UserInfo != null) ? sessionManager.UserInfo.AccountId : 0;
                this.PersonalChannelId = (sessionManager.UserInfo != null) ? sessionManager.UserInfo.PersonalChannelId : -1;

                this.RaisePropertyChanged("Email");

                this.RaisePropertyChanged("AvatarUrl");
                this.RaisePropertyChanged("HasDefaultAvatar");
                this.RaisePropertyChanged("AvatarInitial");
                this.RaisePropertyChanged("AvatarBgdColor");
            }
        }

        /// <summary>
        /// Callback when the freeze context in the current execution context has changed
        /// </summary>
        void OnFreezeContextChanged(object sender, FreezeContextChangedArgs e)
        {
            int freezeContext = m_sessionContext.FreezeManager.CombinedFreezeContext;
            IsFrozen = (freezeContext & (int)FreezeContext.PresenterLoggingIn) != 0;
        }

        #endregion ------------------------------------------------------------------------------------
    }
}
