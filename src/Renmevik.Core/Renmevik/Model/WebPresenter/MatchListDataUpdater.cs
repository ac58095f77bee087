using System;
using System.Collections.Generic;
using System.Linq;
using Renmevik.Model.Presenter;
using Renmevik.Library.Web;
using Renmevik.Library.Base;
using Renmevik.Model.PresenterCommon;
using Renmevik.Common;
using Renmevik.Model.WebSession;
using Renmevik.Model.Session;
using System.ComponentModel;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// Manage the update model of an IPresenterItemMatchList.
    /// Provide functions to update the model's content (for example : promote a match list) 
    /// </summary>
    public class MatchListDataUpdater : IPresenterItemMatchListDataUpdater
    {
        #region Members

        /// <summary>
        /// unique instance of IPresenterDataGlobalCache
        /// </summary>
        ICommonPresenterDataGlobalCache m_presenterDataGlobalCache;
       /// <summary>
        /// Queue for storing the states of the query token
        /// </summary>
        QueryTokenStateQueue m_queryTokenStateQueue;
        /// <summary>
        /// Web service client used to access data
        /// </summary>
        WebServiceClient m_webService;
        #endregion

        #region Constructors and Initializer

        internal MatchListDataUpdater(ICommonPresenterDataGlobalCache presenterDataGlobalCache)
        {
            m_webService = null;
            if (presenterDataGlobalCache == null)
            {
                throw new System.ArgumentNullException("Cannot create a MatchListDataUpdater with null IpresenterDataGlobalCache");
            }

            m_presenterDataGlobalCache = presenterDataGlobalCache;

            // Token state
            m_queryTokenStateQueue = new QueryTokenStateQueue();
        }

        #endregion

        /// <summary>
        /// Get an instance of the inner web service
        /// </summary>
        /// <returns></returns>
        WebServiceClient GetInnerWebServiceInstance()
        {
            // Created once on first use so each completion handler is attached only once per
            // instance.
            if (m_webService == null)
            {
                m_webService = WebServiceClient.Create();
                m_webService.AddKeywordForMatchesCompleted += new EventHandler<AsyncCompletedEventArgs<int>>(OnAddKeywordForMatchesCompleted);
                m_webService.UnassignKeywordForMatchesCompleted += new EventHandler<AsyncCompletedEventArgs<int>>(OnUnassignKeywordForMatchesCompleted);
                m_webService.DeleteMatchesFromPoolCompleted += new EventHandler<AsyncCompletedEventArgs<Int64[]>>(OnDeleteMatchesFromPoolCompleted);
                m_webService.RemoveMatchesFromCollectionCompleted += new EventHandler<AsyncCompletedEventArgs<Int64[]>>(OnRemoveMatchesFromCollectionCompleted);
                m_webService.MoveMatchesToCollectionCompleted += new EventHandler<AsyncCompletedEventArgs>(OnMoveMatchesToCollectionCompleted);
                m_webService.PromoteMatchesInCollectionCompleted += new EventHandler<AsyncCompletedEventArgs>(OnPromoteMatchesInCollectionCompleted);
            }
            return m_webService;
        }

        #region IPresenterItemMatchListDataUpdater Members

        /// <summary>
        /// Event when an error occur during updating the datas in the server
        /// </summary>
        public event DataAccessorErrorHandler PresenterItemMatchListDataUpdaterError;

        /// <summary>
        /// Event when a keyword is added to a match list
        /// </summary>
        public event PresenterItemMatchListKeywordUpdatedHandler PresenterItemMatchListKeywordAdded;

        /// <summary>
        /// Add a keyword to multiple matches
        /// Result : PresenterItemMatchListKeywordAdded event. Exception type : DataUpdaterException in PresenterItemMatchListDataUpdaterError if an error occur during updating.
        /// </summary>
        /// <param name="editionContext">Context to apply the command on</param>
        /// <param name="matchList">Match list where the keyword must be added</param>
        /// <param name="newKeyword">Keyword to add</param>
        /// <param name="queryToken">Instance for monitoring the asynchronous query</param>
        public void AddKeywordForMatches(
            EditionContext editionContext,
            IEnumerable<IPresenterItemMatch> matchList,
            Keyword newKeyword,
            QueryToken queryToken)
        {
            // Only editionContext is checked; a null or empty match list sends an empty id array
            // to the server.
            if (editionContext == null)
            {
                throw new System.ArgumentNullException("Cannot AddKeywordForMatches with null editionContext in MatchListDataUpdater");
            }

            // The caller's token goes straight through as user state, so the keyword events hand
            // it back unchanged.
            GetInnerWebServiceInstance().AddKeywordForMatchesAsync(
                editionContext,
                GetMatchIdList(matchList),
                newKeyword,
                queryToken);
        }

        void OnAddKeywordForMatchesCompleted(object sender, AsyncCompletedEventArgs<Int32> e)
        {
            // Only the unwrapped service exception is checked here, so e.Error alone does not
            // route to the error event.
            Exception wcfClientResultEx = ErrorHelper.GetWCFClientResultException(e);
            if (wcfClientResultEx != null)
            {
                NotifyPresenterItemMatchListDataUpdaterError(new DataUpdaterException("Cannot add keywords to videos", wcfClientResultEx));
            }
            else
            {
                if (PresenterItemMatchListKeywordAdded != null)
                {
                    // e.Result is the count returned by the service and is forwarded as is.
                    PresenterItemMatchListKeywordAdded(e.Result, e.UserState as QueryToken);
                }
            }
        }

        /// <summary>
        /// Event when a keyword is removed from a match list
        /// </summary>
        public event PresenterItemMatchListKeywordUpdatedHandler PresenterItemMatchListKeywordUnassigned;

        /// <summary>
        /// Delete the specified keyword from matches.
        /// Result : PresenterItemMatchListKeywordUnassigned event. Exception type : DataUpdaterException in PresenterItemMatchListDataUpdaterError if an error occur during updating.
        /// </summary>
        /// <param name="editionContext">Context to apply the command on</param>
        /// <param name="matchList">Match list where the keyword must be removed from</param>
        /// <param name="keywordToDelete">Keyword to remove</param>
        /// <param name="queryToken">Instance for monitoring the asynchronous query</param>
        public void UnassignKeywordForMatches(
            EditionContext editionContext,
            IEnumerable<IPresenterItemMatch> matchList,
            Keyword keywordToDelete,
            QueryToken queryToken)
        {
            if (editionContext == null)
            {
                throw new System.ArgumentNullException("Cannot UnassignKeywordForMatches with null editionContext in MatchListDataUpdater");
            }

            GetInnerWebServiceInstance().UnassignKeywordForMatchesAsync(
                editionContext,
                GetMatchIdList(matchList),
                keywordToDelete,
                queryToken);
        }

        void OnUnassignKeywordForMatchesCompleted(object sender, AsyncCompletedEventArgs<Int32> e)
        {
            Exception wcfClientResultEx = ErrorHelper.GetWCFClientResultException(e);
            if (wcfClientResultEx != null)
            {
                NotifyPresenterItemMatchListDataUpdaterError(new DataUpdaterException("Cannot delete keywords from videos", wcfClientResultEx));
            }
            else
            {
                if (PresenterItemMatchListKeywordUnassigned != null)
                {
                    PresenterItemMatchListKeywordUnassigned(e.Result, e.UserState as QueryToken);
                }
            }
        }

        /// <summary>
        /// Event when a match list is deleted from the pool
        /// </summary>
        public event PresenterItemMatchListDeletedHandler PresenterItemMatchListDeletedFromPool;

        /// <summary>
        /// Delete this list of matches from the global match pool (server).
        /// Also update the local model (this instance's members).
        /// Result : PresenterItemMatchListDeletedFromPool event. Exception type : DataUpdaterException in PresenterItemMatchListDataUpdaterError if an error occur during updating.
        /// </summary>
        /// <param name="editionContext">Context to apply the command on</param>
        /// <param name="matchList">Match list to delete</param>
        /// <param name="queryToken">Instance for monitoring the asynchronous query</param>
        public void DeleteMatchesFromPool(
            EditionContext editionContext,
            IEnumerable<IPresenterItemMatch> matchList,
            QueryToken queryToken)
        {
            if (editionContext == null)
            {
                throw new System.ArgumentNullException("Cannot DeleteMatchesFromPool with null editionContext in MatchListDataUpdater");
            }

            // Initialize the query token
            QueryTokenStateMatchListUpdate queryTokenState = new QueryTokenStateMatchListUpdate(matchList);
            QueryToken newClientQueryToken = queryTokenState.InitWithClientQueryToken(queryToken);
            // Registered before the call so the state is in the queue before the completion
            // handler looks it up.
            m_queryTokenStateQueue.AddQueryTokenState(newClientQueryToken, queryTokenState);

            GetInnerWebServiceInstance().DeleteMatchesFromPoolAsync(
                editionContext,
                GetMatchIdList(matchList),
                newClientQueryToken);
        }

        /// <summary>
        /// The returned array holds the ids the server reports back. For items with ids 1,2,3 and a
        /// result of [2,3], notDeletedMatchList is {1} and deletedMatchList is {2,3}.
        /// </summary>
        void OnDeleteMatchesFromPoolCompleted(object sender, AsyncCompletedEventArgs<Int64[]> e)
        {
            // Check there isn't any error
            Exception wcfClientResultEx = ErrorHelper.GetWCFClientResultException(e);
            if (wcfClientResultEx != null)
            {
                NotifyPresenterItemMatchListDataUpdaterError(new DataUpdaterException("Cannot delete videos", wcfClientResultEx));
            }
            else
            {
                if (e.UserState is QueryToken)
                {
                    QueryToken queryToken = e.UserState as QueryToken;

                    QueryTokenStateMatchListUpdate queryTokenState =
                        m_queryTokenStateQueue.GetQueryTokenState(queryToken)
                        as QueryTokenStateMatchListUpdate;
                    // When nobody subscribes to the event, the cache is not updated either.
                    if (queryTokenState != null && PresenterItemMatchListDeletedFromPool != null)
                    {
                        IEnumerable<IPresenterItemMatch> notDeletedMatchList = GetPresenterItemMatchWithoutId(queryTokenState.PresenterItemMatchList, e.Result);
                        IEnumerable<IPresenterItemMatch> deletedMatchList = GetPresenterItemMatchWithId(queryTokenState.PresenterItemMatchList, e.Result);

                        // Remove the deleted match among the IPresenterDataGlobalCache
                        m_presenterDataGlobalCache.RemovePresenterItemMatchList(notDeletedMatchList);

                        // BuildClientQueryToken gives back the token the caller passed, not the
                        // internal one sent to the service.
                        PresenterItemMatchListDeletedFromPool(notDeletedMatchList, deletedMatchList, queryTokenState.BuildClientQueryToken(queryToken));
                    }
                }
            }
        }

        /// <summary>
        /// Event when a match list is removed from the collection
        /// </summary>
        public event PresenterItemMatchListRemovedHandler PresenterItemMatchListRemovedFromCollection;

        /// <summary>
        /// Remove this list of matches from the presenter's collection.
        /// Also update the local model (this instance's members).
        /// Result : PresenterItemMatchListRemovedFromCollection event. Exception type : DataUpdaterException in PresenterItemMatchListDataUpdaterError if an error occur during updating.
        /// </summary>
        /// <param name="editionContext">Context to apply the command on</param>
        /// <param name="matchList">Match list to remove</param>
        /// <param name="queryToken">Instance for monitoring the asynchronous query</param>
        public void RemoveMatchesFromCollection(
            EditionContext editionContext,
            IEnumerable<IPresenterItemMatch> matchList,
            QueryToken queryToken)
        {
            if (editionContext == null)
            {
                throw new System.ArgumentNullException("Cannot RemoveMatchesFromCollection with null editionContext in MatchListDataUpdater");
            }
            // A CollectionId of 0 means no collection is set in the context.
            if (editionContext.CollectionId == 0)
            {
                throw new System.ArgumentNullException("Cannot remove matches from collection : collection is not specified");
            }

            // Initialize the query token
            QueryTokenStateMatchListUpdate queryTokenState = new QueryTokenStateMatchListUpdate(matchList);
            QueryToken newClientQueryToken = queryTokenState.InitWithClientQueryToken(queryToken);
            m_queryTokenStateQueue.AddQueryTokenState(newClientQueryToken, queryTokenState);

            GetInnerWebServiceInstance().RemoveMatchesFromCollectionAsync(
                editionContext,
                GetMatchIdList(matchList),
                newClientQueryToken);
        }

        void OnRemoveMatchesFromCollectionCompleted(object sender, AsyncCompletedEventArgs<Int64[]> e)
        {
            // Check there isn't any error
            Exception wcfClientResultEx = ErrorHelper.GetWCFClientResultException(e);
            // Follows the same id mapping as the delete handler: the result ids decide which
            // matches go to which list.
            if (wcfClientResultEx != null)
            {
                NotifyPresenterItemMatchListDataUpdaterError(new DataUpdaterException("Cannot remove videos from collection", wcfClientResultEx));
            }
            else
            {
                if (e.UserState is QueryToken)
                {
                    QueryToken queryToken = e.UserState as QueryToken;

                    QueryTokenStateMatchListUpdate queryTokenState =
                        m_queryTokenStateQueue.GetQueryTokenState(queryToken)
                        as QueryTokenStateMatchListUpdate;
                    if (queryTokenState != null && PresenterItemMatchListRemovedFromCollection != null)
                    {
                        IEnumerable<IPresenterItemMatch> notRemovedMatchList = GetPresenterItemMatchWithoutId(queryTokenState.PresenterItemMatchList, e.Result);
                        IEnumerable<IPresenterItemMatch> removedMatchList = GetPresenterItemMatchWithId(queryTokenState.PresenterItemMatchList, e.Result);
                        
                        // Remove the deleted match among the IPresenterDataGlobalCache
                        m_presenterDataGlobalCache.RemovePresenterItemMatchList(notRemovedMatchList);

                        PresenterItemMatchListRemovedFromCollection(notRemovedMatchList, removedMatchList, queryTokenState.BuildClientQueryToken(queryToken));
                    }
                }
            }
        }

        /// <summary>
        /// Event when a match list is moved to another collection
        /// </summary>
        public event PresenterItemMatchListMovedHandler PresenterItemMatchListMovedToCollection;

        /// <summary>
        /// Move a list of matches from the presenter's collection to another collection.
        /// Also update the local model (this instance's members).
        /// Result : PresenterItemMatchListMovedToCollection event. Exception type : DataUpdaterException in PresenterItemMatchListDataUpdaterError if an error occur during updating.
        /// </summary>
        /// <param name="editionContext">Context to apply the command on</param>
        /// <param name="matchList">Match list to be moved to another collection</param>
        /// <param name="targetCollectionId">Target collection id</param>
        /// <param name="moveDontCopy">true to move, false to copy</param>
        /// <param name="queryToken">Instance for monitoring the asynchronous query</param>
        public void MoveMatchesToCollection(
            EditionContext editionContext,
            IEnumerable<IPresenterItemMatch> matchList,
            Int64 targetCollectionId,
            Boolean moveDontCopy,
            QueryToken queryToken)
        {
            if (editionContext == null)
            {
                throw new System.ArgumentNullException("Cannot MoveMatchesToCollection with null editionContext in MatchListDataUpdater");
            }
            // A target id of 0 means no collection, so the request is refused before anything is
            // queued.
            if (targetCollectionId == 0)
            {
                throw new System.ArgumentNullException("Cannot move matches : target collection is not specified");
            }
            // A source collection is needed only for a move; a copy leaves the source as it is.
            if (moveDontCopy && editionContext.CollectionId == 0)
            {
                throw new System.ArgumentNullException("Cannot move matches : source collection (from where the matches must be removed) is not specified");
            }
            
            // Initialize the query token
            QueryTokenStateMatchListMove queryTokenState = new QueryTokenStateMatchListMove(matchList);
            QueryToken newClientQueryToken = queryTokenState.InitWithClientQueryToken(queryToken);
            queryTokenState.MovedNotCopied = moveDontCopy;
            // The target reference is built from the source context's channel, so both collections
            // belong to the same channel.
            queryTokenState.TargetCollectionRef = new DCPReference(editionContext.ChannelId, targetCollectionId);
            m_queryTokenStateQueue.AddQueryTokenState(newClientQueryToken, queryTokenState);

            GetInnerWebServiceInstance().MoveMatchesToCollectionAsync(
                editionContext,
                GetMatchIdList(matchList),
                targetCollectionId,
                moveDontCopy,
                newClientQueryToken);
        }

        /// <summary>
        /// The service returns no ids, so the whole stored match list is treated as moved or
        /// copied.
        /// </summary>
        void OnMoveMatchesToCollectionCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Check there isn't any error
            Exception wcfClientResultEx = ErrorHelper.GetWCFClientResultException(e);
            if (wcfClientResultEx != null)
            {
                NotifyPresenterItemMatchListDataUpdaterError(new DataUpdaterException("Cannot move videos to collection", wcfClientResultEx));
            }
            else
            {
                if (e.UserState is QueryToken)
                {
                    QueryToken queryToken = e.UserState as QueryToken;

                    QueryTokenStateMatchListMove queryTokenState =
                        m_queryTokenStateQueue.GetQueryTokenState(queryToken)
                        as QueryTokenStateMatchListMove;
                    // Without a subscriber the cache is left unchanged, as with delete and remove.
                    if (queryTokenState != null && PresenterItemMatchListMovedToCollection != null)
                    {
                        // Update the match ownership in the local model
                        if (queryTokenState.MovedNotCopied)
                        {
                            // New Collections are unknown : just remove, next time we access the new collection, the download is forced
                            m_presenterDataGlobalCache.RemovePresenterItemMatchList(queryTokenState.PresenterItemMatchList);
                        }
                        else
                        {
                            // New collection is known : just add
                            m_presenterDataGlobalCache.AddPresenterItemMatchListOwnerCollection(queryTokenState.PresenterItemMatchList, queryTokenState.TargetCollectionRef);
                        }

                        PresenterItemMatchListMovedToCollection(queryTokenState.PresenterItemMatchList, queryTokenState.MovedNotCopied, queryTokenState.BuildClientQueryToken(queryToken));
                    }
                }
            }
        }

        /// <summary>
        /// Event when a match list is promoted
        /// </summary>
        public event PresenterItemMatchListPromotedHandler PresenterItemMatchListPromotedInCollection;

        /// <summary>
        /// Promote a list of matches in its collection
        /// Result : PresenterItemMatchListPromotedInCollection event. Exception type : DataUpdaterException in PresenterItemMatchListDataUpdaterError if an error occur during updating.
        /// </summary>
        /// <param name="editionContext">Context to apply the command on</param>
        /// <param name="matchList">Match list to promote</param>
        /// <param name="promote">true to promote, false to demote</param>
        /// <param name="queryToken">Instance for monitoring the asynchronous query</param>
        public void PromoteMatchesInCollection(
            EditionContext editionContext,
            IEnumerable<IPresenterItemMatch> matchList,
            Boolean promote,
            QueryToken queryToken)
        {
            if (editionContext == null)
            {
                throw new System.ArgumentNullException("Cannot PromoteMatchesInCollection with null editionContext in MatchListDataUpdater");
            }
            if (editionContext.CollectionId == 0)
            {
                throw new System.ArgumentNullException("Cannot promote matches : collection is not specified");
            }
            
            // Initialize the query token
            QueryTokenStateMatchListPromote queryTokenState = new QueryTokenStateMatchListPromote(matchList);
            QueryToken newClientQueryToken = queryTokenState.InitWithClientQueryToken(queryToken);
            queryTokenState.Promoted = promote;
            m_queryTokenStateQueue.AddQueryTokenState(newClientQueryToken, queryTokenState);

            GetInnerWebServiceInstance().PromoteMatchesInCollectionAsync(
                editionContext,
                GetMatchIdList(matchList),
                promote,
                newClientQueryToken);
        }

        /// <summary>
        /// Promotion changes no cache entry; the event only reports the stored list and flag.
        /// </summary>
        void OnPromoteMatchesInCollectionCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Check there isn't any error
            Exception wcfClientResultEx = ErrorHelper.GetWCFClientResultException(e);
            if (wcfClientResultEx != null)
            {
                NotifyPresenterItemMatchListDataUpdaterError(new DataUpdaterException("Cannot promote videos", wcfClientResultEx));
            }
            else
            {
                if (e.UserState is QueryToken)
                {
                    QueryToken queryToken = e.UserState as QueryToken;

                    QueryTokenStateMatchListPromote queryTokenState =
                        m_queryTokenStateQueue.GetQueryTokenState(queryToken)
                        as QueryTokenStateMatchListPromote;
                    if (queryTokenState != null && PresenterItemMatchListPromotedInCollection != null)
                    {
                        PresenterItemMatchListPromotedInCollection(queryTokenState.PresenterItemMatchList, queryTokenState.Promoted, queryTokenState.BuildClientQueryToken(queryToken));
                    }
                }
            }
        }

        #endregion

        #region Common Tools

        #region MatchIdId

        /// <summary>
        /// Convert the list of match to a list of id
        /// </summary>
        /// <param name="matchList"></param>
        /// <returns>a array of Int64</returns>
        Int64[] GetMatchIdList(IEnumerable<IPresenterItemMatch> matchList)
        {
            // Null lists, null entries and ids of 0 are dropped, so the array can be shorter than
            // the input or empty.
            List<Int64> matchIdList = new List<long>();
            if (matchList != null)
            {
                foreach (IPresenterItemMatch presenterItemMatch in matchList)
                {
                    if (presenterItemMatch != null && presenterItemMatch.Id != 0)
                        matchIdList.Add(presenterItemMatch.Id);
                }
            }
            return matchIdList.ToArray();
        }

        /// <summary>
        /// Retrieve the IPresenterItemMatch in the specified list that are tagged in the id list
        /// </summary>
        /// <param name="presenterItemMatchList">List of presenter item match</param>
        /// <param name="matchIdList">List of match id</param>
        /// <returns>List of IPresenterItemMatch</returns>
        IEnumerable<IPresenterItemMatch> GetPresenterItemMatchWithId(IEnumerable<IPresenterItemMatch> presenterItemMatchList, Int64[] matchIdList)
        {
            List<IPresenterItemMatch> result = new List<IPresenterItemMatch>();

            // A null id array gives an empty list, so nothing counts as matched.
            if (matchIdList != null)
            {
                // going through all the ids
                foreach (Int64 matchId in matchIdList)
                {
                    // going through all the match presenter items
                    foreach (IPresenterItemMatch presenterItemMatch in presenterItemMatchList)
                    {
                        // Check if the match id is the one searched
                        if (presenterItemMatch.Id == matchId)
                        {
                            // Add match presenter item to the result
                            result.Add(presenterItemMatch);
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Retrieve the IPresenterItemMatch in the specified list that are NOT tagged in the id list
        /// </summary>
        /// <param name="presenterItemMatchList">List of presenter item match</param>
        /// <param name="matchIdList">List of match id</param>
        /// <returns>List of IPresenterItemMatch</returns>
        IEnumerable<IPresenterItemMatch> GetPresenterItemMatchWithoutId(IEnumerable<IPresenterItemMatch> presenterItemMatchList, Int64[] matchIdList)
        {
            // Copy the original list
            List<IPresenterItemMatch> result = new List<IPresenterItemMatch>(presenterItemMatchList);

            if (matchIdList != null)
            {
                // going through all the ids
                foreach (Int64 matchId in matchIdList)
                {
                    // going through all the match presenter items
                    foreach (IPresenterItemMatch presenterItemMatch in result)
                    {
                        // Check if the match id is the one searched
                        if (presenterItemMatch.Id == matchId)
                        {
                            // Remove the match presenter item to the result
                            result.Remove(presenterItemMatch);
                            // The break ends the loop right after Remove, which is what keeps the
                            // enumeration of the list being changed from throwing.
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Call the DataUpdaterError event
        /// </summary>
        /// <param name="ex"></param>
        void NotifyPresenterItemMatchListDataUpdaterError(Exception ex)
        {
            // Errors are dropped when no handler is attached.
            if (PresenterItemMatchListDataUpdaterError != null)
            {
                PresenterItemMatchListDataUpdaterError(ex);
            }
        }

        #endregion

        #endregion
    }
}
