/*
 * Client-side asynchronous calls to the web player data service for segment annotations, upload
 * parameters, attachments, channel headlines, match deletion or removal, and the channel,
 * collection and promo match lists. Each operation has up to five parts: an explicit interface
 * Begin/End pair that forwards to base.Channel, an OnBegin adapter that unpacks an object array,
 * an OnEnd adapter that packs the result, an OnCompleted handler that raises the matching
 * Completed event, and public XAsync overloads. An XAsync call caches the three adapter delegates
 * in this instance's fields and hands them to base.InvokeAsync. InvokeAsync runs OnBegin, then
 * OnEnd once the channel finishes, and posts OnCompleted through the AsyncOperation it creates for
 * the caller's userState.
 */
namespace Renmevik.Library.Web {
public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF {
    
    /// <summary>
    /// Receives the array that EditSegmentAnnotationAsync builds, so the indexes here must match
    /// the order used there. For example, inValues[1] holds sceneId boxed as a long, and the unbox
    /// to long succeeds only because the array was filled from a long parameter.
    /// </summary>
    private System.IAsyncResult OnBeginEditSegmentAnnotation(object[] inValues, System.AsyncCallback callback, object asyncState) {
        Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
        long sceneId = ((long)(inValues[1]));
        long segmentId = ((long)(inValues[2]));
        Renmevik.Library.Base.TextualAnnotation annotation = ((Renmevik.Library.Base.TextualAnnotation)(inValues[3]));
        // The cast to WebPlayerDataServiceWCF is needed because BeginEditSegmentAnnotation is
        // reached through the interface, which then forwards to the channel.
        return ((WebPlayerDataServiceWCF)(this)).BeginEditSegmentAnnotation(editionContext, sceneId, segmentId, annotation, callback, asyncState);
    }
    
    /// <summary>
    /// The operation has no return value, so null is returned and the completion handler reads only
    /// Error, Cancelled and UserState. An exception thrown by End here is captured by InvokeAsync
    /// and reported as the event's Error.
    /// </summary>
    private object[] OnEndEditSegmentAnnotation(System.IAsyncResult result) {
        ((WebPlayerDataServiceWCF)(this)).EndEditSegmentAnnotation(result);
        return null;
    }
    
    /// <summary>
    /// Called by InvokeAsync with an InvokeAsyncCompletedEventArgs as state. If nothing is
    /// subscribed to EditSegmentAnnotationCompleted, the outcome, including any error, is dropped
    /// without notice.
    /// </summary>
    private void OnEditSegmentAnnotationCompleted(object state) {
        if ((this.EditSegmentAnnotationCompleted != null)) {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            // Plain AsyncCompletedEventArgs is enough because there is no result to carry.
            this.EditSegmentAnnotationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Same call with a null userState, so handlers cannot tell concurrent calls apart by their
    /// state.
    /// </summary>
    public void EditSegmentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation) {
        this.EditSegmentAnnotationAsync(editionContext, sceneId, segmentId, annotation, null);
    }
    
    /// <summary>
    /// Each adapter delegate is created on the first call only and kept in its field, so later
    /// calls on this client reuse the same three instances.
    /// </summary>
    public void EditSegmentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation, object userState) {
        if ((this.onBeginEditSegmentAnnotationDelegate == null)) {
            this.onBeginEditSegmentAnnotationDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginEditSegmentAnnotation);
        }
        if ((this.onEndEditSegmentAnnotationDelegate == null)) {
            this.onEndEditSegmentAnnotationDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndEditSegmentAnnotation);
        }
        if ((this.onEditSegmentAnnotationCompletedDelegate == null)) {
            this.onEditSegmentAnnotationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEditSegmentAnnotationCompleted);
        }
        // The array order (editionContext, sceneId, segmentId, annotation) is the contract with
        // OnBeginEditSegmentAnnotation's indexes 0 to 3.
        base.InvokeAsync(this.onBeginEditSegmentAnnotationDelegate, new object[] {
                    editionContext,
                    sceneId,
                    segmentId,
                    annotation}, this.onEndEditSegmentAnnotationDelegate, this.onEditSegmentAnnotationCompletedDelegate, userState);
    }

    /// <summary>
    /// Forwards straight to the channel proxy. The EditorBrowsable Advanced setting keeps this
    /// Begin method out of default IntelliSense, which favors GetUploadParamsAsync.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginGetUploadParams(long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginGetUploadParams(collectionId, matchId, securityToken, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    Renmevik.Library.Web.UploadParams WebPlayerDataServiceWCF.EndGetUploadParams(System.IAsyncResult result) {
        return base.Channel.EndGetUploadParams(result);
    }
    
    /// <summary>
    /// Unpacks collectionId at index 0, matchId at index 1 and securityToken at index 2, matching
    /// the array built in GetUploadParamsAsync.
    /// </summary>
    private System.IAsyncResult OnBeginGetUploadParams(object[] inValues, System.AsyncCallback callback, object asyncState) {
        long collectionId = ((long)(inValues[0]));
        long matchId = ((long)(inValues[1]));
        string securityToken = ((string)(inValues[2]));
        return ((WebPlayerDataServiceWCF)(this)).BeginGetUploadParams(collectionId, matchId, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Wraps the UploadParams in a one-element array, which InvokeAsync passes back as e.Results to
    /// OnGetUploadParamsCompleted.
    /// </summary>
    private object[] OnEndGetUploadParams(System.IAsyncResult result) {
        Renmevik.Library.Web.UploadParams retVal = ((WebPlayerDataServiceWCF)(this)).EndGetUploadParams(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Hands e.Results to GetUploadParamsCompletedEventArgs along with the error, cancellation and
    /// user state, so a subscriber gets the returned UploadParams from that array.
    /// </summary>
    private void OnGetUploadParamsCompleted(object state) {
        if ((this.GetUploadParamsCompleted != null)) {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.GetUploadParamsCompleted(this, new GetUploadParamsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Forwards with a null userState.
    /// </summary>
    public void GetUploadParamsAsync(long collectionId, long matchId, string securityToken) {
        this.GetUploadParamsAsync(collectionId, matchId, securityToken, null);
    }
    
    /// <summary>
    /// Creates the Begin, End and Completed delegates once and reuses them, then starts the call
    /// through InvokeAsync.
    /// </summary>
    public void GetUploadParamsAsync(long collectionId, long matchId, string securityToken, object userState) {
        if ((this.onBeginGetUploadParamsDelegate == null)) {
            this.onBeginGetUploadParamsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetUploadParams);
        }
        if ((this.onEndGetUploadParamsDelegate == null)) {
            this.onEndGetUploadParamsDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetUploadParams);
        }
        if ((this.onGetUploadParamsCompletedDelegate == null)) {
            this.onGetUploadParamsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUploadParamsCompleted);
        }
        // Builds a three-element array in the order collectionId, matchId, securityToken that
        // OnBeginGetUploadParams expects.
        base.InvokeAsync(this.onBeginGetUploadParamsDelegate, new object[] {
                    collectionId,
                    matchId,
                    securityToken}, this.onEndGetUploadParamsDelegate, this.onGetUploadParamsCompletedDelegate, userState);
    }

    /// <summary>
    /// Passes the media server filename and the original filename to the channel unchanged.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginAddAttachment(Renmevik.Library.Web.EditionContext editionContext, string filenameOnMediaServer, string originalFilename, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginAddAttachment(editionContext, filenameOnMediaServer, originalFilename, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    Renmevik.Library.Base.DownloadFileInfo WebPlayerDataServiceWCF.EndAddAttachment(System.IAsyncResult result) {
        return base.Channel.EndAddAttachment(result);
    }
    
    /// <summary>
    /// Indexes 0 to 2 hold editionContext, filenameOnMediaServer and originalFilename, the order
    /// used by AddAttachmentAsync.
    /// </summary>
    private System.IAsyncResult OnBeginAddAttachment(object[] inValues, System.AsyncCallback callback, object asyncState) {
        Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
        string filenameOnMediaServer = ((string)(inValues[1]));
        string originalFilename = ((string)(inValues[2]));
        return ((WebPlayerDataServiceWCF)(this)).BeginAddAttachment(editionContext, filenameOnMediaServer, originalFilename, callback, asyncState);
    }
    
    /// <summary>
    /// The single DownloadFileInfo becomes e.Results for the completion handler.
    /// </summary>
    private object[] OnEndAddAttachment(System.IAsyncResult result) {
        Renmevik.Library.Base.DownloadFileInfo retVal = ((WebPlayerDataServiceWCF)(this)).EndAddAttachment(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Reports through AddAttachmentCompletedEventArgs, which receives the Results array. Without a
    /// subscriber the returned file info is discarded.
    /// </summary>
    private void OnAddAttachmentCompleted(object state) {
        if ((this.AddAttachmentCompleted != null)) {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.AddAttachmentCompleted(this, new AddAttachmentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void AddAttachmentAsync(Renmevik.Library.Web.EditionContext editionContext, string filenameOnMediaServer, string originalFilename) {
        this.AddAttachmentAsync(editionContext, filenameOnMediaServer, originalFilename, null);
    }
    
    /// <summary>
    /// The delegates are cached per client, so the first AddAttachmentAsync call allocates them and
    /// later calls reuse them.
    /// </summary>
    public void AddAttachmentAsync(Renmevik.Library.Web.EditionContext editionContext, string filenameOnMediaServer, string originalFilename, object userState) {
        if ((this.onBeginAddAttachmentDelegate == null)) {
            this.onBeginAddAttachmentDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginAddAttachment);
        }
        if ((this.onEndAddAttachmentDelegate == null)) {
            this.onEndAddAttachmentDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndAddAttachment);
        }
        if ((this.onAddAttachmentCompletedDelegate == null)) {
            this.onAddAttachmentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddAttachmentCompleted);
        }
        // The two string arguments sit at indexes 1 and 2. Swapping them here would not fail a
        // cast, because both are strings, but would send the wrong filename.
        base.InvokeAsync(this.onBeginAddAttachmentDelegate, new object[] {
                    editionContext,
                    filenameOnMediaServer,
                    originalFilename}, this.onEndAddAttachmentDelegate, this.onAddAttachmentCompletedDelegate, userState);
    }

    /// <summary>
    /// Takes a downloadFileUrl rather than the media server filename that AddAttachment uses,
    /// alongside the original filename.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginDeleteAttachment(Renmevik.Library.Web.EditionContext editionContext, string downloadFileUrl, string originalFilename, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginDeleteAttachment(editionContext, downloadFileUrl, originalFilename, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    void WebPlayerDataServiceWCF.EndDeleteAttachment(System.IAsyncResult result) {
        base.Channel.EndDeleteAttachment(result);
    }
    
    /// <summary>
    /// Both strings are unpacked by position, so the order in DeleteAttachmentAsync decides which
    /// one is read as the URL.
    /// </summary>
    private System.IAsyncResult OnBeginDeleteAttachment(object[] inValues, System.AsyncCallback callback, object asyncState) {
        Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
        string downloadFileUrl = ((string)(inValues[1]));
        string originalFilename = ((string)(inValues[2]));
        return ((WebPlayerDataServiceWCF)(this)).BeginDeleteAttachment(editionContext, downloadFileUrl, originalFilename, callback, asyncState);
    }
    
    /// <summary>
    /// Returns null because the delete yields nothing. Failures surface only as the event's Error.
    /// </summary>
    private object[] OnEndDeleteAttachment(System.IAsyncResult result) {
        ((WebPlayerDataServiceWCF)(this)).EndDeleteAttachment(result);
        return null;
    }
    
    /// <summary>
    /// Raises DeleteAttachmentCompleted, if anything is subscribed, with a plain
    /// AsyncCompletedEventArgs.
    /// </summary>
    private void OnDeleteAttachmentCompleted(object state) {
        if ((this.DeleteAttachmentCompleted != null)) {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.DeleteAttachmentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Forwards with a null userState.
    /// </summary>
    public void DeleteAttachmentAsync(Renmevik.Library.Web.EditionContext editionContext, string downloadFileUrl, string originalFilename) {
        this.DeleteAttachmentAsync(editionContext, downloadFileUrl, originalFilename, null);
    }
    
    /// <summary>
    /// Lazily builds and caches the three delete delegates before dispatching.
    /// </summary>
    public void DeleteAttachmentAsync(Renmevik.Library.Web.EditionContext editionContext, string downloadFileUrl, string originalFilename, object userState) {
        if ((this.onBeginDeleteAttachmentDelegate == null)) {
            this.onBeginDeleteAttachmentDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginDeleteAttachment);
        }
        if ((this.onEndDeleteAttachmentDelegate == null)) {
            this.onEndDeleteAttachmentDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndDeleteAttachment);
        }
        if ((this.onDeleteAttachmentCompletedDelegate == null)) {
            this.onDeleteAttachmentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteAttachmentCompleted);
        }
        // Packs editionContext, downloadFileUrl and originalFilename at indexes 0, 1 and 2.
        base.InvokeAsync(this.onBeginDeleteAttachmentDelegate, new object[] {
                    editionContext,
                    downloadFileUrl,
                    originalFilename}, this.onEndDeleteAttachmentDelegate, this.onDeleteAttachmentCompletedDelegate, userState);
    }

    /// <summary>
    /// Sends channelId, sharedUrl and securityToken to the channel as given.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginAddChannelHeadline(long channelId, string sharedUrl, string securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginAddChannelHeadline(channelId, sharedUrl, securityToken, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    void WebPlayerDataServiceWCF.EndAddChannelHeadline(System.IAsyncResult result) {
        base.Channel.EndAddChannelHeadline(result);
    }
    
    /// <summary>
    /// Unboxes channelId from index 0, then reads sharedUrl and securityToken from indexes 1 and 2.
    /// </summary>
    private System.IAsyncResult OnBeginAddChannelHeadline(object[] inValues, System.AsyncCallback callback, object asyncState) {
        long channelId = ((long)(inValues[0]));
        string sharedUrl = ((string)(inValues[1]));
        string securityToken = ((string)(inValues[2]));
        return ((WebPlayerDataServiceWCF)(this)).BeginAddChannelHeadline(channelId, sharedUrl, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// No result, so null. The completion args then carry only status.
    /// </summary>
    private object[] OnEndAddChannelHeadline(System.IAsyncResult result) {
        ((WebPlayerDataServiceWCF)(this)).EndAddChannelHeadline(result);
        return null;
    }
    
    /// <summary>
    /// Uses AsyncCompletedEventArgs because adding a headline returns nothing.
    /// </summary>
    private void OnAddChannelHeadlineCompleted(object state) {
        if ((this.AddChannelHeadlineCompleted != null)) {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.AddChannelHeadlineCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void AddChannelHeadlineAsync(long channelId, string sharedUrl, string securityToken) {
        this.AddChannelHeadlineAsync(channelId, sharedUrl, securityToken, null);
    }
    
    /// <summary>
    /// Caches the headline delegates on first use, then calls InvokeAsync.
    /// </summary>
    public void AddChannelHeadlineAsync(long channelId, string sharedUrl, string securityToken, object userState) {
        if ((this.onBeginAddChannelHeadlineDelegate == null)) {
            this.onBeginAddChannelHeadlineDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginAddChannelHeadline);
        }
        if ((this.onEndAddChannelHeadlineDelegate == null)) {
            this.onEndAddChannelHeadlineDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndAddChannelHeadline);
        }
        if ((this.onAddChannelHeadlineCompletedDelegate == null)) {
            this.onAddChannelHeadlineCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddChannelHeadlineCompleted);
        }
        // The array order here must stay in step with OnBeginAddChannelHeadline.
        base.InvokeAsync(this.onBeginAddChannelHeadlineDelegate, new object[] {
                    channelId,
                    sharedUrl,
                    securityToken}, this.onEndAddChannelHeadlineDelegate, this.onAddChannelHeadlineCompletedDelegate, userState);
    }

    /// <summary>
    /// Passes the matchIdList array reference to the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginDeleteMatchesFromPool(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginDeleteMatchesFromPool(editionContext, matchIdList, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    long[] WebPlayerDataServiceWCF.EndDeleteMatchesFromPool(System.IAsyncResult result) {
        return base.Channel.EndDeleteMatchesFromPool(result);
    }
    
    /// <summary>
    /// Only two slots are used: editionContext at index 0 and the long[] at index 1. A null list
    /// unpacks as null, because casting null to long[] does not throw.
    /// </summary>
    private System.IAsyncResult OnBeginDeleteMatchesFromPool(object[] inValues, System.AsyncCallback callback, object asyncState) {
        Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
        long[] matchIdList = ((long[])(inValues[1]));
        return ((WebPlayerDataServiceWCF)(this)).BeginDeleteMatchesFromPool(editionContext, matchIdList, callback, asyncState);
    }
    
    /// <summary>
    /// The returned long[] is placed as the single element of the results array.
    /// </summary>
    private object[] OnEndDeleteMatchesFromPool(System.IAsyncResult result) {
        long[] retVal = ((WebPlayerDataServiceWCF)(this)).EndDeleteMatchesFromPool(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// DeleteMatchesFromPoolCompletedEventArgs is given e.Results, so subscribers read the returned
    /// id array from it.
    /// </summary>
    private void OnDeleteMatchesFromPoolCompleted(object state) {
        if ((this.DeleteMatchesFromPoolCompleted != null)) {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.DeleteMatchesFromPoolCompleted(this, new DeleteMatchesFromPoolCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void DeleteMatchesFromPoolAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList) {
        this.DeleteMatchesFromPoolAsync(editionContext, matchIdList, null);
    }
    
    /// <summary>
    /// Reuses the cached delegates after the first call.
    /// </summary>
    public void DeleteMatchesFromPoolAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, object userState) {
        if ((this.onBeginDeleteMatchesFromPoolDelegate == null)) {
            this.onBeginDeleteMatchesFromPoolDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginDeleteMatchesFromPool);
        }
        if ((this.onEndDeleteMatchesFromPoolDelegate == null)) {
            this.onEndDeleteMatchesFromPoolDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndDeleteMatchesFromPool);
        }
        if ((this.onDeleteMatchesFromPoolCompletedDelegate == null)) {
            this.onDeleteMatchesFromPoolCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteMatchesFromPoolCompleted);
        }
        // Two-element array: editionContext, then matchIdList.
        base.InvokeAsync(this.onBeginDeleteMatchesFromPoolDelegate, new object[] {
                    editionContext,
                    matchIdList}, this.onEndDeleteMatchesFromPoolDelegate, this.onDeleteMatchesFromPoolCompletedDelegate, userState);
    }

    /// <summary>
    /// Same shape as the pool delete, but calls RemoveMatchesFromCollection on the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginRemoveMatchesFromCollection(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginRemoveMatchesFromCollection(editionContext, matchIdList, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    long[] WebPlayerDataServiceWCF.EndRemoveMatchesFromCollection(System.IAsyncResult result) {
        return base.Channel.EndRemoveMatchesFromCollection(result);
    }
    
    /// <summary>
    /// Unpacks editionContext and the long[] of match ids from indexes 0 and 1.
    /// </summary>
    private System.IAsyncResult OnBeginRemoveMatchesFromCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
        Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
        long[] matchIdList = ((long[])(inValues[1]));
        return ((WebPlayerDataServiceWCF)(this)).BeginRemoveMatchesFromCollection(editionContext, matchIdList, callback, asyncState);
    }
    
    /// <summary>
    /// Wraps the returned ids for e.Results.
    /// </summary>
    private object[] OnEndRemoveMatchesFromCollection(System.IAsyncResult result) {
        long[] retVal = ((WebPlayerDataServiceWCF)(this)).EndRemoveMatchesFromCollection(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Raises RemoveMatchesFromCollectionCompleted with the Results array. The result is lost when
    /// no handler is attached.
    /// </summary>
    private void OnRemoveMatchesFromCollectionCompleted(object state) {
        if ((this.RemoveMatchesFromCollectionCompleted != null)) {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.RemoveMatchesFromCollectionCompleted(this, new RemoveMatchesFromCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void RemoveMatchesFromCollectionAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList) {
        this.RemoveMatchesFromCollectionAsync(editionContext, matchIdList, null);
    }
    
    /// <summary>
    /// Caches the three removal delegates on the first call.
    /// </summary>
    public void RemoveMatchesFromCollectionAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, object userState) {
        if ((this.onBeginRemoveMatchesFromCollectionDelegate == null)) {
            this.onBeginRemoveMatchesFromCollectionDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginRemoveMatchesFromCollection);
        }
        if ((this.onEndRemoveMatchesFromCollectionDelegate == null)) {
            this.onEndRemoveMatchesFromCollectionDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndRemoveMatchesFromCollection);
        }
        if ((this.onRemoveMatchesFromCollectionCompletedDelegate == null)) {
            this.onRemoveMatchesFromCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveMatchesFromCollectionCompleted);
        }
        // Order editionContext, matchIdList matches the indexes in
        // OnBeginRemoveMatchesFromCollection.
        base.InvokeAsync(this.onBeginRemoveMatchesFromCollectionDelegate, new object[] {
                    editionContext,
                    matchIdList}, this.onEndRemoveMatchesFromCollectionDelegate, this.onRemoveMatchesFromCollectionCompletedDelegate, userState);
    }

    /// <summary>
    /// Needs only the securityToken and forwards it to the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginGetManageableChannelList(string securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginGetManageableChannelList(securityToken, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    Renmevik.Library.Base.ChannelBasic[] WebPlayerDataServiceWCF.EndGetManageableChannelList(System.IAsyncResult result) {
        return base.Channel.EndGetManageableChannelList(result);
    }
    
    /// <summary>
    /// A one-element input array: the token is at index 0.
    /// </summary>
    private System.IAsyncResult OnBeginGetManageableChannelList(object[] inValues, System.AsyncCallback callback, object asyncState) {
        string securityToken = ((string)(inValues[0]));
        return ((WebPlayerDataServiceWCF)(this)).BeginGetManageableChannelList(securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// The ChannelBasic[] becomes the only element of e.Results.
    /// </summary>
    private object[] OnEndGetManageableChannelList(System.IAsyncResult result) {
        Renmevik.Library.Base.ChannelBasic[] retVal = ((WebPlayerDataServiceWCF)(this)).EndGetManageableChannelList(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// GetManageableChannelListCompletedEventArgs receives the Results array holding the channel
    /// list.
    /// </summary>
    private void OnGetManageableChannelListCompleted(object state) {
        if ((this.GetManageableChannelListCompleted != null)) {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.GetManageableChannelListCompleted(this, new GetManageableChannelListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void GetManageableChannelListAsync(string securityToken) {
        this.GetManageableChannelListAsync(securityToken, null);
    }
    
    /// <summary>
    /// Creates the delegates once per client, then dispatches the token alone.
    /// </summary>
    public void GetManageableChannelListAsync(string securityToken, object userState) {
        if ((this.onBeginGetManageableChannelListDelegate == null)) {
            this.onBeginGetManageableChannelListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetManageableChannelList);
        }
        if ((this.onEndGetManageableChannelListDelegate == null)) {
            this.onEndGetManageableChannelListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetManageableChannelList);
        }
        if ((this.onGetManageableChannelListCompletedDelegate == null)) {
            this.onGetManageableChannelListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetManageableChannelListCompleted);
        }
        // The array holds just securityToken, which OnBeginGetManageableChannelList reads at index
        // 0.
        base.InvokeAsync(this.onBeginGetManageableChannelListDelegate, new object[] {
                    securityToken}, this.onEndGetManageableChannelListDelegate, this.onGetManageableChannelListCompletedDelegate, userState);
    }

    /// <summary>
    /// Scopes the collection request by channelId and securityToken.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginGetManageableCollectionList(long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginGetManageableCollectionList(channelId, securityToken, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    Renmevik.Library.Base.CollectionBasic[] WebPlayerDataServiceWCF.EndGetManageableCollectionList(System.IAsyncResult result) {
        return base.Channel.EndGetManageableCollectionList(result);
    }
    
    /// <summary>
    /// channelId is unboxed from index 0 and securityToken read from index 1.
    /// </summary>
    private System.IAsyncResult OnBeginGetManageableCollectionList(object[] inValues, System.AsyncCallback callback, object asyncState) {
        long channelId = ((long)(inValues[0]));
        string securityToken = ((string)(inValues[1]));
        return ((WebPlayerDataServiceWCF)(this)).BeginGetManageableCollectionList(channelId, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// Packs the collection array into a one-element results array.
    /// </summary>
    private object[] OnEndGetManageableCollectionList(System.IAsyncResult result) {
        Renmevik.Library.Base.CollectionBasic[] retVal = ((WebPlayerDataServiceWCF)(this)).EndGetManageableCollectionList(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Passes e.Results to GetManageableCollectionListCompletedEventArgs when a handler is
    /// attached.
    /// </summary>
    private void OnGetManageableCollectionListCompleted(object state) {
        if ((this.GetManageableCollectionListCompleted != null)) {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.GetManageableCollectionListCompleted(this, new GetManageableCollectionListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void GetManageableCollectionListAsync(long channelId, string securityToken) {
        this.GetManageableCollectionListAsync(channelId, securityToken, null);
    }
    
    /// <summary>
    /// Lazily creates and reuses the collection-list delegates.
    /// </summary>
    public void GetManageableCollectionListAsync(long channelId, string securityToken, object userState) {
        if ((this.onBeginGetManageableCollectionListDelegate == null)) {
            this.onBeginGetManageableCollectionListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetManageableCollectionList);
        }
        if ((this.onEndGetManageableCollectionListDelegate == null)) {
            this.onEndGetManageableCollectionListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetManageableCollectionList);
        }
        if ((this.onGetManageableCollectionListCompletedDelegate == null)) {
            this.onGetManageableCollectionListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetManageableCollectionListCompleted);
        }
        // The order channelId, securityToken must match the unpacking indexes.
        base.InvokeAsync(this.onBeginGetManageableCollectionListDelegate, new object[] {
                    channelId,
                    securityToken}, this.onEndGetManageableCollectionListDelegate, this.onGetManageableCollectionListCompletedDelegate, userState);
    }

    /// <summary>
    /// Sends channelId, collectionId and securityToken to the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult WebPlayerDataServiceWCF.BeginGetPromoMatchesListInCollection(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginGetPromoMatchesListInCollection(channelId, collectionId, securityToken, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    long[] WebPlayerDataServiceWCF.EndGetPromoMatchesListInCollection(System.IAsyncResult result) {
        return base.Channel.EndGetPromoMatchesListInCollection(result);
    }
    
    /// <summary>
    /// Indexes 0 and 1 are both longs, so swapping channelId and collectionId in the packing array
    /// would unbox without error but query the wrong ids.
    /// </summary>
    private System.IAsyncResult OnBeginGetPromoMatchesListInCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
        long channelId = ((long)(inValues[0]));
        long collectionId = ((long)(inValues[1]));
        string securityToken = ((string)(inValues[2]));
        return ((WebPlayerDataServiceWCF)(this)).BeginGetPromoMatchesListInCollection(channelId, collectionId, securityToken, callback, asyncState);
    }
    
    /// <summary>
    /// The long[] result is wrapped as the single element of e.Results.
    /// </summary>
    private object[] OnEndGetPromoMatchesListInCollection(System.IAsyncResult result) {
        long[] retVal = ((WebPlayerDataServiceWCF)(this)).EndGetPromoMatchesListInCollection(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Raises GetPromoMatchesListInCollectionCompleted with the Results array, or does nothing if
    /// no handler is subscribed.
    /// </summary>
    private void OnGetPromoMatchesListInCollectionCompleted(object state) {
        if ((this.GetPromoMatchesListInCollectionCompleted != null)) {
            System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
            this.GetPromoMatchesListInCollectionCompleted(this, new GetPromoMatchesListInCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Forwards to the four-argument overload with a null userState.
    /// </summary>
    public void GetPromoMatchesListInCollectionAsync(long channelId, long collectionId, string securityToken) {
        this.GetPromoMatchesListInCollectionAsync(channelId, collectionId, securityToken, null);
    }
}
}
