/*
 * Exposes the mobile device service's purchase, receipt, user-info, channel and collection
 * operations as client calls that forward to the WCF channel proxy held by ClientBase. An
 * operation comes in up to three forms: a blocking call, a Begin/End pair in the IAsyncResult
 * pattern, and an event-based Async method. The event-based form boxes its arguments into an
 * object array and hands it, with three lazily cached delegates, to ClientBase.InvokeAsync.
 * InvokeAsync calls the matching OnBegin and OnEnd helpers, then posts the OnXxxCompleted helper,
 * which raises the Completed event with the result, error, cancellation flag and user state.
 */
namespace Renmevik.SessionModel.WebSessionModel {
    using System;
    
    
    public partial class MobileDeviceServiceClient : System.ServiceModel.ClientBase<IMobileDeviceService>, IMobileDeviceService {
        
        /// <summary>
        /// Starts the in-app purchase check on the channel proxy and returns at once. The
        /// IAsyncResult it returns, or the one given to the callback, is the only handle that
        /// EndCanInAppPurchase accepts. The Advanced editor-browsable setting hides this pair from
        /// default IntelliSense lists so callers see the event-based form first.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCanInAppPurchase(string inAppProductId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCanInAppPurchase(inAppProductId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes a call started by BeginCanInAppPurchase. If the reply has not arrived yet, it
        /// blocks until it does. A service fault or transport failure surfaces here as an
        /// exception, not in Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndCanInAppPurchase(System.IAsyncResult result) {
            return base.Channel.EndCanInAppPurchase(result);
        }
        
