/*
 * Exposes the IJalveTraService contract as a WCF ClientBase proxy, forwarding each call to the
 * channel that ClientBase manages. Most operations come in three forms: a blocking call, a
 * Begin/End pair for the IAsyncResult pattern, and an XxxAsync method whose outcome arrives
 * through a Completed event. XxxAsync packs its arguments into an object array and hands three
 * lazily cached delegates to ClientBase.InvokeAsync. OnBeginXxx unpacks the array and calls
 * BeginXxx, OnEndXxx wraps the reply in a one-element array, and OnXxxCompleted raises the typed
 * event. The array order in XxxAsync must match the indices read in OnBeginXxx.
 */
namespace Renmevik.DCPSecurity.Base {
    public partial class JalveTraServiceClient : System.ServiceModel.ClientBase<IJalveTraService>, IJalveTraService {
        
        /// <summary>
        /// Event-based callers must subscribe before starting the matching XxxAsync call; a handler
        /// added after the reply has been delivered does not see it.
        /// </summary>
        public event System.EventHandler<CreatePersonalAccessCompletedEventArgs> CreatePersonalAccessCompleted;
        
        public event System.EventHandler<GetUserCollectionRightsCompletedEventArgs> GetUserCollectionRightsCompleted;
        
        public event System.EventHandler<GetMySubscriptionsCompletedEventArgs> GetMySubscriptionsCompleted;
        
        public event System.EventHandler<GetChannelInfoCompletedEventArgs> GetChannelInfoCompleted;
        
        public event System.EventHandler<GetSceneListForDocumentCompletedEventArgs> GetSceneListForDocumentCompleted;
        
        public event System.EventHandler<GetSegmentListForDocumentCompletedEventArgs> GetSegmentListForDocumentCompleted;
        
        public event System.EventHandler<GetMatchExtendedInfoCompletedEventArgs> GetMatchExtendedInfoCompleted;
        
        public event System.EventHandler<GetSceneExtendedInfoCompletedEventArgs> GetSceneExtendedInfoCompleted;
        
        public event System.EventHandler<GetSegmentExtendedInfoCompletedEventArgs> GetSegmentExtendedInfoCompleted;
        
        public event System.EventHandler<GetChannelUploadStatusCompletedEventArgs> GetChannelUploadStatusCompleted;
        
        public event System.EventHandler<GetContentPoolInfoListWithPagingCompletedEventArgs> GetContentPoolInfoListWithPagingCompleted;
        
        public event System.EventHandler<CountGetContentPoolInfoListCompletedEventArgs> CountGetContentPoolInfoListCompleted;
        
        public event System.EventHandler<GetPoolCollectionInfoCompletedEventArgs> GetPoolCollectionInfoCompleted;
        
        public event System.EventHandler<CountGetPoolCollectionInfoCompletedEventArgs> CountGetPoolCollectionInfoCompleted;
        
        public event System.EventHandler<IsMediaSizeQuotaExceededCompletedEventArgs> IsMediaSizeQuotaExceededCompleted;
        
        public event System.EventHandler<CountUploadableContentPoolInfo2CompletedEventArgs> CountUploadableContentPoolInfo2Completed;
        
        public event System.EventHandler<GetUploadableContentPoolInfoListWithPaging2CompletedEventArgs> GetUploadableContentPoolInfoListWithPaging2Completed;
        
        public event System.EventHandler<CountPoolCollectionUploadInfoCompletedEventArgs> CountPoolCollectionUploadInfoCompleted;
        
        public event System.EventHandler<GetPoolCollectionUploadInfoCompletedEventArgs> GetPoolCollectionUploadInfoCompleted;
        
        public event System.EventHandler<GetKeywordTemplateForPoolCompletedEventArgs> GetKeywordTemplateForPoolCompleted;
        
        public event System.EventHandler<GetKeywordTemplateForCollectionCompletedEventArgs> GetKeywordTemplateForCollectionCompleted;
        
