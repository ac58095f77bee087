using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;

namespace Renmevik.Model.LocalPresenter
{
    /// <summary>
    /// The local presenter's global cache. A match added by an import or by the synchronisation is
    /// placed under its collection (the root collection when it has none), which stores it in the
    /// local library when it is new, and is announced; with updateDB its pending changes are
    /// committed as well. A collection of the cloud library is stored with its synchronisation
    /// data and placed under the local pool. Other items are added as by the common cache.
    /// </summary>
    public class PresenterDataGlobalCache : Renmevik.Model.PresenterCommon.PresenterDataGlobalCache
    {
        public PresenterDataGlobalCache(ISessionManager sessionManager, IPresenterItemFactory presenterItemFactory)
            : base(sessionManager, presenterItemFactory)
        {
        }

        public override void AddPresenterItem(IPresenterItem presenterItem, bool updateDB)
        {
            PIMatch match = presenterItem as PIMatch;
            PICollection collection = presenterItem as PICollection;
            if (match != null)
            {
                // Its collection announces only a match that it stores; one stored before (the
                // video importers save the converted video's scene first) is announced here.
                bool stored = ((IPresenterItem)match).Id >= 0;
                AddPresenterItemPrivate(match);
                if (stored)
                {
                    NotifyPresenterItemAdded(match);
                }
                if (updateDB)
                {
                    match.UpdateDB(PresenterItemPropertyEnum.MatchAll);
                }
            }
            else if (collection != null)
            {
                int id = TxManager.Instance.LibrarySession.AddNewSynchronizedCollection(TxManager.Instance.AccountId, collection.CollectionFullSynchData);
                collection.ContentReference = new DCPReference(DCPReference.LocalPoolId, id);
                AddPresenterItemPrivate(collection);
            }
            else
            {
                base.AddPresenterItem(presenterItem, updateDB);
            }
        }
    }
}