        /// <summary>
        /// InvokeAsync calls this with the array built in CanInAppPurchaseAsync. The arguments are
        /// unpacked purely by position: index 0 is the product id and index 1 the token. Reordering
        /// either side without the other makes these casts fail or pass values to the wrong
        /// parameters.
        /// </summary>
        private System.IAsyncResult OnBeginCanInAppPurchase(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string inAppProductId = ((string)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginCanInAppPurchase(inAppProductId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// InvokeAsync calls this once the call completes. It packs the boolean answer into a
        /// one-element array because that array is what later reaches the event args as Results.
        /// For example, a true reply becomes { true } boxed as object.
        /// </summary>
        private object[] OnEndCanInAppPurchase(System.IAsyncResult result) {
            bool retVal = this.EndCanInAppPurchase(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// InvokeAsync posts this through the AsyncOperation it created for the call. The handler
        /// therefore runs on the synchronization context that was current when the Async method was
        /// invoked, such as a UI thread. If nothing is subscribed, the result and any error are
        /// dropped without notice.
        /// </summary>
        private void OnCanInAppPurchaseCompleted(object state) {
            if ((this.CanInAppPurchaseCompleted != null)) {
                // The state passed in is the InvokeAsyncCompletedEventArgs that InvokeAsync built.
                // When the End step threw, its Error is set and Results holds no value, so
                // handlers must check Error before reading the result.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CanInAppPurchaseCompleted(this, new CanInAppPurchaseCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null user state, so handlers cannot tell overlapping
        /// calls of this operation apart by UserState.
        /// </summary>
        public void CanInAppPurchaseAsync(string inAppProductId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CanInAppPurchaseAsync(inAppProductId, securityToken, null);
        }
        
        /// <summary>
        /// The three delegates are created on the first call and kept on the client instance, so
        /// later calls reuse them instead of allocating new ones. Because they are shared across
        /// calls, nothing call-specific is stored in them; per-call data travels only in the
        /// argument array and userState.
        /// </summary>
        public void CanInAppPurchaseAsync(string inAppProductId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginCanInAppPurchaseDelegate == null)) {
                this.onBeginCanInAppPurchaseDelegate = new BeginOperationDelegate(this.OnBeginCanInAppPurchase);
            }
            if ((this.onEndCanInAppPurchaseDelegate == null)) {
                this.onEndCanInAppPurchaseDelegate = new EndOperationDelegate(this.OnEndCanInAppPurchase);
            }
            if ((this.onCanInAppPurchaseCompletedDelegate == null)) {
                this.onCanInAppPurchaseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCanInAppPurchaseCompleted);
            }
            // The argument order here, product id then token, is the contract
            // OnBeginCanInAppPurchase relies on when it reads indexes 0 and 1.
            base.InvokeAsync(this.onBeginCanInAppPurchaseDelegate, new object[] {
                        inAppProductId,
                        securityToken}, this.onEndCanInAppPurchaseDelegate, this.onCanInAppPurchaseCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking receipt validation. The calling thread waits until the service replies or the
        /// channel throws.
        /// </summary>
        public Renmevik.DCPSecurity.Base.ValidateReceiptResult ValidateReceipt(Renmevik.DCPSecurity.Base.ValidateReceiptRequest validateReceiptRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.ValidateReceipt(validateReceiptRequest, securityToken);
        }
        
        /// <summary>
        /// Asynchronous start of receipt validation. The request object and token go to the channel
        /// proxy as given, and completion is signalled through the callback or the returned
        /// IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginValidateReceipt(Renmevik.DCPSecurity.Base.ValidateReceiptRequest validateReceiptRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateReceipt(validateReceiptRequest, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the validation started by BeginValidateReceipt and returns the
        /// ValidateReceiptResult. Faults from the service are raised from this call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.DCPSecurity.Base.ValidateReceiptResult EndValidateReceipt(System.IAsyncResult result) {
            return base.Channel.EndValidateReceipt(result);
        }
        
        /// <summary>
        /// Recovers the request from index 0 and the token from index 1 of the array built in
        /// ValidateReceiptAsync. The casts succeed for null entries, so a null request passes
        /// through to the service call unchanged.
        /// </summary>
        private System.IAsyncResult OnBeginValidateReceipt(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.DCPSecurity.Base.ValidateReceiptRequest validateReceiptRequest = ((Renmevik.DCPSecurity.Base.ValidateReceiptRequest)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginValidateReceipt(validateReceiptRequest, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single result in an array so InvokeAsync can carry it, as Results, to
        /// OnValidateReceiptCompleted.
        /// </summary>
        private object[] OnEndValidateReceipt(System.IAsyncResult result) {
            Renmevik.DCPSecurity.Base.ValidateReceiptResult retVal = this.EndValidateReceipt(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises ValidateReceiptCompleted on the context captured at call start. The event args
        /// are built from the same four pieces InvokeAsync collected: results, error, cancelled and
        /// user state.
        /// </summary>
        private void OnValidateReceiptCompleted(object state) {
            if ((this.ValidateReceiptCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ValidateReceiptCompleted(this, new ValidateReceiptCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts validation with a null user state.
        /// </summary>
        public void ValidateReceiptAsync(Renmevik.DCPSecurity.Base.ValidateReceiptRequest validateReceiptRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.ValidateReceiptAsync(validateReceiptRequest, securityToken, null);
        }
        
        /// <summary>
        /// Lazily creates and caches the begin, end and completion delegates for this operation,
        /// then queues the call. The method returns before the service replies; the outcome arrives
        /// only through ValidateReceiptCompleted.
        /// </summary>
        public void ValidateReceiptAsync(Renmevik.DCPSecurity.Base.ValidateReceiptRequest validateReceiptRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginValidateReceiptDelegate == null)) {
                this.onBeginValidateReceiptDelegate = new BeginOperationDelegate(this.OnBeginValidateReceipt);
            }
            if ((this.onEndValidateReceiptDelegate == null)) {
                this.onEndValidateReceiptDelegate = new EndOperationDelegate(this.OnEndValidateReceipt);
            }
            if ((this.onValidateReceiptCompletedDelegate == null)) {
                this.onValidateReceiptCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateReceiptCompleted);
            }
            // Request at index 0 and token at index 1, matching the reads in
            // OnBeginValidateReceipt.
            base.InvokeAsync(this.onBeginValidateReceiptDelegate, new object[] {
                        validateReceiptRequest,
                        securityToken}, this.onEndValidateReceiptDelegate, this.onValidateReceiptCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking fetch of user information for the session identified by the token.
        /// </summary>
        public Renmevik.DCPSecurity.Base.UserInfo GetUserInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetUserInfo(securityToken);
        }
        
        /// <summary>
        /// Starts the user-info request. Unlike most operations here, the token is the only input.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserInfo(securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the user-info request and returns the UserInfo object deserialized from the
        /// reply, or throws if the call failed.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.DCPSecurity.Base.UserInfo EndGetUserInfo(System.IAsyncResult result) {
            return base.Channel.EndGetUserInfo(result);
        }
        
        /// <summary>
        /// With only one operation argument, the array InvokeAsync passes holds just the token, at
        /// index 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[0]));
            return this.BeginGetUserInfo(securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Puts the UserInfo result into the one-element array that becomes the completed event's
        /// Results.
        /// </summary>
        private object[] OnEndGetUserInfo(System.IAsyncResult result) {
            Renmevik.DCPSecurity.Base.UserInfo retVal = this.EndGetUserInfo(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Forwards completion to GetUserInfoCompleted subscribers; if there are none, the fetched
        /// UserInfo is discarded.
        /// </summary>
        private void OnGetUserInfoCompleted(object state) {
            if ((this.GetUserInfoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetUserInfoCompleted(this, new GetUserInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the user-info request with no user state.
        /// </summary>
        public void GetUserInfoAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetUserInfoAsync(securityToken, null);
        }
        
        /// <summary>
        /// Delegate caching follows the same pattern as the other Async methods, so the first call
        /// per client pays the allocation and later calls do not.
        /// </summary>
        public void GetUserInfoAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetUserInfoDelegate == null)) {
                this.onBeginGetUserInfoDelegate = new BeginOperationDelegate(this.OnBeginGetUserInfo);
            }
            if ((this.onEndGetUserInfoDelegate == null)) {
                this.onEndGetUserInfoDelegate = new EndOperationDelegate(this.OnEndGetUserInfo);
            }
            if ((this.onGetUserInfoCompletedDelegate == null)) {
                this.onGetUserInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserInfoCompleted);
            }
            // The single-element array here must stay in step with the one index read in
            // OnBeginGetUserInfo.
            base.InvokeAsync(this.onBeginGetUserInfoDelegate, new object[] {
                        securityToken}, this.onEndGetUserInfoDelegate, this.onGetUserInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns the personal-channel details for the token's user. The
        /// operation name is spelled as the service contract spells it, so renaming it here alone
        /// would break the call to the channel proxy.
        /// </summary>
        public Renmevik.DCPSecurity.Base.UserPersonalChannelRelatedInfo GetUserPersonnalChannelRelatedInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetUserPersonnalChannelRelatedInfo(securityToken);
        }
        
        /// <summary>
        /// Begins the personal-channel info request on the channel proxy.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserPersonnalChannelRelatedInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserPersonnalChannelRelatedInfo(securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Ends that request and returns the UserPersonalChannelRelatedInfo from the reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.DCPSecurity.Base.UserPersonalChannelRelatedInfo EndGetUserPersonnalChannelRelatedInfo(System.IAsyncResult result) {
            return base.Channel.EndGetUserPersonnalChannelRelatedInfo(result);
        }
        
        /// <summary>
        /// Reads the token from index 0, the only element of the argument array for this operation.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserPersonnalChannelRelatedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[0]));
            return this.BeginGetUserPersonnalChannelRelatedInfo(securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the personal-channel info into a single-element array for InvokeAsync.
        /// </summary>
        private object[] OnEndGetUserPersonnalChannelRelatedInfo(System.IAsyncResult result) {
            Renmevik.DCPSecurity.Base.UserPersonalChannelRelatedInfo retVal = this.EndGetUserPersonnalChannelRelatedInfo(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetUserPersonnalChannelRelatedInfoCompleted with the result, error, cancellation
        /// flag and user state, on the context captured at start.
        /// </summary>
        private void OnGetUserPersonnalChannelRelatedInfoCompleted(object state) {
            if ((this.GetUserPersonnalChannelRelatedInfoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetUserPersonnalChannelRelatedInfoCompleted(this, new GetUserPersonnalChannelRelatedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that supplies a null user state.
        /// </summary>
        public void GetUserPersonnalChannelRelatedInfoAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetUserPersonnalChannelRelatedInfoAsync(securityToken, null);
        }
        
        /// <summary>
        /// Ensures the cached delegates exist before queuing the call, because InvokeAsync needs
        /// all three: one to start, one to collect the result and one to report it.
        /// </summary>
        public void GetUserPersonnalChannelRelatedInfoAsync(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetUserPersonnalChannelRelatedInfoDelegate == null)) {
                this.onBeginGetUserPersonnalChannelRelatedInfoDelegate = new BeginOperationDelegate(this.OnBeginGetUserPersonnalChannelRelatedInfo);
            }
            if ((this.onEndGetUserPersonnalChannelRelatedInfoDelegate == null)) {
                this.onEndGetUserPersonnalChannelRelatedInfoDelegate = new EndOperationDelegate(this.OnEndGetUserPersonnalChannelRelatedInfo);
            }
            if ((this.onGetUserPersonnalChannelRelatedInfoCompletedDelegate == null)) {
                this.onGetUserPersonnalChannelRelatedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserPersonnalChannelRelatedInfoCompleted);
            }
            // Only the token is sent as an operation argument; userState is kept by InvokeAsync
            // and is never passed to the service.
            base.InvokeAsync(this.onBeginGetUserPersonnalChannelRelatedInfoDelegate, new object[] {
                        securityToken}, this.onEndGetUserPersonnalChannelRelatedInfoDelegate, this.onGetUserPersonnalChannelRelatedInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns an array of content pool entries for the given product. The
        /// array comes from the service reply as deserialized.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.MDContentPoolInfo[] GetChannelListForProduct(Renmevik.DCPSecurity.Base.ProductInfo productInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetChannelListForProduct(productInfo, securityToken);
        }
        
        /// <summary>
        /// Starts the channel-list request for a product. The product info and token are forwarded
        /// in that order.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetChannelListForProduct(Renmevik.DCPSecurity.Base.ProductInfo productInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChannelListForProduct(productInfo, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel-list request and returns the MDContentPoolInfo array.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.MDContentPoolInfo[] EndGetChannelListForProduct(System.IAsyncResult result) {
            return base.Channel.EndGetChannelListForProduct(result);
        }
        
        /// <summary>
        /// Unpacks the product info from index 0 and the token from index 1, matching
        /// GetChannelListForProductAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetChannelListForProduct(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.DCPSecurity.Base.ProductInfo productInfo = ((Renmevik.DCPSecurity.Base.ProductInfo)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetChannelListForProduct(productInfo, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The returned array is itself wrapped as the sole element of the results array. For a
        /// reply with three pools, Results is { MDContentPoolInfo[3] }, not three separate entries.
        /// </summary>
        private object[] OnEndGetChannelListForProduct(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.MDContentPoolInfo[] retVal = this.EndGetChannelListForProduct(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the channel list to GetChannelListForProductCompleted subscribers on the
        /// context captured at call start.
        /// </summary>
        private void OnGetChannelListForProductCompleted(object state) {
            if ((this.GetChannelListForProductCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetChannelListForProductCompleted(this, new GetChannelListForProductCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the channel-list request with no user state.
        /// </summary>
        public void GetChannelListForProductAsync(Renmevik.DCPSecurity.Base.ProductInfo productInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetChannelListForProductAsync(productInfo, securityToken, null);
        }
        
        /// <summary>
        /// Lazily caches the three delegates for this operation and then queues the request.
        /// </summary>
        public void GetChannelListForProductAsync(Renmevik.DCPSecurity.Base.ProductInfo productInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetChannelListForProductDelegate == null)) {
                this.onBeginGetChannelListForProductDelegate = new BeginOperationDelegate(this.OnBeginGetChannelListForProduct);
            }
            if ((this.onEndGetChannelListForProductDelegate == null)) {
                this.onEndGetChannelListForProductDelegate = new EndOperationDelegate(this.OnEndGetChannelListForProduct);
            }
            if ((this.onGetChannelListForProductCompletedDelegate == null)) {
                this.onGetChannelListForProductCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChannelListForProductCompleted);
            }
            // Product info first, token second; OnBeginGetChannelListForProduct reads them back in
            // that order.
            base.InvokeAsync(this.onBeginGetChannelListForProductDelegate, new object[] {
                        productInfo,
                        securityToken}, this.onEndGetChannelListForProductDelegate, this.onGetChannelListForProductCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking status query for one channel, identified by its numeric id.
        /// </summary>
        public Renmevik.DCPSecurity.Base.ChannelStatus GetChannelStatus(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetChannelStatus(channelId, securityToken);
        }
        
        /// <summary>
        /// Starts the status query; channelId travels as a long to the channel proxy.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetChannelStatus(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChannelStatus(channelId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the status query and returns the ChannelStatus from the reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.DCPSecurity.Base.ChannelStatus EndGetChannelStatus(System.IAsyncResult result) {
            return base.Channel.EndGetChannelStatus(result);
        }
        
        /// <summary>
        /// The id is boxed when the array is built, so this unboxing cast needs the element to be
        /// exactly a boxed long. For example, 42L unboxes correctly, but an int 42 placed at index
        /// 0 would throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetChannelStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetChannelStatus(channelId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the ChannelStatus into the one-element results array.
        /// </summary>
        private object[] OnEndGetChannelStatus(System.IAsyncResult result) {
            Renmevik.DCPSecurity.Base.ChannelStatus retVal = this.EndGetChannelStatus(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetChannelStatusCompleted with the status, or with the error from the End step.
        /// </summary>
        private void OnGetChannelStatusCompleted(object state) {
            if ((this.GetChannelStatusCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetChannelStatusCompleted(this, new GetChannelStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the status query with a null user state.
        /// </summary>
        public void GetChannelStatusAsync(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetChannelStatusAsync(channelId, securityToken, null);
        }
        
        /// <summary>
        /// Caches the delegates on first use so repeated status polls do not allocate new delegate
        /// objects.
        /// </summary>
        public void GetChannelStatusAsync(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetChannelStatusDelegate == null)) {
                this.onBeginGetChannelStatusDelegate = new BeginOperationDelegate(this.OnBeginGetChannelStatus);
            }
            if ((this.onEndGetChannelStatusDelegate == null)) {
                this.onEndGetChannelStatusDelegate = new EndOperationDelegate(this.OnEndGetChannelStatus);
            }
            if ((this.onGetChannelStatusCompletedDelegate == null)) {
                this.onGetChannelStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChannelStatusCompleted);
            }
            // channelId is declared long, so it is boxed as long here, which is what the unboxing
            // in OnBeginGetChannelStatus expects.
            base.InvokeAsync(this.onBeginGetChannelStatusDelegate, new object[] {
                        channelId,
                        securityToken}, this.onEndGetChannelStatusDelegate, this.onGetChannelStatusCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking query for the caller's rights on one collection, identified by a long id.
        /// </summary>
        public Renmevik.DCPSecurity.Base.UserCollectionRights GetUserCollectionRights(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetUserCollectionRights(collectionId, securityToken);
        }
        
        /// <summary>
        /// Starts the collection-rights query on the channel proxy.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserCollectionRights(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserCollectionRights(collectionId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the rights query and returns the UserCollectionRights from the reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.DCPSecurity.Base.UserCollectionRights EndGetUserCollectionRights(System.IAsyncResult result) {
            return base.Channel.EndGetUserCollectionRights(result);
        }
        
        /// <summary>
        /// As with the channel id, index 0 must hold a boxed long for this unboxing cast to
        /// succeed; the token is read from index 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserCollectionRights(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetUserCollectionRights(collectionId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the rights object as the single entry of the results array.
        /// </summary>
        private object[] OnEndGetUserCollectionRights(System.IAsyncResult result) {
            Renmevik.DCPSecurity.Base.UserCollectionRights retVal = this.EndGetUserCollectionRights(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Notifies GetUserCollectionRightsCompleted subscribers; with no subscriber, the rights
        /// result is not kept anywhere.
        /// </summary>
        private void OnGetUserCollectionRightsCompleted(object state) {
            if ((this.GetUserCollectionRightsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetUserCollectionRightsCompleted(this, new GetUserCollectionRightsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the rights query with no user state.
        /// </summary>
        public void GetUserCollectionRightsAsync(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetUserCollectionRightsAsync(collectionId, securityToken, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other operations, keyed to the collection-rights
        /// helpers.
        /// </summary>
        public void GetUserCollectionRightsAsync(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetUserCollectionRightsDelegate == null)) {
                this.onBeginGetUserCollectionRightsDelegate = new BeginOperationDelegate(this.OnBeginGetUserCollectionRights);
            }
            if ((this.onEndGetUserCollectionRightsDelegate == null)) {
                this.onEndGetUserCollectionRightsDelegate = new EndOperationDelegate(this.OnEndGetUserCollectionRights);
            }
            if ((this.onGetUserCollectionRightsCompletedDelegate == null)) {
                this.onGetUserCollectionRightsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserCollectionRightsCompleted);
            }
            // Collection id at index 0 and token at index 1, matching
            // OnBeginGetUserCollectionRights.
            base.InvokeAsync(this.onBeginGetUserCollectionRightsDelegate, new object[] {
                        collectionId,
                        securityToken}, this.onEndGetUserCollectionRightsDelegate, this.onGetUserCollectionRightsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that asks the service to create a personal channel from the given request.
        /// The outcome is returned as a CreateChannelResult rather than signalled only through an
        /// exception.
        /// </summary>
        public Renmevik.DCPSecurity.Base.CreateChannelResult CreatePersonalChannel(Renmevik.DCPSecurity.Base.CreateChannelRequest channelCreationInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.CreatePersonalChannel(channelCreationInfo, securityToken);
        }
        
        /// <summary>
        /// Starts personal-channel creation. Once the message is sent, the work on the service side
        /// does not depend on whether End is ever called.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreatePersonalChannel(Renmevik.DCPSecurity.Base.CreateChannelRequest channelCreationInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreatePersonalChannel(channelCreationInfo, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes channel creation and returns the service's CreateChannelResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.DCPSecurity.Base.CreateChannelResult EndCreatePersonalChannel(System.IAsyncResult result) {
            return base.Channel.EndCreatePersonalChannel(result);
        }
        
        /// <summary>
        /// Reads the creation request from index 0 and the token from index 1.
        /// </summary>
        private System.IAsyncResult OnBeginCreatePersonalChannel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.DCPSecurity.Base.CreateChannelRequest channelCreationInfo = ((Renmevik.DCPSecurity.Base.CreateChannelRequest)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginCreatePersonalChannel(channelCreationInfo, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Places the creation result in the one-element results array.
        /// </summary>
        private object[] OnEndCreatePersonalChannel(System.IAsyncResult result) {
            Renmevik.DCPSecurity.Base.CreateChannelResult retVal = this.EndCreatePersonalChannel(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CreatePersonalChannelCompleted. Handlers should check Error, because a failed End
        /// leaves no CreateChannelResult to read.
        /// </summary>
        private void OnCreatePersonalChannelCompleted(object state) {
            if ((this.CreatePersonalChannelCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CreatePersonalChannelCompleted(this, new CreatePersonalChannelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts channel creation with a null user state.
        /// </summary>
        public void CreatePersonalChannelAsync(Renmevik.DCPSecurity.Base.CreateChannelRequest channelCreationInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CreatePersonalChannelAsync(channelCreationInfo, securityToken, null);
        }
        
        /// <summary>
        /// Caches the delegates for the channel-creation helpers before queuing the call.
        /// </summary>
        public void CreatePersonalChannelAsync(Renmevik.DCPSecurity.Base.CreateChannelRequest channelCreationInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginCreatePersonalChannelDelegate == null)) {
                this.onBeginCreatePersonalChannelDelegate = new BeginOperationDelegate(this.OnBeginCreatePersonalChannel);
            }
            if ((this.onEndCreatePersonalChannelDelegate == null)) {
                this.onEndCreatePersonalChannelDelegate = new EndOperationDelegate(this.OnEndCreatePersonalChannel);
            }
            if ((this.onCreatePersonalChannelCompletedDelegate == null)) {
                this.onCreatePersonalChannelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreatePersonalChannelCompleted);
            }
            // Creation request first, token second, as OnBeginCreatePersonalChannel expects.
            base.InvokeAsync(this.onBeginCreatePersonalChannelDelegate, new object[] {
                        channelCreationInfo,
                        securityToken}, this.onEndCreatePersonalChannelDelegate, this.onCreatePersonalChannelCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that creates a named collection inside the channel given by channelId.
        /// </summary>
        public Renmevik.DCPSecurity.Base.CreateCollectionResult CreateCollection(long channelId, string collectionName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.CreateCollection(channelId, collectionName, securityToken);
        }
        
        /// <summary>
        /// Starts collection creation. This is the only operation here with three service
        /// arguments: id, name and token.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateCollection(long channelId, string collectionName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateCollection(channelId, collectionName, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes collection creation and returns the CreateCollectionResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.DCPSecurity.Base.CreateCollectionResult EndCreateCollection(System.IAsyncResult result) {
            return base.Channel.EndCreateCollection(result);
        }
        
        /// <summary>
        /// Three positional reads: a boxed long at index 0, the name at index 1 and the token at
        /// index 2. The array built for this call must keep exactly that order and those types.
        /// </summary>
        private System.IAsyncResult OnBeginCreateCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            string collectionName = ((string)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginCreateCollection(channelId, collectionName, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the collection-creation result for delivery through InvokeAsync.
        /// </summary>
        private object[] OnEndCreateCollection(System.IAsyncResult result) {
            Renmevik.DCPSecurity.Base.CreateCollectionResult retVal = this.EndCreateCollection(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CreateCollectionCompleted on the context captured when the call started.
        /// </summary>
        private void OnCreateCollectionCompleted(object state) {
            if ((this.CreateCollectionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CreateCollectionCompleted(this, new CreateCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the four-argument overload with a null user state.
        /// </summary>
        public void CreateCollectionAsync(long channelId, string collectionName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CreateCollectionAsync(channelId, collectionName, securityToken, null);
        }
    }
}
