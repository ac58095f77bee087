using System;
using System.Collections.Generic;

using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// Delegate for a function that is called when the references from a favorite list have been queried.
    /// </summary>
    public delegate void FavoriteReferenceRetrievedHandler(IEnumerable<DCPReference> presenterItemMatchList, QueryToken queryToken);

    /// <summary>
    /// Provide a uniform interface for all data retriever types.
    /// </summary>
    public interface IFavoriteReferenceDataRetriever
    {
        /// <summary>
        /// Fired when the reference from a favorite list are queried
        /// </summary>
        event FavoriteReferenceRetrievedHandler FavoriteReferenceListRetrieved;

        /// <summary>
        /// Asynchronously queries the server for a list of references from favorites 
        /// corresponding to queryToken.UserLogin
        /// </summary>
        /// <param name="queryToken">The query token.</param>
        void RetrieveFavoriteReferenceList(ISessionManager sessionManager, QueryToken queryToken);
    }
}
