/*
 * Contract for fetching a pool's KeywordTemplatesUploaderInfo as an awaitable Task, given the pool
 * id and a session manager.
 */
using Renmevik.LibraryCore.WebServices;

namespace Renmevik.Model.Session
{
    public interface IChannelKeywordTemplateDataRetriever
    {
        System.Threading.Tasks.Task<KeywordTemplatesUploaderInfo> RetrieveKeywordTemplateAsync(
            long poolId,
            ISessionManager sessionManager
            );
    }
}
