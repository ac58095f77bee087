/*
 * Client-side proxy calls for the upload operations of the service contract: pool collection
 * upload info, keyword templates for a pool or a collection, uploader settings, media upload
 * session contexts, publishing progress notices, and adding an XML document to a collection. Each
 * operation comes in three forms that all reach the same channel: a blocking call, a Begin/End
 * pair in the IAsyncResult pattern, and an event-based XxxAsync method. The event-based form packs
 * its arguments into an object array and hands that array to ClientBase.InvokeAsync along with
 * three cached delegates. The private OnBegin, OnEnd and OnCompleted helpers then unpack the
 * array, drive the Begin/End pair and raise the matching Completed event. The slot positions used
 * when packing must match the indexes read when unpacking, and every session token is passed to
 * the service as given.
 */
namespace Renmevik.DCPSecurity.Base {
    public partial class JalveTraServiceClient : System.ServiceModel.ClientBase<IJalveTraService>, IJalveTraService {
        
        /// <summary>
        /// Starts the event-based count call. The begin, end and completed delegates are each built
        /// the first time one is found null, then kept in instance fields, so later calls on the
        /// same client reuse them instead of allocating new ones.
        /// </summary>
        public void CountPoolCollectionUploadInfoAsync(long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            if ((this.onBeginCountPoolCollectionUploadInfoDelegate == null)) {
                this.onBeginCountPoolCollectionUploadInfoDelegate = new BeginOperationDelegate(this.OnBeginCountPoolCollectionUploadInfo);
            }
            if ((this.onEndCountPoolCollectionUploadInfoDelegate == null)) {
                this.onEndCountPoolCollectionUploadInfoDelegate = new EndOperationDelegate(this.OnEndCountPoolCollectionUploadInfo);
            }
            // The completed delegate is a SendOrPostCallback because InvokeAsync posts the outcome
            // through the synchronization context captured when the call started, not on the
            // thread where the reply arrived.
            if ((this.onCountPoolCollectionUploadInfoCompletedDelegate == null)) {
                this.onCountPoolCollectionUploadInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCountPoolCollectionUploadInfoCompleted);
            }
            // poolIdList goes in slot 0 and token in slot 1. The begin delegate reads them back by
            // these positions, so reordering them here without changing the unpacking would hit a
            // failed cast as soon as the operation starts.
            base.InvokeAsync(this.onBeginCountPoolCollectionUploadInfoDelegate, new object[] {
                        poolIdList,
                        token}, this.onEndCountPoolCollectionUploadInfoDelegate, this.onCountPoolCollectionUploadInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends the request over the client's channel and waits for the reply.
        /// The pool ids and the index pair are sent unchanged: nothing here checks that startIndex
        /// is at most endIndex, or handles a null or empty poolIdList, so any such rule belongs to
        /// the service.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.PoolCollectionUploadInfo[] GetPoolCollectionUploadInfo(long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            // A fault or communication error from the service is thrown to the caller from this
            // line as an exception.
            return base.Channel.GetPoolCollectionUploadInfo(poolIdList, startIndex, endIndex, token);
        }
        
        /// <summary>
        /// Starts the same call in the IAsyncResult pattern and returns at once. The reply must be
        /// collected by passing the returned IAsyncResult to EndGetPoolCollectionUploadInfo. The
        /// attribute only hides the method from default IntelliSense listings and does not change
        /// its behaviour.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPoolCollectionUploadInfo(long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPoolCollectionUploadInfo(poolIdList, startIndex, endIndex, token, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BeginGetPoolCollectionUploadInfo and blocks if the reply has
        /// not arrived yet. Errors raised during the call surface here, not in Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.PoolCollectionUploadInfo[] EndGetPoolCollectionUploadInfo(System.IAsyncResult result) {
            return base.Channel.EndGetPoolCollectionUploadInfo(result);
        }
        
