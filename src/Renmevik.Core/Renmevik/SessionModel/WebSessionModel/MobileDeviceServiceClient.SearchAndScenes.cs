/*
 * Exposes search, count and scene operations of a remote service through a WCF ClientBase client,
 * mostly in three calling styles: a blocking call, a Begin/End pair, and an event-based ...Async
 * call. The blocking and Begin/End members pass their arguments straight to the channel that
 * ClientBase opens, so faults surface directly to the caller. Each ...Async member boxes its
 * arguments into an object array in a fixed order and gives it to ClientBase.InvokeAsync.
 * InvokeAsync passes that array to a private OnBegin adapter that unboxes it by index. When the
 * reply arrives, an OnEnd adapter packs the results into another array, and an On...Completed
 * handler wraps them in typed event args and raises the matching event. Each operation's three
 * delegates live in fields that are created on first use and reused by later calls on the same
 * client instance.
 */
namespace Renmevik.SessionModel.WebSessionModel {
    using System;
    
    
    public partial class MobileDeviceServiceClient : System.ServiceModel.ClientBase<IMobileDeviceService>, IMobileDeviceService {
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts when the paged collection search
        /// finishes. The state it receives is the InvokeAsyncCompletedEventArgs that ClientBase
        /// built from the outcome. If nobody has subscribed to the event, the outcome is dropped,
        /// including any error.
        /// </summary>
        private void OnSearchMatchInCollectionWithPagingCompleted(object state) {
            if ((this.SearchMatchInCollectionWithPagingCompleted != null)) {
                // The cast depends on ClientBase passing its own completed-event args as the
                // callback state; any other object would throw InvalidCastException at this point.
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                // Copies Results, Error, Cancelled and UserState into the typed args so
                // subscribers get a strongly typed view. When the call failed, Error holds the
                // exception and the results should not be read.
                this.SearchMatchInCollectionWithPagingCompleted(this, new SearchMatchInCollectionWithPagingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that forwards a null userState. A handler then cannot tell this
        /// call's completion apart from other concurrent calls of the same operation by looking at
        /// UserState.
        /// </summary>
        public void SearchMatchInCollectionWithPagingAsync(long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.SearchMatchInCollectionWithPagingAsync(collectionId, docKind, searchcontext, startIndex, endIndex, securityToken, null);
        }
        
        /// <summary>
        /// Starts the paged collection search without blocking the caller. The result comes later
        /// through SearchMatchInCollectionWithPagingCompleted. That event is normally raised on the
        /// synchronization context that was current when this method was called, such as a UI
        /// thread.
        /// </summary>
        public void SearchMatchInCollectionWithPagingAsync(long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            // Each of the three delegates is created only while its field is still null and is
            // then cached. Repeated calls on the same client reuse those instances instead of
            // binding new ones.
            if ((this.onBeginSearchMatchInCollectionWithPagingDelegate == null)) {
                this.onBeginSearchMatchInCollectionWithPagingDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginSearchMatchInCollectionWithPaging);
            }
            if ((this.onEndSearchMatchInCollectionWithPagingDelegate == null)) {
                this.onEndSearchMatchInCollectionWithPagingDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndSearchMatchInCollectionWithPaging);
            }
            if ((this.onSearchMatchInCollectionWithPagingCompletedDelegate == null)) {
                this.onSearchMatchInCollectionWithPagingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchMatchInCollectionWithPagingCompleted);
            }
            // The array order (collectionId, docKind, searchcontext, startIndex, endIndex,
            // securityToken) is the positional contract the matching OnBegin adapter reads by
            // index. startIndex and endIndex are passed through without any range check here.
            base.InvokeAsync(this.onBeginSearchMatchInCollectionWithPagingDelegate, new object[] {
                        collectionId,
                        docKind,
                        searchcontext,
                        startIndex,
                        endIndex,
                        securityToken}, this.onEndSearchMatchInCollectionWithPagingDelegate, this.onSearchMatchInCollectionWithPagingCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call: waits for the service reply and returns the count it carries. Faults and
        /// communication errors come back as exceptions from the channel.
        /// </summary>
        public int CountSearchMatchInChannel(long channelId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.CountSearchMatchInChannel(channelId, searchcontext, securityToken);
        }
        
        /// <summary>
        /// The attribute marks the member as advanced for editor listings. The pair follows the APM
        /// pattern: every Begin must be matched by an End on the returned IAsyncResult to obtain
        /// the count or the error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCountSearchMatchInChannel(long channelId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCountSearchMatchInChannel(channelId, searchcontext, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the operation started by BeginCountSearchMatchInChannel has finished, if it
        /// has not already. It then returns the count or rethrows the exception the call produced.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCountSearchMatchInChannel(System.IAsyncResult result) {
            return base.Channel.EndCountSearchMatchInChannel(result);
        }
        
        /// <summary>
        /// Adapter for InvokeAsync. It unpacks the boxed arguments by position and starts the APM
        /// call through the public Begin method, so both paths share the same channel call.
        /// </summary>
        private System.IAsyncResult OnBeginCountSearchMatchInChannel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxing needs the exact boxed type. CountSearchMatchInChannelAsync boxes a long at
            // index 0, so this cast succeeds; an int stored there would throw
            // InvalidCastException.
            long channelId = ((long)(inValues[0]));
            Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginCountSearchMatchInChannel(channelId, searchcontext, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single int result in a one-element array, which ClientBase hands on as Results
        /// of the completed event args. For example, a count of 7 becomes {7}.
        /// </summary>
        private object[] OnEndCountSearchMatchInChannel(System.IAsyncResult result) {
            int retVal = this.EndCountSearchMatchInChannel(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback for the channel count. It raises CountSearchMatchInChannelCompleted
        /// only when at least one handler is attached.
        /// </summary>
        private void OnCountSearchMatchInChannelCompleted(object state) {
            if ((this.CountSearchMatchInChannelCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.CountSearchMatchInChannelCompleted(this, new CountSearchMatchInChannelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without userState; it forwards null.
        /// </summary>
        public void CountSearchMatchInChannelAsync(long channelId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CountSearchMatchInChannelAsync(channelId, searchcontext, securityToken, null);
        }
        
        /// <summary>
        /// Event-based entry for the channel count. After the adapters are bound to their cached
        /// delegates, InvokeAsync returns at once and later drives begin, end and completion in
        /// that order.
        /// </summary>
        public void CountSearchMatchInChannelAsync(long channelId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginCountSearchMatchInChannelDelegate == null)) {
                this.onBeginCountSearchMatchInChannelDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginCountSearchMatchInChannel);
            }
            if ((this.onEndCountSearchMatchInChannelDelegate == null)) {
                this.onEndCountSearchMatchInChannelDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndCountSearchMatchInChannel);
            }
            if ((this.onCountSearchMatchInChannelCompletedDelegate == null)) {
                this.onCountSearchMatchInChannelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCountSearchMatchInChannelCompleted);
            }
            // Index 0 is channelId, 1 is searchcontext and 2 is securityToken, which matches what
            // OnBeginCountSearchMatchInChannel reads.
            base.InvokeAsync(this.onBeginCountSearchMatchInChannelDelegate, new object[] {
                        channelId,
                        searchcontext,
                        securityToken}, this.onEndCountSearchMatchInChannelDelegate, this.onCountSearchMatchInChannelCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking count over a collection. Errors behave the same way as in the channel variant
        /// above.
        /// </summary>
        public int CountSearchMatchInCollection(long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.CountSearchMatchInCollection(collectionId, searchcontext, securityToken);
        }
        
        /// <summary>
        /// APM start for the collection count. The returned IAsyncResult must be passed to
        /// EndCountSearchMatchInCollection.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCountSearchMatchInCollection(long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCountSearchMatchInCollection(collectionId, searchcontext, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the collection count. It blocks if the reply has not arrived yet and rethrows
        /// any fault from the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCountSearchMatchInCollection(System.IAsyncResult result) {
            return base.Channel.EndCountSearchMatchInCollection(result);
        }
        
        /// <summary>
        /// Reads collectionId, searchcontext and securityToken from indices 0 to 2, the order in
        /// which CountSearchMatchInCollectionAsync writes them.
        /// </summary>
        private System.IAsyncResult OnBeginCountSearchMatchInCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginCountSearchMatchInCollection(collectionId, searchcontext, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the collection count as the only element of the result array.
        /// </summary>
        private object[] OnEndCountSearchMatchInCollection(System.IAsyncResult result) {
            int retVal = this.EndCountSearchMatchInCollection(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CountSearchMatchInCollectionCompleted with typed args. The outcome is dropped if
        /// no handler is attached.
        /// </summary>
        private void OnCountSearchMatchInCollectionCompleted(object state) {
            if ((this.CountSearchMatchInCollectionCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.CountSearchMatchInCollectionCompleted(this, new CountSearchMatchInCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that supplies a null userState.
        /// </summary>
        public void CountSearchMatchInCollectionAsync(long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CountSearchMatchInCollectionAsync(collectionId, searchcontext, securityToken, null);
        }
        
        /// <summary>
        /// Binds the three adapters on first use, then hands control to InvokeAsync, which does not
        /// wait for the reply.
        /// </summary>
        public void CountSearchMatchInCollectionAsync(long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginCountSearchMatchInCollectionDelegate == null)) {
                this.onBeginCountSearchMatchInCollectionDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginCountSearchMatchInCollection);
            }
            if ((this.onEndCountSearchMatchInCollectionDelegate == null)) {
                this.onEndCountSearchMatchInCollectionDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndCountSearchMatchInCollection);
            }
            if ((this.onCountSearchMatchInCollectionCompletedDelegate == null)) {
                this.onCountSearchMatchInCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCountSearchMatchInCollectionCompleted);
            }
            // The order must stay collectionId, searchcontext, securityToken for the OnBegin
            // adapter to unbox correctly.
            base.InvokeAsync(this.onBeginCountSearchMatchInCollectionDelegate, new object[] {
                        collectionId,
                        searchcontext,
                        securityToken}, this.onEndCountSearchMatchInCollectionDelegate, this.onCountSearchMatchInCollectionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes a channel id and a collection id, both long, and forwards them in that order.
        /// Because both have the same type, swapping them at a call site still compiles.
        /// </summary>
        public int CountSearchSegmentInChannel(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.CountSearchSegmentInChannel(channelId, collectionId, searchcontext, securityToken);
        }
        
        /// <summary>
        /// APM start for the segment count. Both ids are positional longs and must keep their
        /// order.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCountSearchSegmentInChannel(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCountSearchSegmentInChannel(channelId, collectionId, searchcontext, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the segment count and returns the int from the reply, or rethrows the call's
        /// fault.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCountSearchSegmentInChannel(System.IAsyncResult result) {
            return base.Channel.EndCountSearchSegmentInChannel(result);
        }
        
        /// <summary>
        /// Reads four positional values: channelId at 0, collectionId at 1, searchcontext at 2 and
        /// securityToken at 3.
        /// </summary>
        private System.IAsyncResult OnBeginCountSearchSegmentInChannel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Both ids are boxed longs, so if the Async array ever swapped them the casts would
            // still succeed. For channelId 5 and collectionId 9, the service would then receive 9
            // and 5 with no error raised.
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[3]));
            return this.BeginCountSearchSegmentInChannel(channelId, collectionId, searchcontext, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the segment count as the single result element.
        /// </summary>
        private object[] OnEndCountSearchSegmentInChannel(System.IAsyncResult result) {
            int retVal = this.EndCountSearchSegmentInChannel(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback for the segment count. It does nothing when no handler is attached.
        /// </summary>
        private void OnCountSearchSegmentInChannelCompleted(object state) {
            if ((this.CountSearchSegmentInChannelCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.CountSearchSegmentInChannelCompleted(this, new CountSearchSegmentInChannelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that supplies a null userState.
        /// </summary>
        public void CountSearchSegmentInChannelAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CountSearchSegmentInChannelAsync(channelId, collectionId, searchcontext, securityToken, null);
        }
        
        /// <summary>
        /// Event-based segment count. Its delegates are cached in the same way as the other
        /// operations.
        /// </summary>
        public void CountSearchSegmentInChannelAsync(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginCountSearchSegmentInChannelDelegate == null)) {
                this.onBeginCountSearchSegmentInChannelDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginCountSearchSegmentInChannel);
            }
            if ((this.onEndCountSearchSegmentInChannelDelegate == null)) {
                this.onEndCountSearchSegmentInChannelDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndCountSearchSegmentInChannel);
            }
            if ((this.onCountSearchSegmentInChannelCompletedDelegate == null)) {
                this.onCountSearchSegmentInChannelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCountSearchSegmentInChannelCompleted);
            }
            // Four boxed values in the order OnBeginCountSearchSegmentInChannel expects.
            base.InvokeAsync(this.onBeginCountSearchSegmentInChannelDelegate, new object[] {
                        channelId,
                        collectionId,
                        searchcontext,
                        securityToken}, this.onEndCountSearchSegmentInChannelDelegate, this.onCountSearchSegmentInChannelCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking paged segment search within a channel and collection. It returns the requested
        /// page as an array and writes the overall match count, read from the reply, to totalCount.
        /// The page bounds go to the service unchanged.
        /// </summary>
        public Renmevik.Library.Base.SegmentSearchInfo[] SearchSegmentInChannelWithPaging(out int totalCount, long channelId, long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.SearchSegmentInChannelWithPaging(out totalCount, channelId, collectionId, docKind, searchcontext, startIndex, endIndex, securityToken);
        }
        
        /// <summary>
        /// The APM start carries only the input parameters; totalCount is produced later by the End
        /// method.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSearchSegmentInChannelWithPaging(long channelId, long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearchSegmentInChannelWithPaging(channelId, collectionId, docKind, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the page and fills totalCount from the reply of the call that the Begin method
        /// started. It rethrows the call's fault if there was one.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.SegmentSearchInfo[] EndSearchSegmentInChannelWithPaging(out int totalCount, System.IAsyncResult result) {
            return base.Channel.EndSearchSegmentInChannelWithPaging(out totalCount, result);
        }
        
        /// <summary>
        /// Unpacks seven positional values; index 6 is the security token.
        /// </summary>
        private System.IAsyncResult OnBeginSearchSegmentInChannelWithPaging(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            long collectionId = ((long)(inValues[1]));
            // A null docKind boxes to null, and casting null back to Nullable<byte> gives a value
            // with HasValue false. A missing kind therefore survives the round trip without an
            // exception.
            System.Nullable<byte> docKind = ((System.Nullable<byte>)(inValues[2]));
            Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[3]));
            // Indices 4 and 5 hold startIndex and endIndex. Both are ints, so swapping them in the
            // Async array would not fail at these casts.
            int startIndex = ((int)(inValues[4]));
            int endIndex = ((int)(inValues[5]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[6]));
            return this.BeginSearchSegmentInChannelWithPaging(channelId, collectionId, docKind, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Turns the out parameter into an ordinary result slot so it can travel through
        /// InvokeAsync's object array.
        /// </summary>
        private object[] OnEndSearchSegmentInChannelWithPaging(System.IAsyncResult result) {
            // Only a starting value: GetDefaultValueForInitialization gives default(int), which is
            // 0. The out argument of the End call below overwrites it.
            int totalCount = this.GetDefaultValueForInitialization<int>();
            Renmevik.Library.Base.SegmentSearchInfo[] retVal = this.EndSearchSegmentInChannelWithPaging(out totalCount, result);
            // totalCount comes first and the page second. For example, 42 total matches with a
            // page of 10 items gives Results {42, page}. Results carries them in this order to the
            // completed event args.
            return new object[] {
                    totalCount,
                    retVal};
        }
        
        /// <summary>
        /// Completion callback for the paged channel segment search. It raises the event only when
        /// a handler exists.
        /// </summary>
        private void OnSearchSegmentInChannelWithPagingCompleted(object state) {
            if ((this.SearchSegmentInChannelWithPagingCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.SearchSegmentInChannelWithPagingCompleted(this, new SearchSegmentInChannelWithPagingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that supplies a null userState.
        /// </summary>
        public void SearchSegmentInChannelWithPagingAsync(long channelId, long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.SearchSegmentInChannelWithPagingAsync(channelId, collectionId, docKind, searchcontext, startIndex, endIndex, securityToken, null);
        }
        
        /// <summary>
        /// Event-based paged segment search in a channel. The page and the total count arrive
        /// together through SearchSegmentInChannelWithPagingCompleted.
        /// </summary>
        public void SearchSegmentInChannelWithPagingAsync(long channelId, long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginSearchSegmentInChannelWithPagingDelegate == null)) {
                this.onBeginSearchSegmentInChannelWithPagingDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginSearchSegmentInChannelWithPaging);
            }
            if ((this.onEndSearchSegmentInChannelWithPagingDelegate == null)) {
                this.onEndSearchSegmentInChannelWithPagingDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndSearchSegmentInChannelWithPaging);
            }
            if ((this.onSearchSegmentInChannelWithPagingCompletedDelegate == null)) {
                this.onSearchSegmentInChannelWithPagingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchSegmentInChannelWithPagingCompleted);
            }
            // Seven values whose order must match OnBeginSearchSegmentInChannelWithPaging index by
            // index.
            base.InvokeAsync(this.onBeginSearchSegmentInChannelWithPagingDelegate, new object[] {
                        channelId,
                        collectionId,
                        docKind,
                        searchcontext,
                        startIndex,
                        endIndex,
                        securityToken}, this.onEndSearchSegmentInChannelWithPagingDelegate, this.onSearchSegmentInChannelWithPagingCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Collection-scoped paged segment search without a channel id. It otherwise has the same
        /// out-count and paging pass-through as the channel variant.
        /// </summary>
        public Renmevik.Library.Base.SegmentSearchInfo[] SearchSegmentInCollectionWithPaging(out int totalCount, long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.SearchSegmentInCollectionWithPaging(out totalCount, collectionId, docKind, searchcontext, startIndex, endIndex, securityToken);
        }
        
        /// <summary>
        /// APM start for the collection paged search; it carries only the inputs.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSearchSegmentInCollectionWithPaging(long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearchSegmentInCollectionWithPaging(collectionId, docKind, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the page and sets totalCount from the finished call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.SegmentSearchInfo[] EndSearchSegmentInCollectionWithPaging(out int totalCount, System.IAsyncResult result) {
            return base.Channel.EndSearchSegmentInCollectionWithPaging(out totalCount, result);
        }
        
        /// <summary>
        /// Reads six positional values, shifted by one from the channel variant because there is no
        /// channelId. Index 0 is collectionId and index 5 is the token.
        /// </summary>
        private System.IAsyncResult OnBeginSearchSegmentInCollectionWithPaging(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            // A null docKind unboxes to an empty Nullable<byte> here as well.
            System.Nullable<byte> docKind = ((System.Nullable<byte>)(inValues[1]));
            Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
            int startIndex = ((int)(inValues[3]));
            int endIndex = ((int)(inValues[4]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[5]));
            return this.BeginSearchSegmentInCollectionWithPaging(collectionId, docKind, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Moves the out count into the result array, ahead of the page.
        /// </summary>
        private object[] OnEndSearchSegmentInCollectionWithPaging(System.IAsyncResult result) {
            // Starts at 0 and is overwritten by the End call's out argument.
            int totalCount = this.GetDefaultValueForInitialization<int>();
            Renmevik.Library.Base.SegmentSearchInfo[] retVal = this.EndSearchSegmentInCollectionWithPaging(out totalCount, result);
            return new object[] {
                    totalCount,
                    retVal};
        }
        
        /// <summary>
        /// Completion callback for the paged collection segment search.
        /// </summary>
        private void OnSearchSegmentInCollectionWithPagingCompleted(object state) {
            if ((this.SearchSegmentInCollectionWithPagingCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.SearchSegmentInCollectionWithPagingCompleted(this, new SearchSegmentInCollectionWithPagingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that supplies a null userState.
        /// </summary>
        public void SearchSegmentInCollectionWithPagingAsync(long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.SearchSegmentInCollectionWithPagingAsync(collectionId, docKind, searchcontext, startIndex, endIndex, securityToken, null);
        }
        
        /// <summary>
        /// Event-based paged collection segment search. The delegates are bound once and then
        /// reused.
        /// </summary>
        public void SearchSegmentInCollectionWithPagingAsync(long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginSearchSegmentInCollectionWithPagingDelegate == null)) {
                this.onBeginSearchSegmentInCollectionWithPagingDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginSearchSegmentInCollectionWithPaging);
            }
            if ((this.onEndSearchSegmentInCollectionWithPagingDelegate == null)) {
                this.onEndSearchSegmentInCollectionWithPagingDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndSearchSegmentInCollectionWithPaging);
            }
            if ((this.onSearchSegmentInCollectionWithPagingCompletedDelegate == null)) {
                this.onSearchSegmentInCollectionWithPagingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchSegmentInCollectionWithPagingCompleted);
            }
            // Six values in the order OnBeginSearchSegmentInCollectionWithPaging reads them.
            base.InvokeAsync(this.onBeginSearchSegmentInCollectionWithPagingDelegate, new object[] {
                        collectionId,
                        docKind,
                        searchcontext,
                        startIndex,
                        endIndex,
                        securityToken}, this.onEndSearchSegmentInCollectionWithPagingDelegate, this.onSearchSegmentInCollectionWithPagingCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns the scene list the service gives for one collectionId and
        /// matchId pair. Channel errors propagate to the caller.
        /// </summary>
        public Renmevik.Library.Base.MDSceneBasic[] GetSceneListForDocument(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetSceneListForDocument(collectionId, matchId, securityToken);
        }
        
        /// <summary>
        /// APM start for the scene list; the IAsyncResult must be passed to
        /// EndGetSceneListForDocument.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSceneListForDocument(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSceneListForDocument(collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the scene list call and returns the array from the reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.MDSceneBasic[] EndGetSceneListForDocument(System.IAsyncResult result) {
            return base.Channel.EndGetSceneListForDocument(result);
        }
        
        /// <summary>
        /// Unpacks collectionId at 0, matchId at 1 and securityToken at 2. The two ids are both
        /// longs, so their order must be kept.
        /// </summary>
        private System.IAsyncResult OnBeginGetSceneListForDocument(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            long matchId = ((long)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginGetSceneListForDocument(collectionId, matchId, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned scene array, which may be whatever the service sent including null,
        /// as the single result element.
        /// </summary>
        private object[] OnEndGetSceneListForDocument(System.IAsyncResult result) {
            Renmevik.Library.Base.MDSceneBasic[] retVal = this.EndGetSceneListForDocument(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback for the scene list. It does nothing without subscribers.
        /// </summary>
        private void OnGetSceneListForDocumentCompleted(object state) {
            if ((this.GetSceneListForDocumentCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSceneListForDocumentCompleted(this, new GetSceneListForDocumentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that supplies a null userState.
        /// </summary>
        public void GetSceneListForDocumentAsync(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetSceneListForDocumentAsync(collectionId, matchId, securityToken, null);
        }
        
        /// <summary>
        /// Event-based scene list request.
        /// </summary>
        public void GetSceneListForDocumentAsync(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetSceneListForDocumentDelegate == null)) {
                this.onBeginGetSceneListForDocumentDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetSceneListForDocument);
            }
            if ((this.onEndGetSceneListForDocumentDelegate == null)) {
                this.onEndGetSceneListForDocumentDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetSceneListForDocument);
            }
            if ((this.onGetSceneListForDocumentCompletedDelegate == null)) {
                this.onGetSceneListForDocumentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSceneListForDocumentCompleted);
            }
            // Three values in the order OnBeginGetSceneListForDocument expects.
            base.InvokeAsync(this.onBeginGetSceneListForDocumentDelegate, new object[] {
                        collectionId,
                        matchId,
                        securityToken}, this.onEndGetSceneListForDocumentDelegate, this.onGetSceneListForDocumentCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Requests scene details for several ids in one round trip. An empty or null id array is
        /// forwarded as it is, with no check in this method.
        /// </summary>
        public Renmevik.Library.Base.MDSceneBasic[] GetScenesInfoList(long[] sceneIdColl, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetScenesInfoList(sceneIdColl, securityToken);
        }
        
        /// <summary>
        /// APM start for the batch scene lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetScenesInfoList(long[] sceneIdColl, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetScenesInfoList(sceneIdColl, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the batch lookup and returns the scene array from the reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.MDSceneBasic[] EndGetScenesInfoList(System.IAsyncResult result) {
            return base.Channel.EndGetScenesInfoList(result);
        }
        
        /// <summary>
        /// Unpacks the id array and the token from positions 0 and 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetScenesInfoList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Casts the boxed long[] from GetScenesInfoListAsync. A null array stored there casts
            // to null without error.
            long[] sceneIdColl = ((long[])(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetScenesInfoList(sceneIdColl, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the scene array as the single result element.
        /// </summary>
        private object[] OnEndGetScenesInfoList(System.IAsyncResult result) {
            Renmevik.Library.Base.MDSceneBasic[] retVal = this.EndGetScenesInfoList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback for the batch scene lookup.
        /// </summary>
        private void OnGetScenesInfoListCompleted(object state) {
            if ((this.GetScenesInfoListCompleted != null)) {
                System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMobileDeviceService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetScenesInfoListCompleted(this, new GetScenesInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that supplies a null userState.
        /// </summary>
        public void GetScenesInfoListAsync(long[] sceneIdColl, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetScenesInfoListAsync(sceneIdColl, securityToken, null);
        }
        
        /// <summary>
        /// Event-based batch scene lookup. The result is delivered through
        /// GetScenesInfoListCompleted.
        /// </summary>
        public void GetScenesInfoListAsync(long[] sceneIdColl, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetScenesInfoListDelegate == null)) {
                this.onBeginGetScenesInfoListDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.BeginOperationDelegate(this.OnBeginGetScenesInfoList);
            }
            if ((this.onEndGetScenesInfoListDelegate == null)) {
                this.onEndGetScenesInfoListDelegate = new System.ServiceModel.ClientBase<IMobileDeviceService>.EndOperationDelegate(this.OnEndGetScenesInfoList);
            }
            if ((this.onGetScenesInfoListCompletedDelegate == null)) {
                this.onGetScenesInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetScenesInfoListCompleted);
            }
            // Two values, the id array and then the token, matching OnBeginGetScenesInfoList.
            base.InvokeAsync(this.onBeginGetScenesInfoListDelegate, new object[] {
                        sceneIdColl,
                        securityToken}, this.onEndGetScenesInfoListDelegate, this.onGetScenesInfoListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns extended details for one scene, identified by collectionId
        /// and sceneId. Exceptions from the channel propagate to the caller.
        /// </summary>
        public Renmevik.Library.Base.SceneExtended GetSceneExtendedInfo(long collectionId, long sceneId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetSceneExtendedInfo(collectionId, sceneId, securityToken);
        }
    }
}
