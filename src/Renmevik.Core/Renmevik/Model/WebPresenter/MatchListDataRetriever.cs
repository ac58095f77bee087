/*
 * Fetches match lists and total match counts for a channel and collection from the web service,
 * and answers from a local page cache when it can. Each public Retrieve method first checks the
 * cache under lock (this). On a hit it raises the result event at once. On a miss it starts an
 * asynchronous web call and returns, and the matching On...Completed handler later updates the
 * cache and raises the same event. List and page calls send an inner query token whose queued
 * state holds the start index and lets the handler rebuild the caller's token. Service failures
 * are reported through PresenterItemMatchListDataRetrieverError instead of being thrown.
 */
using System;
using System.Linq;
using Renmevik.Model.Session;
using Renmevik.Library.Base;
using Renmevik.Model.WebSession;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Library.Web;
using ILocationManager = Renmevik.Model.Presenter.ILocationManager;

namespace Renmevik.Model.WebPresenter
{
    public class MatchListDataRetriever : IPresenterItemMatchListDataRetriever, IDataRetrieverCache
	{
		/// <summary>
		/// Holds the known total count and the pages of matches by index. It is read and written
		/// only inside lock (this) and is emptied by ClearCache.
		/// </summary>
		RemoteContentListPageCache<MatchBasic> m_remoteMatchListPageCache;
		ICommonPresenterDataGlobalCache m_presenterDataGlobalCache;
		/// <summary>
		/// Maps each inner query token sent with a list or page call to its state, so the
		/// completion handler can recover the start index and the caller's token.
		/// </summary>
		QueryTokenStateQueue m_queryTokenStateQueue;
		/// <summary>
		/// Stays null until GetInnerWebServiceInstance creates it on first use.
		/// </summary>
		WebServiceClient m_webService;
		
		#region PresenterItemMatchListRetrieved
		public event PresenterItemMatchListRetrievedHandler PresenterItemMatchListRetrieved;
		#endregion
		
		#region PresenterItemMatchTotalCountRetrieved
		public event PresenterItemMatchTotalCountRetrievedHandler PresenterItemMatchTotalCountRetrieved;
		#endregion
		
		internal MatchListDataRetriever(ICommonPresenterDataGlobalCache presenterDataGlobalCache)
			: base()
		{
			//Security topic: interface null check
			if (null == presenterDataGlobalCache)
			{
				//Security topic: expections' messages
				throw new ArgumentNullException("Cannot create a MatchListDataRetriever with null IpresenterDataGlobalCache");
			}
			
			m_webService = null;
			m_presenterDataGlobalCache = presenterDataGlobalCache;
			m_remoteMatchListPageCache = new RemoteContentListPageCache<MatchBasic>();
			m_queryTokenStateQueue = new QueryTokenStateQueue();
		}
		
		/// <summary>
		/// Creates the service client once and subscribes the three completion handlers at that
		/// moment, so later calls reuse the same client and each handler is attached only once.
		/// </summary>
		WebServiceClient GetInnerWebServiceInstance()
		{
			if (null == m_webService)
			{
					m_webService = WebServiceClient.Create();
					
					//events
					m_webService.GetMatchInfoListCompleted += new EventHandler<AsyncCompletedEventArgs<MatchBasic[]>>(OnGetMatchListCompleted);
					m_webService.GetMatchInfoCountCompleted += new EventHandler<AsyncCompletedEventArgs<long>>(OnGetMatchCountCompleted);
					m_webService.GetMatchInfoListPageCompleted += new EventHandler<AsyncCompletedEventArgs<MatchBasicListPage>>(OnGetMatchListPageCompleted);
			}
			
			return m_webService;
		}

		#region PresenterItemMatchListDataRetrieverError
		public event DataAccessorErrorHandler PresenterItemMatchListDataRetrieverError;
		#endregion
		
		/// <summary>
		/// Takes a nullable count so a cached count can be passed in directly; with no value or no
		/// subscriber nothing is raised.
		/// </summary>
		void NotifyMatchCountProvided(Nullable<long> matchCount, QueryToken queryToken)
		{
			if ((null != this.PresenterItemMatchTotalCountRetrieved) && (matchCount.HasValue))
			{
				this.PresenterItemMatchTotalCountRetrieved(matchCount.Value, queryToken);
			}
		}
		
