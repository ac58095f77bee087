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
			m_channelManager = Guard.ArgumentNull("channelManager", channelManager);
			m_channelManager.PropertyChanged += OnChannelManagerPropertyChanged;
		}

		public ChannelStatusStateEnum ChannelStatus
		{
			get
			{
				ChannelStatus status = m_channelManager.ChannelStatus;
				return status != null ? status.State : ChannelStatusStateEnum.ChannelIsOk;
			}
		}

		public bool CanUploadTo
		{
			get
			{
				ChannelStatus status = m_channelManager.ChannelStatus;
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
			m_channelManager.Reset();
		}

		private void OnChannelManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (IsProperty(sender, e, "ChannelStatus"))
			{
				RaisePropertyChanged("ChannelStatus");
				RaisePropertyChanged("CanUploadTo");
				RaisePropertyChanged("CanExpandQuota");
				RaisePropertyChanged("CanExtendValidity");
				RaisePropertyChanged("CanExtendFeatures");
				RaisePropertyChanged("CanCreateCollection");
			}
		}
	}
}
