/*
 * Bridges the event-based web-service call to a Task: a TaskCompletionSource is completed from the
 * client's completed event, so callers can await the keyword templates instead of subscribing to
 * the event.
 */
using System.Threading.Tasks;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// Gets the keyword templates the uploader offers for a content pool; the task ends with the
    /// templates or with the call's error.
    /// </summary>
    public class ChannelKeywordTemplateDataRetriever : IChannelKeywordTemplateDataRetriever
    {
        public Task<KeywordTemplatesUploaderInfo> RetrieveKeywordTemplateAsync(long poolId, ISessionManager sessionManager)
        {
            TaskCompletionSource<KeywordTemplatesUploaderInfo> completion = new TaskCompletionSource<KeywordTemplatesUploaderInfo>();
            WebServiceClient webService = WebServiceClient.Create();
            // The handler is attached before the call starts, so a completion raised early is not
            // missed.
            webService.GetKeywordTemplateForPoolCompleted += (sender, e) =>
            {
                // A null exception means success; only then is e.Result read.
                System.Exception exception = ErrorHelper.GetWCFClientResultException(e);
                if (exception != null)
                {
                    completion.SetException(exception);
                }
                else
                {
                    completion.SetResult(e.Result);
                }
            };
            // A null sessionManager throws here, before any request is sent.
            webService.GetKeywordTemplateForPoolAsync(poolId, sessionManager.SecurityToken);
            return completion.Task;
        }
    }
}
