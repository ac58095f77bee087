/*
 * Keeps the personal-channel description the web service returns for the session's token, and lets
 * the user create that channel. The constructor both asks for the description and subscribes to
 * the session's token changes. Properties report null, 0 or false until a description has arrived.
 * Each success replaces the whole description and raises a change for every derived property.
 */
using System;
using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// The user's personal channel, as the platform describes it for the session's token; read
    /// again whenever the token changes.
    /// </summary>
    public class PersonalChannel : BindableObject, IPersonalChannel
    {
        private readonly ISessionManager m_sessionManager;
        /// <summary>
        /// Null until the first successful answer; a failed read leaves the previous description in
        /// place, so the properties keep their earlier values.
        /// </summary>
        private UserPersonalChannelRelatedInfo m_info;
        private bool m_isRetrievingInfo;

        public PersonalChannel(ISessionManager sessionManager)
        {
            m_sessionManager = sessionManager;
            m_sessionManager.PropertyChanged += (sender, e) =>
            {
                if (IsProperty(sender, e, "SecurityToken"))
                {
                    // Any SecurityToken change starts a request, even while another one is
                    // pending.
                    RetrieveInfo();
                }
            };
            // Subscribing before the first request means a token change that happens during it
            // still triggers a further read.
            RetrieveInfo();
        }

        public string ChannelLogoUrl { get { return m_info == null ? null : m_info.PersonalChannelLogoUrl; } }
        public bool HasPersonalChannel { get { return m_info != null && m_info.HasPersonalChannel; } }
        /// <summary>
        /// Returns 0 while no description is loaded.
        /// </summary>
        public long ChannelId { get { return m_info == null ? 0 : m_info.PersonalChannelId; } }
        public string ChannelName { get { return m_info == null ? null : m_info.PersonalChannelName; } }
        public bool CanCreate { get { return m_info != null && m_info.CanCreatePersonalChannel; } }

        public bool IsRetrievingInfo
        {
            get { return m_isRetrievingInfo; }
            private set
            {
                m_isRetrievingInfo = value;
                RaisePropertyChanged("IsRetrievingInfo");
            }
        }

        private void RetrieveInfo()
        {
            IsRetrievingInfo = true;
            WebServiceClient client = WebServiceClient.Create();
            client.GetUserPersonnalChannelRelatedInfoCompleted += (sender, e) =>
            {
                // Cleared before the result is examined, so it drops on failure as well as on
                // success.
                IsRetrievingInfo = false;
                Exception exception = ErrorHelper.GetWCFClientResultException(e);
                if (exception != null)
                {
                    if (ChannelInfoRetrievalFailed != null)
                    {
                        ChannelInfoRetrievalFailed(this, exception);
                    }
                    return;
                }
                m_info = e.Result;
                // One notification per derived property, since each reads the replaced
                // description; a failure raises none of these.
                RaisePropertyChanged("HasPersonalChannel");
                RaisePropertyChanged("CanCreate");
                RaisePropertyChanged("ChannelId");
                RaisePropertyChanged("ChannelName");
                RaisePropertyChanged("ChannelLogoUrl");
            };
            client.GetUserPersonnalChannelRelatedInfoAsync(m_sessionManager.SecurityToken);
        }

        /// <summary>
        /// Once the channel exists, its description is read again.
        /// </summary>
        public void Create(CreateChannelRequest channelInfo)
        {
            WebServiceClient client = WebServiceClient.Create();
            client.CreatePersonalChannelCompleted += (sender, e) =>
            {
                Exception exception = ErrorHelper.GetWCFClientResultException(e);
                // Fails on an exception or on a non-Ok status; on an exception handlers get NotOk,
                // otherwise the service's status with a null exception.
                if (exception != null || e.Result.OperationStatus != CreateChannelOperationStatusEnum.Ok)
                {
                    if (PersonalChannelCreationFailed != null)
                    {
                        PersonalChannelCreationFailed(this, exception != null ? CreateChannelOperationStatusEnum.NotOk : e.Result.OperationStatus, exception);
                    }
                    return;
                }
                // The refresh is only started here, so when PersonalChannelCreationCompleted is
                // raised IsRetrievingInfo is true, and the new channel's properties arrive with
                // the later property changes.
                RetrieveInfo();
                if (PersonalChannelCreationCompleted != null)
                {
                    PersonalChannelCreationCompleted(this, e.Result);
                }
            };
            client.CreatePersonalChannelAsync(channelInfo, m_sessionManager.SecurityToken);
        }

        public event PersonalChannelCreationCompletedHandler PersonalChannelCreationCompleted;
        public event PersonalChannelCreationFailedHandler PersonalChannelCreationFailed;
        public event ChannelInfoRetrievedFailedHandler ChannelInfoRetrievalFailed;
    }
}
