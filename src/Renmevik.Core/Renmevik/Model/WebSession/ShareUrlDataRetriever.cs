/*
 * Requests a shareable URL for a content reference and reports the outcome through
 * ShareUrlRetrieved or ShareUrlRetrievalError. Both events carry the reference that was requested.
 * The reference travels with the asynchronous call, so the completion handler can match each reply
 * to its request even when several requests are pending on the one client, which is created on
 * first use.
 */
using System;
using System.ComponentModel;

using Renmevik.LibraryCore.WebServices;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;
using Renmevik.Library.Base;

namespace Renmevik.Model.WebSession
{
	class ShareUrlDataRetriever : IShareUrlDataRetriever
	{
		WebServiceClient m_webService;
		
		public event ShareUrlRetrievedHandler         ShareUrlRetrieved;
		public event ShareUrlRetrievalErrorHandler    ShareUrlRetrievalError;
		
        public ShareUrlDataRetriever()
        {
			m_webService = null;
        }
		
		public void RetrieveShareUrl(ISessionManager sessionManager, DCPReference dcpReference)
		{
            // The reference is passed as user state; the completion handler casts UserState to
            // DCPReference.
            GetInnerWebServiceInstance().GetSharedUrlAsync(dcpReference, sessionManager.SecurityToken, dcpReference);
		}

		private void NotifyShareUrlRetrieverError(Exception ex, DCPReference contentReference)
		{
			if (ShareUrlRetrievalError != null)
			{
				ShareUrlRetrievalError(ex, contentReference);
			}
		}

		private void NotifyShareUrlRetrieveCompleted(DCPReference contentReference, GetSharedUrlResult result)
		{
			if (ShareUrlRetrieved != null)
			{
				ShareUrlRetrieved(contentReference, result);
			}
		}


		#region WebService related methods
        /// <summary>
        /// Builds the client on first use and subscribes the handler once; later requests reuse the
        /// same client.
        /// </summary>
        private WebServiceClient GetInnerWebServiceInstance()
        {
            if (m_webService == null)
            {
                m_webService = WebServiceClient.Create();
                m_webService.GetSharedUrlCompleted += OnGetSharedUrlCompleted;
            }

            return m_webService;
		}
		
		/// <summary>
		/// A failed call and a null result are both reported as errors. Each is paired with the
		/// reference taken from the user state, so subscribers can tell which request failed.
		/// </summary>
		private void OnGetSharedUrlCompleted(object sender, AsyncCompletedEventArgs<GetSharedUrlResult> e)
		{
			Exception exception = ErrorHelper.GetWCFClientResultException(e);
			DCPReference contentReference = (DCPReference)e.UserState;

			if (exception != null)
			{
				NotifyShareUrlRetrieverError(new DataRetrieverException("Cannot retrieve share url", exception), contentReference);
				return;
			}

			if (e.Result == null)
			{
                NotifyShareUrlRetrieverError(new DataRetrieverException("OnGetSharedUrlCompleted : result is null"), contentReference);
				return;
			}

			NotifyShareUrlRetrieveCompleted(contentReference, e.Result);
		}
		#endregion
	}
}
