namespace Renmevik.DCPSecurity.Base {
    
    
    public partial class JalveTraServiceClient : System.ServiceModel.ClientBase<IJalveTraService>, IJalveTraService {
        
        /// <summary>
        /// Starts the add without blocking. The three delegates are created on the first call and
        /// cached on this client instance, so later calls reuse them. The completion callback is
        /// posted through the synchronization context captured when the call starts, so handlers
        /// can run on the caller's UI thread.
        /// </summary>
        public void AddDocumentToCollectionAsync(long collectionId, string documentAsXmlString, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            if ((this.onBeginAddDocumentToCollectionDelegate == null)) {
                this.onBeginAddDocumentToCollectionDelegate = new BeginOperationDelegate(this.OnBeginAddDocumentToCollection);
            }
            if ((this.onEndAddDocumentToCollectionDelegate == null)) {
                this.onEndAddDocumentToCollectionDelegate = new EndOperationDelegate(this.OnEndAddDocumentToCollection);
            }
            if ((this.onAddDocumentToCollectionCompletedDelegate == null)) {
                this.onAddDocumentToCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddDocumentToCollectionCompleted);
            }
            // The argument array is unpacked by position in OnBeginAddDocumentToCollection, so its
            // order must stay collectionId, documentAsXmlString, token.
            base.InvokeAsync(this.onBeginAddDocumentToCollectionDelegate, new object[] {
                        collectionId,
                        documentAsXmlString,
                        token}, this.onEndAddDocumentToCollectionDelegate, this.onAddDocumentToCollectionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the service replies. Channel faults and service errors
        /// surface as exceptions from base.Channel rather than as a return value.
        /// </summary>
        public string AddNonPublicDocumentToCollection(long collectionId, string documentAsXmlString, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            return base.Channel.AddNonPublicDocumentToCollection(collectionId, documentAsXmlString, token);
        }
        
        /// <summary>
        /// Marked Advanced so editors hide it from completion lists. It is the raw Begin/End pair
        /// that the event-based Async overloads are built on.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNonPublicDocumentToCollection(long collectionId, string documentAsXmlString, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNonPublicDocumentToCollection(collectionId, documentAsXmlString, token, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndAddNonPublicDocumentToCollection(System.IAsyncResult result) {
            return base.Channel.EndAddNonPublicDocumentToCollection(result);
        }
        
