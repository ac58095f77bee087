/*
 * Creates the retrievers for matches, segments, collections and tagging templates. Favorites reuse
 * the match-list retriever interface, so callers handle them through the same methods and events.
 */
namespace Renmevik.Model.Presenter
{
	public interface IPresenterItemRetrieverFactory
	{
		IPresenterItemMatchListDataRetriever CreatePresenterItemMatchListDataRetriever();

		IPresenterItemSegmentListDataRetriever CreatePresenterItemSegmentListDataRetriever();

		IPresenterItemCollectionListDataRetriever CreatePresenterItemCollectionListDataRetriever();

		IPresenterItemTaggingTemplateListDataRetriever CreatePresenterItemTaggingTemplateListDataRetriever();

		IPresenterItemMatchListDataRetriever CreateFavoritePresenterItemMatchDataRetriever();
	}
}
