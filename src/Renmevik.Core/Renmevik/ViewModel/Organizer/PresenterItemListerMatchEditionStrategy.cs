/*
 * Carries out edits on the lister's selected matches: removing them from the current collection,
 * deleting them from the match pool, and promoting or unpromoting them. The work goes through an
 * updater obtained from the presenter context's factory. Each request freezes PI_COLLECTION and
 * records a fresh query token for its kind of operation. The updater's events then unfreeze, drop
 * any result whose token differs from the one recorded, and report the outcome by alerts, a page
 * refresh or an update of the current collection's promotional ids. Errors unfreeze and report
 * without any token check, and pool deletion first asks the user to confirm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Organizer.Resources;

namespace Renmevik.ViewModel.Organizer
{
    public class PresenterItemListerMatchEditionStrategy : PresenterItemListerMatchStrategy
    {
        /// <summary>
        /// Created once in the constructor, where all four of its events are subscribed to the
        /// private handlers below.
        /// </summary>
        private IPresenterItemMatchListDataUpdater m_presenterItemMatchListDataUpdater;

        /// <summary>
        /// One token per operation kind: a newer request of the same kind overwrites it, so only
        /// the latest result of that kind is acted on, while each kind is checked against its own
        /// field.
        /// </summary>
        private QueryToken m_currentRemoveFromCollectionToken;
        private QueryToken m_currentDeleteMatchesFromPoolToken;
        private QueryToken m_currentPromoteToken;
        private QueryToken m_currentUnpromoteToken;

        /// <summary>
        /// Threshold on the joined name text in GetMatchNameList; it is checked before each name is
        /// appended, so the result can run past it.
        /// </summary>
        private const int MAX_MATCH_LIST_NAME_LENGTH = 500;

        public PresenterItemListerMatchEditionStrategy(PresenterItemListerViewModelBase itemLister, IPresenterContext presenterContext)
            : base(itemLister, presenterContext)
        {
            m_presenterItemMatchListDataUpdater = presenterContext.DataUpdaterFactory.CreatePresenterItemMatchListDataUpdater();
            m_presenterItemMatchListDataUpdater.PresenterItemMatchListDataUpdaterError +=
                PresenterItemMatchListDataUpdater_PresenterItemMatchListDataUpdaterError;
            m_presenterItemMatchListDataUpdater.PresenterItemMatchListDeletedFromPool += 
                PresenterItemMatchListDataUpdater_PresenterItemMatchListDeletedFromPool;
            m_presenterItemMatchListDataUpdater.PresenterItemMatchListRemovedFromCollection +=
                PresenterItemMatchListDataUpdater_PresenterItemMatchListRemovedFromCollection;
            m_presenterItemMatchListDataUpdater.PresenterItemMatchListPromotedInCollection += 
                PresenterItemMatchListDataUpdater_PresenterItemMatchListPromotedInCollection;
        }

        /// <summary>
        /// Freezes before starting the update; the unfreeze comes from the removed-from-collection
        /// handler or the error handler below.
        /// </summary>
        public void RemoveFromCollection()
        {
            // freeze whole process
            m_presenterContext.FreezeManager.Freeze(FreezeContext.PI_COLLECTION);

            m_currentRemoveFromCollectionToken = QueryTokenGenerator.GenerateNewQueryToken();
            // The selection is passed as a lazy Cast, so a selected item that is not an
            // IPresenterItemMatch throws InvalidCastException once it is enumerated.
            m_presenterItemMatchListDataUpdater.RemoveMatchesFromCollection(m_presenterContext.EditionContextFactory.CreateSessionEditionContext(),
                m_itemLister.SelectedPresenterItems.Cast<IPresenterItemMatch>(), m_currentRemoveFromCollectionToken);
        }

        public bool CanRemoveFromCollection()
        {
            // True for any non-empty selection; Count enumerates the Cast, so a selected item of
            // another type throws here too.
            return m_itemLister.SelectedPresenterItems.Cast<IPresenterItemMatch>().Count()>0;
        }

        /**
        * Delete the current selection from the MatchPool
        */
        public void DeleteFromPool()
        {
            DeleteFromPool(m_itemLister.SelectedPresenterItems.Cast<IPresenterItemMatch>());
        }

        public bool CanDeleteFromPool()
        {
            return CanDeleteFromPool(m_itemLister.SelectedPresenterItems.Cast<IPresenterItemMatch>());
        }
        /**
        * Delete match from the match pool
        */
        public void DeleteFromPool(IEnumerable<IPresenterItemMatch> presenterItemMatchList)
        {
            // A null or empty list does nothing and shows no confirmation.
            if (presenterItemMatchList != null && presenterItemMatchList.Count() > 0)
            {
                string message = string.Empty;
                // A single match is named in the confirmation; several are given only by count.
                if (presenterItemMatchList.Count() == 1)
                {
                    message = string.Format(OrganizerViewModelStrings.IDS_CONFIRM_DELETE_VIDEO, GetMatchNameList(presenterItemMatchList));
                }
                else
                {
                    message = string.Format(OrganizerViewModelStrings.IDS_CONFIRM_DELETE_VIDEOS, presenterItemMatchList.Count());
                }

                // Freezing, the new token and the update call happen only when the user confirms;
                // declining leaves nothing frozen.
                if (m_itemLister.SystemUIHandler.LocalShellHandler.Confirm(message))
                {
                    // freeze whole process
                    m_presenterContext.FreezeManager.Freeze(FreezeContext.PI_COLLECTION);

                    m_currentDeleteMatchesFromPoolToken = QueryTokenGenerator.GenerateNewQueryToken();
                    m_presenterItemMatchListDataUpdater.DeleteMatchesFromPool(m_presenterContext.EditionContextFactory.CreateSessionEditionContext(),
                        presenterItemMatchList, m_currentDeleteMatchesFromPoolToken);
                }
            }
        }

        public bool CanDeleteFromPool(IEnumerable<IPresenterItemMatch> presenterItemMatchList)
        {
            return presenterItemMatchList != null && presenterItemMatchList.Count() > 0;
        }

        /// <summary>
        /// Sends the selection with the flag true; Unpromote sends false through the same updater
        /// call, and both results return through one handler that picks the token by that flag.
        /// </summary>
        public void Promote()
        {
            // freeze whole process
            m_presenterContext.FreezeManager.Freeze(FreezeContext.PI_COLLECTION);

            m_currentPromoteToken = QueryTokenGenerator.GenerateNewQueryToken();
            m_presenterItemMatchListDataUpdater.PromoteMatchesInCollection(m_presenterContext.EditionContextFactory.CreateSessionEditionContext(),
                    m_itemLister.SelectedPresenterItems.Cast<IPresenterItemMatch>(), true, m_currentPromoteToken);
        }

        /// <summary>
        /// Returns true whatever the selection, as CanUnpromote does.
        /// </summary>
        public bool CanPromote()
        {
            return true;
        }

        public void Unpromote()
        {
            // freeze whole process
            m_presenterContext.FreezeManager.Freeze(FreezeContext.PI_COLLECTION);

            m_currentUnpromoteToken = QueryTokenGenerator.GenerateNewQueryToken();
            m_presenterItemMatchListDataUpdater.PromoteMatchesInCollection(m_presenterContext.EditionContextFactory.CreateSessionEditionContext(),
                    m_itemLister.SelectedPresenterItems.Cast<IPresenterItemMatch>(), false, m_currentUnpromoteToken);
        }

        public bool CanUnpromote()
        {
            return true;
        }

        #region private methods

        /// <summary>
        /// Unfreezes for whatever operation was pending, with no token check, and reports the
        /// exception only when one is given.
        /// </summary>
        private void PresenterItemMatchListDataUpdater_PresenterItemMatchListDataUpdaterError(Exception exception)
        {
            m_presenterContext.FreezeManager.Unfreeze(FreezeContext.PI_COLLECTION);
            if (exception != null)
            {
                m_itemLister.SystemUIHandler.ReportException(exception);
            }
        }

        private void PresenterItemMatchListDataUpdater_PresenterItemMatchListDeletedFromPool(IEnumerable<IPresenterItemMatch> deletedMatchlist,
            IEnumerable<IPresenterItemMatch> notDeletedMatchlist, QueryToken queryToken)
        {
            // Unfreezing happens before the token check, so a superseded result still releases its
            // freeze.
            m_presenterContext.FreezeManager.Unfreeze(FreezeContext.PI_COLLECTION);

            if (m_currentDeleteMatchesFromPoolToken != queryToken)
            {
                return;
            }
            // display alert
            if (notDeletedMatchlist != null && notDeletedMatchlist.Count() > 0)
            {
                // Matches that could not be deleted are alerted: one by name, several by count
                // plus their comma-joined names.
                string message = string.Empty;
                if (notDeletedMatchlist.Count() == 1)
                {
                    message = string.Format(OrganizerViewModelStrings.IDS_ERROR_DELETE_VIDEO, GetMatchNameList(notDeletedMatchlist), string.Empty);
                }
                else
                {
                    message = string.Format(OrganizerViewModelStrings.IDS_ERROR_DELETE_VIDEOS, notDeletedMatchlist.Count(), GetMatchNameList(notDeletedMatchlist));
                }

                m_itemLister.SystemUIHandler.LocalShellHandler.Alert(message);
            }

            // refresh current items and page
            if (deletedMatchlist != null && deletedMatchlist.Count() > 0)
            {
                // The page is refreshed only when at least one match was actually deleted.
                m_itemLister.RefreshCurrentPage();
            }
        }

        private void PresenterItemMatchListDataUpdater_PresenterItemMatchListRemovedFromCollection(IEnumerable<IPresenterItemMatch> removedMatchlist,
            IEnumerable<IPresenterItemMatch> orphanMatchlist, QueryToken queryToken)
        {
            // As with deletion, the unfreeze precedes the token check.
            m_presenterContext.FreezeManager.Unfreeze(FreezeContext.PI_COLLECTION);

            if (m_currentRemoveFromCollectionToken != queryToken)
            {
                return;
            }
            // display alert
            if (orphanMatchlist != null && orphanMatchlist.Count() > 0)
            {
                // Orphan matches reported with the removal get a warning in the same one-name or
                // count-plus-names form.
                string message = string.Empty;
                if (orphanMatchlist.Count() == 1)
                {
                    message = string.Format(OrganizerViewModelStrings.IDS_WARNING_ORPHAN_VIDEO, GetMatchNameList(orphanMatchlist));
                }
                else
                {
                    message = string.Format(OrganizerViewModelStrings.IDS_WARNING_ORPHAN_VIDEOS, orphanMatchlist.Count(), GetMatchNameList(orphanMatchlist));
                }

                m_itemLister.SystemUIHandler.LocalShellHandler.Alert(message);
            }

            // refresh current items and page
            if (removedMatchlist != null && removedMatchlist.Count() > 0)
            {
                m_itemLister.RefreshCurrentPage();
            }
        }

        private void PresenterItemMatchListDataUpdater_PresenterItemMatchListPromotedInCollection(
            IEnumerable<IPresenterItemMatch> promotedMatchlist, bool promoted, QueryToken queryToken)
        {
            // Unfreeze whole process
            m_presenterContext.FreezeManager.Unfreeze(FreezeContext.PI_COLLECTION);

            // && binds before ||, so a promote result is checked against the promote token and an
            // unpromote result against the unpromote token.
            if (promoted && m_currentPromoteToken != queryToken || !promoted && m_currentUnpromoteToken != queryToken)
            {
                return;
            }

            // The ids go to whichever collection is current when the result arrives; with no
            // current collection, the result changes nothing.
            IPresenterItemCollection locationMgr = m_presenterContext.LocationManager.GetCurrentCollection();
            if (locationMgr != null)
            {
                locationMgr.UpdatePromotionalMatchIdList(GetMatchIdList(promotedMatchlist), promoted);
            }
        }

        /// <summary>
        /// Returns the ids in enumeration order; a null list throws NullReferenceException from the
        /// foreach.
        /// </summary>
        private long[] GetMatchIdList(IEnumerable<IPresenterItemMatch> matchlist)
        {
            List<long> idList = new List<long>();
            foreach (IPresenterItemMatch match in matchlist)
            {
                idList.Add(match.Id);
            }

            return idList.ToArray<long>();
        }

        private string GetMatchNameList(IEnumerable<IPresenterItemMatch> matchlist)
        {
            string retVal = string.Empty;
            foreach (IPresenterItemMatch match in matchlist)
            {
                // Stops once the text so far exceeds 500 characters and appends " ..."; a name is
                // never cut. Example: three 300-character names give 300, then 601 after the comma
                // and second name, so the third check returns those 601 characters plus " ...". If
                // the last name crosses the threshold, no ellipsis is added.
                if (retVal.Length > MAX_MATCH_LIST_NAME_LENGTH)
                {
                    return retVal + " ...";
                }

                if (retVal.Length > 0)
                {
                    retVal += ",";
                }

                retVal += match.Name;
            }

            return retVal;
        }

        #endregion
    }
}
