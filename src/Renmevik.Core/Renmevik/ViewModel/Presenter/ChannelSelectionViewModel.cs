/*
 * Loads a list of presenter item channels through a retriever and exposes it, together with a
 * selected channel and a visibility flag, as bindable properties. A caller invokes
 * RetrieveChannelList, which hands the context's session manager to the retriever. The list comes
 * back later through a retriever event, whose handler refills one shared observable collection.
 * Event subscriptions made in the constructor are removed on dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Presenter
{
    public class ChannelSelectionViewModel : DisposableViewModelBase, IChannelSelectionViewModel
    {
        ObservableCollection<IPresenterItemChannelViewModel> m_channelList;
        IPresenterItemChannelViewModel m_selectedChannel;
        IPresenterContext m_presenterContext;
        IPresenterItemChannelListDataRetriever m_channelListDataRetriever;
        bool m_isVisible;
        public ChannelSelectionViewModel(IPresenterContext presenterContext, IPresenterItemChannelListDataRetriever channelListDataRetriever)
        {
            m_presenterContext = presenterContext;
            m_channelListDataRetriever = channelListDataRetriever;

            // The retriever holds references to these handlers until DisposeDerived unsubscribes
            // them, so disposal is needed to release this view model from the retriever.
            m_channelListDataRetriever.ManageablePresenterItemChannelListRetrieved += m_channelListDataRetriever_ManageablePresenterItemChannelListRetrieved;
            m_channelListDataRetriever.PresenterItemChannelListDataRetrieverError += m_channelListDataRetriever_PresenterItemChannelListDataRetrieverError;

            // Created once and never replaced; refreshes clear and refill this same instance.
            m_channelList = new ObservableCollection<IPresenterItemChannelViewModel>();
        }

        protected override void DisposeDerived()
        {
            m_channelListDataRetriever.ManageablePresenterItemChannelListRetrieved -= m_channelListDataRetriever_ManageablePresenterItemChannelListRetrieved;
            m_channelListDataRetriever.PresenterItemChannelListDataRetrieverError -= m_channelListDataRetriever_PresenterItemChannelListDataRetrieverError;

            base.DisposeDerived();
        }

        public bool IsVisible
        {
            get { return m_isVisible; }
            // Raises the change notification on every set, even when the value is unchanged.
            set { m_isVisible = value; RaisePropertyChanged("IsVisible"); }
        }
        #region IChannelSelectionViewModel Members

        public ObservableCollection<IPresenterItemChannelViewModel> ChannelList
        {
            get
            {
                return m_channelList;
            }
        }

        public IPresenterItemChannelViewModel SelectedChannel
        {
            get
            {
                return m_selectedChannel;
            }
            set
            {
                // Not cleared when the list is refilled, so it may refer to an item no longer in
                // ChannelList.
                m_selectedChannel = value;
                RaisePropertyChanged("SelectedChannel");
            }
        }
        #endregion

        public void RetrieveChannelList()
        {
            // Returns nothing; the result arrives through the
            // ManageablePresenterItemChannelListRetrieved handler.
            m_channelListDataRetriever.RetrieveManageablePresenterItemChannelList(m_presenterContext.SessionManager, null);
        }
        void m_channelListDataRetriever_ManageablePresenterItemChannelListRetrieved(IEnumerable<IPresenterItemChannel> presenterItemChannelList, QueryToken queryToken)
        {
            // Replaces the whole contents, so repeated retrievals do not accumulate duplicates.
            m_channelList.Clear();
            foreach (IPresenterItemChannel presenterItemChannel in presenterItemChannelList)
            {
                IPresenterItemChannelViewModel channel = presenterItemChannel.Extension as IPresenterItemChannelViewModel;
                m_channelList.Add(channel);
            }
            RaisePropertyChanged("ChannelList");
        }

        void m_channelListDataRetriever_PresenterItemChannelListDataRetrieverError(Exception exception)
        {
        }
    }

    public interface IChannelSelectionViewModel : IDisposable, INotifyPropertyChanged
    {
        bool IsVisible { get; set; }
        ObservableCollection<IPresenterItemChannelViewModel> ChannelList { get; }
        IPresenterItemChannelViewModel SelectedChannel { get; set; }

        void RetrieveChannelList();
    }
}