        public event System.EventHandler<GetUploaderSettingsCompletedEventArgs> GetUploaderSettingsCompleted;
        
        public event System.EventHandler<CreateMediaUploadSessionContextCompletedEventArgs> CreateMediaUploadSessionContextCompleted;
        
        public event System.EventHandler<CreateMediaUploadSessionContextForContentPoolCompletedEventArgs> CreateMediaUploadSessionContextForContentPoolCompleted;
        
        /// <summary>
        /// Uses the plain AsyncCompletedEventArgs, which carries Error, Cancelled and UserState but
        /// no result value, so handlers of this operation can only learn whether it succeeded.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> NotifyPublishingProgressCompleted;
        
        public event System.EventHandler<AddDocumentToCollectionCompletedEventArgs> AddDocumentToCollectionCompleted;
        
        public event System.EventHandler<AddNonPublicDocumentToCollectionCompletedEventArgs> AddNonPublicDocumentToCollectionCompleted;
        
        public event System.EventHandler<SearchMatchInChannelWithPagingCompletedEventArgs> SearchMatchInChannelWithPagingCompleted;
        
        public event System.EventHandler<CountSearchMatchInChannelCompletedEventArgs> CountSearchMatchInChannelCompleted;
        
        public event System.EventHandler<SearchMatchInCollectionWithPagingCompletedEventArgs> SearchMatchInCollectionWithPagingCompleted;
        
        public event System.EventHandler<CountSearchMatchInCollectionCompletedEventArgs> CountSearchMatchInCollectionCompleted;
        
        public event System.EventHandler<GetDocumentInfoListCompletedEventArgs> GetDocumentInfoListCompleted;
        
        public event System.EventHandler<GetCollectionInfoCompletedEventArgs> GetCollectionInfoCompleted;
        
        public event System.EventHandler<GetSegmentKeywordListWithIdListCompletedEventArgs> GetSegmentKeywordListWithIdListCompleted;
        
        /// <summary>
        /// Like the other events typed with AsyncCompletedEventArgs, this reports completion and
        /// failure only; callers that need to act on failure should check Error here, since no
        /// return value exists to inspect.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> IncrementViewCountCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> IncrementSegmentViewCountCompleted;
        
        public event System.EventHandler<GetDocumentFromCollectionCompletedEventArgs> GetDocumentFromCollectionCompleted;
        
        public event System.EventHandler<GetTaggingTemplateInfoListCompletedEventArgs> GetTaggingTemplateInfoListCompleted;
        
        public event System.EventHandler<GetTaggingTemplateCompletedEventArgs> GetTaggingTemplateCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AddTaggingTemplateToChannelCompleted;
        
        public event System.EventHandler<GetLibraryItemSynchInfoCompletedEventArgs> GetLibraryItemSynchInfoCompleted;
        
        public event System.EventHandler<GetDocumentForSynchronizationCompletedEventArgs> GetDocumentForSynchronizationCompleted;
        
        public event System.EventHandler<AddDocumentToCollectionsWithSynchCompletedEventArgs> AddDocumentToCollectionsWithSynchCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteDocumentInPoolCompleted;
        
        public event System.EventHandler<SynchronizeDocumentCompletedEventArgs> SynchronizeDocumentCompleted;
        
        public event System.EventHandler<GetCollectionForSynchronizationCompletedEventArgs> GetCollectionForSynchronizationCompleted;
        
        public event System.EventHandler<AddSynchronizedCollectionCompletedEventArgs> AddSynchronizedCollectionCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteSynchronizedCollectionCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SynchronizeCollectionCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SynchronizeDocumentCollectionLinksCompleted;
        
        public event System.EventHandler<IsSynchroRequiredCompletedEventArgs> IsSynchroRequiredCompleted;
        
        public event System.EventHandler<AddDocumentToFavoriteCompletedEventArgs> AddDocumentToFavoriteCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RemoveDocumentFromFavoriteCompleted;
        
