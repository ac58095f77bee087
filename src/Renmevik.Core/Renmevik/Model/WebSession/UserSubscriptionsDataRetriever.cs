/*
 * Fetches subscriptions for a session through a web service client that is created on first use,
 * and reports the outcome only through events. A request starts an async call carrying the
 * session's security token. The completion handler is attached when the client is created. It
 * turns a service error or a null result into a DataRetrieverException on UserSubscriptionsError,
 * and otherwise passes the array to UserSubscriptionsRetrieved.
 */
using System;
using System.ComponentModel;

using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
	/// <summary>
	/// Fetches the current user's subscriptions, one page at a time, and raises the result or error
	/// event.
	/// </summary>
	public class UserSubscriptionsDataRetriever : IUserSubscriptionsDataRetriever
	{
		/// <summary>
		/// Stays null until the first request; GetInnerWebServiceInstance creates it and attaches
		/// the completion handler once per retriever.
		/// </summary>
		WebServiceClient		m_webService;
		
		public UserSubscriptionsDataRetriever()
		{
		}
		
		#region IUserSubscriptionsDataRetriever interface
		
		public event UserSubscriptionsRetrievedHandler UserSubscriptionsRetrieved;
		
		public event DataAccessorErrorHandler UserSubscriptionsError;
        
		public void RetrieveUserSubscriptions(ISessionManager sessionManager)
		{
			// The default is from 0 to Int32.MaxValue with no sorting, meaning every subscription
			// in one request.
			RetrieveUserSubscriptions(sessionManager, 0, Int32.MaxValue, ChannelAndCollectionAccessInfo.SortEnum.NONE);
		}
		
		public void RetrieveUserSubscriptions(ISessionManager sessionManager, int startIndex, int endIndex, ChannelAndCollectionAccessInfo.SortEnum sort)
		{
			// Exceptions thrown while starting the call, including the null check, go to
			// UserSubscriptionsError and not to the caller.
			try
			{
				if (sessionManager == null)
				{
					throw new ArgumentNullException("Cannot RetrieveUserSubscriptions with null sessionManager in UserSubscriptionsDataRetriever");
				}
				
				// The result comes later through OnGetMySubscriptionsCompleted, not as a return
				// value; startIndex and endIndex are passed on without any range check.
				GetInnerWebServiceInstance().GetMySubscriptionsAsync(startIndex, endIndex, sort, sessionManager.SecurityToken);
			}
			catch (Exception ex)
			{
				NotifyUserSubscriptionsRetrieverError(ex);
			}
		}

		private void NotifyUserSubscriptionsRetrieverError(Exception ex)
		{
			if (UserSubscriptionsError != null)
			{
				UserSubscriptionsError(ex);
			}
		}
		
        private WebServiceClient GetInnerWebServiceInstance()
        {
            if (m_webService == null)
            {
                m_webService = WebServiceClient.Create();
                m_webService.GetMySubscriptionsCompleted += OnGetMySubscriptionsCompleted;
            }

            return m_webService;
        }

        private void OnGetMySubscriptionsCompleted(object sender, AsyncCompletedEventArgs<ChannelAndCollectionAccessInfo[]> e)
        {
            Exception exception = ErrorHelper.GetWCFClientResultException(e);
            if (exception != null)
            {
                // The service message is appended to the wrapper text, and the original exception
                // is kept as the inner exception.
                NotifyUserSubscriptionsRetrieverError(new DataRetrieverException("An error occured while attempting to retrieve the user subscriptions. " + exception.Message, exception));
                return;
            }

            if (e.Result == null)
            {
                NotifyUserSubscriptionsRetrieverError(new DataRetrieverException("An error occured while attempting to retrieve the user subscriptions. Returned result is null"));
                return;
            }

            // With no subscribers, a successful result is dropped without notice.
            if (UserSubscriptionsRetrieved != null)
            {
                UserSubscriptionsRetrieved(e.Result);
            }
        }
		#endregion

		
	}
}
