using Renmevik.Common;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Publisher
{
	/// <summary>
	/// A channel of the user's upload channel list, with its collections and the manager of its
	/// status (made on first use, from the account manager of the context).
	/// </summary>
	public class UploadableChannelViewModel : IUploadableChannelViewModel, IChannelManagerViewModelProvider
	{
		private readonly ISessionContext m_sessionContext;
		private IChannelManagerViewModel m_channelManagerViewModel;

		public UploadableChannelViewModel(long id, string name, bool isTrialProxy, ISessionContext sessionContext)
		{
			m_sessionContext = Guard.ArgumentNull("sessionContext", sessionContext);
			Id = id;
			Name = name;
			IsTrialProxy = isTrialProxy;
			if (!isTrialProxy)
			{
				UploadableCollectionListViewModel = new UploadableCollectionListerViewModel(id, sessionContext);
			}
		}

		public long Id { get; private set; }

		public string Name { get; private set; }

		public bool IsTrialProxy { get; private set; }

		public IUploadableCollectionListerViewModel UploadableCollectionListViewModel { get; private set; }

		/// <summary>
		/// Null for the trial proxy, which has no channel on the platform yet.
		/// </summary>
		public IChannelManagerViewModel ChannelManagerViewModel
		{
			get
			{
				if (m_channelManagerViewModel == null && !IsTrialProxy)
				{
					m_channelManagerViewModel = new ChannelManagerViewModel(m_sessionContext.AccountManager.GetChannelManager(Id));
				}
				return m_channelManagerViewModel;
			}
		}
	}
}
