/*
 * Requests one page of content pool summaries from the web service and reports the outcome through
 * two events. RetrieveChannelList starts an asynchronous paged call. The client's completion
 * handler later raises ChannelListRetrieved with the returned array, or raises ChannelListError
 * when the call failed or returned null. Exceptions thrown while starting the request, including
 * the one for a null session manager, also go to ChannelListError instead of reaching the caller.
 */
using System;
using System.ComponentModel;

using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
	public class ChannelListDataRetriever : IChannelListDataRetriever
	{
		/// <summary>
		/// GetInnerWebServiceInstance creates this on first use and then reuses it, so the
		/// completion handler is attached exactly once per instance.
		/// </summary>
		WebServiceClient		m_webService;
		public ChannelListDataRetriever()
		{
			m_webService = null;
		}

		#region IChannelListDataRetriever interface
		public event ChannelListRetrievedHandler ChannelListRetrieved;
		
		public event DataAccessorErrorHandler ChannelListError;
		
		public void RetrieveChannelList(ContentPoolInfoServiceKind kind, ISessionManager sessionManager, long startIndex, long endIndex)
		{
			try
			{
				if (sessionManager == null)
				{
					throw new ArgumentNullException("Cannot RetrieveUploadableChannelCollectionInfo with null sessionManager in ChannelListDataRetriever");
				}
				// Indices are narrowed to int for the service call. The result comes back later in
				// OnGetContentPoolInfoListWithPagingCompleted, not as a return value.
				GetInnerWebServiceInstance().GetContentPoolInfoListWithPagingAsync(kind, (int)startIndex, (int)endIndex, sessionManager.SecurityToken);
			}
			catch (Exception ex)
			{
				NotifyChannelListRetrieverError(ex);
			}
		}
		
		private void OnGetContentPoolInfoListWithPagingCompleted(object sender, AsyncCompletedEventArgs<ContentPoolShortInfo[]> e)
		{
			Exception exception = ErrorHelper.GetWCFClientResultException(e);
			
			if (exception != null)
			{
				NotifyChannelListRetrieverError(new DataRetrieverException ("An error occured while attempting to retrieve the channel list. " + exception.Message, exception));
				return;
			}
			
			// A call that succeeds but returns no array is still reported as an error, so
			// ChannelListRetrieved subscribers never receive null.
			if (e.Result == null)
			{
				NotifyChannelListRetrieverError(new DataRetrieverException ("An error occured while attempting to retrieve the channel list. Returned result is null"));
				return;
			}
			
			if (this.ChannelListRetrieved != null)
			{
				ChannelListRetrieved(e.Result);
			}
		}
		
		private void NotifyChannelListRetrieverError(Exception ex)
		{
			if (ChannelListError != null)
			{
				ChannelListError(ex);
			}
		}
		
        private WebServiceClient GetInnerWebServiceInstance()
        {
            if (m_webService == null)
            {
                m_webService = WebServiceClient.Create();
                m_webService.GetContentPoolInfoListWithPagingCompleted += OnGetContentPoolInfoListWithPagingCompleted;
            }

            return m_webService;
        }
		#endregion
	}
}
