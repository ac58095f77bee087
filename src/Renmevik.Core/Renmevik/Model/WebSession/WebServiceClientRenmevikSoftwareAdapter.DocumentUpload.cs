/*
 * Forwards two document-upload calls to m_client, each in a blocking form and an asynchronous
 * form, passing the token through GetSecurityToken first. Each asynchronous form may attach a
 * handler to m_client's completed event, guarded by TryMarkHooked, and then starts the request.
 * That handler re-raises the adapter's own event, passing on the result or the error together with
 * the cancelled flag and user state.
 */
using System;
using System.ComponentModel;
using Renmevik.LibraryCore.WebServices;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// The document upload operations the publishing (014) and synchronisation (053) jobs call
    /// through the facade; each goes to the platform service's operation of the same name, in the
    /// form of the other parts (the handler is attached once per adapter: the facade's retry calls
    /// the same adapter again).
    /// </summary>
    public partial class WebServiceClientRenmevikSoftwareAdapter
    {
        #region AddDocumentToCollection

        /// <summary>
        /// The platform's operation takes no direct-upload flag; it is not sent.
        /// </summary>
        public override string AddDocumentToCollection(long collectionId, string document, string securityToken, bool mediaDirectUpload)
        {
            return m_client.AddDocumentToCollection(collectionId, document, GetSecurityToken(securityToken));
        }

        public override void AddDocumentToCollectionAsync(long collectionId, string document, string securityToken, bool mediaDirectUpload)
        {
            // The guard keeps the handler from being added again, since a second copy would raise
            // the event twice for each reply.
            if (TryMarkHooked())
            m_client.AddDocumentToCollectionCompleted += (sender, e) =>
            {
                // If nothing has subscribed to the adapter's event, the reply is dropped.
                if (AddDocumentToCollectionCompleted != null)
                {
                    // Result is read only when Error is null, because reading Result on a failed
                    // generated reply throws.
                    if (e.Error == null)
                        AddDocumentToCollectionCompleted(this, new AsyncCompletedEventArgs<string>(e.Result, e.Cancelled, e.UserState));
                    else
                        AddDocumentToCollectionCompleted(this, new AsyncCompletedEventArgs<string>(e.Error, e.Cancelled, e.UserState));
                }
            };
            // The user state is sent as null, so subscribers always see a null UserState for this
            // operation.
            m_client.AddDocumentToCollectionAsync(collectionId, document, GetSecurityToken(securityToken), null);
        }

        public override event EventHandler<AsyncCompletedEventArgs<string>> AddDocumentToCollectionCompleted;

        #endregion

        #region AddDocumentToCollectionsWithSynch

        public override DocUploadUpdateSynchData AddDocumentToCollectionsWithSynch(long[] collIdList, string document, string securityToken, bool mediaDirectUpload)
        {
            // Unlike AddDocumentToCollection, this operation sends the direct-upload flag to the
            // service.
            return m_client.AddDocumentToCollectionsWithSynch(collIdList, document, GetSecurityToken(securityToken), mediaDirectUpload);
        }

        public override void AddDocumentToCollectionsWithSynchAsync(long[] collIdList, string document, string securityToken, bool mediaDirectUpload, object userState)
        {
            if (TryMarkHooked())
            m_client.AddDocumentToCollectionsWithSynchCompleted += (sender, e) =>
            {
                if (AddDocumentToCollectionsWithSynchCompleted != null)
                {
                    if (e.Error == null)
                        AddDocumentToCollectionsWithSynchCompleted(this, new AsyncCompletedEventArgs<DocUploadUpdateSynchData>(e.Result, e.Cancelled, e.UserState));
                    else
                        AddDocumentToCollectionsWithSynchCompleted(this, new AsyncCompletedEventArgs<DocUploadUpdateSynchData>(e.Error, e.Cancelled, e.UserState));
                }
            };
            // The caller's userState goes out with the request and returns in e.UserState, which
            // the handler passes on to subscribers.
            m_client.AddDocumentToCollectionsWithSynchAsync(collIdList, document, GetSecurityToken(securityToken), mediaDirectUpload, userState);
        }

        public override event EventHandler<AsyncCompletedEventArgs<DocUploadUpdateSynchData>> AddDocumentToCollectionsWithSynchCompleted;

        #endregion
    }
}
