/*
 * Contract for requesting a filter list for a location and navigation path, with results coming
 * through FilterListRetrieved and failures through FilterListRetrieveError.
 */
using Renmevik.Library.Base;

namespace Renmevik.Model.Session
{
    public interface IFilterListDataRetriever
    {
        void RetrieveFilterList(
            ISessionManager sessionManager,
            LocationContext locationContext,
            NavigationPath navigationPath,
            bool documentIsTarget
            );

        event FilterListRetrievedHandler FilterListRetrieved;

        event DataAccessorErrorHandler FilterListRetrieveError;
    }
}
