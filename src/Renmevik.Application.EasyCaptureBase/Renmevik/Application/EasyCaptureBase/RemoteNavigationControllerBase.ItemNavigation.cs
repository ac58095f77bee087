using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Model.Presenter;

namespace Renmevik.Application.EasyCaptureBase
{
	public partial class RemoteNavigationControllerBase
	{
		/// <summary>
		/// Browses the videos of a channel, or of a collection in its channel, from the start of
		/// a new search (no filter, default sorting). Without a channel or collection the videos of
		/// the current channel are all listed, from its root.
		/// </summary>
		public virtual void NavigateForward(IPresenterItem channelOrCollection)
		{
			IContentContext contentContext;
			long poolId;
			SearchContext searchContext = new SearchContext(new SortingContextFactory().DefaultMatchSorting);

			if (channelOrCollection is IPresenterItemCollection)
			{
				poolId = channelOrCollection.ContentReference.PoolId;
				contentContext = new ContentContext(searchContext, true, channelOrCollection.Id);
			}
			else
			{
				poolId = (channelOrCollection is IPresenterItemChannel) ? channelOrCollection.Id : ChannelId;
				contentContext = new ContentContext(searchContext, true, null);
			}

			NavigateForward(poolId, contentContext);
		}
	}
}