		/// <summary>
		/// Turns raw matches into presenter items through the shared global cache before raising
		/// the event; a null list raises nothing.
		/// </summary>
		void NotifyMatchListRetrieved(MatchBasic[] matchList, QueryToken queryToken)
		{
			if ((null != this.PresenterItemMatchListRetrieved) && (null != matchList))
			{
				//Retrieving the list of interfaced presenter items based on the returned matches
				//(the wrappers are created from the local cache in m_presenterDataGlobalCache, thus enabling potential reusage of other document kinds sessions
				// as long as the media servers are reachable)
				PresenterItemMatchListRetrieved(m_presenterDataGlobalCache.UpdateOrCreatePresenterItemMatchList(matchList), queryToken);
			}
		}
		
		#region PresenterItemMatchListRetriever
		//RetrievePresenterItemMatchList
		public void RetrievePresenterItemMatchList(ISessionManager sessionManager, ILocationManager locationManager, SearchContext searchContext, long startIndex, long endIndex, QueryToken queryToken, Nullable<Document.KindEnum> documentKind)
		{
			//Security topic: parameter null check
			if (null == locationManager)
			{
				//Security topic: expections' messages
				throw new ArgumentNullException("Cannot RetrieveMatchList with null locationManager in MatchListDataRetriever");
			}
				
			// The cache decision is made under the lock, but the web call is made after the lock
			// is released. On a hit the event is raised inside the lock, so subscribers run while
			// this instance is locked.
			bool needsWebCall = true;
			
			#region 1 - Is there a cached value ready to be returned ?
			lock (this)
			{
				if (m_remoteMatchListPageCache.HasCachedItemList(startIndex, endIndex))
				{
					needsWebCall = false;
					
					//Notify Data Retriever user
					NotifyMatchListRetrieved(m_remoteMatchListPageCache.GetCachedItemList(startIndex, endIndex), queryToken);
				}
			}
			#endregion		
			
			#region 2 - Not any cached value : make a web call to get the value(s) from Sessions
			if (needsWebCall)
			{					
				//Batch mode: + startIndex/endIndex information
				QueryTokenStateListRetrieve queryTokenState = new QueryTokenStateListRetrieve();
				// The service sees only the inner token, and the completion handler rebuilds the
				// caller's token from this state. For example, a request for indexes 20 to 39
				// stores StartIndex 20, and the returned array is later cached starting at index
				// 20.
				QueryToken innerQueryToken = queryTokenState.InitWithClientQueryToken(queryToken);
				queryTokenState.StartIndex = startIndex;

				// The state must be queued before the async call starts so the completion handler
				// can find it.
				m_queryTokenStateQueue.AddQueryTokenState(innerQueryToken, queryTokenState);
				
				//Webservice call
				GetInnerWebServiceInstance().GetMatchInfoListAsync(locationManager.LocationContext.ChannelId, locationManager.LocationContext.CollectionId, searchContext, startIndex, endIndex, sessionManager.SecurityToken, innerQueryToken, documentKind);
			}	
			#endregion		
		}
		#endregion
		
		#region PresenterItemMatchRetriever
		public event PresenterItemMatchRetrievedHandler PresenterItemMatchRetrieved;
		//RetrieveMostRecentPresenterItemMatch
		public void RetrieveMostRecentPresenterItemMatch(ISessionManager sessionManager, ILocationManager locationManager, QueryToken queryToken)
		{
			this.PresenterItemMatchRetrieved(null, null);
		}
		#endregion
		