        public event System.EventHandler<IsDocumentAlreadyFavoriteCompletedEventArgs> IsDocumentAlreadyFavoriteCompleted;
        
        public event System.EventHandler<CountFavoriteDocumentCompletedEventArgs> CountFavoriteDocumentCompleted;
        
        public event System.EventHandler<GetFavoriteDocumentListCompletedEventArgs> GetFavoriteDocumentListCompleted;
        
        public event System.EventHandler<GetCrashLogReporterAccessCompletedEventArgs> GetCrashLogReporterAccessCompleted;
        
        public event System.EventHandler<GetSharedUrlCompletedEventArgs> GetSharedUrlCompleted;
        
        public event System.EventHandler<IsTokenStillValidCompletedEventArgs> IsTokenStillValidCompleted;
        
        public event System.EventHandler<GetKeywordManagerCompletedEventArgs> GetKeywordManagerCompleted;
        
        /// <summary>
        /// Blocks the calling thread until the service replies; service faults and communication
        /// failures surface here as exceptions from the channel, so calling it from a UI thread
        /// freezes that thread for the whole round trip.
        /// </summary>
        public string GetServiceVersion() {
            return base.Channel.GetServiceVersion();
        }
        
        /// <summary>
        /// Starts the call without blocking and returns an IAsyncResult that must later be handed
        /// to EndGetServiceVersion; the attribute only hides this pair from editor completion lists
        /// and does not change behaviour.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServiceVersion(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetServiceVersion(callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult from the matching BeginGetServiceVersion; it waits if the
        /// reply has not arrived yet, and any failure of the call is thrown here rather than at
        /// Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetServiceVersion(System.IAsyncResult result) {
            return base.Channel.EndGetServiceVersion(result);
        }
        
