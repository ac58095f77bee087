/*
 * Walks presenter items and turns link synchronization data into owner changes for each PIMatch it
 * meets. A match whose Id is a key in LocalToCreate gets one Add action per collection it
 * resolves, and a key in LocalToDelete gets one Remove action per collection. Collections are
 * looked up in the presenter global cache by a DCPReference built from -1 and the local id, and
 * ids not found there are skipped. Items that are not PIMatch are ignored, and actions from all
 * visits build up in Result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using Renmevik.Model.Tagging;
using Renmevik.Model.Drawing;

namespace Renmevik.Model.LocalPresenter
{
    public class PIMatchUpdateOwnerVisitor: IPresenterItemVisitor
    {
        private Renmevik.Library.CollDocLinkSynchInfoSet m_linkSynchronizationData;
        /// <summary>
        /// Checked with List.Contains, so each lookup scans every match visited so far.
        /// </summary>
        private List<PIMatch> m_alreadyVisited;
        private List<PIMatchUpdateOwnerAction> m_result;

        public PIMatchUpdateOwnerVisitor(CollDocLinkSynchInfoSet linkSynchronizationData)
        {
            m_linkSynchronizationData = linkSynchronizationData;
            m_alreadyVisited = new List<PIMatch>();
            m_result = new List<PIMatchUpdateOwnerAction>();
        }

        /// <summary>
        /// Returns the live list, so the caller sees actions added by later visits.
        /// </summary>
        public List<PIMatchUpdateOwnerAction> Result 
        { 
            get{ return m_result;}
        }

        #region IPresenterItemVisitor Members

        public void Visit(Renmevik.Model.Presenter.IPresenterItem presenterItem)
        {
            PIMatch pimatch = presenterItem as PIMatch;
            if (null != pimatch)
            {
                // A match reached again adds no duplicate actions.
                if (m_alreadyVisited.Contains(pimatch)) return;

                #region Check if the PIMatch is added to new groups

                if (m_linkSynchronizationData.LocalToCreate.ContainsKey((int)pimatch.Id))
                {
                    // The entry goes through PICollection.GetRemoteCollIdsToLocalMap, and only the
                    // map's values are used as local collection ids.
                    foreach (int localCollId in PICollection.GetRemoteCollIdsToLocalMap(m_linkSynchronizationData.LocalToCreate[(int)pimatch.Id]).Values)
                    {
                        PICollection collection = pimatch.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(new Renmevik.Library.Base.DCPReference(-1, localCollId)) as PICollection;
                        if (null != collection)
                        {
                            m_result.Add(new PIMatchUpdateOwnerAction { PIMatch = pimatch, OwnerAction = OwnerAction.Add, PICollection = collection });
                        }
                    }
                }
                #endregion

                #region Check if the PIMatch is removed from groups

                if (m_linkSynchronizationData.LocalToDelete.ContainsKey((int)pimatch.Id))
                {
                    // These entries are used directly as local ids, with no mapping.
                    foreach (int localCollId in m_linkSynchronizationData.LocalToDelete[(int)pimatch.Id])
                    {
                        PICollection collection = pimatch.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(new Renmevik.Library.Base.DCPReference(-1, localCollId)) as PICollection;
                        if (null != collection)
                        {
                            m_result.Add(new PIMatchUpdateOwnerAction { PIMatch = pimatch, OwnerAction = OwnerAction.Remove, PICollection = collection });
                        }
                    }
                }
                #endregion

                // The match is marked only after both checks, so it is never skipped partway.
                m_alreadyVisited.Add(pimatch);
            }
        }

        #endregion
    }
}
