/*
 * Callers request manageable presenter item channels through a session manager and query token;
 * the method returns nothing, so results come through one event and failures through another.
 */
using System.Collections.Generic;
using Renmevik.Model.Session;

namespace Renmevik.Model.Presenter
{
    public interface IPresenterItemChannelListDataRetriever
    {
        void RetrieveManageablePresenterItemChannelList(ISessionManager sessionManager, QueryToken queryToken);
        event PresenterItemChannelListRetrievedHandler ManageablePresenterItemChannelListRetrieved;
        event DataAccessorErrorHandler PresenterItemChannelListDataRetrieverError;
    }
    /// <summary>
    /// The handler receives the channel list together with a query token.
    /// </summary>
    public delegate void PresenterItemChannelListRetrievedHandler(IEnumerable<IPresenterItemChannel> presenterItemChannelList, QueryToken queryToken);
}
