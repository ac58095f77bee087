/*
 * Contract for requesting a start-to-end range of collections for one pool id or for several, with
 * results and errors delivered through the two events rather than returned.
 */
namespace Renmevik.Model.Session
{
    public interface ICollectionListDataRetriever
    {
        void RetrieveCollection(
            ContentPoolInfoServiceKind kind,
            ISessionManager sessionManager,
            long poolId,
            long startIndex,
            long endIndex
            );
        /// <summary>
        /// Retrieve all collection info from the list
        /// </summary>
        void RetrieveCollection(
            ContentPoolInfoServiceKind kind,
            ISessionManager sessionManager,
            long[] poolIdList,
            long startIndex,
            long endIndex
            );

        /// <summary>
        /// Receives the PoolCollectionInfo sequence, while failures go to CollectionListError
        /// instead.
        /// </summary>
        event CollectionListRetrievedHandler CollectionListRetrieved;

        event DataAccessorErrorHandler CollectionListError;
    }
}
