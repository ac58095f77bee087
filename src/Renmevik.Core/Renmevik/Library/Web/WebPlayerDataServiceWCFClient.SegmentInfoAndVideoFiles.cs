/*
 * Exposes remote operations of the player data service contract as event-based asynchronous calls
 * built on the WCF ClientBase helper. Every operation here runs along one chain. A public ...Async
 * method caches three delegates in fields and hands its arguments, boxed into an object array, to
 * InvokeAsync. The begin delegate unpacks that array by index and calls the explicit interface
 * Begin method, which forwards to the channel proxy. The end delegate calls End and wraps the
 * single result in a one-element array, and the completion callback turns the state into typed
 * event arguments and raises the matching Completed event. Argument positions must match at every
 * step of a chain.
 */
namespace Renmevik.Library.Web {
    using System;
    
    
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>, Renmevik.Library.Web.WebPlayerDataServiceWCF {
        
        /// <summary>
        /// Completion callback that InvokeAsync posts back through the SynchronizationContext
        /// captured when the call started, so handlers usually run on the caller's thread, for
        /// example a UI thread. With no subscribers the result, including any error, is dropped
        /// without notice.
        /// </summary>
        private void OnGetSegmentExtendedInfoCompleted(object state) {
            if ((this.GetSegmentExtendedInfoCompleted != null)) {
                // The state object is the InvokeAsyncCompletedEventArgs that ClientBase builds.
                // Its Results array is whatever OnEndGetSegmentExtendedInfo returned, and its
                // Error holds any exception thrown while ending the call.
                System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are passed through unchanged, so a
                // handler must check Error before it reads the typed result.
                this.GetSegmentExtendedInfoCompleted(this, new Renmevik.Library.Web.GetSegmentExtendedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so completions of concurrent calls
        /// cannot be told apart by their state.
        /// </summary>
        public void GetSegmentExtendedInfoAsync(long segmentId, string securityToken) {
            this.GetSegmentExtendedInfoAsync(segmentId, securityToken, null);
        }
        
        /// <summary>
        /// The three delegates are created only on the first call and kept in fields, so later
        /// calls reuse them instead of allocating new ones. The argument array must list segmentId
        /// before securityToken, because that is the order the begin delegate reads them back in.
        /// </summary>
        public void GetSegmentExtendedInfoAsync(long segmentId, string securityToken, object userState) {
            if ((this.onBeginGetSegmentExtendedInfoDelegate == null)) {
                this.onBeginGetSegmentExtendedInfoDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetSegmentExtendedInfo);
            }
            if ((this.onEndGetSegmentExtendedInfoDelegate == null)) {
                this.onEndGetSegmentExtendedInfoDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetSegmentExtendedInfo);
            }
            if ((this.onGetSegmentExtendedInfoCompletedDelegate == null)) {
                this.onGetSegmentExtendedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentExtendedInfoCompleted);
            }
            // InvokeAsync first calls the begin delegate with this array, then the end delegate
            // when the channel completes, and last posts the completed delegate with the outcome.
            // It returns immediately; the result arrives only through the event.
            base.InvokeAsync(this.onBeginGetSegmentExtendedInfoDelegate, new object[] {
                        segmentId,
                        securityToken}, this.onEndGetSegmentExtendedInfoDelegate, this.onGetSegmentExtendedInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit interface implementation marked Advanced so editors hide it from normal
        /// completion lists. It passes all arguments, callback and asyncState straight to the
        /// channel proxy, in the same order.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetSegmentExtendedInfoList(long matchId, bool excludeCommentSegmentType, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSegmentExtendedInfoList(matchId, excludeCommentSegmentType, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by the matching Begin call. Exceptions raised by
        /// the service or the transport surface here, and under InvokeAsync they end up in the
        /// event's Error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Base.SegmentExtended[] Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetSegmentExtendedInfoList(System.IAsyncResult result) {
            return base.Channel.EndGetSegmentExtendedInfoList(result);
        }
        
        /// <summary>
        /// Unpacks the boxed argument array by fixed position: 0 is the match id, 1 the flag, 2 the
        /// token. Unboxing needs the exact type, so putting a boxed int at index 0 would throw an
        /// InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetSegmentExtendedInfoList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long matchId = ((long)(inValues[0]));
            bool excludeCommentSegmentType = ((bool)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            // The cast to the contract interface is required because Begin is implemented
            // explicitly and cannot be called through this directly.
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetSegmentExtendedInfoList(matchId, excludeCommentSegmentType, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the typed array in a one-element object array, because that is the shape
        /// ClientBase stores as Results for the completion step.
        /// </summary>
        private object[] OnEndGetSegmentExtendedInfoList(System.IAsyncResult result) {
            Renmevik.Library.Base.SegmentExtended[] retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetSegmentExtendedInfoList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Same dispatch as the other Completed callbacks, but with event arguments typed for the
        /// SegmentExtended array result.
        /// </summary>
        private void OnGetSegmentExtendedInfoListCompleted(object state) {
            if ((this.GetSegmentExtendedInfoListCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSegmentExtendedInfoListCompleted(this, new Renmevik.Library.Web.GetSegmentExtendedInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload below.
        /// </summary>
        public void GetSegmentExtendedInfoListAsync(long matchId, bool excludeCommentSegmentType, string securityToken) {
            this.GetSegmentExtendedInfoListAsync(matchId, excludeCommentSegmentType, securityToken, null);
        }
        
        /// <summary>
        /// Lazily caches the begin, end and completion delegates for this operation, then starts
        /// the call through InvokeAsync.
        /// </summary>
        public void GetSegmentExtendedInfoListAsync(long matchId, bool excludeCommentSegmentType, string securityToken, object userState) {
            if ((this.onBeginGetSegmentExtendedInfoListDelegate == null)) {
                this.onBeginGetSegmentExtendedInfoListDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetSegmentExtendedInfoList);
            }
            if ((this.onEndGetSegmentExtendedInfoListDelegate == null)) {
                this.onEndGetSegmentExtendedInfoListDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetSegmentExtendedInfoList);
            }
            if ((this.onGetSegmentExtendedInfoListCompletedDelegate == null)) {
                this.onGetSegmentExtendedInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentExtendedInfoListCompleted);
            }
            // Order is match id, exclusion flag, token. It must match the indices read in
            // OnBeginGetSegmentExtendedInfoList.
            base.InvokeAsync(this.onBeginGetSegmentExtendedInfoListDelegate, new object[] {
                        matchId,
                        excludeCommentSegmentType,
                        securityToken}, this.onEndGetSegmentExtendedInfoListDelegate, this.onGetSegmentExtendedInfoListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the keyword list request to the channel proxy. It takes the same three inputs
        /// as the segment extended list call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetSegmentKeywordListWithIdList(long matchId, bool excludeCommentSegmentType, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSegmentKeywordListWithIdList(matchId, excludeCommentSegmentType, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns a KeywordListWithId array from the completed channel call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Web.KeywordListWithId[] Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetSegmentKeywordListWithIdList(System.IAsyncResult result) {
            return base.Channel.EndGetSegmentKeywordListWithIdList(result);
        }
        
        /// <summary>
        /// Reads index 0 as long, 1 as bool and 2 as string. A mismatch with the array built in the
        /// Async method fails at runtime, not at compile time.
        /// </summary>
        private System.IAsyncResult OnBeginGetSegmentKeywordListWithIdList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long matchId = ((long)(inValues[0]));
            bool excludeCommentSegmentType = ((bool)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetSegmentKeywordListWithIdList(matchId, excludeCommentSegmentType, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The keyword array becomes element 0 of Results.
        /// </summary>
        private object[] OnEndGetSegmentKeywordListWithIdList(System.IAsyncResult result) {
            Renmevik.Library.Web.KeywordListWithId[] retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetSegmentKeywordListWithIdList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetSegmentKeywordListWithIdListCompleted on the captured context, or does nothing
        /// if no handler is attached.
        /// </summary>
        private void OnGetSegmentKeywordListWithIdListCompleted(object state) {
            if ((this.GetSegmentKeywordListWithIdListCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSegmentKeywordListWithIdListCompleted(this, new Renmevik.Library.Web.GetSegmentKeywordListWithIdListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload below.
        /// </summary>
        public void GetSegmentKeywordListWithIdListAsync(long matchId, bool excludeCommentSegmentType, string securityToken) {
            this.GetSegmentKeywordListWithIdListAsync(matchId, excludeCommentSegmentType, securityToken, null);
        }
        
        /// <summary>
        /// Starts the keyword list call after the per-operation delegates are cached on first use.
        /// </summary>
        public void GetSegmentKeywordListWithIdListAsync(long matchId, bool excludeCommentSegmentType, string securityToken, object userState) {
            if ((this.onBeginGetSegmentKeywordListWithIdListDelegate == null)) {
                this.onBeginGetSegmentKeywordListWithIdListDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetSegmentKeywordListWithIdList);
            }
            if ((this.onEndGetSegmentKeywordListWithIdListDelegate == null)) {
                this.onEndGetSegmentKeywordListWithIdListDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetSegmentKeywordListWithIdList);
            }
            if ((this.onGetSegmentKeywordListWithIdListCompletedDelegate == null)) {
                this.onGetSegmentKeywordListWithIdListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentKeywordListWithIdListCompleted);
            }
            // The positions here are 0 for matchId, 1 for excludeCommentSegmentType and 2 for
            // securityToken, read back by OnBeginGetSegmentKeywordListWithIdList.
            base.InvokeAsync(this.onBeginGetSegmentKeywordListWithIdListDelegate, new object[] {
                        matchId,
                        excludeCommentSegmentType,
                        securityToken}, this.onEndGetSegmentKeywordListWithIdListDelegate, this.onGetSegmentKeywordListWithIdListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the channel segment range request, including the search context and the start
        /// and end indices, to the proxy unchanged. No range check is done on the client side.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetChannelSegmentInfoList(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChannelSegmentInfoList(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the range request and returns a SegmentSearchInfo array.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Base.SegmentSearchInfo[] Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetChannelSegmentInfoList(System.IAsyncResult result) {
            return base.Channel.EndGetChannelSegmentInfoList(result);
        }
        
        /// <summary>
        /// There are six positional inputs. For example, channel 7, collection 3, context c, start
        /// 0, end 49 and token t arrive as [7, 3, c, 0, 49, t]. channelId and collectionId are both
        /// long, so swapping them in the array would not fail; it would silently query the wrong
        /// ids.
        /// </summary>
        private System.IAsyncResult OnBeginGetChannelSegmentInfoList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            Renmevik.Library.Base.SearchContext searchContext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
            long startIndex = ((long)(inValues[3]));
            long endIndex = ((long)(inValues[4]));
            string securityToken = ((string)(inValues[5]));
            // The interface cast is again needed to reach the explicitly implemented Begin method.
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetChannelSegmentInfoList(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The SegmentSearchInfo array becomes element 0 of Results.
        /// </summary>
        private object[] OnEndGetChannelSegmentInfoList(System.IAsyncResult result) {
            Renmevik.Library.Base.SegmentSearchInfo[] retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetChannelSegmentInfoList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetChannelSegmentInfoListCompleted with typed arguments built from the posted
        /// state.
        /// </summary>
        private void OnGetChannelSegmentInfoListCompleted(object state) {
            if ((this.GetChannelSegmentInfoListCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetChannelSegmentInfoListCompleted(this, new Renmevik.Library.Web.GetChannelSegmentInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload below.
        /// </summary>
        public void GetChannelSegmentInfoListAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken) {
            this.GetChannelSegmentInfoListAsync(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, null);
        }
        
        /// <summary>
        /// Caches the delegates once, then boxes the two long ids, the context, the two long
        /// indices and the token into the array InvokeAsync passes to the begin delegate.
        /// </summary>
        public void GetChannelSegmentInfoListAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken, object userState) {
            if ((this.onBeginGetChannelSegmentInfoListDelegate == null)) {
                this.onBeginGetChannelSegmentInfoListDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetChannelSegmentInfoList);
            }
            if ((this.onEndGetChannelSegmentInfoListDelegate == null)) {
                this.onEndGetChannelSegmentInfoListDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetChannelSegmentInfoList);
            }
            if ((this.onGetChannelSegmentInfoListCompletedDelegate == null)) {
                this.onGetChannelSegmentInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChannelSegmentInfoListCompleted);
            }
            base.InvokeAsync(this.onBeginGetChannelSegmentInfoListDelegate, new object[] {
                        channelId,
                        collectionId,
                        searchContext,
                        startIndex,
                        endIndex,
                        securityToken}, this.onEndGetChannelSegmentInfoListDelegate, this.onGetChannelSegmentInfoListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the count request to the proxy. It takes the same filter inputs as the list
        /// call but no index range.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetChannelSegmentInfoCount(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChannelSegmentInfoCount(channelId, collectionId, searchContext, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The count comes back as a long from the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        long Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetChannelSegmentInfoCount(System.IAsyncResult result) {
            return base.Channel.EndGetChannelSegmentInfoCount(result);
        }
        
        /// <summary>
        /// Reads four positions: channelId, collectionId, searchContext, securityToken.
        /// </summary>
        private System.IAsyncResult OnBeginGetChannelSegmentInfoCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            Renmevik.Library.Base.SearchContext searchContext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetChannelSegmentInfoCount(channelId, collectionId, searchContext, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The long result is boxed into element 0 of Results, so whoever reads it back must unbox
        /// it as long, not int.
        /// </summary>
        private object[] OnEndGetChannelSegmentInfoCount(System.IAsyncResult result) {
            long retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetChannelSegmentInfoCount(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetChannelSegmentInfoCountCompleted with the boxed count, error and cancellation
        /// flag.
        /// </summary>
        private void OnGetChannelSegmentInfoCountCompleted(object state) {
            if ((this.GetChannelSegmentInfoCountCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetChannelSegmentInfoCountCompleted(this, new Renmevik.Library.Web.GetChannelSegmentInfoCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload below.
        /// </summary>
        public void GetChannelSegmentInfoCountAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, string securityToken) {
            this.GetChannelSegmentInfoCountAsync(channelId, collectionId, searchContext, securityToken, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other operations. Here the array holds four items in the
        /// order OnBeginGetChannelSegmentInfoCount reads them.
        /// </summary>
        public void GetChannelSegmentInfoCountAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, string securityToken, object userState) {
            if ((this.onBeginGetChannelSegmentInfoCountDelegate == null)) {
                this.onBeginGetChannelSegmentInfoCountDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetChannelSegmentInfoCount);
            }
            if ((this.onEndGetChannelSegmentInfoCountDelegate == null)) {
                this.onEndGetChannelSegmentInfoCountDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetChannelSegmentInfoCount);
            }
            if ((this.onGetChannelSegmentInfoCountCompletedDelegate == null)) {
                this.onGetChannelSegmentInfoCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChannelSegmentInfoCountCompleted);
            }
            base.InvokeAsync(this.onBeginGetChannelSegmentInfoCountDelegate, new object[] {
                        channelId,
                        collectionId,
                        searchContext,
                        securityToken}, this.onEndGetChannelSegmentInfoCountDelegate, this.onGetChannelSegmentInfoCountCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes the same six inputs as the plain list call but returns one
        /// SegmentSearchInfoListPage object instead of an array.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetChannelSegmentInfoListPage(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetChannelSegmentInfoListPage(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the page call and returns the single page object from the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Web.SegmentSearchInfoListPage Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetChannelSegmentInfoListPage(System.IAsyncResult result) {
            return base.Channel.EndGetChannelSegmentInfoListPage(result);
        }
        
        /// <summary>
        /// Same positional layout as OnBeginGetChannelSegmentInfoList: ids at 0 and 1, context at
        /// 2, indices at 3 and 4, token at 5.
        /// </summary>
        private System.IAsyncResult OnBeginGetChannelSegmentInfoListPage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            Renmevik.Library.Base.SearchContext searchContext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
            long startIndex = ((long)(inValues[3]));
            long endIndex = ((long)(inValues[4]));
            string securityToken = ((string)(inValues[5]));
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetChannelSegmentInfoListPage(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The page object is wrapped as the only element of Results.
        /// </summary>
        private object[] OnEndGetChannelSegmentInfoListPage(System.IAsyncResult result) {
            Renmevik.Library.Web.SegmentSearchInfoListPage retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetChannelSegmentInfoListPage(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetChannelSegmentInfoListPageCompleted if any handler is attached.
        /// </summary>
        private void OnGetChannelSegmentInfoListPageCompleted(object state) {
            if ((this.GetChannelSegmentInfoListPageCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetChannelSegmentInfoListPageCompleted(this, new Renmevik.Library.Web.GetChannelSegmentInfoListPageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload below.
        /// </summary>
        public void GetChannelSegmentInfoListPageAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken) {
            this.GetChannelSegmentInfoListPageAsync(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, null);
        }
        
        /// <summary>
        /// Caches this operation's three delegates on first use and starts the page request through
        /// InvokeAsync.
        /// </summary>
        public void GetChannelSegmentInfoListPageAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken, object userState) {
            if ((this.onBeginGetChannelSegmentInfoListPageDelegate == null)) {
                this.onBeginGetChannelSegmentInfoListPageDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetChannelSegmentInfoListPage);
            }
            if ((this.onEndGetChannelSegmentInfoListPageDelegate == null)) {
                this.onEndGetChannelSegmentInfoListPageDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetChannelSegmentInfoListPage);
            }
            if ((this.onGetChannelSegmentInfoListPageCompletedDelegate == null)) {
                this.onGetChannelSegmentInfoListPageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChannelSegmentInfoListPageCompleted);
            }
            base.InvokeAsync(this.onBeginGetChannelSegmentInfoListPageDelegate, new object[] {
                        channelId,
                        collectionId,
                        searchContext,
                        startIndex,
                        endIndex,
                        securityToken}, this.onEndGetChannelSegmentInfoListPageDelegate, this.onGetChannelSegmentInfoListPageCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Note the parameter order: collectionId comes before matchId here, unlike the file list
        /// call below, which starts with channelId.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetHighQualityVideoFileCount(long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetHighQualityVideoFileCount(collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// This count comes back as int, while the channel segment count above is long.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetHighQualityVideoFileCount(System.IAsyncResult result) {
            return base.Channel.EndGetHighQualityVideoFileCount(result);
        }
        
        /// <summary>
        /// Index 0 is collectionId and index 1 is matchId, matching the Async method's array.
        /// </summary>
        private System.IAsyncResult OnBeginGetHighQualityVideoFileCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            long matchId = ((long)(inValues[1]));
            string securityToken = ((string)(inValues[2]));
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetHighQualityVideoFileCount(collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The int result is boxed into element 0 of Results and must be unboxed as int.
        /// </summary>
        private object[] OnEndGetHighQualityVideoFileCount(System.IAsyncResult result) {
            int retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetHighQualityVideoFileCount(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetHighQualityVideoFileCountCompleted with the posted outcome.
        /// </summary>
        private void OnGetHighQualityVideoFileCountCompleted(object state) {
            if ((this.GetHighQualityVideoFileCountCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetHighQualityVideoFileCountCompleted(this, new Renmevik.Library.Web.GetHighQualityVideoFileCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload below.
        /// </summary>
        public void GetHighQualityVideoFileCountAsync(long collectionId, long matchId, string securityToken) {
            this.GetHighQualityVideoFileCountAsync(collectionId, matchId, securityToken, null);
        }
        
        /// <summary>
        /// Same cached-delegate pattern. The array order is collectionId, matchId, securityToken.
        /// </summary>
        public void GetHighQualityVideoFileCountAsync(long collectionId, long matchId, string securityToken, object userState) {
            if ((this.onBeginGetHighQualityVideoFileCountDelegate == null)) {
                this.onBeginGetHighQualityVideoFileCountDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetHighQualityVideoFileCount);
            }
            if ((this.onEndGetHighQualityVideoFileCountDelegate == null)) {
                this.onEndGetHighQualityVideoFileCountDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetHighQualityVideoFileCount);
            }
            if ((this.onGetHighQualityVideoFileCountCompletedDelegate == null)) {
                this.onGetHighQualityVideoFileCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHighQualityVideoFileCountCompleted);
            }
            base.InvokeAsync(this.onBeginGetHighQualityVideoFileCountDelegate, new object[] {
                        collectionId,
                        matchId,
                        securityToken}, this.onEndGetHighQualityVideoFileCountDelegate, this.onGetHighQualityVideoFileCountCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the high quality file list request with channel, collection and match ids plus
        /// the token.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetHighQualityVideoFileList(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetHighQualityVideoFileList(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the DownloadFileInfo array from the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Base.DownloadFileInfo[] Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetHighQualityVideoFileList(System.IAsyncResult result) {
            return base.Channel.EndGetHighQualityVideoFileList(result);
        }
        
        /// <summary>
        /// There are three long ids in a row at indices 0 to 2, so a misordered array would compile
        /// and unbox cleanly but send the wrong ids.
        /// </summary>
        private System.IAsyncResult OnBeginGetHighQualityVideoFileList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            long matchId = ((long)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetHighQualityVideoFileList(channelId, collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The DownloadFileInfo array becomes element 0 of Results.
        /// </summary>
        private object[] OnEndGetHighQualityVideoFileList(System.IAsyncResult result) {
            Renmevik.Library.Base.DownloadFileInfo[] retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetHighQualityVideoFileList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetHighQualityVideoFileListCompleted, or drops the result when no handler is
        /// attached.
        /// </summary>
        private void OnGetHighQualityVideoFileListCompleted(object state) {
            if ((this.GetHighQualityVideoFileListCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetHighQualityVideoFileListCompleted(this, new Renmevik.Library.Web.GetHighQualityVideoFileListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload below.
        /// </summary>
        public void GetHighQualityVideoFileListAsync(long channelId, long collectionId, long matchId, string securityToken) {
            this.GetHighQualityVideoFileListAsync(channelId, collectionId, matchId, securityToken, null);
        }
        
        /// <summary>
        /// Lazily creates this operation's begin, end and completion delegates, then starts the
        /// call with the four boxed inputs.
        /// </summary>
        public void GetHighQualityVideoFileListAsync(long channelId, long collectionId, long matchId, string securityToken, object userState) {
            if ((this.onBeginGetHighQualityVideoFileListDelegate == null)) {
                this.onBeginGetHighQualityVideoFileListDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.BeginOperationDelegate(this.OnBeginGetHighQualityVideoFileList);
            }
            if ((this.onEndGetHighQualityVideoFileListDelegate == null)) {
                this.onEndGetHighQualityVideoFileListDelegate = new System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.EndOperationDelegate(this.OnEndGetHighQualityVideoFileList);
            }
            if ((this.onGetHighQualityVideoFileListCompletedDelegate == null)) {
                this.onGetHighQualityVideoFileListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHighQualityVideoFileListCompleted);
            }
            base.InvokeAsync(this.onBeginGetHighQualityVideoFileListDelegate, new object[] {
                        channelId,
                        collectionId,
                        matchId,
                        securityToken}, this.onEndGetHighQualityVideoFileListDelegate, this.onGetHighQualityVideoFileListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Here the bool canDownloadHQVideo comes after securityToken, not before it as the flag
        /// does in the segment list calls.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.Library.Web.WebPlayerDataServiceWCF.BeginGetAttachedFileList(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAttachedFileList(channelId, collectionId, matchId, securityToken, canDownloadHQVideo, callback, asyncState);
        }
        
        /// <summary>
        /// Attached files come back as the same DownloadFileInfo array type as the high quality
        /// list.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.Library.Base.DownloadFileInfo[] Renmevik.Library.Web.WebPlayerDataServiceWCF.EndGetAttachedFileList(System.IAsyncResult result) {
            return base.Channel.EndGetAttachedFileList(result);
        }
        
        /// <summary>
        /// Index 3 is the token and index 4 is the bool. Unboxing index 4 as bool fails if anything
        /// but a boxed bool sits there.
        /// </summary>
        private System.IAsyncResult OnBeginGetAttachedFileList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            long matchId = ((long)(inValues[2]));
            string securityToken = ((string)(inValues[3]));
            bool canDownloadHQVideo = ((bool)(inValues[4]));
            return ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).BeginGetAttachedFileList(channelId, collectionId, matchId, securityToken, canDownloadHQVideo, callback, asyncState);
        }
        
        /// <summary>
        /// The attached file array is wrapped as the single element of Results.
        /// </summary>
        private object[] OnEndGetAttachedFileList(System.IAsyncResult result) {
            Renmevik.Library.Base.DownloadFileInfo[] retVal = ((Renmevik.Library.Web.WebPlayerDataServiceWCF)(this)).EndGetAttachedFileList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetAttachedFileListCompleted with typed arguments built from the posted state.
        /// </summary>
        private void OnGetAttachedFileListCompleted(object state) {
            if ((this.GetAttachedFileListCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAttachedFileListCompleted(this, new Renmevik.Library.Web.GetAttachedFileListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the overload that takes all six arguments.
        /// </summary>
        public void GetAttachedFileListAsync(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo) {
            this.GetAttachedFileListAsync(channelId, collectionId, matchId, securityToken, canDownloadHQVideo, null);
        }
    }
}
