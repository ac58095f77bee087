/*
 * Serves navigation group lists and counts for a channel, answering from an in-memory cache when
 * it can and otherwise from one web service call that fetches the whole list. The three public
 * retrieve methods differ in what must already be cached and in which NotificationTypeEnum they
 * pass to RetrieveAllNavigationGroupList. That method records a per-request state under a query
 * token in m_queryTokenStateQueue. When the service replies, OnGetAllNavigationGroupListCompleted
 * finds that state by the same token, stores the full list in the cache, and raises the count
 * event, the list event or both. Root item counts use separate service calls that report straight
 * to their own event.
 */
using System;
using System.ComponentModel;

using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

using Renmevik.LibraryCore.WebServices;
using Renmevik.Library.Base;

namespace Renmevik.Model.WebSession
{
	public class NavigationGroupListDataRetriever : INavigationGroupListDataRetriever,
													IDataRetrieverCache
	{		
		/// <summary>
		/// Every access in this class happens under lock(this). Fetched full lists are stored here
		/// and looked up per navigation context, and pages are cut from them on later requests.
		/// </summary>
		RemoteNavigationGroupCache		m_remoteNavigationGroupCache;
		/// <summary>
		/// Maps each outgoing token to the state needed to interpret its reply. An entry is removed
		/// when a reply carrying its token is handled.
		/// </summary>
		QueryTokenStateQueue			m_queryTokenStateQueue;
		WebServiceClient	            m_webService;

		public event NavigationGroupListRetrievedHandler	NavigationGroupListRetrieved;
		public event NavigationGroupTotalCountRetrievedHandler NavigationGroupTotalCountRetrieved;
		public event NavigationRootTotalItemCountRetrievedHandler NavigationRootTotalItemCountRetrieved;
		
		internal NavigationGroupListDataRetriever()
		{
			m_webService = null;

			m_remoteNavigationGroupCache = new RemoteNavigationGroupCache();
			m_queryTokenStateQueue = new QueryTokenStateQueue();
		}
		
        /// <summary>
        /// The client is created once, and all three completion handlers are attached at that
        /// moment, so every call from this instance shares one client and one set of handlers.
        /// </summary>
        private WebServiceClient GetInnerWebServiceInstance()
        {
            if (m_webService == null)
            {
                m_webService = WebServiceClient.Create();
				m_webService.GetNavigationGroupListCompleted += OnGetAllNavigationGroupListCompleted;
				m_webService.GetMatchInfoCountCompleted += OnGetMatchInfoCountCompleted;
				m_webService.GetChannelSegmentInfoCountCompleted += OnGetChannelSegmentInfoCountCompleted;
            }

            return m_webService;
		}

		public event DataAccessorErrorHandler NavigationGroupListDataRetrieverError;
		
		/// <summary>
		/// Notifies subscribers of the retrieved navigation group count
		/// </summary>
		private void NotifyNavigationGroupCountProvided(long? navigationGroupCount, QueryToken queryToken)
		{			
			// A null count is dropped without raising anything.
			if (NavigationGroupTotalCountRetrieved != null && navigationGroupCount.HasValue)
			{
				NavigationGroupTotalCountRetrieved(navigationGroupCount.Value, queryToken);
			}
		}
		
		/// <summary>
		/// Notifies subscribers of the retrieved navigation group list
		/// </summary>
		private void NotifyNavigationGroupListRetrieved(NavigationGroup[] navigationGroupList, QueryToken queryToken)
		{			
			// A null list raises nothing, but an empty array is still delivered.
			if (NavigationGroupListRetrieved != null && navigationGroupList != null)
			{
				NavigationGroupListRetrieved(navigationGroupList, queryToken);
			}
		}

		public void RetrieveNavigationGroupList(ISessionManager sessionManager,
												LocationContext locationContext, 
												NavigationContext navigationContext, 
												bool documentIsTarget, 
												long startIndex, 
												long endIndex, 
												QueryToken queryToken)
		{
			
			if (locationContext == null)
			{
				throw new ArgumentNullException("Cannot RetrieveNavigationGroupList with null locationContext in NavigationGroupListDataRetriever");
			}
			
			bool fetchingNavigationGroupListNeeded = true;
			// The cache is read and the event raised inside the lock. On a cache hit,
			// NavigationGroupListRetrieved therefore fires on the caller's thread while the lock
			// is still held.
			lock (this)
			{
				m_remoteNavigationGroupCache.UpdateCacheContext(navigationContext);
				
				if (m_remoteNavigationGroupCache.HasCachedNavigationGroupList(navigationContext))
				{
					fetchingNavigationGroupListNeeded = false;
					NotifyNavigationGroupListRetrieved(m_remoteNavigationGroupCache.GetCachedNavigationGroupList(navigationContext, 
																												startIndex,
																												endIndex), queryToken);
				}
			}
			
			// On a cache miss the whole list is fetched. LIST_ONLY makes the reply raise only the
			// list event.
			if (fetchingNavigationGroupListNeeded)
			{
				RetrieveAllNavigationGroupList(sessionManager, locationContext, navigationContext, documentIsTarget, startIndex, endIndex, queryToken, QueryTokenStateNavigationGroupListRetrieve.NotificationTypeEnum.LIST_ONLY);
			}
		}
		
		public void RetrieveNavigationGroupTotalCount(ISessionManager sessionManager,
													  LocationContext locationContext,
													  NavigationContext navigationContext, 
													  bool documentIsTarget,
													  QueryToken queryToken)
		{
			if (locationContext == null)
			{
				throw new ArgumentNullException("Cannot RetrieveNavigationGroupTotalCount with null locationContext in NavigationGroupListDataRetriever");
			}

			bool fetchingNavigationGroupListNeeded = true;
			lock (this)
			{
				m_remoteNavigationGroupCache.UpdateCacheContext(navigationContext);
				
				if (m_remoteNavigationGroupCache.HasCachedNavigationGroupCount(navigationContext))
				{
					fetchingNavigationGroupListNeeded = false;
					// Reading count.Value depends on the HasCachedNavigationGroupCount check
					// above.
					long? count = m_remoteNavigationGroupCache.GetCachedNavigationGroupCount(navigationContext);								
					NotifyNavigationGroupCountProvided(count.Value, queryToken);
				}
			}
			
			if (fetchingNavigationGroupListNeeded)
			{
				// No page is wanted, so both indices are null. COUNT_ONLY keeps the reply handler
				// from reading them.
				RetrieveAllNavigationGroupList(sessionManager, locationContext, navigationContext, documentIsTarget, null, null, queryToken, QueryTokenStateNavigationGroupListRetrieve.NotificationTypeEnum.COUNT_ONLY);
			}
		}

		public void RetrieveNavigationGroupTotalCountAndList(ISessionManager sessionManager,
															 LocationContext locationContext, 
															 NavigationContext navigationContext, 
															 bool documentIsTarget, 
															 long startIndex, 
															 long endIndex, 
															 QueryToken queryToken)
		{
			
			if (locationContext == null)
			{
				throw new ArgumentNullException("Cannot RetrieveNavigationGroupTotalCountAndList with null locationContext in NavigationGroupListDataRetriever");
			}
			
			bool fetchingNavigationGroupListNeeded = true;
			lock (this)
			{
				m_remoteNavigationGroupCache.UpdateCacheContext(navigationContext);
				
				// The cached path needs both the list and the count. If either is missing, the
				// full fetch runs and both events fire from the reply.
				if (m_remoteNavigationGroupCache.HasCachedNavigationGroupList(navigationContext) && 
					m_remoteNavigationGroupCache.HasCachedNavigationGroupCount(navigationContext))
				{
					fetchingNavigationGroupListNeeded = false;
					long? count = m_remoteNavigationGroupCache.GetCachedNavigationGroupCount(navigationContext);
					
					NotifyNavigationGroupCountProvided(count.Value, queryToken);
					NotifyNavigationGroupListRetrieved(m_remoteNavigationGroupCache.GetCachedNavigationGroupList(navigationContext, 
																												startIndex,
																												endIndex), 
							                           queryToken);
				}
			}
			
			if (fetchingNavigationGroupListNeeded)
			{
				RetrieveAllNavigationGroupList(sessionManager, locationContext, navigationContext, documentIsTarget, startIndex, endIndex, queryToken, QueryTokenStateNavigationGroupListRetrieve.NotificationTypeEnum.COUNT_AND_LIST);
			}
		}
		
		private void RetrieveAllNavigationGroupList(ISessionManager sessionManager,
													LocationContext locationContext, 
													NavigationContext navigationContext, 
													bool documentIsTarget, 
													long? startIndex, 
													long? endIndex, 
													QueryToken queryToken, 
													QueryTokenStateNavigationGroupListRetrieve.NotificationTypeEnum notificationType)
		{

			if (locationContext == null)
			{
				throw new ArgumentNullException("Cannot RetrieveNavigationGroupList with null locationContext in NavigationGroupListDataRetriever");
			}
				
			// A null client token is replaced by a generated one for the service call. The state
			// remembers this, so the reply reports a null token to subscribers, just as the caller
			// supplied.
			QueryTokenStateNavigationGroupListRetrieve queryTokenState = new QueryTokenStateNavigationGroupListRetrieve(notificationType);
			QueryToken token = queryTokenState.InitWithClientQueryToken(queryToken);
			queryTokenState.StartIndex = startIndex;
			queryTokenState.EndIndex = endIndex;
			
			// The state holds a new NavigationContext filled by DeepCopyTo rather than the
			// caller's object. The reply is then cached under the context as it was when the
			// request was made.
			if (navigationContext != null)
			{
				queryTokenState.NavigationContext = new NavigationContext();
				navigationContext.DeepCopyTo(queryTokenState.NavigationContext);
			}
			
			// The state is queued before the asynchronous call starts, so a reply cannot arrive
			// before its entry exists. Queuing a token that is still pending replaces the earlier
			// entry.
			m_queryTokenStateQueue.AddQueryTokenState(token, queryTokenState);
			
			// The token is passed as the call's user state. The completion handler reads it back
			// from e.UserState to find the queued state.
			GetInnerWebServiceInstance().GetNavigationGroupListAsync(locationContext.ChannelId,
			                                  navigationContext, 
			                                  sessionManager.SecurityToken, 
			                                  documentIsTarget,
			                                  token);
				                               
		}
		
		private void OnGetAllNavigationGroupListCompleted(object sender, AsyncCompletedEventArgs<NavigationGroup[]> e)
		{
			Exception exception = ErrorHelper.GetWCFClientResultException(e);
			
			if (exception != null)
			{
				NotifyNavigationGroupListDataRetrieverError(new DataRetrieverException("Cannot get navigation group list", exception));
				return;
			}

			if (e.Result == null)
			{
				NotifyNavigationGroupListDataRetrieverError(new DataRetrieverException("GetAllNavigationGroupListCompleted() : result is null"));
				return;
			}

			// A reply whose user state is not a QueryToken, or whose token has no queued state, is
			// dropped without any event.
			if (e.UserState is QueryToken)
			{
				QueryToken queryToken = e.UserState as QueryToken;
				

				QueryTokenStateNavigationGroupListRetrieve queryTokenState = m_queryTokenStateQueue.GetQueryTokenState(queryToken) as QueryTokenStateNavigationGroupListRetrieve;
				if (queryTokenState != null)
				{					
					lock(this)
					{
                        // The whole result is cached, not just the requested page, so later pages
                        // and counts for the same context come from the cache.
                        m_remoteNavigationGroupCache.UpdateWithNewNavigationGroupList(queryTokenState.NavigationContext, e.Result);
					}	
					
					if (queryTokenState.NotificationType == QueryTokenStateNavigationGroupListRetrieve.NotificationTypeEnum.COUNT_ONLY ||
						queryTokenState.NotificationType == QueryTokenStateNavigationGroupListRetrieve.NotificationTypeEnum.COUNT_AND_LIST)
					{
						// The count is the length of the full list, not the length of the
						// requested page.
						NotifyNavigationGroupCountProvided(e.Result != null ? e.Result.Length : 0, queryTokenState.BuildClientQueryToken(queryToken));
					}
					
					if (queryTokenState.NotificationType == QueryTokenStateNavigationGroupListRetrieve.NotificationTypeEnum.LIST_ONLY ||
						queryTokenState.NotificationType == QueryTokenStateNavigationGroupListRetrieve.NotificationTypeEnum.COUNT_AND_LIST)
					{
						// StartIndex and EndIndex are set for LIST_ONLY and COUNT_AND_LIST
						// requests. Only those types reach this branch, so .Value does not throw
						// here.
						NotifyNavigationGroupListRetrieved(GetSubNavigationGroupList(e.Result, queryTokenState.StartIndex.Value, queryTokenState.EndIndex.Value), queryTokenState.BuildClientQueryToken(queryToken));
					}
				}				
			}
		}
		
		#region Search part
		public void RetrieveNavigationRootTotalItemCount(ISessionManager sessionManager,
														 LocationContext locationContext, 
														 NavigationPath navigationPath, 
														 bool documentIsTarget, 
														 QueryToken queryToken)
		{
			if (locationContext == null)
			{
				throw new ArgumentNullException("Cannot RetrieveNavigationRootTotalItemCount with null locationContext in NavigationGroupListDataRetriever");
			}

			
			// The new search context receives a copy of the navigation path when one is given.
			// Otherwise it is sent unchanged.
			SearchContext searchContext = new SearchContext();
			
			if (navigationPath != null)
			{
				navigationPath.DeepCopyTo(searchContext.NavigationContext.NavigationPath);
			}

			// documentIsTarget selects the count to ask for: the match info count when true, the
			// channel segment info count otherwise. Both replies raise
			// NavigationRootTotalItemCountRetrieved.
			if (documentIsTarget)
			{
				// The client token is passed straight through as user state, with no queue entry,
				// so subscribers receive the token they gave, including null.
				GetInnerWebServiceInstance().GetMatchInfoCountAsync(locationContext.ChannelId, 0L, searchContext, sessionManager.SecurityToken, queryToken);
			}
			else
			{
				GetInnerWebServiceInstance().GetChannelSegmentInfoCountAsync(locationContext.ChannelId, 0L, searchContext, sessionManager.SecurityToken, queryToken);
			}
		}
			
		public event DataAccessorErrorHandler NavigationRootTotalItemCountRetrieverError;
			
		/// <summary>
		/// Failures here raise NavigationRootTotalItemCountRetrieverError, not
		/// NavigationGroupListDataRetrieverError, so a subscriber must listen to both error events
		/// to see every failure.
		/// </summary>
		private void OnGetMatchInfoCountCompleted(object sender, AsyncCompletedEventArgs<long> e)
		{
			Exception exception = ErrorHelper.GetWCFClientResultException(e);
			
			if (exception != null)
			{
				NotifyNavigationRootTotalItemCountRetrieverError(new DataRetrieverException ("Cannot get match info count in NavigationGroupListDataRetriever", exception));
				return;
			}

			if (NavigationRootTotalItemCountRetrieved != null)
			{
				NavigationRootTotalItemCountRetrieved(e.Result, e.UserState as QueryToken);
			}
		}
		
		private void OnGetChannelSegmentInfoCountCompleted(object sender, AsyncCompletedEventArgs<long> e)
		{
			Exception exception = ErrorHelper.GetWCFClientResultException(e);
			
			if (exception != null)
			{
				NotifyNavigationRootTotalItemCountRetrieverError(new DataRetrieverException ("Cannot get segment info count in NavigationGroupListDataRetriever", exception));
				return;
			}
			
			if (NavigationRootTotalItemCountRetrieved != null)
			{
				NavigationRootTotalItemCountRetrieved(e.Result, e.UserState as QueryToken);
			}
		}
		#endregion
		
		
		/// <summary>
		/// Copies the inclusive range from startIndex to endIndex, clipping the end to the list.
		/// Example: for a list of length 5 with start 2 and end 10, actEnd is 4 and the result
		/// holds items 2, 3 and 4. With start 6 on the same list, the size is max(-1, 0) = 0, so
		/// the result is an empty array.
		/// </summary>
		private NavigationGroup[] GetSubNavigationGroupList(NavigationGroup[] inList, long startIndex, long endIndex)
		{
			if (inList != null)
			{
				long actEnd = System.Math.Min(endIndex, inList.Length - 1);
				NavigationGroup[] outList = new NavigationGroup[System.Math.Max(actEnd - startIndex + 1, 0)];
				
				int outIndex  = 0;
				for (int inIndex = (int)startIndex; inIndex <= actEnd; inIndex++)
				{
					outList[outIndex] = inList[inIndex];
					outIndex++;
				}
				
				return outList;
			}

			return null;
		}

		#region Caching Implementation
		/// <summary>
		/// Takes the same lock as the cache reads, so clearing cannot interleave with a lookup or a
		/// reply update.
		/// </summary>
		public void ClearCache()
		{
			lock (this)
			{
				m_remoteNavigationGroupCache.Clear();
			}
		}
		#endregion
		
		/// <summary>
		/// Notifies subsribers of an error
		/// </summary>
		/// <param name="ex">Exception describing the error</param>
		private void NotifyNavigationGroupListDataRetrieverError(Exception ex)
		{			
			if (NavigationGroupListDataRetrieverError != null)
			{
				NavigationGroupListDataRetrieverError(ex);
			}
		}
		
		/// <summary>
		/// Notifies subsribers of an error
		/// </summary>
		/// <param name="ex">Exception describing the error</param>
		private void NotifyNavigationRootTotalItemCountRetrieverError(Exception ex)
		{			
			if (NavigationRootTotalItemCountRetrieverError != null)
			{
				NavigationRootTotalItemCountRetrieverError(ex);
			}
		}
	}
}
