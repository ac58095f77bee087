using System;
using System.Collections.Generic;
using Renmevik.DCP.DCPSpecific;
using System.ServiceModel;
using System.ComponentModel;

namespace Renmevik.DCPSecurity.Base
{
    public partial class JalveTraServiceClient : ClientBase<IJalveTraService>, IJalveTraService
    {
        /// <summary>
        /// Begins the get Segment Keyword List WithIdList.
        /// </summary>
        /// <param name="matchId">The match id.</param>
        /// <param name="excludeCommentSegmentType">If set to <c>true</c> [exclude comment segment type].</param>
        /// <param name="securityToken">The session security token.</param>
        /// <param name="userState">Custom user state object.</param>
        public void GetSegmentKeywordListWithIdListAsync(long matchId, bool excludeCommentSegmentType, SessionSecurityToken securityToken, object userState)
        {
            // The three delegates are created on the first call and kept in fields. Later calls
            // reuse the same instances rather than allocating new ones on each call.
            if ((this.onBeginGetSegmentKeywordListWithIdListDelegate == null))
            {
                this.onBeginGetSegmentKeywordListWithIdListDelegate = new BeginOperationDelegate(this.OnBeginGetSegmentKeywordListWithIdList);
            }
            if ((this.onEndGetSegmentKeywordListWithIdListDelegate == null))
            {
                this.onEndGetSegmentKeywordListWithIdListDelegate = new EndOperationDelegate(this.OnEndGetSegmentKeywordListWithIdList);
            }
            if ((this.onGetSegmentKeywordListWithIdListCompletedDelegate == null))
            {
                this.onGetSegmentKeywordListWithIdListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSegmentKeywordListWithIdListCompleted);
            }
            // The four values are boxed into the array in the order the begin handler reads them
            // back. matchId is at 0, excludeCommentSegmentType at 1 and securityToken at 2.
            // Adding, removing or reordering an argument here without changing the matching
            // unpacking breaks the call with an InvalidCastException at run time, not at compile
            // time.
            this.InvokeAsync(this.onBeginGetSegmentKeywordListWithIdListDelegate, new object[] {
                    matchId,
                    excludeCommentSegmentType,
                    securityToken}, this.onEndGetSegmentKeywordListWithIdListDelegate, this.onGetSegmentKeywordListWithIdListCompletedDelegate, userState);
        }

        /// <summary>
        /// Increments the collection/match view count.
        /// </summary>
        /// <param name="collectionId">The collection id.</param>
        /// <param name="matchid">The matchid or document.</param>
        /// <param name="token">The token.</param>
        public void IncrementViewCount(long collectionId, long matchid, SessionSecurityToken token)
        {
            // This blocks the calling thread until the channel call returns. Faults and
            // communication errors are thrown straight to the caller.
            base.Channel.IncrementViewCount(collectionId, matchid, token);
        }

        /// <summary>
        /// Increments the collection/match view count.
        /// </summary>
        /// <param name="collectionId">The collection id.</param>
        /// <param name="matchid">The matchid/document.</param>
        /// <param name="token">The token.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIncrementViewCount(long collectionId, long matchid, SessionSecurityToken token, System.AsyncCallback callback, object asyncState)
        {
            // This is the APM begin form. The matching End method must be called with the returned
            // IAsyncResult to finish the call and surface any error.
            return base.Channel.BeginIncrementViewCount(collectionId, matchid, token, callback, asyncState);
        }

        /// <summary>
        /// Ends the increment view count.
        /// </summary>
        /// <param name="result">The result.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndIncrementViewCount(System.IAsyncResult result)
        {
            // This rethrows any error from the call started by BeginIncrementViewCount.
            base.Channel.EndIncrementViewCount(result);
        }

