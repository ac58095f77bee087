using System;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session
{
  #region Events/Callback

  public delegate void LogoutSuccessHandler(object sender);
  /// <summary>
  /// Shared by login and logout failures; the response can accompany the exception.
  /// </summary>
  public delegate void LoginoutErrorHandler(object sender, CreateSecurityTokenResult loginResponse, Exception exception);
  public delegate void LoginSuccessHandler(object sender, CreateSecurityTokenResult loginResponse);
  public delegate void UpgradeSecurityTokenErrorHandler(object sender, Exception exception);
  public delegate void UpgradeSecurityTokenSuccessHandler(object sender);
  public delegate void UserInfoRetrieveErrorHandler(object sender, Exception exception);
  // CreateActivationResultHandler and CreateActivationErrorHandler: in their own files (the form
  // the callers use, (sender, exception)).
  /// <summary>
  /// Either the response or the exception describes the sign-in outcome.
  /// </summary>
  public delegate void SignInResponseHandler(object sender, Renmevik.DCPSecurity.Base.SignInResponse signInResponse, Exception exception);
  #endregion
}
