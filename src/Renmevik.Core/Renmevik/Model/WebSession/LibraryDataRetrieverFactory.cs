using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// Factory of retrievers meants to hide details related to the IDataRetriever instanciation,
    /// and thus to restict the set of retriever available to the presenter application at global level.
    /// </summary>
    public class LibraryDataRetrieverFactory : ILibraryDataRetrieverFactory
    {

        /// <summary>
        /// Default constructor
        /// </summary>
        public LibraryDataRetrieverFactory() :
            base()
        {

        }

        #region ILibraryDataRetrieverFactory Members

        /// <summary>
        /// Create a new INavigationGroupListDataRetriever, with navigation path information handling.
        /// </summary>
        /// <returns>Date retriever object</returns>
        public INavigationGroupListDataRetriever CreateNavigationGroupListDataRetriever()
        {
            // Every factory method returns a new instance, so callers never share a retriever or
            // its event subscribers.
            return new NavigationGroupListDataRetriever();
        }

        /// <summary>
        /// Create a new IFilterListDataRetriever, with document filter list handling.
        /// </summary>
        /// <returns>Retriever object</returns>
        public IFilterListDataRetriever CreateFilterListDataRetriever()
        {
            // Each filter retriever lazily creates its own web service client.
            return new FilterListDataRetriever();
        }

        /// <summary>
        /// Create a IShareUrlDataRetriever object
        /// </summary>
        /// <returns>Retriever object</returns>
        public IShareUrlDataRetriever CreateShareUrlDataRetriever()
        {
            return new ShareUrlDataRetriever();
        }

        /// <summary>
        /// Create a IChannelListDataRetriever object
        /// </summary>
        /// <returns></returns>
        public IChannelListDataRetriever CreateChannelListDataRetriever()
        {
            return new ChannelListDataRetriever();
        }

        /// <summary>
        /// Create a ICollectionListDataRetriever object
        /// </summary>
        /// <returns></returns>
        public ICollectionListDataRetriever CreateCollectionListDataRetriever()
        {
            return new CollectionListDataRetriever();
        }

        /// <summary>
        /// Create a IChannelKeywordTemplateDataRetriever object
        /// </summary>
        /// <returns></returns>
        public IChannelKeywordTemplateDataRetriever CreateChannelKeywordTemplateDataRetriever()
        {
            return new ChannelKeywordTemplateDataRetriever();
        }


        #endregion
    }
}
