/*
 * Callback type passing a long total item count together with a QueryToken.
 */
namespace Renmevik.Model.Session;

public delegate void NavigationRootTotalItemCountRetrievedHandler(long totalItemCount, QueryToken queryToken);