		#region WebCall
		/// <summary>
		/// Runs when GetMatchInfoListAsync completes. A reported exception or a null result raises
		/// the error event and stops. A UserState that is not a QueryToken, or a token with no
		/// queued list state, leaves the cache untouched and raises nothing.
		/// </summary>
		void OnGetMatchListCompleted(object sender, AsyncCompletedEventArgs<MatchBasic[]> e)
		{
			Exception exception = ErrorHelper.GetWCFClientResultException(e);
			if (null != exception)
			{
				//Notify Data Retriever user
				NotifyPresenterItemMatchListDataRetrieverError(new DataRetrieverException("Cannot get matches list", exception));
				return;
			}
			
			//Checking result
			if (null == e.Result)
			{
				//Notify Data Retriever user
				NotifyPresenterItemMatchListDataRetrieverError(new DataRetrieverException("GetMatchListCompleted() : result is null"));
				return;
			}
			
			if (e.UserState is QueryToken)
			{
				QueryToken queryToken = e.UserState as QueryToken;
				QueryTokenStateListRetrieve foundQueryTokenState = m_queryTokenStateQueue.GetQueryTokenState(queryToken) as QueryTokenStateListRetrieve;
				
				if (null != foundQueryTokenState)
				{					
					//Handle retrieved result
					HandleNewMatchList(e.Result, foundQueryTokenState.StartIndex.Value, foundQueryTokenState.BuildClientQueryToken(queryToken));
				}
			}
		}
		
		/// <summary>
		/// Only the count is fetched here, so the caller's token is sent as is with no queued
		/// state, and OnGetMatchCountCompleted reads it straight from UserState.
		/// </summary>
		public void RetrievePresenterItemMatchTotalCount(ISessionManager sessionManager, ILocationManager locationManager, SearchContext searchContext, QueryToken queryToken)
		{
			//Security topic: parameter null check
			if (null == locationManager)
			{
				//Security topic: expections' messages
				throw new ArgumentNullException("Cannot RetrieveMatchTotalCount with null locationManager in MatchListDataRetriever");
			}
				
			bool needsWebCall = true;
			
			#region 1 - Is there a cached value ready to be returned ?
			lock (this)
			{
				if (m_remoteMatchListPageCache.HasCachedItemCount)
				{
					needsWebCall = false;
					
					//Notify Data Retriever user
					NotifyMatchCountProvided(m_remoteMatchListPageCache.CachedItemCount, queryToken);
				}
			}
			#endregion
			
			#region 2 - Not any cached value : make a web call to get the value(s) from Sessions
			if (needsWebCall)
			{
				GetInnerWebServiceInstance().GetMatchInfoCountAsync(locationManager.LocationContext.ChannelId, locationManager.LocationContext.CollectionId, searchContext, sessionManager.SecurityToken, queryToken);
			}	
			#endregion		
		}

		void OnGetMatchCountCompleted(object sender, AsyncCompletedEventArgs<long> e)
		{
			Exception exception = ErrorHelper.GetWCFClientResultException(e);
			if (null != exception)
			{
				//Notify Data Retriever user
				NotifyPresenterItemMatchListDataRetrieverError(new DataRetrieverException("Cannot get matches count", exception));
				return;
			}

			if (e.UserState is QueryToken)
			{
				HandleNewMatchCount(e.Result, e.UserState as QueryToken);
			}
		}
		
		/// <summary>
		/// A cached count alone counts as a hit here: the count is raised, then
		/// RetrievePresenterItemMatchList fetches the list from cache or with its own list-only web
		/// call. That nested call takes lock (this) again on the same thread, which Monitor allows.
		/// Without a cached count, one page call fetches both.
		/// </summary>
		public void RetrievePresenterItemMatchTotalCountAndList(ISessionManager sessionManager, ILocationManager locationManager, SearchContext searchContext, long startIndex, long endIndex, QueryToken queryToken, Nullable<Document.KindEnum> documentKind)
		{
			//Security topic: parameter null check
			if (null == locationManager)
			{
				//Security topic: expections' messages
				throw new ArgumentNullException("Cannot RetrieveMatchTotalCountAndList with null locationManager in MatchListDataRetriever");
			}
				
			bool needsWebCall = true;
			
			#region 1 - Is there a cached value ready to be returned ?
			lock (this)
			{
				if (m_remoteMatchListPageCache.HasCachedItemCount)
				{
					needsWebCall = false;
					
					//Notify Data Retriever user
					NotifyMatchCountProvided(m_remoteMatchListPageCache.CachedItemCount, queryToken);
					
					//rerun async query
					RetrievePresenterItemMatchList(sessionManager, locationManager, searchContext, startIndex, endIndex, queryToken, documentKind);					
				}
			}
			#endregion		
			
			#region 2 - Not any cached value : make a web call to get the value(s) from Sessions
			if (needsWebCall)
			{					
				//Batch mode: + startIndex/endIndex information
				QueryTokenStateListRetrieve queryTokenState = new QueryTokenStateListRetrieve();
				QueryToken innerQueryToken = queryTokenState.InitWithClientQueryToken(queryToken);
				queryTokenState.StartIndex = startIndex;

				m_queryTokenStateQueue.AddQueryTokenState(innerQueryToken, queryTokenState);
				
				//Webservice call
				GetInnerWebServiceInstance().GetMatchInfoListPageAsync(locationManager.LocationContext.ChannelId, locationManager.LocationContext.CollectionId, searchContext, startIndex, endIndex, sessionManager.SecurityToken, innerQueryToken, documentKind);
			}	
			#endregion		
		}

