/*
 * Provides the event-based asynchronous calls for the channel, collection and match lookups of the
 * web player data service, plus the favorite check, on top of each operation's Begin/End pair. For
 * each operation, a public XxxAsync method packs its arguments into an object array and hands
 * three cached delegates to ClientBase.InvokeAsync. InvokeAsync calls the OnBegin delegate, which
 * unpacks the array by position and starts the call through the explicit interface Begin method on
 * base.Channel. It then calls the OnEnd delegate, which finishes the call and wraps its result in
 * a one-element array. The completion callback is posted through the synchronization context
 * captured when InvokeAsync ran, and it raises the matching Completed event with the results,
 * error, cancel flag and user state. The argument order in each packing array must match the
 * indices read in the matching OnBegin method.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;

namespace Renmevik.Library.Web {
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF {

		#region GetChannelInfo

        /// <summary>
        /// InvokeAsync posts this callback once the call has finished. The state argument is the
        /// InvokeAsyncCompletedEventArgs it built, which holds the results array from the end step,
        /// any exception caught during the call, the cancel flag and the caller's userState.
        /// </summary>
        private void OnGetChannelInfoCompleted(object state) {
            // If no handler is attached, the result is dropped without notice, and so is any
            // error. InvokeAsync reports failures through this event instead of throwing them at
            // the caller.
            if ((this.GetChannelInfoCompleted != null)) {
                // The cast relies on InvokeAsync passing its InvokeAsyncCompletedEventArgs as the
                // state of the posted callback.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // e.Results is the one-element array returned by the end delegate. It is handed on
                // unchanged, next to Error, Cancelled and UserState, so a failed call still
                // reaches the handler.
                this.GetChannelInfoCompleted(this, new GetChannelInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetChannelInfo'.</para>
        /// </summary>
        public void GetChannelInfoAsync(long channelId, string securityToken) {
            // A null userState means handlers cannot tell overlapping GetChannelInfo calls apart
            // by their state. Use the three-argument overload to tag each request.
            this.GetChannelInfoAsync(channelId, securityToken, null);
        }
        
        /// <summary>
        /// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetChannelInfo'.</para>
        /// </summary>
        public void GetChannelInfoAsync(long channelId, string securityToken, object userState) {
            // The three delegates are built on the first call and kept in fields for the life of
            // this client instance, so later calls reuse them instead of allocating new ones.
            if ((this.onBeginGetChannelInfoDelegate == null)) {
                this.onBeginGetChannelInfoDelegate = new BeginOperationDelegate(this.OnBeginGetChannelInfo);
            }
            if ((this.onEndGetChannelInfoDelegate == null)) {
                this.onEndGetChannelInfoDelegate = new EndOperationDelegate(this.OnEndGetChannelInfo);
            }
            if ((this.onGetChannelInfoCompletedDelegate == null)) {
                this.onGetChannelInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChannelInfoCompleted);
            }
            // InvokeAsync returns at once and the result arrives later on GetChannelInfoCompleted.
            // The array puts channelId at index 0 and securityToken at index 1, which is the order
            // OnBeginGetChannelInfo unpacks, and userState comes back on the event.
            base.InvokeAsync(this.onBeginGetChannelInfoDelegate, new object[] {
                        channelId,
                        securityToken}, this.onEndGetChannelInfoDelegate, this.onGetChannelInfoCompletedDelegate, userState);
        }
		#endregion

		#region GetChannelExtendedInfo

		/// <summary>
		/// This is an explicit interface implementation, so it is reachable only through a
		/// WebPlayerDataServiceWCF reference. EditorBrowsable Advanced keeps it out of default
		/// IntelliSense lists, which leaves the event-based method as the visible entry point.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginGetChannelExtendedInfo(long channelId, string securityToken, System.AsyncCallback callback, object asyncState) {
			// Forwards straight to the channel proxy held by ClientBase, which sends the request
			// and invokes callback when the reply or a failure arrives.
			return base.Channel.BeginGetChannelExtendedInfo(channelId, securityToken, callback, asyncState);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		Renmevik.Library.Base.ChannelExtended WebPlayerDataServiceWCF.EndGetChannelExtendedInfo(System.IAsyncResult result) {
			// Must be given the IAsyncResult from the matching Begin call. A fault or
			// communication failure from the call surfaces here as an exception.
			return base.Channel.EndGetChannelExtendedInfo(result);
		}
		
		/// <summary>
		/// Begin step for InvokeAsync. inValues is the array built in GetChannelExtendedInfoAsync,
		/// so index 0 holds the boxed channelId and index 1 holds the token.
		/// </summary>
		private System.IAsyncResult OnBeginGetChannelExtendedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
			// Unboxing needs the exact boxed type. The Async method's long parameter guarantees a
			// boxed long, so packing any other numeric type would make this cast throw
			// InvalidCastException.
			long channelId = ((long)(inValues[0]));
			string securityToken = ((string)(inValues[1]));
			// The cast to the interface is what reaches the explicit Begin implementation above;
			// without it, this method would not compile.
			return ((WebPlayerDataServiceWCF)(this)).BeginGetChannelExtendedInfo(channelId, securityToken, callback, asyncState);
		}
		
		/// <summary>
		/// End step, run on InvokeAsync's completion path. An exception thrown by the End call is
		/// captured into the completed event's Error instead of escaping to the caller.
		/// </summary>
		private object[] OnEndGetChannelExtendedInfo(System.IAsyncResult result) {
			Renmevik.Library.Base.ChannelExtended retVal = ((WebPlayerDataServiceWCF)(this)).EndGetChannelExtendedInfo(result);
			// InvokeAsync carries results untyped as an object array, so the single
			// ChannelExtended return value sits at index 0.
			return new object[] {
				retVal};
		}
		
		/// <summary>
		/// Runs on the synchronization context that InvokeAsync captured. In a UI application the
		/// handler therefore runs on the thread that started the call.
		/// </summary>
		private void OnGetChannelExtendedInfoCompleted(object state) {
			if ((this.GetChannelExtendedInfoCompleted != null)) {
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetChannelExtendedInfoCompleted(this, new GetChannelExtendedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetChannelExtendedInfo'.</para>
		/// </summary>
		public void GetChannelExtendedInfoAsync(long channelId, string securityToken) { 
			// Forwards with a null userState.
			this.GetChannelExtendedInfoAsync(channelId, securityToken, null);
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetChannelExtendedInfo'.</para>
		/// </summary>
		public void GetChannelExtendedInfoAsync(long channelId, string securityToken, object userState) {
			// The three delegate fields are checked separately; after the first call all three are
			// set and these branches are skipped.
			if ((this.onBeginGetChannelExtendedInfoDelegate == null)) {
				this.onBeginGetChannelExtendedInfoDelegate = new BeginOperationDelegate(this.OnBeginGetChannelExtendedInfo);
			}
			if ((this.onEndGetChannelExtendedInfoDelegate == null)) {
				this.onEndGetChannelExtendedInfoDelegate = new EndOperationDelegate(this.OnEndGetChannelExtendedInfo);
			}
			if ((this.onGetChannelExtendedInfoCompletedDelegate == null)) {
				this.onGetChannelExtendedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetChannelExtendedInfoCompleted);
			}
			// Packs channelId and securityToken in that order. For example,
			// GetChannelExtendedInfoAsync(42, token) yields {42L, token}, and
			// OnBeginGetChannelExtendedInfo reads 42 back from index 0.
			base.InvokeAsync(this.onBeginGetChannelExtendedInfoDelegate, new object[] {
						channelId,
						securityToken}, this.onEndGetChannelExtendedInfoDelegate, this.onGetChannelExtendedInfoCompletedDelegate, userState);
		}
		#endregion

		#region GetCollectionInfo

		/// <summary>
		/// Same forwarding shape as the channel operations, with collectionId added between
		/// channelId and the token.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginGetCollectionInfo(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginGetCollectionInfo(channelId, collectionId, securityToken, callback, asyncState);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		Renmevik.Library.Base.CollectionBasic WebPlayerDataServiceWCF.EndGetCollectionInfo(System.IAsyncResult result) {
			// Returns the CollectionBasic taken from the reply; this method only passes it
			// through.
			return base.Channel.EndGetCollectionInfo(result);
		}
		
		/// <summary>
		/// Reads three positions: 0 is channelId, 1 is collectionId and 2 is securityToken,
		/// mirroring the array built in GetCollectionInfoAsync.
		/// </summary>
		private System.IAsyncResult OnBeginGetCollectionInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
			long channelId = ((long)(inValues[0]));
			long collectionId = ((long)(inValues[1]));
			string securityToken = ((string)(inValues[2]));
			return ((WebPlayerDataServiceWCF)(this)).BeginGetCollectionInfo(channelId, collectionId, securityToken, callback, asyncState);
		}
		
		/// <summary>
		/// Runs once the reply has arrived; the CollectionBasic becomes element 0 of the results
		/// array.
		/// </summary>
		private object[] OnEndGetCollectionInfo(System.IAsyncResult result) {
			Renmevik.Library.Base.CollectionBasic retVal = ((WebPlayerDataServiceWCF)(this)).EndGetCollectionInfo(result);
			return new object[] {
				retVal};
		}
		
		/// <summary>
		/// Raises GetCollectionInfoCompleted with the untyped results, together with any error and
		/// the cancel flag.
		/// </summary>
		private void OnGetCollectionInfoCompleted(object state) {
			if ((this.GetCollectionInfoCompleted != null)) {
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetCollectionInfoCompleted(this, new GetCollectionInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetCollectionInfo'.</para>
		/// </summary>
		public void GetCollectionInfoAsync(long channelId, long collectionId, string securityToken) { 
			// Forwards with a null userState.
			this.GetCollectionInfoAsync(channelId, collectionId, securityToken, null);
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetCollectionInfo'.</para>
		/// </summary>
		public void GetCollectionInfoAsync(long channelId, long collectionId, string securityToken, object userState) {
			// These delegate fields belong to this operation alone, so each operation in the class
			// keeps its own cached trio.
			if ((this.onBeginGetCollectionInfoDelegate == null)) {
				this.onBeginGetCollectionInfoDelegate = new BeginOperationDelegate(this.OnBeginGetCollectionInfo);
			}
			if ((this.onEndGetCollectionInfoDelegate == null)) {
				this.onEndGetCollectionInfoDelegate = new EndOperationDelegate(this.OnEndGetCollectionInfo);
			}
			if ((this.onGetCollectionInfoCompletedDelegate == null)) {
				this.onGetCollectionInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCollectionInfoCompleted);
			}
			// The order is channelId, collectionId, securityToken at indices 0, 1 and 2. Both ids
			// are long, so swapping them here would compile and silently swap them in the request.
			base.InvokeAsync(this.onBeginGetCollectionInfoDelegate, new object[] {
						channelId,
						collectionId,
						securityToken}, this.onEndGetCollectionInfoDelegate, this.onGetCollectionInfoCompletedDelegate, userState);
		}
		#endregion

		#region GetCollectionExtendedInfo

		/// <summary>
		/// Extended counterpart of GetCollectionInfo: it takes the same three inputs, but its End
		/// method yields a CollectionExtended.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginGetCollectionExtendedInfo(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginGetCollectionExtendedInfo(channelId, collectionId, securityToken, callback, asyncState);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		Renmevik.Library.Base.CollectionExtended WebPlayerDataServiceWCF.EndGetCollectionExtendedInfo(System.IAsyncResult result) {
			// Throws if the call failed; InvokeAsync turns that exception into the completed
			// event's Error.
			return base.Channel.EndGetCollectionExtendedInfo(result);
		}
		
		/// <summary>
		/// Unpacks by position like OnBeginGetCollectionInfo; the array comes from
		/// GetCollectionExtendedInfoAsync.
		/// </summary>
		private System.IAsyncResult OnBeginGetCollectionExtendedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
			long channelId = ((long)(inValues[0]));
			long collectionId = ((long)(inValues[1]));
			string securityToken = ((string)(inValues[2]));
			return ((WebPlayerDataServiceWCF)(this)).BeginGetCollectionExtendedInfo(channelId, collectionId, securityToken, callback, asyncState);
		}
		
		/// <summary>
		/// Wraps the CollectionExtended as element 0 so that InvokeAsync can carry it as an untyped
		/// result.
		/// </summary>
		private object[] OnEndGetCollectionExtendedInfo(System.IAsyncResult result) {
			Renmevik.Library.Base.CollectionExtended retVal = ((WebPlayerDataServiceWCF)(this)).EndGetCollectionExtendedInfo(result);
			return new object[] {
				retVal};
		}
		
		/// <summary>
		/// If no handler is attached, the CollectionExtended is discarded.
		/// </summary>
		private void OnGetCollectionExtendedInfoCompleted(object state) {
			if ((this.GetCollectionExtendedInfoCompleted != null)) {
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetCollectionExtendedInfoCompleted(this, new GetCollectionExtendedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetCollectionExtendedInfo'.</para>
		/// </summary>
		public void GetCollectionExtendedInfoAsync(long channelId, long collectionId, string securityToken) { 
			// Forwards with a null userState.
			this.GetCollectionExtendedInfoAsync(channelId, collectionId, securityToken, null);
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetCollectionExtendedInfo'.</para>
		/// </summary>
		public void GetCollectionExtendedInfoAsync(long channelId, long collectionId, string securityToken, object userState) {
			// Built on the first call of this operation and reused for every later one.
			if ((this.onBeginGetCollectionExtendedInfoDelegate == null)) {
				this.onBeginGetCollectionExtendedInfoDelegate = new BeginOperationDelegate(this.OnBeginGetCollectionExtendedInfo);
			}
			if ((this.onEndGetCollectionExtendedInfoDelegate == null)) {
				this.onEndGetCollectionExtendedInfoDelegate = new EndOperationDelegate(this.OnEndGetCollectionExtendedInfo);
			}
			if ((this.onGetCollectionExtendedInfoCompletedDelegate == null)) {
				this.onGetCollectionExtendedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCollectionExtendedInfoCompleted);
			}
			// For GetCollectionExtendedInfoAsync(3, 8, token) the array is {3L, 8L, token}, which
			// OnBeginGetCollectionExtendedInfo reads back as channelId 3 and collectionId 8.
			base.InvokeAsync(this.onBeginGetCollectionExtendedInfoDelegate, new object[] {
						channelId,
						collectionId,
						securityToken}, this.onEndGetCollectionExtendedInfoDelegate, this.onGetCollectionExtendedInfoCompletedDelegate, userState);
		}
		#endregion

		#region GetSourceCollectionIdList

		/// <summary>
		/// Here the second id is matchId rather than collectionId: the operation takes a channel
		/// and a match and returns collection ids.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginGetSourceCollectionIdList(long channelId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginGetSourceCollectionIdList(channelId, matchId, securityToken, callback, asyncState);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		long[] WebPlayerDataServiceWCF.EndGetSourceCollectionIdList(System.IAsyncResult result) {
			// Returns the long array from the reply unchanged.
			return base.Channel.EndGetSourceCollectionIdList(result);
		}
		
		/// <summary>
		/// Index 1 holds the matchId, as packed by GetSourceCollectionIdListAsync.
		/// </summary>
		private System.IAsyncResult OnBeginGetSourceCollectionIdList(object[] inValues, System.AsyncCallback callback, object asyncState) {
			long channelId = ((long)(inValues[0]));
			long matchId = ((long)(inValues[1]));
			string securityToken = ((string)(inValues[2]));
			return ((WebPlayerDataServiceWCF)(this)).BeginGetSourceCollectionIdList(channelId, matchId, securityToken, callback, asyncState);
		}
		
		/// <summary>
		/// The whole long array becomes one element of the results array, so the array itself sits
		/// at index 0, not its individual ids.
		/// </summary>
		private object[] OnEndGetSourceCollectionIdList(System.IAsyncResult result) {
			long[] retVal = ((WebPlayerDataServiceWCF)(this)).EndGetSourceCollectionIdList(result);
			return new object[] {
				retVal};
		}
		
		/// <summary>
		/// Raises GetSourceCollectionIdListCompleted only when a handler is attached.
		/// </summary>
		private void OnGetSourceCollectionIdListCompleted(object state) {
			if ((this.GetSourceCollectionIdListCompleted != null)) {
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetSourceCollectionIdListCompleted(this, new GetSourceCollectionIdListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetSourceCollectionIdList'.</para>
		/// </summary>
		public void GetSourceCollectionIdListAsync(long channelId, long matchId, string securityToken) { 
			// Forwards with a null userState.
			this.GetSourceCollectionIdListAsync(channelId, matchId, securityToken, null);
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetSourceCollectionIdList'.</para>
		/// </summary>
		public void GetSourceCollectionIdListAsync(long channelId, long matchId, string securityToken, object userState) {
			// Created on the first call and cached in the field.
			if ((this.onBeginGetSourceCollectionIdListDelegate == null)) {
				this.onBeginGetSourceCollectionIdListDelegate = new BeginOperationDelegate(this.OnBeginGetSourceCollectionIdList);
			}
			if ((this.onEndGetSourceCollectionIdListDelegate == null)) {
				this.onEndGetSourceCollectionIdListDelegate = new EndOperationDelegate(this.OnEndGetSourceCollectionIdList);
			}
			if ((this.onGetSourceCollectionIdListCompletedDelegate == null)) {
				this.onGetSourceCollectionIdListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSourceCollectionIdListCompleted);
			}
			// Packs channelId, matchId and securityToken. Because both ids are long, the compiler
			// cannot catch them being passed in the wrong order.
			base.InvokeAsync(this.onBeginGetSourceCollectionIdListDelegate, new object[] {
						channelId,
						matchId,
						securityToken}, this.onEndGetSourceCollectionIdListDelegate, this.onGetSourceCollectionIdListCompletedDelegate, userState);
		}
		#endregion

		#region GetSourceCollectionList

		/// <summary>
		/// Takes the same inputs as GetSourceCollectionIdList, but the reply carries
		/// CollectionBasic objects instead of only their ids.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginGetSourceCollectionList(long channelId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginGetSourceCollectionList(channelId, matchId, securityToken, callback, asyncState);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		Renmevik.Library.Base.CollectionBasic[] WebPlayerDataServiceWCF.EndGetSourceCollectionList(System.IAsyncResult result) {
			// Throws on a failed call; the exception ends up in the completed event's Error.
			return base.Channel.EndGetSourceCollectionList(result);
		}
		
		/// <summary>
		/// The layout matches OnBeginGetSourceCollectionIdList: channelId at 0, matchId at 1 and
		/// the token at 2.
		/// </summary>
		private System.IAsyncResult OnBeginGetSourceCollectionList(object[] inValues, System.AsyncCallback callback, object asyncState) {
			long channelId = ((long)(inValues[0]));
			long matchId = ((long)(inValues[1]));
			string securityToken = ((string)(inValues[2]));
			return ((WebPlayerDataServiceWCF)(this)).BeginGetSourceCollectionList(channelId, matchId, securityToken, callback, asyncState);
		}
		
		/// <summary>
		/// As with the id list, the CollectionBasic array is wrapped whole as element 0.
		/// </summary>
		private object[] OnEndGetSourceCollectionList(System.IAsyncResult result) {
			Renmevik.Library.Base.CollectionBasic[] retVal = ((WebPlayerDataServiceWCF)(this)).EndGetSourceCollectionList(result);
			return new object[] {
				retVal};
		}
		
		/// <summary>
		/// Forwards the untyped results to GetSourceCollectionListCompleted when a handler is
		/// attached.
		/// </summary>
		private void OnGetSourceCollectionListCompleted(object state) {
			if ((this.GetSourceCollectionListCompleted != null)) {
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetSourceCollectionListCompleted(this, new GetSourceCollectionListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetSourceCollectionList'.</para>
		/// </summary>
		public void GetSourceCollectionListAsync(long channelId, long matchId, string securityToken) { 
			// Forwards with a null userState.
			this.GetSourceCollectionListAsync(channelId, matchId, securityToken, null);
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetSourceCollectionList'.</para>
		/// </summary>
		public void GetSourceCollectionListAsync(long channelId, long matchId, string securityToken, object userState) {
			// The delegates are created lazily and reused across calls on this client.
			if ((this.onBeginGetSourceCollectionListDelegate == null)) {
				this.onBeginGetSourceCollectionListDelegate = new BeginOperationDelegate(this.OnBeginGetSourceCollectionList);
			}
			if ((this.onEndGetSourceCollectionListDelegate == null)) {
				this.onEndGetSourceCollectionListDelegate = new EndOperationDelegate(this.OnEndGetSourceCollectionList);
			}
			if ((this.onGetSourceCollectionListCompletedDelegate == null)) {
				this.onGetSourceCollectionListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSourceCollectionListCompleted);
			}
			// The packing order here must stay in step with the indices read in
			// OnBeginGetSourceCollectionList.
			base.InvokeAsync(this.onBeginGetSourceCollectionListDelegate, new object[] {
						channelId,
						matchId,
						securityToken}, this.onEndGetSourceCollectionListDelegate, this.onGetSourceCollectionListCompletedDelegate, userState);
		}
		#endregion

		#region GetMatchInfo

		/// <summary>
		/// The match operations take three ids before the token: channel, collection and match.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginGetMatchInfo(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginGetMatchInfo(channelId, collectionId, matchId, securityToken, callback, asyncState);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		Renmevik.Library.Base.MatchBasic WebPlayerDataServiceWCF.EndGetMatchInfo(System.IAsyncResult result) {
			// Returns the MatchBasic from the reply, or throws if the call failed.
			return base.Channel.EndGetMatchInfo(result);
		}
		
		/// <summary>
		/// There are four positions here: 0 is channelId, 1 is collectionId, 2 is matchId and 3 is
		/// securityToken.
		/// </summary>
		private System.IAsyncResult OnBeginGetMatchInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
			long channelId = ((long)(inValues[0]));
			long collectionId = ((long)(inValues[1]));
			long matchId = ((long)(inValues[2]));
			string securityToken = ((string)(inValues[3]));
			return ((WebPlayerDataServiceWCF)(this)).BeginGetMatchInfo(channelId, collectionId, matchId, securityToken, callback, asyncState);
		}
		
		/// <summary>
		/// Wraps the MatchBasic as the only element of the results array.
		/// </summary>
		private object[] OnEndGetMatchInfo(System.IAsyncResult result) {
			Renmevik.Library.Base.MatchBasic retVal = ((WebPlayerDataServiceWCF)(this)).EndGetMatchInfo(result);
			return new object[] {
				retVal};
		}
		
		/// <summary>
		/// If no handler is attached, the match data and any error are dropped.
		/// </summary>
		private void OnGetMatchInfoCompleted(object state) {
			if ((this.GetMatchInfoCompleted != null)) {
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetMatchInfoCompleted(this, new GetMatchInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetMatchInfo'.</para>
		/// </summary>
		public void GetMatchInfoAsync(long channelId, long collectionId, long matchId, string securityToken) { 
			// Forwards with a null userState.
			this.GetMatchInfoAsync(channelId, collectionId, matchId, securityToken, null);
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetMatchInfo'.</para>
		/// </summary>
		public void GetMatchInfoAsync(long channelId, long collectionId, long matchId, string securityToken, object userState) {
			// Cached on first use, like the other operations' delegates.
			if ((this.onBeginGetMatchInfoDelegate == null)) {
				this.onBeginGetMatchInfoDelegate = new BeginOperationDelegate(this.OnBeginGetMatchInfo);
			}
			if ((this.onEndGetMatchInfoDelegate == null)) {
				this.onEndGetMatchInfoDelegate = new EndOperationDelegate(this.OnEndGetMatchInfo);
			}
			if ((this.onGetMatchInfoCompletedDelegate == null)) {
				this.onGetMatchInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMatchInfoCompleted);
			}
			// For GetMatchInfoAsync(7, 12, 301, token) the array is {7L, 12L, 301L, token}, and
			// OnBeginGetMatchInfo reads 301 from index 2 as matchId.
			base.InvokeAsync(this.onBeginGetMatchInfoDelegate, new object[] {
						channelId,
						collectionId,
						matchId,
						securityToken}, this.onEndGetMatchInfoDelegate, this.onGetMatchInfoCompletedDelegate, userState);
		}
		#endregion

		#region GetMatchExtendedInfo

		/// <summary>
		/// Extended counterpart of GetMatchInfo: it takes the same three ids and token, and its End
		/// method yields a MatchExtended.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginGetMatchExtendedInfo(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginGetMatchExtendedInfo(channelId, collectionId, matchId, securityToken, callback, asyncState);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		Renmevik.Library.Base.MatchExtended WebPlayerDataServiceWCF.EndGetMatchExtendedInfo(System.IAsyncResult result) {
			return base.Channel.EndGetMatchExtendedInfo(result);
		}
		
		/// <summary>
		/// Uses the same four-position layout as OnBeginGetMatchInfo, with the array built in
		/// GetMatchExtendedInfoAsync.
		/// </summary>
		private System.IAsyncResult OnBeginGetMatchExtendedInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
			long channelId = ((long)(inValues[0]));
			long collectionId = ((long)(inValues[1]));
			long matchId = ((long)(inValues[2]));
			string securityToken = ((string)(inValues[3]));
			return ((WebPlayerDataServiceWCF)(this)).BeginGetMatchExtendedInfo(channelId, collectionId, matchId, securityToken, callback, asyncState);
		}
		
		/// <summary>
		/// Wraps the MatchExtended as element 0 for InvokeAsync.
		/// </summary>
		private object[] OnEndGetMatchExtendedInfo(System.IAsyncResult result) {
			Renmevik.Library.Base.MatchExtended retVal = ((WebPlayerDataServiceWCF)(this)).EndGetMatchExtendedInfo(result);
			return new object[] {
				retVal};
		}
		
		/// <summary>
		/// Raises GetMatchExtendedInfoCompleted with the results, error, cancel flag and user
		/// state.
		/// </summary>
		private void OnGetMatchExtendedInfoCompleted(object state) {
			if ((this.GetMatchExtendedInfoCompleted != null)) {
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetMatchExtendedInfoCompleted(this, new GetMatchExtendedInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetMatchExtendedInfo'.</para>
		/// </summary>
		public void GetMatchExtendedInfoAsync(long channelId, long collectionId, long matchId, string securityToken) { 
			// Forwards with a null userState.
			this.GetMatchExtendedInfoAsync(channelId, collectionId, matchId, securityToken, null);
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetMatchExtendedInfo'.</para>
		/// </summary>
		public void GetMatchExtendedInfoAsync(long channelId, long collectionId, long matchId, string securityToken, object userState) {
			// Reuses the cached delegates after the first call.
			if ((this.onBeginGetMatchExtendedInfoDelegate == null)) {
				this.onBeginGetMatchExtendedInfoDelegate = new BeginOperationDelegate(this.OnBeginGetMatchExtendedInfo);
			}
			if ((this.onEndGetMatchExtendedInfoDelegate == null)) {
				this.onEndGetMatchExtendedInfoDelegate = new EndOperationDelegate(this.OnEndGetMatchExtendedInfo);
			}
			if ((this.onGetMatchExtendedInfoCompletedDelegate == null)) {
				this.onGetMatchExtendedInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMatchExtendedInfoCompleted);
			}
			// Any change to this array's order must be mirrored in OnBeginGetMatchExtendedInfo,
			// because all three ids share the long type.
			base.InvokeAsync(this.onBeginGetMatchExtendedInfoDelegate, new object[] {
						channelId,
						collectionId,
						matchId,
						securityToken}, this.onEndGetMatchExtendedInfoDelegate, this.onGetMatchExtendedInfoCompletedDelegate, userState);
		}
		#endregion

		#region IsMatchFavorite

		/// <summary>
		/// Takes the same four inputs as GetMatchInfo, but its End method yields a bool.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginIsMatchFavorite(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginIsMatchFavorite(channelId, collectionId, matchId, securityToken, callback, asyncState);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		bool WebPlayerDataServiceWCF.EndIsMatchFavorite(System.IAsyncResult result) {
			// Returns the bool from the reply, or throws if the call failed.
			return base.Channel.EndIsMatchFavorite(result);
		}
		
		/// <summary>
		/// Reads channelId, collectionId and matchId from indices 0 to 2 and the token from index
		/// 3.
		/// </summary>
		private System.IAsyncResult OnBeginIsMatchFavorite(object[] inValues, System.AsyncCallback callback, object asyncState) {
			long channelId = ((long)(inValues[0]));
			long collectionId = ((long)(inValues[1]));
			long matchId = ((long)(inValues[2]));
			string securityToken = ((string)(inValues[3]));
			return ((WebPlayerDataServiceWCF)(this)).BeginIsMatchFavorite(channelId, collectionId, matchId, securityToken, callback, asyncState);
		}
		
		/// <summary>
		/// The bool is boxed into the results array, so the completed args hold it as an object at
		/// index 0.
		/// </summary>
		private object[] OnEndIsMatchFavorite(System.IAsyncResult result) {
			bool retVal = ((WebPlayerDataServiceWCF)(this)).EndIsMatchFavorite(result);
			return new object[] {
				retVal};
		}
		
		/// <summary>
		/// If no handler is attached, the true or false answer is lost along with any error.
		/// </summary>
		private void OnIsMatchFavoriteCompleted(object state) {
			if ((this.IsMatchFavoriteCompleted != null)) {
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.IsMatchFavoriteCompleted(this, new IsMatchFavoriteCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/IsMatchFavorite'.</para>
		/// </summary>
		public void IsMatchFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken) { 
			// Forwards with a null userState.
			this.IsMatchFavoriteAsync(channelId, collectionId, matchId, securityToken, null);
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/IsMatchFavorite'.</para>
		/// </summary>
		public void IsMatchFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken, object userState) {
			// Created once per client and reused for every favorite check.
			if ((this.onBeginIsMatchFavoriteDelegate == null)) {
				this.onBeginIsMatchFavoriteDelegate = new BeginOperationDelegate(this.OnBeginIsMatchFavorite);
			}
			if ((this.onEndIsMatchFavoriteDelegate == null)) {
				this.onEndIsMatchFavoriteDelegate = new EndOperationDelegate(this.OnEndIsMatchFavorite);
			}
			if ((this.onIsMatchFavoriteCompletedDelegate == null)) {
				this.onIsMatchFavoriteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsMatchFavoriteCompleted);
			}
			// Packs the three ids and then the token in the order OnBeginIsMatchFavorite reads
			// them.
			base.InvokeAsync(this.onBeginIsMatchFavoriteDelegate, new object[] {
						channelId,
						collectionId,
						matchId,
						securityToken}, this.onEndIsMatchFavoriteDelegate, this.onIsMatchFavoriteCompletedDelegate, userState);
		}
		#endregion

		#region GetMatchInfoListFromId

		/// <summary>
		/// Takes a whole array of match ids plus the token, with no channel or collection id.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginGetMatchInfoListFromId(long[] matchIdList, string securityToken, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginGetMatchInfoListFromId(matchIdList, securityToken, callback, asyncState);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		Renmevik.Library.Base.MatchBasic[] WebPlayerDataServiceWCF.EndGetMatchInfoListFromId(System.IAsyncResult result) {
			// Returns the MatchBasic array from the reply, or throws if the call failed.
			return base.Channel.EndGetMatchInfoListFromId(result);
		}
		
		/// <summary>
		/// inValues has two positions: the long array at 0 and the token at 1.
		/// </summary>
		private System.IAsyncResult OnBeginGetMatchInfoListFromId(object[] inValues, System.AsyncCallback callback, object asyncState) {
			// A reference cast, so the same array object that was passed to
			// GetMatchInfoListFromIdAsync is handed on to the channel.
			long[] matchIdList = ((long[])(inValues[0]));
			string securityToken = ((string)(inValues[1]));
			return ((WebPlayerDataServiceWCF)(this)).BeginGetMatchInfoListFromId(matchIdList, securityToken, callback, asyncState);
		}
		
		/// <summary>
		/// The whole MatchBasic array is wrapped as element 0 of the results.
		/// </summary>
		private object[] OnEndGetMatchInfoListFromId(System.IAsyncResult result) {
			Renmevik.Library.Base.MatchBasic[] retVal = ((WebPlayerDataServiceWCF)(this)).EndGetMatchInfoListFromId(result);
			return new object[] {
				retVal};
		}
		
		/// <summary>
		/// Raises GetMatchInfoListFromIdCompleted only when a handler is attached.
		/// </summary>
		private void OnGetMatchInfoListFromIdCompleted(object state) {
			if ((this.GetMatchInfoListFromIdCompleted != null)) {
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetMatchInfoListFromIdCompleted(this, new GetMatchInfoListFromIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		/// <summary>
		/// <para>Service operation action: 'http://tempuri.org/WebPlayerDataServiceWCF/GetMatchInfoListFromId'.</para>
		/// </summary>
		public void GetMatchInfoListFromIdAsync(long[] matchIdList, string securityToken) { 
			// Forwards with a null userState, so handlers of GetMatchInfoListFromIdCompleted
			// receive no caller state for this call.
			this.GetMatchInfoListFromIdAsync(matchIdList, securityToken, null);
		}
		#endregion
	}
}
