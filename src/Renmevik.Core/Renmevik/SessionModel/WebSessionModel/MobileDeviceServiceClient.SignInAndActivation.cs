/*
 * Wraps a remote service for sign-in, security tokens, activations, subscriptions and channel
 * lookups, and offers each operation in up to three call styles: blocking calls that forward to
 * Channel, Begin/End pairs that forward the asynchronous contract methods, and event-based Async
 * methods. Each event-based call creates three delegates on first use, packs its arguments into an
 * object array and hands everything to ClientBase.InvokeAsync. InvokeAsync runs the OnBegin
 * helper, which unpacks the array and starts the call, then the OnEnd helper, which collects the
 * result into a one-element array, and finally posts the OnCompleted helper to the synchronization
 * context captured when the call began, which raises the matching Completed event. The cached
 * delegate fields are the only state shared between calls. The argument order in each packed array
 * must match the indices its OnBegin helper reads back.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Threading;

namespace Renmevik.SessionModel.WebSessionModel
{
  public partial class MobileDeviceServiceClient : ClientBase<IMobileDeviceService>, IMobileDeviceService
  {
    #region RevokeSecurityToken
    /// <summary>
    /// Runs as the SendOrPostCallback that InvokeAsync posts once the revoke operation has ended,
    /// on the synchronization context that was current when RevokeSecurityTokenAsync was called, so
    /// a caller on a UI thread gets the event on that thread. When no handler is attached nothing
    /// is raised, and the outcome, including any error, goes unreported.
    /// </summary>
    private void OnRevokeSecurityTokenCompleted(object state)
    {
      if (this.RevokeSecurityTokenCompleted != null)
      {
        // The state is the InvokeAsyncCompletedEventArgs built by ClientBase. It carries the End
        // delegate's results, any exception thrown while beginning or ending the call, the cancel
        // flag and the caller's user state.
        InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
        // Only the error, cancel flag and user state are passed on, in a plain
        // AsyncCompletedEventArgs, so subscribers get no result value from this operation. They
        // must check Error before treating the token as revoked.
        this.RevokeSecurityTokenCompleted(this, new AsyncCompletedEventArgs(args.Error, args.Cancelled, args.UserState));
      }
    }

    /// <summary>
    /// Passes a null user state, so handlers cannot use UserState to tell overlapping revoke calls
    /// apart.
    /// </summary>
    public void RevokeSecurityTokenAsync(string account, Renmevik.DCPSecurity.Base.ClientAppInfo appInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken token)
    {
      this.RevokeSecurityTokenAsync(account, appInfo, token, null);
    }

    public void RevokeSecurityTokenAsync(string account, Renmevik.DCPSecurity.Base.ClientAppInfo appInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState)
    {
      // Each delegate is created once and reused on later calls, and each points at this
      // operation's own helper. Pointing one at another operation's helper would route the
      // arguments or the completion to the wrong code.
      if (this.onBeginRevokeSecurityTokenDelegate == null)
        this.onBeginRevokeSecurityTokenDelegate = new BeginOperationDelegate(this.OnBeginRevokeSecurityToken);
      if (this.onEndRevokeSecurityTokenDelegate == null)
        this.onEndRevokeSecurityTokenDelegate = new EndOperationDelegate(this.OnEndRevokeSecurityToken);
      if (this.onRevokeSecurityTokenCompletedDelegate == null)
        this.onRevokeSecurityTokenCompletedDelegate = new SendOrPostCallback(this.OnRevokeSecurityTokenCompleted);
      // The array order account, appInfo, token is the order the Begin helper must read back by
      // index. ClientBase starts the call, invokes the End delegate when it finishes and then
      // posts the completed callback with userState attached.
      this.InvokeAsync(this.onBeginRevokeSecurityTokenDelegate, new object[] { account, appInfo, token }, this.onEndRevokeSecurityTokenDelegate, this.onRevokeSecurityTokenCompletedDelegate, userState);
    }
    #endregion

    #region CreateSecurityTokenExt
    /// <summary>
    /// Blocks the calling thread for the round trip and returns the service's string reply.
    /// Communication or fault exceptions propagate straight to the caller.
    /// </summary>
    public string CreateSecurityTokenExt(string allTheStuff, string securityMagic)
    {
      return this.Channel.CreateSecurityTokenExt(allTheStuff, securityMagic);
    }

    /// <summary>
    /// Hidden from IntelliSense under default editor settings. The IAsyncResult it returns must
    /// later be given to EndCreateSecurityTokenExt, which yields the string or rethrows the
    /// failure.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public IAsyncResult BeginCreateSecurityTokenExt(string allTheStuff, string securityMagic, AsyncCallback callback, object asyncState)
    {
      return this.Channel.BeginCreateSecurityTokenExt(allTheStuff, securityMagic, callback, asyncState);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public string EndCreateSecurityTokenExt(IAsyncResult result)
    {
      return this.Channel.EndCreateSecurityTokenExt(result);
    }

    /// <summary>
    /// Unpacks the array built by CreateSecurityTokenExtAsync: index 0 is allTheStuff and index 1
    /// is securityMagic. Both are strings, so if the packing order were swapped the casts would
    /// still succeed and the values would go to the service in the wrong parameters without any
    /// error.
    /// </summary>
    private IAsyncResult OnBeginCreateSecurityTokenExt(object[] inValues, AsyncCallback callback, object asyncState)
    {
      string allTheStuff = (string)inValues[0];
      string securityMagic = (string)inValues[1];
      return this.BeginCreateSecurityTokenExt(allTheStuff, securityMagic, callback, asyncState);
    }

    /// <summary>
    /// Wraps the single string result in a one-element array, which ClientBase hands to the
    /// completed callback as args.Results, so the value sits at index 0.
    /// </summary>
    private object[] OnEndCreateSecurityTokenExt(IAsyncResult result)
    {
      string returnValue = this.EndCreateSecurityTokenExt(result);
      return new object[] { returnValue };
    }

    private void OnCreateSecurityTokenExtCompleted(object state)
    {
      if (this.CreateSecurityTokenExtCompleted != null)
      {
        InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
        // Hands args.Results to the typed event args. If the call failed, Error is set and no
        // successful result was produced, so handlers should check Error before reading the
        // result.
        this.CreateSecurityTokenExtCompleted(this, new CreateSecurityTokenExtCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
      }
    }

    public void CreateSecurityTokenExtAsync(string allTheStuff, string securityMagic)
    {
      // Uses a null user state. Overlapping calls made through this overload all report the same
      // UserState.
      this.CreateSecurityTokenExtAsync(allTheStuff, securityMagic, null);
    }

    public void CreateSecurityTokenExtAsync(string allTheStuff, string securityMagic, object userState)
    {
      if (this.onBeginCreateSecurityTokenExtDelegate == null)
        this.onBeginCreateSecurityTokenExtDelegate = new BeginOperationDelegate(this.OnBeginCreateSecurityTokenExt);
      if (this.onEndCreateSecurityTokenExtDelegate == null)
        this.onEndCreateSecurityTokenExtDelegate = new EndOperationDelegate(this.OnEndCreateSecurityTokenExt);
      if (this.onCreateSecurityTokenExtCompletedDelegate == null)
        this.onCreateSecurityTokenExtCompletedDelegate = new SendOrPostCallback(this.OnCreateSecurityTokenExtCompleted);
      // Overlapping calls are allowed and each one starts its own operation. Passing a distinct
      // userState to each is how a handler matches a completion to the call that started it.
      this.InvokeAsync(this.onBeginCreateSecurityTokenExtDelegate, new object[] { allTheStuff, securityMagic }, this.onEndCreateSecurityTokenExtDelegate, this.onCreateSecurityTokenExtCompletedDelegate, userState);
    }
    #endregion

    #region CreateAutomaticSecurityTokenExt
    public string CreateAutomaticSecurityTokenExt(string allTheStuff, string securityMagic)
    {
      // Same argument shape as CreateSecurityTokenExt but a separate contract operation. The two
      // are kept apart only by which channel method is called here.
      return this.Channel.CreateAutomaticSecurityTokenExt(allTheStuff, securityMagic);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public IAsyncResult BeginCreateAutomaticSecurityTokenExt(string allTheStuff, string securityMagic, AsyncCallback callback, object asyncState)
    {
      return this.Channel.BeginCreateAutomaticSecurityTokenExt(allTheStuff, securityMagic, callback, asyncState);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public string EndCreateAutomaticSecurityTokenExt(IAsyncResult result)
    {
      return this.Channel.EndCreateAutomaticSecurityTokenExt(result);
    }

    /// <summary>
    /// Reads the two strings back from indices 0 and 1, in the order packed by
    /// CreateAutomaticSecurityTokenExtAsync.
    /// </summary>
    private IAsyncResult OnBeginCreateAutomaticSecurityTokenExt(object[] inValues, AsyncCallback callback, object asyncState)
    {
      string allTheStuff = (string)inValues[0];
      string securityMagic = (string)inValues[1];
      return this.BeginCreateAutomaticSecurityTokenExt(allTheStuff, securityMagic, callback, asyncState);
    }

    /// <summary>
    /// A one-element array holding the string reply. An exception thrown by the End call is caught
    /// by ClientBase and reported as Error rather than reaching this return.
    /// </summary>
    private object[] OnEndCreateAutomaticSecurityTokenExt(IAsyncResult result)
    {
      string returnValue = this.EndCreateAutomaticSecurityTokenExt(result);
      return new object[] { returnValue };
    }

    private void OnCreateAutomaticSecurityTokenExtCompleted(object state)
    {
      if (this.CreateAutomaticSecurityTokenExtCompleted != null)
      {
        InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
        // Only handlers of CreateAutomaticSecurityTokenExtCompleted see this result. Subscribers
        // to the non-automatic token event are not notified, because this operation has its own
        // delegate fields and callback.
        this.CreateAutomaticSecurityTokenExtCompleted(this, new CreateAutomaticSecurityTokenExtCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
      }
    }

    public void CreateAutomaticSecurityTokenExtAsync(string allTheStuff, string securityMagic)
    {
      this.CreateAutomaticSecurityTokenExtAsync(allTheStuff, securityMagic, null);
    }

    public void CreateAutomaticSecurityTokenExtAsync(string allTheStuff, string securityMagic, object userState)
    {
      // These cached fields belong to this operation alone. Sharing them with
      // CreateSecurityTokenExt would make one operation's completion raise the other's event.
      if (this.onBeginCreateAutomaticSecurityTokenExtDelegate == null)
        this.onBeginCreateAutomaticSecurityTokenExtDelegate = new BeginOperationDelegate(this.OnBeginCreateAutomaticSecurityTokenExt);
      if (this.onEndCreateAutomaticSecurityTokenExtDelegate == null)
        this.onEndCreateAutomaticSecurityTokenExtDelegate = new EndOperationDelegate(this.OnEndCreateAutomaticSecurityTokenExt);
      if (this.onCreateAutomaticSecurityTokenExtCompletedDelegate == null)
        this.onCreateAutomaticSecurityTokenExtCompletedDelegate = new SendOrPostCallback(this.OnCreateAutomaticSecurityTokenExtCompleted);
      this.InvokeAsync(this.onBeginCreateAutomaticSecurityTokenExtDelegate, new object[] { allTheStuff, securityMagic }, this.onEndCreateAutomaticSecurityTokenExtDelegate, this.onCreateAutomaticSecurityTokenExtCompletedDelegate, userState);
    }
    #endregion

    #region SignInDirect
    /// <summary>
    /// Synchronous sign-in with the same two string arguments used by the token operations. It
    /// returns the service's string reply unchanged, and this class does not parse or check it.
    /// </summary>
    public string SignInDirect(string allTheStuff, string securityMagic)
    {
      return this.Channel.SignInDirect(allTheStuff, securityMagic);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public IAsyncResult BeginSignInDirect(string allTheStuff, string securityMagic, AsyncCallback callback, object asyncState)
    {
      // Starts the asynchronous contract call directly. Callback and asyncState are passed through
      // untouched, so the caller's callback runs on whatever thread completes the channel
      // operation, not on a captured synchronization context.
      return this.Channel.BeginSignInDirect(allTheStuff, securityMagic, callback, asyncState);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public string EndSignInDirect(IAsyncResult result)
    {
      return this.Channel.EndSignInDirect(result);
    }

    /// <summary>
    /// Index 0 is allTheStuff and index 1 is securityMagic, mirroring the array built in
    /// SignInDirectAsync.
    /// </summary>
    private IAsyncResult OnBeginSignInDirect(object[] inValues, AsyncCallback callback, object asyncState)
    {
      string allTheStuff = (string)inValues[0];
      string securityMagic = (string)inValues[1];
      return this.BeginSignInDirect(allTheStuff, securityMagic, callback, asyncState);
    }

    private object[] OnEndSignInDirect(IAsyncResult result)
    {
      string returnValue = this.EndSignInDirect(result);
      return new object[] { returnValue };
    }

    private void OnSignInDirectCompleted(object state)
    {
      if (this.SignInDirectCompleted != null)
      {
        InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
        // Raised on the synchronization context captured when SignInDirectAsync was called. With
        // no subscriber the result is dropped.
        this.SignInDirectCompleted(this, new SignInDirectCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
      }
    }

    public void SignInDirectAsync(string allTheStuff, string securityMagic)
    {
      this.SignInDirectAsync(allTheStuff, securityMagic, null);
    }

    public void SignInDirectAsync(string allTheStuff, string securityMagic, object userState)
    {
      if (this.onBeginSignInDirectDelegate == null)
        this.onBeginSignInDirectDelegate = new BeginOperationDelegate(this.OnBeginSignInDirect);
      if (this.onEndSignInDirectDelegate == null)
        this.onEndSignInDirectDelegate = new EndOperationDelegate(this.OnEndSignInDirect);
      if (this.onSignInDirectCompletedDelegate == null)
        this.onSignInDirectCompletedDelegate = new SendOrPostCallback(this.OnSignInDirectCompleted);
      // Passing the same two strings through this method or through SignInDirect reaches the same
      // contract operation. The only difference is how the result comes back: by return value, or
      // by the SignInDirectCompleted event.
      this.InvokeAsync(this.onBeginSignInDirectDelegate, new object[] { allTheStuff, securityMagic }, this.onEndSignInDirectDelegate, this.onSignInDirectCompletedDelegate, userState);
    }
    #endregion

    #region SignInAutomatic
    public string SignInAutomatic(string allTheStuff, string securityMagic)
    {
      // Blocking form of the automatic sign-in. A fault from the service surfaces here as an
      // exception, not as an empty string.
      return this.Channel.SignInAutomatic(allTheStuff, securityMagic);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public IAsyncResult BeginSignInAutomatic(string allTheStuff, string securityMagic, AsyncCallback callback, object asyncState)
    {
      return this.Channel.BeginSignInAutomatic(allTheStuff, securityMagic, callback, asyncState);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public string EndSignInAutomatic(IAsyncResult result)
    {
      return this.Channel.EndSignInAutomatic(result);
    }

    /// <summary>
    /// Takes the two strings back out of the packed array by position. The casts cannot catch a
    /// swap, because both entries are strings.
    /// </summary>
    private IAsyncResult OnBeginSignInAutomatic(object[] inValues, AsyncCallback callback, object asyncState)
    {
      string allTheStuff = (string)inValues[0];
      string securityMagic = (string)inValues[1];
      return this.BeginSignInAutomatic(allTheStuff, securityMagic, callback, asyncState);
    }

    private object[] OnEndSignInAutomatic(IAsyncResult result)
    {
      string returnValue = this.EndSignInAutomatic(result);
      return new object[] { returnValue };
    }

    private void OnSignInAutomaticCompleted(object state)
    {
      if (this.SignInAutomaticCompleted != null)
      {
        InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
        // Wraps the one-element Results array from OnEndSignInAutomatic. UserState is the object
        // given to SignInAutomaticAsync, or null if the shorter overload was used.
        this.SignInAutomaticCompleted(this, new SignInAutomaticCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
      }
    }

    public void SignInAutomaticAsync(string allTheStuff, string securityMagic)
    {
      this.SignInAutomaticAsync(allTheStuff, securityMagic, null);
    }

    public void SignInAutomaticAsync(string allTheStuff, string securityMagic, object userState)
    {
      if (this.onBeginSignInAutomaticDelegate == null)
        this.onBeginSignInAutomaticDelegate = new BeginOperationDelegate(this.OnBeginSignInAutomatic);
      if (this.onEndSignInAutomaticDelegate == null)
        this.onEndSignInAutomaticDelegate = new EndOperationDelegate(this.OnEndSignInAutomatic);
      if (this.onSignInAutomaticCompletedDelegate == null)
        this.onSignInAutomaticCompletedDelegate = new SendOrPostCallback(this.OnSignInAutomaticCompleted);
      // The delegates are cached per operation, so the first call allocates three delegates and
      // every later call reuses them.
      this.InvokeAsync(this.onBeginSignInAutomaticDelegate, new object[] { allTheStuff, securityMagic }, this.onEndSignInAutomaticDelegate, this.onSignInAutomaticCompletedDelegate, userState);
    }
    #endregion

    #region SignInExternal
    public string SignInExternal(string allTheStuff, string securityMagic)
    {
      // Synchronous external sign-in. It takes the same two strings as the other sign-in calls and
      // returns the reply string as is.
      return this.Channel.SignInExternal(allTheStuff, securityMagic);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public IAsyncResult BeginSignInExternal(string allTheStuff, string securityMagic, AsyncCallback callback, object asyncState)
    {
      return this.Channel.BeginSignInExternal(allTheStuff, securityMagic, callback, asyncState);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public string EndSignInExternal(IAsyncResult result)
    {
      return this.Channel.EndSignInExternal(result);
    }

    /// <summary>
    /// Unpacks positions 0 and 1 into allTheStuff and securityMagic and starts the external sign-in
    /// on the channel.
    /// </summary>
    private IAsyncResult OnBeginSignInExternal(object[] inValues, AsyncCallback callback, object asyncState)
    {
      string allTheStuff = (string)inValues[0];
      string securityMagic = (string)inValues[1];
      return this.BeginSignInExternal(allTheStuff, securityMagic, callback, asyncState);
    }

    /// <summary>
    /// The End call rethrows any failure of the operation. ClientBase catches it and moves it into
    /// the completed args' Error.
    /// </summary>
    private object[] OnEndSignInExternal(IAsyncResult result)
    {
      string returnValue = this.EndSignInExternal(result);
      return new object[] { returnValue };
    }

    private void OnSignInExternalCompleted(object state)
    {
      if (this.SignInExternalCompleted != null)
      {
        InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
        // Handlers of SignInExternalCompleted receive the reply, or the error, in the typed args.
        // Nothing is raised if the event has no subscribers at completion time.
        this.SignInExternalCompleted(this, new SignInExternalCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
      }
    }

    public void SignInExternalAsync(string allTheStuff, string securityMagic)
    {
      this.SignInExternalAsync(allTheStuff, securityMagic, null);
    }

    public void SignInExternalAsync(string allTheStuff, string securityMagic, object userState)
    {
      if (this.onBeginSignInExternalDelegate == null)
        this.onBeginSignInExternalDelegate = new BeginOperationDelegate(this.OnBeginSignInExternal);
      if (this.onEndSignInExternalDelegate == null)
        this.onEndSignInExternalDelegate = new EndOperationDelegate(this.OnEndSignInExternal);
      if (this.onSignInExternalCompletedDelegate == null)
        this.onSignInExternalCompletedDelegate = new SendOrPostCallback(this.OnSignInExternalCompleted);
      this.InvokeAsync(this.onBeginSignInExternalDelegate, new object[] { allTheStuff, securityMagic }, this.onEndSignInExternalDelegate, this.onSignInExternalCompletedDelegate, userState);
    }
    #endregion

    #region CreateActivation
    /// <summary>
    /// Sends an activation request together with a session token and returns the service's
    /// CreateActivationResult object. The calling thread waits for the reply.
    /// </summary>
    public Renmevik.DCPSecurity.Base.CreateActivationResult CreateActivation(Renmevik.DCPSecurity.Base.ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
    {
      return this.Channel.CreateActivation(activationRequest, securityToken);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public IAsyncResult BeginCreateActivation(Renmevik.DCPSecurity.Base.ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, AsyncCallback callback, object asyncState)
    {
      return this.Channel.BeginCreateActivation(activationRequest, securityToken, callback, asyncState);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public Renmevik.DCPSecurity.Base.CreateActivationResult EndCreateActivation(IAsyncResult result)
    {
      return this.Channel.EndCreateActivation(result);
    }

    private IAsyncResult OnBeginCreateActivation(object[] inValues, AsyncCallback callback, object asyncState)
    {
      // Reference-type casts pass null through unchanged. For example, if CreateActivationAsync
      // was given a null token, inValues[1] is null, the cast yields null and the call goes out
      // with a null token.
      Renmevik.DCPSecurity.Base.ActivationRequest activationRequest = (Renmevik.DCPSecurity.Base.ActivationRequest)inValues[0];
      Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = (Renmevik.DCP.DCPSpecific.SessionSecurityToken)inValues[1];
      return this.BeginCreateActivation(activationRequest, securityToken, callback, asyncState);
    }

    private object[] OnEndCreateActivation(IAsyncResult result)
    {
      // The typed result is stored as an object in a one-element array, so the typed event args
      // must cast it back to CreateActivationResult.
      Renmevik.DCPSecurity.Base.CreateActivationResult returnValue = this.EndCreateActivation(result);
      return new object[] { returnValue };
    }

    private void OnCreateActivationCompleted(object state)
    {
      if (this.CreateActivationCompleted != null)
      {
        InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
        // Fires on the context captured at the start of CreateActivationAsync, carrying the result
        // array, any error, the cancel flag and the user state.
        this.CreateActivationCompleted(this, new CreateActivationCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
      }
    }

    public void CreateActivationAsync(Renmevik.DCPSecurity.Base.ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
    {
      this.CreateActivationAsync(activationRequest, securityToken, null);
    }

    public void CreateActivationAsync(Renmevik.DCPSecurity.Base.ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
    {
      if (this.onBeginCreateActivationDelegate == null)
        this.onBeginCreateActivationDelegate = new BeginOperationDelegate(this.OnBeginCreateActivation);
      if (this.onEndCreateActivationDelegate == null)
        this.onEndCreateActivationDelegate = new EndOperationDelegate(this.OnEndCreateActivation);
      if (this.onCreateActivationCompletedDelegate == null)
        this.onCreateActivationCompletedDelegate = new SendOrPostCallback(this.OnCreateActivationCompleted);
      // The request goes at index 0 and the token at index 1. These are different types, so a
      // swapped order would fail at the casts in OnBeginCreateActivation with an
      // InvalidCastException, reported as the completion's Error.
      this.InvokeAsync(this.onBeginCreateActivationDelegate, new object[] { activationRequest, securityToken }, this.onEndCreateActivationDelegate, this.onCreateActivationCompletedDelegate, userState);
    }
    #endregion

    #region RevokeActivation
    /// <summary>
    /// Same request-and-token shape as CreateActivation, but it calls the revoke operation and
    /// returns a RevokeActivationResult.
    /// </summary>
    public Renmevik.DCPSecurity.Base.RevokeActivationResult RevokeActivation(Renmevik.DCPSecurity.Base.ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
    {
      return this.Channel.RevokeActivation(activationRequest, securityToken);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public IAsyncResult BeginRevokeActivation(Renmevik.DCPSecurity.Base.ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, AsyncCallback callback, object asyncState)
    {
      return this.Channel.BeginRevokeActivation(activationRequest, securityToken, callback, asyncState);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public Renmevik.DCPSecurity.Base.RevokeActivationResult EndRevokeActivation(IAsyncResult result)
    {
      return this.Channel.EndRevokeActivation(result);
    }

    private IAsyncResult OnBeginRevokeActivation(object[] inValues, AsyncCallback callback, object asyncState)
    {
      // Index 0 must hold an ActivationRequest (or null) and index 1 a SessionSecurityToken (or
      // null). Anything else throws during the begin step.
      Renmevik.DCPSecurity.Base.ActivationRequest activationRequest = (Renmevik.DCPSecurity.Base.ActivationRequest)inValues[0];
      Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = (Renmevik.DCP.DCPSpecific.SessionSecurityToken)inValues[1];
      return this.BeginRevokeActivation(activationRequest, securityToken, callback, asyncState);
    }

    private object[] OnEndRevokeActivation(IAsyncResult result)
    {
      // Result of the revoke call. Any exception from the End call reaches handlers through Error
      // instead of this array.
      Renmevik.DCPSecurity.Base.RevokeActivationResult returnValue = this.EndRevokeActivation(result);
      return new object[] { returnValue };
    }

    private void OnRevokeActivationCompleted(object state)
    {
      if (this.RevokeActivationCompleted != null)
      {
        InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
        // Raised only for revoke completions. CreateActivationCompleted is a separate event fed by
        // separate cached delegates.
        this.RevokeActivationCompleted(this, new RevokeActivationCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
      }
    }

    public void RevokeActivationAsync(Renmevik.DCPSecurity.Base.ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
    {
      this.RevokeActivationAsync(activationRequest, securityToken, null);
    }

    public void RevokeActivationAsync(Renmevik.DCPSecurity.Base.ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
    {
      if (this.onBeginRevokeActivationDelegate == null)
        this.onBeginRevokeActivationDelegate = new BeginOperationDelegate(this.OnBeginRevokeActivation);
      if (this.onEndRevokeActivationDelegate == null)
        this.onEndRevokeActivationDelegate = new EndOperationDelegate(this.OnEndRevokeActivation);
      if (this.onRevokeActivationCompletedDelegate == null)
        this.onRevokeActivationCompletedDelegate = new SendOrPostCallback(this.OnRevokeActivationCompleted);
      // Overlapping revoke calls are independent. A distinct userState for each lets handlers tell
      // which activation a completion refers to.
      this.InvokeAsync(this.onBeginRevokeActivationDelegate, new object[] { activationRequest, securityToken }, this.onEndRevokeActivationDelegate, this.onRevokeActivationCompletedDelegate, userState);
    }
    #endregion

    #region GetMySubscriptions
    /// <summary>
    /// Requests the caller's subscriptions between startIndex and endIndex in the given sort order.
    /// The indices are passed to the service unchanged and not validated here.
    /// </summary>
    public Renmevik.DCPSecurity.Base.ChannelAndCollectionAccessInfo[] GetMySubscriptions(int startIndex, int endIndex, Renmevik.DCPSecurity.Base.ChannelAndCollectionAccessInfo.SortEnum sort, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
    {
      return this.Channel.GetMySubscriptions(startIndex, endIndex, sort, securityToken);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public IAsyncResult BeginGetMySubscriptions(int startIndex, int endIndex, Renmevik.DCPSecurity.Base.ChannelAndCollectionAccessInfo.SortEnum sort, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, AsyncCallback callback, object asyncState)
    {
      return this.Channel.BeginGetMySubscriptions(startIndex, endIndex, sort, securityToken, callback, asyncState);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public Renmevik.DCPSecurity.Base.ChannelAndCollectionAccessInfo[] EndGetMySubscriptions(IAsyncResult result)
    {
      return this.Channel.EndGetMySubscriptions(result);
    }

    private IAsyncResult OnBeginGetMySubscriptions(object[] inValues, AsyncCallback callback, object asyncState)
    {
      // Unboxing requires the exact boxed type. The ints packed in GetMySubscriptionsAsync come
      // back with an int cast; for example, startIndex 0 and endIndex 9 are boxed as int and
      // unboxed as 0 and 9. A value boxed as long would throw an InvalidCastException here.
      int startIndex = (int)inValues[0];
      int endIndex = (int)inValues[1];
      // The sort value was boxed as SortEnum, so unboxing to the same enum type succeeds.
      Renmevik.DCPSecurity.Base.ChannelAndCollectionAccessInfo.SortEnum sort = (Renmevik.DCPSecurity.Base.ChannelAndCollectionAccessInfo.SortEnum)inValues[2];
      Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = (Renmevik.DCP.DCPSpecific.SessionSecurityToken)inValues[3];
      return this.BeginGetMySubscriptions(startIndex, endIndex, sort, securityToken, callback, asyncState);
    }

    private object[] OnEndGetMySubscriptions(IAsyncResult result)
    {
      // The whole array is stored as a single element, so Results[0] holds the array and Results
      // itself always has length one.
      Renmevik.DCPSecurity.Base.ChannelAndCollectionAccessInfo[] returnValue = this.EndGetMySubscriptions(result);
      return new object[] { returnValue };
    }

    private void OnGetMySubscriptionsCompleted(object state)
    {
      if (this.GetMySubscriptionsCompleted != null)
      {
        InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
        // Passes the single-element Results on to the typed args. If the service call failed,
        // Error is set instead.
        this.GetMySubscriptionsCompleted(this, new GetMySubscriptionsCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
      }
    }

    public void GetMySubscriptionsAsync(int startIndex, int endIndex, Renmevik.DCPSecurity.Base.ChannelAndCollectionAccessInfo.SortEnum sort, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
    {
      this.GetMySubscriptionsAsync(startIndex, endIndex, sort, securityToken, null);
    }

    public void GetMySubscriptionsAsync(int startIndex, int endIndex, Renmevik.DCPSecurity.Base.ChannelAndCollectionAccessInfo.SortEnum sort, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
    {
      if (this.onBeginGetMySubscriptionsDelegate == null)
        this.onBeginGetMySubscriptionsDelegate = new BeginOperationDelegate(this.OnBeginGetMySubscriptions);
      if (this.onEndGetMySubscriptionsDelegate == null)
        this.onEndGetMySubscriptionsDelegate = new EndOperationDelegate(this.OnEndGetMySubscriptions);
      if (this.onGetMySubscriptionsCompletedDelegate == null)
        this.onGetMySubscriptionsCompletedDelegate = new SendOrPostCallback(this.OnGetMySubscriptionsCompleted);
      // Packing order is startIndex, endIndex, sort, token, matching indices 0 to 3 in
      // OnBeginGetMySubscriptions. Changing the order or the parameter types requires changing the
      // unpacking casts to match.
      this.InvokeAsync(this.onBeginGetMySubscriptionsDelegate, new object[] { startIndex, endIndex, sort, securityToken }, this.onEndGetMySubscriptionsDelegate, this.onGetMySubscriptionsCompletedDelegate, userState);
    }
    #endregion

    #region GetChannelInfo
    /// <summary>
    /// Fetches basic information for one channel by its long identifier, using the session token,
    /// and waits for the reply.
    /// </summary>
    public Renmevik.Library.Base.ChannelBasic GetChannelInfo(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
    {
      return this.Channel.GetChannelInfo(channelId, securityToken);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public IAsyncResult BeginGetChannelInfo(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, AsyncCallback callback, object asyncState)
    {
      return this.Channel.BeginGetChannelInfo(channelId, securityToken, callback, asyncState);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public Renmevik.Library.Base.ChannelBasic EndGetChannelInfo(IAsyncResult result)
    {
      return this.Channel.EndGetChannelInfo(result);
    }

    private IAsyncResult OnBeginGetChannelInfo(object[] inValues, AsyncCallback callback, object asyncState)
    {
      // channelId was boxed as a long in GetChannelInfoAsync, so this long unboxing matches. For
      // example, 42 is boxed as 42L and read back as 42L. If the parameter were changed to int
      // while this cast stayed, the unboxing would throw.
      long channelId = (long)inValues[0];
      Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = (Renmevik.DCP.DCPSpecific.SessionSecurityToken)inValues[1];
      return this.BeginGetChannelInfo(channelId, securityToken, callback, asyncState);
    }

    private object[] OnEndGetChannelInfo(IAsyncResult result)
    {
      // The ChannelBasic reply, possibly null if the service returns none, is placed at index 0 of
      // the results array.
      Renmevik.Library.Base.ChannelBasic returnValue = this.EndGetChannelInfo(result);
      return new object[] { returnValue };
    }

    private void OnGetChannelInfoCompleted(object state)
    {
      if (this.GetChannelInfoCompleted != null)
      {
        InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
        // Raised on the captured synchronization context with the typed args. Nothing happens when
        // no handler is subscribed.
        this.GetChannelInfoCompleted(this, new GetChannelInfoCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
      }
    }

    public void GetChannelInfoAsync(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
    {
      this.GetChannelInfoAsync(channelId, securityToken, null);
    }

    public void GetChannelInfoAsync(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState)
    {
      if (this.onBeginGetChannelInfoDelegate == null)
        this.onBeginGetChannelInfoDelegate = new BeginOperationDelegate(this.OnBeginGetChannelInfo);
      if (this.onEndGetChannelInfoDelegate == null)
        this.onEndGetChannelInfoDelegate = new EndOperationDelegate(this.OnEndGetChannelInfo);
      if (this.onGetChannelInfoCompletedDelegate == null)
        this.onGetChannelInfoCompletedDelegate = new SendOrPostCallback(this.OnGetChannelInfoCompleted);
      // The channel id goes at index 0 and the token at index 1, the order read back by
      // OnBeginGetChannelInfo.
      this.InvokeAsync(this.onBeginGetChannelInfoDelegate, new object[] { channelId, securityToken }, this.onEndGetChannelInfoDelegate, this.onGetChannelInfoCompletedDelegate, userState);
    }
    #endregion

    #region CanInAppPurchase
    /// <summary>
    /// Blocking query that asks the service whether the product identified by inAppProductId may be
    /// bought, given the session token. It returns the boolean reply as is, and communication or
    /// fault exceptions reach the caller.
    /// </summary>
    public bool CanInAppPurchase(string inAppProductId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken)
    {
      return this.Channel.CanInAppPurchase(inAppProductId, securityToken);
    }
    #endregion
  }
}
