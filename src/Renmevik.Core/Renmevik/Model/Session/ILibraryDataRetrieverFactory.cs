/*
 * Factory contract producing one retriever per data kind, namely navigation groups, filters, share
 * URLs, channels, collections and keyword templates, each typed by its own interface.
 */
namespace Renmevik.Model.Session
{
    public interface ILibraryDataRetrieverFactory
    {
        INavigationGroupListDataRetriever 
            CreateNavigationGroupListDataRetriever();

        IFilterListDataRetriever CreateFilterListDataRetriever();

        IShareUrlDataRetriever CreateShareUrlDataRetriever();

        IChannelListDataRetriever CreateChannelListDataRetriever();

        ICollectionListDataRetriever CreateCollectionListDataRetriever();

        IChannelKeywordTemplateDataRetriever CreateChannelKeywordTemplateDataRetriever();
    }
}
