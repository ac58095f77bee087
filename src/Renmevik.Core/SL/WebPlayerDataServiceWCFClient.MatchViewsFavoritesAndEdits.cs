/*
 * Client-side proxy calls that forward seated-member lookups, match and segment view counting,
 * favorite changes, and match and scene edits to a remote service through base.Channel. Operations
 * come as a blocking call, a Begin/End pair, or an event-based Async method. An Async method packs
 * its arguments into an object array and passes it to ClientBase.InvokeAsync together with three
 * cached callbacks. The OnBegin callback unpacks the array by position and calls Begin, the OnEnd
 * callback collects the reply, and the OnCompleted callback raises the operation's Completed
 * event. The cached delegate fields are the only state these methods keep between calls.
 */
namespace SL {
    using System;
    using System.ServiceModel;
    using System.ComponentModel;
    
    
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF {
        
        /// <summary>
        /// Starts the seated-member request and returns at once. The caller must later pass the
        /// returned IAsyncResult to EndGetCollectionSeatedMemberList to get the users or to see the
        /// failure. The attribute hides this Begin/End pair from IntelliSense, which steers callers
        /// toward the event-based Async method.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCollectionSeatedMemberList(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCollectionSeatedMemberList(channelId, collectionId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the reply for result has arrived, then returns the user array. A service
        /// fault shows up here as an exception, not at the Begin call. Pass only an IAsyncResult
        /// obtained from BeginGetCollectionSeatedMemberList.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public Renmevik.DCPSecurity.Base.UserInfo[] EndGetCollectionSeatedMemberList(System.IAsyncResult result) {
            return base.Channel.EndGetCollectionSeatedMemberList(result);
        }
        
