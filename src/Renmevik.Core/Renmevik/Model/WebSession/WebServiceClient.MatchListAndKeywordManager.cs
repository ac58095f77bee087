/*
 * Wraps each match-list and keyword-manager service operation as a method that returns no value;
 * its outcome is meant for the matching Completed event of this class. Every method builds its own
 * adapter, hooks that adapter's completion event to a QueryRetry, and lets the retry start the
 * call. The retry's lambda writes the retry's current token into the captured edition context
 * before each attempt, and the retry is seeded with the token the context holds on entry.
 * Operations with a result use QueryRetry<T> and a generic completion event; the rest use the
 * non-generic QueryRetry with the framework's plain AsyncCompletedEventArgs.
 */
using System;
using Renmevik.Library.Base;
using Renmevik.Library.Web;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// The web-player data service's match-list updates and keyword-manager operations (030's
    /// MatchListDataUpdater and KeywordManagerHolder call them), in the form of the other write
    /// operations: a fresh adapter per call and a QueryRetry that sends the refreshed token in the
    /// edition context when it retries.
    /// </summary>
    public partial class WebServiceClient
    {
        /// <summary>
        /// Returns after retry.Try(); the long[] result and any error are meant for
        /// DeleteMatchesFromPoolCompleted, and userState goes unchanged to the adapter on every
        /// attempt.
        /// </summary>
        public void DeleteMatchesFromPoolAsync(EditionContext editionContext, long[] matchIdList, object userState)
        {
            // A new adapter per call means the handler attached below hears only this call's
            // completion, so two concurrent calls of the same operation cannot pick up each
            // other's results.
            var adapter = CreateAdapter();
            // retry is declared and set to null before it is assigned because the lambda passed to
            // its own constructor reads retry, and C# rejects a lambda that uses a local that is
            // not yet definitely assigned.
            QueryRetry<long[]> retry = null;
            // Passing this.DeleteMatchesFromPoolCompleted hands over the event's delegate as it
            // stands now, since delegates are immutable, so handlers must be subscribed before
            // this method is called to be part of this request.
            retry = new QueryRetry<long[]>(editionContext.SecurityToken, () => { editionContext.SecurityToken = retry.GetSecurityToken(); adapter.DeleteMatchesFromPoolAsync(editionContext, matchIdList, userState); }, this.DeleteMatchesFromPoolCompleted);
            // Subscribed before Try so the completion of the first attempt already reaches the
            // retry; the handler lives on this call's adapter only.
            adapter.DeleteMatchesFromPoolCompleted += retry.CompletedAsyncAction;
            retry.Name = "DeleteMatchesFromPoolAsync";
            // Any attempt the retry makes runs the same lambda, so a retry reuses this adapter,
            // the same matchIdList array and the same userState.
            retry.Try();
        }
        /// <summary>
        /// Generic AsyncCompletedEventArgs&lt;long[]&gt; because the operation's result is a long
        /// array.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<long[]>> DeleteMatchesFromPoolCompleted;

        /// <summary>
        /// Same steps as DeleteMatchesFromPoolAsync, aimed at the collection-removal operation,
        /// with its own adapter event and its own result event.
        /// </summary>
        public void RemoveMatchesFromCollectionAsync(EditionContext editionContext, long[] matchIdList, object userState)
        {
            var adapter = CreateAdapter();
            QueryRetry<long[]> retry = null;
            retry = new QueryRetry<long[]>(editionContext.SecurityToken, () => { editionContext.SecurityToken = retry.GetSecurityToken(); adapter.RemoveMatchesFromCollectionAsync(editionContext, matchIdList, userState); }, this.RemoveMatchesFromCollectionCompleted);
            adapter.RemoveMatchesFromCollectionCompleted += retry.CompletedAsyncAction;
            retry.Name = "RemoveMatchesFromCollectionAsync";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<long[]>> RemoveMatchesFromCollectionCompleted;

        /// <summary>
        /// targetCollectionId and moveDontCopy are captured by the lambda, so a retried attempt
        /// sends the same target and mode as the first.
        /// </summary>
        public void MoveMatchesToCollectionAsync(EditionContext editionContext, long[] matchIdList, long targetCollectionId, bool moveDontCopy, object userState)
        {
            var adapter = CreateAdapter();
            // The non-generic QueryRetry is used because this operation completes without a
            // result, matching the plain AsyncCompletedEventArgs of
            // MoveMatchesToCollectionCompleted.
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { editionContext.SecurityToken = retry.GetSecurityToken(); adapter.MoveMatchesToCollectionAsync(editionContext, matchIdList, targetCollectionId, moveDontCopy, userState); }, this.MoveMatchesToCollectionCompleted);
            adapter.MoveMatchesToCollectionCompleted += retry.CompletedAsyncAction;
            retry.Name = "MoveMatchesToCollectionAsync";
            retry.Try();
        }
        /// <summary>
        /// Written with its full namespace because System.ComponentModel is not imported here,
        /// while the generic AsyncCompletedEventArgs&lt;T&gt; of the other events comes from the
        /// imported namespaces.
        /// </summary>
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> MoveMatchesToCollectionCompleted;

        /// <summary>
        /// promote is sent as one flag alongside the whole matchIdList in a single request.
        /// </summary>
        public void PromoteMatchesInCollectionAsync(EditionContext editionContext, long[] matchIdList, bool promote, object userState)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { editionContext.SecurityToken = retry.GetSecurityToken(); adapter.PromoteMatchesInCollectionAsync(editionContext, matchIdList, promote, userState); }, this.PromoteMatchesInCollectionCompleted);
            adapter.PromoteMatchesInCollectionCompleted += retry.CompletedAsyncAction;
            retry.Name = "PromoteMatchesInCollectionAsync";
            retry.Try();
        }
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PromoteMatchesInCollectionCompleted;

        /// <summary>
        /// No userState is passed to the adapter here, unlike the match-list methods above; the
        /// result is the keyword manager's raw item array.
        /// </summary>
        public void GetDocumentKeywordManagerAsync(EditionContext editionContext)
        {
            var adapter = CreateAdapter();
            QueryRetry<KeywordManagerRawItem[]> retry = null;
            // If the retry's token changes between attempts, the context the adapter receives on a
            // later attempt carries the new token, not the one the caller set.
            retry = new QueryRetry<KeywordManagerRawItem[]>(editionContext.SecurityToken, () => { editionContext.SecurityToken = retry.GetSecurityToken(); adapter.GetDocumentKeywordManagerAsync(editionContext); }, this.GetDocumentKeywordManagerCompleted);
            adapter.GetDocumentKeywordManagerCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetDocumentKeywordManagerAsync";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> GetDocumentKeywordManagerCompleted;

        /// <summary>
        /// Neither keyword nor requiredOption is copied or checked here; both are captured and sent
        /// as they are on each attempt, and the operation reports no result.
        /// </summary>
        public void DocumentKeywordManagerSetOptionsAsync(EditionContext editionContext, Keyword keyword, KMKeyword.RequiredEnum requiredOption)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { editionContext.SecurityToken = retry.GetSecurityToken(); adapter.DocumentKeywordManagerSetOptionsAsync(editionContext, keyword, requiredOption); }, this.DocumentKeywordManagerSetOptionsCompleted);
            adapter.DocumentKeywordManagerSetOptionsCompleted += retry.CompletedAsyncAction;
            retry.Name = "DocumentKeywordManagerSetOptionsAsync";
            retry.Try();
        }
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DocumentKeywordManagerSetOptionsCompleted;

        /// <summary>
        /// Add carries no result, so callers that need the updated keyword list must ask for it
        /// again, for example through GetDocumentKeywordManagerAsync.
        /// </summary>
        public void DocumentKeywordManagerAddKeywordAsync(EditionContext editionContext, Keyword newKeyword)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { editionContext.SecurityToken = retry.GetSecurityToken(); adapter.DocumentKeywordManagerAddKeywordAsync(editionContext, newKeyword); }, this.DocumentKeywordManagerAddKeywordCompleted);
            adapter.DocumentKeywordManagerAddKeywordCompleted += retry.CompletedAsyncAction;
            retry.Name = "DocumentKeywordManagerAddKeywordAsync";
            retry.Try();
        }
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DocumentKeywordManagerAddKeywordCompleted;

        /// <summary>
        /// keywordPrefixToDelete is passed through unchanged; the tree removal itself happens in
        /// the service operation the adapter calls.
        /// </summary>
        public void DocumentKeywordManagerDeleteKeywordTreeAsync(EditionContext editionContext, Keyword keywordPrefixToDelete)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { editionContext.SecurityToken = retry.GetSecurityToken(); adapter.DocumentKeywordManagerDeleteKeywordTreeAsync(editionContext, keywordPrefixToDelete); }, this.DocumentKeywordManagerDeleteKeywordTreeCompleted);
            adapter.DocumentKeywordManagerDeleteKeywordTreeCompleted += retry.CompletedAsyncAction;
            retry.Name = "DocumentKeywordManagerDeleteKeywordTreeAsync";
            retry.Try();
        }
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DocumentKeywordManagerDeleteKeywordTreeCompleted;

        /// <summary>
        /// Unlike add and delete, this operation yields KeywordManagerRawItem[], so it uses
        /// QueryRetry&lt;T&gt; and a generic completion event.
        /// </summary>
        public void DocumentKeywordManagerModifyKeywordPrefixAsync(EditionContext editionContext, Keyword oldKeywordPrefix, Keyword newKeywordPrefix)
        {
            var adapter = CreateAdapter();
            QueryRetry<KeywordManagerRawItem[]> retry = null;
            retry = new QueryRetry<KeywordManagerRawItem[]>(editionContext.SecurityToken, () => { editionContext.SecurityToken = retry.GetSecurityToken(); adapter.DocumentKeywordManagerModifyKeywordPrefixAsync(editionContext, oldKeywordPrefix, newKeywordPrefix); }, this.DocumentKeywordManagerModifyKeywordPrefixCompleted);
            adapter.DocumentKeywordManagerModifyKeywordPrefixCompleted += retry.CompletedAsyncAction;
            retry.Name = "DocumentKeywordManagerModifyKeywordPrefixAsync";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> DocumentKeywordManagerModifyKeywordPrefixCompleted;

        /// <summary>
        /// alsoRequired is forwarded unchanged on every attempt; the operation reports no result.
        /// </summary>
        public void DocumentKeywordManagerDeleteUnassignedKeywordsAsync(EditionContext editionContext, bool alsoRequired)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { editionContext.SecurityToken = retry.GetSecurityToken(); adapter.DocumentKeywordManagerDeleteUnassignedKeywordsAsync(editionContext, alsoRequired); }, this.DocumentKeywordManagerDeleteUnassignedKeywordsCompleted);
            adapter.DocumentKeywordManagerDeleteUnassignedKeywordsCompleted += retry.CompletedAsyncAction;
            retry.Name = "DocumentKeywordManagerDeleteUnassignedKeywordsAsync";
            retry.Try();
        }
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DocumentKeywordManagerDeleteUnassignedKeywordsCompleted;

        /// <summary>
        /// Segment counterpart of GetDocumentKeywordManagerAsync: identical steps against the
        /// adapter's segment operation, reporting through its own event, so document and segment
        /// results never share a handler.
        /// </summary>
        public void GetSegmentKeywordManagerAsync(EditionContext editionContext)
        {
            var adapter = CreateAdapter();
            QueryRetry<KeywordManagerRawItem[]> retry = null;
            retry = new QueryRetry<KeywordManagerRawItem[]>(editionContext.SecurityToken, () => { editionContext.SecurityToken = retry.GetSecurityToken(); adapter.GetSegmentKeywordManagerAsync(editionContext); }, this.GetSegmentKeywordManagerCompleted);
            adapter.GetSegmentKeywordManagerCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetSegmentKeywordManagerAsync";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> GetSegmentKeywordManagerCompleted;

        /// <summary>
        /// Mirrors DocumentKeywordManagerSetOptionsAsync for segment keywords.
        /// </summary>
        public void SegmentKeywordManagerSetOptionsAsync(EditionContext editionContext, Keyword keyword, KMKeyword.RequiredEnum requiredOption)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { editionContext.SecurityToken = retry.GetSecurityToken(); adapter.SegmentKeywordManagerSetOptionsAsync(editionContext, keyword, requiredOption); }, this.SegmentKeywordManagerSetOptionsCompleted);
            adapter.SegmentKeywordManagerSetOptionsCompleted += retry.CompletedAsyncAction;
            retry.Name = "SegmentKeywordManagerSetOptionsAsync";
            retry.Try();
        }
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SegmentKeywordManagerSetOptionsCompleted;

        /// <summary>
        /// Mirrors DocumentKeywordManagerAddKeywordAsync for segment keywords.
        /// </summary>
        public void SegmentKeywordManagerAddKeywordAsync(EditionContext editionContext, Keyword newKeyword)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { editionContext.SecurityToken = retry.GetSecurityToken(); adapter.SegmentKeywordManagerAddKeywordAsync(editionContext, newKeyword); }, this.SegmentKeywordManagerAddKeywordCompleted);
            adapter.SegmentKeywordManagerAddKeywordCompleted += retry.CompletedAsyncAction;
            retry.Name = "SegmentKeywordManagerAddKeywordAsync";
            retry.Try();
        }
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SegmentKeywordManagerAddKeywordCompleted;

        /// <summary>
        /// Mirrors DocumentKeywordManagerDeleteKeywordTreeAsync for segment keywords.
        /// </summary>
        public void SegmentKeywordManagerDeleteKeywordTreeAsync(EditionContext editionContext, Keyword keywordPrefixToDelete)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { editionContext.SecurityToken = retry.GetSecurityToken(); adapter.SegmentKeywordManagerDeleteKeywordTreeAsync(editionContext, keywordPrefixToDelete); }, this.SegmentKeywordManagerDeleteKeywordTreeCompleted);
            adapter.SegmentKeywordManagerDeleteKeywordTreeCompleted += retry.CompletedAsyncAction;
            retry.Name = "SegmentKeywordManagerDeleteKeywordTreeAsync";
            retry.Try();
        }
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SegmentKeywordManagerDeleteKeywordTreeCompleted;

        /// <summary>
        /// Like its document counterpart, the only segment modification with a
        /// KeywordManagerRawItem[] result, hence QueryRetry&lt;T&gt;.
        /// </summary>
        public void SegmentKeywordManagerModifyKeywordPrefixAsync(EditionContext editionContext, Keyword oldKeywordPrefix, Keyword newKeywordPrefix)
        {
            var adapter = CreateAdapter();
            QueryRetry<KeywordManagerRawItem[]> retry = null;
            retry = new QueryRetry<KeywordManagerRawItem[]>(editionContext.SecurityToken, () => { editionContext.SecurityToken = retry.GetSecurityToken(); adapter.SegmentKeywordManagerModifyKeywordPrefixAsync(editionContext, oldKeywordPrefix, newKeywordPrefix); }, this.SegmentKeywordManagerModifyKeywordPrefixCompleted);
            adapter.SegmentKeywordManagerModifyKeywordPrefixCompleted += retry.CompletedAsyncAction;
            retry.Name = "SegmentKeywordManagerModifyKeywordPrefixAsync";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> SegmentKeywordManagerModifyKeywordPrefixCompleted;

        /// <summary>
        /// Mirrors DocumentKeywordManagerDeleteUnassignedKeywordsAsync for segment keywords;
        /// alsoRequired is captured and resent unchanged.
        /// </summary>
        public void SegmentKeywordManagerDeleteUnassignedKeywordsAsync(EditionContext editionContext, bool alsoRequired)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { editionContext.SecurityToken = retry.GetSecurityToken(); adapter.SegmentKeywordManagerDeleteUnassignedKeywordsAsync(editionContext, alsoRequired); }, this.SegmentKeywordManagerDeleteUnassignedKeywordsCompleted);
            adapter.SegmentKeywordManagerDeleteUnassignedKeywordsCompleted += retry.CompletedAsyncAction;
            retry.Name = "SegmentKeywordManagerDeleteUnassignedKeywordsAsync";
            retry.Try();
        }
        /// <summary>
        /// Like every other completion event here, it must have its handlers attached before the
        /// matching method is called, because each call takes the delegate as it stands.
        /// </summary>
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SegmentKeywordManagerDeleteUnassignedKeywordsCompleted;

    }
}
