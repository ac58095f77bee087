using System.ComponentModel;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Publisher
{
	/// <summary>
	/// Where documents are published: a channel of the user's upload channels and one of its
	/// collections.
	/// </summary>
	public interface IUploadDestinationViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Null until InitPresenterContext.
		/// </summary>
		IUploadableChannelListerViewModel ChannelListerViewModel { get; }

		IUploadableChannelViewModel DestinationChannel { get; set; }

		IUploadableCollectionViewModel DestinationCollection { get; set; }

		/// <summary>
		/// The channel and collection chosen when their lists arrive (-1: none, the first one is
		/// chosen).
		/// </summary>
		void SetDefaultDestination(long channelId, long collectionId);

		void InitPresenterContext(ISessionContext sessionContext);
	}
}
