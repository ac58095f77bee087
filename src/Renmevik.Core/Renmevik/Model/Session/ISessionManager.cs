using System;
using System.ComponentModel;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session;

/// <summary>
/// Manages the connection between the presenter and the server
/// ( Dartcloud or SharedTeam )
/// </summary>
public interface ISessionManager : INotifyPropertyChanged
{
    /// <summary>
    /// Gets or sets the server
    /// </summary>
    string Server { get; set; }

    /// <summary>
    /// Client domain
    /// </summary>
    string ClientDomain { get; }

    /// <summary>
    /// Security token
    /// </summary>
    string SecurityToken { get; set; }

    /// <summary>
    /// Auto-retirve interval when certain operation is not able to handle the invalid security token exception happened on the server;
    /// It's used to test if the application is online or offline, so as to change thumbnail image about the status;
    /// </summary>
    int SecurityTokenAutoRefreshIntervalInSec { get; set; }

    /// <summary>
    /// Is user logged in the session manager?
    /// </summary>
    bool IsUserLoggedIn { get; set; }

    /// <summary>
    /// Gets or sets the user Information
    /// </summary>
    UserInfo UserInfo { get; set; }

    /// <summary>
    /// Gets the name of the user
    /// </summary>
    string UserName { get; }

    /// <summary>
    /// Gets the password of the user
    /// </summary>
    [System.Obsolete]
    string Password { get; }

    /// <summary>
    /// Login
    /// </summary>
    /// <param name="userName">username</param>
    /// <param name="password">password</param>
    [System.Obsolete]
    void Login(string userName, string password);

    /// <summary>
    /// Login
    /// </summary>
    void Login(LoginInfo loginInfo);

    /// <summary>
    /// Logout
    /// </summary>
    void Logout(ClientAppInfo appInfo);

    /// <summary>
    /// Upgrade security token for the collection
    /// </summary>
    /// <param name="accessId">Access id</param>
    /// <param name="collectionId">collection id</param>
    void UpgradeSecurityToken(Guid accessId, long collectionId);

    /// <summary>
    /// Logout strategy of the current presenter session
    /// </summary>
    LogoutStrategy LogoutStrategy { get; set; }

    /// <summary>
    /// Cookies-Based login id
    /// </summary>
    string AutomaticLoginId { get; }

    /// <summary>
    /// Automatic login (Panorama & Dartcloud)
    /// </summary>
    /// <param name="automaticLoginId">Id of the authenticated session</param>
    [System.Obsolete]
    void Login(string automaticLoginId);

    /// <summary>
    /// Automatic login (Panorama & Dartcloud)
    /// </summary>
    /// <param name="automaticLoginInfo">Automatic login information</param>
    void Login(AutomaticLoginInfo automaticLoginInfo);

    /// <summary>
    /// External login (Dartcloud only)
    /// </summary>
    /// <param name="externalLoginInfo">Account information</param>
    void Login(ExternalLoginInfo externalLoginInfo);

    /// <summary>
    /// Get the login url of a predefined window (embedded player only)
    /// </summary>
    /// <param name="loginMessageTypeEnum">Login window to request</param>
    /// <param name="redirectAfterLoginUrl">Redirect url provided by the embedded player in order to return to its original page (Default =string.Empty)</param>
    /// <returns>Login service url</returns>
    string GetLoginUrl(LoginMessageTypeEnum loginMessageTypeEnum, string redirectAfterLoginUrl);

    /// <summary>
    /// Refresh token
    /// </summary>
    void RefreshToken();

    /// <summary>
    /// Refresh user information
    /// </summary>
    /// <remarks>If the service is not reachable, this method will log user out</remarks>
    void RefreshUserInfo();

    /// <summary>
    /// Create activation
    /// </summary>
    /// <param name="deviceId">device identifier</param>
    /// <param name="deviceName">device name</param>
    /// <param name="productId">product identifier</param>
    void CreateActivation(string deviceId, string deviceName, Guid productId);

    /// <summary>
    /// Revoke activation
    /// </summary>
    /// <param name="deviceId">device identifier</param>
    /// <param name="deviceName">device name</param>
    /// <param name="productId">product identifier</param>
    void RevokeActivation(string deviceId, string deviceName, Guid productId);

    /// <summary>
    /// Login Success handler
    /// </summary>
    event LoginSuccessHandler LoggedIn;

    /// <summary>
    /// Login error handler
    /// </summary>
    event LoginoutErrorHandler LoginFailed;

    /// <summary>
    /// Logout success handler
    /// </summary>
    event LogoutSuccessHandler LoggedOut;

    /// <summary>
    /// Logout error handler
    /// </summary>
    event LoginoutErrorHandler LogoutFailed;

    /// <summary>
    /// Error handler for user information retrieving
    /// </summary>
    event UserInfoRetrieveErrorHandler UserInfoRetrieveError;

    /// <summary>
    /// Event mechanism to indicate that the UpgradeSecurityToken method call finished on the server side.  
    /// </summary>
    event UpgradeSecurityTokenErrorHandler UpgradeSecurityTokenFailed;

    /// <summary>
    /// Event mechanism to indicate that the UpgradeSecurityToken method call succeeded on the server side.  
    /// </summary>
    event UpgradeSecurityTokenSuccessHandler UpgradeSecurityTokenSuccess;

    /// <summary>
    /// Event mechanism to indicate that create activation operation is completed
    /// </summary>
    event CreateActivationResultHandler CreateActivationResult;

    /// <summary>
    /// Event mechanism to indicate that create activation operation has failed
    /// </summary>
    event CreateActivationErrorHandler CreateActivationFailed;

    #region Session Management (2.0)

    /// <summary>
    /// Session Management 2.0 sign-in with credentials; the outcome is reported through
    /// SignInResponse instead of the LoggedIn and LoginFailed events used by Login.
    /// </summary>
    void SignIn(LoginInfo loginInfo);

    /// <summary>
    /// Sign-in reusing an already authenticated session; the result arrives only through
    /// SignInResponse.
    /// </summary>
    void SignIn(AutomaticLoginInfo automaticLoginInfo);

    /// <summary>
    /// Sign-in with external account information; the result arrives only through SignInResponse.
    /// </summary>
    void SignIn(ExternalLoginInfo externalLoginInfo);

    /// <summary>
    /// Carries either a SignInResponse or an exception, so handlers must check both arguments
    /// before using the response.
    /// </summary>
    event SignInResponseHandler SignInResponse;

    #endregion Session Management (2.0)
}

/// <summary>
/// Chosen through ISessionManager.LogoutStrategy to decide what logging out does to the current
/// session.
/// </summary>
public enum LogoutStrategy
{
    /// <summary>
    /// Logging out falls back to an anonymous login instead of ending the session outright.
    /// </summary>
    ANONYMOUS_LOGIN,
    /// <summary>
    /// Logging out revokes the security token held by the session.
    /// </summary>
    REVOKE_TOKEN
}
