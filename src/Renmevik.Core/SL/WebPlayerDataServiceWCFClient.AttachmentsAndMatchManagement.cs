/*
 * Wraps the WebPlayerDataServiceWCF contract for editing and deleting annotations, fetching upload
 * parameters, adding and deleting attachments, adding channel headlines and removing matches, and
 * offers each operation in three shapes. The synchronous and Begin/End forms forward straight to
 * the channel that ClientBase supplies. The event-based XAsync form creates three delegates on
 * first use and caches them in fields. It then passes them to ClientBase.InvokeAsync, with the
 * arguments boxed into an object array. InvokeAsync calls OnBeginX to unpack that array by
 * position, then OnEndX to pack any result into an array, and finally posts OnXCompleted to raise
 * the matching Completed event. The order in which XAsync builds the array must stay aligned with
 * the indexes that OnBeginX reads.
 */
namespace SL {
    /// <remarks/>
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF {
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts once the delete finishes, on the
        /// context captured when the call started. If nothing is subscribed to
        /// DeleteDocumentAnnotationCompleted, the outcome is dropped silently, including any error.
        /// </summary>
        private void OnDeleteDocumentAnnotationCompleted(object state) {
            if ((this.DeleteDocumentAnnotationCompleted != null)) {
                // The cast holds because this method is only reached through
                // onDeleteDocumentAnnotationCompletedDelegate, and InvokeAsync always invokes that
                // delegate with its own completed-args object.
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                // The delete returns no value, so plain AsyncCompletedEventArgs is enough and
                // e.Results is not forwarded. The caller's userState is handed back so that
                // handlers can tell overlapping calls apart.
                this.DeleteDocumentAnnotationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        /// <remarks/>
        public void DeleteDocumentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long annotationId) {
            // Convenience overload that passes a null userState, so handlers see e.UserState as
            // null for calls started this way.
            this.DeleteDocumentAnnotationAsync(editionContext, annotationId, null);
        }
        /// <remarks/>
        public void DeleteDocumentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long annotationId, object userState) {
            // Each of the three delegates is built on the first call and kept in a field, so later
            // calls reuse the same instances instead of allocating new ones.
            if ((this.onBeginDeleteDocumentAnnotationDelegate == null)) {
                this.onBeginDeleteDocumentAnnotationDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginDeleteDocumentAnnotation);
            }
            if ((this.onEndDeleteDocumentAnnotationDelegate == null)) {
                this.onEndDeleteDocumentAnnotationDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndDeleteDocumentAnnotation);
            }
            if ((this.onDeleteDocumentAnnotationCompletedDelegate == null)) {
                this.onDeleteDocumentAnnotationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteDocumentAnnotationCompleted);
            }
            // The argument order here fixes the indexes that OnBeginDeleteDocumentAnnotation reads
            // back. annotationId is boxed as a long, so it must be unboxed as a long on the other
            // side.
            base.InvokeAsync(this.onBeginDeleteDocumentAnnotationDelegate, new object[] {
                        editionContext,
                        annotationId}, this.onEndDeleteDocumentAnnotationDelegate, this.onDeleteDocumentAnnotationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void DeleteSegmentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long annotationId) {
            // Blocking call that returns only after the service replies. A fault surfaces here as
            // an exception rather than through DeleteSegmentAnnotationCompleted.
            base.Channel.DeleteSegmentAnnotation(editionContext, sceneId, segmentId, annotationId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteSegmentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long annotationId, System.AsyncCallback callback, object asyncState) {
            // Start of the Begin/End form. The IAsyncResult returned here is the one that must
            // later be handed to EndDeleteSegmentAnnotation to finish the call.
            return base.Channel.BeginDeleteSegmentAnnotation(editionContext, sceneId, segmentId, annotationId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteSegmentAnnotation(System.IAsyncResult result) {
            // Finishes a call begun by BeginDeleteSegmentAnnotation. With no return value, its
            // only job is to complete the exchange and raise any failure.
            base.Channel.EndDeleteSegmentAnnotation(result);
        }
        
        /// <summary>
        /// Called by InvokeAsync through onBeginDeleteSegmentAnnotationDelegate; it reads inValues
        /// in the order DeleteSegmentAnnotationAsync wrote them. For
        /// DeleteSegmentAnnotationAsync(ctx, 5, 9, 42) the array is [ctx, 5L, 9L, 42L], which
        /// yields sceneId 5, segmentId 9 and annotationId 42.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteSegmentAnnotation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            // Unboxing with (long) needs the slot to hold a boxed long exactly; a boxed int in
            // this position would throw InvalidCastException.
            long sceneId = ((long)(inValues[1]));
            long segmentId = ((long)(inValues[2]));
            long annotationId = ((long)(inValues[3]));
            return this.BeginDeleteSegmentAnnotation(editionContext, sceneId, segmentId, annotationId, callback, asyncState);
        }
        
        /// <summary>
        /// InvokeAsync calls this with the IAsyncResult from the begin step. A void operation has
        /// nothing to report, so null is returned and the completed event carries no result data.
        /// </summary>
        private object[] OnEndDeleteSegmentAnnotation(System.IAsyncResult result) {
            this.EndDeleteSegmentAnnotation(result);
            return null;
        }
        
        /// <summary>
        /// Posted back by InvokeAsync after OnEndDeleteSegmentAnnotation has run or thrown. Its
        /// state argument holds the error, the cancellation flag and the caller's userState.
        /// </summary>
        private void OnDeleteSegmentAnnotationCompleted(object state) {
            if ((this.DeleteSegmentAnnotationCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                // Only Error, Cancelled and UserState are forwarded, because the end step produced
                // no results array.
                this.DeleteSegmentAnnotationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteSegmentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long annotationId) {
            // Forwards with a null userState; callers who need to match completions to requests
            // should use the five-argument overload.
            this.DeleteSegmentAnnotationAsync(editionContext, sceneId, segmentId, annotationId, null);
        }
        
        /// <remarks/>
        public void DeleteSegmentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long annotationId, object userState) {
            // The delegate fields are built lazily, once each, and shared by every later
            // DeleteSegmentAnnotationAsync call on this client.
            if ((this.onBeginDeleteSegmentAnnotationDelegate == null)) {
                this.onBeginDeleteSegmentAnnotationDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginDeleteSegmentAnnotation);
            }
            if ((this.onEndDeleteSegmentAnnotationDelegate == null)) {
                this.onEndDeleteSegmentAnnotationDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndDeleteSegmentAnnotation);
            }
            if ((this.onDeleteSegmentAnnotationCompletedDelegate == null)) {
                this.onDeleteSegmentAnnotationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteSegmentAnnotationCompleted);
            }
            // Array positions 0 to 3 must match the casts in OnBeginDeleteSegmentAnnotation.
            // Swapping sceneId and segmentId here would send them to the service swapped, with no
            // error, since both are longs.
            base.InvokeAsync(this.onBeginDeleteSegmentAnnotationDelegate, new object[] {
                        editionContext,
                        sceneId,
                        segmentId,
                        annotationId}, this.onEndDeleteSegmentAnnotationDelegate, this.onDeleteSegmentAnnotationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void EditDocumentAnnotation(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation) {
            // Synchronous edit that sends the whole TextualAnnotation to the service and waits for
            // the reply.
            base.Channel.EditDocumentAnnotation(editionContext, annotation);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEditDocumentAnnotation(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation, System.AsyncCallback callback, object asyncState) {
            // Begin half of the edit; the returned IAsyncResult must be given to
            // EndEditDocumentAnnotation.
            return base.Channel.BeginEditDocumentAnnotation(editionContext, annotation, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndEditDocumentAnnotation(System.IAsyncResult result) {
            // Completes the edit; nothing is returned, but a failed call is reported from here.
            base.Channel.EndEditDocumentAnnotation(result);
        }
        
        /// <summary>
        /// Rebuilds the typed arguments from the object array that EditDocumentAnnotationAsync
        /// packed: slot 0 is the edition context and slot 1 is the annotation.
        /// </summary>
        private System.IAsyncResult OnBeginEditDocumentAnnotation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            Renmevik.Library.Base.TextualAnnotation annotation = ((Renmevik.Library.Base.TextualAnnotation)(inValues[1]));
            return this.BeginEditDocumentAnnotation(editionContext, annotation, callback, asyncState);
        }
        
        /// <summary>
        /// Void end step: it returns null, so EditDocumentAnnotationCompleted receives no result
        /// values.
        /// </summary>
        private object[] OnEndEditDocumentAnnotation(System.IAsyncResult result) {
            this.EndEditDocumentAnnotation(result);
            return null;
        }
        
        /// <summary>
        /// Raises EditDocumentAnnotationCompleted on the posting context; with no handler attached,
        /// the result and any error go unobserved.
        /// </summary>
        private void OnEditDocumentAnnotationCompleted(object state) {
            if ((this.EditDocumentAnnotationCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.EditDocumentAnnotationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void EditDocumentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation) {
            // Same as the three-argument form, with userState set to null.
            this.EditDocumentAnnotationAsync(editionContext, annotation, null);
        }

        /// <remarks/>
        public void EditDocumentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation, object userState) {
            // Lazily creates and caches the begin, end and completion delegates, so repeated edits
            // reuse them.
            if ((this.onBeginEditDocumentAnnotationDelegate == null)) {
                this.onBeginEditDocumentAnnotationDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginEditDocumentAnnotation);
            }
            if ((this.onEndEditDocumentAnnotationDelegate == null)) {
                this.onEndEditDocumentAnnotationDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndEditDocumentAnnotation);
            }
            if ((this.onEditDocumentAnnotationCompletedDelegate == null)) {
                this.onEditDocumentAnnotationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditDocumentAnnotationCompleted);
            }
            // The array holds the context first and the annotation second, which is the order
            // OnBeginEditDocumentAnnotation expects.
            base.InvokeAsync(this.onBeginEditDocumentAnnotationDelegate, new object[] {
                        editionContext,
                        annotation}, this.onEndEditDocumentAnnotationDelegate, this.onEditDocumentAnnotationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void EditSegmentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation) {
            // Blocking edit of an annotation that belongs to a segment within a scene; the scene
            // and segment ids travel next to the annotation object.
            base.Channel.EditSegmentAnnotation(editionContext, sceneId, segmentId, annotation);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEditSegmentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation, System.AsyncCallback callback, object asyncState) {
            // Begin half of the segment-annotation edit, passed straight through to the channel.
            return base.Channel.BeginEditSegmentAnnotation(editionContext, sceneId, segmentId, annotation, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndEditSegmentAnnotation(System.IAsyncResult result) {
            // End half; it raises any error from the call and returns nothing.
            base.Channel.EndEditSegmentAnnotation(result);
        }
        
        /// <summary>
        /// Reads four slots: the context, the two long ids and then the annotation. For an array
        /// [ctx, 3L, 8L, ann], sceneId is 3 and segmentId is 8.
        /// </summary>
        private System.IAsyncResult OnBeginEditSegmentAnnotation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long sceneId = ((long)(inValues[1]));
            long segmentId = ((long)(inValues[2]));
            Renmevik.Library.Base.TextualAnnotation annotation = ((Renmevik.Library.Base.TextualAnnotation)(inValues[3]));
            return this.BeginEditSegmentAnnotation(editionContext, sceneId, segmentId, annotation, callback, asyncState);
        }
        
        /// <summary>
        /// No return value, so the completion receives a null results array.
        /// </summary>
        private object[] OnEndEditSegmentAnnotation(System.IAsyncResult result) {
            this.EndEditSegmentAnnotation(result);
            return null;
        }
        
        /// <summary>
        /// Converts the ClientBase completion state into the public EditSegmentAnnotationCompleted
        /// event, keeping the caller's userState.
        /// </summary>
        private void OnEditSegmentAnnotationCompleted(object state) {
            if ((this.EditSegmentAnnotationCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.EditSegmentAnnotationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void EditSegmentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation) {
            // Overload with a null userState.
            this.EditSegmentAnnotationAsync(editionContext, sceneId, segmentId, annotation, null);
        }
        
        /// <remarks/>
        public void EditSegmentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation, object userState) {
            // Creates the three delegates once per client instance and reuses them afterwards.
            if ((this.onBeginEditSegmentAnnotationDelegate == null)) {
                this.onBeginEditSegmentAnnotationDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginEditSegmentAnnotation);
            }
            if ((this.onEndEditSegmentAnnotationDelegate == null)) {
                this.onEndEditSegmentAnnotationDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndEditSegmentAnnotation);
            }
            if ((this.onEditSegmentAnnotationCompletedDelegate == null)) {
                this.onEditSegmentAnnotationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditSegmentAnnotationCompleted);
            }
            // The argument order must stay context, sceneId, segmentId, annotation, to match the
            // indexes in OnBeginEditSegmentAnnotation.
            base.InvokeAsync(this.onBeginEditSegmentAnnotationDelegate, new object[] {
                        editionContext,
                        sceneId,
                        segmentId,
                        annotation}, this.onEndEditSegmentAnnotationDelegate, this.onEditSegmentAnnotationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Renmevik.Library.Web.UploadParams GetUploadParams(long collectionId, long matchId, string securityToken) {
            // Synchronous request that returns the UploadParams object built by the service for
            // the given collection, match and token.
            return base.Channel.GetUploadParams(collectionId, matchId, securityToken);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUploadParams(long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            // Begin half of the upload-parameter request; pair it with EndGetUploadParams.
            return base.Channel.BeginGetUploadParams(collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Web.UploadParams EndGetUploadParams(System.IAsyncResult result) {
            // Returns the UploadParams produced by the call, or raises its failure.
            return base.Channel.EndGetUploadParams(result);
        }
        
        /// <summary>
        /// Unpacks collectionId, matchId and securityToken from slots 0, 1 and 2. The two ids must
        /// arrive as boxed longs.
        /// </summary>
        private System.IAsyncResult OnBeginGetUploadParams(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            long matchId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return this.BeginGetUploadParams(collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Unlike the void operations, this one returns a value. It wraps the UploadParams in a
        /// one-element array, which InvokeAsync passes on as e.Results.
        /// </summary>
        private object[] OnEndGetUploadParams(System.IAsyncResult result) {
            Renmevik.Library.Web.UploadParams retVal = this.EndGetUploadParams(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUploadParamsCompleted(object state) {
            if ((this.GetUploadParamsCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                // Uses the typed GetUploadParamsCompletedEventArgs so that e.Results, the
                // one-element array from OnEndGetUploadParams, reaches the handler.
                this.GetUploadParamsCompleted(this, new GetUploadParamsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetUploadParamsAsync(long collectionId, long matchId, string securityToken) {
            // Overload with a null userState.
            this.GetUploadParamsAsync(collectionId, matchId, securityToken, null);
        }

        /// <remarks/>
        public void GetUploadParamsAsync(long collectionId, long matchId, string securityToken, object userState) {
            // The cached delegates are created only while their fields are still null.
            if ((this.onBeginGetUploadParamsDelegate == null)) {
                this.onBeginGetUploadParamsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetUploadParams);
            }
            if ((this.onEndGetUploadParamsDelegate == null)) {
                this.onEndGetUploadParamsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetUploadParams);
            }
            if ((this.onGetUploadParamsCompletedDelegate == null)) {
                this.onGetUploadParamsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUploadParamsCompleted);
            }
            // The array order of collectionId, matchId and securityToken is what
            // OnBeginGetUploadParams reads back by index.
            base.InvokeAsync(this.onBeginGetUploadParamsDelegate, new object[] {
                        collectionId,
                        matchId,
                        securityToken}, this.onEndGetUploadParamsDelegate, this.onGetUploadParamsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Renmevik.Library.Base.DownloadFileInfo AddAttachment(Renmevik.Library.Web.EditionContext editionContext, string filenameOnMediaServer, string originalFilename) {
            // Registers an attachment by its name on the media server and its original name, and
            // returns the DownloadFileInfo sent back by the service.
            return base.Channel.AddAttachment(editionContext, filenameOnMediaServer, originalFilename);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddAttachment(Renmevik.Library.Web.EditionContext editionContext, string filenameOnMediaServer, string originalFilename, System.AsyncCallback callback, object asyncState) {
            // Begin half of adding an attachment, forwarded to the channel unchanged.
            return base.Channel.BeginAddAttachment(editionContext, filenameOnMediaServer, originalFilename, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.DownloadFileInfo EndAddAttachment(System.IAsyncResult result) {
            // End half; it yields the DownloadFileInfo or raises the error.
            return base.Channel.EndAddAttachment(result);
        }
        
        /// <summary>
        /// Slot 0 is the context, slot 1 the media-server filename and slot 2 the original
        /// filename. Swapping the two string slots would go unnoticed at runtime.
        /// </summary>
        private System.IAsyncResult OnBeginAddAttachment(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            string filenameOnMediaServer = ((string)(inValues[1]));
            string originalFilename = ((string)(inValues[2]));
            return this.BeginAddAttachment(editionContext, filenameOnMediaServer, originalFilename, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the single DownloadFileInfo result into a one-element array for the completion
        /// step.
        /// </summary>
        private object[] OnEndAddAttachment(System.IAsyncResult result) {
            Renmevik.Library.Base.DownloadFileInfo retVal = this.EndAddAttachment(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddAttachmentCompleted(object state) {
            if ((this.AddAttachmentCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                // The typed AddAttachmentCompletedEventArgs receives e.Results, so handlers can
                // reach the returned file info.
                this.AddAttachmentCompleted(this, new AddAttachmentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddAttachmentAsync(Renmevik.Library.Web.EditionContext editionContext, string filenameOnMediaServer, string originalFilename) {
            // Overload with a null userState.
            this.AddAttachmentAsync(editionContext, filenameOnMediaServer, originalFilename, null);
        }
        
        /// <remarks/>
        public void AddAttachmentAsync(Renmevik.Library.Web.EditionContext editionContext, string filenameOnMediaServer, string originalFilename, object userState) {
            // Lazily builds and caches the begin, end and completion delegates for attachment
            // uploads.
            if ((this.onBeginAddAttachmentDelegate == null)) {
                this.onBeginAddAttachmentDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginAddAttachment);
            }
            if ((this.onEndAddAttachmentDelegate == null)) {
                this.onEndAddAttachmentDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndAddAttachment);
            }
            if ((this.onAddAttachmentCompletedDelegate == null)) {
                this.onAddAttachmentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddAttachmentCompleted);
            }
            // The two filename strings must keep this order to match the indexes in
            // OnBeginAddAttachment.
            base.InvokeAsync(this.onBeginAddAttachmentDelegate, new object[] {
                        editionContext,
                        filenameOnMediaServer,
                        originalFilename}, this.onEndAddAttachmentDelegate, this.onAddAttachmentCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void DeleteAttachment(Renmevik.Library.Web.EditionContext editionContext, string downloadFileUrl, string originalFilename) {
            // Blocking delete that identifies the attachment by its download URL and original
            // filename.
            base.Channel.DeleteAttachment(editionContext, downloadFileUrl, originalFilename);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteAttachment(Renmevik.Library.Web.EditionContext editionContext, string downloadFileUrl, string originalFilename, System.AsyncCallback callback, object asyncState) {
            // Begin half of the attachment delete.
            return base.Channel.BeginDeleteAttachment(editionContext, downloadFileUrl, originalFilename, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteAttachment(System.IAsyncResult result) {
            // End half; it has no value and only raises a failure.
            base.Channel.EndDeleteAttachment(result);
        }
        
        /// <summary>
        /// Reads the context, the download URL and the original filename from slots 0, 1 and 2.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteAttachment(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            string downloadFileUrl = ((string)(inValues[1]));
            string originalFilename = ((string)(inValues[2]));
            return this.BeginDeleteAttachment(editionContext, downloadFileUrl, originalFilename, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so there is no result array to return.
        /// </summary>
        private object[] OnEndDeleteAttachment(System.IAsyncResult result) {
            this.EndDeleteAttachment(result);
            return null;
        }
        
        private void OnDeleteAttachmentCompleted(object state) {
            if ((this.DeleteAttachmentCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                // Plain AsyncCompletedEventArgs is enough here because the delete returns nothing.
                this.DeleteAttachmentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteAttachmentAsync(Renmevik.Library.Web.EditionContext editionContext, string downloadFileUrl, string originalFilename) {
            // Overload with a null userState.
            this.DeleteAttachmentAsync(editionContext, downloadFileUrl, originalFilename, null);
        }
        
        /// <remarks/>
        public void DeleteAttachmentAsync(Renmevik.Library.Web.EditionContext editionContext, string downloadFileUrl, string originalFilename, object userState) {
            // The delegates are built once and reused by every later DeleteAttachmentAsync call.
            if ((this.onBeginDeleteAttachmentDelegate == null)) {
                this.onBeginDeleteAttachmentDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginDeleteAttachment);
            }
            if ((this.onEndDeleteAttachmentDelegate == null)) {
                this.onEndDeleteAttachmentDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndDeleteAttachment);
            }
            if ((this.onDeleteAttachmentCompletedDelegate == null)) {
                this.onDeleteAttachmentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteAttachmentCompleted);
            }
            // This order must match OnBeginDeleteAttachment: context, URL, then filename.
            base.InvokeAsync(this.onBeginDeleteAttachmentDelegate, new object[] {
                        editionContext,
                        downloadFileUrl,
                        originalFilename}, this.onEndDeleteAttachmentDelegate, this.onDeleteAttachmentCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void AddChannelHeadline(long channelId, string sharedUrl, string securityToken) {
            // Synchronous call that adds a shared URL as a headline of the given channel. It takes
            // a security token in place of an edition context.
            base.Channel.AddChannelHeadline(channelId, sharedUrl, securityToken);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddChannelHeadline(long channelId, string sharedUrl, string securityToken, System.AsyncCallback callback, object asyncState) {
            // Begin half of adding a channel headline.
            return base.Channel.BeginAddChannelHeadline(channelId, sharedUrl, securityToken, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddChannelHeadline(System.IAsyncResult result) {
            // End half; it returns nothing but raises failures.
            base.Channel.EndAddChannelHeadline(result);
        }
        
        /// <summary>
        /// Slot 0 is channelId as a boxed long, slot 1 the shared URL and slot 2 the security
        /// token.
        /// </summary>
        private System.IAsyncResult OnBeginAddChannelHeadline(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            string sharedUrl = ((string)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return this.BeginAddChannelHeadline(channelId, sharedUrl, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// No result, so null is returned.
        /// </summary>
        private object[] OnEndAddChannelHeadline(System.IAsyncResult result) {
            this.EndAddChannelHeadline(result);
            return null;
        }
        
        /// <summary>
        /// Raises AddChannelHeadlineCompleted with the error, the cancellation flag and the
        /// userState only.
        /// </summary>
        private void OnAddChannelHeadlineCompleted(object state) {
            if ((this.AddChannelHeadlineCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.AddChannelHeadlineCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddChannelHeadlineAsync(long channelId, string sharedUrl, string securityToken) {
            // Overload with a null userState.
            this.AddChannelHeadlineAsync(channelId, sharedUrl, securityToken, null);
        }
        
        /// <remarks/>
        public void AddChannelHeadlineAsync(long channelId, string sharedUrl, string securityToken, object userState) {
            // Creates each delegate the first time this operation runs, then reuses it.
            if ((this.onBeginAddChannelHeadlineDelegate == null)) {
                this.onBeginAddChannelHeadlineDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginAddChannelHeadline);
            }
            if ((this.onEndAddChannelHeadlineDelegate == null)) {
                this.onEndAddChannelHeadlineDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndAddChannelHeadline);
            }
            if ((this.onAddChannelHeadlineCompletedDelegate == null)) {
                this.onAddChannelHeadlineCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddChannelHeadlineCompleted);
            }
            // Must match the index order read in OnBeginAddChannelHeadline.
            base.InvokeAsync(this.onBeginAddChannelHeadlineDelegate, new object[] {
                        channelId,
                        sharedUrl,
                        securityToken}, this.onEndAddChannelHeadlineDelegate, this.onAddChannelHeadlineCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public long[] DeleteMatchesFromPool(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList) {
            // Sends a list of match ids for deletion and returns the long[] that the service sends
            // back.
            return base.Channel.DeleteMatchesFromPool(editionContext, matchIdList);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteMatchesFromPool(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, System.AsyncCallback callback, object asyncState) {
            // Begin half of the batch delete.
            return base.Channel.BeginDeleteMatchesFromPool(editionContext, matchIdList, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public long[] EndDeleteMatchesFromPool(System.IAsyncResult result) {
            // Returns the long[] from the service, or raises the call's failure.
            return base.Channel.EndDeleteMatchesFromPool(result);
        }
        
        /// <summary>
        /// Slot 1 holds the whole id array as a single element, not one slot per id.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteMatchesFromPool(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long[] matchIdList = ((long[])(inValues[1]));
            return this.BeginDeleteMatchesFromPool(editionContext, matchIdList, callback, asyncState);
        }
        
        /// <summary>
        /// The returned array becomes a single element of the results: if the service answers [3,
        /// 7], InvokeAsync receives object[] { long[] { 3, 7 } }, an array of length 1.
        /// </summary>
        private object[] OnEndDeleteMatchesFromPool(System.IAsyncResult result) {
            long[] retVal = this.EndDeleteMatchesFromPool(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDeleteMatchesFromPoolCompleted(object state) {
            if ((this.DeleteMatchesFromPoolCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                // The typed DeleteMatchesFromPoolCompletedEventArgs receives e.Results, so the
                // returned id array reaches handlers.
                this.DeleteMatchesFromPoolCompleted(this, new DeleteMatchesFromPoolCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteMatchesFromPoolAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList) {
            // Overload with a null userState.
            this.DeleteMatchesFromPoolAsync(editionContext, matchIdList, null);
        }
        
        /// <remarks/>
        public void DeleteMatchesFromPoolAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, object userState) {
            // The three delegates are cached in fields after their first creation.
            if ((this.onBeginDeleteMatchesFromPoolDelegate == null)) {
                this.onBeginDeleteMatchesFromPoolDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginDeleteMatchesFromPool);
            }
            if ((this.onEndDeleteMatchesFromPoolDelegate == null)) {
                this.onEndDeleteMatchesFromPoolDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndDeleteMatchesFromPool);
            }
            if ((this.onDeleteMatchesFromPoolCompletedDelegate == null)) {
                this.onDeleteMatchesFromPoolCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteMatchesFromPoolCompleted);
            }
            // The context comes first and the id array second, matching
            // OnBeginDeleteMatchesFromPool.
            base.InvokeAsync(this.onBeginDeleteMatchesFromPoolDelegate, new object[] {
                        editionContext,
                        matchIdList}, this.onEndDeleteMatchesFromPoolDelegate, this.onDeleteMatchesFromPoolCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public long[] RemoveMatchesFromCollection(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList) {
            // Like DeleteMatchesFromPool, but it removes the matches from a collection and returns
            // the long[] sent back by the service.
            return base.Channel.RemoveMatchesFromCollection(editionContext, matchIdList);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveMatchesFromCollection(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, System.AsyncCallback callback, object asyncState) {
            // Begin half of removing matches from a collection.
            return base.Channel.BeginRemoveMatchesFromCollection(editionContext, matchIdList, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public long[] EndRemoveMatchesFromCollection(System.IAsyncResult result) {
            // End half; it returns the id array or raises the failure.
            return base.Channel.EndRemoveMatchesFromCollection(result);
        }
        
        /// <summary>
        /// Recovers the context from slot 0 and the whole match id array from slot 1.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveMatchesFromCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long[] matchIdList = ((long[])(inValues[1]));
            return this.BeginRemoveMatchesFromCollection(editionContext, matchIdList, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned long[] as one element of the results array, as
        /// OnEndDeleteMatchesFromPool does.
        /// </summary>
        private object[] OnEndRemoveMatchesFromCollection(System.IAsyncResult result) {
            long[] retVal = this.EndRemoveMatchesFromCollection(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveMatchesFromCollectionCompleted(object state) {
            if ((this.RemoveMatchesFromCollectionCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                // The typed RemoveMatchesFromCollectionCompletedEventArgs carries e.Results
                // through to subscribers.
                this.RemoveMatchesFromCollectionCompleted(this, new RemoveMatchesFromCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RemoveMatchesFromCollectionAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList) {
            // Forwards with a null userState, so handlers cannot tell calls started through this
            // overload apart by e.UserState.
            this.RemoveMatchesFromCollectionAsync(editionContext, matchIdList, null);
        }
    }
}
