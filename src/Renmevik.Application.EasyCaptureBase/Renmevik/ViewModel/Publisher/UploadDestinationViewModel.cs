/*
 * Tracks the chosen channel and collection for a publication, following the channel lister and the
 * destination channel's collection lister. When the channel list arrives, the channel with the
 * default id becomes the destination, otherwise the first one. Changing the channel clears the
 * collection, then picks the default collection from the new channel's list, now or when it
 * arrives. SetDefaultDestination only stores ids, so it must be called before the lists arrive to
 * take effect. InitPresenterContext creates the channel lister; before that, no channel can be
 * listed.
 */
using System.ComponentModel;
using System.Linq;
using Renmevik.Common;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Publisher
{
	/// <summary>
	/// Holds the destination of a publication. When the channel list arrives, the default channel
	/// (or else the first one) becomes the destination; when the destination channel's collections
	/// arrive, the default collection (or else the first one) becomes the destination collection.
	/// </summary>
	public class UploadDestinationViewModel : BindableObject, IUploadDestinationViewModel
	{
		private IUploadableChannelListerViewModel m_channelListerViewModel;
		private IUploadableChannelViewModel m_destinationChannel;
		private IUploadableCollectionViewModel m_destinationCollection;
		/// <summary>
		/// Both defaults start at -1 until SetDefaultDestination replaces them.
		/// </summary>
		private long m_defaultChannelId = -1;
		private long m_defaultCollectionId = -1;

		public UploadDestinationViewModel()
		{
		}

		public IUploadableChannelListerViewModel ChannelListerViewModel
		{
			get { return m_channelListerViewModel; }
		}

		public IUploadableChannelViewModel DestinationChannel
		{
			get { return m_destinationChannel; }
			set
			{
				// The equality check stops the reset and re-subscription below. It also ends the
				// round trip when the lister answers SelectedChannelId with SelectedChannel for
				// the same entry.
				if (m_destinationChannel == value)
					return;

				// The old channel's collection lister is unhooked, so its late list can no longer
				// set the destination collection.
				if (m_destinationChannel != null && m_destinationChannel.UploadableCollectionListViewModel != null)
				{
					m_destinationChannel.UploadableCollectionListViewModel.PropertyChanged -= OnCollectionListerPropertyChanged;
				}
				m_destinationChannel = value;
				// The channel lister shows the destination as its selected channel.
				if (m_channelListerViewModel != null && m_destinationChannel != null)
				{
					// Setting SelectedChannelId looks the id up in the lister's list. This keeps
					// the lister's selection on the destination.
					m_channelListerViewModel.SelectedChannelId = m_destinationChannel.Id;
				}
				if (m_destinationChannel != null && m_destinationChannel.UploadableCollectionListViewModel != null)
				{
					m_destinationChannel.UploadableCollectionListViewModel.PropertyChanged += OnCollectionListerPropertyChanged;
				}
				RaisePropertyChanged("DestinationChannel");

				// The collection is chosen again in the new channel, once its list is there.
				DestinationCollection = null;
				if (m_destinationChannel != null && m_destinationChannel.UploadableCollectionListViewModel != null)
				{
					IUploadableCollectionListerViewModel collectionLister = m_destinationChannel.UploadableCollectionListViewModel;
					// A list already present is used now. Otherwise a single retrieval is started,
					// unless one is already running, and OnCollectionListerPropertyChanged picks
					// the collection on arrival.
					if (collectionLister.CollectionList != null)
					{
						SelectDefaultCollection();
					}
					else if (!collectionLister.IsRetrievingData)
					{
						collectionLister.RetrieveCollectionList();
					}
				}
			}
		}

		public IUploadableCollectionViewModel DestinationCollection
		{
			get { return m_destinationCollection; }
			set
			{
				if (m_destinationCollection == value)
					return;
				m_destinationCollection = value;
				RaisePropertyChanged("DestinationCollection");
			}
		}

		public void SetDefaultDestination(long channelId, long collectionId)
		{
			// Only stored here. The ids take effect at the next SelectDefaultChannel or
			// SelectDefaultCollection.
			m_defaultChannelId = channelId;
			m_defaultCollectionId = collectionId;
		}

		public void InitPresenterContext(ISessionContext sessionContext)
		{
			// Each call replaces the lister with a new one bound to the given context, after
			// unhooking the old one.
			if (m_channelListerViewModel != null)
			{
				m_channelListerViewModel.PropertyChanged -= OnChannelListerPropertyChanged;
			}
			m_channelListerViewModel = new UploadableChannelListerViewModel(sessionContext);
			m_channelListerViewModel.PropertyChanged += OnChannelListerPropertyChanged;
			RaisePropertyChanged("ChannelListerViewModel");
		}

		private void SelectDefaultChannel()
		{
			var channels = m_channelListerViewModel.UploadableChannelList;
			if (channels == null || channels.Count == 0)
			{
				DestinationChannel = null;
				return;
			}
			// Example: channels with ids [3, 7] and default 7 select 7. Default 9 is not listed,
			// so the first entry, 3, is selected.
			DestinationChannel = channels.FirstOrDefault(x => x.Id == m_defaultChannelId) ?? channels[0];
		}

		private void SelectDefaultCollection()
		{
			// This is reached only when the destination channel has a collection lister, since
			// both callers check that first.
			var collections = m_destinationChannel.UploadableCollectionListViewModel.CollectionList;
			if (collections == null || collections.Count == 0)
			{
				DestinationCollection = null;
				return;
			}
			// The same rule as for channels: the collection with the default id if listed,
			// otherwise the first collection.
			DestinationCollection = collections.FirstOrDefault(x => x.Id == m_defaultCollectionId) ?? collections[0];
		}

		private void OnChannelListerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (IsProperty(sender, e, "UploadableChannelList"))
			{
				SelectDefaultChannel();
			}
			else if (IsProperty(sender, e, "SelectedChannel"))
			{
				// A selection made in the lister becomes the destination channel, which triggers
				// the collection choice above.
				DestinationChannel = m_channelListerViewModel.SelectedChannel;
			}
		}

		private void OnCollectionListerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A list narrowed by a search is not a new list: the chosen collection stays.
			if (IsProperty(sender, e, "CollectionList") && m_destinationCollection == null)
			{
				SelectDefaultCollection();
			}
		}
	}
}
