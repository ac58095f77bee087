/*
 * Reads and caches one channel's status from the web service, and asks the service to create
 * collections and personal accesses in that channel, reporting each outcome only through events.
 * Every request builds its own WebServiceClient, subscribes to its completed event before starting
 * the call, and sends the session manager's security token as it stands at that moment. The cached
 * status and the in-progress flag are the only state kept between calls; the create methods keep
 * none, so several may run at once.
 */
using System;
using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// One channel of the user: its status (read on first use and after Reset) and the creation of
    /// collections and personal accesses in it.
    /// </summary>
    public class ChannelManager : BindableObject, IChannelManager
    {
        private readonly long m_channelId;
        private readonly ISessionManager m_sessionManager;
        private ChannelStatus m_channelStatus;
        /// <summary>
        /// Stops a read of ChannelStatus from starting a second request while one is pending; it is
        /// cleared when the answer arrives, whether it succeeded or failed.
        /// </summary>
        private bool m_isRetrievingStatus;

        public ChannelManager(long channelId, ISessionManager sessionManager)
        {
            m_channelId = channelId;
            m_sessionManager = sessionManager;
        }

        public long ChannelId
        {
            get { return m_channelId; }
        }

        /// <summary>
        /// Null until the service has answered; reading it starts the request, whose answer raises
        /// PropertyChanged("ChannelStatus") and ChannelStatusRetrieveCompleted.
        /// </summary>
        public ChannelStatus ChannelStatus
        {
            get
            {
                // After a failed request the status is still null and the flag is cleared, so the
                // next read asks the service again.
                if (m_channelStatus == null && !m_isRetrievingStatus)
                {
                    RetrieveStatus();
                }
                return m_channelStatus;
            }
        }

        public void Reset()
        {
            // No request starts here; the next read of ChannelStatus, such as a binding answering
            // this notification, fetches it anew.
            m_channelStatus = null;
            RaisePropertyChanged("ChannelStatus");
        }

        private void RetrieveStatus()
        {
            m_isRetrievingStatus = true;
            WebServiceClient client = WebServiceClient.Create();
            client.GetChannelStatusCompleted += (sender, e) =>
            {
                // Cleared first, so the flag is false whichever way the answer turns out and a
                // later read can retry.
                m_isRetrievingStatus = false;
                Exception exception = ErrorHelper.GetWCFClientResultException(e);
                if (exception != null)
                {
                    if (ChannelStatusRetrieveFailed != null)
                    {
                        ChannelStatusRetrieveFailed(this, exception);
                    }
                    return;
                }
                m_channelStatus = e.Result;
                RaisePropertyChanged("ChannelStatus");
                if (ChannelStatusRetrieveCompleted != null)
                {
                    ChannelStatusRetrieveCompleted(this, m_channelStatus);
                }
            };
            client.GetChannelStatusAsync(m_channelId, m_sessionManager.SecurityToken);
        }

        public void CreateCollection(CreateCollectionRequest collectionInfo)
        {
            WebServiceClient client = WebServiceClient.Create();
            client.CreateCollectionCompleted += (sender, e) =>
            {
                Exception exception = ErrorHelper.GetWCFClientResultException(e);
                // A call fails in two ways: the transport or service raised an exception, or the
                // service answered with a status other than Ok. The || keeps e.Result from being
                // read when there is an exception.
                if (exception != null || e.Result.OperationStatus != CreateCollectionOperationStatusEnum.Ok)
                {
                    if (CollectionCreationFailed != null)
                    {
                        // Example: on an exception, handlers get NotOk and the exception; on an
                        // answer with a non-Ok status, they get that status and a null exception.
                        CollectionCreationFailed(this, exception != null ? CreateCollectionOperationStatusEnum.NotOk : e.Result.OperationStatus, exception);
                    }
                    return;
                }
                if (CollectionCreationCompleted != null)
                {
                    CollectionCreationCompleted(this, e.Result);
                }
            };
            client.CreateCollectionAsync(collectionInfo, m_sessionManager.SecurityToken);
        }

        public void CreatePersonalAccess(CreatePersonalAccessRequest personalAccessInfo)
        {
            WebServiceClient client = WebServiceClient.Create();
            client.CreatePersonalAccessCompleted += (sender, e) =>
            {
                Exception exception = ErrorHelper.GetWCFClientResultException(e);
                // Same two-way failure test as for collections, using the personal-access status
                // enum.
                if (exception != null || e.Result.OperationStatus != CreatePersonalAccessOperationStatusEnum.Ok)
                {
                    if (PersonalAccessCreationFailed != null)
                    {
                        PersonalAccessCreationFailed(this, exception != null ? CreatePersonalAccessOperationStatusEnum.NotOk : e.Result.OperationStatus, exception);
                    }
                    return;
                }
                if (PersonalAccessCreationCompleted != null)
                {
                    PersonalAccessCreationCompleted(this, e.Result);
                }
            };
            client.CreatePersonalAccessAsync(personalAccessInfo, m_sessionManager.SecurityToken);
        }

        public event CollectionCreationCompletedHandler CollectionCreationCompleted;
        public event CollectionCreationFailedHandler CollectionCreationFailed;
        public event PersonalAccessCreationCompletedHandler PersonalAccessCreationCompleted;
        public event PersonalAccessCreationFailedHandler PersonalAccessCreationFailed;
        public event ChannelStatusRetrieveCompletedHandler ChannelStatusRetrieveCompleted;
        public event ChannelStatusRetrieveFailedHandler ChannelStatusRetrieveFailed;
    }
}