        /// <summary>
        /// Runs inside ClientBase.InvokeAsync. The indices must match the array built in
        /// AddNonPublicDocumentToCollectionAsync. If the two drift apart, the casts throw
        /// InvalidCastException at run time, not at compile time.
        /// </summary>
        private System.IAsyncResult OnBeginAddNonPublicDocumentToCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            string documentAsXmlString = ((string)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginAddNonPublicDocumentToCollection(collectionId, documentAsXmlString, token, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single string result in an array, because ClientBase hands results to the
        /// Completed handler only as object[] in InvokeAsyncCompletedEventArgs.Results.
        /// </summary>
        private object[] OnEndAddNonPublicDocumentToCollection(System.IAsyncResult result) {
            string retVal = this.EndAddNonPublicDocumentToCollection(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// If no handler is subscribed, the result is dropped, and so is any Error from the call.
        /// </summary>
        private void OnAddNonPublicDocumentToCollectionCompleted(object state) {
            if ((this.AddNonPublicDocumentToCollectionCompleted != null)) {
                // The state argument is the InvokeAsyncCompletedEventArgs that ClientBase builds
                // from the End delegate's array, so the cast holds whenever this runs as the
                // posted callback.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddNonPublicDocumentToCollectionCompleted(this, new AddNonPublicDocumentToCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes null as userState, so callers that issue several of these at once cannot tell the
        /// completions apart by state.
        /// </summary>
        public void AddNonPublicDocumentToCollectionAsync(long collectionId, string documentAsXmlString, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            this.AddNonPublicDocumentToCollectionAsync(collectionId, documentAsXmlString, token, null);
        }
        
        /// <summary>
        /// Follows the same pattern as AddDocumentToCollectionAsync. The delegates are built lazily
        /// once, and the arguments are boxed in the order OnBeginAddNonPublicDocumentToCollection
        /// reads them.
        /// </summary>
        public void AddNonPublicDocumentToCollectionAsync(long collectionId, string documentAsXmlString, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            if ((this.onBeginAddNonPublicDocumentToCollectionDelegate == null)) {
                this.onBeginAddNonPublicDocumentToCollectionDelegate = new BeginOperationDelegate(this.OnBeginAddNonPublicDocumentToCollection);
            }
            if ((this.onEndAddNonPublicDocumentToCollectionDelegate == null)) {
                this.onEndAddNonPublicDocumentToCollectionDelegate = new EndOperationDelegate(this.OnEndAddNonPublicDocumentToCollection);
            }
            if ((this.onAddNonPublicDocumentToCollectionCompletedDelegate == null)) {
                this.onAddNonPublicDocumentToCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNonPublicDocumentToCollectionCompleted);
            }
            base.InvokeAsync(this.onBeginAddNonPublicDocumentToCollectionDelegate, new object[] {
                        collectionId,
                        documentAsXmlString,
                        token}, this.onEndAddNonPublicDocumentToCollectionDelegate, this.onAddNonPublicDocumentToCollectionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns one page of matches and reports the overall hit count through totalCount, so a
        /// caller can size its pager from a single call. The page bounds are forwarded unchanged to
        /// the service.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic[] SearchMatchInChannelWithPaging(out int totalCount, long channelId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.SearchMatchInChannelWithPaging(out totalCount, channelId, docKind, searchcontext, startIndex, endIndex, securityToken);
        }
        
        /// <summary>
        /// The Begin half takes no totalCount. The out value only becomes available from
        /// EndSearchMatchInChannelWithPaging.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSearchMatchInChannelWithPaging(long channelId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearchMatchInChannelWithPaging(channelId, docKind, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.MatchBasic[] EndSearchMatchInChannelWithPaging(out int totalCount, System.IAsyncResult result) {
            return base.Channel.EndSearchMatchInChannelWithPaging(out totalCount, result);
        }
        
        /// <summary>
        /// The six indices must mirror the array built in SearchMatchInChannelWithPagingAsync.
        /// docKind is unboxed as Nullable&lt;byte&gt;, so a null slot unpacks to "no kind" rather
        /// than throwing.
        /// </summary>
        private System.IAsyncResult OnBeginSearchMatchInChannelWithPaging(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            System.Nullable<byte> docKind = ((System.Nullable<byte>)(inValues[1]));
            Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
            int startIndex = ((int)(inValues[3]));
            int endIndex = ((int)(inValues[4]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[5]));
            return this.BeginSearchMatchInChannelWithPaging(channelId, docKind, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// totalCount is first set to default(int), which is 0, only so it has a definite value.
        /// The End call's out parameter always overwrites it before the array is built.
        /// </summary>
        private object[] OnEndSearchMatchInChannelWithPaging(System.IAsyncResult result) {
            int totalCount = this.GetDefaultValueForInitialization<int>();
            Renmevik.Library.Base.MatchBasic[] retVal = this.EndSearchMatchInChannelWithPaging(out totalCount, result);
            // totalCount sits at index 0 and the page at index 1. Anything reading e.Results by
            // position depends on this order, so keep it in step with the Completed event args.
            return new object[] {
                    totalCount,
                    retVal};
        }
        
        /// <summary>
        /// With no subscriber, both the page and the count are discarded.
        /// </summary>
        private void OnSearchMatchInChannelWithPagingCompleted(object state) {
            if ((this.SearchMatchInChannelWithPagingCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SearchMatchInChannelWithPagingCompleted(this, new SearchMatchInChannelWithPagingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SearchMatchInChannelWithPagingAsync(long channelId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.SearchMatchInChannelWithPagingAsync(channelId, docKind, searchcontext, startIndex, endIndex, securityToken, null);
        }
        
        /// <summary>
        /// Boxes the six arguments in the exact order OnBeginSearchMatchInChannelWithPaging unpacks
        /// them. Reordering parameters here without changing the indices there breaks the casts.
        /// </summary>
        public void SearchMatchInChannelWithPagingAsync(long channelId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginSearchMatchInChannelWithPagingDelegate == null)) {
                this.onBeginSearchMatchInChannelWithPagingDelegate = new BeginOperationDelegate(this.OnBeginSearchMatchInChannelWithPaging);
            }
            if ((this.onEndSearchMatchInChannelWithPagingDelegate == null)) {
                this.onEndSearchMatchInChannelWithPagingDelegate = new EndOperationDelegate(this.OnEndSearchMatchInChannelWithPaging);
            }
            if ((this.onSearchMatchInChannelWithPagingCompletedDelegate == null)) {
                this.onSearchMatchInChannelWithPagingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchMatchInChannelWithPagingCompleted);
            }
            base.InvokeAsync(this.onBeginSearchMatchInChannelWithPagingDelegate, new object[] {
                        channelId,
                        docKind,
                        searchcontext,
                        startIndex,
                        endIndex,
                        securityToken}, this.onEndSearchMatchInChannelWithPagingDelegate, this.onSearchMatchInChannelWithPagingCompletedDelegate, userState);
        }
        
        /// <summary>
        /// A separate round trip that returns only the hit count. It takes no docKind or page
        /// bounds, unlike SearchMatchInChannelWithPaging.
        /// </summary>
        public int CountSearchMatchInChannel(long channelId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.CountSearchMatchInChannel(channelId, searchcontext, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCountSearchMatchInChannel(long channelId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCountSearchMatchInChannel(channelId, searchcontext, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCountSearchMatchInChannel(System.IAsyncResult result) {
            return base.Channel.EndCountSearchMatchInChannel(result);
        }
        
        /// <summary>
        /// The indices must match the three-element array built in CountSearchMatchInChannelAsync.
        /// </summary>
        private System.IAsyncResult OnBeginCountSearchMatchInChannel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long channelId = ((long)(inValues[0]));
            Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginCountSearchMatchInChannel(channelId, searchcontext, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// The int result is boxed as the only element of Results.
        /// </summary>
        private object[] OnEndCountSearchMatchInChannel(System.IAsyncResult result) {
            int retVal = this.EndCountSearchMatchInChannel(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCountSearchMatchInChannelCompleted(object state) {
            if ((this.CountSearchMatchInChannelCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CountSearchMatchInChannelCompleted(this, new CountSearchMatchInChannelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CountSearchMatchInChannelAsync(long channelId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CountSearchMatchInChannelAsync(channelId, searchcontext, securityToken, null);
        }
        
        /// <summary>
        /// The delegates are cached per client instance. The argument order must match
        /// OnBeginCountSearchMatchInChannel.
        /// </summary>
        public void CountSearchMatchInChannelAsync(long channelId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginCountSearchMatchInChannelDelegate == null)) {
                this.onBeginCountSearchMatchInChannelDelegate = new BeginOperationDelegate(this.OnBeginCountSearchMatchInChannel);
            }
            if ((this.onEndCountSearchMatchInChannelDelegate == null)) {
                this.onEndCountSearchMatchInChannelDelegate = new EndOperationDelegate(this.OnEndCountSearchMatchInChannel);
            }
            if ((this.onCountSearchMatchInChannelCompletedDelegate == null)) {
                this.onCountSearchMatchInChannelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCountSearchMatchInChannelCompleted);
            }
            base.InvokeAsync(this.onBeginCountSearchMatchInChannelDelegate, new object[] {
                        channelId,
                        searchcontext,
                        securityToken}, this.onEndCountSearchMatchInChannelDelegate, this.onCountSearchMatchInChannelCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The collection counterpart of SearchMatchInChannelWithPaging. It returns one page of
        /// matches and reports the overall count through totalCount.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic[] SearchMatchInCollectionWithPaging(out int totalCount, long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.SearchMatchInCollectionWithPaging(out totalCount, collectionId, docKind, searchcontext, startIndex, endIndex, securityToken);
        }
        
        /// <summary>
        /// As with the channel search, totalCount is not available until
        /// EndSearchMatchInCollectionWithPaging.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSearchMatchInCollectionWithPaging(long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearchMatchInCollectionWithPaging(collectionId, docKind, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.MatchBasic[] EndSearchMatchInCollectionWithPaging(out int totalCount, System.IAsyncResult result) {
            return base.Channel.EndSearchMatchInCollectionWithPaging(out totalCount, result);
        }
        
        /// <summary>
        /// Indices 0 to 5 must mirror the array in SearchMatchInCollectionWithPagingAsync. A null
        /// docKind unboxes to an empty Nullable&lt;byte&gt;.
        /// </summary>
        private System.IAsyncResult OnBeginSearchMatchInCollectionWithPaging(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            System.Nullable<byte> docKind = ((System.Nullable<byte>)(inValues[1]));
            Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[2]));
            int startIndex = ((int)(inValues[3]));
            int endIndex = ((int)(inValues[4]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[5]));
            return this.BeginSearchMatchInCollectionWithPaging(collectionId, docKind, searchcontext, startIndex, endIndex, securityToken, callback, asyncState);
        }
        
        /// <summary>
        /// totalCount starts at 0 and is replaced by the out value from the End call.
        /// </summary>
        private object[] OnEndSearchMatchInCollectionWithPaging(System.IAsyncResult result) {
            int totalCount = this.GetDefaultValueForInitialization<int>();
            Renmevik.Library.Base.MatchBasic[] retVal = this.EndSearchMatchInCollectionWithPaging(out totalCount, result);
            // The order is count first, then the page, matching the channel variant.
            // Position-based readers of Results rely on it.
            return new object[] {
                    totalCount,
                    retVal};
        }
        
        private void OnSearchMatchInCollectionWithPagingCompleted(object state) {
            if ((this.SearchMatchInCollectionWithPagingCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SearchMatchInCollectionWithPagingCompleted(this, new SearchMatchInCollectionWithPagingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SearchMatchInCollectionWithPagingAsync(long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.SearchMatchInCollectionWithPagingAsync(collectionId, docKind, searchcontext, startIndex, endIndex, securityToken, null);
        }
        
        /// <summary>
        /// Boxes the arguments in the order OnBeginSearchMatchInCollectionWithPaging reads them,
        /// with collectionId at index 0.
        /// </summary>
        public void SearchMatchInCollectionWithPagingAsync(long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginSearchMatchInCollectionWithPagingDelegate == null)) {
                this.onBeginSearchMatchInCollectionWithPagingDelegate = new BeginOperationDelegate(this.OnBeginSearchMatchInCollectionWithPaging);
            }
            if ((this.onEndSearchMatchInCollectionWithPagingDelegate == null)) {
                this.onEndSearchMatchInCollectionWithPagingDelegate = new EndOperationDelegate(this.OnEndSearchMatchInCollectionWithPaging);
            }
            if ((this.onSearchMatchInCollectionWithPagingCompletedDelegate == null)) {
                this.onSearchMatchInCollectionWithPagingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchMatchInCollectionWithPagingCompleted);
            }
            base.InvokeAsync(this.onBeginSearchMatchInCollectionWithPagingDelegate, new object[] {
                        collectionId,
                        docKind,
                        searchcontext,
                        startIndex,
                        endIndex,
                        securityToken}, this.onEndSearchMatchInCollectionWithPagingDelegate, this.onSearchMatchInCollectionWithPagingCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns only the count for the collection search, in a separate call from the paged
        /// search.
        /// </summary>
        public int CountSearchMatchInCollection(long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.CountSearchMatchInCollection(collectionId, searchcontext, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCountSearchMatchInCollection(long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCountSearchMatchInCollection(collectionId, searchcontext, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCountSearchMatchInCollection(System.IAsyncResult result) {
            return base.Channel.EndCountSearchMatchInCollection(result);
        }
        
        /// <summary>
        /// The indices must match CountSearchMatchInCollectionAsync's array.
        /// </summary>
        private System.IAsyncResult OnBeginCountSearchMatchInCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            Renmevik.Library.Base.SearchContext searchcontext = ((Renmevik.Library.Base.SearchContext)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginCountSearchMatchInCollection(collectionId, searchcontext, securityToken, callback, asyncState);
        }
        
        private object[] OnEndCountSearchMatchInCollection(System.IAsyncResult result) {
            int retVal = this.EndCountSearchMatchInCollection(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCountSearchMatchInCollectionCompleted(object state) {
            if ((this.CountSearchMatchInCollectionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CountSearchMatchInCollectionCompleted(this, new CountSearchMatchInCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CountSearchMatchInCollectionAsync(long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.CountSearchMatchInCollectionAsync(collectionId, searchcontext, securityToken, null);
        }
        
        /// <summary>
        /// Follows the same lazy-delegate and argument-order pattern as the other Async methods.
        /// </summary>
        public void CountSearchMatchInCollectionAsync(long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginCountSearchMatchInCollectionDelegate == null)) {
                this.onBeginCountSearchMatchInCollectionDelegate = new BeginOperationDelegate(this.OnBeginCountSearchMatchInCollection);
            }
            if ((this.onEndCountSearchMatchInCollectionDelegate == null)) {
                this.onEndCountSearchMatchInCollectionDelegate = new EndOperationDelegate(this.OnEndCountSearchMatchInCollection);
            }
            if ((this.onCountSearchMatchInCollectionCompletedDelegate == null)) {
                this.onCountSearchMatchInCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCountSearchMatchInCollectionCompleted);
            }
            base.InvokeAsync(this.onBeginCountSearchMatchInCollectionDelegate, new object[] {
                        collectionId,
                        searchcontext,
                        securityToken}, this.onEndCountSearchMatchInCollectionDelegate, this.onCountSearchMatchInCollectionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The id array is forwarded as given. Empty, null and duplicate ids are left to the
        /// service, and nothing here checks the result against the requested ids.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic[] GetDocumentInfoList(long[] docIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetDocumentInfoList(docIdList, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDocumentInfoList(long[] docIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDocumentInfoList(docIdList, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.MatchBasic[] EndGetDocumentInfoList(System.IAsyncResult result) {
            return base.Channel.EndGetDocumentInfoList(result);
        }
        
        /// <summary>
        /// A single long[] occupies slot 0 as one object, not one slot per id, so the cast takes
        /// the whole array.
        /// </summary>
        private System.IAsyncResult OnBeginGetDocumentInfoList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long[] docIdList = ((long[])(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetDocumentInfoList(docIdList, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetDocumentInfoList(System.IAsyncResult result) {
            Renmevik.Library.Base.MatchBasic[] retVal = this.EndGetDocumentInfoList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDocumentInfoListCompleted(object state) {
            if ((this.GetDocumentInfoListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetDocumentInfoListCompleted(this, new GetDocumentInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDocumentInfoListAsync(long[] docIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetDocumentInfoListAsync(docIdList, securityToken, null);
        }
        
        /// <summary>
        /// docIdList is placed in the argument array by reference. Changing its contents before the
        /// call is sent may change what is sent.
        /// </summary>
        public void GetDocumentInfoListAsync(long[] docIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetDocumentInfoListDelegate == null)) {
                this.onBeginGetDocumentInfoListDelegate = new BeginOperationDelegate(this.OnBeginGetDocumentInfoList);
            }
            if ((this.onEndGetDocumentInfoListDelegate == null)) {
                this.onEndGetDocumentInfoListDelegate = new EndOperationDelegate(this.OnEndGetDocumentInfoList);
            }
            if ((this.onGetDocumentInfoListCompletedDelegate == null)) {
                this.onGetDocumentInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDocumentInfoListCompleted);
            }
            base.InvokeAsync(this.onBeginGetDocumentInfoListDelegate, new object[] {
                        docIdList,
                        securityToken}, this.onEndGetDocumentInfoListDelegate, this.onGetDocumentInfoListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards to the channel. A missing collection or a rejected token is reported by the
        /// service, either as a result or as a fault.
        /// </summary>
        public Renmevik.Library.Base.CollectionBasic GetCollectionInfo(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetCollectionInfo(collectionId, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCollectionInfo(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCollectionInfo(collectionId, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.CollectionBasic EndGetCollectionInfo(System.IAsyncResult result) {
            return base.Channel.EndGetCollectionInfo(result);
        }
        
        /// <summary>
        /// The indices must match GetCollectionInfoAsync's two-element array.
        /// </summary>
        private System.IAsyncResult OnBeginGetCollectionInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long collectionId = ((long)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginGetCollectionInfo(collectionId, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetCollectionInfo(System.IAsyncResult result) {
            Renmevik.Library.Base.CollectionBasic retVal = this.EndGetCollectionInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCollectionInfoCompleted(object state) {
            if ((this.GetCollectionInfoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCollectionInfoCompleted(this, new GetCollectionInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCollectionInfoAsync(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetCollectionInfoAsync(collectionId, securityToken, null);
        }
        
        /// <summary>
        /// The delegates are created once and reused. Arguments are boxed in the order
        /// OnBeginGetCollectionInfo unpacks them.
        /// </summary>
        public void GetCollectionInfoAsync(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
            if ((this.onBeginGetCollectionInfoDelegate == null)) {
                this.onBeginGetCollectionInfoDelegate = new BeginOperationDelegate(this.OnBeginGetCollectionInfo);
            }
            if ((this.onEndGetCollectionInfoDelegate == null)) {
                this.onEndGetCollectionInfoDelegate = new EndOperationDelegate(this.OnEndGetCollectionInfo);
            }
            if ((this.onGetCollectionInfoCompletedDelegate == null)) {
                this.onGetCollectionInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCollectionInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetCollectionInfoDelegate, new object[] {
                        collectionId,
                        securityToken}, this.onEndGetCollectionInfoDelegate, this.onGetCollectionInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// excludeCommentSegmentType is passed straight through. Any filtering of segment types
        /// happens on the service side, not in this client.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.KeywordListWithId[] GetSegmentKeywordListWithIdList(long matchId, bool excludeCommentSegmentType, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            return base.Channel.GetSegmentKeywordListWithIdList(matchId, excludeCommentSegmentType, securityToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSegmentKeywordListWithIdList(long matchId, bool excludeCommentSegmentType, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSegmentKeywordListWithIdList(matchId, excludeCommentSegmentType, securityToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.KeywordListWithId[] EndGetSegmentKeywordListWithIdList(System.IAsyncResult result) {
            return base.Channel.EndGetSegmentKeywordListWithIdList(result);
        }
        
        /// <summary>
        /// A bool is boxed and unboxed here, so the slot must hold a bool and never null.
        /// </summary>
        private System.IAsyncResult OnBeginGetSegmentKeywordListWithIdList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long matchId = ((long)(inValues[0]));
            bool excludeCommentSegmentType = ((bool)(inValues[1]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginGetSegmentKeywordListWithIdList(matchId, excludeCommentSegmentType, securityToken, callback, asyncState);
        }
        
        private object[] OnEndGetSegmentKeywordListWithIdList(System.IAsyncResult result) {
            Renmevik.LibraryCore.WebServices.KeywordListWithId[] retVal = this.EndGetSegmentKeywordListWithIdList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSegmentKeywordListWithIdListCompleted(object state) {
            if ((this.GetSegmentKeywordListWithIdListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSegmentKeywordListWithIdListCompleted(this, new GetSegmentKeywordListWithIdListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes null as userState to the full overload.
        /// </summary>
        public void GetSegmentKeywordListWithIdListAsync(long matchId, bool excludeCommentSegmentType, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
            this.GetSegmentKeywordListWithIdListAsync(matchId, excludeCommentSegmentType, securityToken, null);
        }
    }
}