        /// <summary>
        /// Begin callback for InvokeAsync. inValues is the array built in
        /// GetCollectionSeatedMemberListAsync, so index 0 is channelId, 1 is collectionId and 2 is
        /// securityToken.
        /// </summary>
        private System.IAsyncResult OnBeginGetCollectionSeatedMemberList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxing with (long) needs the boxed value to be exactly a long. For
            // GetCollectionSeatedMemberListAsync(5, 9, "t") the array holds {5L, 9L, "t"}, so
            // channelId becomes 5 and collectionId becomes 9. A boxed int at either index would
            // throw InvalidCastException here.
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return this.BeginGetCollectionSeatedMemberList(channelId, collectionId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// End callback for InvokeAsync. It calls the End method, which is where a failure throws,
        /// and InvokeAsync catches that exception and reports it as e.Error. On success the user
        /// array is wrapped in a one-element array that arrives in the completed callback as
        /// e.Results.
        /// </summary>
        private object[] OnEndGetCollectionSeatedMemberList(System.IAsyncResult result) {
            Renmevik.DCPSecurity.Base.UserInfo[] retVal = this.EndGetCollectionSeatedMemberList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// InvokeAsync posts this through the SynchronizationContext it captured when the call
        /// started, so handlers normally run on the starting thread. state is the
        /// InvokeAsyncCompletedEventArgs with the results, error, cancel flag and user state. If
        /// nothing is subscribed, the result and any error are dropped without notice.
        /// </summary>
        private void OnGetCollectionSeatedMemberListCompleted(object state) {
            if ((this.GetCollectionSeatedMemberListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // e.Results is passed on as the one-element array from
                // OnEndGetCollectionSeatedMemberList. Subscribers must check e.Error, because on
                // this path a failed call is reported in the event rather than thrown.
                this.GetCollectionSeatedMemberListCompleted(this, new GetCollectionSeatedMemberListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with no user state; the completed handler then sees UserState as null.
        /// </summary>
        public void GetCollectionSeatedMemberListAsync(long channelId, long collectionId, string securityToken) {
            this.GetCollectionSeatedMemberListAsync(channelId, collectionId, securityToken, null);
        }
        
        /// <summary>
        /// Returns right away. The user list, or the error, arrives only through
        /// GetCollectionSeatedMemberListCompleted.
        /// </summary>
        public void GetCollectionSeatedMemberListAsync(long channelId, long collectionId, string securityToken, object userState) {
            // The three callbacks are created on first use and kept in fields, so later calls on
            // this client reuse the same delegate instances instead of allocating new ones.
            if ((this.onBeginGetCollectionSeatedMemberListDelegate == null)) {
                this.onBeginGetCollectionSeatedMemberListDelegate = new BeginOperationDelegate(this.OnBeginGetCollectionSeatedMemberList);
            }
            if ((this.onEndGetCollectionSeatedMemberListDelegate == null)) {
                this.onEndGetCollectionSeatedMemberListDelegate = new EndOperationDelegate(this.OnEndGetCollectionSeatedMemberList);
            }
            if ((this.onGetCollectionSeatedMemberListCompletedDelegate == null)) {
                this.onGetCollectionSeatedMemberListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCollectionSeatedMemberListCompleted);
            }
            // The order of this array is the contract with OnBeginGetCollectionSeatedMemberList,
            // which reads it by index, so adding or reordering a parameter means changing both
            // places together. userState comes back unchanged in the completed event, which lets a
            // caller tell overlapping calls apart.
            base.InvokeAsync(this.onBeginGetCollectionSeatedMemberListDelegate, new object[] {
                        channelId,
                        collectionId,
                        securityToken}, this.onEndGetCollectionSeatedMemberListDelegate, this.onGetCollectionSeatedMemberListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the service replies, and a service fault is thrown here.
        /// There is no return value, so a normal return is the only sign of success.
        /// </summary>
        public void IncrementMatchViewCount(long poolId, long collectionId, long matchId, string securityToken) {
            base.Channel.IncrementMatchViewCount(poolId, collectionId, matchId, securityToken);
        }
        
        /// <summary>
        /// Begin half of the view-count call. EndIncrementMatchViewCount must follow with the
        /// returned IAsyncResult to observe completion or a fault.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIncrementMatchViewCount(long poolId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIncrementMatchViewCount(poolId, collectionId, matchId, securityToken, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void EndIncrementMatchViewCount(System.IAsyncResult result) {
            base.Channel.EndIncrementMatchViewCount(result);
        }
        
        /// <summary>
        /// Index layout set by IncrementMatchViewCountAsync: 0 is poolId, 1 is collectionId, 2 is
        /// matchId and 3 is securityToken. Unlike the favorite calls, the first id here is poolId,
        /// not channelId.
        /// </summary>
        private System.IAsyncResult OnBeginIncrementMatchViewCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long poolId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            long matchId = ((long)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return this.BeginIncrementMatchViewCount(poolId, collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The operation has no reply value, so the callback returns null. The completed handler
        /// therefore builds a plain AsyncCompletedEventArgs without results.
        /// </summary>
        private object[] OnEndIncrementMatchViewCount(System.IAsyncResult result) {
            this.EndIncrementMatchViewCount(result);
            return null;
        }
        
        /// <summary>
        /// Raises IncrementMatchViewCountCompleted with only the error, cancel flag and user state.
        /// A failed call reaches subscribers solely as e.Error.
        /// </summary>
        private void OnIncrementMatchViewCountCompleted(object state) {
            if ((this.IncrementMatchViewCountCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.IncrementMatchViewCountCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with no user state; UserState in the completed event is null.
        /// </summary>
        public void IncrementMatchViewCountAsync(long poolId, long collectionId, long matchId, string securityToken) {
            this.IncrementMatchViewCountAsync(poolId, collectionId, matchId, securityToken, null);
        }
        
        /// <summary>
        /// Returns immediately. Completion and any error are reported only through
        /// IncrementMatchViewCountCompleted.
        /// </summary>
        public void IncrementMatchViewCountAsync(long poolId, long collectionId, long matchId, string securityToken, object userState) {
            // Same lazy caching as the other Async methods; once created, the delegates stay on
            // this client instance.
            if ((this.onBeginIncrementMatchViewCountDelegate == null)) {
                this.onBeginIncrementMatchViewCountDelegate = new BeginOperationDelegate(this.OnBeginIncrementMatchViewCount);
            }
            if ((this.onEndIncrementMatchViewCountDelegate == null)) {
                this.onEndIncrementMatchViewCountDelegate = new EndOperationDelegate(this.OnEndIncrementMatchViewCount);
            }
            if ((this.onIncrementMatchViewCountCompletedDelegate == null)) {
                this.onIncrementMatchViewCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIncrementMatchViewCountCompleted);
            }
            // The array order must match the indexes read in OnBeginIncrementMatchViewCount.
            // IncrementMatchViewCountAsync(1, 2, 3, "t") builds {1L, 2L, 3L, "t"}, which is read
            // back as poolId 1, collectionId 2 and matchId 3.
            base.InvokeAsync(this.onBeginIncrementMatchViewCountDelegate, new object[] {
                        poolId,
                        collectionId,
                        matchId,
                        securityToken}, this.onEndIncrementMatchViewCountDelegate, this.onIncrementMatchViewCountCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same shape as IncrementMatchViewCount, but the target is given by collection, match and
        /// segment, with no pool or channel id. It blocks until the service replies and throws on a
        /// fault.
        /// </summary>
        public void IncrementSegmentViewCount(long collectionId, long matchId, long segmentId, string securityToken) {
            base.Channel.IncrementSegmentViewCount(collectionId, matchId, segmentId, securityToken);
        }
        
        /// <summary>
        /// Begin half of the segment view-count call; pair it with EndIncrementSegmentViewCount.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIncrementSegmentViewCount(long collectionId, long matchId, long segmentId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIncrementSegmentViewCount(collectionId, matchId, segmentId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// No result, but calling it is what completes the operation and surfaces any failure.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void EndIncrementSegmentViewCount(System.IAsyncResult result) {
            base.Channel.EndIncrementSegmentViewCount(result);
        }
        
        /// <summary>
        /// Index layout set by IncrementSegmentViewCountAsync: 0 is collectionId, 1 is matchId, 2
        /// is segmentId and 3 is securityToken. collectionId sits at index 0 here but at index 1 in
        /// the match view-count array, so the two unpack methods cannot be swapped.
        /// </summary>
        private System.IAsyncResult OnBeginIncrementSegmentViewCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            long matchId = ((long)(inValues[1]));
            long segmentId = ((long)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return this.BeginIncrementSegmentViewCount(collectionId, matchId, segmentId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Any exception from the End call is caught by InvokeAsync and handed on as e.Error. null
        /// is returned because there is no reply value.
        /// </summary>
        private object[] OnEndIncrementSegmentViewCount(System.IAsyncResult result) {
            this.EndIncrementSegmentViewCount(result);
            return null;
        }
        
        /// <summary>
        /// Fires only if a handler is attached; the args hold no results, only the error, cancel
        /// flag and user state.
        /// </summary>
        private void OnIncrementSegmentViewCountCompleted(object state) {
            if ((this.IncrementSegmentViewCountCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.IncrementSegmentViewCountCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state.
        /// </summary>
        public void IncrementSegmentViewCountAsync(long collectionId, long matchId, long segmentId, string securityToken) {
            this.IncrementSegmentViewCountAsync(collectionId, matchId, segmentId, securityToken, null);
        }
        
        /// <summary>
        /// Non-blocking form. The outcome is seen only through IncrementSegmentViewCountCompleted.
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
            // The four values are boxed in the order OnBeginIncrementSegmentViewCount unpacks
            // them; the three ids must stay longs for the unboxing casts there to succeed.
            base.InvokeAsync(this.onBeginIncrementSegmentViewCountDelegate, new object[] {
                        collectionId,
                        matchId,
                        segmentId,
                        securityToken}, this.onEndIncrementSegmentViewCountDelegate, this.onIncrementSegmentViewCountCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Adds the match, identified by channel, collection and match ids, to favorites through
        /// the service. It blocks until the reply and throws on a fault.
        /// </summary>
        public void AddMatchToFavorite(long channelId, long collectionId, long matchId, string securityToken) {
            base.Channel.AddMatchToFavorite(channelId, collectionId, matchId, securityToken);
        }
        
        /// <summary>
        /// Begin half of the add-favorite call; EndAddMatchToFavorite must be called with the
        /// returned IAsyncResult.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddMatchToFavorite(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddMatchToFavorite(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the add-favorite call and rethrows a service failure here.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void EndAddMatchToFavorite(System.IAsyncResult result) {
            base.Channel.EndAddMatchToFavorite(result);
        }
        
        /// <summary>
        /// Index layout set by AddMatchToFavoriteAsync: 0 is channelId, 1 is collectionId, 2 is
        /// matchId and 3 is securityToken. RemoveMatchFromFavorite uses the same layout.
        /// </summary>
        private System.IAsyncResult OnBeginAddMatchToFavorite(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            long matchId = ((long)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return this.BeginAddMatchToFavorite(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The call has no reply value, so the callback returns null after completing it.
        /// </summary>
        private object[] OnEndAddMatchToFavorite(System.IAsyncResult result) {
            this.EndAddMatchToFavorite(result);
            return null;
        }
        
        /// <summary>
        /// Raises AddMatchToFavoriteCompleted with error, cancel flag and user state; check e.Error
        /// before assuming the match was added.
        /// </summary>
        private void OnAddMatchToFavoriteCompleted(object state) {
            if ((this.AddMatchToFavoriteCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddMatchToFavoriteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state.
        /// </summary>
        public void AddMatchToFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken) {
            this.AddMatchToFavoriteAsync(channelId, collectionId, matchId, securityToken, null);
        }
        
        /// <summary>
        /// Returns immediately; completion is signalled only by AddMatchToFavoriteCompleted.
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
            // The array order must stay in step with OnBeginAddMatchToFavorite, which reads it by
            // position.
            base.InvokeAsync(this.onBeginAddMatchToFavoriteDelegate, new object[] {
                        channelId,
                        collectionId,
                        matchId,
                        securityToken}, this.onEndAddMatchToFavoriteDelegate, this.onAddMatchToFavoriteCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Counterpart of AddMatchToFavorite with the same argument order, so both can be called
        /// with identical values. It blocks and throws on a fault.
        /// </summary>
        public void RemoveMatchFromFavorite(long channelId, long collectionId, long matchId, string securityToken) {
            base.Channel.RemoveMatchFromFavorite(channelId, collectionId, matchId, securityToken);
        }
        
        /// <summary>
        /// Begin half of the remove-favorite call; EndRemoveMatchFromFavorite must follow.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveMatchFromFavorite(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveMatchFromFavorite(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the remove-favorite call; a failure throws here.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void EndRemoveMatchFromFavorite(System.IAsyncResult result) {
            base.Channel.EndRemoveMatchFromFavorite(result);
        }
        
        /// <summary>
        /// Reads channelId, collectionId, matchId and securityToken from indexes 0 to 3, as placed
        /// by RemoveMatchFromFavoriteAsync.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveMatchFromFavorite(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            long matchId = ((long)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return this.BeginRemoveMatchFromFavorite(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// No reply value, so null; a failure from the End call travels on as e.Error.
        /// </summary>
        private object[] OnEndRemoveMatchFromFavorite(System.IAsyncResult result) {
            this.EndRemoveMatchFromFavorite(result);
            return null;
        }
        
        /// <summary>
        /// Raises RemoveMatchFromFavoriteCompleted if subscribed; with no handler, the outcome is
        /// discarded.
        /// </summary>
        private void OnRemoveMatchFromFavoriteCompleted(object state) {
            if ((this.RemoveMatchFromFavoriteCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveMatchFromFavoriteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state.
        /// </summary>
        public void RemoveMatchFromFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken) {
            this.RemoveMatchFromFavoriteAsync(channelId, collectionId, matchId, securityToken, null);
        }
        
        /// <summary>
        /// Non-blocking; callers learn the outcome only from RemoveMatchFromFavoriteCompleted.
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
            // Keep this order matched to the indexes in OnBeginRemoveMatchFromFavorite.
            base.InvokeAsync(this.onBeginRemoveMatchFromFavoriteDelegate, new object[] {
                        channelId,
                        collectionId,
                        matchId,
                        securityToken}, this.onEndRemoveMatchFromFavoriteDelegate, this.onRemoveMatchFromFavoriteCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a new name and description. The edited match is given only through editionContext,
        /// with no separate match id, and the call blocks until the service replies.
        /// </summary>
        public void ModifyMatchInfo(Renmevik.Library.Web.EditionContext editionContext, string newName, string newDescription) {
            base.Channel.ModifyMatchInfo(editionContext, newName, newDescription);
        }
        
        /// <summary>
        /// Begin half of the match-info edit; EndModifyMatchInfo must follow.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifyMatchInfo(Renmevik.Library.Web.EditionContext editionContext, string newName, string newDescription, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginModifyMatchInfo(editionContext, newName, newDescription, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the edit and throws if the service failed.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void EndModifyMatchInfo(System.IAsyncResult result) {
            base.Channel.EndModifyMatchInfo(result);
        }
        
        /// <summary>
        /// Index layout: 0 is editionContext, 1 is newName and 2 is newDescription. The casts to
        /// reference types succeed for null too, so a null context or string is passed straight on
        /// to BeginModifyMatchInfo. Both strings share a type, so swapping them in the array would
        /// not fail a cast.
        /// </summary>
        private System.IAsyncResult OnBeginModifyMatchInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            string newName = ((string)(inValues[1]));
            string newDescription = ((string)(inValues[2]));
            return this.BeginModifyMatchInfo(editionContext, newName, newDescription, callback, asyncState);
        }
        
        /// <summary>
        /// No reply value, so null is returned.
        /// </summary>
        private object[] OnEndModifyMatchInfo(System.IAsyncResult result) {
            this.EndModifyMatchInfo(result);
            return null;
        }
        
        /// <summary>
        /// Raises ModifyMatchInfoCompleted with error, cancel flag and user state only.
        /// </summary>
        private void OnModifyMatchInfoCompleted(object state) {
            if ((this.ModifyMatchInfoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ModifyMatchInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state.
        /// </summary>
        public void ModifyMatchInfoAsync(Renmevik.Library.Web.EditionContext editionContext, string newName, string newDescription) {
            this.ModifyMatchInfoAsync(editionContext, newName, newDescription, null);
        }
        
        /// <summary>
        /// Returns at once; the result of the edit is reported through ModifyMatchInfoCompleted.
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
            // The order must match OnBeginModifyMatchInfo. Putting newDescription before newName
            // would compile and run, but would send the two values the wrong way round.
            base.InvokeAsync(this.onBeginModifyMatchInfoDelegate, new object[] {
                        editionContext,
                        newName,
                        newDescription}, this.onEndModifyMatchInfoDelegate, this.onModifyMatchInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the string the service sends back, unchanged. sceneId and videoPosition are
        /// forwarded exactly as given.
        /// </summary>
        public string ModifyMatchThumbnail(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long videoPosition) {
            return base.Channel.ModifyMatchThumbnail(editionContext, sceneId, videoPosition);
        }
        
        /// <summary>
        /// Begin half of the thumbnail edit; the string result is obtained from
        /// EndModifyMatchThumbnail.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifyMatchThumbnail(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long videoPosition, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginModifyMatchThumbnail(editionContext, sceneId, videoPosition, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string EndModifyMatchThumbnail(System.IAsyncResult result) {
            return base.Channel.EndModifyMatchThumbnail(result);
        }
        
        /// <summary>
        /// Index layout: 0 is editionContext, 1 is sceneId and 2 is videoPosition. Both numbers
        /// must be boxed longs, or the unboxing casts throw.
        /// </summary>
        private System.IAsyncResult OnBeginModifyMatchThumbnail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long sceneId = ((long)(inValues[1]));
            long videoPosition = ((long)(inValues[2]));
            return this.BeginModifyMatchThumbnail(editionContext, sceneId, videoPosition, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the string in a one-element array so it reaches the completed handler as
        /// e.Results. A null string still yields a one-element array holding null.
        /// </summary>
        private object[] OnEndModifyMatchThumbnail(System.IAsyncResult result) {
            string retVal = this.EndModifyMatchThumbnail(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Uses ModifyMatchThumbnailCompletedEventArgs instead of the plain args, because this call
        /// has a result to hand over.
        /// </summary>
        private void OnModifyMatchThumbnailCompleted(object state) {
            if ((this.ModifyMatchThumbnailCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // e.Results is the array from OnEndModifyMatchThumbnail when the call succeeded;
                // check e.Error before reading the result.
                this.ModifyMatchThumbnailCompleted(this, new ModifyMatchThumbnailCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state.
        /// </summary>
        public void ModifyMatchThumbnailAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long videoPosition) {
            this.ModifyMatchThumbnailAsync(editionContext, sceneId, videoPosition, null);
        }
        
        /// <summary>
        /// Non-blocking; the returned string arrives only through ModifyMatchThumbnailCompleted.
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
            // Order must match OnBeginModifyMatchThumbnail. Swapping sceneId and videoPosition
            // would not fail, since both are longs, and would send each value in the other's
            // place.
            base.InvokeAsync(this.onBeginModifyMatchThumbnailDelegate, new object[] {
                        editionContext,
                        sceneId,
                        videoPosition}, this.onEndModifyMatchThumbnailDelegate, this.onModifyMatchThumbnailCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the keyword wrapper for the match given by editionContext. It blocks until the
        /// reply and throws on a fault.
        /// </summary>
        public void ModifyMatchKeywords(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper) {
            base.Channel.ModifyMatchKeywords(editionContext, keywordListWrapper);
        }
        
        /// <summary>
        /// Begin half of the match-keyword edit; EndModifyMatchKeywords must follow.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifyMatchKeywords(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginModifyMatchKeywords(editionContext, keywordListWrapper, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the keyword edit; a service failure throws here.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void EndModifyMatchKeywords(System.IAsyncResult result) {
            base.Channel.EndModifyMatchKeywords(result);
        }
        
        /// <summary>
        /// Two-element array: index 0 is editionContext and index 1 is keywordListWrapper. Both are
        /// reference-type casts, so null values pass through.
        /// </summary>
        private System.IAsyncResult OnBeginModifyMatchKeywords(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            Renmevik.Library.Base.KeywordListWrapper keywordListWrapper = ((Renmevik.Library.Base.KeywordListWrapper)(inValues[1]));
            return this.BeginModifyMatchKeywords(editionContext, keywordListWrapper, callback, asyncState);
        }
        
        /// <summary>
        /// No reply value, so null is returned.
        /// </summary>
        private object[] OnEndModifyMatchKeywords(System.IAsyncResult result) {
            this.EndModifyMatchKeywords(result);
            return null;
        }
        
        /// <summary>
        /// Raises ModifyMatchKeywordsCompleted with error, cancel flag and user state when a
        /// handler is attached.
        /// </summary>
        private void OnModifyMatchKeywordsCompleted(object state) {
            if ((this.ModifyMatchKeywordsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ModifyMatchKeywordsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state.
        /// </summary>
        public void ModifyMatchKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper) {
            this.ModifyMatchKeywordsAsync(editionContext, keywordListWrapper, null);
        }
        
        /// <summary>
        /// Returns at once; completion is reported through ModifyMatchKeywordsCompleted.
        /// </summary>
        public void ModifyMatchKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper, object userState) {
            if ((this.onBeginModifyMatchKeywordsDelegate == null)) {
                this.onBeginModifyMatchKeywordsDelegate = new BeginOperationDelegate(this.OnBeginModifyMatchKeywords);
            }
            if ((this.onEndModifyMatchKeywordsDelegate == null)) {
                this.onEndModifyMatchKeywordsDelegate = new EndOperationDelegate(this.OnEndModifyMatchKeywords);
            }
            if ((this.onModifyMatchKeywordsCompletedDelegate == null)) {
                this.onModifyMatchKeywordsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifyMatchKeywordsCompleted);
            }
            // The array order is read back by index in OnBeginModifyMatchKeywords.
            base.InvokeAsync(this.onBeginModifyMatchKeywordsDelegate, new object[] {
                        editionContext,
                        keywordListWrapper}, this.onEndModifyMatchKeywordsDelegate, this.onModifyMatchKeywordsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Scene-level counterpart of ModifyMatchInfo, with sceneId added between the context and
        /// the two strings. It blocks and throws on a fault.
        /// </summary>
        public void ModifySceneInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, string newName, string newDescription) {
            base.Channel.ModifySceneInfo(editionContext, sceneId, newName, newDescription);
        }
        
        /// <summary>
        /// Begin half of the scene-info edit; EndModifySceneInfo must follow.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifySceneInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, string newName, string newDescription, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginModifySceneInfo(editionContext, sceneId, newName, newDescription, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the scene edit and rethrows a failure.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void EndModifySceneInfo(System.IAsyncResult result) {
            base.Channel.EndModifySceneInfo(result);
        }
        
        /// <summary>
        /// Index layout: 0 is editionContext, 1 is sceneId, 2 is newName and 3 is newDescription.
        /// The strings are only ever told apart by position.
        /// </summary>
        private System.IAsyncResult OnBeginModifySceneInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long sceneId = ((long)(inValues[1]));
            string newName = ((string)(inValues[2]));
            string newDescription = ((string)(inValues[3]));
            return this.BeginModifySceneInfo(editionContext, sceneId, newName, newDescription, callback, asyncState);
        }
        
        /// <summary>
        /// No reply value, so null is returned.
        /// </summary>
        private object[] OnEndModifySceneInfo(System.IAsyncResult result) {
            this.EndModifySceneInfo(result);
            return null;
        }
        
        /// <summary>
        /// Raises ModifySceneInfoCompleted if subscribed; otherwise any error is lost.
        /// </summary>
        private void OnModifySceneInfoCompleted(object state) {
            if ((this.ModifySceneInfoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ModifySceneInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state.
        /// </summary>
        public void ModifySceneInfoAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, string newName, string newDescription) {
            this.ModifySceneInfoAsync(editionContext, sceneId, newName, newDescription, null);
        }
        
        /// <summary>
        /// Non-blocking; the outcome comes only through ModifySceneInfoCompleted.
        /// </summary>
        public void ModifySceneInfoAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, string newName, string newDescription, object userState) {
            if ((this.onBeginModifySceneInfoDelegate == null)) {
                this.onBeginModifySceneInfoDelegate = new BeginOperationDelegate(this.OnBeginModifySceneInfo);
            }
            if ((this.onEndModifySceneInfoDelegate == null)) {
                this.onEndModifySceneInfoDelegate = new EndOperationDelegate(this.OnEndModifySceneInfo);
            }
            if ((this.onModifySceneInfoCompletedDelegate == null)) {
                this.onModifySceneInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifySceneInfoCompleted);
            }
            // Keep this order aligned with OnBeginModifySceneInfo, which reads sceneId at index 1.
            base.InvokeAsync(this.onBeginModifySceneInfoDelegate, new object[] {
                        editionContext,
                        sceneId,
                        newName,
                        newDescription}, this.onEndModifySceneInfoDelegate, this.onModifySceneInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the keyword wrapper for one scene, identified by sceneId within
        /// editionContext's call. It blocks until the reply and throws on a fault.
        /// </summary>
        public void ModifySceneKeywords(Renmevik.Library.Web.EditionContext editionContext, long sceneId, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper) {
            base.Channel.ModifySceneKeywords(editionContext, sceneId, keywordListWrapper);
        }
        
        /// <summary>
        /// Begin half of the scene-keyword edit; EndModifySceneKeywords must be called with the
        /// returned IAsyncResult.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifySceneKeywords(Renmevik.Library.Web.EditionContext editionContext, long sceneId, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginModifySceneKeywords(editionContext, sceneId, keywordListWrapper, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the scene-keyword edit; a failure throws here.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public void EndModifySceneKeywords(System.IAsyncResult result) {
            base.Channel.EndModifySceneKeywords(result);
        }
        
        /// <summary>
        /// Expects a three-element array: 0 is editionContext, 1 is sceneId as a boxed long and 2
        /// is keywordListWrapper.
        /// </summary>
        private System.IAsyncResult OnBeginModifySceneKeywords(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
            long sceneId = ((long)(inValues[1]));
            Renmevik.Library.Base.KeywordListWrapper keywordListWrapper = ((Renmevik.Library.Base.KeywordListWrapper)(inValues[2]));
            return this.BeginModifySceneKeywords(editionContext, sceneId, keywordListWrapper, callback, asyncState);
        }
        
        /// <summary>
        /// No reply value, so null is returned; an exception from the End call becomes e.Error when
        /// run under InvokeAsync.
        /// </summary>
        private object[] OnEndModifySceneKeywords(System.IAsyncResult result) {
            this.EndModifySceneKeywords(result);
            return null;
        }
        
        /// <summary>
        /// Raises ModifySceneKeywordsCompleted with error, cancel flag and user state only if a
        /// handler is attached.
        /// </summary>
        private void OnModifySceneKeywordsCompleted(object state) {
            if ((this.ModifySceneKeywordsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ModifySceneKeywordsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
    }
}
