/*
 * Presents the status of one channel, as reported by an IChannelManager, as bindable values, and
 * forwards refresh and collection-creation requests to that manager. Every getter reads the
 * manager's current ChannelStatus and falls back to a neutral value while it is null. When the
 * manager reports a new ChannelStatus, the dependent property names are raised again so bindings
 * re-read them. A failed status retrieval arrives through a separate event and is exposed as
 * Error.
 */
using System;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Publisher
{
	/// <summary>
	/// Shows the status of one channel from its channel manager. Reading a value starts the
	/// retrieval of the status when it is not known yet; every value is raised again when it
	/// arrives.
	/// </summary>
	public class ChannelManagerViewModel : BindableObject, IChannelManagerViewModel
	{
		private readonly IChannelManager m_channelManager;

		public ChannelManagerViewModel(IChannelManager channelManager)
		{
			// Guard.ArgumentNull returns the argument, and that value is kept as the only source
			// of every status value below.
			m_channelManager = Guard.ArgumentNull("channelManager", channelManager);
			m_channelManager.PropertyChanged += OnChannelManagerPropertyChanged;
			m_channelManager.ChannelStatusRetrieveFailed += OnChannelStatusRetrieveFailed;
		}

		public ChannelStatusStateEnum ChannelStatus
		{
			get
			{
				ChannelStatus status = m_channelManager.ChannelStatus;
				// An unknown status reads as ChannelIsOk. CanUploadTo still stays false until the
				// status arrives, so a publication is not allowed early.
				return status != null ? status.State : ChannelStatusStateEnum.ChannelIsOk;
			}
		}

		public bool CanUploadTo
		{
			get
			{
				ChannelStatus status = m_channelManager.ChannelStatus;
				// All three conditions must hold: a known status with CanUpload set but a State
				// other than ChannelIsOk still refuses uploads.
				return status != null && status.CanUpload && status.State == ChannelStatusStateEnum.ChannelIsOk;
			}
		}

		public bool CanExpandQuota
		{
			get
			{
				ChannelStatus status = m_channelManager.ChannelStatus;
				return status != null && status.CanExpandQuota;
			}
		}

		public bool CanExtendValidity
		{
			get
			{
				ChannelStatus status = m_channelManager.ChannelStatus;
				return status != null && status.CanExtendValidity;
			}
		}

		public bool CanExtendFeatures
		{
			get
			{
				ChannelStatus status = m_channelManager.ChannelStatus;
				return status != null && status.CanExtendFeatures;
			}
		}

		public bool CanCreateCollection
		{
			get
			{
				ChannelStatus status = m_channelManager.ChannelStatus;
				return status != null && status.CanCreateCollection;
			}
		}

		public void Refresh()
		{
			// Refresh only resets the manager. The new values reach this view model later, through
			// the manager's ChannelStatus change notification.
			m_channelManager.Reset();
		}

		private void OnChannelManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A single ChannelStatus change invalidates every value derived from it, so each
			// derived name is raised here rather than tracked one by one.
			if (IsProperty(sender, e, "ChannelStatus"))
			{
				RaisePropertyChanged("ChannelStatus");
				RaisePropertyChanged("CanUploadTo");
				RaisePropertyChanged("CanExpandQuota");
				RaisePropertyChanged("CanExtendValidity");
				RaisePropertyChanged("CanExtendFeatures");
				RaisePropertyChanged("CurrentQuotaInBytes");
				RaisePropertyChanged("ExpirationDate");
				RaisePropertyChanged("ChannelLogoUrl");
				RaisePropertyChanged("CanCreateCollection");
			}
		}

		private Exception m_error;

		/// <summary>
		/// The error of the last failed channel-status retrieval.
		/// </summary>
		public Exception Error
		{
			get { return m_error; }
			private set
			{
				m_error = value;
				RaisePropertyChanged("Error");
			}
		}

		/// <summary>
		/// The quotas in bytes, or -1 while the channel status is unknown.
		/// </summary>
		public long CurrentQuotaInBytes
		{
			get
			{
				ChannelStatus status = m_channelManager.ChannelStatus;
				// The long factors keep the product in 64 bits. For example, 4096 MB gives
				// 4294967296 bytes instead of wrapping an int. A value of -1 marks an unknown
				// status.
				return status != null ? status.CurrentQuotaInMB * 1024L * 1024L : -1L;
			}
		}

		public long MaximalQuotaInBytes
		{
			get
			{
				ChannelStatus status = m_channelManager.ChannelStatus;
				return status != null ? status.MaximalQuotaInMB * 1024L * 1024L : -1L;
			}
		}

		/// <summary>
		/// The used part of the quota in percent: above 100 the channel is over its quota.
		/// </summary>
		public double PercentQuota
		{
			// If the status is unknown, MaximalQuotaInBytes is -1, so the guard returns 0.0 and
			// never divides by it. Example: 512 MB used of 1024 MB gives 536870912 * 100.0 /
			// 1073741824 = 50.0.
			get { return MaximalQuotaInBytes > 0 ? CurrentQuotaInBytes * 100.0 / MaximalQuotaInBytes : 0.0; }
		}

		public DateTime ExpirationDate
		{
			get
			{
				ChannelStatus status = m_channelManager.ChannelStatus;
				return status != null ? status.ExpirationDate : DateTime.MinValue;
			}
		}

		public string ChannelLogoUrl
		{
			get
			{
				ChannelStatus status = m_channelManager.ChannelStatus;
				return status != null ? status.ChannelLogoUrl : null;
			}
		}

		private void OnChannelStatusRetrieveFailed(object sender, Exception exception)
		{
			// Going through the setter raises Error, so the view learns of each failure, including
			// a repeated one.
			Error = exception;
		}

		/// <summary>
		/// The same request object is reused for every CreateCollection call, so fields the caller
		/// filled in stay set between calls.
		/// </summary>
		public CreateCollectionRequest CollectionCreationInfo { get; } = new CreateCollectionRequest();

		public void CreateCollection()
		{
			// The channel id is stamped just before sending, so the request always targets this
			// manager's channel whatever the caller put there.
			CollectionCreationInfo.ChannelId = m_channelManager.ChannelId;
			m_channelManager.CreateCollection(CollectionCreationInfo);
		}
	}
}
