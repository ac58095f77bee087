using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Threading;
using Renmevik.Library.Base;
using Renmevik.Library.Web;

namespace Renmevik.Library.Web {
	/// <summary>
	/// Websession WCF client.
	/// </summary>
	public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF
	{
		/// <summary>
		/// Modifies all keywords associated with the match.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="keywordListWrapper">The new keywords.</param>
		/// <param name="userState">User-defined state to be passed to the method that is invoked by the caller when an asynchronous operation completes.</param>
		public void ModifyMatchKeywordsAsync(EditionContext editionContext, KeywordListWrapper keywordListWrapper, object userState)
		{
			// The three delegates are created on first use and then cached in fields, so every
			// later call reuses the same instances instead of allocating new ones.
			if ((onBeginModifyMatchKeywordsDelegate == null))
			{
				onBeginModifyMatchKeywordsDelegate = OnBeginModifyMatchKeywords;
			}
			if ((onEndModifyMatchKeywordsDelegate == null))
			{
				onEndModifyMatchKeywordsDelegate = OnEndModifyMatchKeywords;
			}
			if ((onModifyMatchKeywordsCompletedDelegate == null))
			{
				onModifyMatchKeywordsCompletedDelegate = OnModifyMatchKeywordsCompleted;
			}
			// The array order (context first, then keywords) must match the index casts in the
			// begin handler; a swap shows up as an InvalidCastException when the request is sent.
			InvokeAsync(onBeginModifyMatchKeywordsDelegate, new object[] { editionContext, keywordListWrapper }, onEndModifyMatchKeywordsDelegate, onModifyMatchKeywordsCompletedDelegate, userState);
		}

		/// <summary>
		/// Modifies all information associated with the scene with the given identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="newName">The new name to be associated with the scene with the given identifier. Specify null if no modification is to be performed.</param>
		/// <param name="newDescription">The new description to be associated with the scene with the given identifier. Specify null if no modification is to be performed.</param>
		/// <param name="callback">The <see cref="T:System.AsyncCallback" /> delegate.</param>
		/// <param name="asyncState">The state object passed to the <see cref="BeginModifySceneInfo"/> delegate.</param>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginModifySceneInfo(EditionContext editionContext, System.Int64 sceneId, string newName, string newDescription, System.AsyncCallback callback, object asyncState)
		{
			// Sends the request on the channel. A null name or description is forwarded unchanged;
			// per the parameter docs, the server reads null as "leave this field as it is".
			return base.Channel.BeginModifySceneInfo(editionContext, sceneId, newName, newDescription, callback, asyncState);
		}

		/// <summary>
		/// Handles the end of asynchronous operation <see cref="ModifySceneInfo"/>.
		/// </summary>
		/// <param name="result">The <see cref="T:System.IAsyncResult" /> that represents the asynchronous operation.</param>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		void WebPlayerDataServiceWCF.EndModifySceneInfo(System.IAsyncResult result)
		{
			// Any fault the server raises for this call is rethrown here. Through InvokeAsync it
			// reaches subscribers as the Error of the completion event rather than as a thrown
			// exception.
			base.Channel.EndModifySceneInfo(result);
		}

		/// <summary>
		/// Unpacks the object array built by ModifySceneInfoAsync. Index 0 is the context, 1 the
		/// scene id, 2 the name and 3 the description; this order must stay in step with the array
		/// built there.
		/// </summary>
		private System.IAsyncResult OnBeginModifySceneInfo(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			EditionContext editionContext = ((EditionContext)(inValues[0]));
			// Unboxing needs the exact boxed type. This works because the array is built from an
			// Int64 parameter; a boxed Int32 at this index would throw InvalidCastException.
			System.Int64 sceneId = ((System.Int64)(inValues[1]));
			string newName = ((string)(inValues[2]));
			string newDescription = ((string)(inValues[3]));
			// Goes through the explicit interface implementation, which cannot be reached by name
			// on the class itself.
			return ((WebPlayerDataServiceWCF)(this)).BeginModifySceneInfo(editionContext, sceneId, newName, newDescription, callback, asyncState);
		}

		/// <summary>
		/// The operation has no return value, so no results array is produced.
		/// </summary>
		private object[] OnEndModifySceneInfo(System.IAsyncResult result)
		{
			((WebPlayerDataServiceWCF)(this)).EndModifySceneInfo(result);
			// The completion handler reads only Error, Cancelled and UserState, so a null result
			// here is never read.
			return null;
		}

		/// <summary>
		/// Runs through the SendOrPostCallback passed to InvokeAsync, which ClientBase posts back
		/// on the context captured when the call started, normally the UI thread.
		/// </summary>
		private void OnModifySceneInfoCompleted(object state)
		{
			// With no subscriber the outcome is dropped, including any error, so a failed call
			// goes unnoticed unless someone has subscribed first.
			if ((this.ModifySceneInfoCompleted != null))
			{
				// The state is always the InvokeAsyncCompletedEventArgs that ClientBase builds for
				// this operation, so the cast holds.
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.ModifySceneInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
			}
		}

		/// <summary>
		/// Modifies all information associated with the scene with the given identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="newName">The new name to be associated with the scene with the given identifier. Specify null if no modification is to be performed.</param>
		/// <param name="newDescription">The new description to be associated with the scene with the given identifier. Specify null if no modification is to be performed.</param>
		public void ModifySceneInfoAsync(EditionContext editionContext, System.Int64 sceneId, string newName, string newDescription)
		{
			// A null user state is passed, so subscribers cannot tell concurrent calls of this
			// operation apart.
			this.ModifySceneInfoAsync(editionContext, sceneId, newName, newDescription, null);
		}

		/// <summary>
		/// Modifies all information associated with the scene with the given identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="newName">The new name to be associated with the scene with the given identifier. Specify null if no modification is to be performed.</param>
		/// <param name="newDescription">The new description to be associated with the scene with the given identifier. Specify null if no modification is to be performed.</param>
		/// <param name="userState">User-defined state to be passed to the method that is invoked by the caller when an asynchronous operation completes.</param>
		public void ModifySceneInfoAsync(EditionContext editionContext, System.Int64 sceneId, string newName, string newDescription, object userState)
		{
			// Same lazy caching as the other operations. The check-then-assign is not locked, but
			// a race would only make a duplicate delegate of the same method.
			if ((this.onBeginModifySceneInfoDelegate == null))
			{
				this.onBeginModifySceneInfoDelegate = new BeginOperationDelegate(this.OnBeginModifySceneInfo);
			}
			if ((this.onEndModifySceneInfoDelegate == null))
			{
				this.onEndModifySceneInfoDelegate = new EndOperationDelegate(this.OnEndModifySceneInfo);
			}
			if ((this.onModifySceneInfoCompletedDelegate == null))
			{
				this.onModifySceneInfoCompletedDelegate = new SendOrPostCallback(this.OnModifySceneInfoCompleted);
			}
			// Returns at once; the outcome arrives only through ModifySceneInfoCompleted.
			base.InvokeAsync(this.onBeginModifySceneInfoDelegate, new object[] { editionContext, sceneId, newName, newDescription }, this.onEndModifySceneInfoDelegate, this.onModifySceneInfoCompletedDelegate, userState);
		}

		/// <summary>
		/// Modifies all keywords associated with the scene with the given identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="keywordListWrapper">The new keywords.</param>
		/// <param name="callback">The <see cref="T:System.AsyncCallback" /> delegate.</param>
		/// <param name="asyncState">The state object passed to the <see cref="BeginModifySceneKeywords"/> delegate.</param>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginModifySceneKeywords(EditionContext editionContext, System.Int64 sceneId, KeywordListWrapper keywordListWrapper, System.AsyncCallback callback, object asyncState)
		{
			// Sends the new keyword list for the scene. The keyword wrapper is handed to the
			// channel as is.
			return base.Channel.BeginModifySceneKeywords(editionContext, sceneId, keywordListWrapper, callback, asyncState);
		}

		/// <summary>
		/// Handles the end of asynchronous operation <see cref="ModifySceneKeywords"/>.
		/// </summary>
		/// <param name="result">The <see cref="T:System.IAsyncResult" /> that represents the asynchronous operation.</param>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		void WebPlayerDataServiceWCF.EndModifySceneKeywords(System.IAsyncResult result)
		{
			// Rethrows any server fault, which InvokeAsync turns into the Error of the completion
			// event.
			base.Channel.EndModifySceneKeywords(result);
		}

		/// <summary>
		/// Index 0 is the context, 1 the scene id and 2 the keyword wrapper. This must match the
		/// array built in ModifySceneKeywordsAsync.
		/// </summary>
		private System.IAsyncResult OnBeginModifySceneKeywords(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			EditionContext editionContext = ((EditionContext)(inValues[0]));
			// The exact Int64 unboxing holds because the value was boxed from an Int64 parameter.
			System.Int64 sceneId = ((System.Int64)(inValues[1]));
			KeywordListWrapper keywordListWrapper = ((KeywordListWrapper)(inValues[2]));
			return ((WebPlayerDataServiceWCF)(this)).BeginModifySceneKeywords(editionContext, sceneId, keywordListWrapper, callback, asyncState);
		}

		/// <summary>
		/// A void operation, so there are no results to carry.
		/// </summary>
		private object[] OnEndModifySceneKeywords(System.IAsyncResult result)
		{
			((WebPlayerDataServiceWCF)(this)).EndModifySceneKeywords(result);
			// The null result is never read by the completion handler.
			return null;
		}

		/// <summary>
		/// Raised on the context captured by InvokeAsync.
		/// </summary>
		private void OnModifySceneKeywordsCompleted(object state)
		{
			// Without a subscriber, any error from this call is silently lost.
			if ((this.ModifySceneKeywordsCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.ModifySceneKeywordsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
			}
		}

		/// <summary>
		/// Modifies all keywords associated with the scene with the given identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="keywordListWrapper">The new keywords.</param>
		public void ModifySceneKeywordsAsync(EditionContext editionContext, System.Int64 sceneId, KeywordListWrapper keywordListWrapper)
		{
			// A null user state means concurrent keyword updates cannot be told apart in the
			// event.
			this.ModifySceneKeywordsAsync(editionContext, sceneId, keywordListWrapper, null);
		}

		/// <summary>
		/// Modifies all keywords associated with the scene with the given identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="keywordListWrapper">The new keywords.</param>
		/// <param name="userState">User-defined state to be passed to the method that is invoked by the caller when an asynchronous operation completes.</param>
		public void ModifySceneKeywordsAsync(EditionContext editionContext, System.Int64 sceneId, KeywordListWrapper keywordListWrapper, object userState)
		{
			// The delegates are built once and reused on later calls.
			if ((this.onBeginModifySceneKeywordsDelegate == null))
			{
				this.onBeginModifySceneKeywordsDelegate = new BeginOperationDelegate(this.OnBeginModifySceneKeywords);
			}
			if ((this.onEndModifySceneKeywordsDelegate == null))
			{
				this.onEndModifySceneKeywordsDelegate = new EndOperationDelegate(this.OnEndModifySceneKeywords);
			}
			if ((this.onModifySceneKeywordsCompletedDelegate == null))
			{
				this.onModifySceneKeywordsCompletedDelegate = new SendOrPostCallback(this.OnModifySceneKeywordsCompleted);
			}
			// The argument order must match the indices read in OnBeginModifySceneKeywords.
			base.InvokeAsync(this.onBeginModifySceneKeywordsDelegate, new object[] { editionContext, sceneId, keywordListWrapper }, this.onEndModifySceneKeywordsDelegate, this.onModifySceneKeywordsCompletedDelegate, userState);
		}

		/// <summary>
		/// Modifies cue-in/cue-out of this segment and adjacent segments as necessary.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="segmentId">The identifier of the segment to modify.</param>
		/// <param name="newName">The new name to be associated with the segment with the given identifier. Specify null if no modification is to be performed.</param>
		/// <param name="newDescription">The new description to be associated with the segment with the given identifier. Specify null if no modification is to be performed.</param>
		/// <param name="newCueIn">The new cue-in value associated with the segment with the given identifier.</param>
		/// <param name="newCueOut">The new cue-out value associated with the segment with the given identifier.</param>
		/// <param name="callback">The <see cref="T:System.AsyncCallback" /> delegate.</param>
		/// <param name="asyncState">The state object passed to the <see cref="BeginModifySegmentAllInfo"/> delegate.</param>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginModifySegmentAllInfo(EditionContext editionContext, System.Int64 sceneId, System.Int64 segmentId, string newName, string newDescription, System.Int64 newCueIn, System.Int64 newCueOut, System.AsyncCallback callback, object asyncState)
		{
			// Seven values go to the server in one request. Per the summary, the server may also
			// move the neighbouring segments' cue points.
			return base.Channel.BeginModifySegmentAllInfo(editionContext, sceneId, segmentId, newName, newDescription, newCueIn, newCueOut, callback, asyncState);
		}

		/// <summary>
		/// Handles the end of asynchronous operation <see cref="ModifySegmentAllInfo"/>.
		/// </summary>
		/// <param name="result">The <see cref="T:System.IAsyncResult" /> that represents the asynchronous operation.</param>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		void WebPlayerDataServiceWCF.EndModifySegmentAllInfo(System.IAsyncResult result)
		{
			// Rethrows any server fault into the completion event's Error.
			base.Channel.EndModifySegmentAllInfo(result);
		}

		/// <summary>
		/// This has the longest argument array: context, scene, segment, name, description, cue-in,
		/// cue-out at indices 0 to 6. Inserting a parameter means shifting every later index here
		/// and in the array built below.
		/// </summary>
		private System.IAsyncResult OnBeginModifySegmentAllInfo(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			EditionContext editionContext = ((EditionContext)(inValues[0]));
			System.Int64 sceneId = ((System.Int64)(inValues[1]));
			// The segment id and both cue values must be boxed as Int64, or unboxing fails.
			System.Int64 segmentId = ((System.Int64)(inValues[2]));
			string newName = ((string)(inValues[3]));
			string newDescription = ((string)(inValues[4]));
			// The cue values are passed through untouched. Nothing here checks that cue-in is
			// before cue-out.
			System.Int64 newCueIn = ((System.Int64)(inValues[5]));
			System.Int64 newCueOut = ((System.Int64)(inValues[6]));
			return ((WebPlayerDataServiceWCF)(this)).BeginModifySegmentAllInfo(editionContext, sceneId, segmentId, newName, newDescription, newCueIn, newCueOut, callback, asyncState);
		}

		/// <summary>
		/// A void operation with no results.
		/// </summary>
		private object[] OnEndModifySegmentAllInfo(System.IAsyncResult result)
		{
			((WebPlayerDataServiceWCF)(this)).EndModifySegmentAllInfo(result);
			// The completion handler never reads this null.
			return null;
		}

		/// <summary>
		/// Posted on the calling context captured by InvokeAsync.
		/// </summary>
		private void OnModifySegmentAllInfoCompleted(object state)
		{
			// With no subscriber the outcome, including errors, is dropped.
			if ((this.ModifySegmentAllInfoCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.ModifySegmentAllInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
			}
		}

		/// <summary>
		/// Modifies cue-in/cue-out of this segment and adjacent segments as necessary.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="segmentId">The identifier of the segment to modify.</param>
		/// <param name="newName">The new name to be associated with the segment with the given identifier. Specify null if no modification is to be performed.</param>
		/// <param name="newDescription">The new description to be associated with the segment with the given identifier. Specify null if no modification is to be performed.</param>
		/// <param name="newCueIn">The new cue-in value associated with the segment with the given identifier.</param>
		/// <param name="newCueOut">The new cue-out value associated with the segment with the given identifier.</param>
		public void ModifySegmentAllInfoAsync(EditionContext editionContext, System.Int64 sceneId, System.Int64 segmentId, string newName, string newDescription, System.Int64 newCueIn, System.Int64 newCueOut)
		{
			// Forwards with a null user state.
			this.ModifySegmentAllInfoAsync(editionContext, sceneId, segmentId, newName, newDescription, newCueIn, newCueOut, null);
		}

		/// <summary>
		/// Modifies cue-in/cue-out of this segment and adjacent segments as necessary.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="segmentId">The identifier of the segment to modify.</param>
		/// <param name="newName">The new name to be associated with the segment with the given identifier. Specify null if no modification is to be performed.</param>
		/// <param name="newDescription">The new description to be associated with the segment with the given identifier. Specify null if no modification is to be performed.</param>
		/// <param name="newCueIn">The new cue-in value associated with the segment with the given identifier.</param>
		/// <param name="newCueOut">The new cue-out value associated with the segment with the given identifier.</param>
		/// <param name="userState">User-defined state to be passed to the method that is invoked by the caller when an asynchronous operation completes.</param>
		public void ModifySegmentAllInfoAsync(EditionContext editionContext, System.Int64 sceneId, System.Int64 segmentId, string newName, string newDescription, System.Int64 newCueIn, System.Int64 newCueOut, object userState)
		{
			// The delegates are cached on first use.
			if ((this.onBeginModifySegmentAllInfoDelegate == null))
			{
				this.onBeginModifySegmentAllInfoDelegate = new BeginOperationDelegate(this.OnBeginModifySegmentAllInfo);
			}
			if ((this.onEndModifySegmentAllInfoDelegate == null))
			{
				this.onEndModifySegmentAllInfoDelegate = new EndOperationDelegate(this.OnEndModifySegmentAllInfo);
			}
			if ((this.onModifySegmentAllInfoCompletedDelegate == null))
			{
				this.onModifySegmentAllInfoCompletedDelegate = new SendOrPostCallback(this.OnModifySegmentAllInfoCompleted);
			}
			// The element order must mirror the indices in OnBeginModifySegmentAllInfo exactly.
			base.InvokeAsync(this.onBeginModifySegmentAllInfoDelegate, new object[] { editionContext, sceneId, segmentId, newName, newDescription, newCueIn, newCueOut }, this.onEndModifySegmentAllInfoDelegate, this.onModifySegmentAllInfoCompletedDelegate, userState);
		}

		/// <summary>
		/// Modifies information associated with the segment with the given identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="segmentId">The identifier of the segment to modify.</param>
		/// <param name="newName">The new name to be associated with the segment with the given identifier. Specify null if no modification is to be performed.</param>
		/// <param name="newDescription">The new description to be associated with the segment with the given identifier. Specify null if no modification is to be performed.</param>
		/// <param name="callback">The <see cref="T:System.AsyncCallback" /> delegate.</param>
		/// <param name="asyncState">The state object passed to the <see cref="BeginModifySegmentInfo"/> delegate.</param>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginModifySegmentInfo(EditionContext editionContext, System.Int64 sceneId, System.Int64 segmentId, string newName, string newDescription, System.AsyncCallback callback, object asyncState)
		{
			// Changes only the name and description. A null for either one means that field is
			// left as it is.
			return base.Channel.BeginModifySegmentInfo(editionContext, sceneId, segmentId, newName, newDescription, callback, asyncState);
		}

		/// <summary>
		/// Handles the end of asynchronous operation <see cref="ModifySegmentInfo"/>.
		/// </summary>
		/// <param name="result">The <see cref="T:System.IAsyncResult" /> that represents the asynchronous operation.</param>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		void WebPlayerDataServiceWCF.EndModifySegmentInfo(System.IAsyncResult result)
		{
			// Rethrows any server fault into the event's Error.
			base.Channel.EndModifySegmentInfo(result);
		}

		/// <summary>
		/// Index 0 is the context, 1 the scene id, 2 the segment id, 3 the name and 4 the
		/// description. This must match ModifySegmentInfoAsync.
		/// </summary>
		private System.IAsyncResult OnBeginModifySegmentInfo(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			EditionContext editionContext = ((EditionContext)(inValues[0]));
			System.Int64 sceneId = ((System.Int64)(inValues[1]));
			System.Int64 segmentId = ((System.Int64)(inValues[2]));
			string newName = ((string)(inValues[3]));
			string newDescription = ((string)(inValues[4]));
			return ((WebPlayerDataServiceWCF)(this)).BeginModifySegmentInfo(editionContext, sceneId, segmentId, newName, newDescription, callback, asyncState);
		}

		/// <summary>
		/// A void operation with no results.
		/// </summary>
		private object[] OnEndModifySegmentInfo(System.IAsyncResult result)
		{
			((WebPlayerDataServiceWCF)(this)).EndModifySegmentInfo(result);
			// The null result is never read.
			return null;
		}

		/// <summary>
		/// Posted on the context captured by InvokeAsync.
		/// </summary>
		private void OnModifySegmentInfoCompleted(object state)
		{
			// Without a subscriber, errors go unreported.
			if ((this.ModifySegmentInfoCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.ModifySegmentInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
			}
		}

		/// <summary>
		/// Modifies information associated with the segment with the given identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="segmentId">The identifier of the segment to modify.</param>
		/// <param name="newName">The new name to be associated with the segment with the given identifier. Specify null if no modification is to be performed.</param>
		/// <param name="newDescription">The new description to be associated with the segment with the given identifier. Specify null if no modification is to be performed.</param>
		public void ModifySegmentInfoAsync(EditionContext editionContext, System.Int64 sceneId, System.Int64 segmentId, string newName, string newDescription)
		{
			// Forwards with a null user state.
			this.ModifySegmentInfoAsync(editionContext, sceneId, segmentId, newName, newDescription, null);
		}

		/// <summary>
		/// Modifies information associated with the segment with the given identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="segmentId">The identifier of the segment to modify.</param>
		/// <param name="newName">The new name to be associated with the segment with the given identifier. Specify null if no modification is to be performed.</param>
		/// <param name="newDescription">The new description to be associated with the segment with the given identifier. Specify null if no modification is to be performed.</param>
		/// <param name="userState">User-defined state to be passed to the method that is invoked by the caller when an asynchronous operation completes.</param>
		public void ModifySegmentInfoAsync(EditionContext editionContext, System.Int64 sceneId, System.Int64 segmentId, string newName, string newDescription, object userState)
		{
			// The delegates are created once and reused.
			if ((this.onBeginModifySegmentInfoDelegate == null))
			{
				this.onBeginModifySegmentInfoDelegate = new BeginOperationDelegate(this.OnBeginModifySegmentInfo);
			}
			if ((this.onEndModifySegmentInfoDelegate == null))
			{
				this.onEndModifySegmentInfoDelegate = new EndOperationDelegate(this.OnEndModifySegmentInfo);
			}
			if ((this.onModifySegmentInfoCompletedDelegate == null))
			{
				this.onModifySegmentInfoCompletedDelegate = new SendOrPostCallback(this.OnModifySegmentInfoCompleted);
			}
			// The array order must match the index casts in OnBeginModifySegmentInfo.
			base.InvokeAsync(this.onBeginModifySegmentInfoDelegate, new object[] { editionContext, sceneId, segmentId, newName, newDescription }, this.onEndModifySegmentInfoDelegate, this.onModifySegmentInfoCompletedDelegate, userState);
		}

		/// <summary>
		/// Modifies the cue-in/cue-out of the segment with the given identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="segmentId">The identifier of the segment to modify.</param>
		/// <param name="newCueIn">The new cue-in value associated with the segment with the given identifier.</param>
		/// <param name="newCueOut">The new cue-out value associated with the segment with the given identifier.</param>
		/// <param name="callback">The <see cref="T:System.AsyncCallback" /> delegate.</param>
		/// <param name="asyncState">The state object passed to the <see cref="BeginModifySegmentCueInCueOut"/> delegate.</param>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginModifySegmentCueInCueOut(EditionContext editionContext, System.Int64 sceneId, System.Int64 segmentId, System.Int64 newCueIn, System.Int64 newCueOut, System.AsyncCallback callback, object asyncState)
		{
			// Changes only the cue points. The name and description are not part of this request.
			return base.Channel.BeginModifySegmentCueInCueOut(editionContext, sceneId, segmentId, newCueIn, newCueOut, callback, asyncState);
		}

		/// <summary>
		/// Handles the end of asynchronous operation <see cref="ModifySegmentCueInCueOut"/>.
		/// </summary>
		/// <param name="result">The <see cref="T:System.IAsyncResult" /> that represents the asynchronous operation.</param>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		void WebPlayerDataServiceWCF.EndModifySegmentCueInCueOut(System.IAsyncResult result)
		{
			// Rethrows any server fault into the event's Error.
			base.Channel.EndModifySegmentCueInCueOut(result);
		}

		/// <summary>
		/// Index 0 is the context, 1 the scene, 2 the segment, 3 the cue-in and 4 the cue-out. All
		/// three numbers must be boxed Int64.
		/// </summary>
		private System.IAsyncResult OnBeginModifySegmentCueInCueOut(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			EditionContext editionContext = ((EditionContext)(inValues[0]));
			System.Int64 sceneId = ((System.Int64)(inValues[1]));
			System.Int64 segmentId = ((System.Int64)(inValues[2]));
			// Swapping indices 3 and 4 would still unbox without error, since both are Int64, but
			// it would silently exchange cue-in and cue-out. Keep this order in step with the
			// builder.
			System.Int64 newCueIn = ((System.Int64)(inValues[3]));
			System.Int64 newCueOut = ((System.Int64)(inValues[4]));
			return ((WebPlayerDataServiceWCF)(this)).BeginModifySegmentCueInCueOut(editionContext, sceneId, segmentId, newCueIn, newCueOut, callback, asyncState);
		}

		/// <summary>
		/// A void operation with no results.
		/// </summary>
		private object[] OnEndModifySegmentCueInCueOut(System.IAsyncResult result)
		{
			((WebPlayerDataServiceWCF)(this)).EndModifySegmentCueInCueOut(result);
			// The null result is never read.
			return null;
		}

		/// <summary>
		/// Posted on the context captured by InvokeAsync.
		/// </summary>
		private void OnModifySegmentCueInCueOutCompleted(object state)
		{
			// With no subscriber the outcome is lost.
			if ((this.ModifySegmentCueInCueOutCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.ModifySegmentCueInCueOutCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
			}
		}

		/// <summary>
		/// Modifies the cue-in/cue-out of the segment with the given identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="segmentId">The identifier of the segment to modify.</param>
		/// <param name="newCueIn">The new cue-in value associated with the segment with the given identifier.</param>
		/// <param name="newCueOut">The new cue-out value associated with the segment with the given identifier.</param>
		public void ModifySegmentCueInCueOutAsync(EditionContext editionContext, System.Int64 sceneId, System.Int64 segmentId, System.Int64 newCueIn, System.Int64 newCueOut)
		{
			// Forwards with a null user state.
			this.ModifySegmentCueInCueOutAsync(editionContext, sceneId, segmentId, newCueIn, newCueOut, null);
		}

		/// <summary>
		/// Modifies the cue-in/cue-out of the segment with the given identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="segmentId">The identifier of the segment to modify.</param>
		/// <param name="newCueIn">The new cue-in value associated with the segment with the given identifier.</param>
		/// <param name="newCueOut">The new cue-out value associated with the segment with the given identifier.</param>
		/// <param name="userState">User-defined state to be passed to the method that is invoked by the caller when an asynchronous operation completes.</param>
		public void ModifySegmentCueInCueOutAsync(EditionContext editionContext, System.Int64 sceneId, System.Int64 segmentId, System.Int64 newCueIn, System.Int64 newCueOut, object userState)
		{
			// The delegates are cached on first use.
			if ((this.onBeginModifySegmentCueInCueOutDelegate == null))
			{
				this.onBeginModifySegmentCueInCueOutDelegate = new BeginOperationDelegate(this.OnBeginModifySegmentCueInCueOut);
			}
			if ((this.onEndModifySegmentCueInCueOutDelegate == null))
			{
				this.onEndModifySegmentCueInCueOutDelegate = new EndOperationDelegate(this.OnEndModifySegmentCueInCueOut);
			}
			if ((this.onModifySegmentCueInCueOutCompletedDelegate == null))
			{
				this.onModifySegmentCueInCueOutCompletedDelegate = new SendOrPostCallback(this.OnModifySegmentCueInCueOutCompleted);
			}
			// The order must mirror OnBeginModifySegmentCueInCueOut, especially cue-in before
			// cue-out.
			base.InvokeAsync(this.onBeginModifySegmentCueInCueOutDelegate, new object[] { editionContext, sceneId, segmentId, newCueIn, newCueOut }, this.onEndModifySegmentCueInCueOutDelegate, this.onModifySegmentCueInCueOutCompletedDelegate, userState);
		}

		/// <summary>
		/// Modifies all keywords associated with the segment with the given identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="segmentId">The identifier of the segment to modify.</param>
		/// <param name="keywordListWrapper">The new keywords.</param>
		/// <param name="callback">The <see cref="T:System.AsyncCallback" /> delegate.</param>
		/// <param name="asyncState">The state object passed to the <see cref="BeginModifySegmentKeywords"/> delegate.</param>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginModifySegmentKeywords(EditionContext editionContext, System.Int64 sceneId, System.Int64 segmentId, KeywordListWrapper keywordListWrapper, System.AsyncCallback callback, object asyncState)
		{
			// Sends the new keyword list for one segment.
			return base.Channel.BeginModifySegmentKeywords(editionContext, sceneId, segmentId, keywordListWrapper, callback, asyncState);
		}

		/// <summary>
		/// Handles the end of asynchronous operation <see cref="ModifySegmentKeywords"/>.
		/// </summary>
		/// <param name="result">The <see cref="T:System.IAsyncResult" /> that represents the asynchronous operation.</param>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		void WebPlayerDataServiceWCF.EndModifySegmentKeywords(System.IAsyncResult result)
		{
			// Rethrows any server fault into the event's Error.
			base.Channel.EndModifySegmentKeywords(result);
		}

		/// <summary>
		/// Index 0 is the context, 1 the scene, 2 the segment and 3 the keyword wrapper.
		/// </summary>
		private System.IAsyncResult OnBeginModifySegmentKeywords(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			EditionContext editionContext = ((EditionContext)(inValues[0]));
			// The scene and segment ids are both Int64, so exchanging them would not throw. It
			// would address the wrong record instead.
			System.Int64 sceneId = ((System.Int64)(inValues[1]));
			System.Int64 segmentId = ((System.Int64)(inValues[2]));
			KeywordListWrapper keywordListWrapper = ((KeywordListWrapper)(inValues[3]));
			return ((WebPlayerDataServiceWCF)(this)).BeginModifySegmentKeywords(editionContext, sceneId, segmentId, keywordListWrapper, callback, asyncState);
		}

		/// <summary>
		/// A void operation with no results.
		/// </summary>
		private object[] OnEndModifySegmentKeywords(System.IAsyncResult result)
		{
			((WebPlayerDataServiceWCF)(this)).EndModifySegmentKeywords(result);
			// The null result is never read.
			return null;
		}

		/// <summary>
		/// Posted on the context captured by InvokeAsync.
		/// </summary>
		private void OnModifySegmentKeywordsCompleted(object state)
		{
			// Errors are dropped when nobody has subscribed.
			if ((this.ModifySegmentKeywordsCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.ModifySegmentKeywordsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
			}
		}

		/// <summary>
		/// Modifies all keywords associated with the segment with the given identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="segmentId">The identifier of the segment to modify.</param>
		/// <param name="keywordListWrapper">The new keywords.</param>
		public void ModifySegmentKeywordsAsync(EditionContext editionContext, System.Int64 sceneId, System.Int64 segmentId, KeywordListWrapper keywordListWrapper)
		{
			// Forwards with a null user state.
			this.ModifySegmentKeywordsAsync(editionContext, sceneId, segmentId, keywordListWrapper, null);
		}

		/// <summary>
		/// Modifies all keywords associated with the segment with the given identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="sceneId">The identifier of the scene to modify.</param>
		/// <param name="segmentId">The identifier of the segment to modify.</param>
		/// <param name="keywordListWrapper">The new keywords.</param>
		/// <param name="userState">User-defined state to be passed to the method that is invoked by the caller when an asynchronous operation completes.</param>
		public void ModifySegmentKeywordsAsync(EditionContext editionContext, System.Int64 sceneId, System.Int64 segmentId, KeywordListWrapper keywordListWrapper, object userState)
		{
			// The delegates are cached on first use.
			if ((this.onBeginModifySegmentKeywordsDelegate == null))
			{
				this.onBeginModifySegmentKeywordsDelegate = new BeginOperationDelegate(this.OnBeginModifySegmentKeywords);
			}
			if ((this.onEndModifySegmentKeywordsDelegate == null))
			{
				this.onEndModifySegmentKeywordsDelegate = new EndOperationDelegate(this.OnEndModifySegmentKeywords);
			}
			if ((this.onModifySegmentKeywordsCompletedDelegate == null))
			{
				this.onModifySegmentKeywordsCompletedDelegate = new SendOrPostCallback(this.OnModifySegmentKeywordsCompleted);
			}
			// The order must match the indices in OnBeginModifySegmentKeywords.
			base.InvokeAsync(this.onBeginModifySegmentKeywordsDelegate, new object[] { editionContext, sceneId, segmentId, keywordListWrapper }, this.onEndModifySegmentKeywordsDelegate, this.onModifySegmentKeywordsCompletedDelegate, userState);
		}

		/// <summary>
		/// Adds a segment.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="newSegmentToCreate">Information about the new segment to create.</param>
		/// <param name="callback">The <see cref="T:System.AsyncCallback" /> delegate.</param>
		/// <param name="asyncState">The state object passed to the <see cref="BeginAddSegment"/> delegate.</param>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginAddSegment(EditionContext editionContext, NewSegmentCreationInfo newSegmentToCreate, System.AsyncCallback callback, object asyncState)
		{
			// Unlike the modify calls, this operation returns data: the details of the created
			// segment.
			return base.Channel.BeginAddSegment(editionContext, newSegmentToCreate, callback, asyncState);
		}

		/// <summary>
		/// Handles the end of asynchronous operation <see cref="AddSegment"/>.
		/// </summary>
		/// <param name="result">The <see cref="T:System.IAsyncResult" /> that represents the asynchronous operation.</param>
		/// <returns>
		/// The added segment details.
		/// </returns>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		NewSegmentCreatedInfo WebPlayerDataServiceWCF.EndAddSegment(System.IAsyncResult result)
		{
			// Returns the server's NewSegmentCreatedInfo, or rethrows a fault that becomes the
			// event's Error.
			return base.Channel.EndAddSegment(result);
		}

		/// <summary>
		/// Index 0 is the context and 1 the creation info. This must match AddSegmentAsync.
		/// </summary>
		private System.IAsyncResult OnBeginAddSegment(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			EditionContext editionContext = ((EditionContext)(inValues[0]));
			NewSegmentCreationInfo newSegmentToCreate = ((NewSegmentCreationInfo)(inValues[1]));
			return ((WebPlayerDataServiceWCF)(this)).BeginAddSegment(editionContext, newSegmentToCreate, callback, asyncState);
		}

		/// <summary>
		/// The result is wrapped as the single element of an array. AddSegmentCompletedEventArgs
		/// receives this array, so the result must stay at index 0.
		/// </summary>
		private object[] OnEndAddSegment(System.IAsyncResult result)
		{
			NewSegmentCreatedInfo result1 = ((WebPlayerDataServiceWCF)(this)).EndAddSegment(result);
			return new object[] {
									result1};
		}

		/// <summary>
		/// Posted on the context captured by InvokeAsync.
		/// </summary>
		private void OnAddSegmentCompleted(object state)
		{
			// With no subscriber the created segment's details are lost, even if the server did
			// create it.
			if ((this.AddSegmentCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				// On failure, the Results passed here come from a call whose end threw, so readers
				// should check Error before using the result.
				this.AddSegmentCompleted(this, new AddSegmentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}

		/// <summary>
		/// Adds a segment.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="newSegmentToCreate">Information about the new segment to create.</param>
		public void AddSegmentAsync(EditionContext editionContext, NewSegmentCreationInfo newSegmentToCreate)
		{
			// A null user state means concurrent additions cannot be matched to their results by
			// state.
			this.AddSegmentAsync(editionContext, newSegmentToCreate, null);
		}

		/// <summary>
		/// Adds a segment.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="newSegmentToCreate">Information about the new segment to create.</param>
		/// <param name="userState">User-defined state to be passed to the method that is invoked by the caller when an asynchronous operation completes.</param>
		public void AddSegmentAsync(EditionContext editionContext, NewSegmentCreationInfo newSegmentToCreate, object userState)
		{
			// The delegates are cached on first use.
			if ((this.onBeginAddSegmentDelegate == null))
			{
				this.onBeginAddSegmentDelegate = new BeginOperationDelegate(this.OnBeginAddSegment);
			}
			if ((this.onEndAddSegmentDelegate == null))
			{
				this.onEndAddSegmentDelegate = new EndOperationDelegate(this.OnEndAddSegment);
			}
			if ((this.onAddSegmentCompletedDelegate == null))
			{
				this.onAddSegmentCompletedDelegate = new SendOrPostCallback(this.OnAddSegmentCompleted);
			}
			// The array order must match OnBeginAddSegment.
			base.InvokeAsync(this.onBeginAddSegmentDelegate, new object[] { editionContext, newSegmentToCreate }, this.onEndAddSegmentDelegate, this.onAddSegmentCompletedDelegate, userState);
		}

		/// <summary>
		/// Deletes the segment with the given unique identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="segmentId">The unique identifier of the segment to delete.</param>
		/// <param name="segmentName">The name of the segment with the given identifier.</param>
		/// <param name="callback">The <see cref="T:System.AsyncCallback" /> delegate.</param>
		/// <param name="asyncState">The state object passed to the <see cref="BeginDeleteSegment"/> delegate.</param>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginDeleteSegment(EditionContext editionContext, System.Int64 segmentId, string segmentName, System.AsyncCallback callback, object asyncState)
		{
			// The segment is addressed by id alone. No scene id is sent, unlike the modify calls;
			// the name is sent alongside the id.
			return base.Channel.BeginDeleteSegment(editionContext, segmentId, segmentName, callback, asyncState);
		}

		/// <summary>
		/// Handles the end of asynchronous operation <see cref="DeleteSegment"/>.
		/// </summary>
		/// <param name="result">The <see cref="T:System.IAsyncResult" /> that represents the asynchronous operation.</param>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		void WebPlayerDataServiceWCF.EndDeleteSegment(System.IAsyncResult result)
		{
			// Rethrows any server fault into the event's Error.
			base.Channel.EndDeleteSegment(result);
		}

		/// <summary>
		/// Index 0 is the context, 1 the segment id (boxed Int64) and 2 the name.
		/// </summary>
		private System.IAsyncResult OnBeginDeleteSegment(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			EditionContext editionContext = ((EditionContext)(inValues[0]));
			System.Int64 segmentId = ((System.Int64)(inValues[1]));
			string segmentName = ((string)(inValues[2]));
			return ((WebPlayerDataServiceWCF)(this)).BeginDeleteSegment(editionContext, segmentId, segmentName, callback, asyncState);
		}

		/// <summary>
		/// A void operation with no results.
		/// </summary>
		private object[] OnEndDeleteSegment(System.IAsyncResult result)
		{
			((WebPlayerDataServiceWCF)(this)).EndDeleteSegment(result);
			// The null result is never read.
			return null;
		}

		/// <summary>
		/// Posted on the context captured by InvokeAsync.
		/// </summary>
		private void OnDeleteSegmentCompleted(object state)
		{
			// With no subscriber, a failed deletion goes unreported.
			if ((this.DeleteSegmentCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.DeleteSegmentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
			}
		}

		/// <summary>
		/// Deletes the segment with the given unique identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="segmentId">The unique identifier of the segment to delete.</param>
		/// <param name="segmentName">The name of the segment with the given identifier.</param>
		public void DeleteSegmentAsync(EditionContext editionContext, System.Int64 segmentId, string segmentName)
		{
			// Forwards with a null user state.
			this.DeleteSegmentAsync(editionContext, segmentId, segmentName, null);
		}

		/// <summary>
		/// Deletes the segment with the given unique identifier.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="segmentId">The unique identifier of the segment to delete.</param>
		/// <param name="segmentName">The name of the segment with the given identifier.</param>
		/// <param name="userState">User-defined state to be passed to the method that is invoked by the caller when an asynchronous operation completes.</param>
		public void DeleteSegmentAsync(EditionContext editionContext, System.Int64 segmentId, string segmentName, object userState)
		{
			// The delegates are cached on first use.
			if ((this.onBeginDeleteSegmentDelegate == null))
			{
				this.onBeginDeleteSegmentDelegate = new BeginOperationDelegate(this.OnBeginDeleteSegment);
			}
			if ((this.onEndDeleteSegmentDelegate == null))
			{
				this.onEndDeleteSegmentDelegate = new EndOperationDelegate(this.OnEndDeleteSegment);
			}
			if ((this.onDeleteSegmentCompletedDelegate == null))
			{
				this.onDeleteSegmentCompletedDelegate = new SendOrPostCallback(this.OnDeleteSegmentCompleted);
			}
			// The order must match OnBeginDeleteSegment.
			base.InvokeAsync(this.onBeginDeleteSegmentDelegate, new object[] { editionContext, segmentId, segmentName }, this.onEndDeleteSegmentDelegate, this.onDeleteSegmentCompletedDelegate, userState);
		}

		/// <summary>
		/// Adds a document annotation.
		/// </summary>
		/// <param name="editionContext">The <see cref="EditionContext"/> identifying the edition data to fetch.</param>
		/// <param name="annotation">The annotation to add.</param>
		/// <param name="callback">The <see cref="T:System.AsyncCallback" /> delegate.</param>
		/// <param name="asyncState">The state object passed to the <see cref="BeginAddDocumentAnnotation"/> delegate.</param>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult WebPlayerDataServiceWCF.BeginAddDocumentAnnotation(EditionContext editionContext, TextualAnnotation annotation, System.AsyncCallback callback, object asyncState)
		{
			// Sends the annotation and returns the pending call.
			return base.Channel.BeginAddDocumentAnnotation(editionContext, annotation, callback, asyncState);
		}

		/// <summary>
		/// Handles the end of asynchronous operation <see cref="AddDocumentAnnotation"/>.
		/// </summary>
		/// <param name="result">The <see cref="T:System.IAsyncResult" /> that represents the asynchronous operation.</param>
		/// <returns>
		/// The unique identifier of the added annotation.
		/// </returns>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Int64 WebPlayerDataServiceWCF.EndAddDocumentAnnotation(System.IAsyncResult result)
		{
			// Returns the new annotation's identifier, or rethrows a server fault.
			return base.Channel.EndAddDocumentAnnotation(result);
		}

		/// <summary>
		/// Index 0 is the context and 1 the annotation.
		/// </summary>
		private System.IAsyncResult OnBeginAddDocumentAnnotation(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			EditionContext editionContext = ((EditionContext)(inValues[0]));
			TextualAnnotation annotation = ((TextualAnnotation)(inValues[1]));
			return ((WebPlayerDataServiceWCF)(this)).BeginAddDocumentAnnotation(editionContext, annotation, callback, asyncState);
		}

		/// <summary>
		/// The Int64 identifier is boxed as the only element of the results array. Any reader must
		/// unbox it from index 0 as Int64.
		/// </summary>
		private object[] OnEndAddDocumentAnnotation(System.IAsyncResult result)
		{
			System.Int64 result1 = ((WebPlayerDataServiceWCF)(this)).EndAddDocumentAnnotation(result);
			return new object[] {
									result1};
		}
	}
}
