/*
 * Defines how a product's channel list is fetched: RetrieveChannelList returns nothing, so callers
 * subscribe to ChannelListRetrieved or ChannelListError first to receive the outcome.
 */
using System.Collections.Generic;

using Renmevik.LibraryCore.WebServices;
using Renmevik.DCPSecurity.Base;
using Renmevik.Component.ReporterLib;

namespace Renmevik.Model.Session
{
	/// <summary>
	/// Receives the retrieved channels as content pool info items.
	/// </summary>
	public delegate void ChannelListForProductRetrievedHandler(System.Collections.Generic.IEnumerable<MDContentPoolInfo> channelInfoList);
	
	public interface IProductToChannelListDataRetriever
	{
		void RetrieveChannelList(ProductInfo productInfo, ISessionManager sessionManager);
		event ChannelListForProductRetrievedHandler ChannelListRetrieved;
		event DataAccessorErrorHandler ChannelListError;
	}
}
