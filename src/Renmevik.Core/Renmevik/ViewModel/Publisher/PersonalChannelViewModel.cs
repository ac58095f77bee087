/*
 * Exposes a personal channel to the view and surfaces the channel's creation failures through the
 * Error property. The constructor subscribes to the channel's failure event and DisposeDerived
 * unsubscribes, which releases the channel's reference to this view model. Each failure replaces
 * Error and raises PropertyChanged for it.
 */
using System;

using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Publisher
{
    /// <summary>
    /// Wraps the account manager's personal channel; a failed creation is kept in Error, as a
    /// ChannelCreationException when the service gave only a status.
    /// </summary>
    public class PersonalChannelViewModel : DisposableViewModelBase, IPersonalChannelViewModel
    {
        private IPersonalChannel m_personalChannel;
        private Exception m_error;

        public PersonalChannelViewModel(IPersonalChannel personalChannel)
        {
            m_personalChannel = Guard.ArgumentNull("PersonalChannel", personalChannel);
            m_personalChannel.PersonalChannelCreationFailed += OnPersonalChannelCreationFailed;
        }

        protected override void DisposeDerived()
        {
            m_personalChannel.PersonalChannelCreationFailed -= OnPersonalChannelCreationFailed;
            base.DisposeDerived();
        }

        public IPersonalChannel PersonalChannel
        {
            get { return m_personalChannel; }
        }

        public Exception Error
        {
            get { return m_error; }
            private set
            {
                m_error = value;
                RaisePropertyChanged("Error");
            }
        }

        private void OnPersonalChannelCreationFailed(object sender, CreateChannelOperationStatusEnum status, Exception exception)
        {
            // A failure reported without an exception still sets Error to a non-null value built
            // from the status. A later failure overwrites an earlier one.
            Error = exception ?? new ChannelCreationException(status);
        }
    }
}
