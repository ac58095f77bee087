/*
 * Fetches the content pool infos for a product from the web service and reports the outcome
 * through two events: ChannelListRetrieved with the returned array, or ChannelListError with an
 * exception. RetrieveChannelList starts the asynchronous call and sends any exception thrown while
 * starting it to the error event, while the completion handler classifies the reply. One client is
 * created on first use and reused for every later request.
 */
using Renmevik.LibraryCore.WebServices;

using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;
using System.ServiceModel;
using System;
using System.Linq;
using System.ComponentModel;

namespace Renmevik.Model.WebSession
{
	/// <summary>
	/// Retrieves Channel Lists data from Product Infos
	/// </summary>
	public class ProductToChannelListDataRetriever : IProductToChannelListDataRetriever
	{
		public ProductToChannelListDataRetriever()
		{
		}

		public event ChannelListForProductRetrievedHandler ChannelListRetrieved;
		public event DataAccessorErrorHandler ChannelListError;

		/// <summary>
		///     Request channel infos from the server.
		/// </summary>
		public void RetrieveChannelList(ProductInfo productInfo, ISessionManager sessionManager)
		{
			try
			{
				if (sessionManager == null)
				{
					throw new ArgumentNullException("Cannot RetrieveChannelList with null sessionManager in ProductToChannelListDataRetriever");
				}

				// The result arrives later through OnGetChannelListForProductCompleted, not
				// through this method's return.
				GetInnerWebServiceInstance().GetChannelListForProductAsync(productInfo, sessionManager.SecurityToken);
			}
			catch (Exception e)
			{
		        	NotifyChannelListRetrieverError(e);
			}
		}

		private void NotifyChannelListRetrieverError(Exception ex)
		{
			// With no subscriber the error is dropped.
			if (ChannelListError != null)
			{
                ChannelListError(ex);
			}
		}

		private WebServiceClient GetInnerWebServiceInstance()
		{
			if (m_webService == null)
			{
				// The completion handler is attached only here, at creation, so repeated requests
				// do not attach it again.
				m_webService = WebServiceClient.Create();
				m_webService.GetChannelListForProductCompleted += OnGetChannelListForProductCompleted;
			}
			return m_webService;
		}

		/// <summary>
		/// Wcf Content Pool Info callback
		/// </summary>
		private void OnGetChannelListForProductCompleted(object sender, AsyncCompletedEventArgs<MDContentPoolInfo[]> e)
		{
			var error = ErrorHelper.GetWCFClientResultException(e);

			if (error != null)
			{
				NotifyChannelListRetrieverError(new DataRetrieverException("An error occured while attempting to retrieve the channel list. " + error.Message, error));
			}
			else
			{
				// A reply with no error but a null array is still reported as an error rather than
				// as an empty list.
				if (e.Result == null)
				{
					NotifyChannelListRetrieverError(new DataRetrieverException("An error occured while attempting to retrieve the channel list. Returned result is null"));
				}
				else
				{
					if (ChannelListRetrieved != null)
					{
						ChannelListRetrieved(e.Result);
					}
				}
			}
		}

		WebServiceClient m_webService = null;
	}
}
