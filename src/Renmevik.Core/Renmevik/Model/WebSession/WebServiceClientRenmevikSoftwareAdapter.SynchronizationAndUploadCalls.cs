/*
 * Forwards six synchronisation, upload-setup and delete operations to m_client, each in a blocking
 * form that returns the client's result and an asynchronous form that raises an event on this
 * adapter. Every call passes the caller's token through GetSecurityToken before it reaches the
 * client. Each asynchronous form attaches a relay handler to the client's matching Completed event
 * when TryMarkHooked returns true, then starts the client call. The relay re-raises the completion
 * with this adapter as sender, carrying either the result or the error. Unlike the keyword and
 * favourite calls, these use no timer, counter or lock, so every reply the client delivers is
 * forwarded.
 */
using System;
using System.ComponentModel;
using Renmevik.Library.Web;
using Renmevik.LibraryCore.WebServices;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// The synchronisation and upload operations the facade's callers (053, 049, 029) use and the
    /// other parts of this adapter lack; each goes to the platform service's operation of the same
    /// name, in the form of GetWebServiceVersionAsync (the handler is attached once per adapter: the
    /// facade's retry calls the same adapter again).
    /// </summary>
    public partial class WebServiceClientRenmevikSoftwareAdapter
    {
        #region GetDocumentForSynchronization

        /// <summary>
        /// Blocks until the client returns the document as a string; any client exception reaches
        /// the caller, because nothing here catches it.
        /// </summary>
        public override string GetDocumentForSynchronization(long docId, string securityToken)
        {
            return m_client.GetDocumentForSynchronization(docId, GetSecurityToken(securityToken));
        }

        /// <summary>
        /// Only this operation and the delete take a caller userState, which goes to the client and
        /// comes back unchanged in the completion arguments.
        /// </summary>
        public override void GetDocumentForSynchronizationAsync(long docId, string securityToken, object userState)
        {
            // Without braces, the if guards only the handler attachment; the client call below
            // runs on every invocation whether or not a handler was attached here.
            if (TryMarkHooked())
            m_client.GetDocumentForSynchronizationCompleted += (sender, e) =>
            {
                // With no subscriber on this adapter's event, the client's completion is dropped.
                if (GetDocumentForSynchronizationCompleted != null)
                {
                    // An error takes precedence: when e.Error is set, the arguments carry the
                    // error instead of e.Result, so subscribers should check Error before reading
                    // the result.
                    if (e.Error == null)
                        GetDocumentForSynchronizationCompleted(this, new AsyncCompletedEventArgs<string>(e.Result, e.Cancelled, e.UserState));
                    else
                        GetDocumentForSynchronizationCompleted(this, new AsyncCompletedEventArgs<string>(e.Error, e.Cancelled, e.UserState));
                }
            };
            // The call starts after any attachment, so the relay is in place before a reply can
            // come back.
            m_client.GetDocumentForSynchronizationAsync(docId, GetSecurityToken(securityToken), userState);
        }

        public override event EventHandler<AsyncCompletedEventArgs<string>> GetDocumentForSynchronizationCompleted;

        #endregion

        #region GetCollectionForSynchronization

        public override CollectionFullSynchData[] GetCollectionForSynchronization(long[] colIdList, string securityToken)
        {
            // colIdList is passed as given; no check for a null or empty array is made here.
            return m_client.GetCollectionForSynchronization(colIdList, GetSecurityToken(securityToken));
        }

        /// <summary>
        /// No userState is taken or sent, so completion arguments carry only what the client
        /// reports as its user state.
        /// </summary>
        public override void GetCollectionForSynchronizationAsync(long[] colIdList, string securityToken)
        {
            if (TryMarkHooked())
            m_client.GetCollectionForSynchronizationCompleted += (sender, e) =>
            {
                if (GetCollectionForSynchronizationCompleted != null)
                {
                    if (e.Error == null)
                        GetCollectionForSynchronizationCompleted(this, new AsyncCompletedEventArgs<CollectionFullSynchData[]>(e.Result, e.Cancelled, e.UserState));
                    else
                        GetCollectionForSynchronizationCompleted(this, new AsyncCompletedEventArgs<CollectionFullSynchData[]>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.GetCollectionForSynchronizationAsync(colIdList, GetSecurityToken(securityToken));
        }

        public override event EventHandler<AsyncCompletedEventArgs<CollectionFullSynchData[]>> GetCollectionForSynchronizationCompleted;

        #endregion

        #region CreateMediaUploadSessionContext

        public override CBSUploadContextAck CreateMediaUploadSessionContext(long collectionId, CBSUploadContextRequest request, string securityToken)
        {
            // The collection id and request object go to the client unchanged, and its
            // acknowledgement is returned as it is.
            return m_client.CreateMediaUploadSessionContext(collectionId, request, GetSecurityToken(securityToken));
        }

        public override void CreateMediaUploadSessionContextAsync(long collectionId, CBSUploadContextRequest request, string securityToken)
        {
            // Same relay shape as the document fetch: attach once when allowed, forward result or
            // error, then start the call.
            if (TryMarkHooked())
            m_client.CreateMediaUploadSessionContextCompleted += (sender, e) =>
            {
                if (CreateMediaUploadSessionContextCompleted != null)
                {
                    if (e.Error == null)
                        CreateMediaUploadSessionContextCompleted(this, new AsyncCompletedEventArgs<CBSUploadContextAck>(e.Result, e.Cancelled, e.UserState));
                    else
                        CreateMediaUploadSessionContextCompleted(this, new AsyncCompletedEventArgs<CBSUploadContextAck>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.CreateMediaUploadSessionContextAsync(collectionId, request, GetSecurityToken(securityToken));
        }

        public override event EventHandler<AsyncCompletedEventArgs<CBSUploadContextAck>> CreateMediaUploadSessionContextCompleted;

        #endregion

        #region GetUploaderSettings

        public override UploaderSettings GetUploaderSettings(long contentPoolId, string securityToken)
        {
            // Reads the uploader settings for one content pool; the pool id is not validated here.
            return m_client.GetUploaderSettings(contentPoolId, GetSecurityToken(securityToken));
        }

        public override void GetUploaderSettingsAsync(long contentPoolId, string securityToken)
        {
            if (TryMarkHooked())
            m_client.GetUploaderSettingsCompleted += (sender, e) =>
            {
                if (GetUploaderSettingsCompleted != null)
                {
                    if (e.Error == null)
                        GetUploaderSettingsCompleted(this, new AsyncCompletedEventArgs<UploaderSettings>(e.Result, e.Cancelled, e.UserState));
                    else
                        GetUploaderSettingsCompleted(this, new AsyncCompletedEventArgs<UploaderSettings>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.GetUploaderSettingsAsync(contentPoolId, GetSecurityToken(securityToken));
        }

        public override event EventHandler<AsyncCompletedEventArgs<UploaderSettings>> GetUploaderSettingsCompleted;

        #endregion

        #region GetLibraryItemSynchInfo

        public override SynchSnapshot GetLibraryItemSynchInfo(long poolId, int target, string securityToken)
        {
            // poolId and target are sent unchanged; no range check on target is made on this side.
            return m_client.GetLibraryItemSynchInfo(poolId, target, GetSecurityToken(securityToken));
        }

        public override void GetLibraryItemSynchInfoAsync(long poolId, int target, string securityToken)
        {
            if (TryMarkHooked())
            m_client.GetLibraryItemSynchInfoCompleted += (sender, e) =>
            {
                if (GetLibraryItemSynchInfoCompleted != null)
                {
                    // A snapshot is forwarded only when the client reports no error; otherwise
                    // subscribers receive the error.
                    if (e.Error == null)
                        GetLibraryItemSynchInfoCompleted(this, new AsyncCompletedEventArgs<SynchSnapshot>(e.Result, e.Cancelled, e.UserState));
                    else
                        GetLibraryItemSynchInfoCompleted(this, new AsyncCompletedEventArgs<SynchSnapshot>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.GetLibraryItemSynchInfoAsync(poolId, target, GetSecurityToken(securityToken));
        }

        public override event EventHandler<AsyncCompletedEventArgs<SynchSnapshot>> GetLibraryItemSynchInfoCompleted;

        #endregion

        #region DeleteDocumentInPool

        /// <summary>
        /// The service deletes the document at once; the snapshot time is not sent.
        /// </summary>
        public override void DeleteDocumentInPool(long docId, string securityToken, DateTime? snapshotTime)
        {
            // Returns once the client call finishes; a failure surfaces as the client's exception.
            m_client.DeleteDocumentInPool(docId, GetSecurityToken(securityToken));
        }

        /// <summary>
        /// As in the blocking form, snapshotTime is accepted but never reaches the client, while
        /// userState does.
        /// </summary>
        public override void DeleteDocumentInPoolAsync(long docId, string securityToken, DateTime? snapshotTime, object userState)
        {
            if (TryMarkHooked())
            m_client.DeleteDocumentInPoolCompleted += (sender, e) =>
            {
                if (DeleteDocumentInPoolCompleted != null)
                {
                    // The operation returns no value, so the non-generic arguments carry only
                    // error, cancelled flag and state, and success and failure share this single
                    // call.
                    DeleteDocumentInPoolCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.DeleteDocumentInPoolAsync(docId, GetSecurityToken(securityToken), userState);
        }

        /// <summary>
        /// Subscribers tell success from failure only by the Error property of these arguments.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs> DeleteDocumentInPoolCompleted;

        #endregion
    }
}