		/// <summary>
		/// The count is handled before the list, so subscribers receive the total before the page,
		/// and both carry the same rebuilt caller token.
		/// </summary>
		void OnGetMatchListPageCompleted(object sender, AsyncCompletedEventArgs<MatchBasicListPage> e)
		{
			Exception exception = ErrorHelper.GetWCFClientResultException(e);
			if (null != exception)
			{
				//Notify Data Retriever user
				NotifyPresenterItemMatchListDataRetrieverError(new DataRetrieverException("Cannot get matches list page list", exception));
				return;
			}
			
			//Checking result
			if (null == e.Result)
			{
				//Notify Data Retriever user
				NotifyPresenterItemMatchListDataRetrieverError(new DataRetrieverException("GetMatchListPageCompleted() : result is null"));
				return;
			}
			
			if (e.UserState is QueryToken)
			{
				QueryToken queryToken = e.UserState as QueryToken;
				QueryTokenStateListRetrieve foundQueryTokenState = m_queryTokenStateQueue.GetQueryTokenState(queryToken) as QueryTokenStateListRetrieve;
				
				if (null != foundQueryTokenState)
				{					
					QueryToken clientQueryToken = foundQueryTokenState.BuildClientQueryToken(queryToken);
					
					//Handle retrieved result
					HandleNewMatchCount(e.Result.TotalMatchCount, clientQueryToken);
					HandleNewMatchList(e.Result.MatchList, foundQueryTokenState.StartIndex.Value, clientQueryToken);
				}
			}
		}
		#endregion
		
		void NotifyPresenterItemMatchListDataRetrieverError(Exception ex)
		{
			if (null != this.PresenterItemMatchListDataRetrieverError)
			{
				this.PresenterItemMatchListDataRetrieverError(ex);
			}
		}
		
		//IDataRetrieverCache
		public void ClearCache()
		{
			// Only the page cache is cleared. Queued token states stay, so a call still in flight
			// refills the cache when it completes.
			lock (this)
			{
				m_remoteMatchListPageCache.Clear();
			}
		}
		
		#region Process new results
		/// <summary>
		/// The cache is updated under the lock, and the event is raised after the lock is released,
		/// unlike in the cache-hit paths.
		/// </summary>
		void HandleNewMatchCount(long newMatchCount, QueryToken queryToken)
		{
			#region 1 - Update local cache with the new item count and new item list
			lock (this)
			{
				m_remoteMatchListPageCache.UpdateWithNewItemCount(newMatchCount);
			}
			#endregion
					
			//Notify Data Retriever user
			NotifyMatchCountProvided(newMatchCount, queryToken);
		}
		/// <summary>
		/// Stores the page at startIndex, then raises the list event with the same array that was
		/// cached.
		/// </summary>
		void HandleNewMatchList(MatchBasic[] matchList, long startIndex, QueryToken queryToken)
		{
			#region 1 - Update local cache with the new item count and new item list
			lock (this)
			{
				m_remoteMatchListPageCache.UpdateWithNewItemList(matchList, startIndex);
			}
			#endregion
					
			//Notify Data Retriever user
			NotifyMatchListRetrieved(matchList, queryToken);
		}
		#endregion
    }
}
