/*
 * Declares a contract for fetching a channel's tagging templates in the index range from
 * startIndex to endIndex. The call returns nothing, so the results come back through the count and
 * list events, or through the error event. Each of these carries the QueryToken, which ties it to
 * its request.
 */
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.Model.Session;

namespace Renmevik.Model.Presenter
{
	public interface IPresenterItemTaggingTemplateListDataRetriever
	{
		void RetrievePresenterItemTaggingTemplateTotalCountAndList(ISessionManager sessionManager, long channelId, SearchContext searchContext, int startIndex, int endIndex, TaggingTemplateKindEnum taggingTemplateKind, QueryToken queryToken);
	
		event PresenterItemTaggingTemplateListRetrievedHandler PresenterItemTaggingTemplateListRetrieved;
		event PresenterItemTaggingTemplateTotalCountRetrievedHandler PresenterItemTaggingTemplateTotalCountRetrieved;
		event DataAccessorErrorHandler PresenterItemTaggingTemplateListDataRetrieverError;
	}
}
