/*
 * Fetches segment lists and total segment counts for a channel and collection from the web
 * service, and answers from a local page cache when it can. It also fetches keyword lists for
 * given segment ids. The list, count and combined methods follow one pattern. A cache check under
 * lock (this) raises the result event at once on a hit; otherwise an asynchronous call starts, and
 * its completion handler updates the cache and raises the same event. List and page calls queue a
 * state under an inner query token that holds the start index and the channel id used as pool id,
 * which the presenter items are built with. Keyword lists bypass the cache and query tokens and
 * are reported through their own two events.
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
    public class SegmentListDataRetriever : IPresenterItemSegmentListDataRetriever, IDataRetrieverCache
	{
		/// <summary>
		/// Holds the known total segment count and the pages of segments by index. It is touched
		/// only inside lock (this) and is emptied by ClearCache.
		/// </summary>
		RemoteContentListPageCache<SegmentSearchInfo> m_remoteSegmentListPageCache;
		ICommonPresenterDataGlobalCache m_presenterDataGlobalCache;
		/// <summary>
		/// Maps each inner token sent with a list or page call to its state, which holds the start
		/// index, the pool id and the means to rebuild the caller's token.
		/// </summary>
		QueryTokenStateQueue m_queryTokenStateQueue;
		/// <summary>
		/// Stays null until GetInnerWebServiceInstance creates it on first use.
		/// </summary>
		WebServiceClient m_webService;
		
		#region PresenterItemSegmentListRetrieved
		public event PresenterItemSegmentListRetrievedHandler PresenterItemSegmentListRetrieved;
		#endregion
		
		#region PresenterItemSegmentTotalCountRetrieved
		public event PresenterItemSegmentTotalCountRetrievedHandler PresenterItemSegmentTotalCountRetrieved;
		#endregion
		
		internal SegmentListDataRetriever(ICommonPresenterDataGlobalCache presenterDataGlobalCache)
			: base()
		{
			// null check for presenterDataGlobalCache
			if (null == presenterDataGlobalCache)
			{
				throw new ArgumentNullException("Cannot create a SegmentListDataRetriever with null IpresenterDataGlobalCache");
			}
			m_webService = null;
			m_presenterDataGlobalCache = presenterDataGlobalCache;
			m_remoteSegmentListPageCache = new RemoteContentListPageCache<SegmentSearchInfo>();
			m_queryTokenStateQueue = new QueryTokenStateQueue();
		}
		
		/// <summary>
		/// Creates the client once and attaches all four completion handlers together, so repeated
		/// calls never subscribe a handler twice.
		/// </summary>
		WebServiceClient GetInnerWebServiceInstance()
		{
			if (null == m_webService)
			{
				m_webService = WebServiceClient.Create();
					
				//events
				m_webService.GetChannelSegmentInfoListCompleted += new EventHandler<AsyncCompletedEventArgs<SegmentSearchInfo[]>>(OnGetSegmentListCompleted);
				m_webService.GetChannelSegmentInfoCountCompleted += new EventHandler<AsyncCompletedEventArgs<long>>(OnGetSegmentCountCompleted);
				m_webService.GetChannelSegmentInfoListPageCompleted += new EventHandler<AsyncCompletedEventArgs<SegmentSearchInfoListPage>>(OnGetSegmentListPageCompleted);
				
				// The keyword reply handler shares this client with the segment handlers.
				m_webService.GetSegmentKeywordListWithIdListFromIdListCompleted += new EventHandler<AsyncCompletedEventArgs<KeywordListWithId[]>>(OnGetSegmentKeywordListWithIdListFromIdListCompleted);
			}

			return m_webService;
		}

		#region PresenterItemSegmentListDataRetrieverError
		public event DataAccessorErrorHandler PresenterItemSegmentListDataRetrieverError;
		#endregion
		
		/// <summary>
		/// Takes a nullable count so the cached count can be passed straight in; with no value or
		/// no subscriber nothing is raised.
		/// </summary>
		void NotifySegmentCountProvided(Nullable<long> segmentCount, QueryToken queryToken)
		{
			if ((null != this.PresenterItemSegmentTotalCountRetrieved) && (segmentCount.HasValue))
			{
				this.PresenterItemSegmentTotalCountRetrieved(segmentCount.Value, queryToken);
			}
		}

		void NotifySegmentCountProvidedForSharpKit(long segmentCount, QueryToken queryToken)
		{
			if ((null != this.PresenterItemSegmentTotalCountRetrieved) )
			{
				this.PresenterItemSegmentTotalCountRetrieved(segmentCount, queryToken);
			}
		}

		/// <summary>
		/// The pool id goes to the global cache along with the segments when it builds the
		/// presenter items; a null list or no subscriber raises nothing.
		/// </summary>
		void NotifySegmentListRetrieved(SegmentSearchInfo[] segmentList, long poolId, QueryToken queryToken)
		{
			if ((null != this.PresenterItemSegmentListRetrieved) && (null != segmentList))
			{
				//Retrieving the list of interfaced presenter items based on the returned segments
				//(the wrappers are created from the local cache in m_presenterDataGlobalCache, thus enabling potential reusage of other document kinds sessions
				// as long as the media servers are reachable)
				PresenterItemSegmentListRetrieved(m_presenterDataGlobalCache.UpdateOrCreatePresenterItemSegmentList(segmentList, poolId), queryToken);
			}
		}
		
		//RetrievePresenterItemSegmentList
		public void RetrievePresenterItemSegmentList(ISessionManager sessionManager, ILocationManager locationManager, SearchContext searchContext, long startIndex, long endIndex, QueryToken queryToken)
		{
			//Security topic: parameter null check
			if (null == locationManager)
			{
				//Security topic: expections' messages
				throw new ArgumentNullException("Cannot RetrieveSegmentList with null locationManager in SegmentListDataRetriever");
			}
				
			// The cache decision is made under the lock and any web call is made after it. On a
			// hit the event is raised inside the lock, with the pool id taken from the current
			// location's channel id.
			bool needsWebCall = true;
			
			#region 1 - Is there a cached value ready to be returned ?
			lock (this)
			{
				if (m_remoteSegmentListPageCache.HasCachedItemList(startIndex, endIndex))
				{
					needsWebCall = false;
					
					//Notify Data Retriever user
					NotifySegmentListRetrieved(m_remoteSegmentListPageCache.GetCachedItemList(startIndex, endIndex), locationManager.LocationContext.ChannelId, queryToken);
                }
			}
			#endregion		
			
			#region 2 - Not any cached value : make a web call to get the value(s) from Sessions
			if (needsWebCall)
			{									
				//Batch mode: + startIndex/endIndex information
				QueryTokenStateListRetrievePool queryTokenState = new QueryTokenStateListRetrievePool();
				// The service sees only the inner token, and the completion handler rebuilds the
				// caller's token from this state. A request for indexes 40 to 59 stores StartIndex
				// 40, and the reply is cached starting at index 40.
				QueryToken innerQueryToken = queryTokenState.InitWithClientQueryToken(queryToken);
				queryTokenState.StartIndex = startIndex;
				// The channel id is saved with the request, so the completion handler uses the
				// pool id from the time of the request even if the location changes before the
				// reply.
				queryTokenState.PoolId = locationManager.LocationContext.ChannelId;

				// The state must be queued before the async call so the handler can look it up.
				m_queryTokenStateQueue.AddQueryTokenState(innerQueryToken, queryTokenState);
				
				//Webservice call
				GetInnerWebServiceInstance().GetChannelSegmentInfoListAsync(locationManager.LocationContext.ChannelId, locationManager.LocationContext.CollectionId, searchContext, startIndex, endIndex, sessionManager.SecurityToken, innerQueryToken);
			}	
			#endregion		
		}
		#region WebCall
		/// <summary>
		/// Runs when GetChannelSegmentInfoListAsync completes. An exception or a null result raises
		/// the error event and stops. A UserState that is not a QueryToken, or a token with no
		/// queued pool state, is dropped without a cache update or event.
		/// </summary>
		void OnGetSegmentListCompleted(object sender, AsyncCompletedEventArgs<SegmentSearchInfo[]> e)
		{
			Exception exception = ErrorHelper.GetWCFClientResultException(e);
			if (null != exception)
			{
				//Notify Data Retriever user
				NotifyPresenterItemSegmentListDataRetrieverError(new DataRetrieverException("Cannot get segments list", exception));
				return;
			}
			
			//Checking result
			if (null == e.Result)
			{
				//Notify Data Retriever user
				NotifyPresenterItemSegmentListDataRetrieverError(new DataRetrieverException("GetSegmentListCompleted() : result is null"));
				return;
			}
			
			if (e.UserState is QueryToken)
			{
				QueryToken queryToken = e.UserState as QueryToken;
				QueryTokenStateListRetrievePool foundQueryTokenState = m_queryTokenStateQueue.GetQueryTokenState(queryToken) as QueryTokenStateListRetrievePool;
				
				if (null != foundQueryTokenState)
				{					
					//Handle retrieved result
					HandleNewSegmentList(e.Result, foundQueryTokenState.StartIndex.Value, foundQueryTokenState.PoolId, foundQueryTokenState.BuildClientQueryToken(queryToken));
				}
			}
		}
		
		/// <summary>
		/// Fetches only the count, so the caller's token goes out unchanged with no queued state,
		/// and OnGetSegmentCountCompleted takes it straight from UserState.
		/// </summary>
		public void RetrievePresenterItemSegmentTotalCount(ISessionManager sessionManager, ILocationManager locationManager, SearchContext searchContext, QueryToken queryToken)
		{
			//Security topic: parameter null check
			if (null == locationManager)
			{
				//Security topic: expections' messages
				throw new ArgumentNullException("Cannot RetrievePresenterItemSegmentTotalCount with null locationManager in SegmentListDataRetriever");
			}
				
			bool needsWebCall = true;
			
			#region 1 - Is there a cached value ready to be returned ?
			lock (this)
			{
				if (m_remoteSegmentListPageCache.HasCachedItemCount)
				{
					needsWebCall = false;
					
					//Notify Data Retriever user
					NotifySegmentCountProvided(m_remoteSegmentListPageCache.CachedItemCount, queryToken);
				}
			}
			#endregion
			
			#region 2 - Not any cached value : make a web call to get the value(s) from Sessions
			if (needsWebCall)
			{
				GetInnerWebServiceInstance().GetChannelSegmentInfoCountAsync(locationManager.LocationContext.ChannelId, locationManager.LocationContext.CollectionId, searchContext, sessionManager.SecurityToken, queryToken);
			}	
			#endregion		
		}
		
		void OnGetSegmentCountCompleted(object sender, AsyncCompletedEventArgs<long> e)
		{
			Exception exception = ErrorHelper.GetWCFClientResultException(e);
			if (null != exception)
			{
				//Notify Data Retriever user
				NotifyPresenterItemSegmentListDataRetrieverError(new DataRetrieverException("Cannot get segments count", exception));
				return;
			}

			if (e.UserState is QueryToken)
			{
				HandleNewSegmentCount(e.Result, e.UserState as QueryToken);
			}
		}

		/// <summary>
		/// Only a cached count decides the hit. The count is raised, then
		/// RetrievePresenterItemSegmentList supplies the list from cache or with a list-only web
		/// call, re-entering lock (this) on the same thread, which Monitor permits. Without a
		/// cached count, a single page call brings both.
		/// </summary>
		public void RetrievePresenterItemSegmentTotalCountAndList(ISessionManager sessionManager, ILocationManager locationManager, SearchContext searchContext, long startIndex, long endIndex, QueryToken queryToken)
		{
			//Security topic: parameter null check
			if (null == locationManager)
			{
				//Security topic: expections' messages
				throw new ArgumentNullException("Cannot RetrievePresenterItemSegmentTotalCountAndList with null locationManager in SegmentListDataRetriever");
			}
				
			bool needsWebCall = true;
			
			#region 1 - Is there a cached value ready to be returned ?
			lock (this)
			{
				if (m_remoteSegmentListPageCache.HasCachedItemCount)
				{
					needsWebCall = false;
					
					//Notify Data Retriever user
					NotifySegmentCountProvided(m_remoteSegmentListPageCache.CachedItemCount, queryToken);
					
					//rerun async query
					RetrievePresenterItemSegmentList(sessionManager, locationManager, searchContext, startIndex, endIndex, queryToken);					
				}
			}
			#endregion		
			
			#region 2 - Not any cached value : make a web call to get the value(s) from Sessions
			if (needsWebCall)
			{					
				//Batch mode: + startIndex/endIndex information
				QueryTokenStateListRetrievePool queryTokenState = new QueryTokenStateListRetrievePool();
				QueryToken innerQueryToken = queryTokenState.InitWithClientQueryToken(queryToken);
				queryTokenState.StartIndex = startIndex;
				queryTokenState.PoolId = locationManager.LocationContext.ChannelId;

				m_queryTokenStateQueue.AddQueryTokenState(innerQueryToken, queryTokenState);
				
				//Webservice call
				GetInnerWebServiceInstance().GetChannelSegmentInfoListPageAsync(locationManager.LocationContext.ChannelId, locationManager.LocationContext.CollectionId, searchContext, startIndex, endIndex, sessionManager.SecurityToken, innerQueryToken);
			}	
			#endregion		
		}

		/// <summary>
		/// The count is handled before the list, so subscribers see the total before the page, and
		/// both carry the same rebuilt caller token and the saved pool id.
		/// </summary>
		void OnGetSegmentListPageCompleted(object sender, AsyncCompletedEventArgs<SegmentSearchInfoListPage> e)
		{
			Exception exception = ErrorHelper.GetWCFClientResultException(e);
			if (null != exception)
			{
				//Notify Data Retriever user
				NotifyPresenterItemSegmentListDataRetrieverError(new DataRetrieverException("Cannot get segments list page list", exception));
				return;
			}
			
			//Checking result
			if (null == e.Result)
			{
				//Notify Data Retriever user
				NotifyPresenterItemSegmentListDataRetrieverError(new DataRetrieverException("OnGetSegmentListPageCompleted() : result is null"));
				return;
			}
			
			if (e.UserState is QueryToken)
			{
				QueryToken queryToken = e.UserState as QueryToken;
				QueryTokenStateListRetrievePool foundQueryTokenState = m_queryTokenStateQueue.GetQueryTokenState(queryToken) as QueryTokenStateListRetrievePool;
				
				if (null != foundQueryTokenState)
				{					
					QueryToken clientQueryToken = foundQueryTokenState.BuildClientQueryToken(queryToken);
					
					//Handle retrieved result
					HandleNewSegmentCount(e.Result.TotalSegmentCount, clientQueryToken);
					HandleNewSegmentList(e.Result.SegmentList, foundQueryTokenState.StartIndex.Value, foundQueryTokenState.PoolId, clientQueryToken);
				}
			}
		}
		#endregion
		
		void NotifyPresenterItemSegmentListDataRetrieverError(Exception ex)
		{
			if (null != this.PresenterItemSegmentListDataRetrieverError)
			{
				this.PresenterItemSegmentListDataRetrieverError(ex);
			}
		}
		
		//IDataRetrieverCache
		public void ClearCache()
		{
			// Only the page cache is emptied. Queued token states remain, so replies still in
			// flight refill the cache when they complete.
			lock (this)
			{
				m_remoteSegmentListPageCache.Clear();
			}
		}
		
		#region Process new results
		/// <summary>
		/// The count is cached under the lock, and the event is raised after the lock is released.
		/// </summary>
		void HandleNewSegmentCount(long newSegmentCount, QueryToken queryToken)
		{
			#region 1 - Update local cache with the new item count and new item list
			lock (this)
			{
				m_remoteSegmentListPageCache.UpdateWithNewItemCount(newSegmentCount);
			}
			#endregion
					
			//Notify Data Retriever user
			NotifySegmentCountProvided(newSegmentCount, queryToken);
		}
		/// <summary>
		/// Caches the page at startIndex, then raises the list event with the same array and the
		/// pool id saved with the request.
		/// </summary>
		void HandleNewSegmentList(SegmentSearchInfo[] segmentList, long startIndex, long poolId, QueryToken queryToken)
		{
			#region 1 - Update local cache with the new item count and new item list
			lock (this)
			{
				m_remoteSegmentListPageCache.UpdateWithNewItemList(segmentList, startIndex);
			}
			#endregion
					
			//Notify Data Retriever user
			NotifySegmentListRetrieved(segmentList, poolId, queryToken);
		}
		#endregion
		
		#region PResenterItemSegmentsKeywordListRetriever
		/// <summary>
		/// Not cached and sent without a query token, so replies cannot be matched to a particular
		/// request. The result arrives in OnGetSegmentKeywordListWithIdListFromIdListCompleted.
		/// </summary>
		public void RetrieveSegmentsKeywordList(ISessionManager sessionManager, long[] segmentIdList)
		{
			GetInnerWebServiceInstance().GetSegmentKeywordListWithIdListFromIdListAsync(segmentIdList, sessionManager.SecurityToken);
		}
		/// <summary>
		/// A reported exception or a null result raises SegmentsKeywordListRetrieverError, if
		/// anyone subscribes, and stops. Otherwise the raw array goes to
		/// SegmentsKeywordListRetrieved unchanged, with this instance as sender and no conversion
		/// through the global cache.
		/// </summary>
		void OnGetSegmentKeywordListWithIdListFromIdListCompleted(object sender, AsyncCompletedEventArgs<KeywordListWithId[]> e)
		{
			Exception exception = ErrorHelper.GetWCFClientResultException(e);
			if (null != exception)
			{
				if (null != this.SegmentsKeywordListRetrieverError)
				{
					this.SegmentsKeywordListRetrieverError(this, new DataRetrieverException("RetrieveSegmentsKeywordList exception", exception));
				}
				
				return;
			}
				
			if (null == e.Result)
			{
				if (null != this.SegmentsKeywordListRetrieverError)
				{
					this.SegmentsKeywordListRetrieverError(this, new DataRetrieverException("RetrieveSegmentsKeywordList : result is null"));
				}
				
				return;
			}
			
			if (null != this.SegmentsKeywordListRetrieved)
			{
				this.SegmentsKeywordListRetrieved(this, e.Result);
			}
		}	
		public event SegmentsKeywordListRetrievedHandler SegmentsKeywordListRetrieved;		
		public event SegmentsKeywordListRetrieverErrorHandler SegmentsKeywordListRetrieverError;		
		#endregion
   }
}
