using System;
using Renmevik.LibraryCore.WebServices;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// The creation of a synchronised document that 053's DocumentBodyUploader calls, in the form
    /// of the other parts: the blocking call goes once through a new adapter; the asynchronous one
    /// through QueryRetry.
    /// </summary>
    public partial class WebServiceClient
    {
        public DocUploadUpdateSynchData AddDocumentToCollectionsWithSynch(long[] collIdList, string document, string securityToken, bool mediaDirectUpload)
        {
            return CreateAdapter().AddDocumentToCollectionsWithSynch(collIdList, document, securityToken, mediaDirectUpload);
        }
        public void AddDocumentToCollectionsWithSynchAsync(long[] collIdList, string document, string securityToken, bool mediaDirectUpload)
        {
            var adapter = CreateAdapter();
            QueryRetry<DocUploadUpdateSynchData> retry = null;
            retry = new QueryRetry<DocUploadUpdateSynchData>(securityToken, () => { adapter.AddDocumentToCollectionsWithSynchAsync(collIdList, document, retry.GetSecurityToken(), mediaDirectUpload, null); }, this.AddDocumentToCollectionsWithSynchCompleted);
            adapter.AddDocumentToCollectionsWithSynchCompleted += retry.CompletedAsyncAction;
            retry.Name = "AddDocumentToCollectionsWithSynchAsync";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<DocUploadUpdateSynchData>> AddDocumentToCollectionsWithSynchCompleted;
    }
}
