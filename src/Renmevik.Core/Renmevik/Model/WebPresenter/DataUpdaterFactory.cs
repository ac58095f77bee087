/*
 * Creates match-list data updaters that all share the one global presenter data cache given to the
 * constructor, so every updater changes the same cache.
 */
using System;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.WebSession;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// Structure in charge of of updating the content of an iPresenter data items
    /// </summary>
    public class DataUpdaterFactory : IDataUpdaterFactory
    {
        /// <summary>
        /// Never null after construction; every updater created below gets this same instance.
        /// </summary>
        ICommonPresenterDataGlobalCache m_presenterDataGlobalCache;

        #region Constructor & Initializer

        internal DataUpdaterFactory(ICommonPresenterDataGlobalCache presenterDataGlobalCache)
        {
            if (presenterDataGlobalCache == null)
            {
                throw new System.ArgumentNullException("Cannot create a WebDataModel.DataUpdaterFactory with null IpresenterDataGlobalCache");
            }

            m_presenterDataGlobalCache = presenterDataGlobalCache;
        }

        #endregion

        /// <summary>
        /// Each call returns a new updater with its own token queue and its own lazily created web
        /// service client.
        /// </summary>
        public IPresenterItemMatchListDataUpdater CreatePresenterItemMatchListDataUpdater()
        {
            return new MatchListDataUpdater(m_presenterDataGlobalCache);
        }
    }
}
