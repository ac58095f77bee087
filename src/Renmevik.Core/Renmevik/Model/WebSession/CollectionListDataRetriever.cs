/*
 * Fetches pool collection info for one or more pool ids and reports it through
 * CollectionListRetrieved or CollectionListError. The single-id overload wraps its id in a
 * one-element array, forwards to the array overload, and routes anything thrown into the error
 * event. The array overload lets exceptions reach its own caller. For the two collection kinds no
 * request is made and an empty list is delivered at once. Other kinds go to the web service, and
 * the completion handler checks the result before raising an event.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
	public class CollectionListDataRetriever : ICollectionListDataRetriever
	{
		WebServiceClient		m_webService;
		public CollectionListDataRetriever()
		{
			m_webService = null;
		}

		#region ICollectionListDataRetriever interface
		public event CollectionListRetrievedHandler CollectionListRetrieved;
		
		public event DataAccessorErrorHandler CollectionListError;
		
		public void RetrieveCollection(ContentPoolInfoServiceKind kind, ISessionManager sessionManager, long poolId, long startIndex, long endIndex)
		{
			try
			{
				long[] poolIdList = {poolId};
				RetrieveCollection(kind, sessionManager, poolIdList, startIndex, endIndex);
			}
			catch (Exception ex)
			{
				NotifyCollectionListRetrieverError(ex);
			}
		}

		public void RetrieveCollection(ContentPoolInfoServiceKind kind, ISessionManager sessionManager, long[] poolIdList, long startIndex, long endIndex)
		{
			// This check runs before sessionManager is read, so for these kinds a null session
			// manager still produces an empty result.
			if (kind == ContentPoolInfoServiceKind.BROWSABLE_COLLECTION ||
				kind == ContentPoolInfoServiceKind.COLLECTION)
			{
				//collections are not used in the new web service, so we just fake it, returning
				//an empty collection through CollectionListRetrieved()
				if (CollectionListRetrieved != null)
				{
					CollectionListRetrieved(new List<PoolCollectionInfo>());
				}
				return;
			}
			GetInnerWebServiceInstance().GetPoolCollectionInfoAsync(kind, poolIdList, (int)startIndex, (int)endIndex, sessionManager.SecurityToken);
		}

		/// <summary>
		/// A failed call and a null result both end in CollectionListError, each wrapped in a
		/// DataRetrieverException. Only a non-null array reaches CollectionListRetrieved.
		/// </summary>
		private void OnGetPoolCollectionInfoCompleted(object sender, AsyncCompletedEventArgs<PoolCollectionInfo[]> e)
		{
			Exception exception = ErrorHelper.GetWCFClientResultException(e);
			
			if (exception != null)
			{
				NotifyCollectionListRetrieverError(new DataRetrieverException ("An error occured while attempting to retrieve the collection list. " + exception.Message, exception));
				return;
			}
			
			if (e.Result == null)
			{
				NotifyCollectionListRetrieverError(new DataRetrieverException ("An error occured while attempting to retrieve the collection list. Returned result is null"));
				return;
			}
			
			if (CollectionListRetrieved != null)
			{
				CollectionListRetrieved(e.Result);
			}
		}
		
		private void NotifyCollectionListRetrieverError(Exception ex)
		{
			if (CollectionListError != null)
			{
				CollectionListError(ex);
			}
		}
		
        private WebServiceClient GetInnerWebServiceInstance()
        {
            if (m_webService == null)
            {
                m_webService = WebServiceClient.Create();
                m_webService.GetPoolCollectionInfoCompleted += OnGetPoolCollectionInfoCompleted;
            }

            return m_webService;
        }
		#endregion
	}
}
