/*
 * Calls a set of channel, collection and match lookup operations on a WCF service contract. Most
 * operations come in three forms: a blocking call, a Begin/End pair, and an event-based XxxAsync
 * call. The blocking and Begin/End members forward straight to the channel proxy that ClientBase
 * holds. Each XxxAsync method caches three delegates in instance fields, boxes its arguments into
 * an object array and passes them to ClientBase.InvokeAsync. InvokeAsync calls OnBeginXxx, which
 * unpacks the array by position, then OnEndXxx, which wraps the single result in a one-element
 * array, and finally posts OnXxxCompleted, which raises the matching XxxCompleted event.
 */
namespace SL
{
    using System.ServiceModel;

    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF
    {
        /// <summary>
        /// Completion callback that InvokeAsync posts for GetChannelInfoAsync. The state object is
        /// the InvokeAsyncCompletedEventArgs that ClientBase builds, so the cast below only holds
        /// when the method is reached through that path and not when it is called directly.
        /// </summary>
        private void OnGetChannelInfoCompleted(object state) {
            // With no handler attached, the outcome of the call is dropped without notice, and
            // that includes any exception carried in Error.
            if ((this.GetChannelInfoCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                // Copies Results, Error, Cancelled and UserState into the operation-specific args
                // type and passes this client as sender. A handler serving several calls can tell
                // them apart only by the UserState it supplied.
                this.GetChannelInfoCompleted(this, new GetChannelInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Convenience overload that passes a null userState, so completion handlers get no token
        /// to tell overlapping GetChannelInfo calls apart.
        /// </summary>
        public void GetChannelInfoAsync(long channelId, string securityToken) {
            this.GetChannelInfoAsync(channelId, securityToken, null);
        }

        public void GetChannelInfoAsync(long channelId, string securityToken, object userState) {
            // The three delegates are created on first use and kept in instance fields, so later
            // calls on the same client reuse them instead of allocating new ones each time.
            if ((this.onBeginGetChannelInfoDelegate == null)) {
                this.onBeginGetChannelInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetChannelInfo);
            }
            if ((this.onEndGetChannelInfoDelegate == null)) {
                this.onEndGetChannelInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetChannelInfo);
            }
            if ((this.onGetChannelInfoCompletedDelegate == null)) {
                // ClientBase needs a SendOrPostCallback for the completion step. It posts that
                // step through the synchronization context captured when InvokeAsync runs, so in a
                // UI application the Completed handler runs on the thread that started the call.
                this.onGetChannelInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChannelInfoCompleted);
            }
            // Returns at once; the result arrives later through GetChannelInfoCompleted. The order
            // of the boxed arguments, channelId then securityToken, is the order the begin
            // delegate receives in inValues.
            base.InvokeAsync(this.onBeginGetChannelInfoDelegate, new object[] {
                        channelId,
                        securityToken}, this.onEndGetChannelInfoDelegate, this.onGetChannelInfoCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call: the calling thread waits for the service reply, and any fault or
        /// communication exception raised by the channel reaches the caller.
        /// </summary>
        public Renmevik.Library.Base.ChannelExtended GetChannelExtendedInfo(long channelId, string securityToken)
        {
            // base.Channel is the contract proxy created by ClientBase; this method adds no checks
            // on the ids or the token before sending them.
            return base.Channel.GetChannelExtendedInfo(channelId, securityToken);
        }

        /// <summary>
        /// EditorBrowsable(Advanced) keeps this Begin/End pair out of default IntelliSense
        /// listings. The pair follows the IAsyncResult pattern that the event-based
        /// GetChannelExtendedInfoAsync path builds on through OnBeginGetChannelExtendedInfo.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetChannelExtendedInfo(long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChannelExtendedInfo(channelId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Must receive the IAsyncResult returned by the matching BeginGetChannelExtendedInfo. It
        /// blocks until that call finishes and throws any error the call met.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.ChannelExtended EndGetChannelExtendedInfo(System.IAsyncResult result) {
            return base.Channel.EndGetChannelExtendedInfo(result);
        }

        /// <summary>
        /// Adapter with the BeginOperationDelegate signature. InvokeAsync hands it the boxed
        /// argument array built in GetChannelExtendedInfoAsync, and it unboxes the arguments by
        /// position.
        /// </summary>
        private System.IAsyncResult OnBeginGetChannelExtendedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxing only succeeds when the boxed value is exactly a long.
            // GetChannelExtendedInfoAsync boxes its long parameter, so index 0 is channelId and
            // index 1 is securityToken.
            long channelId = ((long)(inValues[0]));
            string securityToken = ((string)(inValues[1]));
            return this.BeginGetChannelExtendedInfo(channelId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Adapter with the EndOperationDelegate signature. ClientBase expects results as an object
        /// array, so the single ChannelExtended goes into slot 0 of what becomes the Results of the
        /// completed args.
        /// </summary>
        private object[] OnEndGetChannelExtendedInfo(System.IAsyncResult result) {
            Renmevik.Library.Base.ChannelExtended retVal = this.EndGetChannelExtendedInfo(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Completion callback for the extended channel lookup. It follows the same steps as
        /// OnGetChannelInfoCompleted but builds GetChannelExtendedInfoCompletedEventArgs.
        /// </summary>
        private void OnGetChannelExtendedInfoCompleted(object state) {
            if ((this.GetChannelExtendedInfoCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetChannelExtendedInfoCompleted(this, new GetChannelExtendedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Passes a null userState; suitable only when one extended channel lookup is in flight at
        /// a time or the handler does not care which call finished.
        /// </summary>
        public void GetChannelExtendedInfoAsync(long channelId, string securityToken) {
            this.GetChannelExtendedInfoAsync(channelId, securityToken, null);
        }

        /// <summary>
        /// All calls on this client share one delegate set and one Completed event, so results of
        /// concurrent calls arrive through the same handler. Pass a distinct userState to match
        /// each result to its request.
        /// </summary>
        public void GetChannelExtendedInfoAsync(long channelId, string securityToken, object userState) {
            if ((this.onBeginGetChannelExtendedInfoDelegate == null)) {
                this.onBeginGetChannelExtendedInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetChannelExtendedInfo);
            }
            if ((this.onEndGetChannelExtendedInfoDelegate == null)) {
                this.onEndGetChannelExtendedInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetChannelExtendedInfo);
            }
            if ((this.onGetChannelExtendedInfoCompletedDelegate == null)) {
                this.onGetChannelExtendedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChannelExtendedInfoCompleted);
            }
            // Worked case: for channelId 7 and token t, inValues becomes [7L, t], and
            // OnBeginGetChannelExtendedInfo reads 7L back from index 0 and t from index 1.
            base.InvokeAsync(this.onBeginGetChannelExtendedInfoDelegate, new object[] {
                        channelId,
                        securityToken}, this.onEndGetChannelExtendedInfoDelegate, this.onGetChannelExtendedInfoCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking lookup of one collection within a channel. Both ids and the token go to the
        /// service exactly as given.
        /// </summary>
        public Renmevik.Library.Base.CollectionBasic GetCollectionInfo(long channelId, long collectionId, string securityToken)
        {
            return base.Channel.GetCollectionInfo(channelId, collectionId, securityToken);
        }

        /// <summary>
        /// Begin half of the collection lookup. The callback and asyncState are passed to the
        /// channel unchanged and come back on the IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCollectionInfo(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCollectionInfo(channelId, collectionId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Completes BeginGetCollectionInfo. Calling it with a result from a different operation's
        /// Begin is not valid.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.CollectionBasic EndGetCollectionInfo(System.IAsyncResult result) {
            return base.Channel.EndGetCollectionInfo(result);
        }

        /// <summary>
        /// Unpacks three slots: channelId, collectionId, securityToken. Both ids are long, so
        /// swapping them in GetCollectionInfoAsync would not throw; it would silently query the
        /// wrong collection.
        /// </summary>
        private System.IAsyncResult OnBeginGetCollectionInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return this.BeginGetCollectionInfo(channelId, collectionId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Wraps the single CollectionBasic result as the only element of the results array that
        /// ClientBase hands to the completion step.
        /// </summary>
        private object[] OnEndGetCollectionInfo(System.IAsyncResult result) {
            Renmevik.Library.Base.CollectionBasic retVal = this.EndGetCollectionInfo(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetCollectionInfoCompleted on the posted context. Without a subscriber, the
        /// result and any error are discarded.
        /// </summary>
        private void OnGetCollectionInfoCompleted(object state) {
            if ((this.GetCollectionInfoCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCollectionInfoCompleted(this, new GetCollectionInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Null-userState overload that delegates to the four-argument form.
        /// </summary>
        public void GetCollectionInfoAsync(long channelId, long collectionId, string securityToken) {
            this.GetCollectionInfoAsync(channelId, collectionId, securityToken, null);
        }

        /// <summary>
        /// Same lazy caching as the other Async methods. The delegates bind to this instance's
        /// OnBegin/OnEnd/OnCompleted members for the collection lookup.
        /// </summary>
        public void GetCollectionInfoAsync(long channelId, long collectionId, string securityToken, object userState) {
            if ((this.onBeginGetCollectionInfoDelegate == null)) {
                this.onBeginGetCollectionInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetCollectionInfo);
            }
            if ((this.onEndGetCollectionInfoDelegate == null)) {
                this.onEndGetCollectionInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetCollectionInfo);
            }
            if ((this.onGetCollectionInfoCompletedDelegate == null)) {
                this.onGetCollectionInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCollectionInfoCompleted);
            }
            // The element order here, channelId, collectionId, securityToken, is the index order
            // that OnBeginGetCollectionInfo relies on; change both together or neither.
            base.InvokeAsync(this.onBeginGetCollectionInfoDelegate, new object[] {
                        channelId,
                        collectionId,
                        securityToken}, this.onEndGetCollectionInfoDelegate, this.onGetCollectionInfoCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking form of the extended collection lookup. It takes the same inputs as
        /// GetCollectionInfo and returns a CollectionExtended instead of a CollectionBasic.
        /// </summary>
        public Renmevik.Library.Base.CollectionExtended GetCollectionExtendedInfo(long channelId, long collectionId, string securityToken)
        {
            return base.Channel.GetCollectionExtendedInfo(channelId, collectionId, securityToken);
        }

        /// <summary>
        /// Starts the extended collection lookup without blocking. The returned IAsyncResult must
        /// later go to EndGetCollectionExtendedInfo.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCollectionExtendedInfo(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCollectionExtendedInfo(channelId, collectionId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Blocks until the extended collection reply arrives, then returns it or throws the error
        /// the call met.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.CollectionExtended EndGetCollectionExtendedInfo(System.IAsyncResult result) {
            return base.Channel.EndGetCollectionExtendedInfo(result);
        }

        /// <summary>
        /// Same positional unpacking as OnBeginGetCollectionInfo; only the Begin method it forwards
        /// to differs.
        /// </summary>
        private System.IAsyncResult OnBeginGetCollectionExtendedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return this.BeginGetCollectionExtendedInfo(channelId, collectionId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Wraps the CollectionExtended result as element 0 for the completed event args.
        /// </summary>
        private object[] OnEndGetCollectionExtendedInfo(System.IAsyncResult result) {
            Renmevik.Library.Base.CollectionExtended retVal = this.EndGetCollectionExtendedInfo(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Completion callback for the extended collection lookup. It builds
        /// GetCollectionExtendedInfoCompletedEventArgs from the base args and raises the event only
        /// when a handler is attached.
        /// </summary>
        private void OnGetCollectionExtendedInfoCompleted(object state) {
            if ((this.GetCollectionExtendedInfoCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCollectionExtendedInfoCompleted(this, new GetCollectionExtendedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetCollectionExtendedInfoAsync(long channelId, long collectionId, string securityToken) {
            this.GetCollectionExtendedInfoAsync(channelId, collectionId, securityToken, null);
        }

        /// <summary>
        /// Caches the three extended-collection delegates on first use, then starts the call and
        /// returns immediately.
        /// </summary>
        public void GetCollectionExtendedInfoAsync(long channelId, long collectionId, string securityToken, object userState) {
            if ((this.onBeginGetCollectionExtendedInfoDelegate == null)) {
                this.onBeginGetCollectionExtendedInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetCollectionExtendedInfo);
            }
            if ((this.onEndGetCollectionExtendedInfoDelegate == null)) {
                this.onEndGetCollectionExtendedInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetCollectionExtendedInfo);
            }
            if ((this.onGetCollectionExtendedInfoCompletedDelegate == null)) {
                this.onGetCollectionExtendedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCollectionExtendedInfoCompleted);
            }
            // Boxes channelId, collectionId and securityToken in the order
            // OnBeginGetCollectionExtendedInfo reads them back.
            base.InvokeAsync(this.onBeginGetCollectionExtendedInfoDelegate, new object[] {
                        channelId,
                        collectionId,
                        securityToken}, this.onEndGetCollectionExtendedInfoDelegate, this.onGetCollectionExtendedInfoCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes a matchId rather than a collectionId as its second argument and returns only
        /// collection ids. What an empty answer looks like is up to the service.
        /// </summary>
        public long[] GetSourceCollectionIdList(long channelId, long matchId, string securityToken)
        {
            return base.Channel.GetSourceCollectionIdList(channelId, matchId, securityToken);
        }

        /// <summary>
        /// Begin half of the source-collection id query; its parameter order, with matchId second,
        /// differs from the collection lookups.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSourceCollectionIdList(long channelId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSourceCollectionIdList(channelId, matchId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Returns the long[] that the service sent for the matching Begin call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public long[] EndGetSourceCollectionIdList(System.IAsyncResult result) {
            return base.Channel.EndGetSourceCollectionIdList(result);
        }

        /// <summary>
        /// Index 1 here is matchId, not collectionId as in the collection lookups, because
        /// GetSourceCollectionIdListAsync puts matchId in that slot.
        /// </summary>
        private System.IAsyncResult OnBeginGetSourceCollectionIdList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long matchId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return this.BeginGetSourceCollectionIdList(channelId, matchId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// The long[] is stored as one object in a one-element array rather than spread across it,
        /// so Results[0] holds the whole id list. For ids {4, 9}, Results is [long[]{4, 9}], not
        /// [4L, 9L].
        /// </summary>
        private object[] OnEndGetSourceCollectionIdList(System.IAsyncResult result) {
            long[] retVal = this.EndGetSourceCollectionIdList(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetSourceCollectionIdListCompleted with the wrapped id array, the error, the
        /// cancel flag and the caller's token.
        /// </summary>
        private void OnGetSourceCollectionIdListCompleted(object state) {
            if ((this.GetSourceCollectionIdListCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSourceCollectionIdListCompleted(this, new GetSourceCollectionIdListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload without a token; it forwards null as userState.
        /// </summary>
        public void GetSourceCollectionIdListAsync(long channelId, long matchId, string securityToken) {
            this.GetSourceCollectionIdListAsync(channelId, matchId, securityToken, null);
        }

        /// <summary>
        /// Lazily creates the source-collection-id delegates before handing the call to ClientBase.
        /// </summary>
        public void GetSourceCollectionIdListAsync(long channelId, long matchId, string securityToken, object userState) {
            if ((this.onBeginGetSourceCollectionIdListDelegate == null)) {
                this.onBeginGetSourceCollectionIdListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetSourceCollectionIdList);
            }
            if ((this.onEndGetSourceCollectionIdListDelegate == null)) {
                this.onEndGetSourceCollectionIdListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetSourceCollectionIdList);
            }
            if ((this.onGetSourceCollectionIdListCompletedDelegate == null)) {
                this.onGetSourceCollectionIdListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSourceCollectionIdListCompleted);
            }
            // The argument array order is channelId, matchId, securityToken, which matches the
            // indexes in OnBeginGetSourceCollectionIdList.
            base.InvokeAsync(this.onBeginGetSourceCollectionIdListDelegate, new object[] {
                        channelId,
                        matchId,
                        securityToken}, this.onEndGetSourceCollectionIdListDelegate, this.onGetSourceCollectionIdListCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes the same channel and match inputs as GetSourceCollectionIdList but returns full
        /// CollectionBasic records instead of ids.
        /// </summary>
        public Renmevik.Library.Base.CollectionBasic[] GetSourceCollectionList(long channelId, long matchId, string securityToken)
        {
            return base.Channel.GetSourceCollectionList(channelId, matchId, securityToken);
        }

        /// <summary>
        /// Starts the source-collection record query; callback and asyncState go to the channel as
        /// they are.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSourceCollectionList(long channelId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSourceCollectionList(channelId, matchId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Finishes the record query begun by BeginGetSourceCollectionList and returns its array.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.CollectionBasic[] EndGetSourceCollectionList(System.IAsyncResult result) {
            return base.Channel.EndGetSourceCollectionList(result);
        }

        /// <summary>
        /// Same three-slot layout as OnBeginGetSourceCollectionIdList: channelId, then matchId,
        /// then the token.
        /// </summary>
        private System.IAsyncResult OnBeginGetSourceCollectionList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long matchId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return this.BeginGetSourceCollectionList(channelId, matchId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// The CollectionBasic array becomes the single element of the results array, so Results[0]
        /// holds the whole array.
        /// </summary>
        private object[] OnEndGetSourceCollectionList(System.IAsyncResult result) {
            Renmevik.Library.Base.CollectionBasic[] retVal = this.EndGetSourceCollectionList(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Completion callback for the source-collection record query; the handler gets
        /// GetSourceCollectionListCompletedEventArgs.
        /// </summary>
        private void OnGetSourceCollectionListCompleted(object state) {
            if ((this.GetSourceCollectionListCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSourceCollectionListCompleted(this, new GetSourceCollectionListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetSourceCollectionListAsync(long channelId, long matchId, string securityToken) {
            this.GetSourceCollectionListAsync(channelId, matchId, securityToken, null);
        }

        /// <summary>
        /// Delegates are created once per client instance, so repeated calls reuse the same three
        /// objects.
        /// </summary>
        public void GetSourceCollectionListAsync(long channelId, long matchId, string securityToken, object userState) {
            if ((this.onBeginGetSourceCollectionListDelegate == null)) {
                this.onBeginGetSourceCollectionListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetSourceCollectionList);
            }
            if ((this.onEndGetSourceCollectionListDelegate == null)) {
                this.onEndGetSourceCollectionListDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetSourceCollectionList);
            }
            if ((this.onGetSourceCollectionListCompletedDelegate == null)) {
                this.onGetSourceCollectionListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSourceCollectionListCompleted);
            }
            // Boxes the three arguments in the order OnBeginGetSourceCollectionList expects.
            base.InvokeAsync(this.onBeginGetSourceCollectionListDelegate, new object[] {
                        channelId,
                        matchId,
                        securityToken}, this.onEndGetSourceCollectionListDelegate, this.onGetSourceCollectionListCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking match lookup that needs the full path of channel, collection and match id plus
        /// the token.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic GetMatchInfo(long channelId, long collectionId, long matchId, string securityToken)
        {
            return base.Channel.GetMatchInfo(channelId, collectionId, matchId, securityToken);
        }

        /// <summary>
        /// Begin half of the match lookup, with four inputs followed by callback and asyncState.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMatchInfo(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMatchInfo(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Completes the match lookup begun by BeginGetMatchInfo and returns the MatchBasic.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.MatchBasic EndGetMatchInfo(System.IAsyncResult result) {
            return base.Channel.EndGetMatchInfo(result);
        }

        /// <summary>
        /// Unpacks four slots: indexes 0 to 2 are channelId, collectionId and matchId, and index 3
        /// is the token. Worked case: GetMatchInfoAsync(1, 2, 3, t) yields [1L, 2L, 3L, t], so
        /// matchId is read back as 3.
        /// </summary>
        private System.IAsyncResult OnBeginGetMatchInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            long matchId = ((long)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return this.BeginGetMatchInfo(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Wraps the MatchBasic reply as the only element of the results array.
        /// </summary>
        private object[] OnEndGetMatchInfo(System.IAsyncResult result) {
            Renmevik.Library.Base.MatchBasic retVal = this.EndGetMatchInfo(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetMatchInfoCompleted only when subscribed; the cast relies on ClientBase
        /// supplying InvokeAsyncCompletedEventArgs as state.
        /// </summary>
        private void OnGetMatchInfoCompleted(object state) {
            if ((this.GetMatchInfoCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMatchInfoCompleted(this, new GetMatchInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards to the five-argument overload with a null userState.
        /// </summary>
        public void GetMatchInfoAsync(long channelId, long collectionId, long matchId, string securityToken) {
            this.GetMatchInfoAsync(channelId, collectionId, matchId, securityToken, null);
        }

        /// <summary>
        /// Same lazy delegate setup as the other Async methods, here bound to the match lookup
        /// adapters.
        /// </summary>
        public void GetMatchInfoAsync(long channelId, long collectionId, long matchId, string securityToken, object userState) {
            if ((this.onBeginGetMatchInfoDelegate == null)) {
                this.onBeginGetMatchInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetMatchInfo);
            }
            if ((this.onEndGetMatchInfoDelegate == null)) {
                this.onEndGetMatchInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetMatchInfo);
            }
            if ((this.onGetMatchInfoCompletedDelegate == null)) {
                this.onGetMatchInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMatchInfoCompleted);
            }
            // The four values are boxed in the index order that OnBeginGetMatchInfo reads.
            // Inserting a parameter means renumbering the casts there as well.
            base.InvokeAsync(this.onBeginGetMatchInfoDelegate, new object[] {
                        channelId,
                        collectionId,
                        matchId,
                        securityToken}, this.onEndGetMatchInfoDelegate, this.onGetMatchInfoCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking extended match lookup with the same four inputs as GetMatchInfo; it returns
        /// MatchExtended.
        /// </summary>
        public Renmevik.Library.Base.MatchExtended GetMatchExtendedInfo(long channelId, long collectionId, long matchId, string securityToken)
        {
            return base.Channel.GetMatchExtendedInfo(channelId, collectionId, matchId, securityToken);
        }

        /// <summary>
        /// Starts the extended match lookup; pair it with EndGetMatchExtendedInfo.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMatchExtendedInfo(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMatchExtendedInfo(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Blocks until the extended match reply is in and returns it, or throws the call's error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.MatchExtended EndGetMatchExtendedInfo(System.IAsyncResult result) {
            return base.Channel.EndGetMatchExtendedInfo(result);
        }

        /// <summary>
        /// Same four-slot unpacking as OnBeginGetMatchInfo; only the forwarded Begin method
        /// differs.
        /// </summary>
        private System.IAsyncResult OnBeginGetMatchExtendedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            long matchId = ((long)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return this.BeginGetMatchExtendedInfo(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Puts the MatchExtended result in slot 0 for the completion step.
        /// </summary>
        private object[] OnEndGetMatchExtendedInfo(System.IAsyncResult result) {
            Renmevik.Library.Base.MatchExtended retVal = this.EndGetMatchExtendedInfo(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Builds GetMatchExtendedInfoCompletedEventArgs and raises the event with this client as
        /// sender.
        /// </summary>
        private void OnGetMatchExtendedInfoCompleted(object state) {
            if ((this.GetMatchExtendedInfoCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMatchExtendedInfoCompleted(this, new GetMatchExtendedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Token-less overload of the extended match lookup.
        /// </summary>
        public void GetMatchExtendedInfoAsync(long channelId, long collectionId, long matchId, string securityToken) {
            this.GetMatchExtendedInfoAsync(channelId, collectionId, matchId, securityToken, null);
        }

        /// <summary>
        /// Creates the extended-match delegates on first use, then starts the asynchronous call.
        /// </summary>
        public void GetMatchExtendedInfoAsync(long channelId, long collectionId, long matchId, string securityToken, object userState) {
            if ((this.onBeginGetMatchExtendedInfoDelegate == null)) {
                this.onBeginGetMatchExtendedInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetMatchExtendedInfo);
            }
            if ((this.onEndGetMatchExtendedInfoDelegate == null)) {
                this.onEndGetMatchExtendedInfoDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetMatchExtendedInfo);
            }
            if ((this.onGetMatchExtendedInfoCompletedDelegate == null)) {
                this.onGetMatchExtendedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMatchExtendedInfoCompleted);
            }
            // Argument order channelId, collectionId, matchId, securityToken matches
            // OnBeginGetMatchExtendedInfo.
            base.InvokeAsync(this.onBeginGetMatchExtendedInfoDelegate, new object[] {
                        channelId,
                        collectionId,
                        matchId,
                        securityToken}, this.onEndGetMatchExtendedInfoDelegate, this.onGetMatchExtendedInfoCompletedDelegate, userState);
        }

        /// <summary>
        /// Returns the service's boolean answer directly. A failed call throws instead of returning
        /// false.
        /// </summary>
        public bool IsMatchFavorite(long channelId, long collectionId, long matchId, string securityToken)
        {
            return base.Channel.IsMatchFavorite(channelId, collectionId, matchId, securityToken);
        }

        /// <summary>
        /// Begin half of the favorite check, with the same four inputs as the match lookups.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsMatchFavorite(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsMatchFavorite(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Completes the favorite check and returns its bool.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndIsMatchFavorite(System.IAsyncResult result) {
            return base.Channel.EndIsMatchFavorite(result);
        }

        /// <summary>
        /// Four-slot unpacking identical in layout to OnBeginGetMatchInfo.
        /// </summary>
        private System.IAsyncResult OnBeginIsMatchFavorite(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            long matchId = ((long)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return this.BeginIsMatchFavorite(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// The bool is boxed as the sole element of the results array, so Results[0] holds a boxed
        /// bool that a reader has to unbox.
        /// </summary>
        private object[] OnEndIsMatchFavorite(System.IAsyncResult result) {
            bool retVal = this.EndIsMatchFavorite(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises IsMatchFavoriteCompleted; with no handler, the boolean answer is lost.
        /// </summary>
        private void OnIsMatchFavoriteCompleted(object state) {
            if ((this.IsMatchFavoriteCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.IsMatchFavoriteCompleted(this, new IsMatchFavoriteCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Null-userState overload of the favorite check.
        /// </summary>
        public void IsMatchFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken) {
            this.IsMatchFavoriteAsync(channelId, collectionId, matchId, securityToken, null);
        }

        /// <summary>
        /// Lazily builds the favorite-check delegates and then passes the call to ClientBase.
        /// </summary>
        public void IsMatchFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken, object userState) {
            if ((this.onBeginIsMatchFavoriteDelegate == null)) {
                this.onBeginIsMatchFavoriteDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginIsMatchFavorite);
            }
            if ((this.onEndIsMatchFavoriteDelegate == null)) {
                this.onEndIsMatchFavoriteDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndIsMatchFavorite);
            }
            if ((this.onIsMatchFavoriteCompletedDelegate == null)) {
                this.onIsMatchFavoriteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsMatchFavoriteCompleted);
            }
            // Boxes the four values in the order OnBeginIsMatchFavorite reads them.
            base.InvokeAsync(this.onBeginIsMatchFavoriteDelegate, new object[] {
                        channelId,
                        collectionId,
                        matchId,
                        securityToken}, this.onEndIsMatchFavoriteDelegate, this.onIsMatchFavoriteCompletedDelegate, userState);
        }

        /// <summary>
        /// Batch lookup keyed only by match ids, with no channel or collection. The array goes to
        /// the channel as given, and nothing here checks it for null, empty or repeated ids.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic[] GetMatchInfoListFromId(long[] matchIdList, string securityToken)
        {
            return base.Channel.GetMatchInfoListFromId(matchIdList, securityToken);
        }

        /// <summary>
        /// Begin half of the batch lookup; matchIdList is passed along without inspection.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMatchInfoListFromId(long[] matchIdList, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMatchInfoListFromId(matchIdList, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Returns the MatchBasic array for the batch begun by BeginGetMatchInfoListFromId.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.MatchBasic[] EndGetMatchInfoListFromId(System.IAsyncResult result) {
            return base.Channel.EndGetMatchInfoListFromId(result);
        }

        /// <summary>
        /// Index 0 holds the long[] itself. The cast is a reference cast, so a null array passes
        /// through to BeginGetMatchInfoListFromId without error here.
        /// </summary>
        private System.IAsyncResult OnBeginGetMatchInfoListFromId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long[] matchIdList = ((long[])(inValues[0]));
            string securityToken = ((string)(inValues[1]));
            return this.BeginGetMatchInfoListFromId(matchIdList, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Wraps the MatchBasic array as one element, so Results[0] is the whole batch result.
        /// </summary>
        private object[] OnEndGetMatchInfoListFromId(System.IAsyncResult result) {
            Renmevik.Library.Base.MatchBasic[] retVal = this.EndGetMatchInfoListFromId(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Completion callback for the batch lookup; it raises GetMatchInfoListFromIdCompleted when
        /// subscribed.
        /// </summary>
        private void OnGetMatchInfoListFromIdCompleted(object state) {
            if ((this.GetMatchInfoListFromIdCompleted != null)) {
                System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMatchInfoListFromIdCompleted(this, new GetMatchInfoListFromIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetMatchInfoListFromIdAsync(long[] matchIdList, string securityToken) {
            this.GetMatchInfoListFromIdAsync(matchIdList, securityToken, null);
        }

        /// <summary>
        /// Caches the batch-lookup delegates on first use.
        /// </summary>
        public void GetMatchInfoListFromIdAsync(long[] matchIdList, string securityToken, object userState) {
            if ((this.onBeginGetMatchInfoListFromIdDelegate == null)) {
                this.onBeginGetMatchInfoListFromIdDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetMatchInfoListFromId);
            }
            if ((this.onEndGetMatchInfoListFromIdDelegate == null)) {
                this.onEndGetMatchInfoListFromIdDelegate = new System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetMatchInfoListFromId);
            }
            if ((this.onGetMatchInfoListFromIdCompletedDelegate == null)) {
                this.onGetMatchInfoListFromIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMatchInfoListFromIdCompleted);
            }
            // Two elements here, matchIdList then securityToken, which match indexes 0 and 1 in
            // OnBeginGetMatchInfoListFromId.
            base.InvokeAsync(this.onBeginGetMatchInfoListFromIdDelegate, new object[] {
                        matchIdList,
                        securityToken}, this.onEndGetMatchInfoListFromIdDelegate, this.onGetMatchInfoListFromIdCompletedDelegate, userState);
        }

        /// <summary>
        /// Paged match search within one collection. searchcontext, startIndex and endIndex pass
        /// through unchanged, so range rules such as whether endIndex is inclusive are up to the
        /// service.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic[] GetMatchInfoList(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken)
        {
            return base.Channel.GetMatchInfoList(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken);
        }

        /// <summary>
        /// Starts the paged search without blocking; all six inputs plus callback and asyncState go
        /// to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMatchInfoList(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMatchInfoList(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Pass the IAsyncResult from BeginGetMatchInfoList; this blocks until the page arrives and
        /// throws any error the call met.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.MatchBasic[] EndGetMatchInfoList(System.IAsyncResult result) {
            return base.Channel.EndGetMatchInfoList(result);
        }
    }
}
