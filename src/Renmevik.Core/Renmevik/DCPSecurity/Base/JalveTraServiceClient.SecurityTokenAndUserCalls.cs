#pragma warning disable 1591

namespace Renmevik.DCPSecurity.Base {
    /// <remarks/>
    public partial class JalveTraServiceClient : System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>, Renmevik.DCPSecurity.Base.IJalveTraService {
        /// <summary>
        /// The Begin/End pairs follow the IAsyncResult pattern. Each End must get the IAsyncResult
        /// returned by its matching Begin on this client, and End rethrows any failure of the call.
        /// EditorBrowsable Advanced hides the pairs from default IntelliSense, so the event-based
        /// *Async methods are what callers see first.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateSecurityToken2(string accountPassword, string securityMagic, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateSecurityToken2(accountPassword, securityMagic, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndCreateSecurityToken2(System.IAsyncResult result) {
            return base.Channel.EndCreateSecurityToken2(result);
        }
        
        private System.IAsyncResult OnBeginCreateSecurityToken2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The positions in inValues must match the array built in CreateSecurityToken2Async:
            // index 0 is accountPassword and index 1 is securityMagic. Both are strings, so no
            // cast fails if the order drifts on one side. The values would simply reach the wrong
            // parameters.
            string accountPassword = ((string)(inValues[0]));
            string securityMagic = ((string)(inValues[1]));
            return this.BeginCreateSecurityToken2(accountPassword, securityMagic, callback, asyncState);
        }
        
        private object[] OnEndCreateSecurityToken2(System.IAsyncResult result) {
            // This one-element array is what CreateSecurityToken2CompletedEventArgs receives as
            // e.Results, with the returned string at index 0.
            string retVal = this.EndCreateSecurityToken2(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCreateSecurityToken2Completed(object state) {
            // With no subscriber, the result is dropped, and so is any error from the call.
            // e.Error reaches the caller only through this event, so a caller of
            // CreateSecurityToken2Async must subscribe before the call to see a failure.
            if ((this.CreateSecurityToken2Completed != null)) {
                // ClientBase passes an InvokeAsyncCompletedEventArgs as the state of every
                // completion it posts for InvokeAsync, so this cast holds for callbacks queued
                // there.
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateSecurityToken2Completed(this, new CreateSecurityToken2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CreateSecurityToken2Async(string accountPassword, string securityMagic) {
            // With a null userState, handlers of CreateSecurityToken2Completed cannot tell this
            // call apart from others in flight. Use the three-argument overload when several calls
            // may overlap.
            this.CreateSecurityToken2Async(accountPassword, securityMagic, null);
        }
        
        /// <remarks/>
        public void CreateSecurityToken2Async(string accountPassword, string securityMagic, object userState) {
            // The three delegates are built on first use and kept for the life of the client
            // instance. Later calls reuse them instead of allocating new ones each time.
            if ((this.onBeginCreateSecurityToken2Delegate == null)) {
                this.onBeginCreateSecurityToken2Delegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginCreateSecurityToken2);
            }
            if ((this.onEndCreateSecurityToken2Delegate == null)) {
                this.onEndCreateSecurityToken2Delegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndCreateSecurityToken2);
            }
            if ((this.onCreateSecurityToken2CompletedDelegate == null)) {
                this.onCreateSecurityToken2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateSecurityToken2Completed);
            }
            // InvokeAsync runs the begin delegate with this array and calls the end delegate when
            // the reply arrives. It then posts the completed delegate through the synchronization
            // context captured at this call. On a UI thread, that means
            // CreateSecurityToken2Completed is raised back on that thread.
            base.InvokeAsync(this.onBeginCreateSecurityToken2Delegate, new object[] {
                        accountPassword,
                        securityMagic}, this.onEndCreateSecurityToken2Delegate, this.onCreateSecurityToken2CompletedDelegate, userState);
        }
        
        /// <summary>
        /// This blocks until the service replies. A failure throws here, rather than arriving
        /// through RevokeSecurityTokenCompleted.
        /// </summary>
        public void RevokeSecurityToken(string account, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            base.Channel.RevokeSecurityToken(account, token);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRevokeSecurityToken(string account, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRevokeSecurityToken(account, token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRevokeSecurityToken(System.IAsyncResult result) {
            base.Channel.EndRevokeSecurityToken(result);
        }
        
        private System.IAsyncResult OnBeginRevokeSecurityToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string account = ((string)(inValues[0]));
            // Index 0 is the account and index 1 is the token, matching RevokeSecurityTokenAsync.
            // The types differ, so a swapped order throws InvalidCastException here.
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginRevokeSecurityToken(account, token, callback, asyncState);
        }
        
        private object[] OnEndRevokeSecurityToken(System.IAsyncResult result) {
            this.EndRevokeSecurityToken(result);
            // RevokeSecurityToken returns nothing, so there is nothing to pack. The null goes to
            // ClientBase as the results array. OnRevokeSecurityTokenCompleted never reads
            // e.Results; it builds a plain AsyncCompletedEventArgs instead.
            return null;
        }
        
        private void OnRevokeSecurityTokenCompleted(object state) {
            if ((this.RevokeSecurityTokenCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                // There is no Results to hand on, because the operation returns nothing.
                // Subscribers get only the error, the cancellation flag and the user state.
                this.RevokeSecurityTokenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RevokeSecurityTokenAsync(string account, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            this.RevokeSecurityTokenAsync(account, token, null);
        }
        
        /// <remarks/>
        public void RevokeSecurityTokenAsync(string account, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            // The delegates are cached per client as for the other operations. The end delegate
            // here is OnEndRevokeSecurityToken, which yields null results.
            if ((this.onBeginRevokeSecurityTokenDelegate == null)) {
                this.onBeginRevokeSecurityTokenDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginRevokeSecurityToken);
            }
            if ((this.onEndRevokeSecurityTokenDelegate == null)) {
                this.onEndRevokeSecurityTokenDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndRevokeSecurityToken);
            }
            if ((this.onRevokeSecurityTokenCompletedDelegate == null)) {
                this.onRevokeSecurityTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRevokeSecurityTokenCompleted);
            }
            base.InvokeAsync(this.onBeginRevokeSecurityTokenDelegate, new object[] {
                        account,
                        token}, this.onEndRevokeSecurityTokenDelegate, this.onRevokeSecurityTokenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This synchronous form holds the calling thread until the reply comes back over the
        /// channel and throws on failure. CreateSecurityTokenExtAsync instead reports failure in
        /// the completed event's Error.
        /// </summary>
        public string CreateSecurityTokenExt(string allTheStuff, string securityMagic) {
            return base.Channel.CreateSecurityTokenExt(allTheStuff, securityMagic);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateSecurityTokenExt(string allTheStuff, string securityMagic, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateSecurityTokenExt(allTheStuff, securityMagic, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndCreateSecurityTokenExt(System.IAsyncResult result) {
            return base.Channel.EndCreateSecurityTokenExt(result);
        }
        
        private System.IAsyncResult OnBeginCreateSecurityTokenExt(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // As in OnBeginCreateSecurityToken2, both slots are strings. A reorder here or in
            // CreateSecurityTokenExtAsync goes unnoticed at run time. Index 0 is allTheStuff and
            // index 1 is securityMagic.
            string allTheStuff = ((string)(inValues[0]));
            string securityMagic = ((string)(inValues[1]));
            return this.BeginCreateSecurityTokenExt(allTheStuff, securityMagic, callback, asyncState);
        }
        
        private object[] OnEndCreateSecurityTokenExt(System.IAsyncResult result) {
            string retVal = this.EndCreateSecurityTokenExt(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCreateSecurityTokenExtCompleted(object state) {
            // If CreateSecurityTokenExtCompleted has no subscriber, both the token string and any
            // error are discarded.
            if ((this.CreateSecurityTokenExtCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateSecurityTokenExtCompleted(this, new CreateSecurityTokenExtCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CreateSecurityTokenExtAsync(string allTheStuff, string securityMagic) {
            this.CreateSecurityTokenExtAsync(allTheStuff, securityMagic, null);
        }
        
        /// <remarks/>
        public void CreateSecurityTokenExtAsync(string allTheStuff, string securityMagic, object userState) {
            if ((this.onBeginCreateSecurityTokenExtDelegate == null)) {
                this.onBeginCreateSecurityTokenExtDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginCreateSecurityTokenExt);
            }
            if ((this.onEndCreateSecurityTokenExtDelegate == null)) {
                this.onEndCreateSecurityTokenExtDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndCreateSecurityTokenExt);
            }
            if ((this.onCreateSecurityTokenExtCompletedDelegate == null)) {
                this.onCreateSecurityTokenExtCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateSecurityTokenExtCompleted);
            }
            // The order allTheStuff then securityMagic must stay in step with
            // OnBeginCreateSecurityTokenExt.
            base.InvokeAsync(this.onBeginCreateSecurityTokenExtDelegate, new object[] {
                        allTheStuff,
                        securityMagic}, this.onEndCreateSecurityTokenExtDelegate, this.onCreateSecurityTokenExtCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This blocks the caller until the reply arrives. It is the synchronous counterpart of
        /// CreateAutomaticSecurityTokenExtAsync.
        /// </summary>
        public string CreateAutomaticSecurityTokenExt(string allTheStuff, string securityMagic) {
            return base.Channel.CreateAutomaticSecurityTokenExt(allTheStuff, securityMagic);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateAutomaticSecurityTokenExt(string allTheStuff, string securityMagic, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateAutomaticSecurityTokenExt(allTheStuff, securityMagic, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndCreateAutomaticSecurityTokenExt(System.IAsyncResult result) {
            return base.Channel.EndCreateAutomaticSecurityTokenExt(result);
        }
        
        private System.IAsyncResult OnBeginCreateAutomaticSecurityTokenExt(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Index 0 is allTheStuff and index 1 is securityMagic, matching
            // CreateAutomaticSecurityTokenExtAsync. Because the types are equal, a swapped order
            // would not be caught by the casts.
            string allTheStuff = ((string)(inValues[0]));
            string securityMagic = ((string)(inValues[1]));
            return this.BeginCreateAutomaticSecurityTokenExt(allTheStuff, securityMagic, callback, asyncState);
        }
        
        private object[] OnEndCreateAutomaticSecurityTokenExt(System.IAsyncResult result) {
            string retVal = this.EndCreateAutomaticSecurityTokenExt(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCreateAutomaticSecurityTokenExtCompleted(object state) {
            // The result and any error are lost when nothing is subscribed to
            // CreateAutomaticSecurityTokenExtCompleted.
            if ((this.CreateAutomaticSecurityTokenExtCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateAutomaticSecurityTokenExtCompleted(this, new CreateAutomaticSecurityTokenExtCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CreateAutomaticSecurityTokenExtAsync(string allTheStuff, string securityMagic) {
            this.CreateAutomaticSecurityTokenExtAsync(allTheStuff, securityMagic, null);
        }
        
        /// <remarks/>
        public void CreateAutomaticSecurityTokenExtAsync(string allTheStuff, string securityMagic, object userState) {
            if ((this.onBeginCreateAutomaticSecurityTokenExtDelegate == null)) {
                this.onBeginCreateAutomaticSecurityTokenExtDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginCreateAutomaticSecurityTokenExt);
            }
            if ((this.onEndCreateAutomaticSecurityTokenExtDelegate == null)) {
                this.onEndCreateAutomaticSecurityTokenExtDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndCreateAutomaticSecurityTokenExt);
            }
            if ((this.onCreateAutomaticSecurityTokenExtCompletedDelegate == null)) {
                this.onCreateAutomaticSecurityTokenExtCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateAutomaticSecurityTokenExtCompleted);
            }
            // The order allTheStuff then securityMagic must stay in step with
            // OnBeginCreateAutomaticSecurityTokenExt.
            base.InvokeAsync(this.onBeginCreateAutomaticSecurityTokenExtDelegate, new object[] {
                        allTheStuff,
                        securityMagic}, this.onEndCreateAutomaticSecurityTokenExtDelegate, this.onCreateAutomaticSecurityTokenExtCompletedDelegate, userState);
        }
        
        public UserInfo GetUserInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetUserInfo(securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserInfo(securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public UserInfo EndGetUserInfo(System.IAsyncResult result) {
            return base.Channel.EndGetUserInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetUserInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The operation takes one argument, so GetUserInfoAsync builds a one-element array and
            // the token is always at index 0.
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[0]));
            return this.BeginGetUserInfo(securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetUserInfo(System.IAsyncResult result) {
            UserInfo retVal = this.EndGetUserInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUserInfoCompleted(object state) {
            // Without a subscriber, the UserInfo and any error are dropped.
            if ((this.GetUserInfoCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserInfoCompleted(this, new GetUserInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetUserInfoAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetUserInfoAsync(securityToken, null);
        }
        
        /// <remarks/>
        public void GetUserInfoAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetUserInfoDelegate == null)) {
                this.onBeginGetUserInfoDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginGetUserInfo);
            }
            if ((this.onEndGetUserInfoDelegate == null)) {
                this.onEndGetUserInfoDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndGetUserInfo);
            }
            if ((this.onGetUserInfoCompletedDelegate == null)) {
                this.onGetUserInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserInfoCompleted);
            }
            // This one-element array must match OnBeginGetUserInfo, which reads only index 0.
            base.InvokeAsync(this.onBeginGetUserInfoDelegate, new object[] {
                        securityToken}, this.onEndGetUserInfoDelegate, this.onGetUserInfoCompletedDelegate, userState);
        }
        
        public UserPersonalChannelRelatedInfo GetUserPersonnalChannelRelatedInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetUserPersonnalChannelRelatedInfo(securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserPersonnalChannelRelatedInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserPersonnalChannelRelatedInfo(securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public UserPersonalChannelRelatedInfo EndGetUserPersonnalChannelRelatedInfo(System.IAsyncResult result) {
            return base.Channel.EndGetUserPersonnalChannelRelatedInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetUserPersonnalChannelRelatedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The token is the only argument, at index 0 of the array built in
            // GetUserPersonnalChannelRelatedInfoAsync.
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[0]));
            return this.BeginGetUserPersonnalChannelRelatedInfo(securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetUserPersonnalChannelRelatedInfo(System.IAsyncResult result) {
            UserPersonalChannelRelatedInfo retVal = this.EndGetUserPersonnalChannelRelatedInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUserPersonnalChannelRelatedInfoCompleted(object state) {
            if ((this.GetUserPersonnalChannelRelatedInfoCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserPersonnalChannelRelatedInfoCompleted(this, new GetUserPersonnalChannelRelatedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetUserPersonnalChannelRelatedInfoAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetUserPersonnalChannelRelatedInfoAsync(securityToken, null);
        }
        
        /// <remarks/>
        public void GetUserPersonnalChannelRelatedInfoAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetUserPersonnalChannelRelatedInfoDelegate == null)) {
                this.onBeginGetUserPersonnalChannelRelatedInfoDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginGetUserPersonnalChannelRelatedInfo);
            }
            if ((this.onEndGetUserPersonnalChannelRelatedInfoDelegate == null)) {
                this.onEndGetUserPersonnalChannelRelatedInfoDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndGetUserPersonnalChannelRelatedInfo);
            }
            if ((this.onGetUserPersonnalChannelRelatedInfoCompletedDelegate == null)) {
                this.onGetUserPersonnalChannelRelatedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserPersonnalChannelRelatedInfoCompleted);
            }
            // A single slot is used, which is what OnBeginGetUserPersonnalChannelRelatedInfo
            // unpacks.
            base.InvokeAsync(this.onBeginGetUserPersonnalChannelRelatedInfoDelegate, new object[] {
                        securityToken}, this.onEndGetUserPersonnalChannelRelatedInfoDelegate, this.onGetUserPersonnalChannelRelatedInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This blocks until the service returns the ChannelStatus for channelId and throws on
        /// failure.
        /// </summary>
        public ChannelStatus GetChannelStatus(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetChannelStatus(channelId, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetChannelStatus(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChannelStatus(channelId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ChannelStatus EndGetChannelStatus(System.IAsyncResult result) {
            return base.Channel.EndGetChannelStatus(result);
        }
        
        private System.IAsyncResult OnBeginGetChannelStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxing needs the exact boxed type. This works because GetChannelStatusAsync takes
            // a long, so the array holds a boxed long. If an int were boxed into that slot
            // instead, this cast would throw InvalidCastException.
            long channelId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetChannelStatus(channelId, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetChannelStatus(System.IAsyncResult result) {
            ChannelStatus retVal = this.EndGetChannelStatus(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetChannelStatusCompleted(object state) {
            if ((this.GetChannelStatusCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetChannelStatusCompleted(this, new GetChannelStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetChannelStatusAsync(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetChannelStatusAsync(channelId, securityToken, null);
        }
        
        /// <remarks/>
        public void GetChannelStatusAsync(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetChannelStatusDelegate == null)) {
                this.onBeginGetChannelStatusDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginGetChannelStatus);
            }
            if ((this.onEndGetChannelStatusDelegate == null)) {
                this.onEndGetChannelStatusDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndGetChannelStatus);
            }
            if ((this.onGetChannelStatusCompletedDelegate == null)) {
                this.onGetChannelStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChannelStatusCompleted);
            }
            // channelId is boxed here as a long, the exact type OnBeginGetChannelStatus unboxes.
            // Index 0 is channelId and index 1 is the token.
            base.InvokeAsync(this.onBeginGetChannelStatusDelegate, new object[] {
                        channelId,
                        securityToken}, this.onEndGetChannelStatusDelegate, this.onGetChannelStatusCompletedDelegate, userState);
        }
        
        public CreateChannelResult CreatePersonalChannel(CreateChannelRequest channelCreationInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.CreatePersonalChannel(channelCreationInfo, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreatePersonalChannel(CreateChannelRequest channelCreationInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreatePersonalChannel(channelCreationInfo, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CreateChannelResult EndCreatePersonalChannel(System.IAsyncResult result) {
            return base.Channel.EndCreatePersonalChannel(result);
        }
        
        private System.IAsyncResult OnBeginCreatePersonalChannel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Index 0 is the request and index 1 is the token, matching
            // CreatePersonalChannelAsync. Because the types differ, a changed order throws
            // InvalidCastException rather than passing silently.
            Renmevik.DCPSecurity.Base.CreateChannelRequest channelCreationInfo = ((Renmevik.DCPSecurity.Base.CreateChannelRequest)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginCreatePersonalChannel(channelCreationInfo, securityToken, callback, asyncState);
        }
        
        private object[] OnEndCreatePersonalChannel(System.IAsyncResult result) {
            CreateChannelResult retVal = this.EndCreatePersonalChannel(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCreatePersonalChannelCompleted(object state) {
            // The CreateChannelResult and any error reach the caller only through this event. With
            // no handler, they are discarded.
            if ((this.CreatePersonalChannelCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreatePersonalChannelCompleted(this, new CreatePersonalChannelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CreatePersonalChannelAsync(CreateChannelRequest channelCreationInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CreatePersonalChannelAsync(channelCreationInfo, securityToken, null);
        }
        
        /// <remarks/>
        public void CreatePersonalChannelAsync(CreateChannelRequest channelCreationInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginCreatePersonalChannelDelegate == null)) {
                this.onBeginCreatePersonalChannelDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginCreatePersonalChannel);
            }
            if ((this.onEndCreatePersonalChannelDelegate == null)) {
                this.onEndCreatePersonalChannelDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndCreatePersonalChannel);
            }
            if ((this.onCreatePersonalChannelCompletedDelegate == null)) {
                this.onCreatePersonalChannelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreatePersonalChannelCompleted);
            }
            // This order is the one OnBeginCreatePersonalChannel reads back by position.
            base.InvokeAsync(this.onBeginCreatePersonalChannelDelegate, new object[] {
                        channelCreationInfo,
                        securityToken}, this.onEndCreatePersonalChannelDelegate, this.onCreatePersonalChannelCompletedDelegate, userState);
        }
        
        public CreateCollectionResult CreateCollection(CreateCollectionRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.CreateCollection(request, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateCollection(CreateCollectionRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateCollection(request, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CreateCollectionResult EndCreateCollection(System.IAsyncResult result) {
            return base.Channel.EndCreateCollection(result);
        }
        
        private System.IAsyncResult OnBeginCreateCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Index 0 is the request and index 1 is the token, as built in CreateCollectionAsync.
            // A swapped order fails the casts.
            Renmevik.DCPSecurity.Base.CreateCollectionRequest request = ((Renmevik.DCPSecurity.Base.CreateCollectionRequest)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginCreateCollection(request, securityToken, callback, asyncState);
        }
        
        private object[] OnEndCreateCollection(System.IAsyncResult result) {
            CreateCollectionResult retVal = this.EndCreateCollection(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCreateCollectionCompleted(object state) {
            // With no subscriber to CreateCollectionCompleted, both the result and any error are
            // dropped.
            if ((this.CreateCollectionCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateCollectionCompleted(this, new CreateCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CreateCollectionAsync(CreateCollectionRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CreateCollectionAsync(request, securityToken, null);
        }
        
        /// <remarks/>
        public void CreateCollectionAsync(CreateCollectionRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginCreateCollectionDelegate == null)) {
                this.onBeginCreateCollectionDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginCreateCollection);
            }
            if ((this.onEndCreateCollectionDelegate == null)) {
                this.onEndCreateCollectionDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndCreateCollection);
            }
            if ((this.onCreateCollectionCompletedDelegate == null)) {
                this.onCreateCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateCollectionCompleted);
            }
            // This order must match the positional reads in OnBeginCreateCollection.
            base.InvokeAsync(this.onBeginCreateCollectionDelegate, new object[] {
                        request,
                        securityToken}, this.onEndCreateCollectionDelegate, this.onCreateCollectionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This blocks the caller until the CreatePersonalAccessResult arrives and throws on
        /// failure.
        /// </summary>
        public CreatePersonalAccessResult CreatePersonalAccess(CreatePersonalAccessRequest personalAccessRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            return base.Channel.CreatePersonalAccess(personalAccessRequest, token);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreatePersonalAccess(CreatePersonalAccessRequest personalAccessRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreatePersonalAccess(personalAccessRequest, token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CreatePersonalAccessResult EndCreatePersonalAccess(System.IAsyncResult result) {
            return base.Channel.EndCreatePersonalAccess(result);
        }
        
        private System.IAsyncResult OnBeginCreatePersonalAccess(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Index 0 is personalAccessRequest and index 1 is the token, in the order
            // CreatePersonalAccessAsync packs them.
            Renmevik.DCPSecurity.Base.CreatePersonalAccessRequest personalAccessRequest = ((Renmevik.DCPSecurity.Base.CreatePersonalAccessRequest)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginCreatePersonalAccess(personalAccessRequest, token, callback, asyncState);
        }
        
        private object[] OnEndCreatePersonalAccess(System.IAsyncResult result) {
            CreatePersonalAccessResult retVal = this.EndCreatePersonalAccess(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCreatePersonalAccessCompleted(object state) {
            // Errors from CreatePersonalAccess reach the caller only through this event, so an
            // unsubscribed call drops them.
            if ((this.CreatePersonalAccessCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreatePersonalAccessCompleted(this, new CreatePersonalAccessCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CreatePersonalAccessAsync(CreatePersonalAccessRequest personalAccessRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            // This passes a null userState, so handlers cannot tell overlapping
            // CreatePersonalAccess calls apart by their user state.
            this.CreatePersonalAccessAsync(personalAccessRequest, token, null);
        }
    }
}

#pragma warning restore 1591
