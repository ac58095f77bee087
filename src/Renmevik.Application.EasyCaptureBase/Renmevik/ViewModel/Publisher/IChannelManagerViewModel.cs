using System.ComponentModel;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.ViewModel.Publisher
{
	/// <summary>
	/// Status and rights of one upload channel, read from the channel's status on the platform.
	/// The publisher wizard refuses a publication and tells why from these values.
	/// </summary>
	public interface IChannelManagerViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// State of the channel (quota reached, validity expired, locked); ChannelIsOk until the
		/// status is known.
		/// </summary>
		ChannelStatusStateEnum ChannelStatus { get; }

		/// <summary>
		/// True when the channel's status is known, is ok and allows uploading.
		/// </summary>
		bool CanUploadTo { get; }

		bool CanExpandQuota { get; }

		bool CanExtendValidity { get; }

		bool CanExtendFeatures { get; }

		bool CanCreateCollection { get; }

		/// <summary>
		/// Reads the channel's status again (after an upload, for instance).
		/// </summary>
		void Refresh();

		System.Exception Error { get; }

		long CurrentQuotaInBytes { get; }

		long MaximalQuotaInBytes { get; }

		double PercentQuota { get; }

		System.DateTime ExpirationDate { get; }

		string ChannelLogoUrl { get; }

		/// <summary>
		/// The request CreateCollection sends to the channel; the caller fills in the name first.
		/// </summary>
		CreateCollectionRequest CollectionCreationInfo { get; }

		void CreateCollection();
	}
}
