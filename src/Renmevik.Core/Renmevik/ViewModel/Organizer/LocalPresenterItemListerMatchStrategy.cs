/*
 * Keeps a local list of presenter item matches in step with single additions and removals. Each
 * new match is placed according to the lister's current sort order. When a retrieval for the
 * current query token completes, the whole list is replaced. A flag set when retrieval starts, and
 * cleared only when that token's result arrives, suppresses list-changed notifications in between.
 * So additions or removals made during a retrieval change the list and TotalItemCount silently,
 * then the arriving result overwrites the list and raises one notification.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Renmevik.Common;

using Renmevik.Model.Session;
using Renmevik.Model.Presenter;

using Renmevik.Library.Base;

using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.ViewModel.Organizer
{
    public class LocalPresenterItemListerMatchStrategy : PresenterItemListerMatchStrategy
    {
        /// <summary>
        /// True from the start of a retrieval until the result for the current token arrives; while
        /// it is true, RaisePresenterItemListChanged raises nothing, and a stale result leaves it
        /// set.
        /// </summary>
        private bool m_isRetrieveing;

        public LocalPresenterItemListerMatchStrategy(PresenterItemListerViewModelBase itemLister, IPresenterContext presenterContext)
             :base(itemLister, presenterContext)
        {
        }

        /// <summary>
        /// Same as the two-argument constructor, but hands the base class an explicit retriever for
        /// match lists.
        /// </summary>
        public LocalPresenterItemListerMatchStrategy(PresenterItemListerViewModelBase itemLister, 
            IPresenterContext presenterContext, 
            IPresenterItemMatchListDataRetriever presenterItemMatchListDataRetriever)
            : base(itemLister, presenterContext, presenterItemMatchListDataRetriever)
        {
        }

        /**
        * Add a PIMatch to the PI datasource
        * Update the UI to insert/refresh that PI in the list
        **/
        public void AddPresenterItemMatch(IPresenterItemMatch piMatch)
        {   

            // Duplicates are ignored: a match already in the list, as found by Contains, changes
            // neither the list, the notification nor TotalItemCount.
            if (!m_presenterItemList.Contains(piMatch))
            {
                //Insert PI match if sorting:
                if (m_itemLister.SortingViewModel != null && m_itemLister.SortingViewModel.SortingContext != null)
                {
                    SortingContext.SortOrderEnum sortOrderEnum = m_itemLister.SortingViewModel.SortingContext.SortOrder;

                    switch (sortOrderEnum)
                    {
                        case SortingContext.SortOrderEnum.OrderByDate:
                            IPresenterItem piMatch1 = null;
                            bool isFoundInsertionIndex = false;

                            if (m_presenterItemList.Count > 0)
                            {
                                // The list is treated as newest-first whatever IsAscending says:
                                // the new match goes in front of the first item created earlier
                                // than it, so items with an equal date stay ahead of it. Example:
                                // created days 9, 5, 2 and a new day 6 stops at 5 (index 1),
                                // giving 9, 6, 5, 2.
                                foreach (IPresenterItem pi in m_presenterItemList)
                                {
                                    if (System.DateTime.Compare(pi.CreatedDate, piMatch.CreatedDate) < 0)
                                    {
                                        piMatch1 = pi;
                                        break;
                                    }
                                }
                            }

                            if (piMatch1 != null)
                            {
                                int index = m_presenterItemList.IndexOf(piMatch1);
                                m_presenterItemList.Insert(index, piMatch);
                                isFoundInsertionIndex = true;
                            }

                            // No earlier item was found (empty list, or the new match is the
                            // oldest), so the match is appended at the end.
                            if (!isFoundInsertionIndex)
                            {
                                m_presenterItemList.Add(piMatch);
                            }

                            break;

                        // Same newest-first rule as OrderByDate, applied to ModifiedDate.
                        case SortingContext.SortOrderEnum.OrderByModifiedDate:
                            IPresenterItem piMatch2 = null;
                            bool isFoundInsertionIndex2 = false;

                            if (m_presenterItemList.Count > 0)
                            {
                                // Same scan as the date case but on ModifiedDate, again
                                // newest-first regardless of IsAscending.
                                foreach (IPresenterItem pi in m_presenterItemList)
                                {
                                    if (System.DateTime.Compare(pi.ModifiedDate, piMatch.ModifiedDate) < 0)
                                    {
                                        piMatch2 = pi;
                                        break;
                                    }
                                }
                            }

                            if (piMatch2 != null)
                            {
                                int index2 = m_presenterItemList.IndexOf(piMatch2);
                                m_presenterItemList.Insert(index2, piMatch);
                                isFoundInsertionIndex2 = true;
                            }

                            if (!isFoundInsertionIndex2)
                            {
                                m_presenterItemList.Add(piMatch);
                            }

                            break;

                        case SortingContext.SortOrderEnum.OrderByName:
                            IPresenterItem piMatch3 = null;
                            // Names are compared with diacritics removed on both sides, using
                            // String.Compare's culture-sensitive comparison.
                            string pimName = DataFormatter.RemoveDiacritics(piMatch.Name);
                            bool isFoundInsertionIndex3 = false;

                            if (m_presenterItemList.Count > 0)
                            {
                                foreach (IPresenterItem pi in m_presenterItemList)
                                {
                                    int compareResult = String.Compare(DataFormatter.RemoveDiacritics(pi.Name), pimName);
                                    // Ascending inserts before the first name that sorts after the
                                    // new one, descending before the first that sorts before it;
                                    // equal names are passed over either way, so the new match
                                    // lands after them. Example, ascending Ana, Eva, Zoe with new
                                    // Émile compared as Emile: Ana gives a negative result, Eva a
                                    // positive one, so it goes in at index 1.
                                    if ((m_itemLister.SortingViewModel.SortingContext.IsAscending && compareResult >= 1) ||
                                        (!m_itemLister.SortingViewModel.SortingContext.IsAscending && compareResult < 0))
                                    {
                                        piMatch3 = pi;
                                        break;
                                    }
                                }
                            }

                            if (piMatch3 != null)
                            {
                                int index3 = m_presenterItemList.IndexOf(piMatch3);
                                m_presenterItemList.Insert(index3, piMatch);
                                isFoundInsertionIndex3 = true;
                            }

                            if (!isFoundInsertionIndex3)
                            {
                                m_presenterItemList.Add(piMatch);
                            }

                            break;
                        // Any other sort order appends, as does a missing sorting view model or
                        // context below.
                        default:
                            m_presenterItemList.Add(piMatch);
                            break;
                    } // end switch
                }
                else
                {
                    m_presenterItemList.Add(piMatch);
                }

                
                // Goes through the override below, so during a retrieval no event is raised even
                // though the count still changes.
                RaisePresenterItemListChanged();
                TotalItemCount++;
            }
        }

        /**
        * Remove a PIMatch from the PI datasource
        * Update the UI to delete that PI from the list
        **/
        public void RemovePresenterItemMatch(IPresenterItemMatch piMatch, int index)
        {
            // Only a match found in the list is removed; the event is raised before the count
            // drops, mirroring AddPresenterItemMatch.
            if (m_presenterItemList.Contains(piMatch))
            {
                m_presenterItemList.Remove(piMatch);
                RaisePresenterItemListChanged();
                TotalItemCount--;
            }
        }

        /**
        * Retrieve the PI match list
        **/
        protected override void RetrievePresenterItemList(Renmevik.Library.Base.SearchContext searchContext)
        {
            // Set before the base call so any list-changed notification triggered while the
            // retrieval runs is suppressed until the matching result arrives.
            m_isRetrieveing = true;
            base.RetrievePresenterItemList(searchContext);
        }

        /**
        * Presenter item match list is retrieved, cache it
        **/
        protected override void PresenterItemMatchListDataRetriever_PresenterItemMatchListRetrieved(IEnumerable<IPresenterItemMatch> presenterItemMatchList, QueryToken queryToken)
        {
            // Cleared before the token check, so the lister leaves its retrieving state even for a
            // stale result.
            m_itemLister.SetRetrievingData(false);

            // A stale result returns here without touching the list and leaves m_isRetrieveing
            // set, so notifications stay suppressed until the current token's result comes.
            if (!IsCurrentRetrieveToken(queryToken))
            {
                //ignore, a query with less priority arrived
                return;
            }

            // update the existing list
            m_presenterItemList = new List<IPresenterItem>(presenterItemMatchList);
            // The flag is cleared before raising so the override below lets this notification
            // through; the list above is a new List built from the delivered sequence.
            m_isRetrieveing = false;
            RaisePresenterItemListChanged();
        }

        /**
        * Raise Presenter items event change if we are not in the middle of retrieving
        **/
        protected override void RaisePresenterItemListChanged()
        {
            // Every list-changed notification in this class funnels through here, which is where
            // the retrieving flag takes effect.
            if (!m_isRetrieveing)
            {
                base.RaisePresenterItemListChanged();
            }
        }
    }
}
