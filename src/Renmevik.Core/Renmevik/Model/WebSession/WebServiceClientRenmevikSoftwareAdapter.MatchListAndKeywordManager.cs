/*
 * Forwards match-list edits and document- and segment-level keyword-manager requests to one
 * web-player data service WCF client, and reports each completion back through this adapter's own
 * event of the same name. Each ...Async method first attaches a completion handler to that client
 * when TryMarkHooked returns true, then starts the client's operation with the same arguments. The
 * handlers re-raise with this adapter as sender. Operations with a result wrap it, or the error,
 * in AsyncCompletedEventArgs of the result type; the others pass the client's arguments through
 * unchanged. The client is built on first access from ServerBaseUrl and then reused by every
 * operation.
 */
using System;
using System.ServiceModel;
using Renmevik.Library.Base;
using Renmevik.Library.Web;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// The web-player data service's match-list updates and keyword-manager operations, which the
    /// platform service lacks: each goes to the operation of the same name of the adapter's
    /// WebPlayerDataService client, in the form of the Silverlight adapter's calls (the handler is
    /// attached once per adapter: the facade's retry calls the same adapter again).
    /// </summary>
    public partial class WebServiceClientRenmevikSoftwareAdapter
    {
        /// <summary>
        /// The web-player data service under ServerBaseUrl, as the Silverlight adapter reaches it;
        /// made on first use.
        /// </summary>
        private WebPlayerDataServiceWCFClient DataServiceClient
        {
            get
            {
                // The client is cached in m_dataServiceClient, so ServerBaseUrl is read only on
                // first access; changing it later does not move an existing client to another
                // endpoint.
                if (m_dataServiceClient == null)
                {
                    string serverBaseUrl = ServerBaseUrl.TrimEnd('/');
                    // Transport (HTTPS) security is used only when the trimmed URL starts with
                    // "https:"; any other URL gets a BasicHttpBinding without security.
                    BasicHttpBinding binding = serverBaseUrl.StartsWith("https:") ? new BasicHttpBinding(BasicHttpSecurityMode.Transport) : new BasicHttpBinding();
                    // Both limits are raised to Int32.MaxValue so large match or keyword lists are
                    // not rejected by the default quotas; with the default buffered transfer mode
                    // WCF requires MaxBufferSize to equal MaxReceivedMessageSize, so both get the
                    // same value.
                    binding.MaxBufferSize = Int32.MaxValue;
                    binding.MaxReceivedMessageSize = Int32.MaxValue;
                    m_dataServiceClient = new WebPlayerDataServiceWCFClient(binding, new EndpointAddress(serverBaseUrl + "/WebPlayerDataServiceWCF"));
                }
                return m_dataServiceClient;
            }
        }

        /// <summary>
        /// Asks the service to delete the given match ids from the pool; the completion carries the
        /// long[] the service returns.
        /// </summary>
        public override void DeleteMatchesFromPoolAsync(EditionContext editionContext, long[] matchIdList, object userState)
        {
            // With no braces, this condition guards only the handler attachment; the service call
            // below runs on every invocation whatever TryMarkHooked returns.
            if (TryMarkHooked())
            DataServiceClient.DeleteMatchesFromPoolCompleted += (sender, e) =>
            {
                // The adapter's event is raised only when it has subscribers, with this adapter
                // rather than the WCF client as sender.
                if (DeleteMatchesFromPoolCompleted != null)
                {
                    // The result is read only on success, because the generated WCF event
                    // arguments throw from Result when Error is set; a failure is passed on as the
                    // error, keeping the Cancelled flag and user state.
                    if (e.Error == null)
                        DeleteMatchesFromPoolCompleted(this, new AsyncCompletedEventArgs<long[]>(e.Result, e.Cancelled, e.UserState));
                    else
                        DeleteMatchesFromPoolCompleted(this, new AsyncCompletedEventArgs<long[]>(e.Error, e.Cancelled, e.UserState));
                }
            };
            // userState goes through the WCF call and comes back as e.UserState, so callers can
            // match the completion to this request.
            DataServiceClient.DeleteMatchesFromPoolAsync(editionContext, matchIdList, userState);
        }
        public override event EventHandler<AsyncCompletedEventArgs<long[]>> DeleteMatchesFromPoolCompleted;

        /// <summary>
        /// Removes the given match ids from the collection named by the edition context; completion
        /// is relayed like the pool delete, with a long[] result or the error.
        /// </summary>
        public override void RemoveMatchesFromCollectionAsync(EditionContext editionContext, long[] matchIdList, object userState)
        {
            if (TryMarkHooked())
            DataServiceClient.RemoveMatchesFromCollectionCompleted += (sender, e) =>
            {
                if (RemoveMatchesFromCollectionCompleted != null)
                {
                    if (e.Error == null)
                        RemoveMatchesFromCollectionCompleted(this, new AsyncCompletedEventArgs<long[]>(e.Result, e.Cancelled, e.UserState));
                    else
                        RemoveMatchesFromCollectionCompleted(this, new AsyncCompletedEventArgs<long[]>(e.Error, e.Cancelled, e.UserState));
                }
            };
            DataServiceClient.RemoveMatchesFromCollectionAsync(editionContext, matchIdList, userState);
        }
        public override event EventHandler<AsyncCompletedEventArgs<long[]>> RemoveMatchesFromCollectionCompleted;

        /// <summary>
        /// Moves or copies matches into targetCollectionId; moveDontCopy and the ids reach the
        /// service unchecked.
        /// </summary>
        public override void MoveMatchesToCollectionAsync(EditionContext editionContext, long[] matchIdList, long targetCollectionId, bool moveDontCopy, object userState)
        {
            if (TryMarkHooked())
            DataServiceClient.MoveMatchesToCollectionCompleted += (sender, e) =>
            {
                // This operation has no result, so the client's event arguments are forwarded as
                // they are; only the sender changes to this adapter.
                if (MoveMatchesToCollectionCompleted != null)
                    MoveMatchesToCollectionCompleted(this, e);
            };
            DataServiceClient.MoveMatchesToCollectionAsync(editionContext, matchIdList, targetCollectionId, moveDontCopy, userState);
        }
        public override event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> MoveMatchesToCollectionCompleted;

        /// <summary>
        /// Passes the promote flag for the given matches to the service as given; the completion
        /// has no result, so its arguments pass through unchanged.
        /// </summary>
        public override void PromoteMatchesInCollectionAsync(EditionContext editionContext, long[] matchIdList, bool promote, object userState)
        {
            if (TryMarkHooked())
            DataServiceClient.PromoteMatchesInCollectionCompleted += (sender, e) =>
            {
                if (PromoteMatchesInCollectionCompleted != null)
                    PromoteMatchesInCollectionCompleted(this, e);
            };
            DataServiceClient.PromoteMatchesInCollectionAsync(editionContext, matchIdList, promote, userState);
        }
        public override event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PromoteMatchesInCollectionCompleted;

        /// <summary>
        /// Fetches the document keyword-manager items; it takes no user state argument, so the
        /// caller cannot tag this request.
        /// </summary>
        public override void GetDocumentKeywordManagerAsync(EditionContext editionContext)
        {
            if (TryMarkHooked())
            DataServiceClient.GetDocumentKeywordManagerCompleted += (sender, e) =>
            {
                if (GetDocumentKeywordManagerCompleted != null)
                {
                    // Success yields the KeywordManagerRawItem[] from the service; on error Result
                    // is left unread and the error is forwarded instead.
                    if (e.Error == null)
                        GetDocumentKeywordManagerCompleted(this, new AsyncCompletedEventArgs<KeywordManagerRawItem[]>(e.Result, e.Cancelled, e.UserState));
                    else
                        GetDocumentKeywordManagerCompleted(this, new AsyncCompletedEventArgs<KeywordManagerRawItem[]>(e.Error, e.Cancelled, e.UserState));
                }
            };
            DataServiceClient.GetDocumentKeywordManagerAsync(editionContext);
        }
        public override event EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> GetDocumentKeywordManagerCompleted;

        /// <summary>
        /// Sends the required option for one keyword of the document keyword manager; the
        /// completion has no result.
        /// </summary>
        public override void DocumentKeywordManagerSetOptionsAsync(EditionContext editionContext, Keyword keyword, KMKeyword.RequiredEnum requiredOption)
        {
            if (TryMarkHooked())
            DataServiceClient.DocumentKeywordManagerSetOptionsCompleted += (sender, e) =>
            {
                if (DocumentKeywordManagerSetOptionsCompleted != null)
                    DocumentKeywordManagerSetOptionsCompleted(this, e);
            };
            DataServiceClient.DocumentKeywordManagerSetOptionsAsync(editionContext, keyword, requiredOption);
        }
        public override event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DocumentKeywordManagerSetOptionsCompleted;

        /// <summary>
        /// Adds newKeyword to the document keyword manager; the keyword is handed over without any
        /// check here.
        /// </summary>
        public override void DocumentKeywordManagerAddKeywordAsync(EditionContext editionContext, Keyword newKeyword)
        {
            if (TryMarkHooked())
            DataServiceClient.DocumentKeywordManagerAddKeywordCompleted += (sender, e) =>
            {
                if (DocumentKeywordManagerAddKeywordCompleted != null)
                    DocumentKeywordManagerAddKeywordCompleted(this, e);
            };
            DataServiceClient.DocumentKeywordManagerAddKeywordAsync(editionContext, newKeyword);
        }
        public override event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DocumentKeywordManagerAddKeywordCompleted;

        /// <summary>
        /// Deletes the keyword tree under keywordPrefixToDelete on the service side; the completion
        /// has no result.
        /// </summary>
        public override void DocumentKeywordManagerDeleteKeywordTreeAsync(EditionContext editionContext, Keyword keywordPrefixToDelete)
        {
            if (TryMarkHooked())
            DataServiceClient.DocumentKeywordManagerDeleteKeywordTreeCompleted += (sender, e) =>
            {
                if (DocumentKeywordManagerDeleteKeywordTreeCompleted != null)
                    DocumentKeywordManagerDeleteKeywordTreeCompleted(this, e);
            };
            DataServiceClient.DocumentKeywordManagerDeleteKeywordTreeAsync(editionContext, keywordPrefixToDelete);
        }
        public override event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DocumentKeywordManagerDeleteKeywordTreeCompleted;

        /// <summary>
        /// Renames a document keyword prefix; unlike the other document edits, the completion
        /// carries the KeywordManagerRawItem[] the service returns.
        /// </summary>
        public override void DocumentKeywordManagerModifyKeywordPrefixAsync(EditionContext editionContext, Keyword oldKeywordPrefix, Keyword newKeywordPrefix)
        {
            if (TryMarkHooked())
            DataServiceClient.DocumentKeywordManagerModifyKeywordPrefixCompleted += (sender, e) =>
            {
                if (DocumentKeywordManagerModifyKeywordPrefixCompleted != null)
                {
                    // Result is read only when Error is null, as elsewhere, because the generated
                    // arguments throw from Result after a failure.
                    if (e.Error == null)
                        DocumentKeywordManagerModifyKeywordPrefixCompleted(this, new AsyncCompletedEventArgs<KeywordManagerRawItem[]>(e.Result, e.Cancelled, e.UserState));
                    else
                        DocumentKeywordManagerModifyKeywordPrefixCompleted(this, new AsyncCompletedEventArgs<KeywordManagerRawItem[]>(e.Error, e.Cancelled, e.UserState));
                }
            };
            DataServiceClient.DocumentKeywordManagerModifyKeywordPrefixAsync(editionContext, oldKeywordPrefix, newKeywordPrefix);
        }
        public override event EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> DocumentKeywordManagerModifyKeywordPrefixCompleted;

        /// <summary>
        /// Deletes unassigned document keywords; alsoRequired is passed to the service as given.
        /// </summary>
        public override void DocumentKeywordManagerDeleteUnassignedKeywordsAsync(EditionContext editionContext, bool alsoRequired)
        {
            if (TryMarkHooked())
            DataServiceClient.DocumentKeywordManagerDeleteUnassignedKeywordsCompleted += (sender, e) =>
            {
                if (DocumentKeywordManagerDeleteUnassignedKeywordsCompleted != null)
                    DocumentKeywordManagerDeleteUnassignedKeywordsCompleted(this, e);
            };
            DataServiceClient.DocumentKeywordManagerDeleteUnassignedKeywordsAsync(editionContext, alsoRequired);
        }
        public override event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DocumentKeywordManagerDeleteUnassignedKeywordsCompleted;

        /// <summary>
        /// Segment-level counterpart of GetDocumentKeywordManagerAsync, calling the service's
        /// segment operation and relaying its result the same way.
        /// </summary>
        public override void GetSegmentKeywordManagerAsync(EditionContext editionContext)
        {
            if (TryMarkHooked())
            DataServiceClient.GetSegmentKeywordManagerCompleted += (sender, e) =>
            {
                if (GetSegmentKeywordManagerCompleted != null)
                {
                    // A KeywordManagerRawItem[] is forwarded on success; otherwise the error is.
                    if (e.Error == null)
                        GetSegmentKeywordManagerCompleted(this, new AsyncCompletedEventArgs<KeywordManagerRawItem[]>(e.Result, e.Cancelled, e.UserState));
                    else
                        GetSegmentKeywordManagerCompleted(this, new AsyncCompletedEventArgs<KeywordManagerRawItem[]>(e.Error, e.Cancelled, e.UserState));
                }
            };
            DataServiceClient.GetSegmentKeywordManagerAsync(editionContext);
        }
        public override event EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> GetSegmentKeywordManagerCompleted;

        /// <summary>
        /// Sets the required option for one segment keyword; the completion has no result.
        /// </summary>
        public override void SegmentKeywordManagerSetOptionsAsync(EditionContext editionContext, Keyword keyword, KMKeyword.RequiredEnum requiredOption)
        {
            if (TryMarkHooked())
            DataServiceClient.SegmentKeywordManagerSetOptionsCompleted += (sender, e) =>
            {
                if (SegmentKeywordManagerSetOptionsCompleted != null)
                    SegmentKeywordManagerSetOptionsCompleted(this, e);
            };
            DataServiceClient.SegmentKeywordManagerSetOptionsAsync(editionContext, keyword, requiredOption);
        }
        public override event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SegmentKeywordManagerSetOptionsCompleted;

        /// <summary>
        /// Adds newKeyword to the segment keyword manager; the client's completion arguments are
        /// forwarded unchanged.
        /// </summary>
        public override void SegmentKeywordManagerAddKeywordAsync(EditionContext editionContext, Keyword newKeyword)
        {
            if (TryMarkHooked())
            DataServiceClient.SegmentKeywordManagerAddKeywordCompleted += (sender, e) =>
            {
                if (SegmentKeywordManagerAddKeywordCompleted != null)
                    SegmentKeywordManagerAddKeywordCompleted(this, e);
            };
            DataServiceClient.SegmentKeywordManagerAddKeywordAsync(editionContext, newKeyword);
        }
        public override event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SegmentKeywordManagerAddKeywordCompleted;

        /// <summary>
        /// Deletes a segment keyword tree by prefix; the completion has no result.
        /// </summary>
        public override void SegmentKeywordManagerDeleteKeywordTreeAsync(EditionContext editionContext, Keyword keywordPrefixToDelete)
        {
            if (TryMarkHooked())
            DataServiceClient.SegmentKeywordManagerDeleteKeywordTreeCompleted += (sender, e) =>
            {
                if (SegmentKeywordManagerDeleteKeywordTreeCompleted != null)
                    SegmentKeywordManagerDeleteKeywordTreeCompleted(this, e);
            };
            DataServiceClient.SegmentKeywordManagerDeleteKeywordTreeAsync(editionContext, keywordPrefixToDelete);
        }
        public override event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SegmentKeywordManagerDeleteKeywordTreeCompleted;

        /// <summary>
        /// Renames a segment keyword prefix; the completion carries the updated
        /// KeywordManagerRawItem[] from the service.
        /// </summary>
        public override void SegmentKeywordManagerModifyKeywordPrefixAsync(EditionContext editionContext, Keyword oldKeywordPrefix, Keyword newKeywordPrefix)
        {
            if (TryMarkHooked())
            DataServiceClient.SegmentKeywordManagerModifyKeywordPrefixCompleted += (sender, e) =>
            {
                if (SegmentKeywordManagerModifyKeywordPrefixCompleted != null)
                {
                    // As for the document rename, Result is read only when no error was reported.
                    if (e.Error == null)
                        SegmentKeywordManagerModifyKeywordPrefixCompleted(this, new AsyncCompletedEventArgs<KeywordManagerRawItem[]>(e.Result, e.Cancelled, e.UserState));
                    else
                        SegmentKeywordManagerModifyKeywordPrefixCompleted(this, new AsyncCompletedEventArgs<KeywordManagerRawItem[]>(e.Error, e.Cancelled, e.UserState));
                }
            };
            DataServiceClient.SegmentKeywordManagerModifyKeywordPrefixAsync(editionContext, oldKeywordPrefix, newKeywordPrefix);
        }
        public override event EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> SegmentKeywordManagerModifyKeywordPrefixCompleted;

        /// <summary>
        /// Deletes unassigned segment keywords; alsoRequired is passed on unchanged, and the
        /// completion has no result.
        /// </summary>
        public override void SegmentKeywordManagerDeleteUnassignedKeywordsAsync(EditionContext editionContext, bool alsoRequired)
        {
            if (TryMarkHooked())
            DataServiceClient.SegmentKeywordManagerDeleteUnassignedKeywordsCompleted += (sender, e) =>
            {
                if (SegmentKeywordManagerDeleteUnassignedKeywordsCompleted != null)
                    SegmentKeywordManagerDeleteUnassignedKeywordsCompleted(this, e);
            };
            DataServiceClient.SegmentKeywordManagerDeleteUnassignedKeywordsAsync(editionContext, alsoRequired);
        }
        public override event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SegmentKeywordManagerDeleteUnassignedKeywordsCompleted;

    }
}
