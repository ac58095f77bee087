/*
 * Client-side proxy members for the service's test operations, none of which takes arguments. Each
 * operation comes in three forms: a blocking call, a Begin/End pair forwarding to the channel, and
 * an event-based Async method built on ClientBase.InvokeAsync. In the event-based path,
 * InvokeAsync calls the private OnBegin delegate to start the request, calls OnEnd to turn the
 * result into an object array when the call completes, and finally posts OnCompleted. OnCompleted
 * wraps that array in a typed event-args object and raises the matching Completed event.
 */
namespace SL {
    
    
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF {
        
        /// <summary>
        /// Starts GetTestString without blocking; the outcome arrives through the completion
        /// callback set up here, with userState handed through unchanged.
        /// </summary>
        public void GetTestStringAsync(object userState) {
            // Each of the three delegates is built on the first call and stored, so later calls on
            // the same client reuse them.
            if ((this.onBeginGetTestStringDelegate == null)) {
                this.onBeginGetTestStringDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetTestString);
            }
            if ((this.onEndGetTestStringDelegate == null)) {
                this.onEndGetTestStringDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetTestString);
            }
            if ((this.onGetTestStringCompletedDelegate == null)) {
                this.onGetTestStringCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTestStringCompleted);
            }
            // Null is passed as inValues because the operation takes no arguments; InvokeAsync
            // runs the begin delegate, calls the end delegate once the call completes, then posts
            // the completion callback through the synchronization context captured when the call
            // started.
            base.InvokeAsync(this.onBeginGetTestStringDelegate, null, this.onEndGetTestStringDelegate, this.onGetTestStringCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the reply arrives; any fault or communication error is
        /// thrown from here rather than reported in event args.
        /// </summary>
        public Renmevik.Library.Base.SceneBasic GetTestSceneBasic() {
            return base.Channel.GetTestSceneBasic();
        }
        
        /// <summary>
        /// Marked Advanced, so editors that hide advanced members won't list it; forwards straight
        /// to the channel's Begin method and returns its IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTestSceneBasic(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTestSceneBasic(callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult from BeginGetTestSceneBasic and returns the scene, throwing any
        /// error the call produced.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.SceneBasic EndGetTestSceneBasic(System.IAsyncResult result) {
            return base.Channel.EndGetTestSceneBasic(result);
        }
        
        /// <summary>
        /// inValues is ignored; every Async method here passes null for it.
        /// </summary>
        private System.IAsyncResult OnBeginGetTestSceneBasic(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Casting to the service interface routes the call through the interface's Begin
            // method.
            return ((WebPlayerDataServiceWCF)(this)).BeginGetTestSceneBasic(callback, asyncState);
        }
        
        /// <summary>
        /// Runs when the call finishes and packs the single return value into a one-element array,
        /// which becomes e.Results in OnGetTestSceneBasicCompleted.
        /// </summary>
        private object[] OnEndGetTestSceneBasic(System.IAsyncResult result) {
            Renmevik.Library.Base.SceneBasic retVal = ((WebPlayerDataServiceWCF)(this)).EndGetTestSceneBasic(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTestSceneBasicCompleted(object state) {
            // When nothing subscribes to the event, the result and any error are dropped without
            // notice.
            if ((this.GetTestSceneBasicCompleted != null)) {
                // The state posted by InvokeAsync is its completed-event args, carrying results,
                // error, cancellation flag and the caller's userState.
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTestSceneBasicCompleted(this, new GetTestSceneBasicCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that starts the call with a null userState.
        /// </summary>
        public void GetTestSceneBasicAsync() {
            this.GetTestSceneBasicAsync(null);
        }
        
        /// <summary>
        /// Same pattern as the other Async methods: lazily build the begin, end and completed
        /// delegates, then hand them to InvokeAsync.
        /// </summary>
        public void GetTestSceneBasicAsync(object userState) {
            if ((this.onBeginGetTestSceneBasicDelegate == null)) {
                this.onBeginGetTestSceneBasicDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetTestSceneBasic);
            }
            if ((this.onEndGetTestSceneBasicDelegate == null)) {
                this.onEndGetTestSceneBasicDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetTestSceneBasic);
            }
            if ((this.onGetTestSceneBasicCompletedDelegate == null)) {
                this.onGetTestSceneBasicCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTestSceneBasicCompleted);
            }
            // Each call passes its own userState, so overlapping calls can be told apart in the
            // Completed handler even though they share these delegates.
            base.InvokeAsync(this.onBeginGetTestSceneBasicDelegate, null, this.onEndGetTestSceneBasicDelegate, this.onGetTestSceneBasicCompletedDelegate, userState);
        }
        
        /// <summary>
        /// No check is made on the returned array, so null or empty results reach the caller
        /// unchanged.
        /// </summary>
        public Renmevik.Library.Base.SceneBasic[] GetTestSceneBasicArray() {
            return base.Channel.GetTestSceneBasicArray();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTestSceneBasicArray(System.AsyncCallback callback, object asyncState) {
            // Begin half of the asynchronous array call; pair each call with one
            // EndGetTestSceneBasicArray.
            return base.Channel.BeginGetTestSceneBasicArray(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.SceneBasic[] EndGetTestSceneBasicArray(System.IAsyncResult result) {
            // Completes the call and yields the array, or throws the error the call ended with.
            return base.Channel.EndGetTestSceneBasicArray(result);
        }
        
        private System.IAsyncResult OnBeginGetTestSceneBasicArray(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((WebPlayerDataServiceWCF)(this)).BeginGetTestSceneBasicArray(callback, asyncState);
        }
        
        private object[] OnEndGetTestSceneBasicArray(System.IAsyncResult result) {
            // The whole array is stored as one element, so the results array has length 1 whatever
            // the array's size; for example, a 5-scene result gives a first element holding all 5.
            Renmevik.Library.Base.SceneBasic[] retVal = ((WebPlayerDataServiceWCF)(this)).EndGetTestSceneBasicArray(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Posted on the synchronization context captured at InvokeAsync, so a call started from a
        /// UI thread raises its event there.
        /// </summary>
        private void OnGetTestSceneBasicArrayCompleted(object state) {
            if ((this.GetTestSceneBasicArrayCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTestSceneBasicArrayCompleted(this, new GetTestSceneBasicArrayCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the array call with a null userState.
        /// </summary>
        public void GetTestSceneBasicArrayAsync() {
            this.GetTestSceneBasicArrayAsync(null);
        }
        
        /// <summary>
        /// Builds the three array-call delegates once per client, then starts the call through
        /// InvokeAsync.
        /// </summary>
        public void GetTestSceneBasicArrayAsync(object userState) {
            if ((this.onBeginGetTestSceneBasicArrayDelegate == null)) {
                this.onBeginGetTestSceneBasicArrayDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetTestSceneBasicArray);
            }
            if ((this.onEndGetTestSceneBasicArrayDelegate == null)) {
                this.onEndGetTestSceneBasicArrayDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetTestSceneBasicArray);
            }
            if ((this.onGetTestSceneBasicArrayCompletedDelegate == null)) {
                this.onGetTestSceneBasicArrayCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTestSceneBasicArrayCompleted);
            }
            // Returns immediately; completion is reported only through
            // GetTestSceneBasicArrayCompleted.
            base.InvokeAsync(this.onBeginGetTestSceneBasicArrayDelegate, null, this.onEndGetTestSceneBasicArrayDelegate, this.onGetTestSceneBasicArrayCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call for one segment; the channel proxy sends the request and waits for its
        /// reply.
        /// </summary>
        public Renmevik.Library.Base.SegmentBasic GetTestSegmentBasic() {
            return base.Channel.GetTestSegmentBasic();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTestSegmentBasic(System.AsyncCallback callback, object asyncState) {
            // Hands the callback and asyncState to the channel, which invokes the callback when
            // the reply arrives.
            return base.Channel.BeginGetTestSegmentBasic(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.SegmentBasic EndGetTestSegmentBasic(System.IAsyncResult result) {
            // Must receive the IAsyncResult returned by BeginGetTestSegmentBasic.
            return base.Channel.EndGetTestSegmentBasic(result);
        }
        
        private System.IAsyncResult OnBeginGetTestSegmentBasic(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Start step InvokeAsync calls for the segment request.
            return ((WebPlayerDataServiceWCF)(this)).BeginGetTestSegmentBasic(callback, asyncState);
        }
        
        private object[] OnEndGetTestSegmentBasic(System.IAsyncResult result) {
            // Wraps the segment so InvokeAsync can carry it as a generic result array.
            Renmevik.Library.Base.SegmentBasic retVal = ((WebPlayerDataServiceWCF)(this)).EndGetTestSegmentBasic(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTestSegmentBasicCompleted(object state) {
            // Checked before building event args, so no args object is created when nobody
            // listens.
            if ((this.GetTestSegmentBasicCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTestSegmentBasicCompleted(this, new GetTestSegmentBasicCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the segment call with no userState.
        /// </summary>
        public void GetTestSegmentBasicAsync() {
            this.GetTestSegmentBasicAsync(null);
        }
        
        public void GetTestSegmentBasicAsync(object userState) {
            if ((this.onBeginGetTestSegmentBasicDelegate == null)) {
                this.onBeginGetTestSegmentBasicDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetTestSegmentBasic);
            }
            if ((this.onEndGetTestSegmentBasicDelegate == null)) {
                this.onEndGetTestSegmentBasicDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetTestSegmentBasic);
            }
            if ((this.onGetTestSegmentBasicCompletedDelegate == null)) {
                this.onGetTestSegmentBasicCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTestSegmentBasicCompleted);
            }
            // Starts the segment request; the handler's event args later expose the same userState
            // object passed here.
            base.InvokeAsync(this.onBeginGetTestSegmentBasicDelegate, null, this.onEndGetTestSegmentBasicDelegate, this.onGetTestSegmentBasicCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous fetch of the extended segment form.
        /// </summary>
        public Renmevik.Library.Base.SegmentExtended GetTestSegmentExtended() {
            return base.Channel.GetTestSegmentExtended();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTestSegmentExtended(System.AsyncCallback callback, object asyncState) {
            // Asynchronous start for the extended segment; the returned IAsyncResult goes to
            // EndGetTestSegmentExtended.
            return base.Channel.BeginGetTestSegmentExtended(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.SegmentExtended EndGetTestSegmentExtended(System.IAsyncResult result) {
            // Rethrows any error from the call when completing it.
            return base.Channel.EndGetTestSegmentExtended(result);
        }
        
        private System.IAsyncResult OnBeginGetTestSegmentExtended(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Called by InvokeAsync with a null inValues array.
            return ((WebPlayerDataServiceWCF)(this)).BeginGetTestSegmentExtended(callback, asyncState);
        }
        
        private object[] OnEndGetTestSegmentExtended(System.IAsyncResult result) {
            // The result is stored in the object array, the form InvokeAsync passes to the
            // completion step.
            Renmevik.Library.Base.SegmentExtended retVal = ((WebPlayerDataServiceWCF)(this)).EndGetTestSegmentExtended(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTestSegmentExtendedCompleted(object state) {
            // e.Cancelled and e.Error come from InvokeAsync and are passed through unchanged.
            if ((this.GetTestSegmentExtendedCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTestSegmentExtendedCompleted(this, new GetTestSegmentExtendedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Parameterless form, the same as passing a null userState.
        /// </summary>
        public void GetTestSegmentExtendedAsync() {
            this.GetTestSegmentExtendedAsync(null);
        }
        
        /// <summary>
        /// Lazily wires up the extended-segment delegates before starting the call.
        /// </summary>
        public void GetTestSegmentExtendedAsync(object userState) {
            if ((this.onBeginGetTestSegmentExtendedDelegate == null)) {
                this.onBeginGetTestSegmentExtendedDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetTestSegmentExtended);
            }
            if ((this.onEndGetTestSegmentExtendedDelegate == null)) {
                this.onEndGetTestSegmentExtendedDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetTestSegmentExtended);
            }
            if ((this.onGetTestSegmentExtendedCompletedDelegate == null)) {
                this.onGetTestSegmentExtendedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTestSegmentExtendedCompleted);
            }
            base.InvokeAsync(this.onBeginGetTestSegmentExtendedDelegate, null, this.onEndGetTestSegmentExtendedDelegate, this.onGetTestSegmentExtendedCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call returning a keyword wrapper from the service.
        /// </summary>
        public Renmevik.Library.Base.KeywordWrapper GetTestKeyword() {
            return base.Channel.GetTestKeyword();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTestKeyword(System.AsyncCallback callback, object asyncState) {
            // Forwards to the channel without touching callback or state.
            return base.Channel.BeginGetTestKeyword(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.KeywordWrapper EndGetTestKeyword(System.IAsyncResult result) {
            // Ends the keyword call started by BeginGetTestKeyword.
            return base.Channel.EndGetTestKeyword(result);
        }
        
        private System.IAsyncResult OnBeginGetTestKeyword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Start step used by InvokeAsync for the keyword operation.
            return ((WebPlayerDataServiceWCF)(this)).BeginGetTestKeyword(callback, asyncState);
        }
        
        private object[] OnEndGetTestKeyword(System.IAsyncResult result) {
            // Packs the keyword wrapper into the results array read by the completed callback.
            Renmevik.Library.Base.KeywordWrapper retVal = ((WebPlayerDataServiceWCF)(this)).EndGetTestKeyword(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTestKeywordCompleted(object state) {
            // Without a subscriber, the completed keyword result is discarded.
            if ((this.GetTestKeywordCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTestKeywordCompleted(this, new GetTestKeywordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the keyword call with a null userState.
        /// </summary>
        public void GetTestKeywordAsync() {
            this.GetTestKeywordAsync(null);
        }
        
        public void GetTestKeywordAsync(object userState) {
            if ((this.onBeginGetTestKeywordDelegate == null)) {
                this.onBeginGetTestKeywordDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetTestKeyword);
            }
            if ((this.onEndGetTestKeywordDelegate == null)) {
                this.onEndGetTestKeywordDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetTestKeyword);
            }
            if ((this.onGetTestKeywordCompletedDelegate == null)) {
                this.onGetTestKeywordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTestKeywordCompleted);
            }
            // Only the first call creates the keyword delegates; every call ends here in
            // InvokeAsync.
            base.InvokeAsync(this.onBeginGetTestKeywordDelegate, null, this.onEndGetTestKeywordDelegate, this.onGetTestKeywordCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call returning a keyword list wrapper.
        /// </summary>
        public Renmevik.Library.Base.KeywordListWrapper GetTestKeywordList() {
            return base.Channel.GetTestKeywordList();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTestKeywordList(System.AsyncCallback callback, object asyncState) {
            // Begin half of the list call; keep the IAsyncResult to end the call.
            return base.Channel.BeginGetTestKeywordList(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.KeywordListWrapper EndGetTestKeywordList(System.IAsyncResult result) {
            return base.Channel.EndGetTestKeywordList(result);
        }
        
        private System.IAsyncResult OnBeginGetTestKeywordList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Start step InvokeAsync runs for the keyword list.
            return ((WebPlayerDataServiceWCF)(this)).BeginGetTestKeywordList(callback, asyncState);
        }
        
        private object[] OnEndGetTestKeywordList(System.IAsyncResult result) {
            // One-element array holding the list wrapper, whatever number of keywords it contains.
            Renmevik.Library.Base.KeywordListWrapper retVal = ((WebPlayerDataServiceWCF)(this)).EndGetTestKeywordList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTestKeywordListCompleted(object state) {
            // Skips raising the event when no handler is attached.
            if ((this.GetTestKeywordListCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTestKeywordListCompleted(this, new GetTestKeywordListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Keyword list call with no userState.
        /// </summary>
        public void GetTestKeywordListAsync() {
            this.GetTestKeywordListAsync(null);
        }
        
        public void GetTestKeywordListAsync(object userState) {
            if ((this.onBeginGetTestKeywordListDelegate == null)) {
                this.onBeginGetTestKeywordListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetTestKeywordList);
            }
            if ((this.onEndGetTestKeywordListDelegate == null)) {
                this.onEndGetTestKeywordListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetTestKeywordList);
            }
            if ((this.onGetTestKeywordListCompletedDelegate == null)) {
                this.onGetTestKeywordListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTestKeywordListCompleted);
            }
            // Last step of the keyword-list Async path: InvokeAsync starts the call and posts
            // OnGetTestKeywordListCompleted when it ends.
            base.InvokeAsync(this.onBeginGetTestKeywordListDelegate, null, this.onEndGetTestKeywordListDelegate, this.onGetTestKeywordListCompletedDelegate, userState);
        }
    }
}
