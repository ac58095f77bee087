/*
 * Lets callers run remote operations on promoted matches, collections, a navigation tree held as
 * bytes, and keyword assignments without blocking the calling thread. Most operations use the same
 * chain of calls. A public XxxAsync method packs its arguments into an object array and hands
 * three cached delegates to ClientBase.InvokeAsync. The OnBeginXxx delegate unpacks that array by
 * position and calls the explicit interface Begin method, which forwards to the channel. OnEndXxx
 * calls the matching End method and wraps any return value in an array, and OnXxxCompleted raises
 * the XxxCompleted event. The delegate fields are shared state: each is filled on first use and
 * then reused by later calls.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Threading;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Renmevik.Library.Web {
public partial class WebPlayerDataServiceWCFClient : ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF
{
	#region GetPromoMatchesListInCollection
	/// <summary>
	/// Starts the promo-match listing call for one channel and collection. The three arguments are
	/// packed in the order channelId, collectionId, securityToken, so the begin handler has to read
	/// them back at indices 0, 1 and 2. The outcome arrives later through the completion delegate,
	/// not as a return value.
	/// </summary>
	public void GetPromoMatchesListInCollectionAsync(long channelId, long collectionId, string securityToken, object userState)
	{
		// Each of the three delegate fields is built the first time a call needs it and is reused
		// afterwards, so repeated calls do not allocate new delegates. The three checks are
		// independent, so any field that is still null gets built on the next call.
		if ((this.onBeginGetPromoMatchesListInCollectionDelegate == null))
		{
			this.onBeginGetPromoMatchesListInCollectionDelegate = new BeginOperationDelegate(this.OnBeginGetPromoMatchesListInCollection);
		}
		if ((this.onEndGetPromoMatchesListInCollectionDelegate == null))
		{
			this.onEndGetPromoMatchesListInCollectionDelegate = new EndOperationDelegate(this.OnEndGetPromoMatchesListInCollection);
		}
		if ((this.onGetPromoMatchesListInCollectionCompletedDelegate == null))
		{
			this.onGetPromoMatchesListInCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPromoMatchesListInCollectionCompleted);
		}
		// InvokeAsync calls the begin delegate with the packed array and runs the end delegate
		// when the channel finishes. It then posts the completion delegate with an
		// InvokeAsyncCompletedEventArgs holding the results, the error, the cancel flag and
		// userState. The post goes through the synchronization context that was current when this
		// call was made, so a call started on a UI thread gets its Completed event back on that
		// thread.
		base.InvokeAsync(this.onBeginGetPromoMatchesListInCollectionDelegate, new object[] {
											 channelId,
											 collectionId,
											 securityToken}, this.onEndGetPromoMatchesListInCollectionDelegate, this.onGetPromoMatchesListInCollectionCompletedDelegate, userState);
	}
	#endregion
	#region PromoteMatch
	/// <summary>
	/// Explicit interface member that forwards straight to the channel proxy supplied by
	/// ClientBase. It is reachable only through a WebPlayerDataServiceWCF reference. The attribute
	/// marks it as advanced, which hides it from default editor member lists.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	global::System.IAsyncResult WebPlayerDataServiceWCF.BeginPromoteMatch(Renmevik.Library.Web.EditionContext editionContext, long matchId, bool promote, global::System.AsyncCallback callback, object asyncState)
	{
		return base.Channel.BeginPromoteMatch(editionContext, matchId, promote, callback, asyncState);
	}

	/// <summary>
	/// Must be called once, with the IAsyncResult returned by BeginPromoteMatch. A service fault
	/// surfaces here as an exception, and the InvokeAsync path reports that exception as the
	/// event's Error.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	void WebPlayerDataServiceWCF.EndPromoteMatch(global::System.IAsyncResult result)
	{
		base.Channel.EndPromoteMatch(result);
	}

	/// <summary>
	/// Begin delegate handed to InvokeAsync; it turns the positional array back into typed
	/// arguments. The casts are unboxing conversions, so each slot must hold exactly the boxed
	/// type. For example, a boxed int at index 1 would throw InvalidCastException instead of
	/// widening to long.
	/// </summary>
	private System.IAsyncResult OnBeginPromoteMatch(object[] inValues, System.AsyncCallback callback, object asyncState)
	{
		Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
		long matchId = ((long)(inValues[1]));
		bool promote = ((bool)(inValues[2]));
		// The cast to the interface is needed because BeginPromoteMatch is implemented explicitly
		// and is not visible as a member of the class itself.
		return ((WebPlayerDataServiceWCF)(this)).BeginPromoteMatch(editionContext, matchId, promote, callback, asyncState);
	}
	/// <summary>
	/// End delegate for an operation with no return value. Calling End finishes the call and lets
	/// any fault be thrown.
	/// </summary>
	private object[] OnEndPromoteMatch(System.IAsyncResult result)
	{
		((WebPlayerDataServiceWCF)(this)).EndPromoteMatch(result);
		// Null means there are no results, so the completed event args built later carry no
		// payload.
		return null;
	}
	/// <summary>
	/// Completion callback that runs through the synchronization context captured by InvokeAsync.
	/// Its state argument is the InvokeAsyncCompletedEventArgs that InvokeAsync built for this
	/// call.
	/// </summary>
	private void OnPromoteMatchCompleted(object state)
	{
		// If nothing has subscribed, the outcome is dropped, including any error. Callers must
		// subscribe before the call completes to see either one.
		if ((this.PromoteMatchCompleted != null))
		{
			InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
			// Only the error, the cancel flag and userState are passed on, because this operation
			// returns nothing.
			this.PromoteMatchCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
		}
	}
	/// <summary>
	/// Convenience overload that passes a null userState. Handlers therefore cannot tell
	/// overlapping PromoteMatch calls apart by UserState.
	/// </summary>
	public void PromoteMatchAsync(Renmevik.Library.Web.EditionContext editionContext, long matchId, bool promote)
	{
		this.PromoteMatchAsync(editionContext, matchId, promote, null);
	}
	/// <summary>
	/// userState is carried untouched to the Completed event's UserState. Passing a distinct object
	/// per call lets a handler match each completion to the call that started it.
	/// </summary>
	public void PromoteMatchAsync(Renmevik.Library.Web.EditionContext editionContext, long matchId, bool promote, object userState)
	{
		// Same lazy setup as in GetPromoMatchesListInCollectionAsync, but with delegate fields
		// owned by this operation alone.
		if ((this.onBeginPromoteMatchDelegate == null))
		{
			this.onBeginPromoteMatchDelegate = new BeginOperationDelegate(this.OnBeginPromoteMatch);
		}
		if ((this.onEndPromoteMatchDelegate == null))
		{
			this.onEndPromoteMatchDelegate = new EndOperationDelegate(this.OnEndPromoteMatch);
		}
		if ((this.onPromoteMatchCompletedDelegate == null))
		{
			this.onPromoteMatchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPromoteMatchCompleted);
		}
		// The order here fixes the indices that OnBeginPromoteMatch reads: editionContext at 0,
		// matchId at 1, promote at 2. Changing one side without the other breaks the casts.
		base.InvokeAsync(this.onBeginPromoteMatchDelegate, new object[] {
											 editionContext,
											 matchId,
											 promote}, this.onEndPromoteMatchDelegate, this.onPromoteMatchCompletedDelegate, userState);
	}
	#endregion
	#region PromoteMatchesInCollection
	/// <summary>
	/// Batch form: a whole array of match ids and one promote flag are forwarded to the channel in
	/// a single Begin call.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	global::System.IAsyncResult WebPlayerDataServiceWCF.BeginPromoteMatchesInCollection(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, bool promote, global::System.AsyncCallback callback, object asyncState)
	{
		return base.Channel.BeginPromoteMatchesInCollection(editionContext, matchIdList, promote, callback, asyncState);
	}

	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	void WebPlayerDataServiceWCF.EndPromoteMatchesInCollection(global::System.IAsyncResult result)
	{
		base.Channel.EndPromoteMatchesInCollection(result);
	}

	/// <summary>
	/// Reads the same three positions as OnBeginPromoteMatch, except that slot 1 is cast to long[].
	/// </summary>
	private System.IAsyncResult OnBeginPromoteMatchesInCollection(object[] inValues, System.AsyncCallback callback, object asyncState)
	{
		Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
		// A null array passes this cast and is forwarded as null, because nothing here checks it.
		long[] matchIdList = ((long[])(inValues[1]));
		bool promote = ((bool)(inValues[2]));
		return ((WebPlayerDataServiceWCF)(this)).BeginPromoteMatchesInCollection(editionContext, matchIdList, promote, callback, asyncState);
	}
	/// <summary>
	/// Void operation, like PromoteMatch. Completion carries only the error, the cancellation flag
	/// and userState.
	/// </summary>
	private object[] OnEndPromoteMatchesInCollection(System.IAsyncResult result)
	{
		((WebPlayerDataServiceWCF)(this)).EndPromoteMatchesInCollection(result);
		return null;
	}
	private void OnPromoteMatchesInCollectionCompleted(object state)
	{
		// Same subscriber check as the other completion callbacks; with no handler attached, the
		// result is discarded.
		if ((this.PromoteMatchesInCollectionCompleted != null))
		{
			InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
			this.PromoteMatchesInCollectionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
		}
	}
	/// <summary>
	/// Overload with a null userState.
	/// </summary>
	public void PromoteMatchesInCollectionAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, bool promote)
	{
		this.PromoteMatchesInCollectionAsync(editionContext, matchIdList, promote, null);
	}
	/// <summary>
	/// Runs the same sequence as PromoteMatchAsync but uses its own three cached delegates, so the
	/// two operations never share handlers.
	/// </summary>
	public void PromoteMatchesInCollectionAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, bool promote, object userState)
	{
		if ((this.onBeginPromoteMatchesInCollectionDelegate == null))
		{
			this.onBeginPromoteMatchesInCollectionDelegate = new BeginOperationDelegate(this.OnBeginPromoteMatchesInCollection);
		}
		if ((this.onEndPromoteMatchesInCollectionDelegate == null))
		{
			this.onEndPromoteMatchesInCollectionDelegate = new EndOperationDelegate(this.OnEndPromoteMatchesInCollection);
		}
		if ((this.onPromoteMatchesInCollectionCompletedDelegate == null))
		{
			this.onPromoteMatchesInCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPromoteMatchesInCollectionCompleted);
		}
		// The array order must match what OnBeginPromoteMatchesInCollection reads: context, id
		// array, flag.
		base.InvokeAsync(this.onBeginPromoteMatchesInCollectionDelegate, new object[] {
											 editionContext,
											 matchIdList,
											 promote}, this.onEndPromoteMatchesInCollectionDelegate, this.onPromoteMatchesInCollectionCompletedDelegate, userState);
	}
	#endregion
	#region MoveMatchesToCollection
	/// <summary>
	/// The only operation here with four inputs. The boolean is forwarded unchanged; this client
	/// does not interpret it.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	global::System.IAsyncResult WebPlayerDataServiceWCF.BeginMoveMatchesToCollection(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, long targetCollectionId, bool moveDontCopy, global::System.AsyncCallback callback, object asyncState)
	{
		return base.Channel.BeginMoveMatchesToCollection(editionContext, matchIdList, targetCollectionId, moveDontCopy, callback, asyncState);
	}

	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	void WebPlayerDataServiceWCF.EndMoveMatchesToCollection(global::System.IAsyncResult result)
	{
		base.Channel.EndMoveMatchesToCollection(result);
	}

	/// <summary>
	/// Unpacks four slots, indices 0 through 3, in the order MoveMatchesToCollectionAsync packs
	/// them. If the id array and targetCollectionId were swapped, the long[] cast at index 1 would
	/// throw.
	/// </summary>
	private System.IAsyncResult OnBeginMoveMatchesToCollection(object[] inValues, System.AsyncCallback callback, object asyncState)
	{
		Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
		long[] matchIdList = ((long[])(inValues[1]));
		long targetCollectionId = ((long)(inValues[2]));
		// The last slot must be a boxed bool; a missing fourth element would throw
		// IndexOutOfRangeException here.
		bool moveDontCopy = ((bool)(inValues[3]));
		return ((WebPlayerDataServiceWCF)(this)).BeginMoveMatchesToCollection(editionContext, matchIdList, targetCollectionId, moveDontCopy, callback, asyncState);
	}
	/// <summary>
	/// No return value, so OnEndMoveMatchesToCollection ends the call and hands back null.
	/// </summary>
	private object[] OnEndMoveMatchesToCollection(System.IAsyncResult result)
	{
		((WebPlayerDataServiceWCF)(this)).EndMoveMatchesToCollection(result);
		return null;
	}
	private void OnMoveMatchesToCollectionCompleted(object state)
	{
		// The event is raised only for a handler attached at the time the callback runs.
		if ((this.MoveMatchesToCollectionCompleted != null))
		{
			InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
			this.MoveMatchesToCollectionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
		}
	}
	/// <summary>
	/// Overload with a null userState.
	/// </summary>
	public void MoveMatchesToCollectionAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, long targetCollectionId, bool moveDontCopy)
	{
		this.MoveMatchesToCollectionAsync(editionContext, matchIdList, targetCollectionId, moveDontCopy, null);
	}

	/// <summary>
	/// Full form; userState reaches MoveMatchesToCollectionCompleted unchanged.
	/// </summary>
	public void MoveMatchesToCollectionAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, long targetCollectionId, bool moveDontCopy, object userState)
	{
		if ((this.onBeginMoveMatchesToCollectionDelegate == null))
		{
			this.onBeginMoveMatchesToCollectionDelegate = new BeginOperationDelegate(this.OnBeginMoveMatchesToCollection);
		}
		if ((this.onEndMoveMatchesToCollectionDelegate == null))
		{
			this.onEndMoveMatchesToCollectionDelegate = new EndOperationDelegate(this.OnEndMoveMatchesToCollection);
		}
		if ((this.onMoveMatchesToCollectionCompletedDelegate == null))
		{
			this.onMoveMatchesToCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMoveMatchesToCollectionCompleted);
		}
		// Four-element array whose order must stay in step with the indices read in
		// OnBeginMoveMatchesToCollection.
		base.InvokeAsync(this.onBeginMoveMatchesToCollectionDelegate, new object[] {
											 editionContext,
											 matchIdList,
											 targetCollectionId,
											 moveDontCopy}, this.onEndMoveMatchesToCollectionDelegate, this.onMoveMatchesToCollectionCompletedDelegate, userState);
	}
	#endregion
	#region GetNavigationTreeDefinitionList
	/// <summary>
	/// First operation in this class with a result: the navigation tree comes back as a byte array,
	/// which this client passes on without reading.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	global::System.IAsyncResult WebPlayerDataServiceWCF.BeginGetNavigationTreeDefinitionList(long channelId, string securityToken, global::System.AsyncCallback callback, object asyncState)
	{
		return base.Channel.BeginGetNavigationTreeDefinitionList(channelId, securityToken, callback, asyncState);
	}

	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	byte[] WebPlayerDataServiceWCF.EndGetNavigationTreeDefinitionList(global::System.IAsyncResult result)
	{
		return base.Channel.EndGetNavigationTreeDefinitionList(result);
	}

	/// <summary>
	/// Two inputs: channelId is unboxed from slot 0 and securityToken is cast from slot 1.
	/// </summary>
	private System.IAsyncResult OnBeginGetNavigationTreeDefinitionList(object[] inValues, System.AsyncCallback callback, object asyncState)
	{
		long channelId = ((long)(inValues[0]));
		string securityToken = ((string)(inValues[1]));
		return ((WebPlayerDataServiceWCF)(this)).BeginGetNavigationTreeDefinitionList(channelId, securityToken, callback, asyncState);
	}
	/// <summary>
	/// End delegate for an operation that returns a value. The byte array becomes the only element
	/// of the results array.
	/// </summary>
	private object[] OnEndGetNavigationTreeDefinitionList(System.IAsyncResult result)
	{
		byte[] retVal = ((WebPlayerDataServiceWCF)(this)).EndGetNavigationTreeDefinitionList(result);
		return new object[] {
					retVal};
	}
	/// <summary>
	/// Completion for an operation with a result; the payload travels in e.Results, not in a
	/// separate field.
	/// </summary>
	private void OnGetNavigationTreeDefinitionListCompleted(object state)
	{
		if ((this.GetNavigationTreeDefinitionListCompleted != null))
		{
			InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
			// Unlike the void operations, this builds a type-specific event args object from
			// e.Results, so subscribers receive the byte array together with the error state.
			this.GetNavigationTreeDefinitionListCompleted(this, new GetNavigationTreeDefinitionListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
		}
	}
	/// <summary>
	/// Overload with a null userState.
	/// </summary>
	public void GetNavigationTreeDefinitionListAsync(long channelId, string securityToken)
	{
		this.GetNavigationTreeDefinitionListAsync(channelId, securityToken, null);
	}

	/// <summary>
	/// Same lazy delegate setup, with fields reserved for the navigation tree read.
	/// </summary>
	public void GetNavigationTreeDefinitionListAsync(long channelId, string securityToken, object userState)
	{
		if ((this.onBeginGetNavigationTreeDefinitionListDelegate == null))
		{
			this.onBeginGetNavigationTreeDefinitionListDelegate = new BeginOperationDelegate(this.OnBeginGetNavigationTreeDefinitionList);
		}
		if ((this.onEndGetNavigationTreeDefinitionListDelegate == null))
		{
			this.onEndGetNavigationTreeDefinitionListDelegate = new EndOperationDelegate(this.OnEndGetNavigationTreeDefinitionList);
		}
		if ((this.onGetNavigationTreeDefinitionListCompletedDelegate == null))
		{
			this.onGetNavigationTreeDefinitionListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNavigationTreeDefinitionListCompleted);
		}
		// Two-element array: channelId at 0 and securityToken at 1, matching
		// OnBeginGetNavigationTreeDefinitionList.
		base.InvokeAsync(this.onBeginGetNavigationTreeDefinitionListDelegate, new object[] {
											 channelId,
											 securityToken}, this.onEndGetNavigationTreeDefinitionListDelegate, this.onGetNavigationTreeDefinitionListCompletedDelegate, userState);
	}
	#endregion
	#region SetNavigationTreeDefinitionList
	/// <summary>
	/// Sends a replacement navigation tree as raw bytes under an edition context. Only success or
	/// an error comes back.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	global::System.IAsyncResult WebPlayerDataServiceWCF.BeginSetNavigationTreeDefinitionList(Renmevik.Library.Web.EditionContext editionContext, byte[] newNavigationTree, global::System.AsyncCallback callback, object asyncState)
	{
		return base.Channel.BeginSetNavigationTreeDefinitionList(editionContext, newNavigationTree, callback, asyncState);
	}

	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	void WebPlayerDataServiceWCF.EndSetNavigationTreeDefinitionList(global::System.IAsyncResult result)
	{
		base.Channel.EndSetNavigationTreeDefinitionList(result);
	}

	/// <summary>
	/// Reads the edition context from slot 0 and the tree bytes from slot 1.
	/// </summary>
	private System.IAsyncResult OnBeginSetNavigationTreeDefinitionList(object[] inValues, System.AsyncCallback callback, object asyncState)
	{
		Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
		// The byte array is forwarded by reference; this client neither checks nor reads its
		// contents.
		byte[] newNavigationTree = ((byte[])(inValues[1]));
		return ((WebPlayerDataServiceWCF)(this)).BeginSetNavigationTreeDefinitionList(editionContext, newNavigationTree, callback, asyncState);
	}
	/// <summary>
	/// Void operation, so null is returned once End has run.
	/// </summary>
	private object[] OnEndSetNavigationTreeDefinitionList(System.IAsyncResult result)
	{
		((WebPlayerDataServiceWCF)(this)).EndSetNavigationTreeDefinitionList(result);
		return null;
	}
	private void OnSetNavigationTreeDefinitionListCompleted(object state)
	{
		// A failed upload is reported only as the event's Error; without a subscriber, nobody sees
		// it.
		if ((this.SetNavigationTreeDefinitionListCompleted != null))
		{
			InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
			this.SetNavigationTreeDefinitionListCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
		}
	}
	/// <summary>
	/// Overload with a null userState.
	/// </summary>
	public void SetNavigationTreeDefinitionListAsync(Renmevik.Library.Web.EditionContext editionContext, byte[] newNavigationTree)
	{
		this.SetNavigationTreeDefinitionListAsync(editionContext, newNavigationTree, null);
	}

	/// <summary>
	/// Packs context and bytes, then follows the same InvokeAsync path as the other operations.
	/// </summary>
	public void SetNavigationTreeDefinitionListAsync(Renmevik.Library.Web.EditionContext editionContext, byte[] newNavigationTree, object userState)
	{
		if ((this.onBeginSetNavigationTreeDefinitionListDelegate == null))
		{
			this.onBeginSetNavigationTreeDefinitionListDelegate = new BeginOperationDelegate(this.OnBeginSetNavigationTreeDefinitionList);
		}
		if ((this.onEndSetNavigationTreeDefinitionListDelegate == null))
		{
			this.onEndSetNavigationTreeDefinitionListDelegate = new EndOperationDelegate(this.OnEndSetNavigationTreeDefinitionList);
		}
		if ((this.onSetNavigationTreeDefinitionListCompletedDelegate == null))
		{
			this.onSetNavigationTreeDefinitionListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetNavigationTreeDefinitionListCompleted);
		}
		base.InvokeAsync(this.onBeginSetNavigationTreeDefinitionListDelegate, new object[] {
											 editionContext,
											 newNavigationTree}, this.onEndSetNavigationTreeDefinitionListDelegate, this.onSetNavigationTreeDefinitionListCompletedDelegate, userState);
	}
	#endregion
	#region GetDocumentKeywordManager
	/// <summary>
	/// Fetches keyword data for an edition context. The reply is an array of KeywordManagerRawItem,
	/// which is handed on as it is.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	global::System.IAsyncResult WebPlayerDataServiceWCF.BeginGetDocumentKeywordManager(Renmevik.Library.Web.EditionContext editionContext, global::System.AsyncCallback callback, object asyncState)
	{
		return base.Channel.BeginGetDocumentKeywordManager(editionContext, callback, asyncState);
	}

	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	Renmevik.Library.Base.KeywordManagerRawItem[] WebPlayerDataServiceWCF.EndGetDocumentKeywordManager(global::System.IAsyncResult result)
	{
		return base.Channel.EndGetDocumentKeywordManager(result);
	}

	/// <summary>
	/// With a single input, the array has one slot, read at index 0.
	/// </summary>
	private System.IAsyncResult OnBeginGetDocumentKeywordManager(object[] inValues, System.AsyncCallback callback, object asyncState)
	{
		Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
		return ((WebPlayerDataServiceWCF)(this)).BeginGetDocumentKeywordManager(editionContext, callback, asyncState);
	}
	/// <summary>
	/// The item array is wrapped as the only result, so it sits at index 0 of the array given to
	/// the event args.
	/// </summary>
	private object[] OnEndGetDocumentKeywordManager(System.IAsyncResult result)
	{
		Renmevik.Library.Base.KeywordManagerRawItem[] retVal = ((WebPlayerDataServiceWCF)(this)).EndGetDocumentKeywordManager(result);
		return new object[] {
					retVal};
	}

	/// <summary>
	/// Passes e.Results to GetDocumentKeywordManagerCompletedEventArgs, so subscribers get the item
	/// array.
	/// </summary>
	private void OnGetDocumentKeywordManagerCompleted(object state)
	{
		if ((this.GetDocumentKeywordManagerCompleted != null))
		{
			InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
			this.GetDocumentKeywordManagerCompleted(this, new GetDocumentKeywordManagerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
		}
	}
	/// <summary>
	/// Overload with a null userState.
	/// </summary>
	public void GetDocumentKeywordManagerAsync(Renmevik.Library.Web.EditionContext editionContext)
	{
		this.GetDocumentKeywordManagerAsync(editionContext, null);
	}

	/// <summary>
	/// Caches its own three delegates, kept separate from the segment keyword operation below.
	/// </summary>
	public void GetDocumentKeywordManagerAsync(Renmevik.Library.Web.EditionContext editionContext, object userState)
	{
		if ((this.onBeginGetDocumentKeywordManagerDelegate == null))
		{
			this.onBeginGetDocumentKeywordManagerDelegate = new BeginOperationDelegate(this.OnBeginGetDocumentKeywordManager);
		}
		if ((this.onEndGetDocumentKeywordManagerDelegate == null))
		{
			this.onEndGetDocumentKeywordManagerDelegate = new EndOperationDelegate(this.OnEndGetDocumentKeywordManager);
		}
		if ((this.onGetDocumentKeywordManagerCompletedDelegate == null))
		{
			this.onGetDocumentKeywordManagerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDocumentKeywordManagerCompleted);
		}
		// One-element argument array containing only the edition context.
		base.InvokeAsync(this.onBeginGetDocumentKeywordManagerDelegate, new object[] {
											 editionContext}, this.onEndGetDocumentKeywordManagerDelegate, this.onGetDocumentKeywordManagerCompletedDelegate, userState);
	}
	#endregion
	#region GetSegmentKeywordManager
	/// <summary>
	/// Same shape as the document keyword call, but bound to the separate segment keyword operation
	/// on the channel. The two results are not combined here.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	global::System.IAsyncResult WebPlayerDataServiceWCF.BeginGetSegmentKeywordManager(global::Renmevik.Library.Web.EditionContext editionContext, global::System.AsyncCallback callback, object asyncState)
	{
		return base.Channel.BeginGetSegmentKeywordManager(editionContext, callback, asyncState);
	}

	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	Renmevik.Library.Base.KeywordManagerRawItem[] WebPlayerDataServiceWCF.EndGetSegmentKeywordManager(global::System.IAsyncResult result)
	{
		return base.Channel.EndGetSegmentKeywordManager(result);
	}

	private System.IAsyncResult OnBeginGetSegmentKeywordManager(object[] inValues, System.AsyncCallback callback, object asyncState)
	{
		global::Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
		return ((WebPlayerDataServiceWCF)(this)).BeginGetSegmentKeywordManager(editionContext, callback, asyncState);
	}
	/// <summary>
	/// Wraps the returned KeywordManagerRawItem array as the only result.
	/// </summary>
	private object[] OnEndGetSegmentKeywordManager(System.IAsyncResult result)
	{
		global::Renmevik.Library.Base.KeywordManagerRawItem[] retVal = ((WebPlayerDataServiceWCF)(this)).EndGetSegmentKeywordManager(result);
		return new object[] {
					retVal};
	}
	private void OnGetSegmentKeywordManagerCompleted(object state)
	{
		// Subscriber check, the same as in every other completion callback here.
		if ((this.GetSegmentKeywordManagerCompleted != null))
		{
			InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
			// The segment-specific event args receive the results array, the error, the cancel
			// flag and userState.
			this.GetSegmentKeywordManagerCompleted(this, new GetSegmentKeywordManagerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
		}
	}
	/// <summary>
	/// Overload with a null userState.
	/// </summary>
	public void GetSegmentKeywordManagerAsync(Renmevik.Library.Web.EditionContext editionContext)
	{
		this.GetSegmentKeywordManagerAsync(editionContext, null);
	}

	/// <summary>
	/// Lazy delegate setup followed by InvokeAsync with a single-slot array.
	/// </summary>
	public void GetSegmentKeywordManagerAsync(Renmevik.Library.Web.EditionContext editionContext, object userState)
	{
		if ((this.onBeginGetSegmentKeywordManagerDelegate == null))
		{
			this.onBeginGetSegmentKeywordManagerDelegate = new BeginOperationDelegate(this.OnBeginGetSegmentKeywordManager);
		}
		if ((this.onEndGetSegmentKeywordManagerDelegate == null))
		{
			this.onEndGetSegmentKeywordManagerDelegate = new EndOperationDelegate(this.OnEndGetSegmentKeywordManager);
		}
		if ((this.onGetSegmentKeywordManagerCompletedDelegate == null))
		{
			this.onGetSegmentKeywordManagerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentKeywordManagerCompleted);
		}
		base.InvokeAsync(this.onBeginGetSegmentKeywordManagerDelegate, new object[] {
											 editionContext}, this.onEndGetSegmentKeywordManagerDelegate, this.onGetSegmentKeywordManagerCompletedDelegate, userState);
	}
	#endregion
	#region AddKeywordForMatches
	/// <summary>
	/// Sends one keyword together with an array of match ids. The int returned by the service is
	/// passed on unchanged.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	global::System.IAsyncResult WebPlayerDataServiceWCF.BeginAddKeywordForMatches(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.KeywordWrapper newKeyword, global::System.AsyncCallback callback, object asyncState)
	{
		return base.Channel.BeginAddKeywordForMatches(editionContext, matchIdList, newKeyword, callback, asyncState);
	}

	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	int WebPlayerDataServiceWCF.EndAddKeywordForMatches(global::System.IAsyncResult result)
	{
		return base.Channel.EndAddKeywordForMatches(result);
	}

	/// <summary>
	/// Unpacks the context, the id array and the keyword from slots 0, 1 and 2.
	/// </summary>
	private System.IAsyncResult OnBeginAddKeywordForMatches(object[] inValues, System.AsyncCallback callback, object asyncState)
	{
		Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
		long[] matchIdList = ((long[])(inValues[1]));
		// Slot 2 must hold a KeywordWrapper or null. Any other type throws InvalidCastException
		// during the begin step, and InvokeAsync reports that as the Error.
		Renmevik.Library.Base.KeywordWrapper newKeyword = ((Renmevik.Library.Base.KeywordWrapper)(inValues[2]));
		return ((WebPlayerDataServiceWCF)(this)).BeginAddKeywordForMatches(editionContext, matchIdList, newKeyword, callback, asyncState);
	}
	/// <summary>
	/// The int is boxed into a one-element results array, so subscribers receive it through the
	/// event args and not as a return value.
	/// </summary>
	private object[] OnEndAddKeywordForMatches(System.IAsyncResult result)
	{
		int retVal = ((WebPlayerDataServiceWCF)(this)).EndAddKeywordForMatches(result);
		return new object[] {
					retVal};
	}
	/// <summary>
	/// Completion for the keyword add; with no subscriber, the returned count is lost.
	/// </summary>
	private void OnAddKeywordForMatchesCompleted(object state)
	{
		if ((this.AddKeywordForMatchesCompleted != null))
		{
			InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
			// Builds AddKeywordForMatchesCompletedEventArgs from e.Results so the boxed int
			// reaches handlers.
			this.AddKeywordForMatchesCompleted(this, new AddKeywordForMatchesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
		}
	}
	/// <summary>
	/// Overload with a null userState.
	/// </summary>
	public void AddKeywordForMatchesAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.KeywordWrapper newKeyword)
	{
		this.AddKeywordForMatchesAsync(editionContext, matchIdList, newKeyword, null);
	}

	/// <summary>
	/// Full form; the three arguments are packed in the order OnBeginAddKeywordForMatches reads
	/// them.
	/// </summary>
	public void AddKeywordForMatchesAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.KeywordWrapper newKeyword, object userState)
	{
		if ((this.onBeginAddKeywordForMatchesDelegate == null))
		{
			this.onBeginAddKeywordForMatchesDelegate = new BeginOperationDelegate(this.OnBeginAddKeywordForMatches);
		}
		if ((this.onEndAddKeywordForMatchesDelegate == null))
		{
			this.onEndAddKeywordForMatchesDelegate = new EndOperationDelegate(this.OnEndAddKeywordForMatches);
		}
		if ((this.onAddKeywordForMatchesCompletedDelegate == null))
		{
			this.onAddKeywordForMatchesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddKeywordForMatchesCompleted);
		}
		// Array order: context at 0, ids at 1, keyword at 2.
		base.InvokeAsync(this.onBeginAddKeywordForMatchesDelegate, new object[] {
											 editionContext,
											 matchIdList,
											 newKeyword}, this.onEndAddKeywordForMatchesDelegate, this.onAddKeywordForMatchesCompletedDelegate, userState);
	}
	#endregion
	#region UnassignKeywordForMatches
	/// <summary>
	/// Takes the same three inputs as AddKeywordForMatches, with the keyword parameter named
	/// keywordToDelete, and also returns an int.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	global::System.IAsyncResult WebPlayerDataServiceWCF.BeginUnassignKeywordForMatches(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.KeywordWrapper keywordToDelete, global::System.AsyncCallback callback, object asyncState)
	{
		return base.Channel.BeginUnassignKeywordForMatches(editionContext, matchIdList, keywordToDelete, callback, asyncState);
	}

	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	int WebPlayerDataServiceWCF.EndUnassignKeywordForMatches(global::System.IAsyncResult result)
	{
		return base.Channel.EndUnassignKeywordForMatches(result);
	}

	/// <summary>
	/// Positional unpacking identical to OnBeginAddKeywordForMatches. The slot types must match
	/// exactly, or the casts throw.
	/// </summary>
	private System.IAsyncResult OnBeginUnassignKeywordForMatches(object[] inValues, System.AsyncCallback callback, object asyncState)
	{
		Renmevik.Library.Web.EditionContext editionContext = ((Renmevik.Library.Web.EditionContext)(inValues[0]));
		long[] matchIdList = ((long[])(inValues[1]));
		Renmevik.Library.Base.KeywordWrapper keywordToDelete = ((Renmevik.Library.Base.KeywordWrapper)(inValues[2]));
		return ((WebPlayerDataServiceWCF)(this)).BeginUnassignKeywordForMatches(editionContext, matchIdList, keywordToDelete, callback, asyncState);
	}
	/// <summary>
	/// Boxes the returned int as the only result.
	/// </summary>
	private object[] OnEndUnassignKeywordForMatches(System.IAsyncResult result)
	{
		int retVal = ((WebPlayerDataServiceWCF)(this)).EndUnassignKeywordForMatches(result);
		return new object[] {
					retVal};
	}
	/// <summary>
	/// Completion callback for the unassign operation; it does nothing when no handler is attached.
	/// </summary>
	private void OnUnassignKeywordForMatchesCompleted(object state)
	{
		if ((this.UnassignKeywordForMatchesCompleted != null))
		{
			InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
			// Forwards e.Results so the int from the end step reaches subscribers along with the
			// error state and userState.
			this.UnassignKeywordForMatchesCompleted(this, new UnassignKeywordForMatchesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
		}
	}
	#endregion
}
}