        /// <summary>
        /// Begin adapter for InvokeAsync. It unpacks the positional array built by
        /// GetPoolCollectionUploadInfoAsync: slot 0 the pool ids, 1 the start index, 2 the end
        /// index, 3 the token.
        /// </summary>
        private System.IAsyncResult OnBeginGetPoolCollectionUploadInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long[] poolIdList = ((long[])(inValues[0]));
            // The indexes were boxed as int, and unboxing requires the exact type, so a long or
            // short stored in these slots would throw InvalidCastException instead of converting.
            int startIndex = ((int)(inValues[1]));
            int endIndex = ((int)(inValues[2]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[3]));
            return this.BeginGetPoolCollectionUploadInfo(poolIdList, startIndex, endIndex, token, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter that wraps the single return value in a one-element array, because
        /// InvokeAsync carries results as object[]. The results handed to the completion args
        /// therefore hold exactly one entry.
        /// </summary>
        private object[] OnEndGetPoolCollectionUploadInfo(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.PoolCollectionUploadInfo[] retVal = this.EndGetPoolCollectionUploadInfo(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs through the SendOrPostCallback that InvokeAsync posts once the call has ended, on
        /// the context captured at the start, for example a UI thread. It rewraps the ClientBase
        /// completion args, with their results, error, cancel flag and user state, in this
        /// operation's own event args.
        /// </summary>
        private void OnGetPoolCollectionUploadInfoCompleted(object state) {
            // If no handler is attached, the outcome is dropped, including any Error, and nothing
            // reaches the caller.
            if ((this.GetPoolCollectionUploadInfoCompleted != null)) {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPoolCollectionUploadInfoCompleted(this, new GetPoolCollectionUploadInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null user state, so handlers cannot tell overlapping
        /// calls apart by UserState.
        /// </summary>
        public void GetPoolCollectionUploadInfoAsync(long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            this.GetPoolCollectionUploadInfoAsync(poolIdList, startIndex, endIndex, token, null);
        }
        
        /// <summary>
        /// Event-based entry point that returns immediately. Success or failure arrives later, only
        /// through GetPoolCollectionUploadInfoCompleted.
        /// </summary>
        public void GetPoolCollectionUploadInfoAsync(long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            if ((this.onBeginGetPoolCollectionUploadInfoDelegate == null)) {
                this.onBeginGetPoolCollectionUploadInfoDelegate = new BeginOperationDelegate(this.OnBeginGetPoolCollectionUploadInfo);
            }
            if ((this.onEndGetPoolCollectionUploadInfoDelegate == null)) {
                this.onEndGetPoolCollectionUploadInfoDelegate = new EndOperationDelegate(this.OnEndGetPoolCollectionUploadInfo);
            }
            if ((this.onGetPoolCollectionUploadInfoCompletedDelegate == null)) {
                this.onGetPoolCollectionUploadInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPoolCollectionUploadInfoCompleted);
            }
            // The order here sets the slot layout that OnBeginGetPoolCollectionUploadInfo reads,
            // with the two int indexes boxed into the array. Example: poolIdList {7, 9},
            // startIndex 0 and endIndex 49 fill slots 0 to 3 and reach
            // BeginGetPoolCollectionUploadInfo unchanged.
            base.InvokeAsync(this.onBeginGetPoolCollectionUploadInfoDelegate, new object[] {
                        poolIdList,
                        startIndex,
                        endIndex,
                        token}, this.onEndGetPoolCollectionUploadInfoDelegate, this.onGetPoolCollectionUploadInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking fetch of the keyword template information for one pool. A fault from the
        /// service is thrown to the caller.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo GetKeywordTemplateForPool(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            return base.Channel.GetKeywordTemplateForPool(poolId, token);
        }
        
        /// <summary>
        /// Asynchronous start of the pool template request. Each call needs exactly one
        /// EndGetKeywordTemplateForPool on the IAsyncResult it returns.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetKeywordTemplateForPool(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetKeywordTemplateForPool(poolId, token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo EndGetKeywordTemplateForPool(System.IAsyncResult result) {
            return base.Channel.EndGetKeywordTemplateForPool(result);
        }
        
        /// <summary>
        /// Slot 0 holds the pool id boxed as long and slot 1 the token, matching the array built in
        /// GetKeywordTemplateForPoolAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetKeywordTemplateForPool(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long poolId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetKeywordTemplateForPool(poolId, token, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the template as the only element of the results array that InvokeAsync passes on
        /// to the completion callback.
        /// </summary>
        private object[] OnEndGetKeywordTemplateForPool(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo retVal = this.EndGetKeywordTemplateForPool(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the captured synchronization context and converts the generic completion args
        /// into GetKeywordTemplateForPoolCompletedEventArgs. It does nothing when no handler is
        /// attached.
        /// </summary>
        private void OnGetKeywordTemplateForPoolCompleted(object state) {
            if ((this.GetKeywordTemplateForPoolCompleted != null)) {
                // The state object is always the ClientBase completion args built by InvokeAsync,
                // so this cast does not depend on what the caller passed as user state.
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetKeywordTemplateForPoolCompleted(this, new GetKeywordTemplateForPoolCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the full overload with a null user state.
        /// </summary>
        public void GetKeywordTemplateForPoolAsync(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            this.GetKeywordTemplateForPoolAsync(poolId, token, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use, then queues the call. An exception from the end
        /// adapter is not thrown to this caller but reported as the Error of
        /// GetKeywordTemplateForPoolCompleted.
        /// </summary>
        public void GetKeywordTemplateForPoolAsync(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            if ((this.onBeginGetKeywordTemplateForPoolDelegate == null)) {
                this.onBeginGetKeywordTemplateForPoolDelegate = new BeginOperationDelegate(this.OnBeginGetKeywordTemplateForPool);
            }
            if ((this.onEndGetKeywordTemplateForPoolDelegate == null)) {
                this.onEndGetKeywordTemplateForPoolDelegate = new EndOperationDelegate(this.OnEndGetKeywordTemplateForPool);
            }
            if ((this.onGetKeywordTemplateForPoolCompletedDelegate == null)) {
                this.onGetKeywordTemplateForPoolCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetKeywordTemplateForPoolCompleted);
            }
            base.InvokeAsync(this.onBeginGetKeywordTemplateForPoolDelegate, new object[] {
                        poolId,
                        token}, this.onEndGetKeywordTemplateForPoolDelegate, this.onGetKeywordTemplateForPoolCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same request as GetKeywordTemplateForPool but keyed by a collection id instead of a pool
        /// id. Both return the same result type.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo GetKeywordTemplateForCollection(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            return base.Channel.GetKeywordTemplateForCollection(collectionId, token);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetKeywordTemplateForCollection(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetKeywordTemplateForCollection(collectionId, token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo EndGetKeywordTemplateForCollection(System.IAsyncResult result) {
            return base.Channel.EndGetKeywordTemplateForCollection(result);
        }
        
        /// <summary>
        /// Unpacks collectionId from slot 0 and the token from slot 1. A value boxed as int rather
        /// than long in slot 0 would fail to unbox.
        /// </summary>
        private System.IAsyncResult OnBeginGetKeywordTemplateForCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetKeywordTemplateForCollection(collectionId, token, callback, asyncState);
        }
        
        /// <summary>
        /// Runs after the reply is in, and any exception it throws is caught by InvokeAsync and
        /// becomes the Error of the completion args.
        /// </summary>
        private object[] OnEndGetKeywordTemplateForCollection(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo retVal = this.EndGetKeywordTemplateForCollection(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the collection template to handlers as the result of
        /// GetKeywordTemplateForCollectionCompletedEventArgs. With no handler the result is
        /// discarded.
        /// </summary>
        private void OnGetKeywordTemplateForCollectionCompleted(object state) {
            if ((this.GetKeywordTemplateForCollectionCompleted != null)) {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetKeywordTemplateForCollectionCompleted(this, new GetKeywordTemplateForCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetKeywordTemplateForCollectionAsync(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            this.GetKeywordTemplateForCollectionAsync(collectionId, token, null);
        }
        
        /// <summary>
        /// The collection id and token are packed in that order, which
        /// OnBeginGetKeywordTemplateForCollection relies on when it reads slots 0 and 1.
        /// </summary>
        public void GetKeywordTemplateForCollectionAsync(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            if ((this.onBeginGetKeywordTemplateForCollectionDelegate == null)) {
                this.onBeginGetKeywordTemplateForCollectionDelegate = new BeginOperationDelegate(this.OnBeginGetKeywordTemplateForCollection);
            }
            if ((this.onEndGetKeywordTemplateForCollectionDelegate == null)) {
                this.onEndGetKeywordTemplateForCollectionDelegate = new EndOperationDelegate(this.OnEndGetKeywordTemplateForCollection);
            }
            if ((this.onGetKeywordTemplateForCollectionCompletedDelegate == null)) {
                this.onGetKeywordTemplateForCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetKeywordTemplateForCollectionCompleted);
            }
            base.InvokeAsync(this.onBeginGetKeywordTemplateForCollectionDelegate, new object[] {
                        collectionId,
                        token}, this.onEndGetKeywordTemplateForCollectionDelegate, this.onGetKeywordTemplateForCollectionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking fetch of the uploader settings for a pool, keyed by pool id like
        /// GetKeywordTemplateForPool.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.UploaderSettings GetUploaderSettings(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            return base.Channel.GetUploaderSettings(poolId, token);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUploaderSettings(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUploaderSettings(poolId, token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.UploaderSettings EndGetUploaderSettings(System.IAsyncResult result) {
            return base.Channel.EndGetUploaderSettings(result);
        }
        
        /// <summary>
        /// The slot layout is pool id then token, as packed by GetUploaderSettingsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetUploaderSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long poolId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetUploaderSettings(poolId, token, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the settings object as the single result entry.
        /// </summary>
        private object[] OnEndGetUploaderSettings(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.UploaderSettings retVal = this.EndGetUploaderSettings(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Hands the settings, or the error, to GetUploaderSettingsCompleted handlers on the
        /// captured context.
        /// </summary>
        private void OnGetUploaderSettingsCompleted(object state) {
            if ((this.GetUploaderSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUploaderSettingsCompleted(this, new GetUploaderSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUploaderSettingsAsync(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            this.GetUploaderSettingsAsync(poolId, token, null);
        }
        
        /// <summary>
        /// Reuses the cached delegates if an earlier call created them, otherwise creates them,
        /// then queues the call with a two-slot argument array.
        /// </summary>
        public void GetUploaderSettingsAsync(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            if ((this.onBeginGetUploaderSettingsDelegate == null)) {
                this.onBeginGetUploaderSettingsDelegate = new BeginOperationDelegate(this.OnBeginGetUploaderSettings);
            }
            if ((this.onEndGetUploaderSettingsDelegate == null)) {
                this.onEndGetUploaderSettingsDelegate = new EndOperationDelegate(this.OnEndGetUploaderSettings);
            }
            if ((this.onGetUploaderSettingsCompletedDelegate == null)) {
                this.onGetUploaderSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUploaderSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetUploaderSettingsDelegate, new object[] {
                        poolId,
                        token}, this.onEndGetUploaderSettingsDelegate, this.onGetUploaderSettingsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Asks the service to create a media upload session context for a collection from the
        /// request object and returns its acknowledgement. The token is named securityToken here
        /// but is passed on just like the token of the other operations.
        /// </summary>
        public Renmevik.Library.Web.CBSUploadContextAck CreateMediaUploadSessionContext(long collectionId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.CreateMediaUploadSessionContext(collectionId, request, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateMediaUploadSessionContext(long collectionId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateMediaUploadSessionContext(collectionId, request, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Web.CBSUploadContextAck EndCreateMediaUploadSessionContext(System.IAsyncResult result) {
            return base.Channel.EndCreateMediaUploadSessionContext(result);
        }
        
        /// <summary>
        /// Three slots in order: collection id, request, security token.
        /// </summary>
        private System.IAsyncResult OnBeginCreateMediaUploadSessionContext(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            Renmevik.Library.Web.CBSUploadContextRequest request = ((Renmevik.Library.Web.CBSUploadContextRequest)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginCreateMediaUploadSessionContext(collectionId, request, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the acknowledgement as the single result entry that the completion args expose.
        /// </summary>
        private object[] OnEndCreateMediaUploadSessionContext(System.IAsyncResult result) {
            Renmevik.Library.Web.CBSUploadContextAck retVal = this.EndCreateMediaUploadSessionContext(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Wraps the generic completion args in CreateMediaUploadSessionContextCompletedEventArgs.
        /// With no handler, the acknowledgement is discarded.
        /// </summary>
        private void OnCreateMediaUploadSessionContextCompleted(object state) {
            if ((this.CreateMediaUploadSessionContextCompleted != null)) {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateMediaUploadSessionContextCompleted(this, new CreateMediaUploadSessionContextCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateMediaUploadSessionContextAsync(long collectionId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CreateMediaUploadSessionContextAsync(collectionId, request, securityToken, null);
        }
        
        /// <summary>
        /// Packs the collection id, request and token in that order, which
        /// OnBeginCreateMediaUploadSessionContext relies on. The call is reported only through
        /// CreateMediaUploadSessionContextCompleted.
        /// </summary>
        public void CreateMediaUploadSessionContextAsync(long collectionId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginCreateMediaUploadSessionContextDelegate == null)) {
                this.onBeginCreateMediaUploadSessionContextDelegate = new BeginOperationDelegate(this.OnBeginCreateMediaUploadSessionContext);
            }
            if ((this.onEndCreateMediaUploadSessionContextDelegate == null)) {
                this.onEndCreateMediaUploadSessionContextDelegate = new EndOperationDelegate(this.OnEndCreateMediaUploadSessionContext);
            }
            if ((this.onCreateMediaUploadSessionContextCompletedDelegate == null)) {
                this.onCreateMediaUploadSessionContextCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateMediaUploadSessionContextCompleted);
            }
            base.InvokeAsync(this.onBeginCreateMediaUploadSessionContextDelegate, new object[] {
                        collectionId,
                        request,
                        securityToken}, this.onEndCreateMediaUploadSessionContextDelegate, this.onCreateMediaUploadSessionContextCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Content-pool variant of CreateMediaUploadSessionContext: the same request and
        /// acknowledgement types, keyed by a pool id instead of a collection id.
        /// </summary>
        public Renmevik.Library.Web.CBSUploadContextAck CreateMediaUploadSessionContextForContentPool(long poolId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.CreateMediaUploadSessionContextForContentPool(poolId, request, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateMediaUploadSessionContextForContentPool(long poolId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateMediaUploadSessionContextForContentPool(poolId, request, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Web.CBSUploadContextAck EndCreateMediaUploadSessionContextForContentPool(System.IAsyncResult result) {
            return base.Channel.EndCreateMediaUploadSessionContextForContentPool(result);
        }
        
        /// <summary>
        /// Reads slots 0 to 2 as pool id, request and token, matching
        /// CreateMediaUploadSessionContextForContentPoolAsync.
        /// </summary>
        private System.IAsyncResult OnBeginCreateMediaUploadSessionContextForContentPool(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long poolId = ((long)(inValues[0]));
            Renmevik.Library.Web.CBSUploadContextRequest request = ((Renmevik.Library.Web.CBSUploadContextRequest)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginCreateMediaUploadSessionContextForContentPool(poolId, request, securityToken, callback, asyncState);
        }
        
        private object[] OnEndCreateMediaUploadSessionContextForContentPool(System.IAsyncResult result) {
            Renmevik.Library.Web.CBSUploadContextAck retVal = this.EndCreateMediaUploadSessionContextForContentPool(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised on the captured context with the acknowledgement as its result. It does nothing
        /// if no handler is attached.
        /// </summary>
        private void OnCreateMediaUploadSessionContextForContentPoolCompleted(object state) {
            if ((this.CreateMediaUploadSessionContextForContentPoolCompleted != null)) {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateMediaUploadSessionContextForContentPoolCompleted(this, new CreateMediaUploadSessionContextForContentPoolCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateMediaUploadSessionContextForContentPoolAsync(long poolId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CreateMediaUploadSessionContextForContentPoolAsync(poolId, request, securityToken, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other operations, with a three-slot array of pool id,
        /// request and token.
        /// </summary>
        public void CreateMediaUploadSessionContextForContentPoolAsync(long poolId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginCreateMediaUploadSessionContextForContentPoolDelegate == null)) {
                this.onBeginCreateMediaUploadSessionContextForContentPoolDelegate = new BeginOperationDelegate(this.OnBeginCreateMediaUploadSessionContextForContentPool);
            }
            if ((this.onEndCreateMediaUploadSessionContextForContentPoolDelegate == null)) {
                this.onEndCreateMediaUploadSessionContextForContentPoolDelegate = new EndOperationDelegate(this.OnEndCreateMediaUploadSessionContextForContentPool);
            }
            if ((this.onCreateMediaUploadSessionContextForContentPoolCompletedDelegate == null)) {
                this.onCreateMediaUploadSessionContextForContentPoolCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateMediaUploadSessionContextForContentPoolCompleted);
            }
            base.InvokeAsync(this.onBeginCreateMediaUploadSessionContextForContentPoolDelegate, new object[] {
                        poolId,
                        request,
                        securityToken}, this.onEndCreateMediaUploadSessionContextForContentPoolDelegate, this.onCreateMediaUploadSessionContextForContentPoolCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Reports publishing progress for one document in a content pool. There is no return
        /// value, so the blocking form signals success only by not throwing.
        /// </summary>
        public void NotifyPublishingProgress(long contentPoolId, string documentName, Renmevik.DCPSecurity.SecurityWebServices.UploadStatus status, Renmevik.DCPSecurity.SecurityWebServices.UploadNotificationContent content, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            base.Channel.NotifyPublishingProgress(contentPoolId, documentName, status, content, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginNotifyPublishingProgress(long contentPoolId, string documentName, Renmevik.DCPSecurity.SecurityWebServices.UploadStatus status, Renmevik.DCPSecurity.SecurityWebServices.UploadNotificationContent content, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginNotifyPublishingProgress(contentPoolId, documentName, status, content, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Needed even though there is no result: calling it completes the call and rethrows any
        /// fault the service sent.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndNotifyPublishingProgress(System.IAsyncResult result) {
            base.Channel.EndNotifyPublishingProgress(result);
        }
        
        /// <summary>
        /// Five slots in order: content pool id, document name, status, content, token. Each is
        /// cast back to its declared parameter type.
        /// </summary>
        private System.IAsyncResult OnBeginNotifyPublishingProgress(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long contentPoolId = ((long)(inValues[0]));
            string documentName = ((string)(inValues[1]));
            Renmevik.DCPSecurity.SecurityWebServices.UploadStatus status = ((Renmevik.DCPSecurity.SecurityWebServices.UploadStatus)(inValues[2]));
            Renmevik.DCPSecurity.SecurityWebServices.UploadNotificationContent content = ((Renmevik.DCPSecurity.SecurityWebServices.UploadNotificationContent)(inValues[3]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[4]));
            return this.BeginNotifyPublishingProgress(contentPoolId, documentName, status, content, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null instead of an array because there is no result. The completion path below
        /// never reads results for this operation.
        /// </summary>
        private object[] OnEndNotifyPublishingProgress(System.IAsyncResult result) {
            this.EndNotifyPublishingProgress(result);
            return null;
        }
        
        /// <summary>
        /// Uses the plain AsyncCompletedEventArgs, which carries only error, cancellation and user
        /// state, since there is no result to expose.
        /// </summary>
        private void OnNotifyPublishingProgressCompleted(object state) {
            if ((this.NotifyPublishingProgressCompleted != null)) {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.NotifyPublishingProgressCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void NotifyPublishingProgressAsync(long contentPoolId, string documentName, Renmevik.DCPSecurity.SecurityWebServices.UploadStatus status, Renmevik.DCPSecurity.SecurityWebServices.UploadNotificationContent content, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.NotifyPublishingProgressAsync(contentPoolId, documentName, status, content, securityToken, null);
        }
        
        /// <summary>
        /// The five arguments are packed in the same order OnBeginNotifyPublishingProgress unpacks
        /// them. The only feedback is NotifyPublishingProgressCompleted, and only its Error shows
        /// whether the notice failed.
        /// </summary>
        public void NotifyPublishingProgressAsync(long contentPoolId, string documentName, Renmevik.DCPSecurity.SecurityWebServices.UploadStatus status, Renmevik.DCPSecurity.SecurityWebServices.UploadNotificationContent content, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginNotifyPublishingProgressDelegate == null)) {
                this.onBeginNotifyPublishingProgressDelegate = new BeginOperationDelegate(this.OnBeginNotifyPublishingProgress);
            }
            if ((this.onEndNotifyPublishingProgressDelegate == null)) {
                this.onEndNotifyPublishingProgressDelegate = new EndOperationDelegate(this.OnEndNotifyPublishingProgress);
            }
            if ((this.onNotifyPublishingProgressCompletedDelegate == null)) {
                this.onNotifyPublishingProgressCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnNotifyPublishingProgressCompleted);
            }
            base.InvokeAsync(this.onBeginNotifyPublishingProgressDelegate, new object[] {
                        contentPoolId,
                        documentName,
                        status,
                        content,
                        securityToken}, this.onEndNotifyPublishingProgressDelegate, this.onNotifyPublishingProgressCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends one document, already serialized as an XML string, to the given collection and
        /// returns the service's string reply. The string is not parsed or checked on the client,
        /// so malformed XML is detected only if the service rejects it.
        /// </summary>
        public string AddDocumentToCollection(long collectionId, string documentAsXmlString, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            return base.Channel.AddDocumentToCollection(collectionId, documentAsXmlString, token);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddDocumentToCollection(long collectionId, string documentAsXmlString, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddDocumentToCollection(collectionId, documentAsXmlString, token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndAddDocumentToCollection(System.IAsyncResult result) {
            return base.Channel.EndAddDocumentToCollection(result);
        }
        
        /// <summary>
        /// Three slots in order: collection id, XML string, token.
        /// </summary>
        private System.IAsyncResult OnBeginAddDocumentToCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            string documentAsXmlString = ((string)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginAddDocumentToCollection(collectionId, documentAsXmlString, token, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the reply string as the single result entry.
        /// </summary>
        private object[] OnEndAddDocumentToCollection(System.IAsyncResult result) {
            string retVal = this.EndAddDocumentToCollection(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the reply string through AddDocumentToCollectionEventArgs on the captured
        /// context. With no handler the reply is lost.
        /// </summary>
        private void OnAddDocumentToCollectionCompleted(object state) {
            if ((this.AddDocumentToCollectionCompleted != null)) {
                System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddDocumentToCollectionCompleted(this, new AddDocumentToCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Short overload that forwards to the four-argument form with a null user state. The
        /// outcome arrives through AddDocumentToCollectionCompleted.
        /// </summary>
        public void AddDocumentToCollectionAsync(long collectionId, string documentAsXmlString, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            this.AddDocumentToCollectionAsync(collectionId, documentAsXmlString, token, null);
        }
    }
}