        /// <summary>
        /// The operation has no arguments, so inValues is ignored; InvokeAsync receives null for it
        /// from GetServiceVersionAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetServiceVersion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetServiceVersion(callback, asyncState);
        }
        
        /// <summary>
        /// InvokeAsync passes this array on as the Results of the completion state, so the reply
        /// has to sit at index 0; a reply "abc" becomes a one-element array holding "abc".
        /// </summary>
        private object[] OnEndGetServiceVersion(System.IAsyncResult result) {
            string retVal = this.EndGetServiceVersion(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// ClientBase posts this callback through the synchronization context captured when
        /// InvokeAsync was called, so a call started on a UI thread reports back on that thread;
        /// state is always the InvokeAsyncCompletedEventArgs ClientBase builds.
        /// </summary>
        private void OnGetServiceVersionCompleted(object state) {
            // With no subscriber the outcome is discarded, including any Error, so a failing call
            // started through GetServiceVersionAsync goes unnoticed unless someone listens.
            if ((this.GetServiceVersionCompleted != null)) {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are copied over unchanged, so the
                // handler sees the userState object that was passed to GetServiceVersionAsync.
                this.GetServiceVersionCompleted(this, new GetServiceVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so handlers cannot tell overlapping calls apart by UserState;
        /// use the other overload when several requests may be in flight.
        /// </summary>
        public void GetServiceVersionAsync() {
            this.GetServiceVersionAsync(null);
        }
        
        /// <summary>
        /// Each of the three delegates is created on first use and kept in a field, so later calls
        /// on the same client reuse them instead of allocating new ones.
        /// </summary>
        public void GetServiceVersionAsync(object userState) {
            if ((this.onBeginGetServiceVersionDelegate == null)) {
                this.onBeginGetServiceVersionDelegate = new BeginOperationDelegate(this.OnBeginGetServiceVersion);
            }
            if ((this.onEndGetServiceVersionDelegate == null)) {
                this.onEndGetServiceVersionDelegate = new EndOperationDelegate(this.OnEndGetServiceVersion);
            }
            if ((this.onGetServiceVersionCompletedDelegate == null)) {
                this.onGetServiceVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServiceVersionCompleted);
            }
            // Returns without waiting for the reply; the result, error or cancellation reaches
            // callers only through the completion event.
            base.InvokeAsync(this.onBeginGetServiceVersionDelegate, null, this.onEndGetServiceVersionDelegate, this.onGetServiceVersionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The session token travels as an ordinary operation argument beside the request, so every
        /// call that needs it must supply it explicitly; nothing in this class stores or refreshes
        /// it.
        /// </summary>
        public CreateActivationResult CreateActivation(ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.CreateActivation(activationRequest, securityToken);
        }
        
        /// <summary>
        /// The arguments are forwarded unchanged to the channel together with callback and
        /// asyncState; the returned IAsyncResult is what EndCreateActivation needs.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateActivation(ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateActivation(activationRequest, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CreateActivationResult EndCreateActivation(System.IAsyncResult result) {
            return base.Channel.EndCreateActivation(result);
        }
        
        /// <summary>
        /// Reached only through InvokeAsync with the array built in CreateActivationAsync, so
        /// inValues always holds exactly the request and the token.
        /// </summary>
        private System.IAsyncResult OnBeginCreateActivation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Index 0 is the request and index 1 the token, matching the order of the array passed
            // to InvokeAsync below; reordering one side alone makes these casts throw
            // InvalidCastException.
            ActivationRequest activationRequest = ((ActivationRequest)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginCreateActivation(activationRequest, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the CreateActivationResult as the single element of the results array, the same
        /// shape every OnEndXxx here produces.
        /// </summary>
        private object[] OnEndCreateActivation(System.IAsyncResult result) {
            CreateActivationResult retVal = this.EndCreateActivation(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds CreateActivationCompletedEventArgs from the generic completion state so handlers
        /// get the typed result instead of an object array.
        /// </summary>
        private void OnCreateActivationCompleted(object state) {
            if ((this.CreateActivationCompleted != null)) {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateActivationCompleted(this, new CreateActivationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that forwards a null userState.
        /// </summary>
        public void CreateActivationAsync(ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CreateActivationAsync(activationRequest, securityToken, null);
        }
        
        /// <summary>
        /// The two arguments are packed in request-then-token order; OnBeginCreateActivation
        /// depends on that order when it unpacks them.
        /// </summary>
        public void CreateActivationAsync(ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginCreateActivationDelegate == null)) {
                this.onBeginCreateActivationDelegate = new BeginOperationDelegate(this.OnBeginCreateActivation);
            }
            if ((this.onEndCreateActivationDelegate == null)) {
                this.onEndCreateActivationDelegate = new EndOperationDelegate(this.OnEndCreateActivation);
            }
            if ((this.onCreateActivationCompletedDelegate == null)) {
                this.onCreateActivationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateActivationCompleted);
            }
            base.InvokeAsync(this.onBeginCreateActivationDelegate, new object[] {
                        activationRequest,
                        securityToken}, this.onEndCreateActivationDelegate, this.onCreateActivationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Uses an existing activation code in place of a session token and returns the same
        /// CreateActivationResult type as CreateActivation, so callers can handle both replies the
        /// same way.
        /// </summary>
        public CreateActivationResult CreateActivationCodeFromActivationCode(ActivationRequest activationRequest, string activationCode) {
            return base.Channel.CreateActivationCodeFromActivationCode(activationRequest, activationCode);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateActivationCodeFromActivationCode(ActivationRequest activationRequest, string activationCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateActivationCodeFromActivationCode(activationRequest, activationCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CreateActivationResult EndCreateActivationCodeFromActivationCode(System.IAsyncResult result) {
            return base.Channel.EndCreateActivationCodeFromActivationCode(result);
        }
        
        /// <summary>
        /// The request is read from index 0 and the code from index 1, in the order
        /// CreateActivationCodeFromActivationCodeAsync packs them.
        /// </summary>
        private System.IAsyncResult OnBeginCreateActivationCodeFromActivationCode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ActivationRequest activationRequest = ((ActivationRequest)(inValues[0]));
            // A mismatch here would surface as an InvalidCastException, because index 0 must be an
            // ActivationRequest and cannot be cast to string.
            string activationCode = ((string)(inValues[1]));
            return this.BeginCreateActivationCodeFromActivationCode(activationRequest, activationCode, callback, asyncState);
        }
        
        /// <summary>
        /// The reply keeps its CreateActivationResult type inside the object array; the typed event
        /// arguments cast it back when read.
        /// </summary>
        private object[] OnEndCreateActivationCodeFromActivationCode(System.IAsyncResult result) {
            CreateActivationResult retVal = this.EndCreateActivationCodeFromActivationCode(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Dropped silently when no handler is attached, like every completion callback here.
        /// </summary>
        private void OnCreateActivationCodeFromActivationCodeCompleted(object state) {
            if ((this.CreateActivationCodeFromActivationCodeCompleted != null)) {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateActivationCodeFromActivationCodeCompleted(this, new CreateActivationCodeFromActivationCodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateActivationCodeFromActivationCodeAsync(ActivationRequest activationRequest, string activationCode) {
            this.CreateActivationCodeFromActivationCodeAsync(activationRequest, activationCode, null);
        }
        
        /// <summary>
        /// Delegates are cached per operation, so this method's fields are independent of those
        /// used by CreateActivationAsync even though both return CreateActivationResult.
        /// </summary>
        public void CreateActivationCodeFromActivationCodeAsync(ActivationRequest activationRequest, string activationCode, object userState) {
            if ((this.onBeginCreateActivationCodeFromActivationCodeDelegate == null)) {
                this.onBeginCreateActivationCodeFromActivationCodeDelegate = new BeginOperationDelegate(this.OnBeginCreateActivationCodeFromActivationCode);
            }
            if ((this.onEndCreateActivationCodeFromActivationCodeDelegate == null)) {
                this.onEndCreateActivationCodeFromActivationCodeDelegate = new EndOperationDelegate(this.OnEndCreateActivationCodeFromActivationCode);
            }
            if ((this.onCreateActivationCodeFromActivationCodeCompletedDelegate == null)) {
                this.onCreateActivationCodeFromActivationCodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateActivationCodeFromActivationCodeCompleted);
            }
            base.InvokeAsync(this.onBeginCreateActivationCodeFromActivationCodeDelegate, new object[] {
                        activationRequest,
                        activationCode}, this.onEndCreateActivationCodeFromActivationCodeDelegate, this.onCreateActivationCodeFromActivationCodeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same argument shape as CreateActivation, but the reply is a RevokeActivationResult, so
        /// its completion handlers and event arguments are separate types.
        /// </summary>
        public RevokeActivationResult RevokeActivation(ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.RevokeActivation(activationRequest, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRevokeActivation(ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRevokeActivation(activationRequest, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public RevokeActivationResult EndRevokeActivation(System.IAsyncResult result) {
            return base.Channel.EndRevokeActivation(result);
        }
        
        /// <summary>
        /// Unpacks the request at index 0 and the token at index 1, mirroring the array built in
        /// RevokeActivationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginRevokeActivation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ActivationRequest activationRequest = ((ActivationRequest)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginRevokeActivation(activationRequest, securityToken, callback, asyncState);
        }
        
        private object[] OnEndRevokeActivation(System.IAsyncResult result) {
            RevokeActivationResult retVal = this.EndRevokeActivation(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the completion state into RevokeActivationCompletedEventArgs on the captured
        /// synchronization context.
        /// </summary>
        private void OnRevokeActivationCompleted(object state) {
            if ((this.RevokeActivationCompleted != null)) {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.RevokeActivationCompleted(this, new RevokeActivationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards a null userState to the full overload.
        /// </summary>
        public void RevokeActivationAsync(ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.RevokeActivationAsync(activationRequest, securityToken, null);
        }
        
        /// <summary>
        /// As with the other operations, the three delegate fields are only assigned when still
        /// null, so they are created once per client instance.
        /// </summary>
        public void RevokeActivationAsync(ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginRevokeActivationDelegate == null)) {
                this.onBeginRevokeActivationDelegate = new BeginOperationDelegate(this.OnBeginRevokeActivation);
            }
            if ((this.onEndRevokeActivationDelegate == null)) {
                this.onEndRevokeActivationDelegate = new EndOperationDelegate(this.OnEndRevokeActivation);
            }
            if ((this.onRevokeActivationCompletedDelegate == null)) {
                this.onRevokeActivationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRevokeActivationCompleted);
            }
            base.InvokeAsync(this.onBeginRevokeActivationDelegate, new object[] {
                        activationRequest,
                        securityToken}, this.onEndRevokeActivationDelegate, this.onRevokeActivationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the product description and session token in one request; the ProductUpdateResult
        /// comes straight from the channel with no checks or conversion here.
        /// </summary>
        public ProductUpdateResult RequestProductUpdate(DFSWProductInfo productInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.RequestProductUpdate(productInfo, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRequestProductUpdate(DFSWProductInfo productInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRequestProductUpdate(productInfo, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ProductUpdateResult EndRequestProductUpdate(System.IAsyncResult result) {
            return base.Channel.EndRequestProductUpdate(result);
        }
        
        /// <summary>
        /// inValues[0] must be the DFSWProductInfo and inValues[1] the token, the order
        /// RequestProductUpdateAsync uses.
        /// </summary>
        private System.IAsyncResult OnBeginRequestProductUpdate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DFSWProductInfo productInfo = ((DFSWProductInfo)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginRequestProductUpdate(productInfo, securityToken, callback, asyncState);
        }
        
        private object[] OnEndRequestProductUpdate(System.IAsyncResult result) {
            ProductUpdateResult retVal = this.EndRequestProductUpdate(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises RequestProductUpdateCompleted only when a handler is attached; otherwise the
        /// reply and any error are discarded.
        /// </summary>
        private void OnRequestProductUpdateCompleted(object state) {
            if ((this.RequestProductUpdateCompleted != null)) {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.RequestProductUpdateCompleted(this, new RequestProductUpdateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload without user state.
        /// </summary>
        public void RequestProductUpdateAsync(DFSWProductInfo productInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.RequestProductUpdateAsync(productInfo, securityToken, null);
        }
        
        public void RequestProductUpdateAsync(DFSWProductInfo productInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginRequestProductUpdateDelegate == null)) {
                this.onBeginRequestProductUpdateDelegate = new BeginOperationDelegate(this.OnBeginRequestProductUpdate);
            }
            if ((this.onEndRequestProductUpdateDelegate == null)) {
                this.onEndRequestProductUpdateDelegate = new EndOperationDelegate(this.OnEndRequestProductUpdate);
            }
            if ((this.onRequestProductUpdateCompletedDelegate == null)) {
                this.onRequestProductUpdateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRequestProductUpdateCompleted);
            }
            // The array is built fresh on each call, so changing productInfo after this returns
            // does not change which reference was queued; the object itself is not copied.
            base.InvokeAsync(this.onBeginRequestProductUpdateDelegate, new object[] {
                        productInfo,
                        securityToken}, this.onEndRequestProductUpdateDelegate, this.onRequestProductUpdateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes product information and a redirect identifier but no session token, and returns
        /// the URL string exactly as the service sends it.
        /// </summary>
        public string GetRedirectUrl(DFSWProductInfo productInfo, string redirectId) {
            return base.Channel.GetRedirectUrl(productInfo, redirectId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRedirectUrl(DFSWProductInfo productInfo, string redirectId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRedirectUrl(productInfo, redirectId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetRedirectUrl(System.IAsyncResult result) {
            return base.Channel.EndGetRedirectUrl(result);
        }
        
        /// <summary>
        /// Product info at index 0, redirect id at index 1, as packed by GetRedirectUrlAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetRedirectUrl(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DFSWProductInfo productInfo = ((DFSWProductInfo)(inValues[0]));
            string redirectId = ((string)(inValues[1]));
            return this.BeginGetRedirectUrl(productInfo, redirectId, callback, asyncState);
        }
        
        /// <summary>
        /// The string reply is placed at index 0 of the results array for
        /// GetRedirectUrlCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetRedirectUrl(System.IAsyncResult result) {
            string retVal = this.EndGetRedirectUrl(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the URL to subscribers on the context that started the call.
        /// </summary>
        private void OnGetRedirectUrlCompleted(object state) {
            if ((this.GetRedirectUrlCompleted != null)) {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRedirectUrlCompleted(this, new GetRedirectUrlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards a null userState.
        /// </summary>
        public void GetRedirectUrlAsync(DFSWProductInfo productInfo, string redirectId) {
            this.GetRedirectUrlAsync(productInfo, redirectId, null);
        }
        
        /// <summary>
        /// The delegate fields for this operation are created on first use and reused after that.
        /// </summary>
        public void GetRedirectUrlAsync(DFSWProductInfo productInfo, string redirectId, object userState) {
            if ((this.onBeginGetRedirectUrlDelegate == null)) {
                this.onBeginGetRedirectUrlDelegate = new BeginOperationDelegate(this.OnBeginGetRedirectUrl);
            }
            if ((this.onEndGetRedirectUrlDelegate == null)) {
                this.onEndGetRedirectUrlDelegate = new EndOperationDelegate(this.OnEndGetRedirectUrl);
            }
            if ((this.onGetRedirectUrlCompletedDelegate == null)) {
                this.onGetRedirectUrlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRedirectUrlCompleted);
            }
            // Packs productInfo before redirectId; OnBeginGetRedirectUrl reads them back in that
            // order.
            base.InvokeAsync(this.onBeginGetRedirectUrlDelegate, new object[] {
                        productInfo,
                        redirectId}, this.onEndGetRedirectUrlDelegate, this.onGetRedirectUrlCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Both request and reply are plain strings that this class neither parses nor checks;
        /// their format is agreed between caller and service.
        /// </summary>
        public string CreateAccount(string createAccountRequest, string securityMagic) {
            return base.Channel.CreateAccount(createAccountRequest, securityMagic);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateAccount(string createAccountRequest, string securityMagic, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateAccount(createAccountRequest, securityMagic, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndCreateAccount(System.IAsyncResult result) {
            return base.Channel.EndCreateAccount(result);
        }
        
        /// <summary>
        /// Both values are strings, so a swapped order between this method and CreateAccountAsync
        /// would compile and run without error, silently sending each value in the other's place.
        /// </summary>
        private System.IAsyncResult OnBeginCreateAccount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string createAccountRequest = ((string)(inValues[0]));
            string securityMagic = ((string)(inValues[1]));
            return this.BeginCreateAccount(createAccountRequest, securityMagic, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the service's string reply as the only element of the results array.
        /// </summary>
        private object[] OnEndCreateAccount(System.IAsyncResult result) {
            string retVal = this.EndCreateAccount(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CreateAccountCompleted with the reply, or with the error when the call failed.
        /// </summary>
        private void OnCreateAccountCompleted(object state) {
            if ((this.CreateAccountCompleted != null)) {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateAccountCompleted(this, new CreateAccountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void CreateAccountAsync(string createAccountRequest, string securityMagic) {
            this.CreateAccountAsync(createAccountRequest, securityMagic, null);
        }
        
        /// <summary>
        /// The request must stay at index 0 and securityMagic at index 1 of the array built below.
        /// </summary>
        public void CreateAccountAsync(string createAccountRequest, string securityMagic, object userState) {
            if ((this.onBeginCreateAccountDelegate == null)) {
                this.onBeginCreateAccountDelegate = new BeginOperationDelegate(this.OnBeginCreateAccount);
            }
            if ((this.onEndCreateAccountDelegate == null)) {
                this.onEndCreateAccountDelegate = new EndOperationDelegate(this.OnEndCreateAccount);
            }
            if ((this.onCreateAccountCompletedDelegate == null)) {
                this.onCreateAccountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateAccountCompleted);
            }
            base.InvokeAsync(this.onBeginCreateAccountDelegate, new object[] {
                        createAccountRequest,
                        securityMagic}, this.onEndCreateAccountDelegate, this.onCreateAccountCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Exchanges the account password and securityMagic for a CreateSecurityTokenResult; both
        /// strings are forwarded unchanged to the channel.
        /// </summary>
        public CreateSecurityTokenResult CreateSecurityToken(string accountPassword, string securityMagic) {
            return base.Channel.CreateSecurityToken(accountPassword, securityMagic);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateSecurityToken(string accountPassword, string securityMagic, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateSecurityToken(accountPassword, securityMagic, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CreateSecurityTokenResult EndCreateSecurityToken(System.IAsyncResult result) {
            return base.Channel.EndCreateSecurityToken(result);
        }
        
        /// <summary>
        /// Same two-string layout as OnBeginCreateAccount: index 0 is the password, index 1 the
        /// securityMagic, and a swap would not be caught by any cast.
        /// </summary>
        private System.IAsyncResult OnBeginCreateSecurityToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string accountPassword = ((string)(inValues[0]));
            string securityMagic = ((string)(inValues[1]));
            return this.BeginCreateSecurityToken(accountPassword, securityMagic, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the CreateSecurityTokenResult for CreateSecurityTokenCompletedEventArgs.
        /// </summary>
        private object[] OnEndCreateSecurityToken(System.IAsyncResult result) {
            CreateSecurityTokenResult retVal = this.EndCreateSecurityToken(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the token result to subscribers on the captured synchronization context; with
        /// no subscriber it is discarded.
        /// </summary>
        private void OnCreateSecurityTokenCompleted(object state) {
            if ((this.CreateSecurityTokenCompleted != null)) {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateSecurityTokenCompleted(this, new CreateSecurityTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload with a null userState.
        /// </summary>
        public void CreateSecurityTokenAsync(string accountPassword, string securityMagic) {
            this.CreateSecurityTokenAsync(accountPassword, securityMagic, null);
        }
        
        /// <summary>
        /// The delegate fields are filled once per client instance and reused by later
        /// CreateSecurityTokenAsync calls.
        /// </summary>
        public void CreateSecurityTokenAsync(string accountPassword, string securityMagic, object userState) {
            if ((this.onBeginCreateSecurityTokenDelegate == null)) {
                this.onBeginCreateSecurityTokenDelegate = new BeginOperationDelegate(this.OnBeginCreateSecurityToken);
            }
            if ((this.onEndCreateSecurityTokenDelegate == null)) {
                this.onEndCreateSecurityTokenDelegate = new EndOperationDelegate(this.OnEndCreateSecurityToken);
            }
            if ((this.onCreateSecurityTokenCompletedDelegate == null)) {
                this.onCreateSecurityTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateSecurityTokenCompleted);
            }
            // Packs the password first and securityMagic second, matching the indices read in
            // OnBeginCreateSecurityToken.
            base.InvokeAsync(this.onBeginCreateSecurityTokenDelegate, new object[] {
                        accountPassword,
                        securityMagic}, this.onEndCreateSecurityTokenDelegate, this.onCreateSecurityTokenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes the same two arguments as CreateSecurityToken but returns a plain string instead
        /// of a CreateSecurityTokenResult, so callers must interpret that string themselves.
        /// </summary>
        public string CreateSecurityToken2(string accountPassword, string securityMagic) {
            return base.Channel.CreateSecurityToken2(accountPassword, securityMagic);
        }
    }
}
