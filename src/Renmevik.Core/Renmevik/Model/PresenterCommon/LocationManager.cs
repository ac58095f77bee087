/*
 * Resolves the current channel and collection by asking the presenter data cache for the items
 * that match the location context's ids. An id of zero means nothing is selected, and a found item
 * of the wrong type also gives null.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Library.Web;
using Renmevik.Model.SessionCommon;

namespace Renmevik.Model.PresenterCommon
{
    public class LocationManager : Renmevik.Model.SessionCommon.LocationManager, Renmevik.Model.Presenter.ILocationManager
    {
        public LocationManager(IPresenterDataGlobalCache presenterDataGlobalCache)
            : base()
        {
            m_presenterDataGlobalCache = presenterDataGlobalCache;
        }

        #region ILocationManager

        public IPresenterItemChannel GetCurrentChannel()
        {
            // Because FindOrCreatePresenterItem is used, a channel id that is not cached yet gets
            // a new cache entry instead of a null result.
            long channelId = m_locationContext.ChannelId;
            if (channelId != 0)
            {
                IPresenterItem presenterItem = m_presenterDataGlobalCache.FindOrCreatePresenterItem(new DCPReference(channelId));
                if (presenterItem is IPresenterItemChannel)
                {
                    return presenterItem as IPresenterItemChannel;
                }
            }

            return null;
        }

        public IPresenterItemCollection GetCurrentCollection()
        {
            long channelId = m_locationContext.ChannelId;
            long collectionId = m_locationContext.CollectionId;
            // A collection is looked up by both ids, so a collection id without a channel id (for
            // example channel 0, collection 5) returns null.
            if (channelId != 0 && collectionId != 0)
            {
                IPresenterItem presenterItem = m_presenterDataGlobalCache.FindOrCreatePresenterItem(new DCPReference(channelId, collectionId));
                if (presenterItem is IPresenterItemCollection)
                {
                    return presenterItem as IPresenterItemCollection;
                }
            }

            return null;
        }

        #endregion

        private IPresenterDataGlobalCache m_presenterDataGlobalCache;
    }
}
