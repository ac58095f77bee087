/*
 * Exposes the service's interface version and the client's own interface version through a single
 * shared instance. Reading ServiceVersion returns the cached value, or null while the version is
 * unknown, and starts one asynchronous fetch if none is running. When the fetch succeeds, the
 * version is cached and WebServicePropertiesRetrieved fires. On failure the error event fires, and
 * the next read of ServiceVersion starts a new fetch.
 */
using System;
using System.ComponentModel;

using Renmevik.Library.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
	public class WebServicePropertiesRetriever : IWebServicePropertiesRetriever
	{
		private Version m_version;
		private static WebServicePropertiesRetriever m_webServicePropertiesRetriever;
		private bool m_isRetrievingVersion;

		private WebServicePropertiesRetriever()
		{
		}

		/// <summary>
		/// Returns the same instance on every call after the first, so all callers share the cached
		/// version.
		/// </summary>
		public static WebServicePropertiesRetriever Create()
		{
			if (m_webServicePropertiesRetriever == null)
			{
				m_webServicePropertiesRetriever = new WebServicePropertiesRetriever();
			}

			return m_webServicePropertiesRetriever;
		}

		public Version ServiceVersion
		{
			get
			{
				if (this.GetVersion())
				{
					return m_version;
				}
				else
				{
					return null;
				}
			}
		}

		public Version ClientVersion
		{
			get
			{
				return new Version(WebServiceClient.InterfaceVersion); 
			}
		}
		
		public event WebServicePropertiesRetrieveErrorHandler WebServicePropertiesRetrieveError;
		public event WebServicePropertiesRetrievedHandler     WebServicePropertiesRetrieved;

		private bool GetVersion()
		{
			if (m_version != null)
			{
				return true;
			}
			else
			{
				if (m_isRetrievingVersion)
				{
					return false;
				}
				else
				{
					// A new client is created for each fetch, and the completion handler is
					// subscribed to that client only.
					WebServiceClient webServiceClient = WebServiceClient.Create();
					webServiceClient.GetWebServiceVersionCompleted += OnGetWebServiceVersionCompleted;
					m_isRetrievingVersion = true;
					webServiceClient.GetWebServiceVersionAsync();
					return false;
				}
			}
		}

		private void OnGetWebServiceVersionCompleted(object sender, AsyncCompletedEventArgs<string> e)
		{
			m_isRetrievingVersion = false;
			if (e.Error == null)
			{
				m_version = new Version(e.Result);

				if (WebServicePropertiesRetrieved != null)
				{
					WebServicePropertiesRetrieved(m_version, e.UserState as QueryToken);
				}
			}
			else
			{
				if (WebServicePropertiesRetrieveError != null)
				{
					Exception exception = ErrorHelper.GetWCFClientResultException(e);
					WebServicePropertiesRetrieveError(exception);
				}
			}
		}
	}
}
