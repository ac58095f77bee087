/*
 * Exposes the remote service's upload-session, collection-document, attached-file and
 * tagging-template operations in three shapes: a blocking call, a Begin/End pair, and an
 * event-based Async method with a Completed event. Blocking and Begin/End members hand their
 * arguments straight to base.Channel, the proxy that ClientBase keeps for the contract. Each Async
 * method boxes its arguments into an object array and gives ClientBase.InvokeAsync three cached
 * delegates. InvokeAsync uses them to call an OnBegin adapter that unpacks the array into a Begin
 * call, then an OnEnd adapter that wraps the End result in an array, then an OnCompleted handler
 * that raises the matching event. The array order in each Async method is the index order its
 * OnBegin adapter reads, so the two must be changed together.
 */
namespace Renmevik.SessionModel.WebSessionModel {
    public partial class MobileDeviceServiceClient : System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>, Renmevik.SessionModel.WebSessionModel.IMobileDeviceService {
        
        /// <summary>
        /// Marked Advanced so editors that honour EditorBrowsable hide this Begin/End pair from
        /// default completion lists, which steers callers to the blocking or event-based forms. The
        /// attribute has no effect at run time.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateMediaUploadSessionContextForContentPool(long poolId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            // Starts the request on the channel and returns at once. The returned IAsyncResult
            // must later be passed to EndCreateMediaUploadSessionContextForContentPool. If
            // callback is not null, the channel invokes it when the reply is ready.
            return base.Channel.BeginCreateMediaUploadSessionContextForContentPool(poolId, request, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Web.CBSUploadContextAck EndCreateMediaUploadSessionContextForContentPool(System.IAsyncResult result) {
            // Completes the call begun above and returns the CBSUploadContextAck. In the Begin/End
            // pattern, a fault or communication error from the call is thrown here rather than
            // from Begin.
            return base.Channel.EndCreateMediaUploadSessionContextForContentPool(result);
        }
        
        /// <summary>
        /// Matches BeginOperationDelegate. ClientBase.InvokeAsync hands back the array built in
        /// CreateMediaUploadSessionContextForContentPoolAsync, so index 0 is poolId, 1 is request
        /// and 2 is securityToken.
        /// </summary>
        private System.IAsyncResult OnBeginCreateMediaUploadSessionContextForContentPool(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxing needs the boxed value to be exactly a long. The Async method boxes its long
            // parameter, so the cast holds; a boxed int in this slot would throw
            // InvalidCastException.
            long poolId = ((long)(inValues[0]));
            Renmevik.Library.Web.CBSUploadContextRequest request = ((Renmevik.Library.Web.CBSUploadContextRequest)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            // Goes through this class's own Begin method instead of the channel, so both
            // asynchronous styles reach base.Channel by one path.
            return this.BeginCreateMediaUploadSessionContextForContentPool(poolId, request, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Matches EndOperationDelegate. InvokeAsync calls it once the Begin operation completes,
        /// and the one-element array it returns becomes InvokeAsyncCompletedEventArgs.Results, with
        /// the ack at index 0.
        /// </summary>
        private object[] OnEndCreateMediaUploadSessionContextForContentPool(System.IAsyncResult result) {
            // An exception thrown by this End call is captured by InvokeAsync and delivered as the
            // Error of the completion args, so no array is produced in that case.
            Renmevik.Library.Web.CBSUploadContextAck retVal = this.EndCreateMediaUploadSessionContextForContentPool(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Serves as the SendOrPostCallback that InvokeAsync posts when the operation finishes. It
        /// runs on the synchronization context captured when the Async call started, such as a UI
        /// thread, so handlers can use that context's objects directly.
        /// </summary>
        private void OnCreateMediaUploadSessionContextForContentPoolCompleted(object state) {
            // When nothing is subscribed, the results and any Error stop here and are reported
            // nowhere else.
            if ((this.CreateMediaUploadSessionContextForContentPoolCompleted != null)) {
                // ClientBase passes its InvokeAsyncCompletedEventArgs as the state object. This
                // cast is how the raw Results array, the Error, the Cancelled flag and the
                // caller's userState reach the handler.
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                // Wraps the untyped Results array in the operation-specific args type, so handlers
                // receive the ack together with Error, Cancelled and UserState.
                this.CreateMediaUploadSessionContextForContentPoolCompleted(this, new CreateMediaUploadSessionContextForContentPoolCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes null as userState. With null, handlers cannot tell
        /// overlapping calls of this operation apart by UserState.
        /// </summary>
        public void CreateMediaUploadSessionContextForContentPoolAsync(long poolId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CreateMediaUploadSessionContextForContentPoolAsync(poolId, request, securityToken, null);
        }
        
        /// <summary>
        /// Starts the operation without blocking; the outcome arrives only through
        /// CreateMediaUploadSessionContextForContentPoolCompleted. userState is carried unchanged
        /// to the event's UserState, which lets a caller match each reply to its request.
        /// </summary>
        public void CreateMediaUploadSessionContextForContentPoolAsync(long poolId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            // Each of the three delegates is created on first use and cached in a field. Later
            // calls on the same client reuse the same instances.
            if ((this.onBeginCreateMediaUploadSessionContextForContentPoolDelegate == null)) {
                this.onBeginCreateMediaUploadSessionContextForContentPoolDelegate = new BeginOperationDelegate(this.OnBeginCreateMediaUploadSessionContextForContentPool);
            }
            if ((this.onEndCreateMediaUploadSessionContextForContentPoolDelegate == null)) {
                this.onEndCreateMediaUploadSessionContextForContentPoolDelegate = new EndOperationDelegate(this.OnEndCreateMediaUploadSessionContextForContentPool);
            }
            if ((this.onCreateMediaUploadSessionContextForContentPoolCompletedDelegate == null)) {
                this.onCreateMediaUploadSessionContextForContentPoolCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateMediaUploadSessionContextForContentPoolCompleted);
            }
            // This array order is the contract with
            // OnBeginCreateMediaUploadSessionContextForContentPool: poolId at 0, request at 1,
            // securityToken at 2. InvokeAsync runs the begin delegate, then the end delegate, then
            // posts the completed delegate.
            base.InvokeAsync(this.onBeginCreateMediaUploadSessionContextForContentPoolDelegate, new object[] {
                        poolId,
                        request,
                        securityToken}, this.onEndCreateMediaUploadSessionContextForContentPoolDelegate, this.onCreateMediaUploadSessionContextForContentPoolCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call: the calling thread waits on base.Channel until the service replies, and
        /// the method returns the service's string reply. directMediaUpload is passed through
        /// without being interpreted here.
        /// </summary>
        public string AddDocumentToCollection(long collectionId, string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directMediaUpload) {
            return base.Channel.AddDocumentToCollection(collectionId, document, securityToken, directMediaUpload);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddDocumentToCollection(long collectionId, string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directMediaUpload, System.AsyncCallback callback, object asyncState) {
            // Takes the same four arguments as the blocking form plus callback and asyncState.
            // Pass the returned IAsyncResult to EndAddDocumentToCollection.
            return base.Channel.BeginAddDocumentToCollection(collectionId, document, securityToken, directMediaUpload, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndAddDocumentToCollection(System.IAsyncResult result) {
            // Returns the string reply of the operation begun by BeginAddDocumentToCollection; any
            // error from the call is thrown here.
            return base.Channel.EndAddDocumentToCollection(result);
        }
        
        /// <summary>
        /// Reads the four values in the order AddDocumentToCollectionAsync boxed them:
        /// collectionId, document, securityToken, directMediaUpload.
        /// </summary>
        private System.IAsyncResult OnBeginAddDocumentToCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            // A null document passes this cast, because casting null to string does not throw, and
            // is sent to the channel as null.
            string document = ((string)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            // Unboxing to bool throws if the slot holds null or another type. The Async method
            // boxes its bool parameter into this slot, so the cast holds.
            bool directMediaUpload = ((bool)(inValues[3]));
            return this.BeginAddDocumentToCollection(collectionId, document, securityToken, directMediaUpload, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the string reply as Results[0] for AddDocumentToCollectionCompletedEventArgs.
        /// </summary>
        private object[] OnEndAddDocumentToCollection(System.IAsyncResult result) {
            string retVal = this.EndAddDocumentToCollection(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion handler for AddDocumentToCollectionAsync. Like the other handlers, it runs on
        /// the posted synchronization context and does nothing when no handler is attached.
        /// </summary>
        private void OnAddDocumentToCollectionCompleted(object state) {
            if ((this.AddDocumentToCollectionCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                // The typed args receive e.Results, whose element 0 is the string produced by
                // OnEndAddDocumentToCollection.
                this.AddDocumentToCollectionCompleted(this, new AddDocumentToCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddDocumentToCollectionAsync(long collectionId, string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directMediaUpload) {
            this.AddDocumentToCollectionAsync(collectionId, document, securityToken, directMediaUpload, null);
        }
        
        /// <summary>
        /// Event-based form: it returns before any reply arrives, and the reply is delivered
        /// through AddDocumentToCollectionCompleted.
        /// </summary>
        public void AddDocumentToCollectionAsync(long collectionId, string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directMediaUpload, object userState) {
            // Lazy creation keeps one delegate per role (begin, end, completed) for the lifetime
            // of this client.
            if ((this.onBeginAddDocumentToCollectionDelegate == null)) {
                this.onBeginAddDocumentToCollectionDelegate = new BeginOperationDelegate(this.OnBeginAddDocumentToCollection);
            }
            if ((this.onEndAddDocumentToCollectionDelegate == null)) {
                this.onEndAddDocumentToCollectionDelegate = new EndOperationDelegate(this.OnEndAddDocumentToCollection);
            }
            if ((this.onAddDocumentToCollectionCompletedDelegate == null)) {
                this.onAddDocumentToCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddDocumentToCollectionCompleted);
            }
            // The element order must stay collectionId, document, securityToken, directMediaUpload
            // to match OnBeginAddDocumentToCollection. The bool is boxed here and unboxed there.
            base.InvokeAsync(this.onBeginAddDocumentToCollectionDelegate, new object[] {
                        collectionId,
                        document,
                        securityToken,
                        directMediaUpload}, this.onEndAddDocumentToCollectionDelegate, this.onAddDocumentToCollectionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Fetches by collectionId and docId through the channel, blocks until the reply arrives,
        /// and returns the service's string reply.
        /// </summary>
        public string GetDocumentFromCollection(long collectionId, long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetDocumentFromCollection(collectionId, docId, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDocumentFromCollection(long collectionId, long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            // Begin half: both ids and the token go to the channel unchanged, with callback and
            // asyncState handled by the channel.
            return base.Channel.BeginGetDocumentFromCollection(collectionId, docId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetDocumentFromCollection(System.IAsyncResult result) {
            return base.Channel.EndGetDocumentFromCollection(result);
        }
        
        /// <summary>
        /// Both ids are boxed longs, so the casts cannot catch an order mistake. For example,
        /// GetDocumentFromCollectionAsync(7, 42, token) builds {7L, 42L, token}, giving
        /// collectionId 7 and docId 42; swapping the two in the array would request document 7 from
        /// collection 42 without any cast failing.
        /// </summary>
        private System.IAsyncResult OnBeginGetDocumentFromCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            long docId = ((long)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginGetDocumentFromCollection(collectionId, docId, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetDocumentFromCollection(System.IAsyncResult result) {
            // The string reply becomes the only element of Results.
            string retVal = this.EndGetDocumentFromCollection(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetDocumentFromCollectionCompleted on the captured context; with no subscriber,
        /// the reply and any Error are discarded.
        /// </summary>
        private void OnGetDocumentFromCollectionCompleted(object state) {
            if ((this.GetDocumentFromCollectionCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                // Index 0 of e.Results holds the string from OnEndGetDocumentFromCollection.
                this.GetDocumentFromCollectionCompleted(this, new GetDocumentFromCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDocumentFromCollectionAsync(long collectionId, long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetDocumentFromCollectionAsync(collectionId, docId, securityToken, null);
        }
        
        /// <summary>
        /// Starts the fetch without blocking; the reply and the caller's userState come back
        /// through GetDocumentFromCollectionCompleted.
        /// </summary>
        public void GetDocumentFromCollectionAsync(long collectionId, long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetDocumentFromCollectionDelegate == null)) {
                this.onBeginGetDocumentFromCollectionDelegate = new BeginOperationDelegate(this.OnBeginGetDocumentFromCollection);
            }
            if ((this.onEndGetDocumentFromCollectionDelegate == null)) {
                this.onEndGetDocumentFromCollectionDelegate = new EndOperationDelegate(this.OnEndGetDocumentFromCollection);
            }
            if ((this.onGetDocumentFromCollectionCompletedDelegate == null)) {
                this.onGetDocumentFromCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDocumentFromCollectionCompleted);
            }
            // Order collectionId, docId, securityToken is what OnBeginGetDocumentFromCollection
            // reads at indices 0, 1 and 2.
            base.InvokeAsync(this.onBeginGetDocumentFromCollectionDelegate, new object[] {
                        collectionId,
                        docId,
                        securityToken}, this.onEndGetDocumentFromCollectionDelegate, this.onGetDocumentFromCollectionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns the DownloadFileInfo array the service sends for this
        /// collectionId and matchId.
        /// </summary>
        public Renmevik.Library.Base.DownloadFileInfo[] GetAttachedFileList(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetAttachedFileList(collectionId, matchId, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAttachedFileList(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            // Begin half of the attached-file query; finish it with EndGetAttachedFileList.
            return base.Channel.BeginGetAttachedFileList(collectionId, matchId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.DownloadFileInfo[] EndGetAttachedFileList(System.IAsyncResult result) {
            return base.Channel.EndGetAttachedFileList(result);
        }
        
        /// <summary>
        /// Same layout as the document fetch: collectionId at 0, matchId at 1, token at 2. Both ids
        /// are longs, so an order mistake is not caught by the casts.
        /// </summary>
        private System.IAsyncResult OnBeginGetAttachedFileList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            long matchId = ((long)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginGetAttachedFileList(collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The whole array is stored as one element, so Results has length 1 and Results[0] is the
        /// DownloadFileInfo[] itself, not its first item.
        /// </summary>
        private object[] OnEndGetAttachedFileList(System.IAsyncResult result) {
            Renmevik.Library.Base.DownloadFileInfo[] retVal = this.EndGetAttachedFileList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetAttachedFileListCompleted with the array wrapped in the typed args; with no
        /// subscriber, nothing is reported.
        /// </summary>
        private void OnGetAttachedFileListCompleted(object state) {
            if ((this.GetAttachedFileListCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAttachedFileListCompleted(this, new GetAttachedFileListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAttachedFileListAsync(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetAttachedFileListAsync(collectionId, matchId, securityToken, null);
        }
        
        /// <summary>
        /// The event-based form of the attached-file query, with userState returned as the event's
        /// UserState.
        /// </summary>
        public void GetAttachedFileListAsync(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetAttachedFileListDelegate == null)) {
                this.onBeginGetAttachedFileListDelegate = new BeginOperationDelegate(this.OnBeginGetAttachedFileList);
            }
            if ((this.onEndGetAttachedFileListDelegate == null)) {
                this.onEndGetAttachedFileListDelegate = new EndOperationDelegate(this.OnEndGetAttachedFileList);
            }
            if ((this.onGetAttachedFileListCompletedDelegate == null)) {
                this.onGetAttachedFileListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAttachedFileListCompleted);
            }
            // Array order collectionId, matchId, securityToken must match
            // OnBeginGetAttachedFileList.
            base.InvokeAsync(this.onBeginGetAttachedFileListDelegate, new object[] {
                        collectionId,
                        matchId,
                        securityToken}, this.onEndGetAttachedFileListDelegate, this.onGetAttachedFileListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The method has no return value: success is indicated only by the channel call returning
        /// without throwing.
        /// </summary>
        public void AddTaggingTemplateToChannel(long channelId, string taggingTemplate, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload) {
            base.Channel.AddTaggingTemplateToChannel(channelId, taggingTemplate, securityToken, directUpload);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddTaggingTemplateToChannel(long channelId, string taggingTemplate, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload, System.AsyncCallback callback, object asyncState) {
            // Begin half of the template upload. Even though no value comes back,
            // EndAddTaggingTemplateToChannel still has to be called with the result.
            return base.Channel.BeginAddTaggingTemplateToChannel(channelId, taggingTemplate, securityToken, directUpload, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddTaggingTemplateToChannel(System.IAsyncResult result) {
            // Calling End completes the operation and is where any fault from the service is
            // thrown.
            base.Channel.EndAddTaggingTemplateToChannel(result);
        }

        /// <summary>
        /// Reads channelId, taggingTemplate, securityToken and directUpload from slots 0 to 3, in
        /// the order AddTaggingTemplateToChannelAsync boxed them.
        /// </summary>
        private System.IAsyncResult OnBeginAddTaggingTemplateToChannel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            string taggingTemplate = ((string)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            bool directUpload = ((bool)(inValues[3]));
            return this.BeginAddTaggingTemplateToChannel(channelId, taggingTemplate, securityToken, directUpload, callback, asyncState);
        }
        
        /// <summary>
        /// The operation has no reply value, so this adapter returns null and the completion args
        /// carry no Results.
        /// </summary>
        private object[] OnEndAddTaggingTemplateToChannel(System.IAsyncResult result) {
            // The End call is kept even though there is nothing to return: it completes the call
            // and raises any error for InvokeAsync to record.
            this.EndAddTaggingTemplateToChannel(result);
            return null;
        }
        
        private void OnAddTaggingTemplateToChannelCompleted(object state) {
            if ((this.AddTaggingTemplateToChannelCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                // Plain AsyncCompletedEventArgs is enough here because there is no result.
                // Handlers check Error to learn whether the template was added.
                this.AddTaggingTemplateToChannelCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddTaggingTemplateToChannelAsync(long channelId, string taggingTemplate, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload) {
            this.AddTaggingTemplateToChannelAsync(channelId, taggingTemplate, securityToken, directUpload, null);
        }
        
        /// <summary>
        /// Event-based upload of a tagging template; the outcome is reported only through
        /// AddTaggingTemplateToChannelCompleted.
        /// </summary>
        public void AddTaggingTemplateToChannelAsync(long channelId, string taggingTemplate, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload, object userState) {
            if ((this.onBeginAddTaggingTemplateToChannelDelegate == null)) {
                this.onBeginAddTaggingTemplateToChannelDelegate = new BeginOperationDelegate(this.OnBeginAddTaggingTemplateToChannel);
            }
            if ((this.onEndAddTaggingTemplateToChannelDelegate == null)) {
                this.onEndAddTaggingTemplateToChannelDelegate = new EndOperationDelegate(this.OnEndAddTaggingTemplateToChannel);
            }
            if ((this.onAddTaggingTemplateToChannelCompletedDelegate == null)) {
                this.onAddTaggingTemplateToChannelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddTaggingTemplateToChannelCompleted);
            }
            // Order channelId, taggingTemplate, securityToken, directUpload must match the indices
            // read in OnBeginAddTaggingTemplateToChannel.
            base.InvokeAsync(this.onBeginAddTaggingTemplateToChannelDelegate, new object[] {
                        channelId,
                        taggingTemplate,
                        securityToken,
                        directUpload}, this.onEndAddTaggingTemplateToChannelDelegate, this.onAddTaggingTemplateToChannelCompletedDelegate, userState);
        }
        
        /// <summary>
        /// startIndex and endIndex are sent as given, with no range check on this side. For
        /// example, 0 and 9 reach the service unchanged, and its reply alone decides how many
        /// TaggingTemplateBasic items come back.
        /// </summary>
        public Renmevik.Library.Base.TaggingTemplateBasic[] GetTaggingTemplateInfoList(long channelId, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetTaggingTemplateInfoList(channelId, startIndex, endIndex, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTaggingTemplateInfoList(long channelId, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            // Begin half of the template list query, with the same four arguments as the blocking
            // form.
            return base.Channel.BeginGetTaggingTemplateInfoList(channelId, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.TaggingTemplateBasic[] EndGetTaggingTemplateInfoList(System.IAsyncResult result) {
            return base.Channel.EndGetTaggingTemplateInfoList(result);
        }
        
        /// <summary>
        /// Four slots: channelId at 0, startIndex at 1, endIndex at 2, securityToken at 3.
        /// GetTaggingTemplateInfoListAsync(5, 0, 9, token) builds {5L, 0, 9, token}, so startIndex
        /// is 0 and endIndex is 9.
        /// </summary>
        private System.IAsyncResult OnBeginGetTaggingTemplateInfoList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            // The indices are boxed as int, not long, so these casts must stay int; unboxing a
            // boxed int as long would throw InvalidCastException.
            int startIndex = ((int)(inValues[1]));
            int endIndex = ((int)(inValues[2]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[3]));
            return this.BeginGetTaggingTemplateInfoList(channelId, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Stores the TaggingTemplateBasic array whole as Results[0].
        /// </summary>
        private object[] OnEndGetTaggingTemplateInfoList(System.IAsyncResult result) {
            Renmevik.Library.Base.TaggingTemplateBasic[] retVal = this.EndGetTaggingTemplateInfoList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetTaggingTemplateInfoListCompleted with the array wrapped in the typed args.
        /// </summary>
        private void OnGetTaggingTemplateInfoListCompleted(object state) {
            if ((this.GetTaggingTemplateInfoListCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTaggingTemplateInfoListCompleted(this, new GetTaggingTemplateInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTaggingTemplateInfoListAsync(long channelId, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetTaggingTemplateInfoListAsync(channelId, startIndex, endIndex, securityToken, null);
        }
        
        /// <summary>
        /// Starts the list query without blocking; the page of templates arrives through
        /// GetTaggingTemplateInfoListCompleted.
        /// </summary>
        public void GetTaggingTemplateInfoListAsync(long channelId, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetTaggingTemplateInfoListDelegate == null)) {
                this.onBeginGetTaggingTemplateInfoListDelegate = new BeginOperationDelegate(this.OnBeginGetTaggingTemplateInfoList);
            }
            if ((this.onEndGetTaggingTemplateInfoListDelegate == null)) {
                this.onEndGetTaggingTemplateInfoListDelegate = new EndOperationDelegate(this.OnEndGetTaggingTemplateInfoList);
            }
            if ((this.onGetTaggingTemplateInfoListCompletedDelegate == null)) {
                this.onGetTaggingTemplateInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTaggingTemplateInfoListCompleted);
            }
            // The element order channelId, startIndex, endIndex, securityToken matches
            // OnBeginGetTaggingTemplateInfoList. Swapping the two ints would not fail a cast and
            // would send the bounds reversed.
            base.InvokeAsync(this.onBeginGetTaggingTemplateInfoListDelegate, new object[] {
                        channelId,
                        startIndex,
                        endIndex,
                        securityToken}, this.onEndGetTaggingTemplateInfoListDelegate, this.onGetTaggingTemplateInfoListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Looks up a template by its string reference rather than a numeric id, and returns the
        /// service's string reply.
        /// </summary>
        public string GetTaggingTemplate(string tagginTemplateRef, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetTaggingTemplate(tagginTemplateRef, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTaggingTemplate(string tagginTemplateRef, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            // Begin half of the template lookup by reference.
            return base.Channel.BeginGetTaggingTemplate(tagginTemplateRef, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetTaggingTemplate(System.IAsyncResult result) {
            return base.Channel.EndGetTaggingTemplate(result);
        }
        
        /// <summary>
        /// Two slots: tagginTemplateRef at 0, securityToken at 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetTaggingTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tagginTemplateRef = ((string)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetTaggingTemplate(tagginTemplateRef, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The string reply becomes Results[0] for GetTaggingTemplateCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetTaggingTemplate(System.IAsyncResult result) {
            string retVal = this.EndGetTaggingTemplate(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetTaggingTemplateCompleted on the captured context when a handler is attached.
        /// </summary>
        private void OnGetTaggingTemplateCompleted(object state) {
            if ((this.GetTaggingTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTaggingTemplateCompleted(this, new GetTaggingTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTaggingTemplateAsync(string tagginTemplateRef, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetTaggingTemplateAsync(tagginTemplateRef, securityToken, null);
        }
        
        /// <summary>
        /// Event-based template lookup; userState is returned unchanged as the event's UserState.
        /// </summary>
        public void GetTaggingTemplateAsync(string tagginTemplateRef, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetTaggingTemplateDelegate == null)) {
                this.onBeginGetTaggingTemplateDelegate = new BeginOperationDelegate(this.OnBeginGetTaggingTemplate);
            }
            if ((this.onEndGetTaggingTemplateDelegate == null)) {
                this.onEndGetTaggingTemplateDelegate = new EndOperationDelegate(this.OnEndGetTaggingTemplate);
            }
            if ((this.onGetTaggingTemplateCompletedDelegate == null)) {
                this.onGetTaggingTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTaggingTemplateCompleted);
            }
            // Order tagginTemplateRef, securityToken must match OnBeginGetTaggingTemplate.
            base.InvokeAsync(this.onBeginGetTaggingTemplateDelegate, new object[] {
                        tagginTemplateRef,
                        securityToken}, this.onEndGetTaggingTemplateDelegate, this.onGetTaggingTemplateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Void operation: it completes when the channel call returns, and any failure comes back
        /// as an exception.
        /// </summary>
        public void DeleteTaggingTemplate(string tagginTemplateRef, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            base.Channel.DeleteTaggingTemplate(tagginTemplateRef, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteTaggingTemplate(string tagginTemplateRef, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            // Begin half of the delete; the delete is complete only after EndDeleteTaggingTemplate
            // has been called.
            return base.Channel.BeginDeleteTaggingTemplate(tagginTemplateRef, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteTaggingTemplate(System.IAsyncResult result) {
            // Any fault from the delete is thrown from this End call.
            base.Channel.EndDeleteTaggingTemplate(result);
        }
        
        /// <summary>
        /// Reads the same two slots as the lookup: reference at 0, token at 1.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteTaggingTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tagginTemplateRef = ((string)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginDeleteTaggingTemplate(tagginTemplateRef, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// There is no reply value, so this adapter returns null after completing the call.
        /// </summary>
        private object[] OnEndDeleteTaggingTemplate(System.IAsyncResult result) {
            this.EndDeleteTaggingTemplate(result);
            return null;
        }
        
        private void OnDeleteTaggingTemplateCompleted(object state) {
            if ((this.DeleteTaggingTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                // Without Results, handlers learn the outcome of the delete only from Error and
                // Cancelled.
                this.DeleteTaggingTemplateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteTaggingTemplateAsync(string tagginTemplateRef, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.DeleteTaggingTemplateAsync(tagginTemplateRef, securityToken, null);
        }
        
        /// <summary>
        /// Starts the delete without blocking; completion is signalled by
        /// DeleteTaggingTemplateCompleted.
        /// </summary>
        public void DeleteTaggingTemplateAsync(string tagginTemplateRef, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginDeleteTaggingTemplateDelegate == null)) {
                this.onBeginDeleteTaggingTemplateDelegate = new BeginOperationDelegate(this.OnBeginDeleteTaggingTemplate);
            }
            if ((this.onEndDeleteTaggingTemplateDelegate == null)) {
                this.onEndDeleteTaggingTemplateDelegate = new EndOperationDelegate(this.OnEndDeleteTaggingTemplate);
            }
            if ((this.onDeleteTaggingTemplateCompletedDelegate == null)) {
                this.onDeleteTaggingTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteTaggingTemplateCompleted);
            }
            // Order tagginTemplateRef, securityToken matches OnBeginDeleteTaggingTemplate.
            base.InvokeAsync(this.onBeginDeleteTaggingTemplateDelegate, new object[] {
                        tagginTemplateRef,
                        securityToken}, this.onEndDeleteTaggingTemplateDelegate, this.onDeleteTaggingTemplateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the existing reference and the new name; the method returns nothing, and a failure
        /// surfaces as an exception from the channel.
        /// </summary>
        public void RenameTaggingTemplate(string tagginTemplateRef, string newName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            base.Channel.RenameTaggingTemplate(tagginTemplateRef, newName, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRenameTaggingTemplate(string tagginTemplateRef, string newName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            // Begin half of the rename; complete it with EndRenameTaggingTemplate.
            return base.Channel.BeginRenameTaggingTemplate(tagginTemplateRef, newName, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRenameTaggingTemplate(System.IAsyncResult result) {
            // The End call completes the rename and is where a service fault is thrown.
            base.Channel.EndRenameTaggingTemplate(result);
        }
        
        /// <summary>
        /// Three slots: tagginTemplateRef, newName, securityToken. Both of the first two are
        /// strings, so the casts would not catch them being swapped.
        /// </summary>
        private System.IAsyncResult OnBeginRenameTaggingTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tagginTemplateRef = ((string)(inValues[0]));
            string newName = ((string)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginRenameTaggingTemplate(tagginTemplateRef, newName, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// There is no reply value, so this adapter returns null and the completion args carry no
        /// Results.
        /// </summary>
        private object[] OnEndRenameTaggingTemplate(System.IAsyncResult result) {
            this.EndRenameTaggingTemplate(result);
            return null;
        }
        
        /// <summary>
        /// Raises RenameTaggingTemplateCompleted with plain AsyncCompletedEventArgs, since the
        /// rename returns nothing. With no subscriber, any Error is dropped here.
        /// </summary>
        private void OnRenameTaggingTemplateCompleted(object state) {
            if ((this.RenameTaggingTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.RenameTaggingTemplateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
    }
}
