/*
 * Wraps the remote security service with three ways to call each operation: a blocking call, a
 * Begin/End pair, and an event-based Async call. The blocking and Begin/End methods forward
 * straight to the channel that ClientBase builds. The Async methods pass their typed arguments in
 * an object array to ClientBase.InvokeAsync. InvokeAsync calls the private OnBegin method to
 * unpack them and start the Begin call, then the OnEnd method to wrap the result in a one-element
 * array. It then posts the OnCompleted method to the caller's synchronization context, where the
 * outcome becomes a typed event. The three delegates each operation needs are created on first use
 * and kept in fields for later calls.
 */
namespace Renmevik.DCPSecurity.Base {
    using System.ServiceModel;
    
    
    public partial class JalveTraServiceClient : System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>, Renmevik.DCPSecurity.Base.IJalveTraService {
        
        /// <summary>
        /// Starts CreatePersonalAccess without blocking, and the outcome arrives through the
        /// completed delegate rather than a return value. The request goes at index 0 and the token
        /// at index 1 of the argument array. The begin handler receives them only by position, so
        /// this order is the contract between the two.
        /// </summary>
        public void CreatePersonalAccessAsync(CreatePersonalAccessRequest personalAccessRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            // Each delegate is built once per client instance and cached. The null check means the
            // first call allocates it and every later call reuses the same delegate.
            if ((this.onBeginCreatePersonalAccessDelegate == null)) {
                this.onBeginCreatePersonalAccessDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginCreatePersonalAccess);
            }
            if ((this.onEndCreatePersonalAccessDelegate == null)) {
                this.onEndCreatePersonalAccessDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndCreatePersonalAccess);
            }
            // ClientBase posts a SendOrPostCallback to the synchronization context captured when
            // InvokeAsync was called. The completion handler therefore runs there, for example on
            // the UI thread that started the call.
            if ((this.onCreatePersonalAccessCompletedDelegate == null)) {
                this.onCreatePersonalAccessCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreatePersonalAccessCompleted);
            }
            // InvokeAsync returns at once. It calls the begin delegate with the array, calls the
            // end delegate when the reply arrives, and then posts the completion callback with
            // userState echoed back so overlapping calls can be told apart.
            base.InvokeAsync(this.onBeginCreatePersonalAccessDelegate, new object[] {
                        personalAccessRequest,
                        token}, this.onEndCreatePersonalAccessDelegate, this.onCreatePersonalAccessCompletedDelegate, userState);
        }

		/// <summary>
		/// Blocks the calling thread until the service replies. A service fault or transport
		/// failure surfaces as an exception thrown from here, not as a null result.
		/// </summary>
		public UserCollectionRights GetUserCollectionRights(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			return base.Channel.GetUserCollectionRights(collectionId, securityToken);
		}
		/// <summary>
		/// EditorBrowsable Advanced hides the Begin/End pair from default IntelliSense listings.
		/// They stay public, and the event-based path calls into them through
		/// OnBeginGetUserCollectionRights.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetUserCollectionRights(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
			// Returns an IAsyncResult immediately. The callback runs once the reply is ready, and
			// asyncState is carried on the result unchanged.
			return base.Channel.BeginGetUserCollectionRights(collectionId, securityToken, callback, asyncState);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public UserCollectionRights EndGetUserCollectionRights(System.IAsyncResult result) {
			// Needs the IAsyncResult from the matching Begin call. It waits if that call has not
			// finished and rethrows any error the call produced.
			return base.Channel.EndGetUserCollectionRights(result);
		}
		/// <summary>
		/// Turns InvokeAsync's untyped arguments back into the typed Begin call. inValues is the
		/// array built in GetUserCollectionRightsAsync, so index 0 is the collection id and index 1
		/// is the token.
		/// </summary>
		private System.IAsyncResult OnBeginGetUserCollectionRights(object[] inValues, System.AsyncCallback callback, object asyncState) {
			// This is an unbox and needs exactly a boxed long. The Async method supplies one
			// because its parameter is long, but a boxed int placed at this index would throw
			// InvalidCastException.
			long collectionId = ((long)(inValues[0]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
			return this.BeginGetUserCollectionRights(collectionId, securityToken, callback, asyncState);
		}

		/// <summary>
		/// InvokeAsync carries results only as object[], so the single typed result is wrapped in a
		/// one-element array. The completed handler passes this array on as e.Results.
		/// </summary>
		private object[] OnEndGetUserCollectionRights(System.IAsyncResult result) {
			UserCollectionRights retVal = this.EndGetUserCollectionRights(result);
			return new object[] {
					retVal};
		}
		/// <summary>
		/// Runs on the context InvokeAsync captured. state is the InvokeAsyncCompletedEventArgs
		/// built by ClientBase, holding the OnEnd array, any exception, the cancel flag and the
		/// caller's userState.
		/// </summary>
		private void OnGetUserCollectionRightsCompleted(object state) {
            // With no subscriber, the outcome is dropped without notice, and that includes any
            // Error. Handlers attached before calling GetUserCollectionRightsAsync are the ones
            // that see it.
            if ((this.GetUserCollectionRightsCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
                // When the end call threw, Error holds the exception and Results is null. Handlers
                // should therefore check Error before reading the rights from the typed args.
                this.GetUserCollectionRightsCompleted(this, new GetUserCollectionRightsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
		/// <summary>
		/// Convenience overload that passes a null userState. Overlapping calls made this way raise
		/// completion events that carry nothing to tell them apart.
		/// </summary>
		public void GetUserCollectionRightsAsync(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			this.GetUserCollectionRightsAsync(collectionId, securityToken, null);
		}
		/// <summary>
		/// Full form of the event-based call. It returns once the request is queued, and its result
		/// is reported only through GetUserCollectionRightsCompleted.
		/// </summary>
		public void GetUserCollectionRightsAsync(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
			if ((this.onBeginGetUserCollectionRightsDelegate == null)) {
				this.onBeginGetUserCollectionRightsDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginGetUserCollectionRights);
			}
			if ((this.onEndGetUserCollectionRightsDelegate == null)) {
				this.onEndGetUserCollectionRightsDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndGetUserCollectionRights);
			}
			if ((this.onGetUserCollectionRightsCompletedDelegate == null)) {
				this.onGetUserCollectionRightsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserCollectionRightsCompleted);
			}
			// The array order, collectionId then securityToken, is what
			// OnBeginGetUserCollectionRights reads at indices 0 and 1. Reordering one side without
			// the other makes its casts fail.
			base.InvokeAsync(this.onBeginGetUserCollectionRightsDelegate, new object[] {
						collectionId,
						securityToken}, this.onEndGetUserCollectionRightsDelegate, this.onGetUserCollectionRightsCompletedDelegate, userState);
		}

		/// <summary>
		/// Passes the index pair, sort choice and token through unchanged. No range check happens
		/// on this side, so any limits on startIndex and endIndex are enforced by the service or
		/// not at all.
		/// </summary>
		public ChannelAndCollectionAccessInfo[] GetMySubscriptions(int startIndex, int endIndex, ChannelAndCollectionAccessInfo.SortEnum sort, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			return base.Channel.GetMySubscriptions(startIndex, endIndex, sort, securityToken);
		}
		/// <summary>
		/// Begin half of the pair, hidden from default IntelliSense. OnBeginGetMySubscriptions
		/// calls it with the four values unpacked from the InvokeAsync array.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetMySubscriptions(int startIndex, int endIndex, ChannelAndCollectionAccessInfo.SortEnum sort, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginGetMySubscriptions(startIndex, endIndex, sort, securityToken, callback, asyncState);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public ChannelAndCollectionAccessInfo[] EndGetMySubscriptions(System.IAsyncResult result) {
			// Returns the deserialized array of access info from the reply, or rethrows whatever
			// the call failed with.
			return base.Channel.EndGetMySubscriptions(result);
		}
		/// <summary>
		/// Four positions to unpack, matching the array built in GetMySubscriptionsAsync:
		/// startIndex at 0, endIndex at 1, sort at 2 and the token at 3.
		/// </summary>
		private System.IAsyncResult OnBeginGetMySubscriptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
			int startIndex = ((int)(inValues[0]));
			int endIndex = ((int)(inValues[1]));
			// An unbox of the enum value that the Async method placed at index 2.
			ChannelAndCollectionAccessInfo.SortEnum sort = ((ChannelAndCollectionAccessInfo.SortEnum)(inValues[2]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[3]));
			return this.BeginGetMySubscriptions(startIndex, endIndex, sort, securityToken, callback, asyncState);
		}

		/// <summary>
		/// Whether the reply is an empty list or null, it travels as the single element here. The
		/// wrapping array itself always has length one.
		/// </summary>
		private object[] OnEndGetMySubscriptions(System.IAsyncResult result) {
			ChannelAndCollectionAccessInfo[] retVal = this.EndGetMySubscriptions(result);
			return new object[] {
					retVal};
		}
		/// <summary>
		/// Raises GetMySubscriptionsCompleted only when a handler is attached, and builds the typed
		/// args from the results, error, cancel flag and userState that ClientBase collected.
		/// </summary>
		private void OnGetMySubscriptionsCompleted(object state) {
			if ((this.GetMySubscriptionsCompleted != null)) {
				System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
				this.GetMySubscriptionsCompleted(this, new GetMySubscriptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		/// <summary>
		/// Overload with a null userState, forwarding to the five-argument form below.
		/// </summary>
		public void GetMySubscriptionsAsync(int startIndex, int endIndex, ChannelAndCollectionAccessInfo.SortEnum sort, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			this.GetMySubscriptionsAsync(startIndex, endIndex, sort, securityToken, null);
		}
		public void GetMySubscriptionsAsync(int startIndex, int endIndex, ChannelAndCollectionAccessInfo.SortEnum sort, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
			// The three cached delegates for this operation are separate from the other
			// operations' fields, so each operation keeps its own set.
			if ((this.onBeginGetMySubscriptionsDelegate == null)) {
				this.onBeginGetMySubscriptionsDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginGetMySubscriptions);
			}
			if ((this.onEndGetMySubscriptionsDelegate == null)) {
				this.onEndGetMySubscriptionsDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndGetMySubscriptions);
			}
			if ((this.onGetMySubscriptionsCompletedDelegate == null)) {
				this.onGetMySubscriptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMySubscriptionsCompleted);
			}
			// startIndex and endIndex are both int, so swapping their places in this array would
			// still pass the casts in OnBeginGetMySubscriptions. The service would then silently
			// receive the pair reversed, which is why this order must stay in step with the index
			// reads there.
			base.InvokeAsync(this.onBeginGetMySubscriptionsDelegate, new object[] {
						startIndex,
						endIndex,
						sort,
						securityToken}, this.onEndGetMySubscriptionsDelegate, this.onGetMySubscriptionsCompletedDelegate, userState);
		}

		/// <summary>
		/// Returns the ChannelBasic deserialized from the reply. What an unknown channel id yields
		/// is decided by the service, not here.
		/// </summary>
		public Renmevik.Library.Base.ChannelBasic GetChannelInfo(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			return base.Channel.GetChannelInfo(channelId, securityToken);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetChannelInfo(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
			// Forwards to the channel's asynchronous Begin operation, and callback fires on
			// completion, not on the caller's context.
			return base.Channel.BeginGetChannelInfo(channelId, securityToken, callback, asyncState);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Renmevik.Library.Base.ChannelBasic EndGetChannelInfo(System.IAsyncResult result) {
			return base.Channel.EndGetChannelInfo(result);
		}
		/// <summary>
		/// Index 0 holds the channel id as a boxed long and index 1 holds the token, matching
		/// GetChannelInfoAsync.
		/// </summary>
		private System.IAsyncResult OnBeginGetChannelInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
			long channelId = ((long)(inValues[0]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
			return this.BeginGetChannelInfo(channelId, securityToken, callback, asyncState);
		}

		/// <summary>
		/// Wraps the ChannelBasic, null or not, as the only element of the result array.
		/// </summary>
		private object[] OnEndGetChannelInfo(System.IAsyncResult result) {
			Renmevik.Library.Base.ChannelBasic retVal = this.EndGetChannelInfo(result);
			return new object[] {
					retVal};
		}
		/// <summary>
		/// Completion step for GetChannelInfoAsync, reached only through the cached
		/// SendOrPostCallback.
		/// </summary>
		private void OnGetChannelInfoCompleted(object state) {
			if ((this.GetChannelInfoCompleted != null)) {
				System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
				this.GetChannelInfoCompleted(this, new GetChannelInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		/// <summary>
		/// Starts the channel lookup with no userState. The result reaches only
		/// GetChannelInfoCompleted subscribers.
		/// </summary>
		public void GetChannelInfoAsync(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			this.GetChannelInfoAsync(channelId, securityToken, null);
		}
		public void GetChannelInfoAsync(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
			if ((this.onBeginGetChannelInfoDelegate == null)) {
				this.onBeginGetChannelInfoDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginGetChannelInfo);
			}
			if ((this.onEndGetChannelInfoDelegate == null)) {
				this.onEndGetChannelInfoDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndGetChannelInfo);
			}
			if ((this.onGetChannelInfoCompletedDelegate == null)) {
				this.onGetChannelInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChannelInfoCompleted);
			}
			// channelId and securityToken go in the order OnBeginGetChannelInfo unpacks them.
			base.InvokeAsync(this.onBeginGetChannelInfoDelegate, new object[] {
						channelId,
						securityToken}, this.onEndGetChannelInfoDelegate, this.onGetChannelInfoCompletedDelegate, userState);
		}

		/// <summary>
		/// Takes two ids of the same type, collectionId first and matchId second. Because both are
		/// long, passing them in the wrong order still compiles.
		/// </summary>
		public Renmevik.Library.Base.MDSceneBasic[] GetSceneListForDocument(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			return base.Channel.GetSceneListForDocument(collectionId, matchId, securityToken);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetSceneListForDocument(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
			// Begin form of the scene list query, and asyncState comes back on the IAsyncResult
			// for the callback to use.
			return base.Channel.BeginGetSceneListForDocument(collectionId, matchId, securityToken, callback, asyncState);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Renmevik.Library.Base.MDSceneBasic[] EndGetSceneListForDocument(System.IAsyncResult result) {
			return base.Channel.EndGetSceneListForDocument(result);
		}
		/// <summary>
		/// Both ids are longs, so exchanging indices 0 and 1 would unbox without error and send the
		/// ids reversed. The order must match GetSceneListForDocumentAsync.
		/// </summary>
		private System.IAsyncResult OnBeginGetSceneListForDocument(object[] inValues, System.AsyncCallback callback, object asyncState) {
			long collectionId = ((long)(inValues[0]));
			long matchId = ((long)(inValues[1]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
			return this.BeginGetSceneListForDocument(collectionId, matchId, securityToken, callback, asyncState);
		}

		/// <summary>
		/// Puts the scene array into a one-element object array for InvokeAsync.
		/// </summary>
		private object[] OnEndGetSceneListForDocument(System.IAsyncResult result) {
			Renmevik.Library.Base.MDSceneBasic[] retVal = this.EndGetSceneListForDocument(result);
			return new object[] {
					retVal};
		}
		/// <summary>
		/// Raises GetSceneListForDocumentCompleted, if subscribed, on the context captured by
		/// InvokeAsync.
		/// </summary>
		private void OnGetSceneListForDocumentCompleted(object state) {
			if ((this.GetSceneListForDocumentCompleted != null)) {
				System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
				this.GetSceneListForDocumentCompleted(this, new GetSceneListForDocumentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		/// <summary>
		/// Null userState overload, forwarding to the four-argument form.
		/// </summary>
		public void GetSceneListForDocumentAsync(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			this.GetSceneListForDocumentAsync(collectionId, matchId, securityToken, null);
		}
		public void GetSceneListForDocumentAsync(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
			if ((this.onBeginGetSceneListForDocumentDelegate == null)) {
				this.onBeginGetSceneListForDocumentDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginGetSceneListForDocument);
			}
			if ((this.onEndGetSceneListForDocumentDelegate == null)) {
				this.onEndGetSceneListForDocumentDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndGetSceneListForDocument);
			}
			if ((this.onGetSceneListForDocumentCompletedDelegate == null)) {
				this.onGetSceneListForDocumentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSceneListForDocumentCompleted);
			}
			// Packs collectionId, matchId and the token in the order
			// OnBeginGetSceneListForDocument reads them: indices 0, 1 and 2.
			base.InvokeAsync(this.onBeginGetSceneListForDocumentDelegate, new object[] {
						collectionId,
						matchId,
						securityToken}, this.onEndGetSceneListForDocumentDelegate, this.onGetSceneListForDocumentCompletedDelegate, userState);
		}

		/// <summary>
		/// Same argument shape as the scene list query, but it asks for the segment list. The two
		/// long ids must stay in collectionId, matchId order.
		/// </summary>
		public Renmevik.Library.Base.SegmentBasic[] GetSegmentListForDocument(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			return base.Channel.GetSegmentListForDocument(collectionId, matchId, securityToken);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetSegmentListForDocument(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
			// Forwards the Begin call unchanged. End must later be called with the returned
			// IAsyncResult to collect the segments.
			return base.Channel.BeginGetSegmentListForDocument(collectionId, matchId, securityToken, callback, asyncState);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Renmevik.Library.Base.SegmentBasic[] EndGetSegmentListForDocument(System.IAsyncResult result) {
			return base.Channel.EndGetSegmentListForDocument(result);
		}
		/// <summary>
		/// Reads collectionId at index 0, matchId at index 1 and the token at index 2. A swap of
		/// the two longs would not fail here.
		/// </summary>
		private System.IAsyncResult OnBeginGetSegmentListForDocument(object[] inValues, System.AsyncCallback callback, object asyncState) {
			long collectionId = ((long)(inValues[0]));
			long matchId = ((long)(inValues[1]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
			return this.BeginGetSegmentListForDocument(collectionId, matchId, securityToken, callback, asyncState);
		}

		/// <summary>
		/// The segment array becomes the sole element of the results handed to the completed
		/// handler.
		/// </summary>
		private object[] OnEndGetSegmentListForDocument(System.IAsyncResult result) {
			Renmevik.Library.Base.SegmentBasic[] retVal = this.EndGetSegmentListForDocument(result);
			return new object[] {
					retVal};
		}
		/// <summary>
		/// No subscriber means the segment list and any Error are discarded.
		/// </summary>
		private void OnGetSegmentListForDocumentCompleted(object state) {
			if ((this.GetSegmentListForDocumentCompleted != null)) {
				System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
				this.GetSegmentListForDocumentCompleted(this, new GetSegmentListForDocumentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		/// <summary>
		/// Starts the segment list query without a userState.
		/// </summary>
		public void GetSegmentListForDocumentAsync(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			this.GetSegmentListForDocumentAsync(collectionId, matchId, securityToken, null);
		}
		public void GetSegmentListForDocumentAsync(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
			if ((this.onBeginGetSegmentListForDocumentDelegate == null)) {
				this.onBeginGetSegmentListForDocumentDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginGetSegmentListForDocument);
			}
			if ((this.onEndGetSegmentListForDocumentDelegate == null)) {
				this.onEndGetSegmentListForDocumentDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndGetSegmentListForDocument);
			}
			if ((this.onGetSegmentListForDocumentCompletedDelegate == null)) {
				this.onGetSegmentListForDocumentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentListForDocumentCompleted);
			}
			// Argument order here is the contract with OnBeginGetSegmentListForDocument.
			base.InvokeAsync(this.onBeginGetSegmentListForDocumentDelegate, new object[] {
						collectionId,
						matchId,
						securityToken}, this.onEndGetSegmentListForDocumentDelegate, this.onGetSegmentListForDocumentCompletedDelegate, userState);
		}

		/// <summary>
		/// Unlike the document list calls, the first id here is poolId. It is still a long, so it
		/// is not interchangeable with matchId only by convention.
		/// </summary>
		public Renmevik.Library.Base.MatchExtended GetMatchExtendedInfo(long poolId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			return base.Channel.GetMatchExtendedInfo(poolId, matchId, securityToken);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetMatchExtendedInfo(long poolId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
			// Begin form of the extended match lookup, forwarded straight to the channel.
			return base.Channel.BeginGetMatchExtendedInfo(poolId, matchId, securityToken, callback, asyncState);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Renmevik.Library.Base.MatchExtended EndGetMatchExtendedInfo(System.IAsyncResult result) {
			return base.Channel.EndGetMatchExtendedInfo(result);
		}
		/// <summary>
		/// poolId at index 0, matchId at index 1 and the token at index 2, as packed by
		/// GetMatchExtendedInfoAsync.
		/// </summary>
		private System.IAsyncResult OnBeginGetMatchExtendedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
			long poolId = ((long)(inValues[0]));
			long matchId = ((long)(inValues[1]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
			return this.BeginGetMatchExtendedInfo(poolId, matchId, securityToken, callback, asyncState);
		}

		/// <summary>
		/// Wraps the MatchExtended result so InvokeAsync can carry it as object[].
		/// </summary>
		private object[] OnEndGetMatchExtendedInfo(System.IAsyncResult result) {
			Renmevik.Library.Base.MatchExtended retVal = this.EndGetMatchExtendedInfo(result);
			return new object[] {
					retVal};
		}
		/// <summary>
		/// Completion step that turns ClientBase's generic args into
		/// GetMatchExtendedInfoCompletedEventArgs.
		/// </summary>
		private void OnGetMatchExtendedInfoCompleted(object state) {
			if ((this.GetMatchExtendedInfoCompleted != null)) {
				System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
				this.GetMatchExtendedInfoCompleted(this, new GetMatchExtendedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		/// <summary>
		/// Null userState overload for the extended match lookup.
		/// </summary>
		public void GetMatchExtendedInfoAsync(long poolId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			this.GetMatchExtendedInfoAsync(poolId, matchId, securityToken, null);
		}
		public void GetMatchExtendedInfoAsync(long poolId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
			if ((this.onBeginGetMatchExtendedInfoDelegate == null)) {
				this.onBeginGetMatchExtendedInfoDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginGetMatchExtendedInfo);
			}
			if ((this.onEndGetMatchExtendedInfoDelegate == null)) {
				this.onEndGetMatchExtendedInfoDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndGetMatchExtendedInfo);
			}
			if ((this.onGetMatchExtendedInfoCompletedDelegate == null)) {
				this.onGetMatchExtendedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMatchExtendedInfoCompleted);
			}
			// poolId must come before matchId here, matching the reads in
			// OnBeginGetMatchExtendedInfo. Both are long, so a mismatch would go unnoticed.
			base.InvokeAsync(this.onBeginGetMatchExtendedInfoDelegate, new object[] {
						poolId,
						matchId,
						securityToken}, this.onEndGetMatchExtendedInfoDelegate, this.onGetMatchExtendedInfoCompletedDelegate, userState);
		}

		/// <summary>
		/// Looks up one scene by sceneId within collectionId and blocks until the SceneExtended
		/// arrives or an exception is thrown.
		/// </summary>
		public Renmevik.Library.Base.SceneExtended GetSceneExtendedInfo(long collectionId, long sceneId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			return base.Channel.GetSceneExtendedInfo(collectionId, sceneId, securityToken);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetSceneExtendedInfo(long collectionId, long sceneId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
			// Forwards to the channel's Begin operation for the scene lookup.
			return base.Channel.BeginGetSceneExtendedInfo(collectionId, sceneId, securityToken, callback, asyncState);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Renmevik.Library.Base.SceneExtended EndGetSceneExtendedInfo(System.IAsyncResult result) {
			return base.Channel.EndGetSceneExtendedInfo(result);
		}
		/// <summary>
		/// collectionId at index 0, sceneId at index 1 and the token at index 2, matching
		/// GetSceneExtendedInfoAsync.
		/// </summary>
		private System.IAsyncResult OnBeginGetSceneExtendedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
			long collectionId = ((long)(inValues[0]));
			long sceneId = ((long)(inValues[1]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
			return this.BeginGetSceneExtendedInfo(collectionId, sceneId, securityToken, callback, asyncState);
		}

		/// <summary>
		/// Places the SceneExtended result as the only entry of the returned array.
		/// </summary>
		private object[] OnEndGetSceneExtendedInfo(System.IAsyncResult result) {
			Renmevik.Library.Base.SceneExtended retVal = this.EndGetSceneExtendedInfo(result);
			return new object[] {
					retVal};
		}
		/// <summary>
		/// Reports the scene lookup outcome to GetSceneExtendedInfoCompleted handlers, if any are
		/// attached.
		/// </summary>
		private void OnGetSceneExtendedInfoCompleted(object state) {
			if ((this.GetSceneExtendedInfoCompleted != null)) {
				System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
				this.GetSceneExtendedInfoCompleted(this, new GetSceneExtendedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		/// <summary>
		/// Starts the scene lookup with a null userState.
		/// </summary>
		public void GetSceneExtendedInfoAsync(long collectionId, long sceneId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			this.GetSceneExtendedInfoAsync(collectionId, sceneId, securityToken, null);
		}
		public void GetSceneExtendedInfoAsync(long collectionId, long sceneId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
			if ((this.onBeginGetSceneExtendedInfoDelegate == null)) {
				this.onBeginGetSceneExtendedInfoDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginGetSceneExtendedInfo);
			}
			if ((this.onEndGetSceneExtendedInfoDelegate == null)) {
				this.onEndGetSceneExtendedInfoDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndGetSceneExtendedInfo);
			}
			if ((this.onGetSceneExtendedInfoCompletedDelegate == null)) {
				this.onGetSceneExtendedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSceneExtendedInfoCompleted);
			}
			// The order collectionId, sceneId, securityToken must match the index reads in
			// OnBeginGetSceneExtendedInfo.
			base.InvokeAsync(this.onBeginGetSceneExtendedInfoDelegate, new object[] {
						collectionId,
						sceneId,
						securityToken}, this.onEndGetSceneExtendedInfoDelegate, this.onGetSceneExtendedInfoCompletedDelegate, userState);
		}

		/// <summary>
		/// The only lookup here keyed by a single id with no collection or pool id beside it.
		/// </summary>
		public Renmevik.Library.Base.MDSegmentExtended GetSegmentExtendedInfo(long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			return base.Channel.GetSegmentExtendedInfo(segmentId, securityToken);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetSegmentExtendedInfo(long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
			// Begin form of the segment lookup, taking one long id plus the token.
			return base.Channel.BeginGetSegmentExtendedInfo(segmentId, securityToken, callback, asyncState);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Renmevik.Library.Base.MDSegmentExtended EndGetSegmentExtendedInfo(System.IAsyncResult result) {
			return base.Channel.EndGetSegmentExtendedInfo(result);
		}
		/// <summary>
		/// Two positions only: segmentId at index 0 and the token at index 1.
		/// </summary>
		private System.IAsyncResult OnBeginGetSegmentExtendedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
			long segmentId = ((long)(inValues[0]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
			return this.BeginGetSegmentExtendedInfo(segmentId, securityToken, callback, asyncState);
		}

		/// <summary>
		/// Wraps the MDSegmentExtended result for InvokeAsync.
		/// </summary>
		private object[] OnEndGetSegmentExtendedInfo(System.IAsyncResult result) {
			Renmevik.Library.Base.MDSegmentExtended retVal = this.EndGetSegmentExtendedInfo(result);
			return new object[] {
					retVal};
		}
		/// <summary>
		/// Raises GetSegmentExtendedInfoCompleted on the captured context when subscribed.
		/// </summary>
		private void OnGetSegmentExtendedInfoCompleted(object state) {
			if ((this.GetSegmentExtendedInfoCompleted != null)) {
				System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
				this.GetSegmentExtendedInfoCompleted(this, new GetSegmentExtendedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		/// <summary>
		/// Null userState overload for the segment lookup.
		/// </summary>
		public void GetSegmentExtendedInfoAsync(long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			this.GetSegmentExtendedInfoAsync(segmentId, securityToken, null);
		}
		public void GetSegmentExtendedInfoAsync(long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, object userState) {
			if ((this.onBeginGetSegmentExtendedInfoDelegate == null)) {
				this.onBeginGetSegmentExtendedInfoDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.BeginOperationDelegate(this.OnBeginGetSegmentExtendedInfo);
			}
			if ((this.onEndGetSegmentExtendedInfoDelegate == null)) {
				this.onEndGetSegmentExtendedInfoDelegate = new System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.EndOperationDelegate(this.OnEndGetSegmentExtendedInfo);
			}
			if ((this.onGetSegmentExtendedInfoCompletedDelegate == null)) {
				this.onGetSegmentExtendedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentExtendedInfoCompleted);
			}
			// segmentId then securityToken, the order OnBeginGetSegmentExtendedInfo unboxes them
			// in.
			base.InvokeAsync(this.onBeginGetSegmentExtendedInfoDelegate, new object[] {
						segmentId,
						securityToken}, this.onEndGetSegmentExtendedInfoDelegate, this.onGetSegmentExtendedInfoCompletedDelegate, userState);
		}

		/// <summary>
		/// Blocking query for a channel's upload status, forwarded straight to the channel proxy.
		/// </summary>
		public ChannelUploadStatus GetChannelUploadStatus(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			return base.Channel.GetChannelUploadStatus(channelId, securityToken);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetChannelUploadStatus(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState) {
			// Begin form of the upload status query.
			return base.Channel.BeginGetChannelUploadStatus(channelId, securityToken, callback, asyncState);
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public ChannelUploadStatus EndGetChannelUploadStatus(System.IAsyncResult result) {
			return base.Channel.EndGetChannelUploadStatus(result);
		}
		/// <summary>
		/// channelId at index 0 as a boxed long and the token at index 1.
		/// </summary>
		private System.IAsyncResult OnBeginGetChannelUploadStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
			long channelId = ((long)(inValues[0]));
			Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
			return this.BeginGetChannelUploadStatus(channelId, securityToken, callback, asyncState);
		}

		/// <summary>
		/// Wraps the ChannelUploadStatus result in a one-element array.
		/// </summary>
		private object[] OnEndGetChannelUploadStatus(System.IAsyncResult result) {
			ChannelUploadStatus retVal = this.EndGetChannelUploadStatus(result);
			return new object[] {
					retVal};
		}
		/// <summary>
		/// Builds GetChannelUploadStatusCompletedEventArgs from ClientBase's outcome, and only when
		/// a handler is attached.
		/// </summary>
		private void OnGetChannelUploadStatusCompleted(object state) {
			if ((this.GetChannelUploadStatusCompleted != null)) {
				System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.DCPSecurity.Base.IJalveTraService>.InvokeAsyncCompletedEventArgs)(state));
				this.GetChannelUploadStatusCompleted(this, new GetChannelUploadStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		/// <summary>
		/// Starts the upload status query with a null userState, so completion goes only to
		/// GetChannelUploadStatusCompleted subscribers.
		/// </summary>
		public void GetChannelUploadStatusAsync(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken) {
			this.GetChannelUploadStatusAsync(channelId, securityToken, null);
		}
	}
}
