/*
 * Keeps one session's login state in observable properties and changes it only when a service
 * reply arrives. Each login, sign-in, logout or refresh builds its own WebServiceClient and starts
 * an asynchronous call. The completion handler then updates SecurityToken, IsUserLoggedIn,
 * UserInfo and the remembered user name and automatic login id, raising PropertyChanged for each
 * property before the matching event. Successful logins go through LoggedInAs, which then fetches
 * user information with the new token. Sign-ins take the user information from the response and
 * never freeze the session. Within this class, IsUserLoggedIn goes back to false only on a
 * completed logout or when fetching user information fails with a ServiceConnectionException.
 */
using System;
using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// The web session's connection to the platform: its security token (anonymous, or a user's
    /// after a login), the user's information, and the login, logout, token and activation calls,
    /// each made through a new WebServiceClient and reported through the events of ISessionManager.
    /// The session is frozen (PresenterLoggingIn) while a login runs.
    /// </summary>
    public class SessionManager : BindableObject, ISessionManager
    {
        /// <summary>
        /// May be null: every Freeze and Unfreeze below is guarded, so without a freeze manager
        /// logins simply run unfrozen.
        /// </summary>
        private readonly IFreezeManager m_freezeManager;
        /// <summary>
        /// Not set by the constructor, so ClientDomain is null and GetLoginUrl builds from null
        /// until Server is assigned.
        /// </summary>
        private string m_server;
        private string m_securityToken;
        private bool m_isUserLoggedIn;
        private UserInfo m_userInfo;
        /// <summary>
        /// Filled from the moment Login(LoginInfo) or SignIn(LoginInfo) starts, so it keeps the
        /// attempted name even when that login fails. A successful Login replaces it with the
        /// server's name if the reply has one, and a completed logout clears it.
        /// </summary>
        private string m_userName;
        private string m_password;
        /// <summary>
        /// Set on each successful login, sign-in or account creation (null when the reply carries
        /// none). RefreshToken reads it to choose between a user token and an anonymous one.
        /// </summary>
        private string m_automaticLoginId;

        /// <summary>
        /// A session that starts with the token (and login state) its host page gives, or with none.
        /// </summary>
        public SessionManager(IFreezeManager freezeManager, string securityToken, bool isUserLoggedIn)
        {
            // The token is stored as given and no user information is fetched here, so UserInfo
            // stays null until RefreshUserInfo or a login supplies it.
            m_freezeManager = freezeManager;
            m_securityToken = securityToken;
            m_isUserLoggedIn = isUserLoggedIn;
            // Logout asks for an anonymous token unless a caller switches this to REVOKE_TOKEN
            // before logging out.
            LogoutStrategy = LogoutStrategy.ANONYMOUS_LOGIN;
        }

        #region Properties

        public string Server
        {
            get { return m_server; }
            set
            {
                m_server = value;
                RaisePropertyChanged("Server");
            }
        }

        /// <summary>
        /// The host name of the server.
        /// </summary>
        public string ClientDomain
        {
            // Null or empty gives null without parsing. Otherwise Uri(string) must get an absolute
            // address (a relative or malformed string throws UriFormatException), and only its
            // host part is returned, without scheme, port or path.
            get { return string.IsNullOrEmpty(m_server) ? null : new Uri(m_server).Host; }
        }

        /// <summary>
        /// Setting it raises PropertyChanged("SecurityToken"), which the calls waiting for a
        /// refreshed token (QueryRetry) and the account manager listen to.
        /// </summary>
        public string SecurityToken
        {
            get { return m_securityToken; }
            set
            {
                m_securityToken = value;
                RaisePropertyChanged("SecurityToken");
            }
        }

        /// <summary>
        /// Only stored here; no method of this class reads it.
        /// </summary>
        public int SecurityTokenAutoRefreshIntervalInSec { get; set; }

        public bool IsUserLoggedIn
        {
            get { return m_isUserLoggedIn; }
            set
            {
                m_isUserLoggedIn = value;
                RaisePropertyChanged("IsUserLoggedIn");
            }
        }

        public UserInfo UserInfo
        {
            get { return m_userInfo; }
            set
            {
                m_userInfo = value;
                RaisePropertyChanged("UserInfo");
            }
        }

        public string UserName
        {
            get { return m_userName; }
        }

        /// <summary>
        /// Only the obsolete two-string Login fills this, and a completed logout clears it.
        /// </summary>
        [Obsolete]
        public string Password
        {
            get { return m_password; }
        }

        /// <summary>
        /// Read once, when Logout starts, to pick the service call.
        /// </summary>
        public LogoutStrategy LogoutStrategy { get; set; }

        public string AutomaticLoginId
        {
            get { return m_automaticLoginId; }
        }

        #endregion

        #region Login, logout

        [Obsolete]
        public void Login(string userName, string password)
        {
            // Kept even if the login that follows fails.
            m_password = password;
            Login(new LoginInfo { UserNameOrEmail = userName, Password = password });
        }

        public void Login(LoginInfo loginInfo)
        {
            m_userName = loginInfo.UserNameOrEmail;
            // StartLogin freezes the session before the client exists. OnLoginCompleted unfreezes
            // on every outcome, so each Login pairs one Freeze with one Unfreeze.
            WebServiceClient client = StartLogin();
            client.CreateSecurityTokenCompleted += OnLoginCompleted;
            client.CreateSecurityTokenAsync(loginInfo);
        }

        [Obsolete]
        public void Login(string automaticLoginId)
        {
            Login(new AutomaticLoginInfo { AutomaticLoginId = automaticLoginId });
        }

        public void Login(AutomaticLoginInfo automaticLoginInfo)
        {
            // The user name is left as it was until the reply; LoggedInAs takes it from the
            // result.
            WebServiceClient client = StartLogin();
            client.CreateAutomaticSecurityTokenCompleted += OnLoginCompleted;
            client.CreateAutomaticSecurityTokenAsync(automaticLoginInfo);
        }

        public void Login(ExternalLoginInfo externalLoginInfo)
        {
            WebServiceClient client = StartLogin();
            client.CreateExternalLoginSecurityTokenCompleted += OnLoginCompleted;
            client.CreateExternalLoginSecurityTokenAsync(externalLoginInfo);
        }

        /// <summary>
        /// Shared start of the three Login forms; the SignIn forms build their client without it
        /// and so never freeze.
        /// </summary>
        private WebServiceClient StartLogin()
        {
            if (m_freezeManager != null)
            {
                m_freezeManager.Freeze(FreezeContext.PresenterLoggingIn);
            }
            return WebServiceClient.Create();
        }

        private void OnLoginCompleted(object sender, AsyncCompletedEventArgs<CreateSecurityTokenResult> e)
        {
            if (m_freezeManager != null)
            {
                m_freezeManager.Unfreeze(FreezeContext.PresenterLoggingIn);
            }
            // Transport or service error: LoginFailed gets a null result and the exception, and
            // the session state stays untouched.
            Exception exception = ErrorHelper.GetWCFClientResultException(e);
            if (exception != null)
            {
                if (LoginFailed != null)
                {
                    LoginFailed(this, null, exception);
                }
                return;
            }
            CreateSecurityTokenResult result = e.Result;
            // The service answered but refused. LoginFailed gets the result and a null exception,
            // so handlers tell refusal from failure by which argument is null.
            if (result.OperationStatusFromInt != CreateSecurityTokenOperationStatusEnum.TokenOk)
            {
                if (LoginFailed != null)
                {
                    LoginFailed(this, result, null);
                }
                return;
            }
            // State changes before LoggedIn, so its handlers already see the new token and
            // IsUserLoggedIn true. UserInfo, however, only changes when RefreshUserInfo's reply
            // arrives.
            LoggedInAs(result.SecurityToken, result.UserName, result.AutomaticLoginId);
            if (LoggedIn != null)
            {
                LoggedIn(this, result);
            }
        }

        private void LoggedInAs(Guid securityToken, string userName, string automaticLoginId)
        {
            // An empty name in the reply keeps the one typed in. For example, a login typed with
            // an e-mail whose reply has an empty UserName leaves UserName as that e-mail text.
            if (!string.IsNullOrEmpty(userName))
            {
                m_userName = userName;
            }
            m_automaticLoginId = automaticLoginId;
            // The token must be set before RefreshUserInfo, which sends the SecurityToken
            // property; the other order would fetch user information with the previous token.
            SecurityToken = securityToken.ToString();
            IsUserLoggedIn = true;
            RefreshUserInfo();
        }

        /// <summary>
        /// A new account comes with its token: the session is logged in as it.
        /// </summary>
        public void AccountCreated(CreateAccountResult result)
        {
            // Same state change as a successful login, but no LoggedIn event is raised and nothing
            // is unfrozen, since nothing froze.
            LoggedInAs(result.SecurityToken, result.UserName, result.AutomaticLoginId);
        }

        /// <summary>
        /// REVOKE_TOKEN revokes the session's token; ANONYMOUS_LOGIN replaces it by an anonymous one.
        /// Either way the user is logged out once the service has answered.
        /// </summary>
        public void Logout(ClientAppInfo appInfo)
        {
            // Neither branch changes state before the reply, so a failed logout leaves the user
            // logged in with the same token.
            WebServiceClient client = WebServiceClient.Create();
            if (LogoutStrategy == LogoutStrategy.REVOKE_TOKEN)
            {
                // Revoking returns no new token: OnLogoutCompleted gets null, so after this branch
                // SecurityToken is null until a login or RefreshToken sets one.
                client.RevokeSecurityTokenCompleted += (sender, e) => OnLogoutCompleted(ErrorHelper.GetWCFClientResultException(e), null);
                client.RevokeSecurityTokenAsync(m_userName, appInfo, SecurityToken);
            }
            else
            {
                client.GetAnonymousTokenCompleted += (sender, e) =>
                {
                    Exception exception = ErrorHelper.GetWCFClientResultException(e);
                    // The result is read only when there is no exception; on error null is passed
                    // and the error path runs.
                    OnLogoutCompleted(exception, exception == null ? e.Result : null);
                };
                client.GetAnonymousTokenAsync();
            }
        }

        private void OnLogoutCompleted(Exception exception, string anonymousToken)
        {
            if (exception != null)
            {
                if (LogoutFailed != null)
                {
                    LogoutFailed(this, null, exception);
                }
                return;
            }
            m_userName = null;
            m_password = null;
            m_automaticLoginId = null;
            // UserInfo is cleared before IsUserLoggedIn and SecurityToken change, and LoggedOut is
            // raised only after all fields are reset.
            UserInfo = null;
            IsUserLoggedIn = false;
            SecurityToken = anonymousToken;
            if (LoggedOut != null)
            {
                LoggedOut(this);
            }
        }

        /// <summary>
        /// The server's login page, showing the given message and returning to the given page.
        /// </summary>
        public string GetLoginUrl(LoginMessageTypeEnum loginMessageTypeEnum, string redirectAfterLoginUrl)
        {
            // LoginMessageTypeEnum and WebLinkBuilder.LoginMessageType share their values.
            return new Renmevik.Library.Web.WebLinkBuilder(m_server).BuildLoginUrl((Renmevik.Library.Web.WebLinkBuilder.LoginMessageType)(int)loginMessageTypeEnum, redirectAfterLoginUrl);
        }

        #endregion

        #region Token, user information, activation

        /// <summary>
        /// Sends the current SecurityToken and does not replace it on success; the outcome shows
        /// only through the two upgrade events.
        /// </summary>
        public void UpgradeSecurityToken(Guid accessId, long collectionId)
        {
            WebServiceClient client = WebServiceClient.Create();
            client.UpgradeSecurityTokenWithLimitedAccessCompleted += (sender, e) =>
            {
                Exception exception = ErrorHelper.GetWCFClientResultException(e);
                if (exception != null)
                {
                    if (UpgradeSecurityTokenFailed != null)
                    {
                        UpgradeSecurityTokenFailed(this, exception);
                    }
                }
                else if (UpgradeSecurityTokenSuccess != null)
                {
                    UpgradeSecurityTokenSuccess(this);
                }
            };
            client.UpgradeSecurityTokenWithLimitedAccessAsync(SecurityToken, new LimitedAccessRequest { AccessId = accessId, CollectionId = collectionId });
        }

        /// <summary>
        /// A logged-in user's session logs in again with its automatic login id; any other gets a
        /// new anonymous token. SecurityToken changes when the answer comes.
        /// </summary>
        public void RefreshToken()
        {
            WebServiceClient client = WebServiceClient.Create();
            // Both conditions must hold; a logged-in session without an automatic login id takes
            // the anonymous branch.
            if (m_isUserLoggedIn && !string.IsNullOrEmpty(m_automaticLoginId))
            {
                client.CreateAutomaticSecurityTokenCompleted += (sender, e) =>
                {
                    // Errors and statuses other than TokenOk leave SecurityToken unchanged and
                    // raise no event.
                    if (ErrorHelper.GetWCFClientResultException(e) == null && e.Result.OperationStatusFromInt == CreateSecurityTokenOperationStatusEnum.TokenOk)
                    {
                        SecurityToken = e.Result.SecurityToken.ToString();
                    }
                };
                client.CreateAutomaticSecurityTokenAsync(m_automaticLoginId);
            }
            else
            {
                client.GetAnonymousTokenCompleted += (sender, e) =>
                {
                    if (ErrorHelper.GetWCFClientResultException(e) == null)
                    {
                        // On error the old token stays and nothing is raised.
                        SecurityToken = e.Result;
                    }
                };
                client.GetAnonymousTokenAsync();
            }
        }

        /// <summary>
        /// When the service cannot be reached the user is logged out.
        /// </summary>
        public void RefreshUserInfo()
        {
            // Uses the SecurityToken current when the call starts; LoggedInAs relies on having set
            // it first.
            WebServiceClient client = WebServiceClient.Create();
            client.GetUserInfoCompleted += (sender, e) =>
            {
                Exception exception = ErrorHelper.GetWCFClientResultException(e);
                if (exception == null)
                {
                    UserInfo = e.Result;
                    return;
                }
                // Only a ServiceConnectionException logs the user out locally, and SecurityToken
                // is left as it was. Any other exception keeps UserInfo and IsUserLoggedIn and
                // only raises UserInfoRetrieveError.
                if (exception is ServiceConnectionException)
                {
                    UserInfo = null;
                    IsUserLoggedIn = false;
                }
                if (UserInfoRetrieveError != null)
                {
                    UserInfoRetrieveError(this, exception);
                }
            };
            client.GetUserInfoAsync(SecurityToken);
        }

        public void CreateActivation(string deviceId, string deviceName, Guid productId)
        {
            WebServiceClient client = WebServiceClient.Create();
            client.CreateActivationCompleted += (sender, e) =>
            {
                Exception exception = ErrorHelper.GetWCFClientResultException(e);
                if (exception != null)
                {
                    if (CreateActivationFailed != null)
                    {
                        CreateActivationFailed(this, exception);
                    }
                }
                else if (CreateActivationResult != null)
                {
                    CreateActivationResult(this, e.Result);
                }
            };
            client.CreateActivationAsync(deviceId, deviceName, productId, SecurityToken);
        }

        public void RevokeActivation(string deviceId, string deviceName, Guid productId)
        {
            // No completion handler is attached, so neither result nor error is seen here and no
            // event of this class follows.
            WebServiceClient.Create().RevokeActivationAsync(deviceId, deviceName, productId, SecurityToken);
        }

        #endregion

        #region Session Management (2.0)

        public void SignIn(LoginInfo loginInfo)
        {
            // Remembered before the reply, as in Login; the sign-in reply never overwrites it.
            m_userName = loginInfo.UserNameOrEmail;
            WebServiceClient client = WebServiceClient.Create();
            client.SignInCompleted += OnSignInCompleted;
            client.SignInDirectAsync(loginInfo);
        }

        public void SignIn(AutomaticLoginInfo automaticLoginInfo)
        {
            WebServiceClient client = WebServiceClient.Create();
            client.SignInCompleted += OnSignInCompleted;
            client.SignInAutomaticAsync(automaticLoginInfo);
        }

        public void SignIn(ExternalLoginInfo externalLoginInfo)
        {
            WebServiceClient client = WebServiceClient.Create();
            client.SignInCompleted += OnSignInCompleted;
            client.SignInExternalAsync(externalLoginInfo);
        }

        /// <summary>
        /// A response with a token logs the session in as its user.
        /// </summary>
        private void OnSignInCompleted(object sender, AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.SignInResponse> e)
        {
            Exception exception = ErrorHelper.GetWCFClientResultException(e);
            // The response is null whenever the call failed, so it is never read from a failed
            // reply.
            Renmevik.DCPSecurity.Base.SignInResponse response = exception == null ? e.Result : null;
            // An empty token counts as not signed in: state stays as it was, yet SignInResponse is
            // still raised with the response.
            if (response != null && response.SecurityToken != Guid.Empty)
            {
                // Unlike LoggedInAs, user information comes straight from the response and
                // RefreshUserInfo is not called.
                m_automaticLoginId = response.AutomaticLoginId;
                SecurityToken = response.SecurityToken.ToString();
                UserInfo = response.SignedInUserInfo;
                IsUserLoggedIn = true;
            }
            // Raised on every outcome: (null, exception) on failure, or (response, null)
            // otherwise.
            if (SignInResponse != null)
            {
                SignInResponse(this, response, exception);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Each event is null-checked before it is raised, and all are raised from completion
        /// handlers, never by the method that starts the call.
        /// </summary>
        public event LoginSuccessHandler LoggedIn;
        public event LoginoutErrorHandler LoginFailed;
        public event LogoutSuccessHandler LoggedOut;
        public event LoginoutErrorHandler LogoutFailed;
        public event UserInfoRetrieveErrorHandler UserInfoRetrieveError;
        public event UpgradeSecurityTokenErrorHandler UpgradeSecurityTokenFailed;
        public event UpgradeSecurityTokenSuccessHandler UpgradeSecurityTokenSuccess;
        public event CreateActivationResultHandler CreateActivationResult;
        public event CreateActivationErrorHandler CreateActivationFailed;
        public event SignInResponseHandler SignInResponse;

        #endregion
    }
}
