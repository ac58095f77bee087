/*
 * Wraps the remote device service's favorites, account, version and security-token operations in
 * up to three calling styles: a blocking call made straight on the shared channel, a Begin/End
 * pair over the channel's IAsyncResult pattern, and an event-based XxxAsync method. The
 * event-based path runs through ClientBase.InvokeAsync. The XxxAsync method packs its arguments
 * into an object array, and the private OnBeginXxx adapter unpacks them by position and calls
 * BeginXxx. OnEndXxx then calls EndXxx and wraps its return value in an array, and OnXxxCompleted
 * turns the completion state into the operation's event arguments and raises XxxCompleted. The
 * adapter delegates for each event-based operation live in instance fields, are created on first
 * use and are reused afterwards, and all calls share the one channel owned by the ClientBase.
 */
namespace Renmevik.SessionModel.WebSessionModel {
    using System;
    
    
    public partial class MobileDeviceServiceClient : System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>, Renmevik.SessionModel.WebSessionModel.IMobileDeviceService {
        
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts once a CountFavoriteDocument call
        /// finishes. InvokeAsync passes its own InvokeAsyncCompletedEventArgs as state, which is
        /// why the cast below holds. When no handler is attached, nothing is raised and the outcome
        /// of the call, including any error, is discarded.
        /// </summary>
        private void OnCountFavoriteDocumentCompleted(object state) {
            if ((this.CountFavoriteDocumentCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                // InvokeAsync posts this callback through the synchronization context that was
                // current when CountFavoriteDocumentAsync was called, so a caller on a UI thread
                // receives the event back on that thread. Results, Error, Cancelled and UserState
                // are copied over unchanged into the operation-specific event arguments.
                this.CountFavoriteDocumentCompleted(this, new CountFavoriteDocumentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so the handler sees e.UserState as null and cannot tell apart
        /// several concurrent count requests started through this overload.
        /// </summary>
        public void CountFavoriteDocumentAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            this.CountFavoriteDocumentAsync(token, null);
        }
        
        /// <summary>
        /// Returns as soon as the call is queued; the count arrives only through the
        /// CountFavoriteDocumentCompleted event, and userState is handed back unchanged in that
        /// event's arguments.
        /// </summary>
        public void CountFavoriteDocumentAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            // The three adapter delegates are built on the first call and cached in fields, so
            // later calls reuse the same instances instead of allocating new ones each time.
            if ((this.onBeginCountFavoriteDocumentDelegate == null)) {
                this.onBeginCountFavoriteDocumentDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate(this.OnBeginCountFavoriteDocument);
            }
            if ((this.onEndCountFavoriteDocumentDelegate == null)) {
                this.onEndCountFavoriteDocumentDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate(this.OnEndCountFavoriteDocument);
            }
            if ((this.onCountFavoriteDocumentCompletedDelegate == null)) {
                this.onCountFavoriteDocumentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCountFavoriteDocumentCompleted);
            }
            // The token goes in slot 0 of the argument array. The begin adapter reads the token
            // from that same slot, so the packing order here and the unpacking order there must
            // stay in step.
            base.InvokeAsync(this.onBeginCountFavoriteDocumentDelegate, new object[] {
                        token}, this.onEndCountFavoriteDocumentDelegate, this.onCountFavoriteDocumentCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the service replies. Communication failures and service
        /// faults surface as exceptions from this call rather than as a null array.
        /// </summary>
        public Renmevik.Library.Base.DCPReference[] GetFavoriteDocumentList(Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            return base.Channel.GetFavoriteDocumentList(token);
        }
        
        /// <summary>
        /// Hidden from IntelliSense by EditorBrowsableState.Advanced. The callback fires when the
        /// reply is ready, and the returned IAsyncResult must then be passed to
        /// EndGetFavoriteDocumentList to obtain the array or the exception.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFavoriteDocumentList(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFavoriteDocumentList(token, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BeginGetFavoriteDocumentList. It blocks if the reply has not
        /// yet arrived, and it rethrows any failure of the remote call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.DCPReference[] EndGetFavoriteDocumentList(System.IAsyncResult result) {
            return base.Channel.EndGetFavoriteDocumentList(result);
        }
        
        /// <summary>
        /// Adapter invoked by InvokeAsync with the array built in GetFavoriteDocumentListAsync, so
        /// slot 0 holds the token. If an object of another type were packed there, the cast would
        /// throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetFavoriteDocumentList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[0]));
            return this.BeginGetFavoriteDocumentList(token, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single return value in a one-element array, which becomes e.Results in
        /// OnGetFavoriteDocumentListCompleted. An exception thrown by EndGetFavoriteDocumentList
        /// here is caught by InvokeAsync and reported through e.Error instead of propagating to the
        /// caller.
        /// </summary>
        private object[] OnEndGetFavoriteDocumentList(System.IAsyncResult result) {
            Renmevik.Library.Base.DCPReference[] retVal = this.EndGetFavoriteDocumentList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Posted back by InvokeAsync when the call finishes. It converts the generic completion
        /// state into GetFavoriteDocumentListCompletedEventArgs, whose Results is the array
        /// returned by OnEndGetFavoriteDocumentList.
        /// </summary>
        private void OnGetFavoriteDocumentListCompleted(object state) {
            if ((this.GetFavoriteDocumentListCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFavoriteDocumentListCompleted(this, new GetFavoriteDocumentListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the request with a null userState, so handlers cannot use UserState to match
        /// replies to requests.
        /// </summary>
        public void GetFavoriteDocumentListAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            this.GetFavoriteDocumentListAsync(token, null);
        }
        
        /// <summary>
        /// Returns immediately; the document references arrive through
        /// GetFavoriteDocumentListCompleted on the caller's synchronization context.
        /// </summary>
        public void GetFavoriteDocumentListAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            // Delegates are created on first use and reused afterwards; each one wraps the
            // matching private adapter method below.
            if ((this.onBeginGetFavoriteDocumentListDelegate == null)) {
                this.onBeginGetFavoriteDocumentListDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetFavoriteDocumentList);
            }
            if ((this.onEndGetFavoriteDocumentListDelegate == null)) {
                this.onEndGetFavoriteDocumentListDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate(this.OnEndGetFavoriteDocumentList);
            }
            if ((this.onGetFavoriteDocumentListCompletedDelegate == null)) {
                this.onGetFavoriteDocumentListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFavoriteDocumentListCompleted);
            }
            // The token is packed into slot 0, matching the index that
            // OnBeginGetFavoriteDocumentList reads.
            base.InvokeAsync(this.onBeginGetFavoriteDocumentListDelegate, new object[] {
                        token}, this.onEndGetFavoriteDocumentListDelegate, this.onGetFavoriteDocumentListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Both the request and the reply are plain strings, and this client forwards them
        /// unchanged; any format inside them is agreed between the caller and the service.
        /// </summary>
        public string CreateAccount(string createAccountRequest, string securityMagic) {
            return base.Channel.CreateAccount(createAccountRequest, securityMagic);
        }
        
        /// <summary>
        /// Starts the account creation over the channel's asynchronous pattern; EndCreateAccount
        /// must be called with the returned IAsyncResult to get the reply string.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateAccount(string createAccountRequest, string securityMagic, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateAccount(createAccountRequest, securityMagic, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the reply is available and rethrows any failure of the remote call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndCreateAccount(System.IAsyncResult result) {
            return base.Channel.EndCreateAccount(result);
        }
        
        /// <summary>
        /// Both slots hold strings, so if the packing order in CreateAccountAsync ever differed
        /// from the order read here, the casts would still succeed but the two values would reach
        /// the service in swapped parameters.
        /// </summary>
        private System.IAsyncResult OnBeginCreateAccount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string createAccountRequest = ((string)(inValues[0]));
            string securityMagic = ((string)(inValues[1]));
            return this.BeginCreateAccount(createAccountRequest, securityMagic, callback, asyncState);
        }
        
        /// <summary>
        /// The reply string becomes the only element of e.Results for the completion event.
        /// </summary>
        private object[] OnEndCreateAccount(System.IAsyncResult result) {
            string retVal = this.EndCreateAccount(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Skipped entirely when nobody subscribes to CreateAccountCompleted, in which case the
        /// reply and any error are dropped.
        /// </summary>
        private void OnCreateAccountCompleted(object state) {
            if ((this.CreateAccountCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateAccountCompleted(this, new CreateAccountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that supplies a null userState.
        /// </summary>
        public void CreateAccountAsync(string createAccountRequest, string securityMagic) {
            this.CreateAccountAsync(createAccountRequest, securityMagic, null);
        }
        
        /// <summary>
        /// Returns without waiting; the reply string comes back through CreateAccountCompleted.
        /// </summary>
        public void CreateAccountAsync(string createAccountRequest, string securityMagic, object userState) {
            if ((this.onBeginCreateAccountDelegate == null)) {
                this.onBeginCreateAccountDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate(this.OnBeginCreateAccount);
            }
            if ((this.onEndCreateAccountDelegate == null)) {
                this.onEndCreateAccountDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate(this.OnEndCreateAccount);
            }
            if ((this.onCreateAccountCompletedDelegate == null)) {
                this.onCreateAccountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateAccountCompleted);
            }
            // Slot 0 holds createAccountRequest and slot 1 holds securityMagic, in the same order
            // that OnBeginCreateAccount unpacks them.
            base.InvokeAsync(this.onBeginCreateAccountDelegate, new object[] {
                        createAccountRequest,
                        securityMagic}, this.onEndCreateAccountDelegate, this.onCreateAccountCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes no arguments, so it can be called before any token has been obtained.
        /// </summary>
        public string GetServiceVersion() {
            return base.Channel.GetServiceVersion();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServiceVersion(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetServiceVersion(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetServiceVersion(System.IAsyncResult result) {
            return base.Channel.EndGetServiceVersion(result);
        }
        
        /// <summary>
        /// inValues is ignored here because GetServiceVersionAsync passes null for it; this adapter
        /// must not index into that argument.
        /// </summary>
        private System.IAsyncResult OnBeginGetServiceVersion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetServiceVersion(callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the version string as the single result element.
        /// </summary>
        private object[] OnEndGetServiceVersion(System.IAsyncResult result) {
            string retVal = this.EndGetServiceVersion(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetServiceVersionCompleted with the wrapped result, or with the error captured
        /// while ending the call.
        /// </summary>
        private void OnGetServiceVersionCompleted(object state) {
            if ((this.GetServiceVersionCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetServiceVersionCompleted(this, new GetServiceVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Supplies a null userState.
        /// </summary>
        public void GetServiceVersionAsync() {
            this.GetServiceVersionAsync(null);
        }
        
        /// <summary>
        /// Returns immediately; the version string arrives through GetServiceVersionCompleted.
        /// </summary>
        public void GetServiceVersionAsync(object userState) {
            if ((this.onBeginGetServiceVersionDelegate == null)) {
                this.onBeginGetServiceVersionDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetServiceVersion);
            }
            if ((this.onEndGetServiceVersionDelegate == null)) {
                this.onEndGetServiceVersionDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate(this.OnEndGetServiceVersion);
            }
            if ((this.onGetServiceVersionCompletedDelegate == null)) {
                this.onGetServiceVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServiceVersionCompleted);
            }
            // Null is passed as the argument array because the operation takes no inputs and
            // OnBeginGetServiceVersion reads none.
            base.InvokeAsync(this.onBeginGetServiceVersionDelegate, null, this.onEndGetServiceVersionDelegate, this.onGetServiceVersionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns a SessionSecurityToken object directly, with no credentials sent, unlike the
        /// CreateXxx token calls further down that take a password or credential string.
        /// </summary>
        public Renmevik.DCP.DCPSpecific.SessionSecurityToken GetAnonymousToken() {
            return base.Channel.GetAnonymousToken();
        }
        
        /// <summary>
        /// Begins the anonymous token request; pair it with EndGetAnonymousToken.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAnonymousToken(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAnonymousToken(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.DCP.DCPSpecific.SessionSecurityToken EndGetAnonymousToken(System.IAsyncResult result) {
            // Returns the token object or rethrows the failure of the remote call.
            return base.Channel.EndGetAnonymousToken(result);
        }
        
        /// <summary>
        /// Like the version adapter, it ignores inValues, which GetAnonymousTokenAsync passes as
        /// null.
        /// </summary>
        private System.IAsyncResult OnBeginGetAnonymousToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetAnonymousToken(callback, asyncState);
        }
        
        /// <summary>
        /// The token object becomes the single entry in e.Results.
        /// </summary>
        private object[] OnEndGetAnonymousToken(System.IAsyncResult result) {
            Renmevik.DCP.DCPSpecific.SessionSecurityToken retVal = this.EndGetAnonymousToken(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetAnonymousTokenCompleted only when a handler is attached; otherwise the token
        /// is discarded.
        /// </summary>
        private void OnGetAnonymousTokenCompleted(object state) {
            if ((this.GetAnonymousTokenCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAnonymousTokenCompleted(this, new GetAnonymousTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Supplies a null userState.
        /// </summary>
        public void GetAnonymousTokenAsync() {
            this.GetAnonymousTokenAsync(null);
        }
        
        /// <summary>
        /// Returns at once; the token arrives through GetAnonymousTokenCompleted on the caller's
        /// synchronization context.
        /// </summary>
        public void GetAnonymousTokenAsync(object userState) {
            if ((this.onBeginGetAnonymousTokenDelegate == null)) {
                this.onBeginGetAnonymousTokenDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetAnonymousToken);
            }
            if ((this.onEndGetAnonymousTokenDelegate == null)) {
                this.onEndGetAnonymousTokenDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate(this.OnEndGetAnonymousToken);
            }
            if ((this.onGetAnonymousTokenCompletedDelegate == null)) {
                this.onGetAnonymousTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAnonymousTokenCompleted);
            }
            // No arguments are sent, so the argument array is null.
            base.InvokeAsync(this.onBeginGetAnonymousTokenDelegate, null, this.onEndGetAnonymousTokenDelegate, this.onGetAnonymousTokenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns a SessionSecurityToken object, whereas CreateSecurityToken2 takes the same two
        /// strings and returns a string instead.
        /// </summary>
        public Renmevik.DCP.DCPSpecific.SessionSecurityToken CreateSecurityToken(string accountPassword, string securityMagic) {
            return base.Channel.CreateSecurityToken(accountPassword, securityMagic);
        }
        
        /// <summary>
        /// Starts the token request; EndCreateSecurityToken yields the token object.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateSecurityToken(string accountPassword, string securityMagic, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateSecurityToken(accountPassword, securityMagic, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.DCP.DCPSpecific.SessionSecurityToken EndCreateSecurityToken(System.IAsyncResult result) {
            return base.Channel.EndCreateSecurityToken(result);
        }
        
        /// <summary>
        /// Slot 0 is accountPassword and slot 1 is securityMagic; because both are strings, a
        /// mismatch with the packing order would go undetected by the casts.
        /// </summary>
        private System.IAsyncResult OnBeginCreateSecurityToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accountPassword = ((string)(inValues[0]));
            string securityMagic = ((string)(inValues[1]));
            return this.BeginCreateSecurityToken(accountPassword, securityMagic, callback, asyncState);
        }
        
        /// <summary>
        /// The token object becomes the single result element.
        /// </summary>
        private object[] OnEndCreateSecurityToken(System.IAsyncResult result) {
            Renmevik.DCP.DCPSpecific.SessionSecurityToken retVal = this.EndCreateSecurityToken(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CreateSecurityTokenCompleted, carrying either the token in Results or the failure
        /// in Error.
        /// </summary>
        private void OnCreateSecurityTokenCompleted(object state) {
            if ((this.CreateSecurityTokenCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateSecurityTokenCompleted(this, new CreateSecurityTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Supplies a null userState.
        /// </summary>
        public void CreateSecurityTokenAsync(string accountPassword, string securityMagic) {
            this.CreateSecurityTokenAsync(accountPassword, securityMagic, null);
        }
        
        /// <summary>
        /// Returns immediately; the token arrives through CreateSecurityTokenCompleted.
        /// </summary>
        public void CreateSecurityTokenAsync(string accountPassword, string securityMagic, object userState) {
            if ((this.onBeginCreateSecurityTokenDelegate == null)) {
                this.onBeginCreateSecurityTokenDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate(this.OnBeginCreateSecurityToken);
            }
            if ((this.onEndCreateSecurityTokenDelegate == null)) {
                this.onEndCreateSecurityTokenDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate(this.OnEndCreateSecurityToken);
            }
            if ((this.onCreateSecurityTokenCompletedDelegate == null)) {
                this.onCreateSecurityTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateSecurityTokenCompleted);
            }
            // Packs accountPassword first and securityMagic second, matching
            // OnBeginCreateSecurityToken.
            base.InvokeAsync(this.onBeginCreateSecurityTokenDelegate, new object[] {
                        accountPassword,
                        securityMagic}, this.onEndCreateSecurityTokenDelegate, this.onCreateSecurityTokenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes the same inputs as CreateSecurityToken but returns the reply as a string rather
        /// than a SessionSecurityToken object.
        /// </summary>
        public string CreateSecurityToken2(string accountPassword, string securityMagic) {
            return base.Channel.CreateSecurityToken2(accountPassword, securityMagic);
        }
        
        /// <summary>
        /// Starts the call; EndCreateSecurityToken2 yields the reply string.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateSecurityToken2(string accountPassword, string securityMagic, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateSecurityToken2(accountPassword, securityMagic, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndCreateSecurityToken2(System.IAsyncResult result) {
            return base.Channel.EndCreateSecurityToken2(result);
        }
        
        /// <summary>
        /// Reads accountPassword from slot 0 and securityMagic from slot 1, in the order
        /// CreateSecurityToken2Async packs them.
        /// </summary>
        private System.IAsyncResult OnBeginCreateSecurityToken2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accountPassword = ((string)(inValues[0]));
            string securityMagic = ((string)(inValues[1]));
            return this.BeginCreateSecurityToken2(accountPassword, securityMagic, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the reply string as the single result element.
        /// </summary>
        private object[] OnEndCreateSecurityToken2(System.IAsyncResult result) {
            string retVal = this.EndCreateSecurityToken2(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CreateSecurityToken2Completed with the wrapped reply or the captured error.
        /// </summary>
        private void OnCreateSecurityToken2Completed(object state) {
            if ((this.CreateSecurityToken2Completed != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateSecurityToken2Completed(this, new CreateSecurityToken2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Supplies a null userState.
        /// </summary>
        public void CreateSecurityToken2Async(string accountPassword, string securityMagic) {
            this.CreateSecurityToken2Async(accountPassword, securityMagic, null);
        }
        
        /// <summary>
        /// Returns immediately; the reply arrives through CreateSecurityToken2Completed.
        /// </summary>
        public void CreateSecurityToken2Async(string accountPassword, string securityMagic, object userState) {
            if ((this.onBeginCreateSecurityToken2Delegate == null)) {
                this.onBeginCreateSecurityToken2Delegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate(this.OnBeginCreateSecurityToken2);
            }
            if ((this.onEndCreateSecurityToken2Delegate == null)) {
                this.onEndCreateSecurityToken2Delegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate(this.OnEndCreateSecurityToken2);
            }
            if ((this.onCreateSecurityToken2CompletedDelegate == null)) {
                this.onCreateSecurityToken2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateSecurityToken2Completed);
            }
            // Slot order here must match the reads in OnBeginCreateSecurityToken2.
            base.InvokeAsync(this.onBeginCreateSecurityToken2Delegate, new object[] {
                        accountPassword,
                        securityMagic}, this.onEndCreateSecurityToken2Delegate, this.onCreateSecurityToken2CompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends two strings and receives a string, all forwarded unchanged by this client.
        /// </summary>
        public string CreateExternalLoginSecurityToken(string credentials, string magicGlue) {
            return base.Channel.CreateExternalLoginSecurityToken(credentials, magicGlue);
        }
        
        /// <summary>
        /// Starts the call; EndCreateExternalLoginSecurityToken yields the reply string.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateExternalLoginSecurityToken(string credentials, string magicGlue, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateExternalLoginSecurityToken(credentials, magicGlue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndCreateExternalLoginSecurityToken(System.IAsyncResult result) {
            return base.Channel.EndCreateExternalLoginSecurityToken(result);
        }
        
        /// <summary>
        /// credentials is in slot 0 and magicGlue in slot 1, matching the packing order in
        /// CreateExternalLoginSecurityTokenAsync.
        /// </summary>
        private System.IAsyncResult OnBeginCreateExternalLoginSecurityToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string credentials = ((string)(inValues[0]));
            string magicGlue = ((string)(inValues[1]));
            return this.BeginCreateExternalLoginSecurityToken(credentials, magicGlue, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the reply string as the single result element.
        /// </summary>
        private object[] OnEndCreateExternalLoginSecurityToken(System.IAsyncResult result) {
            string retVal = this.EndCreateExternalLoginSecurityToken(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CreateExternalLoginSecurityTokenCompleted when a handler is attached.
        /// </summary>
        private void OnCreateExternalLoginSecurityTokenCompleted(object state) {
            if ((this.CreateExternalLoginSecurityTokenCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateExternalLoginSecurityTokenCompleted(this, new CreateExternalLoginSecurityTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Supplies a null userState.
        /// </summary>
        public void CreateExternalLoginSecurityTokenAsync(string credentials, string magicGlue) {
            this.CreateExternalLoginSecurityTokenAsync(credentials, magicGlue, null);
        }
        
        /// <summary>
        /// Returns immediately; the reply arrives through
        /// CreateExternalLoginSecurityTokenCompleted.
        /// </summary>
        public void CreateExternalLoginSecurityTokenAsync(string credentials, string magicGlue, object userState) {
            if ((this.onBeginCreateExternalLoginSecurityTokenDelegate == null)) {
                this.onBeginCreateExternalLoginSecurityTokenDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate(this.OnBeginCreateExternalLoginSecurityToken);
            }
            if ((this.onEndCreateExternalLoginSecurityTokenDelegate == null)) {
                this.onEndCreateExternalLoginSecurityTokenDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate(this.OnEndCreateExternalLoginSecurityToken);
            }
            if ((this.onCreateExternalLoginSecurityTokenCompletedDelegate == null)) {
                this.onCreateExternalLoginSecurityTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateExternalLoginSecurityTokenCompleted);
            }
            // Packs credentials then magicGlue; both are strings, so the order cannot be checked
            // by the casts in the adapter.
            base.InvokeAsync(this.onBeginCreateExternalLoginSecurityTokenDelegate, new object[] {
                        credentials,
                        magicGlue}, this.onEndCreateExternalLoginSecurityTokenDelegate, this.onCreateExternalLoginSecurityTokenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends data and magicGlue as strings and returns the service's string reply unchanged.
        /// </summary>
        public string CreateAutomaticSecurityToken(string data, string magicGlue) {
            return base.Channel.CreateAutomaticSecurityToken(data, magicGlue);
        }
        
        /// <summary>
        /// Starts the call; EndCreateAutomaticSecurityToken yields the reply string.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateAutomaticSecurityToken(string data, string magicGlue, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateAutomaticSecurityToken(data, magicGlue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndCreateAutomaticSecurityToken(System.IAsyncResult result) {
            return base.Channel.EndCreateAutomaticSecurityToken(result);
        }
        
        /// <summary>
        /// data is in slot 0 and magicGlue in slot 1, matching CreateAutomaticSecurityTokenAsync.
        /// </summary>
        private System.IAsyncResult OnBeginCreateAutomaticSecurityToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string data = ((string)(inValues[0]));
            string magicGlue = ((string)(inValues[1]));
            return this.BeginCreateAutomaticSecurityToken(data, magicGlue, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the reply string as the single result element.
        /// </summary>
        private object[] OnEndCreateAutomaticSecurityToken(System.IAsyncResult result) {
            string retVal = this.EndCreateAutomaticSecurityToken(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CreateAutomaticSecurityTokenCompleted with the wrapped reply or the captured
        /// error.
        /// </summary>
        private void OnCreateAutomaticSecurityTokenCompleted(object state) {
            if ((this.CreateAutomaticSecurityTokenCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateAutomaticSecurityTokenCompleted(this, new CreateAutomaticSecurityTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Supplies a null userState.
        /// </summary>
        public void CreateAutomaticSecurityTokenAsync(string data, string magicGlue) {
            this.CreateAutomaticSecurityTokenAsync(data, magicGlue, null);
        }
        
        /// <summary>
        /// Returns immediately; the reply arrives through CreateAutomaticSecurityTokenCompleted.
        /// </summary>
        public void CreateAutomaticSecurityTokenAsync(string data, string magicGlue, object userState) {
            if ((this.onBeginCreateAutomaticSecurityTokenDelegate == null)) {
                this.onBeginCreateAutomaticSecurityTokenDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate(this.OnBeginCreateAutomaticSecurityToken);
            }
            if ((this.onEndCreateAutomaticSecurityTokenDelegate == null)) {
                this.onEndCreateAutomaticSecurityTokenDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate(this.OnEndCreateAutomaticSecurityToken);
            }
            if ((this.onCreateAutomaticSecurityTokenCompletedDelegate == null)) {
                this.onCreateAutomaticSecurityTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateAutomaticSecurityTokenCompleted);
            }
            // Packs data then magicGlue, in the order the begin adapter reads them.
            base.InvokeAsync(this.onBeginCreateAutomaticSecurityTokenDelegate, new object[] {
                        data,
                        magicGlue}, this.onEndCreateAutomaticSecurityTokenDelegate, this.onCreateAutomaticSecurityTokenCompletedDelegate, userState);
        }

        /// <summary>
        /// Returns nothing, so a successful upgrade is signalled only by the absence of an
        /// exception.
        /// </summary>
        public void UpgradeSecurityTokenWithLimitedAccess(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, Renmevik.DCPSecurity.Base.LimitedAccessRequest limitedAccessRequest) {
            base.Channel.UpgradeSecurityTokenWithLimitedAccess(token, limitedAccessRequest);
        }

        /// <summary>
        /// Starts the upgrade; EndUpgradeSecurityTokenWithLimitedAccess must still be called to
        /// observe any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpgradeSecurityTokenWithLimitedAccess(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, Renmevik.DCPSecurity.Base.LimitedAccessRequest limitedAccessRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpgradeSecurityTokenWithLimitedAccess(token, limitedAccessRequest, callback, asyncState);
        }

        /// <summary>
        /// Has no result to return, but it still rethrows an error from the remote call, which is
        /// its only way of reporting failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpgradeSecurityTokenWithLimitedAccess(System.IAsyncResult result) {
            base.Channel.EndUpgradeSecurityTokenWithLimitedAccess(result);
        }

        /// <summary>
        /// Slot 0 is the token and slot 1 is the limited access request; unlike the string-only
        /// operations, a swapped order here would fail at the casts because the two types differ.
        /// </summary>
        private System.IAsyncResult OnBeginUpgradeSecurityTokenWithLimitedAccess(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[0]));
            Renmevik.DCPSecurity.Base.LimitedAccessRequest limitedAccessRequest = ((Renmevik.DCPSecurity.Base.LimitedAccessRequest)(inValues[1]));
            return this.BeginUpgradeSecurityTokenWithLimitedAccess(token, limitedAccessRequest, callback, asyncState);
        }

        /// <summary>
        /// Returns null because the operation has no result. The completion handler does not read
        /// Results, so nothing is lost.
        /// </summary>
        private object[] OnEndUpgradeSecurityTokenWithLimitedAccess(System.IAsyncResult result) {
            this.EndUpgradeSecurityTokenWithLimitedAccess(result);
            return null;
        }

        /// <summary>
        /// Raises UpgradeSecurityTokenWithLimitedAccessCompleted once the call has finished, or
        /// does nothing when no handler is attached.
        /// </summary>
        private void OnUpgradeSecurityTokenWithLimitedAccessCompleted(object state) {
            if ((this.UpgradeSecurityTokenWithLimitedAccessCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                // Uses the plain AsyncCompletedEventArgs, so the handler learns only whether the
                // call failed or was cancelled and which userState it carried.
                this.UpgradeSecurityTokenWithLimitedAccessCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Supplies a null userState.
        /// </summary>
        public void UpgradeSecurityTokenWithLimitedAccessAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, Renmevik.DCPSecurity.Base.LimitedAccessRequest limitedAccessRequest) {
            this.UpgradeSecurityTokenWithLimitedAccessAsync(token, limitedAccessRequest, null);
        }

        /// <summary>
        /// Returns immediately; completion is reported through
        /// UpgradeSecurityTokenWithLimitedAccessCompleted.
        /// </summary>
        public void UpgradeSecurityTokenWithLimitedAccessAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, Renmevik.DCPSecurity.Base.LimitedAccessRequest limitedAccessRequest, object userState) {
            if ((this.onBeginUpgradeSecurityTokenWithLimitedAccessDelegate == null)) {
                this.onBeginUpgradeSecurityTokenWithLimitedAccessDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate(this.OnBeginUpgradeSecurityTokenWithLimitedAccess);
            }
            if ((this.onEndUpgradeSecurityTokenWithLimitedAccessDelegate == null)) {
                this.onEndUpgradeSecurityTokenWithLimitedAccessDelegate = new System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate(this.OnEndUpgradeSecurityTokenWithLimitedAccess);
            }
            if ((this.onUpgradeSecurityTokenWithLimitedAccessCompletedDelegate == null)) {
                this.onUpgradeSecurityTokenWithLimitedAccessCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpgradeSecurityTokenWithLimitedAccessCompleted);
            }
            // Packs the token first and the request second, matching
            // OnBeginUpgradeSecurityTokenWithLimitedAccess.
            base.InvokeAsync(this.onBeginUpgradeSecurityTokenWithLimitedAccessDelegate, new object[] {
                        token,
                        limitedAccessRequest}, this.onEndUpgradeSecurityTokenWithLimitedAccessDelegate, this.onUpgradeSecurityTokenWithLimitedAccessCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the account, app info and token in a single call and returns nothing; failure
        /// surfaces only as an exception.
        /// </summary>
        public void RevokeSecurityToken(string account, Renmevik.DCPSecurity.Base.ClientAppInfo appInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            base.Channel.RevokeSecurityToken(account, appInfo, token);
        }
        
        /// <summary>
        /// Starts the revocation; EndRevokeSecurityToken must be called to observe any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRevokeSecurityToken(string account, Renmevik.DCPSecurity.Base.ClientAppInfo appInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRevokeSecurityToken(account, appInfo, token, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any error from the remote call; there is no return value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRevokeSecurityToken(System.IAsyncResult result) {
            base.Channel.EndRevokeSecurityToken(result);
        }
        
        /// <summary>
        /// Reads account from slot 0, appInfo from slot 1 and token from slot 2, so any argument
        /// array handed to this adapter must use that order.
        /// </summary>
        private System.IAsyncResult OnBeginRevokeSecurityToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string account = ((string)(inValues[0]));
            Renmevik.DCPSecurity.Base.ClientAppInfo appInfo = ((Renmevik.DCPSecurity.Base.ClientAppInfo)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginRevokeSecurityToken(account, appInfo, token, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because revocation produces no result to place in e.Results.
        /// </summary>
        private object[] OnEndRevokeSecurityToken(System.IAsyncResult result) {
            this.EndRevokeSecurityToken(result);
            return null;
        }
    }
}
