/*
 * Contract for paged navigation-group queries. Callers ask for a group list in a start-to-end
 * range, for a total count, for both at once, or for the root's total item count. Each request is
 * scoped by location, a navigation context or path, a document-target flag and a QueryToken.
 * Results arrive on the matching Retrieved events, and failures arrive on the two error events.
 */
using Renmevik.Library.Base;

namespace Renmevik.Model.Session
{
    public interface INavigationGroupListDataRetriever
    {
        void RetrieveNavigationGroupList(
            ISessionManager sessionManager,
            LocationContext locationContext,
            NavigationContext navigationContext,
            bool documentIsTarget,
            long startIndex,
            long endIndex,
            QueryToken queryToken
            );

        event NavigationGroupListRetrievedHandler NavigationGroupListRetrieved;

        void RetrieveNavigationGroupTotalCount(
            ISessionManager sessionManager,
            LocationContext locationContext,
            NavigationContext navigationContext,
            bool documentIsTarget,
            QueryToken queryToken
            );

        event NavigationGroupTotalCountRetrievedHandler NavigationGroupTotalCountRetrieved;

        /// <summary>
        /// This request has no dedicated event here, so its results can only come through the list
        /// and count events declared in this interface.
        /// </summary>
        void RetrieveNavigationGroupTotalCountAndList(
            ISessionManager sessionManager,
            LocationContext locationContext,
            NavigationContext navigationContext,
            bool documentIsTarget,
            long startIndex,
            long endIndex,
            QueryToken queryToken);

        /// <summary>
        /// Takes a NavigationPath rather than a NavigationContext, unlike the other three requests.
        /// </summary>
        void RetrieveNavigationRootTotalItemCount(
            ISessionManager sessionManager,
            LocationContext locationContext,
            NavigationPath navigationPath,
            bool documentIsTarget,
            QueryToken queryToken
            );

        event DataAccessorErrorHandler NavigationGroupListDataRetrieverError;

        event NavigationRootTotalItemCountRetrievedHandler NavigationRootTotalItemCountRetrieved;

        event DataAccessorErrorHandler NavigationRootTotalItemCountRetrieverError;
    }
}