        /// <summary>
        /// Called when [begin increment view count].
        /// </summary>
        /// <param name="inValues">The in values.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        private System.IAsyncResult OnBeginIncrementViewCount(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // These casts unbox, so the array must hold boxed long values, not int.
            // IncrementViewCountAsync guarantees that by passing its long parameters. Any new
            // caller of InvokeAsync must do the same.
            long collectionId = ((long)(inValues[0]));
            long matchid = ((long)(inValues[1]));
            SessionSecurityToken token = ((SessionSecurityToken)(inValues[2]));
            return this.BeginIncrementViewCount(collectionId, matchid, token, callback, asyncState);
        }

        /// <summary>
        /// Called when [end increment view count].
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private object[] OnEndIncrementViewCount(System.IAsyncResult result)
        {
            this.EndIncrementViewCount(result);
            // This is a one-way style operation with no return value. The completion handler
            // builds a plain AsyncCompletedEventArgs and never reads Results, so null is enough
            // here.
            return null;
        }

        /// <summary>
        /// Called when [increment view count called].
        /// </summary>
        /// <param name="state">The state.</param>
        private void OnIncrementViewCountCompleted(object state)
        {
            // ClientBase posts this callback through the synchronization context captured when
            // InvokeAsync was called. A UI caller therefore gets the event on its UI thread. With
            // no subscriber the outcome, including any error, is dropped without notice.
            if ((this.IncrementViewCountCompleted != null))
            {
                // The state is always the InvokeAsyncCompletedEventArgs built by ClientBase. Its
                // Error field holds any exception from the End call instead of letting it escape.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.IncrementViewCountCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        // <summary>
        /// Increments the collection/match view count.
        /// </summary>
        /// <param name="collectionId">The collectio id.</param>
        /// <param name="matchid">The matchid/document.</param>
        /// <param name="token">The token.</param>
        public void IncrementViewCountAsync(long collectionId, long matchid, SessionSecurityToken token)
        {
            // This overload passes a null user state. Two such calls in flight cannot be told
            // apart in the completion event.
            this.IncrementViewCountAsync(collectionId, matchid, token, null);
        }

        // <summary>
        /// Increments the collection/match view count.
        /// </summary>
        /// <param name="collectionId">The collectio id.</param>
        /// <param name="matchid">The matchid/document.</param>
        /// <param name="token">The token.</param>
        /// <param name="userState">Custom user state object.</param>
        public void IncrementViewCountAsync(long collectionId, long matchid, SessionSecurityToken token, object userState)
        {
            // The delegates are built once and reused. The begin delegate unpacks the argument
            // array, the end delegate collects results, and the completed delegate raises the
            // public event.
            if ((this.onBeginIncrementViewCountDelegate == null))
            {
                this.onBeginIncrementViewCountDelegate = new BeginOperationDelegate(this.OnBeginIncrementViewCount);
            }
            if ((this.onEndIncrementViewCountDelegate == null))
            {
                this.onEndIncrementViewCountDelegate = new EndOperationDelegate(this.OnEndIncrementViewCount);
            }
            if ((this.onIncrementViewCountCompletedDelegate == null))
            {
                this.onIncrementViewCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIncrementViewCountCompleted);
            }
            // userState is given back as e.UserState on the completion event. Callers can use it
            // to tell apart several overlapping calls on the same client.
            this.InvokeAsync(this.onBeginIncrementViewCountDelegate, new object[] {
                    collectionId,
                    matchid,
                    token}, this.onEndIncrementViewCountDelegate, this.onIncrementViewCountCompletedDelegate, userState);
        }

        /// <summary>
        /// Increments the segment view count.
        /// </summary>
        /// <param name="collectionId">The collection id.</param>
        /// <param name="segmentId">The segment id.</param>
        /// <param name="token">The token.</param>
        public void IncrementSegmentViewCount(long collectionId, long segmentId, SessionSecurityToken token)
        {
            // This blocks until the channel call returns. Errors are thrown to the caller.
            base.Channel.IncrementSegmentViewCount(collectionId, segmentId, token);
        }

        /// <summary>
        /// Increments the segment view count.
        /// </summary>
        /// <param name="collectionId">The collection id.</param>
        /// <param name="segmentId">The segmentId id.</param>
        /// <param name="token">The token.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIncrementSegmentViewCount(long collectionId, long segmentId, SessionSecurityToken token, System.AsyncCallback callback, object asyncState)
        {
            // This must be paired with EndIncrementSegmentViewCount on the same IAsyncResult.
            return base.Channel.BeginIncrementSegmentViewCount(collectionId, segmentId, token, callback, asyncState);
        }

        /// <summary>
        /// Ends the increment segment view count.
        /// </summary>
        /// <param name="result">The result.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndIncrementSegmentViewCount(System.IAsyncResult result)
        {
            // This rethrows any error from the matching begin call.
            base.Channel.EndIncrementSegmentViewCount(result);
        }

        /// <summary>
        /// Called when [begin increment segment view count].
        /// </summary>
        /// <param name="inValues">The in values.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        private System.IAsyncResult OnBeginIncrementSegmentViewCount(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // These casts unbox to long in the order IncrementSegmentViewCountAsync packed them:
            // collectionId 0, segmentId 1, token 2.
            long collectionId = ((long)(inValues[0]));
            long segmentId = ((long)(inValues[1]));
            SessionSecurityToken token = ((SessionSecurityToken)(inValues[2]));
            return this.BeginIncrementSegmentViewCount(collectionId, segmentId, token, callback, asyncState);
        }

        /// <summary>
        /// Called when [end increment segment view count].
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private object[] OnEndIncrementSegmentViewCount(System.IAsyncResult result)
        {
            this.EndIncrementSegmentViewCount(result);
            // There is no result to forward. OnIncrementSegmentViewCountCompleted never reads
            // e.Results, so returning null is expected.
            return null;
        }

        /// <summary>
        /// Called when [increment segment view count called].
        /// </summary>
        /// <param name="state">The state.</param>
        private void OnIncrementSegmentViewCountCompleted(object state)
        {
            // With no subscriber, the result and any error of the segment view increment are
            // discarded.
            if ((this.IncrementSegmentViewCountCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.IncrementSegmentViewCountCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        // <summary>
        /// Increments the segment view count.
        /// </summary>
        /// <param name="collectionId">The collectio id.</param>
        /// <param name="segmentId">The segmentId id.</param>
        /// <param name="token">The token.</param>
        public void IncrementSegmentViewCountAsync(long collectionId, long segmentId, SessionSecurityToken token)
        {
            // This overload passes a null user state to the four-argument overload.
            this.IncrementSegmentViewCountAsync(collectionId, segmentId, token, null);
        }

        // <summary>
        /// Increments the segment view count.
        /// </summary>
        /// <param name="collectionId">The collectio id.</param>
        /// <param name="segmentId">The segmentId id.</param>
        /// <param name="token">The token.</param>
        /// <param name="userState">Custom user state object.</param>
        public void IncrementSegmentViewCountAsync(long collectionId, long segmentId, SessionSecurityToken token, object userState)
        {
            if ((this.onBeginIncrementSegmentViewCountDelegate == null))
            {
                this.onBeginIncrementSegmentViewCountDelegate = new BeginOperationDelegate(this.OnBeginIncrementSegmentViewCount);
            }
            if ((this.onEndIncrementSegmentViewCountDelegate == null))
            {
                this.onEndIncrementSegmentViewCountDelegate = new EndOperationDelegate(this.OnEndIncrementSegmentViewCount);
            }
            if ((this.onIncrementSegmentViewCountCompletedDelegate == null))
            {
                this.onIncrementSegmentViewCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIncrementSegmentViewCountCompleted);
            }
            // userState comes back unchanged in the completion event, so overlapping calls can be
            // matched to their results.
            this.InvokeAsync(this.onBeginIncrementSegmentViewCountDelegate, new object[] {
                    collectionId,
                    segmentId,
                    token}, this.onEndIncrementSegmentViewCountDelegate, this.onIncrementSegmentViewCountCompletedDelegate, userState);
        }

        /// <summary>
        /// Gets the document from a collection.
        /// </summary>
        /// <param name="collectionId">The collection id.</param>
        /// <param name="docId">The doc id.</param>
        /// <param name="securityToken">The security token.</param>
        /// <returns></returns>
        public string GetDocumentFromCollection(long collectionId, long docId, SessionSecurityToken securityToken)
        {
            // This blocks until the document string is returned or an exception is thrown.
            return this.Channel.GetDocumentFromCollection(collectionId, docId, securityToken);
        }

        /// <summary>
        /// Begins the get document from collection.
        /// </summary>
        /// <param name="collectionId">The collection id.</param>
        /// <param name="docId">The doc id.</param>
        /// <param name="securityToken">The security token.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDocumentFromCollection(long collectionId, long docId, SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
        {
            // This must be paired with EndGetDocumentFromCollection, which returns the document.
            return this.Channel.BeginGetDocumentFromCollection(collectionId, docId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Ends the get document from collection.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string EndGetDocumentFromCollection(System.IAsyncResult result)
        {
            return this.Channel.EndGetDocumentFromCollection(result);
        }

        /// <summary>
        /// Called when [begin get document from collection].
        /// </summary>
        /// <param name="inValues">The in values.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        private System.IAsyncResult OnBeginGetDocumentFromCollection(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // The order collectionId, docId, securityToken must match the array built in
            // GetDocumentFromCollectionAsync. Both ids are long, so a swap would not fail; it
            // would fetch the wrong document.
            long collectionId = ((long)(inValues[0]));
            long docId = ((long)(inValues[1]));
            SessionSecurityToken securityToken = ((SessionSecurityToken)(inValues[2]));
            return this.BeginGetDocumentFromCollection(collectionId, docId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Called when [end get document from collection].
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private object[] OnEndGetDocumentFromCollection(System.IAsyncResult result)
        {
            string retVal = this.EndGetDocumentFromCollection(result);
            // A one-element array. GetDocumentFromCollectionCompletedEventArgs receives it as
            // e.Results and reads the document string from index 0.
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Called when get document collection completed.
        /// </summary>
        /// <param name="state">The state.</param>
        private void OnGetDocumentFromCollectionCompleted(object state)
        {
            // The event is raised only if someone subscribed. A caller that starts the call
            // without subscribing never sees the document or any error.
            if ((this.GetDocumentFromCollectionCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // e.Results is null when e.Error is set. Reading the result property of the event
                // args in that case throws, so handlers must check Error first.
                this.GetDocumentFromCollectionCompleted(this, new GetDocumentFromCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Gets the document from a collection.
        /// </summary>
        /// <param name="collectionId">The collection id.</param>
        /// <param name="docId">The doc id.</param>
        /// <param name="securityToken">The security token.</param>
        public void GetDocumentFromCollectionAsync(long collectionId, long docId, SessionSecurityToken securityToken)
        {
            // This overload passes a null user state.
            this.GetDocumentFromCollectionAsync(collectionId, docId, securityToken, null);
        }

        /// <summary>
        /// Gets the document from a collection.
        /// </summary>
        /// <param name="collectionId">The collection id.</param>
        /// <param name="docId">The doc id.</param>
        /// <param name="securityToken">The security token.</param>
        /// <param name="userState">The user state.</param>
        public void GetDocumentFromCollectionAsync(long collectionId, long docId, SessionSecurityToken securityToken, object userState)
        {
            if ((this.onBeginGetDocumentFromCollectionDelegate == null))
            {
                this.onBeginGetDocumentFromCollectionDelegate = new BeginOperationDelegate(this.OnBeginGetDocumentFromCollection);
            }
            if ((this.onEndGetDocumentFromCollectionDelegate == null))
            {
                this.onEndGetDocumentFromCollectionDelegate = new EndOperationDelegate(this.OnEndGetDocumentFromCollection);
            }
            if ((this.onGetDocumentFromCollectionCompletedDelegate == null))
            {
                this.onGetDocumentFromCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDocumentFromCollectionCompleted);
            }
            // The call returns at once. The document arrives later through
            // GetDocumentFromCollectionCompleted, along with any error.
            this.InvokeAsync(this.onBeginGetDocumentFromCollectionDelegate, new object[] {
                    collectionId,
                    docId,
                    securityToken}, this.onEndGetDocumentFromCollectionDelegate, this.onGetDocumentFromCollectionCompletedDelegate, userState);
        }

        /// <summary>
        /// Gets the tagging template info list.
        /// </summary>
        /// <param name="totalCount">The total count.</param>
        /// <param name="channelId">The channel id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <param name="templateOptKind">Kind of the template opt.</param>
        /// <param name="securityToken">The security token.</param>
        /// <returns></returns>
        public Renmevik.Library.Base.TaggingTemplateBasic[] GetTaggingTemplateInfoList(out int totalCount, long channelId, int startIndex, int endIndex, System.Nullable<int> templateOptKind, SessionSecurityToken securityToken)
        {
            // totalCount is filled from the service reply along with the returned page of
            // templates.
            return this.Channel.GetTaggingTemplateInfoList(out totalCount, channelId, startIndex, endIndex, templateOptKind, securityToken);
        }

        /// <summary>
        /// Begins the get tagging template info list.
        /// </summary>
        /// <param name="channelId">The channel id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <param name="templateOptKind">Kind of the template opt.</param>
        /// <param name="securityToken">The security token.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTaggingTemplateInfoList(long channelId, int startIndex, int endIndex, System.Nullable<int> templateOptKind, SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
        {
            // This must be paired with EndGetTaggingTemplateInfoList, which gives back totalCount.
            return this.Channel.BeginGetTaggingTemplateInfoList(channelId, startIndex, endIndex, templateOptKind, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Ends the get tagging template info list.
        /// </summary>
        /// <param name="totalCount">The total count.</param>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Renmevik.Library.Base.TaggingTemplateBasic[] EndGetTaggingTemplateInfoList(out int totalCount, System.IAsyncResult result)
        {
            // totalCount is assigned from the reply only when the call succeeds.
            return this.Channel.EndGetTaggingTemplateInfoList(out totalCount, result);
        }

        /// <summary>
        /// Called when [begin get tagging template info list].
        /// </summary>
        /// <param name="inValues">The in values.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        private System.IAsyncResult OnBeginGetTaggingTemplateInfoList(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // The begin handler is called by ClientBase.InvokeAsync with the array built in
            // GetTaggingTemplateInfoListAsync. Each index here must stay in step with that array.
            long channelId = ((long)(inValues[0]));
            int startIndex = ((int)(inValues[1]));
            int endIndex = ((int)(inValues[2]));
            // templateOptKind may be null. Casting a null array entry to Nullable<int> gives a
            // null value rather than throwing, so "no kind" reaches the service as null.
            System.Nullable<int> templateOptKind = ((System.Nullable<int>)(inValues[3]));
            SessionSecurityToken securityToken = ((SessionSecurityToken)(inValues[4]));
            return this.BeginGetTaggingTemplateInfoList(channelId, startIndex, endIndex, templateOptKind, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Called when [end get tagging template info list].
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private object[] OnEndGetTaggingTemplateInfoList(System.IAsyncResult result)
        {
            // The out argument is overwritten by the End call, so this starting value is never
            // what the caller sees when the call succeeds. If the End call throws, the array below
            // is never built.
            int totalCount = this.GetDefaultValueForInitialization<int>();
            // The End call raises any fault or communication error from the service here.
            // ClientBase catches it and passes it to the completion handler as e.Error, so it is
            // not thrown to the code that started the call.
            Renmevik.Library.Base.TaggingTemplateBasic[] retVal = this.EndGetTaggingTemplateInfoList(out totalCount, result);
            // totalCount goes at index 0 and the template array at index 1.
            // GetTaggingTemplateInfoListCompletedEventArgs receives this array as e.Results, so
            // its readers depend on this order. Swapping the two entries breaks the cast in
            // whichever property reads them.
            return new object[] {
                    totalCount,
                    retVal};
        }

        /// <summary>
        /// Called when [get tagging template info list completed].
        /// </summary>
        /// <param name="state">The state.</param>
        private void OnGetTaggingTemplateInfoListCompleted(object state)
        {
            // The event is raised only if someone subscribed.
            if ((this.GetTaggingTemplateInfoListCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // e.Results carries totalCount and the array in the order set by
                // OnEndGetTaggingTemplateInfoList.
                this.GetTaggingTemplateInfoListCompleted(this, new GetTaggingTemplateInfoListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Gets the tagging template info list.
        /// </summary>
        /// <param name="channelId">The channel id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <param name="templateOptKind">Kind of the template opt.</param>
        /// <param name="securityToken">The security token.</param>
        public void GetTaggingTemplateInfoListAsync(long channelId, int startIndex, int endIndex, System.Nullable<int> templateOptKind, SessionSecurityToken securityToken)
        {
            // This overload passes a null user state.
            this.GetTaggingTemplateInfoListAsync(channelId, startIndex, endIndex, templateOptKind, securityToken, null);
        }

        /// <summary>
        /// Gets the tagging template info list.
        /// </summary>
        /// <param name="channelId">The channel id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <param name="templateOptKind">Kind of the template opt.</param>
        /// <param name="securityToken">The security token.</param>
        /// <param name="userState">The user state.</param>
        public void GetTaggingTemplateInfoListAsync(long channelId, int startIndex, int endIndex, System.Nullable<int> templateOptKind, SessionSecurityToken securityToken, object userState)
        {
            if ((this.onBeginGetTaggingTemplateInfoListDelegate == null))
            {
                this.onBeginGetTaggingTemplateInfoListDelegate = new BeginOperationDelegate(this.OnBeginGetTaggingTemplateInfoList);
            }
            if ((this.onEndGetTaggingTemplateInfoListDelegate == null))
            {
                this.onEndGetTaggingTemplateInfoListDelegate = new EndOperationDelegate(this.OnEndGetTaggingTemplateInfoList);
            }
            if ((this.onGetTaggingTemplateInfoListCompletedDelegate == null))
            {
                this.onGetTaggingTemplateInfoListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTaggingTemplateInfoListCompleted);
            }
            // The begin handler reads these five values back by position: channelId 0, startIndex
            // 1, endIndex 2, templateOptKind 3, securityToken 4. startIndex and endIndex are both
            // int, so swapping them would still cast cleanly and silently send the wrong range.
            this.InvokeAsync(this.onBeginGetTaggingTemplateInfoListDelegate, new object[] {
                    channelId,
                    startIndex,
                    endIndex,
                    templateOptKind,
                    securityToken}, this.onEndGetTaggingTemplateInfoListDelegate, this.onGetTaggingTemplateInfoListCompletedDelegate, userState);
        }

        /// <summary>
        /// Gets the tagging template.
        /// </summary>
        /// <param name="tagginTemplateRef">The taggin template ref.</param>
        /// <param name="securityToken">The security token.</param>
        /// <returns></returns>
        public string GetTaggingTemplate(string tagginTemplateRef, SessionSecurityToken securityToken)
        {
            // This blocks until the template text is returned.
            return this.Channel.GetTaggingTemplate(tagginTemplateRef, securityToken);
        }

        /// <summary>
        /// Begins the get tagging template.
        /// </summary>
        /// <param name="tagginTemplateRef">The taggin template ref.</param>
        /// <param name="securityToken">The security token.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTaggingTemplate(string tagginTemplateRef, SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
        {
            // This must be paired with EndGetTaggingTemplate on the same IAsyncResult.
            return this.Channel.BeginGetTaggingTemplate(tagginTemplateRef, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Ends the get tagging template.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string EndGetTaggingTemplate(System.IAsyncResult result)
        {
            return this.Channel.EndGetTaggingTemplate(result);
        }

        /// <summary>
        /// Called when [begin get tagging template].
        /// </summary>
        /// <param name="inValues">The in values.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        private System.IAsyncResult OnBeginGetTaggingTemplate(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Index 0 is the template reference string and index 1 the token, as packed by
            // GetTaggingTemplateAsync. A null reference is passed to the service as null.
            string tagginTemplateRef = ((string)(inValues[0]));
            SessionSecurityToken securityToken = ((SessionSecurityToken)(inValues[1]));
            return this.BeginGetTaggingTemplate(tagginTemplateRef, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Called when [end get tagging template].
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private object[] OnEndGetTaggingTemplate(System.IAsyncResult result)
        {
            string retVal = this.EndGetTaggingTemplate(result);
            // The template string is at index 0 of e.Results for
            // GetTaggingTemplateCompletedEventArgs.
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Called when [get tagging template completed].
        /// </summary>
        /// <param name="state">The state.</param>
        private void OnGetTaggingTemplateCompleted(object state)
        {
            // The event is raised only if someone subscribed.
            if ((this.GetTaggingTemplateCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetTaggingTemplateCompleted(this, new GetTaggingTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Gets the tagging template.
        /// </summary>
        /// <param name="tagginTemplateRef">The taggin template ref.</param>
        /// <param name="securityToken">The security token.</param>
        public void GetTaggingTemplateAsync(string tagginTemplateRef, SessionSecurityToken securityToken)
        {
            // This overload passes a null user state.
            this.GetTaggingTemplateAsync(tagginTemplateRef, securityToken, null);
        }

        /// <summary>
        /// Gets the tagging template.
        /// </summary>
        /// <param name="tagginTemplateRef">The taggin template ref.</param>
        /// <param name="securityToken">The security token.</param>
        /// <param name="userState">The user state.</param>
        public void GetTaggingTemplateAsync(string tagginTemplateRef, SessionSecurityToken securityToken, object userState)
        {
            if ((this.onBeginGetTaggingTemplateDelegate == null))
            {
                this.onBeginGetTaggingTemplateDelegate = new BeginOperationDelegate(this.OnBeginGetTaggingTemplate);
            }
            if ((this.onEndGetTaggingTemplateDelegate == null))
            {
                this.onEndGetTaggingTemplateDelegate = new EndOperationDelegate(this.OnEndGetTaggingTemplate);
            }
            if ((this.onGetTaggingTemplateCompletedDelegate == null))
            {
                this.onGetTaggingTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTaggingTemplateCompleted);
            }
            // The call returns at once. The template arrives through GetTaggingTemplateCompleted.
            this.InvokeAsync(this.onBeginGetTaggingTemplateDelegate, new object[] {
                    tagginTemplateRef,
                    securityToken}, this.onEndGetTaggingTemplateDelegate, this.onGetTaggingTemplateCompletedDelegate, userState);
        }

        /// <summary>
        /// Adds the tagging template to channel.
        /// </summary>
        /// <param name="channelId">The channel id.</param>
        /// <param name="taggingTemplate">The tagging template.</param>
        /// <param name="securityToken">The security token.</param>
        public void AddTaggingTemplateToChannel(long channelId, string taggingTemplate, SessionSecurityToken securityToken)
        {
            // This blocks until the service has handled the add. Errors are thrown to the caller.
            base.Channel.AddTaggingTemplateToChannel(channelId, taggingTemplate, securityToken);
        }

        /// <summary>
        /// Begins the add tagging template to channel.
        /// </summary>
        /// <param name="channelId">The channel id.</param>
        /// <param name="taggingTemplate">The tagging template.</param>
        /// <param name="securityToken">The security token.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddTaggingTemplateToChannel(long channelId, string taggingTemplate, SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
        {
            // This must be paired with EndAddTaggingTemplateToChannel to see whether the add
            // failed.
            return base.Channel.BeginAddTaggingTemplateToChannel(channelId, taggingTemplate, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Like the other Begin and End members, this is hidden from IntelliSense by default, which
        /// steers callers toward the blocking and event-based forms.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndAddTaggingTemplateToChannel(System.IAsyncResult result)
        {
            // This rethrows any error from the matching begin call.
            base.Channel.EndAddTaggingTemplateToChannel(result);
        }

        /// <summary>
        /// Called when [begin add tagging template to channel].
        /// </summary>
        /// <param name="inValues">The in values.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        private System.IAsyncResult OnBeginAddTaggingTemplateToChannel(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // The order channelId, taggingTemplate, securityToken must match
            // AddTaggingTemplateToChannelAsync.
            long channelId = ((long)(inValues[0]));
            string taggingTemplate = ((string)(inValues[1]));
            SessionSecurityToken securityToken = ((SessionSecurityToken)(inValues[2]));
            return this.BeginAddTaggingTemplateToChannel(channelId, taggingTemplate, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Called when [end add tagging template to channel].
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private object[] OnEndAddTaggingTemplateToChannel(System.IAsyncResult result)
        {
            this.EndAddTaggingTemplateToChannel(result);
            // There is no result to forward. The completion handler raises a plain
            // AsyncCompletedEventArgs that carries only the error, the cancellation flag and the
            // user state.
            return null;
        }

        /// <summary>
        /// Called when [add tagging template to channel completed].
        /// </summary>
        /// <param name="state">The state.</param>
        private void OnAddTaggingTemplateToChannelCompleted(object state)
        {
            // The event is raised only if someone subscribed. Otherwise a failed add goes
            // unreported.
            if ((this.AddTaggingTemplateToChannelCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddTaggingTemplateToChannelCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Adds the tagging template to channel.
        /// </summary>
        /// <param name="channelId">The channel id.</param>
        /// <param name="taggingTemplate">The tagging template.</param>
        /// <param name="securityToken">The security token.</param>
        public void AddTaggingTemplateToChannelAsync(long channelId, string taggingTemplate, SessionSecurityToken securityToken)
        {
            // This overload passes a null user state.
            this.AddTaggingTemplateToChannelAsync(channelId, taggingTemplate, securityToken, null);
        }

        /// <summary>
        /// Adds the tagging template to channel.
        /// </summary>
        /// <param name="channelId">The channel id.</param>
        /// <param name="taggingTemplate">The tagging template.</param>
        /// <param name="securityToken">The security token.</param>
        /// <param name="userState">The user state.</param>
        public void AddTaggingTemplateToChannelAsync(long channelId, string taggingTemplate, SessionSecurityToken securityToken, object userState)
        {
            if ((this.onBeginAddTaggingTemplateToChannelDelegate == null))
            {
                this.onBeginAddTaggingTemplateToChannelDelegate = new BeginOperationDelegate(this.OnBeginAddTaggingTemplateToChannel);
            }
            if ((this.onEndAddTaggingTemplateToChannelDelegate == null))
            {
                this.onEndAddTaggingTemplateToChannelDelegate = new EndOperationDelegate(this.OnEndAddTaggingTemplateToChannel);
            }
            if ((this.onAddTaggingTemplateToChannelCompletedDelegate == null))
            {
                this.onAddTaggingTemplateToChannelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddTaggingTemplateToChannelCompleted);
            }
            // The call returns at once. Success or failure is reported only through
            // AddTaggingTemplateToChannelCompleted.
            this.InvokeAsync(this.onBeginAddTaggingTemplateToChannelDelegate, new object[] {
                    channelId,
                    taggingTemplate,
                    securityToken}, this.onEndAddTaggingTemplateToChannelDelegate, this.onAddTaggingTemplateToChannelCompletedDelegate, userState);
        }

        /// <summary>
        /// Gets the library item synch info.
        /// </summary>
        /// <param name="poolId">The pool id.</param>
        /// <param name="target">The target.</param>
        /// <param name="securityToken">The security token.</param>
        /// <returns></returns>
        public Renmevik.LibraryCore.WebServices.SynchSnapshot GetLibraryItemSynchInfo(long poolId, int target, SessionSecurityToken securityToken)
        {
            // This blocks until the snapshot is returned.
            return this.Channel.GetLibraryItemSynchInfo(poolId, target, securityToken);
        }

        /// <summary>
        /// Begins the get library item synch info.
        /// </summary>
        /// <param name="poolId">The pool id.</param>
        /// <param name="target">The target.</param>
        /// <param name="securityToken">The security token.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLibraryItemSynchInfo(long poolId, int target, SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
        {
            // This must be paired with EndGetLibraryItemSynchInfo.
            return this.Channel.BeginGetLibraryItemSynchInfo(poolId, target, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Ends the get library item synch info.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.SynchSnapshot EndGetLibraryItemSynchInfo(System.IAsyncResult result)
        {
            return this.Channel.EndGetLibraryItemSynchInfo(result);
        }

        /// <summary>
        /// Called when [begin get library item synch info].
        /// </summary>
        /// <param name="inValues">The in values.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        private System.IAsyncResult OnBeginGetLibraryItemSynchInfo(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // poolId is unboxed as long and target as int. They must have been boxed as exactly
            // those types by GetLibraryItemSynchInfoAsync.
            long poolId = ((long)(inValues[0]));
            int target = ((int)(inValues[1]));
            SessionSecurityToken securityToken = ((SessionSecurityToken)(inValues[2]));
            return this.BeginGetLibraryItemSynchInfo(poolId, target, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Called when [end get library item synch info].
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private object[] OnEndGetLibraryItemSynchInfo(System.IAsyncResult result)
        {
            Renmevik.LibraryCore.WebServices.SynchSnapshot retVal = this.EndGetLibraryItemSynchInfo(result);
            // The snapshot is at index 0 of e.Results for
            // GetLibraryItemSynchInfoCompletedEventArgs.
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Called when [get library item synch info completed].
        /// </summary>
        /// <param name="state">The state.</param>
        private void OnGetLibraryItemSynchInfoCompleted(object state)
        {
            // The event is raised only if someone subscribed.
            if ((this.GetLibraryItemSynchInfoCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLibraryItemSynchInfoCompleted(this, new GetLibraryItemSynchInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Gets the library item synch info.
        /// </summary>
        /// <param name="poolId">The pool id.</param>
        /// <param name="target">The target.</param>
        /// <param name="securityToken">The security token.</param>
        public void GetLibraryItemSynchInfoAsync(long poolId, int target, SessionSecurityToken securityToken)
        {
            // This overload passes a null user state.
            this.GetLibraryItemSynchInfoAsync(poolId, target, securityToken, null);
        }

        /// <summary>
        /// Gets the library item synch info.
        /// </summary>
        /// <param name="poolId">The pool id.</param>
        /// <param name="target">The target.</param>
        /// <param name="securityToken">The security token.</param>
        /// <param name="userState">The user state.</param>
        public void GetLibraryItemSynchInfoAsync(long poolId, int target, SessionSecurityToken securityToken, object userState)
        {
            if ((this.onBeginGetLibraryItemSynchInfoDelegate == null))
            {
                this.onBeginGetLibraryItemSynchInfoDelegate = new BeginOperationDelegate(this.OnBeginGetLibraryItemSynchInfo);
            }
            if ((this.onEndGetLibraryItemSynchInfoDelegate == null))
            {
                this.onEndGetLibraryItemSynchInfoDelegate = new EndOperationDelegate(this.OnEndGetLibraryItemSynchInfo);
            }
            if ((this.onGetLibraryItemSynchInfoCompletedDelegate == null))
            {
                this.onGetLibraryItemSynchInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLibraryItemSynchInfoCompleted);
            }
            // The call returns at once. The snapshot arrives through
            // GetLibraryItemSynchInfoCompleted.
            this.InvokeAsync(this.onBeginGetLibraryItemSynchInfoDelegate, new object[] {
                    poolId,
                    target,
                    securityToken}, this.onEndGetLibraryItemSynchInfoDelegate, this.onGetLibraryItemSynchInfoCompletedDelegate, userState);
        }

        /// <summary>
        /// Gets the document for synchronization.
        /// </summary>
        /// <param name="docId">The doc id.</param>
        /// <param name="securityToken">The security token.</param>
        /// <returns></returns>
        public string GetDocumentForSynchronization(long docId, SessionSecurityToken securityToken)
        {
            // This blocks until the document string is returned.
            return this.Channel.GetDocumentForSynchronization(docId, securityToken);
        }

        /// <summary>
        /// Begins the get document for synchronization.
        /// </summary>
        /// <param name="docId">The doc id.</param>
        /// <param name="securityToken">The security token.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDocumentForSynchronization(long docId, SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState)
        {
            // This must be paired with EndGetDocumentForSynchronization.
            return this.Channel.BeginGetDocumentForSynchronization(docId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Ends the gets the document for synchronization.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string EndGetDocumentForSynchronization(System.IAsyncResult result)
        {
            return this.Channel.EndGetDocumentForSynchronization(result);
        }

        /// <summary>
        /// Called when [begin get document for synchronization].
        /// </summary>
        /// <param name="inValues">The in values.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        private System.IAsyncResult OnBeginGetDocumentForSynchronization(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Index 0 is docId and index 1 the token, as packed by
            // GetDocumentForSynchronizationAsync.
            long docId = ((long)(inValues[0]));
            SessionSecurityToken securityToken = ((SessionSecurityToken)(inValues[1]));
            return this.BeginGetDocumentForSynchronization(docId, securityToken, callback, asyncState);
        }

        /// <summary>
        /// Called when [end get document for synchronization].
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private object[] OnEndGetDocumentForSynchronization(System.IAsyncResult result)
        {
            string retVal = this.EndGetDocumentForSynchronization(result);
            // The document string is at index 0 of e.Results for
            // GetDocumentForSynchronizationCompletedEventArgs.
            return new object[] {
                        retVal};
        }

        /// <summary>
        /// Called when [get document for synchronization completed].
        /// </summary>
        /// <param name="state">The state.</param>
        private void OnGetDocumentForSynchronizationCompleted(object state)
        {
            // The event is raised only if someone subscribed.
            if ((this.GetDocumentForSynchronizationCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetDocumentForSynchronizationCompleted(this, new GetDocumentForSynchronizationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Gets the document for synchronization.
        /// </summary>
        /// <param name="docId">The doc id.</param>
        /// <param name="securityToken">The security token.</param>
        public void GetDocumentForSynchronizationAsync(long docId, SessionSecurityToken securityToken)
        {
            // This overload passes a null user state.
            this.GetDocumentForSynchronizationAsync(docId, securityToken, null);
        }

        /// <summary>
        /// Gets the document for synchronization.
        /// </summary>
        /// <param name="docId">The doc id.</param>
        /// <param name="securityToken">The security token.</param>
        /// <param name="userState">The user state.</param>
        public void GetDocumentForSynchronizationAsync(long docId, SessionSecurityToken securityToken, object userState)
        {
            if ((this.onBeginGetDocumentForSynchronizationDelegate == null))
            {
                this.onBeginGetDocumentForSynchronizationDelegate = new BeginOperationDelegate(this.OnBeginGetDocumentForSynchronization);
            }
            if ((this.onEndGetDocumentForSynchronizationDelegate == null))
            {
                this.onEndGetDocumentForSynchronizationDelegate = new EndOperationDelegate(this.OnEndGetDocumentForSynchronization);
            }
            if ((this.onGetDocumentForSynchronizationCompletedDelegate == null))
            {
                this.onGetDocumentForSynchronizationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDocumentForSynchronizationCompleted);
            }
            // The call returns at once. The document arrives through
            // GetDocumentForSynchronizationCompleted.
            this.InvokeAsync(this.onBeginGetDocumentForSynchronizationDelegate, new object[] {
                    docId,
                    securityToken}, this.onEndGetDocumentForSynchronizationDelegate, this.onGetDocumentForSynchronizationCompletedDelegate, userState);
        }

        /// <summary>
        /// Adds the document to collections with synch.
        /// </summary>
        /// <param name="coolIdList">The collection id list.</param>
        /// <param name="document">The document.</param>
        /// <param name="securityToken">The security token.</param>
        /// <param name="directUpload">if set to <c>true</c> [direct upload].</param>
        /// <returns></returns>
        public Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData AddDocumentToCollectionsWithSynch(long[] coolIdList, string document, SessionSecurityToken securityToken, bool directUpload)
        {
            // The id array and document are sent as given, and directUpload is passed to the
            // service unchanged.
            return this.Channel.AddDocumentToCollectionsWithSynch(coolIdList, document, securityToken, directUpload);
        }

        /// <summary>
        /// Begins the add document to collections with synch.
        /// </summary>
        /// <param name="coolIdList">The collection id list.</param>
        /// <param name="document">The document.</param>
        /// <param name="securityToken">The security token.</param>
        /// <param name="directUpload">if set to <c>true</c> [direct upload].</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddDocumentToCollectionsWithSynch(long[] coolIdList, string document, SessionSecurityToken securityToken, bool directUpload, System.AsyncCallback callback, object asyncState)
        {
            // This must be paired with EndAddDocumentToCollectionsWithSynch, which returns the
            // synch data.
            return this.Channel.BeginAddDocumentToCollectionsWithSynch(coolIdList, document, securityToken, directUpload, callback, asyncState);
        }

        /// <summary>
        /// Ends the add document to collections with synch.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData EndAddDocumentToCollectionsWithSynch(System.IAsyncResult result)
        {
            // This returns the upload synch data or rethrows the call's error.
            return this.Channel.EndAddDocumentToCollectionsWithSynch(result);
        }

        /// <summary>
        /// Called when [begin add document to collections with synch].
        /// </summary>
        /// <param name="inValues">The in values.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        /// <returns></returns>
        private System.IAsyncResult OnBeginAddDocumentToCollectionsWithSynch(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // A null coolIdList survives this cast as null, and the service call receives it
            // unchanged.
            long[] coolIdList = ((long[])(inValues[0]));
            string document = ((string)(inValues[1]));
            SessionSecurityToken securityToken = ((SessionSecurityToken)(inValues[2]));
            // Unboxing needs the exact boxed type. This works only because the public Async method
            // boxes a bool into index 3. An int or other type there would throw.
            bool directUpload = ((bool)(inValues[3]));
            return this.BeginAddDocumentToCollectionsWithSynch(coolIdList, document, securityToken, directUpload, callback, asyncState);
        }

        /// <summary>
        /// Called when [end add document to collections with synch].
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        private object[] OnEndAddDocumentToCollectionsWithSynch(System.IAsyncResult result)
        {
            Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData retVal = this.EndAddDocumentToCollectionsWithSynch(result);
            // The synch data is at index 0 of the results array that InvokeAsync keeps for the
            // completion callback.
            return new object[] {
                    retVal};
        }

    }
}
