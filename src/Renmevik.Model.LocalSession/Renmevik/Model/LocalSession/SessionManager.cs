/*
 * Holds the server, security token, login flag and user information as bindable properties that
 * others set, raising PropertyChanged on each assignment so bound views follow the mirrored state.
 * Derived values (ClientDomain, UserName) are computed from those fields on each read. Every call
 * that would contact a server throws NotSupportedException, and the events accept and drop
 * handlers. Only the setters change state.
 */
using System;
using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.LocalSession
{
    /// <summary>
    /// The session of the local library's presenter context. It logs in to nothing itself: the
    /// application mirrors the remote session's login state, security token and user information
    /// into it (ApplicationViewModel), so that local items can tell who owns them. The login,
    /// logout, token and activation calls belong to the remote session and are not supported here.
    /// </summary>
    public class SessionManager : BindableObject, ISessionManager
    {
        /// <summary>
        /// Backing fields of the bindable properties; only their setters write them.
        /// </summary>
        private string m_server;
        private string m_securityToken;
        private bool m_isUserLoggedIn;
        private UserInfo m_userInfo;

        public SessionManager()
        {
            // Only a default: nothing in this class reads LogoutStrategy, and it can be reassigned
            // freely.
            LogoutStrategy = LogoutStrategy.REVOKE_TOKEN;
        }

        #region Properties

        public string Server
        {
            get { return m_server; }
            set
            {
                // The event is raised on every assignment, even when the value does not change.
                m_server = value;
                RaisePropertyChanged("Server");
            }
        }

        public string ClientDomain
        {
            // Parsed anew on each read. A null or empty Server gives null, and a Server that is
            // not an absolute URI makes the Uri constructor throw UriFormatException. Otherwise
            // only the host is returned, without scheme, port or path.
            get { return string.IsNullOrEmpty(m_server) ? null : new Uri(m_server).Host; }
        }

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
        /// Only stored; no timer or refresh in this class uses it.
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
            // Follows UserInfo and is null when UserInfo is unset; setting UserInfo raises
            // PropertyChanged for UserInfo only, not for UserName.
            get { return m_userInfo != null ? m_userInfo.UserName : null; }
        }

        [Obsolete]
        public string Password
        {
            // Always null: nothing here stores a password.
            get { return null; }
        }

        public LogoutStrategy LogoutStrategy { get; set; }

        public string AutomaticLoginId
        {
            // Always null, and the automatic login calls below throw.
            get { return null; }
        }

        #endregion

        #region Login, logout, token and activation: the remote session's

        /// <summary>
        /// Each of these throws NotSupportedException unconditionally, whatever its arguments, and
        /// changes no state.
        /// </summary>
        [Obsolete]
        public void Login(string userName, string password) { throw new NotSupportedException(); }
        public void Login(LoginInfo loginInfo) { throw new NotSupportedException(); }
        [Obsolete]
        public void Login(string automaticLoginId) { throw new NotSupportedException(); }
        public void Login(AutomaticLoginInfo automaticLoginInfo) { throw new NotSupportedException(); }
        public void Login(ExternalLoginInfo externalLoginInfo) { throw new NotSupportedException(); }
        public void Logout(ClientAppInfo appInfo) { throw new NotSupportedException(); }
        public string GetLoginUrl(LoginMessageTypeEnum loginMessageTypeEnum, string redirectAfterLoginUrl) { throw new NotSupportedException(); }
        public void UpgradeSecurityToken(Guid accessId, long collectionId) { throw new NotSupportedException(); }
        public void RefreshToken() { throw new NotSupportedException(); }
        public void RefreshUserInfo() { throw new NotSupportedException(); }
        public void CreateActivation(string deviceId, string deviceName, Guid productId) { throw new NotSupportedException(); }
        public void RevokeActivation(string deviceId, string deviceName, Guid productId) { throw new NotSupportedException(); }
        public void SignIn(LoginInfo loginInfo) { throw new NotSupportedException(); }
        public void SignIn(AutomaticLoginInfo automaticLoginInfo) { throw new NotSupportedException(); }
        public void SignIn(ExternalLoginInfo externalLoginInfo) { throw new NotSupportedException(); }

        #endregion

        #region Events (never raised: the local session makes no calls)

        /// <summary>
        /// Empty add and remove accessors store nothing, so subscribing and unsubscribing are
        /// harmless and no handler is ever held.
        /// </summary>
        public event LoginSuccessHandler LoggedIn { add { } remove { } }
        public event LoginoutErrorHandler LoginFailed { add { } remove { } }
        public event LogoutSuccessHandler LoggedOut { add { } remove { } }
        public event LoginoutErrorHandler LogoutFailed { add { } remove { } }
        public event UserInfoRetrieveErrorHandler UserInfoRetrieveError { add { } remove { } }
        public event UpgradeSecurityTokenErrorHandler UpgradeSecurityTokenFailed { add { } remove { } }
        public event UpgradeSecurityTokenSuccessHandler UpgradeSecurityTokenSuccess { add { } remove { } }
        public event CreateActivationResultHandler CreateActivationResult { add { } remove { } }
        public event CreateActivationErrorHandler CreateActivationFailed { add { } remove { } }
        public event SignInResponseHandler SignInResponse { add { } remove { } }

        #endregion
    }
}
