namespace Renmevik.Model.Session
{
    /// <summary>
    /// Results arrive through the ChannelListRetrieved event and failures through ChannelListError.
    /// </summary>
    public interface IChannelListDataRetriever
    {
        /// <summary>
        /// Ask for the list of documents seen by this client from downloadStartIndex
        /// to downloadEndIndex. 
        /// The answer may be given asynchronously with the ChannelListRetrieved event.
        /// </summary>
        void RetrieveChannelList(
            ContentPoolInfoServiceKind kind,
            ISessionManager sessionManager,
            long startIndex,
            long endIndex
            );

        /// <summary>
        /// Named event called when the PresenterItemList has changed,
        /// that is when the retrieval has been fulfilled.
        /// </summary>
        event ChannelListRetrievedHandler ChannelListRetrieved;

        /// <summary>
        /// Raised instead of ChannelListRetrieved when the retrieval fails.
        /// </summary>
        event DataAccessorErrorHandler ChannelListError;
    }
}
