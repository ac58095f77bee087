/*
 * Runs the startup sequence of login, then channel list, then channel choice. The constructor
 * builds the login, error and channel selection view models and subscribes to login changes and
 * channel selection property changes. Start opens the login view, and a login change triggers
 * channel list retrieval. When the channel list changes, the login view is hidden and the channel
 * selection view shown. Picking a non-null channel raises ChannelSelected with its Id and sets
 * IsChannelSelected.
 */
using System;
using System.ComponentModel;

using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Presenter
{
    /// <summary>
    /// Receives the Id of the selected channel's IPresenterItemChannel.
    /// </summary>
    public delegate void ChannelSelectedHandler(long channelId);

    public interface IStartupViewModel : IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Occures when a channel was selected in the channel list
        /// </summary>
        event ChannelSelectedHandler ChannelSelected;

        /// <summary>
        /// The login view model
        /// </summary>
        ILoginViewModel LoginViewModel { get; }

        /// <summary>
        /// The error view model
        /// </summary>
        IErrorViewModel ErrorViewModel { get; }

        /// <summary>
        /// The view model of the channel selection view
        /// </summary>
        IChannelSelectionViewModel ChannelSelectionViewModel { get; }

        /// <summary>
        /// Indicates if a channel was selected
        /// </summary>
        bool IsChannelSelected { get; }

        /// <summary>
        /// Start method
        /// </summary>
        void Start();
    }

    public class StartupViewModel : DisposableViewModelBase, IStartupViewModel
    {
        #region Private fields

        IPresenterContext m_presenterContext;
        /// <summary>
        /// The login view model
        /// </summary>
        ILoginViewModel m_loginViewModel;

        IErrorViewModel m_errorViewModel;

        IChannelSelectionViewModel m_channelSelectionViewModel;

        /// <summary>
        /// Starts false and is only ever set to true, in the SelectedChannel branch of the property
        /// changed handler; nothing resets it.
        /// </summary>
        bool m_isChannelSelected = false;

        #endregion

        #region Events

        public event ChannelSelectedHandler ChannelSelected;

        #endregion

        #region Ctor and Init

        public StartupViewModel(IPresenterContext presenterContext, IPresenterItemChannelListDataRetriever channelListDataRetriever)
        {
            m_presenterContext = presenterContext;

            m_loginViewModel = new LoginViewModel(presenterContext);
            m_loginViewModel.HasRememberLogin = true;
            m_loginViewModel.LoginChanged += new LoginEventHandler(m_loginViewModel_LoginChanged);

            m_errorViewModel = new ErrorViewModel();

            m_channelSelectionViewModel = new ChannelSelectionViewModel(presenterContext, channelListDataRetriever);
            // Stays hidden until a ChannelList change arrives, at which point the handler below
            // swaps it in place of the login view.
            m_channelSelectionViewModel.IsVisible = false;
            m_channelSelectionViewModel.PropertyChanged += new PropertyChangedEventHandler(m_channelSelectionViewModel_PropertyChanged);
        }

        #endregion

        #region Dispose

        protected override void DisposeDerived()
        {
            // Unsubscribing with a new delegate instance works because delegates compare equal
            // when target and method match.
            m_loginViewModel.LoginChanged -= new LoginEventHandler(m_loginViewModel_LoginChanged);

            m_channelSelectionViewModel.PropertyChanged -= new PropertyChangedEventHandler(m_channelSelectionViewModel_PropertyChanged);


            // The login and channel selection view models are disposed after their handlers are
            // removed; the error view model is not disposed here.
            m_loginViewModel.Dispose();
            m_channelSelectionViewModel.Dispose();

            base.DisposeDerived();
        }

        #endregion

        #region Public Properties

        public ILoginViewModel LoginViewModel
        {
            get { return m_loginViewModel; }
        }

        public IErrorViewModel ErrorViewModel
        {
            get { return m_errorViewModel; }
        }

        /// <summary>
        /// Gets the channel selection view model
        /// </summary>
        public IChannelSelectionViewModel ChannelSelectionViewModel
        {
            get { return m_channelSelectionViewModel; }
        }


        /// <summary>
        /// Indicates if a channel was selected
        /// </summary>
        public bool IsChannelSelected
        {
            get { return m_isChannelSelected; }
            private set
            {
                m_isChannelSelected = value;
                RaisePropertyChanged("IsChannelSelected");
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Start method
        /// </summary>
        public void Start()
        {
            // Only shows the login view; the channel list is not fetched until LoginChanged fires.
            m_loginViewModel.Open();
        }

        #endregion

        #region Event Handlers

        void m_loginViewModel_LoginChanged(object sender, string newSecurityToken)
        {
            // The new security token is not used here; the retrieval's result is handled through
            // the ChannelList branch of the property changed handler.
            m_channelSelectionViewModel.RetrieveChannelList();
        }

        void m_channelSelectionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if( sender.IsProperty(e, "ChannelList") )
            {
                // Hiding login and showing channel selection together keeps only one of the two
                // views visible after the list arrives.
                m_loginViewModel.IsVisible = false;
                m_channelSelectionViewModel.IsVisible = true;
            }
            else if( sender.IsProperty(e, "SelectedChannel") && m_channelSelectionViewModel.SelectedChannel != null )
            {
                // With no subscriber, the selection is ignored and IsChannelSelected stays false,
                // so a later selection can still raise the event.
                if( ChannelSelected != null )
                {
                    IPresenterItemChannel channel = m_channelSelectionViewModel.SelectedChannel.Channel;
                    ChannelSelected( channel.Id );
                    IsChannelSelected = true;
                }
            }
        }

        #endregion
    }
}
