/*
 * Declares an event-based retriever of manageable collections. The call returns void, so the list
 * arrives through the retrieved event and failures arrive through the error event.
 */
using Renmevik.Model.Session;
using Renmevik.Library.Web;

namespace Renmevik.Model.Presenter
{
	public interface IPresenterItemCollectionListDataRetriever
	{
        void RetrieveManageablePresenterItemCollectionList( ISessionManager sessionManager, ILocationManager locationManager, QueryToken queryToken );
        event PresenterItemCollectionListRetrievedHandler ManageablePresenterItemCollectionListRetrieved;

        event DataAccessorErrorHandler PresenterItemCollectionListDataRetrieverError;

    }
}
