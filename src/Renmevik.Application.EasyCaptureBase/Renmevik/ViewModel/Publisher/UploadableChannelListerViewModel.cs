/*
 * Fetches the channels the user can upload documents to and wraps each one in an
 * UploadableChannelViewModel sharing this session context. RetrieveChannelList attaches handlers
 * to a fresh retriever before starting it. The success handler builds the list, may add the trial
 * entry, optionally starts each channel's collection retrieval, then publishes the list. An error
 * clears only the busy flag. SelectedChannelId picks among the most recently published list.
 */
using System;
using System.Collections.Generic;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Publisher
{
	/// <summary>
	/// Lists the channels the user can upload documents to, through the context's channel list
	/// retriever.
	/// </summary>
	public class UploadableChannelListerViewModel : BindableObject, IUploadableChannelListerViewModel
	{
		/// <summary>
		/// Id of the trial channel entry, which stands for no channel of the platform.
		/// </summary>
		public const long TrialProxyChannelId = -1;

		private readonly ISessionContext m_sessionContext;
		private List<IUploadableChannelViewModel> m_channels;
		private bool m_isRetrievingData;
		private IUploadableChannelViewModel m_selectedChannel;

		public UploadableChannelListerViewModel(ISessionContext sessionContext)
		{
			m_sessionContext = Guard.ArgumentNull("sessionContext", sessionContext);
			// Collection retrieval is chained by default. A caller must clear it to fetch only the
			// destination channel's collections.
			ChainCollectionRetrieval = true;
		}

		public IList<IUploadableChannelViewModel> UploadableChannelList
		{
			get { return m_channels; }
		}

		public bool IsRetrievingData
		{
			get { return m_isRetrievingData; }
			private set
			{
				if (m_isRetrievingData == value)
					return;
				m_isRetrievingData = value;
				RaisePropertyChanged("IsRetrievingData");
			}
		}

		public bool ListTrialChannel { get; set; }

		public bool ChainCollectionRetrieval { get; set; }

		public void RetrieveChannelList()
		{
			// A call during a running retrieval is ignored, so no second set of handlers is
			// attached.
			if (IsRetrievingData)
				return;

			IsRetrievingData = true;
			// A new retriever per call, with its own handlers, so answers from different calls do
			// not share state.
			IChannelListDataRetriever retriever = m_sessionContext.LibraryDataRetrieverFactory.CreateChannelListDataRetriever();
			retriever.ChannelListRetrieved += delegate(IEnumerable<ContentPoolShortInfo> channelInfoList)
			{
				var channels = new List<IUploadableChannelViewModel>();
				foreach (ContentPoolShortInfo channelInfo in channelInfoList)
				{
					channels.Add(new UploadableChannelViewModel(channelInfo.Id, channelInfo.Name, false, m_sessionContext));
				}
				// The trial entry, with id -1, appears only when the platform returns no channel
				// and ListTrialChannel is set.
				if (channels.Count == 0 && ListTrialChannel)
				{
					channels.Add(new UploadableChannelViewModel(TrialProxyChannelId, EasyCaptureStrings.IDS_CREATE_CHANNEL_TITLE, true, m_sessionContext));
				}
				// Collection retrievals start before the list is published. A destination chosen
				// from it may therefore already be retrieving, and its setter then does not
				// request again.
				if (ChainCollectionRetrieval)
				{
					foreach (IUploadableChannelViewModel channel in channels)
					{
						if (channel.UploadableCollectionListViewModel != null)
						{
							channel.UploadableCollectionListViewModel.RetrieveCollectionList();
						}
					}
				}
				// The list is replaced as a whole. The busy flag is cleared before the event, so
				// handlers reacting to the new list see IsRetrievingData false.
				m_channels = channels;
				IsRetrievingData = false;
				RaisePropertyChanged("UploadableChannelList");
			};
			retriever.ChannelListError += delegate(Exception exception)
			{
				// On error, the previous list stays, no list event is raised and the exception is
				// not kept, so the caller may retry.
				IsRetrievingData = false;
			};
			// The handlers are attached before this call, so an answer delivered during the call
			// is still handled.
			retriever.RetrieveChannelList(ContentPoolInfoServiceKind.DocumentUploadToChannels, m_sessionContext.SessionManager, 0, Int32.MaxValue);
		}

		public IUploadableChannelViewModel SelectedChannel
		{
			get { return m_selectedChannel; }
		}

		/// <summary>
		/// Selects the listed channel of that id; an id that is not listed clears the selection.
		/// </summary>
		public long SelectedChannelId
		{
			// -1 when nothing is selected.
			get { return m_selectedChannel != null ? m_selectedChannel.Id : -1; }
			set
			{
				// Before any list arrives, every id clears the selection. Example: list [3, 7]
				// with value 7 selects entry 7, while value 9 sets it to null and raises
				// SelectedChannel.
				IUploadableChannelViewModel channel = m_channels != null ? m_channels.Find(x => x.Id == value) : null;
				if (m_selectedChannel == channel)
					return;
				m_selectedChannel = channel;
				RaisePropertyChanged("SelectedChannel");
			}
		}
	}
}
