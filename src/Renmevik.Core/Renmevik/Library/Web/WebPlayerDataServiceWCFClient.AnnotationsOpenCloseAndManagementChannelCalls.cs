/*
 * Turns the service contract's Begin/End operation pairs into event-based calls: each public
 * method ending in Async starts an operation and later raises a matching Completed event. Each
 * such method lazily creates three delegates, caches them in fields, and hands them and a
 * positional argument array to ClientBase.InvokeAsync. ClientBase then calls the OnBegin method,
 * which unpacks the array and calls the explicit interface Begin method that forwards to
 * base.Channel. When the call finishes, the OnEnd method collects the result into an array, and
 * the OnCompleted method raises the event on the caller's synchronization context. OpenAsync and
 * CloseAsync follow the same path through ICommunicationObject, and CreateChannel supplies the
 * nested channel that sends each operation by name.
 */
namespace Renmevik.Library.Web
{
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    using System.Threading;
    using Renmevik.Library.Base;
    using Renmevik.Library.Web;

    public partial class WebPlayerDataServiceWCFClient : ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF
    {
        /// <summary>
        /// Passed to InvokeAsync as the SendOrPostCallback, so ClientBase posts it to the
        /// synchronization context captured when the call started. The result, error, cancel flag
        /// and user state are copied into the typed event args. If no handler is attached, the
        /// outcome is dropped, errors included.
        /// </summary>
        private void OnAddDocumentAnnotationCompleted(object state)
        {
            if (this.AddDocumentAnnotationCompleted != null)
            {
                // The cast holds because ClientBase always posts an InvokeAsyncCompletedEventArgs
                // as the state to this callback.
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.AddDocumentAnnotationCompleted(this, new AddDocumentAnnotationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Passes a null user state, so a handler cannot tell overlapping calls of this operation
        /// apart by UserState.
        /// </summary>
        public void AddDocumentAnnotationAsync(EditionContext editionContext, TextualAnnotation annotation)
        {
            this.AddDocumentAnnotationAsync(editionContext, annotation, null);
        }

        /// <summary>
        /// Each delegate is created on first use and cached in its field, so later calls reuse the
        /// same instances rather than allocating new ones.
        /// </summary>
        public void AddDocumentAnnotationAsync(EditionContext editionContext, TextualAnnotation annotation, object userState)
        {
            if (this.onBeginAddDocumentAnnotationDelegate == null)
            {
                this.onBeginAddDocumentAnnotationDelegate = new BeginOperationDelegate(this.OnBeginAddDocumentAnnotation);
            }
            if (this.onEndAddDocumentAnnotationDelegate == null)
            {
                this.onEndAddDocumentAnnotationDelegate = new EndOperationDelegate(this.OnEndAddDocumentAnnotation);
            }
            if (this.onAddDocumentAnnotationCompletedDelegate == null)
            {
                this.onAddDocumentAnnotationCompletedDelegate = new SendOrPostCallback(this.OnAddDocumentAnnotationCompleted);
            }
            // Returns as soon as the operation starts. The outcome arrives only through
            // AddDocumentAnnotationCompleted. The array order here must match the order in which
            // the begin step reads inValues.
            base.InvokeAsync(this.onBeginAddDocumentAnnotationDelegate,
                             new object[] { editionContext, annotation },
                             this.onEndAddDocumentAnnotationDelegate,
                             this.onAddDocumentAnnotationCompletedDelegate,
                             userState);
        }

        /// <summary>
        /// Explicit implementation hidden from IntelliSense. It forwards straight to base.Channel,
        /// which for this client is the channel built by CreateChannel below.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        IAsyncResult WebPlayerDataServiceWCF.BeginAddSegmentAnnotation(EditionContext editionContext, long sceneId, long segmentId, TextualAnnotation annotation, AsyncCallback callback, object asyncState)
        {
            // The callback and asyncState from ClientBase are passed through unchanged so that
            // ClientBase can run the end step when the call completes.
            return base.Channel.BeginAddSegmentAnnotation(editionContext, sceneId, segmentId, annotation, callback, asyncState);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        long WebPlayerDataServiceWCF.EndAddSegmentAnnotation(IAsyncResult result)
        {
            return base.Channel.EndAddSegmentAnnotation(result);
        }

        /// <summary>
        /// Reads inValues by position, in the order AddSegmentAnnotationAsync builds the array. The
        /// long casts unbox, so they need boxed longs: a boxed int at index 1 or 2 would throw
        /// InvalidCastException.
        /// </summary>
        private IAsyncResult OnBeginAddSegmentAnnotation(object[] inValues, AsyncCallback callback, object asyncState)
        {
            EditionContext editionContext = (EditionContext)inValues[0];
            long sceneId = (long)inValues[1];
            long segmentId = (long)inValues[2];
            TextualAnnotation annotation = (TextualAnnotation)inValues[3];
            // The cast to the interface is needed because the Begin method is implemented
            // explicitly and cannot be called through this directly.
            return ((WebPlayerDataServiceWCF)this).BeginAddSegmentAnnotation(editionContext, sceneId, segmentId, annotation, callback, asyncState);
        }

        /// <summary>
        /// The end step for an operation that returns a value: EndAddSegmentAnnotation rethrows any
        /// fault from the call, and ClientBase reports that as the event's Error.
        /// </summary>
        private object[] OnEndAddSegmentAnnotation(IAsyncResult result)
        {
            long annotationId = ((WebPlayerDataServiceWCF)this).EndAddSegmentAnnotation(result);
            // The id is boxed into a one-element array, which reaches the completed event args as
            // Results, so Results[0] holds the new annotation id.
            return new object[] { annotationId };
        }

        /// <summary>
        /// Builds AddSegmentAnnotationCompletedEventArgs from the one-element Results array
        /// produced by OnEndAddSegmentAnnotation.
        /// </summary>
        private void OnAddSegmentAnnotationCompleted(object state)
        {
            if (this.AddSegmentAnnotationCompleted != null)
            {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.AddSegmentAnnotationCompleted(this, new AddSegmentAnnotationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Same as the full overload but with a null user state.
        /// </summary>
        public void AddSegmentAnnotationAsync(EditionContext editionContext, long sceneId, long segmentId, TextualAnnotation annotation)
        {
            this.AddSegmentAnnotationAsync(editionContext, sceneId, segmentId, annotation, null);
        }

        /// <summary>
        /// Same lazy delegate caching as the other Async methods, using the segment-annotation
        /// fields.
        /// </summary>
        public void AddSegmentAnnotationAsync(EditionContext editionContext, long sceneId, long segmentId, TextualAnnotation annotation, object userState)
        {
            if (this.onBeginAddSegmentAnnotationDelegate == null)
            {
                this.onBeginAddSegmentAnnotationDelegate = new BeginOperationDelegate(this.OnBeginAddSegmentAnnotation);
            }
            if (this.onEndAddSegmentAnnotationDelegate == null)
            {
                this.onEndAddSegmentAnnotationDelegate = new EndOperationDelegate(this.OnEndAddSegmentAnnotation);
            }
            if (this.onAddSegmentAnnotationCompletedDelegate == null)
            {
                this.onAddSegmentAnnotationCompletedDelegate = new SendOrPostCallback(this.OnAddSegmentAnnotationCompleted);
            }
            // The sceneId and segmentId parameters are long, so they are boxed as long, which is
            // what OnBeginAddSegmentAnnotation unboxes.
            base.InvokeAsync(this.onBeginAddSegmentAnnotationDelegate,
                             new object[] { editionContext, sceneId, segmentId, annotation },
                             this.onEndAddSegmentAnnotationDelegate,
                             this.onAddSegmentAnnotationCompletedDelegate,
                             userState);
        }

        /// <summary>
        /// Forwards to the channel. This operation returns no value, so its End method is void.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        IAsyncResult WebPlayerDataServiceWCF.BeginDeleteDocumentAnnotation(EditionContext editionContext, long annotationId, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeleteDocumentAnnotation(editionContext, annotationId, callback, asyncState);
        }

        /// <summary>
        /// Calling this rethrows any exception raised during the call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        void WebPlayerDataServiceWCF.EndDeleteDocumentAnnotation(IAsyncResult result)
        {
            base.Channel.EndDeleteDocumentAnnotation(result);
        }

        /// <summary>
        /// Expects a two-element array: the edition context, then a boxed long annotation id.
        /// </summary>
        private IAsyncResult OnBeginDeleteDocumentAnnotation(object[] inValues, AsyncCallback callback, object asyncState)
        {
            EditionContext editionContext = (EditionContext)inValues[0];
            long annotationId = (long)inValues[1];
            return ((WebPlayerDataServiceWCF)this).BeginDeleteDocumentAnnotation(editionContext, annotationId, callback, asyncState);
        }

        /// <summary>
        /// Returns null because the operation yields no values, and the completed handler reads no
        /// Results.
        /// </summary>
        private object[] OnEndDeleteDocumentAnnotation(IAsyncResult result)
        {
            ((WebPlayerDataServiceWCF)this).EndDeleteDocumentAnnotation(result);
            return null;
        }

        /// <summary>
        /// A void operation, so the event uses plain AsyncCompletedEventArgs carrying only error,
        /// cancel flag and user state.
        /// </summary>
        private void OnDeleteDocumentAnnotationCompleted(object state)
        {
            if (this.DeleteDocumentAnnotationCompleted != null)
            {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.DeleteDocumentAnnotationCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Delegates to the full overload with a null user state.
        /// </summary>
        public void DeleteDocumentAnnotationAsync(EditionContext editionContext, long annotationId)
        {
            this.DeleteDocumentAnnotationAsync(editionContext, annotationId, null);
        }

        /// <summary>
        /// The argument array holds two values, matching the two reads in
        /// OnBeginDeleteDocumentAnnotation.
        /// </summary>
        public void DeleteDocumentAnnotationAsync(EditionContext editionContext, long annotationId, object userState)
        {
            if (this.onBeginDeleteDocumentAnnotationDelegate == null)
            {
                this.onBeginDeleteDocumentAnnotationDelegate = new BeginOperationDelegate(this.OnBeginDeleteDocumentAnnotation);
            }
            if (this.onEndDeleteDocumentAnnotationDelegate == null)
            {
                this.onEndDeleteDocumentAnnotationDelegate = new EndOperationDelegate(this.OnEndDeleteDocumentAnnotation);
            }
            if (this.onDeleteDocumentAnnotationCompletedDelegate == null)
            {
                this.onDeleteDocumentAnnotationCompletedDelegate = new SendOrPostCallback(this.OnDeleteDocumentAnnotationCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteDocumentAnnotationDelegate,
                             new object[] { editionContext, annotationId },
                             this.onEndDeleteDocumentAnnotationDelegate,
                             this.onDeleteDocumentAnnotationCompletedDelegate,
                             userState);
        }

        /// <summary>
        /// Passes the scene, segment and annotation ids to the channel in contract order.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        IAsyncResult WebPlayerDataServiceWCF.BeginDeleteSegmentAnnotation(EditionContext editionContext, long sceneId, long segmentId, long annotationId, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeleteSegmentAnnotation(editionContext, sceneId, segmentId, annotationId, callback, asyncState);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        void WebPlayerDataServiceWCF.EndDeleteSegmentAnnotation(IAsyncResult result)
        {
            base.Channel.EndDeleteSegmentAnnotation(result);
        }

        /// <summary>
        /// Four positional values are read, all ids after index 0 being boxed longs, matching the
        /// array built in DeleteSegmentAnnotationAsync.
        /// </summary>
        private IAsyncResult OnBeginDeleteSegmentAnnotation(object[] inValues, AsyncCallback callback, object asyncState)
        {
            EditionContext editionContext = (EditionContext)inValues[0];
            long sceneId = (long)inValues[1];
            long segmentId = (long)inValues[2];
            long annotationId = (long)inValues[3];
            return ((WebPlayerDataServiceWCF)this).BeginDeleteSegmentAnnotation(editionContext, sceneId, segmentId, annotationId, callback, asyncState);
        }

        /// <summary>
        /// End step for a void operation: any fault surfaces here as an exception. The null return
        /// means there are no results.
        /// </summary>
        private object[] OnEndDeleteSegmentAnnotation(IAsyncResult result)
        {
            ((WebPlayerDataServiceWCF)this).EndDeleteSegmentAnnotation(result);
            return null;
        }

        /// <summary>
        /// No results to pass on, so only error, cancellation and user state reach the handler.
        /// </summary>
        private void OnDeleteSegmentAnnotationCompleted(object state)
        {
            if (this.DeleteSegmentAnnotationCompleted != null)
            {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.DeleteSegmentAnnotationCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Convenience overload with a null user state.
        /// </summary>
        public void DeleteSegmentAnnotationAsync(EditionContext editionContext, long sceneId, long segmentId, long annotationId)
        {
            this.DeleteSegmentAnnotationAsync(editionContext, sceneId, segmentId, annotationId, null);
        }

        /// <summary>
        /// The array order here must match the four index reads in OnBeginDeleteSegmentAnnotation.
        /// </summary>
        public void DeleteSegmentAnnotationAsync(EditionContext editionContext, long sceneId, long segmentId, long annotationId, object userState)
        {
            if (this.onBeginDeleteSegmentAnnotationDelegate == null)
            {
                this.onBeginDeleteSegmentAnnotationDelegate = new BeginOperationDelegate(this.OnBeginDeleteSegmentAnnotation);
            }
            if (this.onEndDeleteSegmentAnnotationDelegate == null)
            {
                this.onEndDeleteSegmentAnnotationDelegate = new EndOperationDelegate(this.OnEndDeleteSegmentAnnotation);
            }
            if (this.onDeleteSegmentAnnotationCompletedDelegate == null)
            {
                this.onDeleteSegmentAnnotationCompletedDelegate = new SendOrPostCallback(this.OnDeleteSegmentAnnotationCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteSegmentAnnotationDelegate,
                             new object[] { editionContext, sceneId, segmentId, annotationId },
                             this.onEndDeleteSegmentAnnotationDelegate,
                             this.onDeleteSegmentAnnotationCompletedDelegate,
                             userState);
        }

        /// <summary>
        /// inValues is ignored: OpenAsync passes null as the argument array. The cast reaches
        /// ClientBase's explicit ICommunicationObject implementation.
        /// </summary>
        private IAsyncResult OnBeginOpen(object[] inValues, AsyncCallback callback, object asyncState)
        {
            return ((ICommunicationObject)this).BeginOpen(callback, asyncState);
        }

        /// <summary>
        /// Returns null because opening yields no values. A failure to open is thrown here and
        /// ClientBase reports it as the event's Error.
        /// </summary>
        private object[] OnEndOpen(IAsyncResult result)
        {
            ((ICommunicationObject)this).EndOpen(result);
            return null;
        }

        /// <summary>
        /// Raises OpenCompleted with plain AsyncCompletedEventArgs, since opening has no result.
        /// </summary>
        private void OnOpenCompleted(object state)
        {
            if (this.OpenCompleted != null)
            {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.OpenCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Opens with a null user state.
        /// </summary>
        public void OpenAsync()
        {
            this.OpenAsync(null);
        }

        /// <summary>
        /// Uses the same caching pattern as the service operations, with its own three delegate
        /// fields.
        /// </summary>
        public void OpenAsync(object userState)
        {
            if (this.onBeginOpenDelegate == null)
            {
                this.onBeginOpenDelegate = new BeginOperationDelegate(this.OnBeginOpen);
            }
            if (this.onEndOpenDelegate == null)
            {
                this.onEndOpenDelegate = new EndOperationDelegate(this.OnEndOpen);
            }
            if (this.onOpenCompletedDelegate == null)
            {
                this.onOpenCompletedDelegate = new SendOrPostCallback(this.OnOpenCompleted);
            }
            // The null argument array is valid only because OnBeginOpen never reads inValues.
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }

        /// <summary>
        /// inValues is ignored, since CloseAsync passes null. The cast reaches ClientBase's
        /// explicit ICommunicationObject implementation.
        /// </summary>
        private IAsyncResult OnBeginClose(object[] inValues, AsyncCallback callback, object asyncState)
        {
            return ((ICommunicationObject)this).BeginClose(callback, asyncState);
        }

        /// <summary>
        /// Any failure while closing is thrown here and reported as CloseCompleted's Error.
        /// </summary>
        private object[] OnEndClose(IAsyncResult result)
        {
            ((ICommunicationObject)this).EndClose(result);
            return null;
        }

        /// <summary>
        /// Raises CloseCompleted with only error, cancel flag and user state.
        /// </summary>
        private void OnCloseCompleted(object state)
        {
            if (this.CloseCompleted != null)
            {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                this.CloseCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Closes with a null user state.
        /// </summary>
        public void CloseAsync()
        {
            this.CloseAsync(null);
        }

        /// <summary>
        /// Caches its three delegates on first use, like OpenAsync.
        /// </summary>
        public void CloseAsync(object userState)
        {
            if (this.onBeginCloseDelegate == null)
            {
                this.onBeginCloseDelegate = new BeginOperationDelegate(this.OnBeginClose);
            }
            if (this.onEndCloseDelegate == null)
            {
                this.onEndCloseDelegate = new EndOperationDelegate(this.OnEndClose);
            }
            if (this.onCloseCompletedDelegate == null)
            {
                this.onCloseCompletedDelegate = new SendOrPostCallback(this.OnCloseCompleted);
            }
            // The null argument array matches OnBeginClose, which does not read inValues.
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }

        /// <summary>
        /// ClientBase calls this to build base.Channel, so every explicit interface method above
        /// forwards into the nested channel class.
        /// </summary>
        protected override WebPlayerDataServiceWCF CreateChannel()
        {
            // The channel gets this client so that it can share the client's endpoint and runtime.
            return new WebPlayerDataServiceWCFClientChannel(this);
        }

        private partial class WebPlayerDataServiceWCFClientChannel : ChannelBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF
        {
            /// <summary>
            /// Hands the owning client to ChannelBase, whose BeginInvoke and EndInvoke use the
            /// client's runtime to send operations.
            /// </summary>
            public WebPlayerDataServiceWCFClientChannel(ClientBase<WebPlayerDataServiceWCF> client)
                : base(client)
            {
            }

            /// <summary>
            /// Each Begin method packs its arguments in contract parameter order and names the
            /// operation by string. A name or order that does not match the contract operation
            /// causes the call to fail when it is sent.
            /// </summary>
            public IAsyncResult BeginEditDocumentAnnotation(EditionContext editionContext, TextualAnnotation annotation, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { editionContext, annotation };
                // Returns the async result at once. The reply is collected by the matching End
                // method.
                return base.BeginInvoke("EditDocumentAnnotation", args, callback, asyncState);
            }

            public void EndEditDocumentAnnotation(IAsyncResult result)
            {
                // The empty array is the out-argument buffer: this operation has no out or ref
                // parameters to fill.
                base.EndInvoke("EditDocumentAnnotation", new object[0], result);
            }

            /// <summary>
            /// The scene and segment ids go between the context and the annotation, in the
            /// contract's parameter order.
            /// </summary>
            public IAsyncResult BeginEditSegmentAnnotation(EditionContext editionContext, long sceneId, long segmentId, TextualAnnotation annotation, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { editionContext, sceneId, segmentId, annotation };
                return base.BeginInvoke("EditSegmentAnnotation", args, callback, asyncState);
            }

            public void EndEditSegmentAnnotation(IAsyncResult result)
            {
                base.EndInvoke("EditSegmentAnnotation", new object[0], result);
            }

            /// <summary>
            /// The security token is sent as an ordinary string argument alongside the two ids.
            /// </summary>
            public IAsyncResult BeginGetUploadParams(long collectionId, long matchId, string securityToken, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { collectionId, matchId, securityToken };
                return base.BeginInvoke("GetUploadParams", args, callback, asyncState);
            }

            /// <summary>
            /// EndInvoke returns object, so the reply is cast to the contract's return type. A
            /// reply of another type would throw InvalidCastException.
            /// </summary>
            public UploadParams EndGetUploadParams(IAsyncResult result)
            {
                return (UploadParams)base.EndInvoke("GetUploadParams", new object[0], result);
            }

            /// <summary>
            /// Sends the media-server file name and the original file name as separate string
            /// arguments.
            /// </summary>
            public IAsyncResult BeginAddAttachment(EditionContext editionContext, string filenameOnMediaServer, string originalFilename, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { editionContext, filenameOnMediaServer, originalFilename };
                return base.BeginInvoke("AddAttachment", args, callback, asyncState);
            }

            /// <summary>
            /// Returns the DownloadFileInfo built from the service reply.
            /// </summary>
            public DownloadFileInfo EndAddAttachment(IAsyncResult result)
            {
                return (DownloadFileInfo)base.EndInvoke("AddAttachment", new object[0], result);
            }

            /// <summary>
            /// Sends the download URL and original file name, in that order, after the context.
            /// </summary>
            public IAsyncResult BeginDeleteAttachment(EditionContext editionContext, string downloadFileUrl, string originalFilename, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { editionContext, downloadFileUrl, originalFilename };
                return base.BeginInvoke("DeleteAttachment", args, callback, asyncState);
            }

            /// <summary>
            /// Void operation: the call only rethrows a fault, if any.
            /// </summary>
            public void EndDeleteAttachment(IAsyncResult result)
            {
                base.EndInvoke("DeleteAttachment", new object[0], result);
            }

            /// <summary>
            /// Takes a channel id and token rather than an EditionContext, unlike the editing
            /// operations.
            /// </summary>
            public IAsyncResult BeginAddChannelHeadline(long channelId, string sharedUrl, string securityToken, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { channelId, sharedUrl, securityToken };
                return base.BeginInvoke("AddChannelHeadline", args, callback, asyncState);
            }

            public void EndAddChannelHeadline(IAsyncResult result)
            {
                base.EndInvoke("AddChannelHeadline", new object[0], result);
            }

            /// <summary>
            /// The id array is sent as a single argument, not spread into separate values.
            /// </summary>
            public IAsyncResult BeginDeleteMatchesFromPool(EditionContext editionContext, long[] matchIdList, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { editionContext, matchIdList };
                return base.BeginInvoke("DeleteMatchesFromPool", args, callback, asyncState);
            }

            /// <summary>
            /// Returns the id array the service sends back for this call.
            /// </summary>
            public long[] EndDeleteMatchesFromPool(IAsyncResult result)
            {
                return (long[])base.EndInvoke("DeleteMatchesFromPool", new object[0], result);
            }

            /// <summary>
            /// Same argument shape as DeleteMatchesFromPool, but sent under a different operation
            /// name.
            /// </summary>
            public IAsyncResult BeginRemoveMatchesFromCollection(EditionContext editionContext, long[] matchIdList, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { editionContext, matchIdList };
                return base.BeginInvoke("RemoveMatchesFromCollection", args, callback, asyncState);
            }

            /// <summary>
            /// Returns the service's long array for this call.
            /// </summary>
            public long[] EndRemoveMatchesFromCollection(IAsyncResult result)
            {
                return (long[])base.EndInvoke("RemoveMatchesFromCollection", new object[0], result);
            }

            /// <summary>
            /// The token is the only argument besides callback and state.
            /// </summary>
            public IAsyncResult BeginGetManageableChannelList(string securityToken, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { securityToken };
                return base.BeginInvoke("GetManageableChannelList", args, callback, asyncState);
            }

            /// <summary>
            /// Returns the service's channel list as an array.
            /// </summary>
            public ChannelBasic[] EndGetManageableChannelList(IAsyncResult result)
            {
                return (ChannelBasic[])base.EndInvoke("GetManageableChannelList", new object[0], result);
            }

            /// <summary>
            /// Sends the channel id before the token, matching the contract order.
            /// </summary>
            public IAsyncResult BeginGetManageableCollectionList(long channelId, string securityToken, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { channelId, securityToken };
                return base.BeginInvoke("GetManageableCollectionList", args, callback, asyncState);
            }

            /// <summary>
            /// The reply is cast to a CollectionBasic array.
            /// </summary>
            public CollectionBasic[] EndGetManageableCollectionList(IAsyncResult result)
            {
                return (CollectionBasic[])base.EndInvoke("GetManageableCollectionList", new object[0], result);
            }

            /// <summary>
            /// Three arguments are sent: channel id, collection id and token.
            /// </summary>
            public IAsyncResult BeginGetPromoMatchesListInCollection(long channelId, long collectionId, string securityToken, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { channelId, collectionId, securityToken };
                return base.BeginInvoke("GetPromoMatchesListInCollection", args, callback, asyncState);
            }

            /// <summary>
            /// Returns the id array from the reply.
            /// </summary>
            public long[] EndGetPromoMatchesListInCollection(IAsyncResult result)
            {
                return (long[])base.EndInvoke("GetPromoMatchesListInCollection", new object[0], result);
            }

            /// <summary>
            /// The bool flag is boxed into the argument array along with the match id.
            /// </summary>
            public IAsyncResult BeginPromoteMatch(EditionContext editionContext, long matchId, bool promote, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { editionContext, matchId, promote };
                return base.BeginInvoke("PromoteMatch", args, callback, asyncState);
            }

            /// <summary>
            /// Void operation. Faults from the service are rethrown here.
            /// </summary>
            public void EndPromoteMatch(IAsyncResult result)
            {
                base.EndInvoke("PromoteMatch", new object[0], result);
            }

            /// <summary>
            /// Same flag as PromoteMatch, applied to a list of match ids.
            /// </summary>
            public IAsyncResult BeginPromoteMatchesInCollection(EditionContext editionContext, long[] matchIdList, bool promote, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { editionContext, matchIdList, promote };
                return base.BeginInvoke("PromoteMatchesInCollection", args, callback, asyncState);
            }

            public void EndPromoteMatchesInCollection(IAsyncResult result)
            {
                base.EndInvoke("PromoteMatchesInCollection", new object[0], result);
            }

            /// <summary>
            /// Four arguments in contract order: context, id list, target collection id and the
            /// bool flag.
            /// </summary>
            public IAsyncResult BeginMoveMatchesToCollection(EditionContext editionContext, long[] matchIdList, long targetCollectionId, bool moveDontCopy, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { editionContext, matchIdList, targetCollectionId, moveDontCopy };
                return base.BeginInvoke("MoveMatchesToCollection", args, callback, asyncState);
            }

            /// <summary>
            /// Nothing is returned, so completion carries no values.
            /// </summary>
            public void EndMoveMatchesToCollection(IAsyncResult result)
            {
                base.EndInvoke("MoveMatchesToCollection", new object[0], result);
            }

            /// <summary>
            /// Requests the navigation tree list, which comes back as a raw byte array.
            /// </summary>
            public IAsyncResult BeginGetNavigationTreeDefinitionList(long channelId, string securityToken, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { channelId, securityToken };
                return base.BeginInvoke("GetNavigationTreeDefinitionList", args, callback, asyncState);
            }

            /// <summary>
            /// Returns the bytes as received. No decoding happens in this class.
            /// </summary>
            public byte[] EndGetNavigationTreeDefinitionList(IAsyncResult result)
            {
                return (byte[])base.EndInvoke("GetNavigationTreeDefinitionList", new object[0], result);
            }

            /// <summary>
            /// Sends the new tree as a byte array along with the context.
            /// </summary>
            public IAsyncResult BeginSetNavigationTreeDefinitionList(EditionContext editionContext, byte[] newNavigationTree, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { editionContext, newNavigationTree };
                return base.BeginInvoke("SetNavigationTreeDefinitionList", args, callback, asyncState);
            }

            /// <summary>
            /// Void operation. Faults are rethrown here.
            /// </summary>
            public void EndSetNavigationTreeDefinitionList(IAsyncResult result)
            {
                base.EndInvoke("SetNavigationTreeDefinitionList", new object[0], result);
            }

            /// <summary>
            /// Sends only the edition context.
            /// </summary>
            public IAsyncResult BeginGetDocumentKeywordManager(EditionContext editionContext, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { editionContext };
                return base.BeginInvoke("GetDocumentKeywordManager", args, callback, asyncState);
            }

            /// <summary>
            /// Returns the reply as an array of raw keyword manager items.
            /// </summary>
            public KeywordManagerRawItem[] EndGetDocumentKeywordManager(IAsyncResult result)
            {
                return (KeywordManagerRawItem[])base.EndInvoke("GetDocumentKeywordManager", new object[0], result);
            }

            /// <summary>
            /// Same shape as the document variant, under a different operation name.
            /// </summary>
            public IAsyncResult BeginGetSegmentKeywordManager(EditionContext editionContext, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { editionContext };
                return base.BeginInvoke("GetSegmentKeywordManager", args, callback, asyncState);
            }

            /// <summary>
            /// The reply is cast to a KeywordManagerRawItem array.
            /// </summary>
            public KeywordManagerRawItem[] EndGetSegmentKeywordManager(IAsyncResult result)
            {
                return (KeywordManagerRawItem[])base.EndInvoke("GetSegmentKeywordManager", new object[0], result);
            }

            /// <summary>
            /// Sends a keyword wrapper to apply to every match in the id list.
            /// </summary>
            public IAsyncResult BeginAddKeywordForMatches(EditionContext editionContext, long[] matchIdList, KeywordWrapper newKeyword, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { editionContext, matchIdList, newKeyword };
                return base.BeginInvoke("AddKeywordForMatches", args, callback, asyncState);
            }

            /// <summary>
            /// The cast unboxes, so the reply must be a boxed int. A boxed value of any other
            /// numeric type would throw InvalidCastException.
            /// </summary>
            public int EndAddKeywordForMatches(IAsyncResult result)
            {
                return (int)base.EndInvoke("AddKeywordForMatches", new object[0], result);
            }

            /// <summary>
            /// Mirrors AddKeywordForMatches, with the keyword to remove in the third position.
            /// </summary>
            public IAsyncResult BeginUnassignKeywordForMatches(EditionContext editionContext, long[] matchIdList, KeywordWrapper keywordToDelete, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { editionContext, matchIdList, keywordToDelete };
                return base.BeginInvoke("UnassignKeywordForMatches", args, callback, asyncState);
            }

            /// <summary>
            /// Unboxes the int reply in the same way as EndAddKeywordForMatches.
            /// </summary>
            public int EndUnassignKeywordForMatches(IAsyncResult result)
            {
                return (int)base.EndInvoke("UnassignKeywordForMatches", new object[0], result);
            }

            /// <summary>
            /// The enum value is boxed into the argument array after the keyword.
            /// </summary>
            public IAsyncResult BeginDocumentKeywordManagerSetOptions(EditionContext editionContext, Keyword keyword, KMKeyword.RequiredEnum requiredOption, AsyncCallback callback, object asyncState)
            {
                object[] args = new object[] { editionContext, keyword, requiredOption };
                return base.BeginInvoke("DocumentKeywordManagerSetOptions", args, callback, asyncState);
            }

            public void EndDocumentKeywordManagerSetOptions(IAsyncResult result)
            {
                // The call completes with no return value and only rethrows a fault, if any.
                base.EndInvoke("DocumentKeywordManagerSetOptions", new object[0], result);
            }
        }
    }
}
