/*
 * Rewrites a server base URL to https on port 443 and stores it in the adapter's shared static
 * setting whenever one is constructed.
 */
using Renmevik.WebService.Client.Security;
using System;
using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace Renmevik.Model.WebSession
{
	public class ServerBaseUrlSetter
	{

		public ServerBaseUrlSetter(string value)
		{
			// Any scheme or port in the input is replaced, so an http URL on port 80 becomes https
			// on 443.
			WebServiceClientRenmevikSoftwareAdapter.ServerBaseUrl = new UriBuilder(value)
			{				 
				Scheme = "https"		// FORCE HTTPS
				, Port = 443			// 80 is not supported at moment
			}.ToString( );
		}
	}
}
