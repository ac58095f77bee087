/*
 * Callback type passing a long navigation group count together with a QueryToken.
 */
namespace Renmevik.Model.Session;

public delegate void NavigationGroupTotalCountRetrievedHandler(long navigationGroupTotalCount, QueryToken queryToken);
