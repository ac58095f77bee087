/*
 * Gives callers the synchronization operations of the IJalveTraService WCF contract in three
 * forms: a blocking call that goes straight through base.Channel, a Begin/End pair that also goes
 * straight to the channel, and an event-based Async method. Each Async method creates its three
 * delegates on first use and stores them in fields. It then packs its arguments into an object
 * array and passes everything to ClientBase.InvokeAsync. InvokeAsync calls the OnBegin adapter to
 * unpack the array and start the Begin call, then the OnEnd adapter to finish the call and wrap
 * any return value. Last, it posts the Completed adapter to the synchronization context captured
 * at the start, and that adapter raises the public Completed event with typed arguments. Because
 * of this shared path, the order and types of the values packed in each Async method must match
 * the indexes and casts its OnBegin adapter uses.
 */
namespace Renmevik.DCPSecurity.Base {
    using System;
    
    
    public partial class JalveTraServiceClient : System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>, Renmevik.DCPSecurity.Base.IJalveTraService {
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts once the add-to-collections call
        /// has finished. The state is the base InvokeAsyncCompletedEventArgs, which carries the
        /// results array from the end step, any exception, the cancel flag and the caller's
        /// userState.
        /// </summary>
        private void OnAddDocumentToCollectionsWithSynchCompleted(object state) {
            // If no handler is subscribed, the outcome of the call, including any error, is
            // dropped without notice, because nothing else reports it.
            if ((this.AddDocumentToCollectionsWithSynchCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                // e.Results goes through unchanged so the typed event arguments can expose the
                // value produced by the end step. Error, Cancelled and UserState keep the base
                // values, so handlers can tell a failed call from a successful one.
                this.AddDocumentToCollectionsWithSynchCompleted(this, new AddDocumentToCollectionsWithSynchCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// This overload forwards a null userState, so every call started through it reaches the
        /// Completed handler with UserState null. Such calls can't be told apart by their state.
        /// </summary>
        public void AddDocumentToCollectionsWithSynchAsync(long[] coolIdList, string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload) {
            this.AddDocumentToCollectionsWithSynchAsync(coolIdList, document, securityToken, directUpload, null);
        }
        
        /// <summary>
        /// Starts the call and returns at once. The array below is packed as coolIdList, document,
        /// securityToken, directUpload, and the begin adapter has to read it in that same index
        /// order.
        /// </summary>
        public void AddDocumentToCollectionsWithSynchAsync(long[] coolIdList, string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload, object userState) {
            // Each delegate is built only while its field is still null. After the first Async
            // call on this client instance, later calls reuse the same three delegate objects.
            if ((this.onBeginAddDocumentToCollectionsWithSynchDelegate == null)) {
                this.onBeginAddDocumentToCollectionsWithSynchDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginAddDocumentToCollectionsWithSynch);
            }
            if ((this.onEndAddDocumentToCollectionsWithSynchDelegate == null)) {
                this.onEndAddDocumentToCollectionsWithSynchDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndAddDocumentToCollectionsWithSynch);
            }
            // The completion callback is a SendOrPostCallback because InvokeAsync posts it through
            // the synchronization context captured when the call starts. The Completed event is
            // therefore raised on that context, for example a UI thread, rather than on the thread
            // that finished the network call.
            if ((this.onAddDocumentToCollectionsWithSynchCompletedDelegate == null)) {
                this.onAddDocumentToCollectionsWithSynchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddDocumentToCollectionsWithSynchCompleted);
            }
            // directUpload is boxed here as a bool, so the unpacking side must unbox it as exactly
            // bool. The userState travels with the call and comes back as UserState in the
            // Completed event.
            base.InvokeAsync(this.onBeginAddDocumentToCollectionsWithSynchDelegate, new object[] {
                        coolIdList,
                        document,
                        securityToken,
                        directUpload}, this.onEndAddDocumentToCollectionsWithSynchDelegate, this.onAddDocumentToCollectionsWithSynchCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks until the service replies to the delete for this document id. The method returns
        /// nothing, so success shows only as the absence of an exception, and faults or transport
        /// errors surface here as exceptions.
        /// </summary>
        public void DeleteDocumentInPool(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            base.Channel.DeleteDocumentInPool(docId, securityToken);
        }
        
        /// <summary>
        /// The Advanced editor-browsable state hides this Begin/End pair from code completion in
        /// editors that honor it. The pair still goes straight to the channel and skips the event
        /// machinery.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteDocumentInPool(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            // The returned IAsyncResult must later be passed to EndDeleteDocumentInPool to
            // complete the call and to observe any error.
            return base.Channel.BeginDeleteDocumentInPool(docId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteDocumentInPool(System.IAsyncResult result) {
            // Waits for the begun call if it hasn't finished yet. Errors from the service are
            // thrown here, not from the Begin call.
            base.Channel.EndDeleteDocumentInPool(result);
        }
        
        /// <summary>
        /// Begin adapter used by InvokeAsync. It unpacks the array built by
        /// DeleteDocumentInPoolAsync and forwards callback and asyncState untouched, because
        /// InvokeAsync relies on those two to route completion back to its own handling.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteDocumentInPool(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The slot holds a boxed long because docId is declared long, so this unbox succeeds.
            // For example, DeleteDocumentInPoolAsync(42, token) packs {42L, token}, and this line
            // yields 42.
            long docId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginDeleteDocumentInPool(docId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter. Finishing the call is the step where a server error surfaces; InvokeAsync
        /// catches that exception and hands it to the Completed event as Error.
        /// </summary>
        private object[] OnEndDeleteDocumentInPool(System.IAsyncResult result) {
            this.EndDeleteDocumentInPool(result);
            // The operation has no return value, so no results array is produced. For the same
            // reason, the completed handler builds a plain AsyncCompletedEventArgs with no
            // results.
            return null;
        }
        
        /// <summary>
        /// Posted by InvokeAsync after the delete finishes. The state must be the base
        /// completed-event arguments, and the cast below throws if it is anything else.
        /// </summary>
        private void OnDeleteDocumentInPoolCompleted(object state) {
            if ((this.DeleteDocumentInPoolCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                // Only error, cancellation and userState are forwarded, since the delete yields no
                // value for handlers to read.
                this.DeleteDocumentInPoolCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the delete with a null userState, so its Completed event carries no caller state.
        /// </summary>
        public void DeleteDocumentInPoolAsync(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.DeleteDocumentInPoolAsync(docId, securityToken, null);
        }
        
        /// <summary>
        /// Follows the same three-delegate setup as the other Async methods. docId goes first and
        /// securityToken second, matching indexes 0 and 1 read by OnBeginDeleteDocumentInPool.
        /// </summary>
        public void DeleteDocumentInPoolAsync(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginDeleteDocumentInPoolDelegate == null)) {
                this.onBeginDeleteDocumentInPoolDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginDeleteDocumentInPool);
            }
            if ((this.onEndDeleteDocumentInPoolDelegate == null)) {
                this.onEndDeleteDocumentInPoolDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndDeleteDocumentInPool);
            }
            if ((this.onDeleteDocumentInPoolCompletedDelegate == null)) {
                this.onDeleteDocumentInPoolCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteDocumentInPoolCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteDocumentInPoolDelegate, new object[] {
                        docId,
                        securityToken}, this.onEndDeleteDocumentInPoolDelegate, this.onDeleteDocumentInPoolCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends the document string, the token and the directUpload flag. It
        /// returns the DocUploadUpdateSynchData deserialized from the service's reply.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData SynchronizeDocument(string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload) {
            return base.Channel.SynchronizeDocument(document, securityToken, directUpload);
        }
        
        /// <summary>
        /// When this is reached through the begin adapter, callback and asyncState belong to
        /// InvokeAsync. A direct caller supplies its own and gets asyncState back on the returned
        /// IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSynchronizeDocument(string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSynchronizeDocument(document, securityToken, directUpload, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData EndSynchronizeDocument(System.IAsyncResult result) {
            // Returns the service's data once the call completes and rethrows any error the call
            // produced.
            return base.Channel.EndSynchronizeDocument(result);
        }
        
        /// <summary>
        /// Reads slots 0 to 2 in the order SynchronizeDocumentAsync packs them: document,
        /// securityToken, directUpload.
        /// </summary>
        private System.IAsyncResult OnBeginSynchronizeDocument(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string document = ((string)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            // Unboxing to bool throws InvalidCastException if the slot holds anything else, null
            // included. This cast and the packing in SynchronizeDocumentAsync must stay in step.
            bool directUpload = ((bool)(inValues[2]));
            return this.BeginSynchronizeDocument(document, securityToken, directUpload, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single return value in a one-element array, which InvokeAsync hands to the
        /// completed handler as e.Results.
        /// </summary>
        private object[] OnEndSynchronizeDocument(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData retVal = this.EndSynchronizeDocument(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Unlike the delete handlers, this one builds its own event-argument type so the returned
        /// DocUploadUpdateSynchData reaches handlers through e.Results.
        /// </summary>
        private void OnSynchronizeDocumentCompleted(object state) {
            if ((this.SynchronizeDocumentCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                // When the end step threw, Error carries that exception, and the results array
                // passed along is whatever InvokeAsync recorded for the failed call.
                this.SynchronizeDocumentCompleted(this, new SynchronizeDocumentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the document synchronization with no userState attached.
        /// </summary>
        public void SynchronizeDocumentAsync(string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload) {
            this.SynchronizeDocumentAsync(document, securityToken, directUpload, null);
        }
        
        /// <summary>
        /// Non-blocking: InvokeAsync returns immediately, and the outcome arrives only through
        /// SynchronizeDocumentCompleted, if a handler is subscribed.
        /// </summary>
        public void SynchronizeDocumentAsync(string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload, object userState) {
            if ((this.onBeginSynchronizeDocumentDelegate == null)) {
                this.onBeginSynchronizeDocumentDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginSynchronizeDocument);
            }
            if ((this.onEndSynchronizeDocumentDelegate == null)) {
                this.onEndSynchronizeDocumentDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndSynchronizeDocument);
            }
            if ((this.onSynchronizeDocumentCompletedDelegate == null)) {
                this.onSynchronizeDocumentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSynchronizeDocumentCompleted);
            }
            base.InvokeAsync(this.onBeginSynchronizeDocumentDelegate, new object[] {
                        document,
                        securityToken,
                        directUpload}, this.onEndSynchronizeDocumentDelegate, this.onSynchronizeDocumentCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends the id list with the token and returns the
        /// CollectionFullSynchData array exactly as the service sends it back.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.CollectionFullSynchData[] GetCollectionForSynchronization(long[] coolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetCollectionForSynchronization(coolIdList, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCollectionForSynchronization(long[] coolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCollectionForSynchronization(coolIdList, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.CollectionFullSynchData[] EndGetCollectionForSynchronization(System.IAsyncResult result) {
            return base.Channel.EndGetCollectionForSynchronization(result);
        }
        
        /// <summary>
        /// The long[] cast is a reference cast. A null array in slot 0 passes through to the
        /// service as null, while any other type throws.
        /// </summary>
        private System.IAsyncResult OnBeginGetCollectionForSynchronization(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long[] coolIdList = ((long[])(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetCollectionForSynchronization(coolIdList, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The whole reply array becomes the single element of the results array. For example, a
        /// reply of three items gives e.Results a length of 1, and its one element is an array of
        /// length 3.
        /// </summary>
        private object[] OnEndGetCollectionForSynchronization(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.CollectionFullSynchData[] retVal = this.EndGetCollectionForSynchronization(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Posted on the captured synchronization context when the collection fetch ends. Without a
        /// subscriber, the fetched array is discarded.
        /// </summary>
        private void OnGetCollectionForSynchronizationCompleted(object state) {
            if ((this.GetCollectionForSynchronizationCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                // The typed arguments receive e.Results so handlers can reach the fetched array.
                // Error is set instead when the fetch failed.
                this.GetCollectionForSynchronizationCompleted(this, new GetCollectionForSynchronizationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCollectionForSynchronizationAsync(long[] coolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetCollectionForSynchronizationAsync(coolIdList, securityToken, null);
        }
        
        /// <summary>
        /// Packs coolIdList and then securityToken, the order
        /// OnBeginGetCollectionForSynchronization reads at indexes 0 and 1.
        /// </summary>
        public void GetCollectionForSynchronizationAsync(long[] coolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetCollectionForSynchronizationDelegate == null)) {
                this.onBeginGetCollectionForSynchronizationDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginGetCollectionForSynchronization);
            }
            if ((this.onEndGetCollectionForSynchronizationDelegate == null)) {
                this.onEndGetCollectionForSynchronizationDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndGetCollectionForSynchronization);
            }
            if ((this.onGetCollectionForSynchronizationCompletedDelegate == null)) {
                this.onGetCollectionForSynchronizationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCollectionForSynchronizationCompleted);
            }
            base.InvokeAsync(this.onBeginGetCollectionForSynchronizationDelegate, new object[] {
                        coolIdList,
                        securityToken}, this.onEndGetCollectionForSynchronizationDelegate, this.onGetCollectionForSynchronizationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that takes a pool id, the collection payload and the token. It returns the
        /// service's CollUploadUpdateSynchData.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.CollUploadUpdateSynchData AddSynchronizedCollection(long poolId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.AddSynchronizedCollection(poolId, data, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddSynchronizedCollection(long poolId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddSynchronizedCollection(poolId, data, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.CollUploadUpdateSynchData EndAddSynchronizedCollection(System.IAsyncResult result) {
            return base.Channel.EndAddSynchronizedCollection(result);
        }
        
        /// <summary>
        /// Reads three slots: poolId as a boxed long, then data and securityToken through reference
        /// casts that let null through.
        /// </summary>
        private System.IAsyncResult OnBeginAddSynchronizedCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long poolId = ((long)(inValues[0]));
            Renmevik.LibraryCore.WebServices.CollUploadSynchData data = ((Renmevik.LibraryCore.WebServices.CollUploadSynchData)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginAddSynchronizedCollection(poolId, data, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the result as a one-element array, so the completed handler finds the
        /// CollUploadUpdateSynchData at index 0 of e.Results.
        /// </summary>
        private object[] OnEndAddSynchronizedCollection(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.CollUploadUpdateSynchData retVal = this.EndAddSynchronizedCollection(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised after the add-collection call ends. The state must be the base
        /// InvokeAsyncCompletedEventArgs that InvokeAsync posts.
        /// </summary>
        private void OnAddSynchronizedCollectionCompleted(object state) {
            if ((this.AddSynchronizedCollectionCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                // Uses a typed argument class so the value returned by the add reaches handlers
                // together with error, cancellation and userState.
                this.AddSynchronizedCollectionCompleted(this, new AddSynchronizedCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddSynchronizedCollectionAsync(long poolId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.AddSynchronizedCollectionAsync(poolId, data, securityToken, null);
        }
        
        /// <summary>
        /// The array order poolId, data, securityToken mirrors the blocking signature and the
        /// indexes read in OnBeginAddSynchronizedCollection.
        /// </summary>
        public void AddSynchronizedCollectionAsync(long poolId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginAddSynchronizedCollectionDelegate == null)) {
                this.onBeginAddSynchronizedCollectionDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginAddSynchronizedCollection);
            }
            if ((this.onEndAddSynchronizedCollectionDelegate == null)) {
                this.onEndAddSynchronizedCollectionDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndAddSynchronizedCollection);
            }
            if ((this.onAddSynchronizedCollectionCompletedDelegate == null)) {
                this.onAddSynchronizedCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddSynchronizedCollectionCompleted);
            }
            base.InvokeAsync(this.onBeginAddSynchronizedCollectionDelegate, new object[] {
                        poolId,
                        data,
                        securityToken}, this.onEndAddSynchronizedCollectionDelegate, this.onAddSynchronizedCollectionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking delete by collection id. Nothing is returned, so success shows only as the
        /// absence of an exception.
        /// </summary>
        public void DeleteSynchronizedCollection(long collId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            base.Channel.DeleteSynchronizedCollection(collId, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteSynchronizedCollection(long collId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteSynchronizedCollection(collId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteSynchronizedCollection(System.IAsyncResult result) {
            base.Channel.EndDeleteSynchronizedCollection(result);
        }
        
        /// <summary>
        /// Unpacks collId from slot 0 as a boxed long and the token from slot 1, the layout
        /// DeleteSynchronizedCollectionAsync builds.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteSynchronizedCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginDeleteSynchronizedCollection(collId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Finishing the call rethrows any server error so InvokeAsync can report it. The null
        /// return means handlers get no results.
        /// </summary>
        private object[] OnEndDeleteSynchronizedCollection(System.IAsyncResult result) {
            this.EndDeleteSynchronizedCollection(result);
            return null;
        }
        
        /// <summary>
        /// Forwards only error, cancellation and userState, because this delete has no value to
        /// pass on.
        /// </summary>
        private void OnDeleteSynchronizedCollectionCompleted(object state) {
            if ((this.DeleteSynchronizedCollectionCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteSynchronizedCollectionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteSynchronizedCollectionAsync(long collId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.DeleteSynchronizedCollectionAsync(collId, securityToken, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other Async methods, packing collId first and
        /// securityToken second.
        /// </summary>
        public void DeleteSynchronizedCollectionAsync(long collId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginDeleteSynchronizedCollectionDelegate == null)) {
                this.onBeginDeleteSynchronizedCollectionDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginDeleteSynchronizedCollection);
            }
            if ((this.onEndDeleteSynchronizedCollectionDelegate == null)) {
                this.onEndDeleteSynchronizedCollectionDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndDeleteSynchronizedCollection);
            }
            if ((this.onDeleteSynchronizedCollectionCompletedDelegate == null)) {
                this.onDeleteSynchronizedCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteSynchronizedCollectionCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteSynchronizedCollectionDelegate, new object[] {
                        collId,
                        securityToken}, this.onEndDeleteSynchronizedCollectionDelegate, this.onDeleteSynchronizedCollectionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking update of the collection identified by collId with the given payload. Unlike
        /// AddSynchronizedCollection, it returns nothing to the caller.
        /// </summary>
        public void SynchronizeCollection(long collId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            base.Channel.SynchronizeCollection(collId, data, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSynchronizeCollection(long collId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSynchronizeCollection(collId, data, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSynchronizeCollection(System.IAsyncResult result) {
            base.Channel.EndSynchronizeCollection(result);
        }
        
        /// <summary>
        /// Reads collId at index 0; otherwise the three-slot layout matches the add-collection
        /// adapter, with data at 1 and the token at 2.
        /// </summary>
        private System.IAsyncResult OnBeginSynchronizeCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collId = ((long)(inValues[0]));
            Renmevik.LibraryCore.WebServices.CollUploadSynchData data = ((Renmevik.LibraryCore.WebServices.CollUploadSynchData)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginSynchronizeCollection(collId, data, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the call, which is where a service fault is raised, and returns null because there
        /// is no result to wrap.
        /// </summary>
        private object[] OnEndSynchronizeCollection(System.IAsyncResult result) {
            this.EndSynchronizeCollection(result);
            return null;
        }
        
        /// <summary>
        /// Builds a plain AsyncCompletedEventArgs, so handlers learn only whether the update failed
        /// or was cancelled, plus their userState.
        /// </summary>
        private void OnSynchronizeCollectionCompleted(object state) {
            if ((this.SynchronizeCollectionCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.SynchronizeCollectionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SynchronizeCollectionAsync(long collId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.SynchronizeCollectionAsync(collId, data, securityToken, null);
        }
        
        /// <summary>
        /// Packs collId, data and securityToken in the order OnBeginSynchronizeCollection casts
        /// them. A different order makes the long unbox at index 0 throw.
        /// </summary>
        public void SynchronizeCollectionAsync(long collId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginSynchronizeCollectionDelegate == null)) {
                this.onBeginSynchronizeCollectionDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginSynchronizeCollection);
            }
            if ((this.onEndSynchronizeCollectionDelegate == null)) {
                this.onEndSynchronizeCollectionDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndSynchronizeCollection);
            }
            if ((this.onSynchronizeCollectionCompletedDelegate == null)) {
                this.onSynchronizeCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSynchronizeCollectionCompleted);
            }
            base.InvokeAsync(this.onBeginSynchronizeCollectionDelegate, new object[] {
                        collId,
                        data,
                        securityToken}, this.onEndSynchronizeCollectionDelegate, this.onSynchronizeCollectionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends one CollDocLinksUpdateSynchInfo payload with the token. It
        /// returns nothing.
        /// </summary>
        public void SynchronizeDocumentCollectionLinks(Renmevik.LibraryCore.WebServices.CollDocLinksUpdateSynchInfo data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            base.Channel.SynchronizeDocumentCollectionLinks(data, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSynchronizeDocumentCollectionLinks(Renmevik.LibraryCore.WebServices.CollDocLinksUpdateSynchInfo data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSynchronizeDocumentCollectionLinks(data, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSynchronizeDocumentCollectionLinks(System.IAsyncResult result) {
            base.Channel.EndSynchronizeDocumentCollectionLinks(result);
        }
        
        /// <summary>
        /// This operation has no id argument, so slot 0 holds the payload and slot 1 the token.
        /// </summary>
        private System.IAsyncResult OnBeginSynchronizeDocumentCollectionLinks(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.LibraryCore.WebServices.CollDocLinksUpdateSynchInfo data = ((Renmevik.LibraryCore.WebServices.CollDocLinksUpdateSynchInfo)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginSynchronizeDocumentCollectionLinks(data, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completing the call rethrows any error for InvokeAsync to capture. The null return
        /// leaves no results for handlers.
        /// </summary>
        private object[] OnEndSynchronizeDocumentCollectionLinks(System.IAsyncResult result) {
            this.EndSynchronizeDocumentCollectionLinks(result);
            return null;
        }
        
        /// <summary>
        /// Reports only error, cancellation and userState for the link update, since the operation
        /// yields no value.
        /// </summary>
        private void OnSynchronizeDocumentCollectionLinksCompleted(object state) {
            if ((this.SynchronizeDocumentCollectionLinksCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.SynchronizeDocumentCollectionLinksCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SynchronizeDocumentCollectionLinksAsync(Renmevik.LibraryCore.WebServices.CollDocLinksUpdateSynchInfo data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.SynchronizeDocumentCollectionLinksAsync(data, securityToken, null);
        }
        
        /// <summary>
        /// Only two slots are packed, data then securityToken, matching the two indexes read by
        /// OnBeginSynchronizeDocumentCollectionLinks.
        /// </summary>
        public void SynchronizeDocumentCollectionLinksAsync(Renmevik.LibraryCore.WebServices.CollDocLinksUpdateSynchInfo data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginSynchronizeDocumentCollectionLinksDelegate == null)) {
                this.onBeginSynchronizeDocumentCollectionLinksDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginSynchronizeDocumentCollectionLinks);
            }
            if ((this.onEndSynchronizeDocumentCollectionLinksDelegate == null)) {
                this.onEndSynchronizeDocumentCollectionLinksDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndSynchronizeDocumentCollectionLinks);
            }
            if ((this.onSynchronizeDocumentCollectionLinksCompletedDelegate == null)) {
                this.onSynchronizeDocumentCollectionLinksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSynchronizeDocumentCollectionLinksCompleted);
            }
            base.InvokeAsync(this.onBeginSynchronizeDocumentCollectionLinksDelegate, new object[] {
                        data,
                        securityToken}, this.onEndSynchronizeDocumentCollectionLinksDelegate, this.onSynchronizeDocumentCollectionLinksCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns the service's answer for the given pool and last-sync time.
        /// The DateTime goes to the channel as given, with no conversion to UTC on this side.
        /// </summary>
        public bool IsSynchroRequired(long pooldId, System.DateTime lastSynchUTCTimestamp, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.IsSynchroRequired(pooldId, lastSynchUTCTimestamp, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsSynchroRequired(long pooldId, System.DateTime lastSynchUTCTimestamp, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsSynchroRequired(pooldId, lastSynchUTCTimestamp, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndIsSynchroRequired(System.IAsyncResult result) {
            return base.Channel.EndIsSynchroRequired(result);
        }
        
        /// <summary>
        /// Unpacks the pool id, the timestamp and the token from the three slots
        /// IsSynchroRequiredAsync fills.
        /// </summary>
        private System.IAsyncResult OnBeginIsSynchroRequired(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long pooldId = ((long)(inValues[0]));
            // DateTime is a value type, so this unbox needs a boxed DateTime in slot 1;
            // IsSynchroRequiredAsync puts one there.
            System.DateTime lastSynchUTCTimestamp = ((System.DateTime)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginIsSynchroRequired(pooldId, lastSynchUTCTimestamp, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the bool into a one-element array. For example, a true reply gives e.Results
        /// holding a single boxed true, which IsSynchroRequiredCompletedEventArgs receives.
        /// </summary>
        private object[] OnEndIsSynchroRequired(System.IAsyncResult result) {
            bool retVal = this.EndIsSynchroRequired(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised after the check completes. When the call failed, handlers should look at Error
        /// rather than rely on a result.
        /// </summary>
        private void OnIsSynchroRequiredCompleted(object state) {
            if ((this.IsSynchroRequiredCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                this.IsSynchroRequiredCompleted(this, new IsSynchroRequiredCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void IsSynchroRequiredAsync(long pooldId, System.DateTime lastSynchUTCTimestamp, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.IsSynchroRequiredAsync(pooldId, lastSynchUTCTimestamp, securityToken, null);
        }
        
        /// <summary>
        /// Packs pooldId, lastSynchUTCTimestamp and securityToken in that order, the indexes
        /// OnBeginIsSynchroRequired reads.
        /// </summary>
        public void IsSynchroRequiredAsync(long pooldId, System.DateTime lastSynchUTCTimestamp, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginIsSynchroRequiredDelegate == null)) {
                this.onBeginIsSynchroRequiredDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginIsSynchroRequired);
            }
            if ((this.onEndIsSynchroRequiredDelegate == null)) {
                this.onEndIsSynchroRequiredDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndIsSynchroRequired);
            }
            if ((this.onIsSynchroRequiredCompletedDelegate == null)) {
                this.onIsSynchroRequiredCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsSynchroRequiredCompleted);
            }
            base.InvokeAsync(this.onBeginIsSynchroRequiredDelegate, new object[] {
                        pooldId,
                        lastSynchUTCTimestamp,
                        securityToken}, this.onEndIsSynchroRequiredDelegate, this.onIsSynchroRequiredCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that passes the content reference and token through the channel and
        /// returns the service's bool unchanged. A fault from the service arrives as an exception,
        /// not as a false result.
        /// </summary>
        public bool AddDocumentToFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            return base.Channel.AddDocumentToFavorite(contentReference, token);
        }
    }
}
