using System.Collections.Generic;
using System.ComponentModel;

namespace Renmevik.ViewModel.Publisher
{
	/// <summary>
	/// The channels the user can publish documents to.
	/// </summary>
	public interface IUploadableChannelListerViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Null until the list is retrieved.
		/// </summary>
		IList<IUploadableChannelViewModel> UploadableChannelList { get; }

		bool IsRetrievingData { get; }

		/// <summary>
		/// When set, a user with no upload channel gets the trial channel entry (IsTrialProxy).
		/// </summary>
		bool ListTrialChannel { get; set; }

		/// <summary>
		/// When set, the collections of every listed channel are retrieved with the channel list;
		/// otherwise only those of the destination channel are.
		/// </summary>
		bool ChainCollectionRetrieval { get; set; }

		void RetrieveChannelList();

		IUploadableChannelViewModel SelectedChannel { get; }

		long SelectedChannelId { get; set; }
	}
}
