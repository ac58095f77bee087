#pragma warning disable 1591

namespace Renmevik.Library.Web {
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>, Renmevik.Library.Web.WebPlayerDataServiceWCF {
        /// <summary>
        /// Starts the attached-file-list call with a caller-supplied userState, which InvokeAsync
        /// carries through to the completed event's UserState so a handler can tell overlapping
        /// requests apart.
        /// </summary>
        public void GetAttachedFileListAsync(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo, object userState) {
            // Each of the three delegates is built only once and kept in a field, so repeated
            // calls reuse the same instance instead of allocating new ones per request.
            if ((this.onBeginGetAttachedFileListDelegate == null)) {
                this.onBeginGetAttachedFileListDelegate = new BeginOperationDelegate(this.OnBeginGetAttachedFileList);
            }
            if ((this.onEndGetAttachedFileListDelegate == null)) {
                this.onEndGetAttachedFileListDelegate = new EndOperationDelegate(this.OnEndGetAttachedFileList);
            }
            if ((this.onGetAttachedFileListCompletedDelegate == null)) {
                this.onGetAttachedFileListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAttachedFileListCompleted);
            }
            // The array order channelId, collectionId, matchId, securityToken, canDownloadHQVideo
            // is what the begin delegate receives as inValues; the long and bool values are boxed
            // here and must be unboxed as exactly those types on the other side.
            base.InvokeAsync(this.onBeginGetAttachedFileListDelegate, new object[] {
                        channelId,
                        collectionId,
                        matchId,
                        securityToken,
                        canDownloadHQVideo}, this.onEndGetAttachedFileListDelegate, this.onGetAttachedFileListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Hidden from default IntelliSense listings by EditorBrowsableState.Advanced; it is
        /// implemented explicitly, so it is only reachable through a WebPlayerDataServiceWCF
        /// reference, and it passes every argument unchanged to the service channel to start the
        /// annotation-list request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginGetAnnotationList(long matchId, long segmentId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAnnotationList(matchId, segmentId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the request begun by BeginGetAnnotationList; the IAsyncResult must be the one
        /// that Begin returned, and the channel's End call is where a service or transport failure
        /// surfaces as an exception.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Base.TextualAnnotation[] WebPlayerDataServiceWCF.EndGetAnnotationList(System.IAsyncResult result) {
            return base.Channel.EndGetAnnotationList(result);
        }
        
        /// <summary>
        /// Runs as InvokeAsync's begin delegate and reads inValues by position, so it depends on
        /// GetAnnotationListAsync packing matchId, segmentId, securityToken in that order; for
        /// example GetAnnotationListAsync(5, 9, "t") gives inValues[0]=5L, inValues[1]=9L,
        /// inValues[2]="t".
        /// </summary>
        private System.IAsyncResult OnBeginGetAnnotationList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long matchId = ((long)(inValues[0]));
            long segmentId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            // The cast to the interface is needed because BeginGetAnnotationList is an explicit
            // interface implementation and cannot be called through this class's own type.
            return ((WebPlayerDataServiceWCF)(this)).BeginGetAnnotationList(matchId, segmentId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Runs as the end delegate; the annotations array becomes element 0 of the results array,
        /// which InvokeAsyncCompletedEventArgs later exposes as Results.
        /// </summary>
        private object[] OnEndGetAnnotationList(System.IAsyncResult result) {
            Renmevik.Library.Base.TextualAnnotation[] retVal = ((WebPlayerDataServiceWCF)(this)).EndGetAnnotationList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Callback that InvokeAsync posts once the call has ended; state is the
        /// InvokeAsyncCompletedEventArgs carrying the results, error, cancel flag and userState.
        /// </summary>
        private void OnGetAnnotationListCompleted(object state) {
            // With no subscriber the outcome, including any captured error, is dropped without
            // being raised anywhere.
            if ((this.GetAnnotationListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // GetAnnotationListCompletedEventArgs receives the whole Results array, whose
                // single element is the annotations array packed by OnEndGetAnnotationList.
                this.GetAnnotationListCompleted(this, new GetAnnotationListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so handlers receive null in
        /// UserState.
        /// </summary>
        public void GetAnnotationListAsync(long matchId, long segmentId, string securityToken) {
            this.GetAnnotationListAsync(matchId, segmentId, securityToken, null);
        }
        
        public void GetAnnotationListAsync(long matchId, long segmentId, string securityToken, object userState) {
            if ((this.onBeginGetAnnotationListDelegate == null)) {
                this.onBeginGetAnnotationListDelegate = new BeginOperationDelegate(this.OnBeginGetAnnotationList);
            }
            if ((this.onEndGetAnnotationListDelegate == null)) {
                this.onEndGetAnnotationListDelegate = new EndOperationDelegate(this.OnEndGetAnnotationList);
            }
            if ((this.onGetAnnotationListCompletedDelegate == null)) {
                this.onGetAnnotationListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAnnotationListCompleted);
            }
            // InvokeAsync runs the begin delegate now and, when the channel reports completion,
            // the end delegate followed by the completed callback; that callback is posted through
            // the synchronization context captured at this call, so in a UI application handlers
            // run on the calling thread.
            base.InvokeAsync(this.onBeginGetAnnotationListDelegate, new object[] {
                        matchId,
                        segmentId,
                        securityToken}, this.onEndGetAnnotationListDelegate, this.onGetAnnotationListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit interface method that forwards the seated-member request for a channel and
        /// collection to the channel proxy.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginGetCollectionSeatedMemberList(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCollectionSeatedMemberList(channelId, collectionId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the seated-member request and returns the UserInfo array produced by the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.DCPSecurity.Base.UserInfo[] WebPlayerDataServiceWCF.EndGetCollectionSeatedMemberList(System.IAsyncResult result) {
            return base.Channel.EndGetCollectionSeatedMemberList(result);
        }
        
        /// <summary>
        /// Begin delegate; positions 0, 1 and 2 hold channelId, collectionId and securityToken as
        /// packed by GetCollectionSeatedMemberListAsync, and reordering either side would
        /// mis-assign the ids or make the casts throw.
        /// </summary>
        private System.IAsyncResult OnBeginGetCollectionSeatedMemberList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return ((WebPlayerDataServiceWCF)(this)).BeginGetCollectionSeatedMemberList(channelId, collectionId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Puts the UserInfo array at index 0, so Results holds exactly one element for this
        /// operation.
        /// </summary>
        private object[] OnEndGetCollectionSeatedMemberList(System.IAsyncResult result) {
            Renmevik.DCPSecurity.Base.UserInfo[] retVal = ((WebPlayerDataServiceWCF)(this)).EndGetCollectionSeatedMemberList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises the seated-member completed event with the Results array and error state that
        /// InvokeAsync collected; nothing happens when no handler is subscribed.
        /// </summary>
        private void OnGetCollectionSeatedMemberListCompleted(object state) {
            if ((this.GetCollectionSeatedMemberListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCollectionSeatedMemberListCompleted(this, new GetCollectionSeatedMemberListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without userState; forwards to the full form with null.
        /// </summary>
        public void GetCollectionSeatedMemberListAsync(long channelId, long collectionId, string securityToken) {
            this.GetCollectionSeatedMemberListAsync(channelId, collectionId, securityToken, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup and InvokeAsync hand-off as the other operations, here for the
        /// seated-member list.
        /// </summary>
        public void GetCollectionSeatedMemberListAsync(long channelId, long collectionId, string securityToken, object userState) {
            if ((this.onBeginGetCollectionSeatedMemberListDelegate == null)) {
                this.onBeginGetCollectionSeatedMemberListDelegate = new BeginOperationDelegate(this.OnBeginGetCollectionSeatedMemberList);
            }
            if ((this.onEndGetCollectionSeatedMemberListDelegate == null)) {
                this.onEndGetCollectionSeatedMemberListDelegate = new EndOperationDelegate(this.OnEndGetCollectionSeatedMemberList);
            }
            if ((this.onGetCollectionSeatedMemberListCompletedDelegate == null)) {
                this.onGetCollectionSeatedMemberListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCollectionSeatedMemberListCompleted);
            }
            base.InvokeAsync(this.onBeginGetCollectionSeatedMemberListDelegate, new object[] {
                        channelId,
                        collectionId,
                        securityToken}, this.onEndGetCollectionSeatedMemberListDelegate, this.onGetCollectionSeatedMemberListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the match view-count increment, addressed by pool, collection and match, to the
        /// channel; the operation returns nothing.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginIncrementMatchViewCount(long poolId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIncrementMatchViewCount(poolId, collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Void End call; returning normally means the increment completed, and a failure arrives
        /// as an exception thrown from here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void WebPlayerDataServiceWCF.EndIncrementMatchViewCount(System.IAsyncResult result) {
            base.Channel.EndIncrementMatchViewCount(result);
        }
        
        /// <summary>
        /// Begin delegate for a four-value array: poolId, collectionId and matchId at 0 to 2, then
        /// securityToken at index 3.
        /// </summary>
        private System.IAsyncResult OnBeginIncrementMatchViewCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long poolId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            long matchId = ((long)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return ((WebPlayerDataServiceWCF)(this)).BeginIncrementMatchViewCount(poolId, collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Still calls End so the operation is finished and any exception surfaces, but returns
        /// null because there is no result to pass along.
        /// </summary>
        private object[] OnEndIncrementMatchViewCount(System.IAsyncResult result) {
            ((WebPlayerDataServiceWCF)(this)).EndIncrementMatchViewCount(result);
            return null;
        }
        
        /// <summary>
        /// Uses plain AsyncCompletedEventArgs since there are no results; subscribers learn only
        /// success, error or cancellation, plus userState.
        /// </summary>
        private void OnIncrementMatchViewCountCompleted(object state) {
            if ((this.IncrementMatchViewCountCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.IncrementMatchViewCountCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that sends null as userState.
        /// </summary>
        public void IncrementMatchViewCountAsync(long poolId, long collectionId, long matchId, string securityToken) {
            this.IncrementMatchViewCountAsync(poolId, collectionId, matchId, securityToken, null);
        }
        
        /// <summary>
        /// Each call issues its own service request, so calling this twice for the same match sends
        /// two increment requests; nothing here merges repeated calls.
        /// </summary>
        public void IncrementMatchViewCountAsync(long poolId, long collectionId, long matchId, string securityToken, object userState) {
            if ((this.onBeginIncrementMatchViewCountDelegate == null)) {
                this.onBeginIncrementMatchViewCountDelegate = new BeginOperationDelegate(this.OnBeginIncrementMatchViewCount);
            }
            if ((this.onEndIncrementMatchViewCountDelegate == null)) {
                this.onEndIncrementMatchViewCountDelegate = new EndOperationDelegate(this.OnEndIncrementMatchViewCount);
            }
            if ((this.onIncrementMatchViewCountCompletedDelegate == null)) {
                this.onIncrementMatchViewCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIncrementMatchViewCountCompleted);
            }
            // Arguments are boxed in pool, collection, match, token order to match the indexes
            // read by OnBeginIncrementMatchViewCount.
            base.InvokeAsync(this.onBeginIncrementMatchViewCountDelegate, new object[] {
                        poolId,
                        collectionId,
                        matchId,
                        securityToken}, this.onEndIncrementMatchViewCountDelegate, this.onIncrementMatchViewCountCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Segment counterpart of the match view increment; the key is collection, match and
        /// segment, with no pool id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginIncrementSegmentViewCount(long collectionId, long matchId, long segmentId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIncrementSegmentViewCount(collectionId, matchId, segmentId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the segment increment; void, so only an exception signals failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void WebPlayerDataServiceWCF.EndIncrementSegmentViewCount(System.IAsyncResult result) {
            base.Channel.EndIncrementSegmentViewCount(result);
        }
        
        /// <summary>
        /// Index 0 is collectionId here, not poolId as in the match increment, so the two array
        /// layouts are not interchangeable even though both have four entries.
        /// </summary>
        private System.IAsyncResult OnBeginIncrementSegmentViewCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            long matchId = ((long)(inValues[1]));
            long segmentId = ((long)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return ((WebPlayerDataServiceWCF)(this)).BeginIncrementSegmentViewCount(collectionId, matchId, segmentId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Null result array, since the segment increment has no return value.
        /// </summary>
        private object[] OnEndIncrementSegmentViewCount(System.IAsyncResult result) {
            ((WebPlayerDataServiceWCF)(this)).EndIncrementSegmentViewCount(result);
            return null;
        }
        
        /// <summary>
        /// Raises the segment completed event with error, cancellation and userState only.
        /// </summary>
        private void OnIncrementSegmentViewCountCompleted(object state) {
            if ((this.IncrementSegmentViewCountCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.IncrementSegmentViewCountCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void IncrementSegmentViewCountAsync(long collectionId, long matchId, long segmentId, string securityToken) {
            this.IncrementSegmentViewCountAsync(collectionId, matchId, segmentId, securityToken, null);
        }
        
        /// <summary>
        /// Lazily builds and caches the segment-increment delegates, then starts the request.
        /// </summary>
        public void IncrementSegmentViewCountAsync(long collectionId, long matchId, long segmentId, string securityToken, object userState) {
            if ((this.onBeginIncrementSegmentViewCountDelegate == null)) {
                this.onBeginIncrementSegmentViewCountDelegate = new BeginOperationDelegate(this.OnBeginIncrementSegmentViewCount);
            }
            if ((this.onEndIncrementSegmentViewCountDelegate == null)) {
                this.onEndIncrementSegmentViewCountDelegate = new EndOperationDelegate(this.OnEndIncrementSegmentViewCount);
            }
            if ((this.onIncrementSegmentViewCountCompletedDelegate == null)) {
                this.onIncrementSegmentViewCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIncrementSegmentViewCountCompleted);
            }
            base.InvokeAsync(this.onBeginIncrementSegmentViewCountDelegate, new object[] {
                        collectionId,
                        matchId,
                        segmentId,
                        securityToken}, this.onEndIncrementSegmentViewCountDelegate, this.onIncrementSegmentViewCountCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Starts adding a match, identified by channel, collection and match, to the favorites;
        /// the arguments go to the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginAddMatchToFavorite(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddMatchToFavorite(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the add-to-favorites call; no value is returned.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void WebPlayerDataServiceWCF.EndAddMatchToFavorite(System.IAsyncResult result) {
            base.Channel.EndAddMatchToFavorite(result);
        }
        
        /// <summary>
        /// Unpacks channelId, collectionId, matchId and securityToken from positions 0 to 3.
        /// </summary>
        private System.IAsyncResult OnBeginAddMatchToFavorite(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            long matchId = ((long)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return ((WebPlayerDataServiceWCF)(this)).BeginAddMatchToFavorite(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null after End, so Results carries no value for this operation.
        /// </summary>
        private object[] OnEndAddMatchToFavorite(System.IAsyncResult result) {
            ((WebPlayerDataServiceWCF)(this)).EndAddMatchToFavorite(result);
            return null;
        }
        
        /// <summary>
        /// Completed callback for adding a favorite; no result payload is surfaced.
        /// </summary>
        private void OnAddMatchToFavoriteCompleted(object state) {
            if ((this.AddMatchToFavoriteCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddMatchToFavoriteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with null userState.
        /// </summary>
        public void AddMatchToFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken) {
            this.AddMatchToFavoriteAsync(channelId, collectionId, matchId, securityToken, null);
        }
        
        /// <summary>
        /// Adding and removing favorites share an argument layout but use separate delegate fields
        /// and events, so handlers for one never fire for the other.
        /// </summary>
        public void AddMatchToFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken, object userState) {
            if ((this.onBeginAddMatchToFavoriteDelegate == null)) {
                this.onBeginAddMatchToFavoriteDelegate = new BeginOperationDelegate(this.OnBeginAddMatchToFavorite);
            }
            if ((this.onEndAddMatchToFavoriteDelegate == null)) {
                this.onEndAddMatchToFavoriteDelegate = new EndOperationDelegate(this.OnEndAddMatchToFavorite);
            }
            if ((this.onAddMatchToFavoriteCompletedDelegate == null)) {
                this.onAddMatchToFavoriteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddMatchToFavoriteCompleted);
            }
            base.InvokeAsync(this.onBeginAddMatchToFavoriteDelegate, new object[] {
                        channelId,
                        collectionId,
                        matchId,
                        securityToken}, this.onEndAddMatchToFavoriteDelegate, this.onAddMatchToFavoriteCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Starts removing a match from favorites through the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginRemoveMatchFromFavorite(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveMatchFromFavorite(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the removal; a service fault is thrown here, and InvokeAsync reports it as the
        /// completed event's Error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void WebPlayerDataServiceWCF.EndRemoveMatchFromFavorite(System.IAsyncResult result) {
            base.Channel.EndRemoveMatchFromFavorite(result);
        }
        
        /// <summary>
        /// Same four-slot layout as adding a favorite: channel, collection, match, token.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveMatchFromFavorite(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            long matchId = ((long)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return ((WebPlayerDataServiceWCF)(this)).BeginRemoveMatchFromFavorite(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// No return value to wrap, so null.
        /// </summary>
        private object[] OnEndRemoveMatchFromFavorite(System.IAsyncResult result) {
            ((WebPlayerDataServiceWCF)(this)).EndRemoveMatchFromFavorite(result);
            return null;
        }
        
        /// <summary>
        /// Raises RemoveMatchFromFavoriteCompleted with error, cancellation and userState.
        /// </summary>
        private void OnRemoveMatchFromFavoriteCompleted(object state) {
            if ((this.RemoveMatchFromFavoriteCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveMatchFromFavoriteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void RemoveMatchFromFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken) {
            this.RemoveMatchFromFavoriteAsync(channelId, collectionId, matchId, securityToken, null);
        }
        
        /// <summary>
        /// Caches the three removal delegates on first use and starts the call.
        /// </summary>
        public void RemoveMatchFromFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken, object userState) {
            if ((this.onBeginRemoveMatchFromFavoriteDelegate == null)) {
                this.onBeginRemoveMatchFromFavoriteDelegate = new BeginOperationDelegate(this.OnBeginRemoveMatchFromFavorite);
            }
            if ((this.onEndRemoveMatchFromFavoriteDelegate == null)) {
                this.onEndRemoveMatchFromFavoriteDelegate = new EndOperationDelegate(this.OnEndRemoveMatchFromFavorite);
            }
            if ((this.onRemoveMatchFromFavoriteCompletedDelegate == null)) {
                this.onRemoveMatchFromFavoriteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveMatchFromFavoriteCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveMatchFromFavoriteDelegate, new object[] {
                        channelId,
                        collectionId,
                        matchId,
                        securityToken}, this.onEndRemoveMatchFromFavoriteDelegate, this.onRemoveMatchFromFavoriteCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The edit operations take an EditionContext instead of separate ids and a token; this one
        /// forwards a new name and description for the match.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginModifyMatchInfo(Renmevik.Library.Web.EditionContext editionContext, string newName, string newDescription, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginModifyMatchInfo(editionContext, newName, newDescription, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the match info edit; returns nothing.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void WebPlayerDataServiceWCF.EndModifyMatchInfo(System.IAsyncResult result) {
            base.Channel.EndModifyMatchInfo(result);
        }
        
        /// <summary>
        /// The EditionContext reference sits in inValues[0] and is cast back here; the two strings
        /// follow at indexes 1 and 2.
        /// </summary>
        private System.IAsyncResult OnBeginModifyMatchInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            string newName = ((string)(inValues[1]));
            string newDescription = ((string)(inValues[2]));
            return ((WebPlayerDataServiceWCF)(this)).BeginModifyMatchInfo(editionContext, newName, newDescription, callback, asyncState);
        }
        
        /// <summary>
        /// Null result array; the info edit reports only success or failure.
        /// </summary>
        private object[] OnEndModifyMatchInfo(System.IAsyncResult result) {
            ((WebPlayerDataServiceWCF)(this)).EndModifyMatchInfo(result);
            return null;
        }
        
        /// <summary>
        /// Raises ModifyMatchInfoCompleted without results.
        /// </summary>
        private void OnModifyMatchInfoCompleted(object state) {
            if ((this.ModifyMatchInfoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ModifyMatchInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with null userState.
        /// </summary>
        public void ModifyMatchInfoAsync(Renmevik.Library.Web.EditionContext editionContext, string newName, string newDescription) {
            this.ModifyMatchInfoAsync(editionContext, newName, newDescription, null);
        }
        
        /// <summary>
        /// Packs editionContext, newName and newDescription in that order for
        /// OnBeginModifyMatchInfo.
        /// </summary>
        public void ModifyMatchInfoAsync(Renmevik.Library.Web.EditionContext editionContext, string newName, string newDescription, object userState) {
            if ((this.onBeginModifyMatchInfoDelegate == null)) {
                this.onBeginModifyMatchInfoDelegate = new BeginOperationDelegate(this.OnBeginModifyMatchInfo);
            }
            if ((this.onEndModifyMatchInfoDelegate == null)) {
                this.onEndModifyMatchInfoDelegate = new EndOperationDelegate(this.OnEndModifyMatchInfo);
            }
            if ((this.onModifyMatchInfoCompletedDelegate == null)) {
                this.onModifyMatchInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifyMatchInfoCompleted);
            }
            base.InvokeAsync(this.onBeginModifyMatchInfoDelegate, new object[] {
                        editionContext,
                        newName,
                        newDescription}, this.onEndModifyMatchInfoDelegate, this.onModifyMatchInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards a thumbnail change, chosen by scene id and video position, to the channel;
        /// unlike the other edits in this class it returns a string.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginModifyMatchThumbnail(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long videoPosition, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginModifyMatchThumbnail(editionContext, sceneId, videoPosition, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the string produced by the thumbnail change.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string WebPlayerDataServiceWCF.EndModifyMatchThumbnail(System.IAsyncResult result) {
            return base.Channel.EndModifyMatchThumbnail(result);
        }
        
        /// <summary>
        /// Reads editionContext, then sceneId and videoPosition as longs from indexes 1 and 2.
        /// </summary>
        private System.IAsyncResult OnBeginModifyMatchThumbnail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long sceneId = ((long)(inValues[1]));
            long videoPosition = ((long)(inValues[2]));
            return ((WebPlayerDataServiceWCF)(this)).BeginModifyMatchThumbnail(editionContext, sceneId, videoPosition, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned string as the single element of the results array.
        /// </summary>
        private object[] OnEndModifyMatchThumbnail(System.IAsyncResult result) {
            string retVal = ((WebPlayerDataServiceWCF)(this)).EndModifyMatchThumbnail(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Uses ModifyMatchThumbnailCompletedEventArgs so the returned string travels to handlers
        /// inside the Results array.
        /// </summary>
        private void OnModifyMatchThumbnailCompleted(object state) {
            if ((this.ModifyMatchThumbnailCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ModifyMatchThumbnailCompleted(this, new ModifyMatchThumbnailCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with null userState.
        /// </summary>
        public void ModifyMatchThumbnailAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long videoPosition) {
            this.ModifyMatchThumbnailAsync(editionContext, sceneId, videoPosition, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other operations, here for the thumbnail change.
        /// </summary>
        public void ModifyMatchThumbnailAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long videoPosition, object userState) {
            if ((this.onBeginModifyMatchThumbnailDelegate == null)) {
                this.onBeginModifyMatchThumbnailDelegate = new BeginOperationDelegate(this.OnBeginModifyMatchThumbnail);
            }
            if ((this.onEndModifyMatchThumbnailDelegate == null)) {
                this.onEndModifyMatchThumbnailDelegate = new EndOperationDelegate(this.OnEndModifyMatchThumbnail);
            }
            if ((this.onModifyMatchThumbnailCompletedDelegate == null)) {
                this.onModifyMatchThumbnailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifyMatchThumbnailCompleted);
            }
            // For example ModifyMatchThumbnailAsync(ctx, 12, 3000) packs [ctx, 12L, 3000L], which
            // OnBeginModifyMatchThumbnail reads back as sceneId 12 and videoPosition 3000.
            base.InvokeAsync(this.onBeginModifyMatchThumbnailDelegate, new object[] {
                        editionContext,
                        sceneId,
                        videoPosition}, this.onEndModifyMatchThumbnailDelegate, this.onModifyMatchThumbnailCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards a keyword change, carried in a KeywordListWrapper alongside the EditionContext,
        /// to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebPlayerDataServiceWCF.BeginModifyMatchKeywords(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginModifyMatchKeywords(editionContext, keywordListWrapper, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the keyword change; void.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void WebPlayerDataServiceWCF.EndModifyMatchKeywords(System.IAsyncResult result) {
            base.Channel.EndModifyMatchKeywords(result);
        }
        
        /// <summary>
        /// Two-slot layout: EditionContext at index 0, KeywordListWrapper at index 1.
        /// </summary>
        private System.IAsyncResult OnBeginModifyMatchKeywords(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            Renmevik.Library.Base.KeywordListWrapper keywordListWrapper = ((Renmevik.Library.Base.KeywordListWrapper)(inValues[1]));
            return ((WebPlayerDataServiceWCF)(this)).BeginModifyMatchKeywords(editionContext, keywordListWrapper, callback, asyncState);
        }
        
        /// <summary>
        /// Null result array after End.
        /// </summary>
        private object[] OnEndModifyMatchKeywords(System.IAsyncResult result) {
            ((WebPlayerDataServiceWCF)(this)).EndModifyMatchKeywords(result);
            return null;
        }
        
        /// <summary>
        /// Raises ModifyMatchKeywordsCompleted with error, cancellation and userState.
        /// </summary>
        private void OnModifyMatchKeywordsCompleted(object state) {
            if ((this.ModifyMatchKeywordsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ModifyMatchKeywordsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes null as userState to the overload that takes one.
        /// </summary>
        public void ModifyMatchKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper) {
            this.ModifyMatchKeywordsAsync(editionContext, keywordListWrapper, null);
        }
    }
}

#pragma warning restore 1591
