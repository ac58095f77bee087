/*
 * Contract for the user's own channel: read-only id, name and logo URL, with flags for existence,
 * creation permission and in-progress retrieval. Create reports through completed and failed
 * events, and failures to retrieve channel info are raised separately.
 */
using System.ComponentModel;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session
{
    public interface IPersonalChannel : INotifyPropertyChanged
    {
        string ChannelLogoUrl { get; }
        bool HasPersonalChannel { get; }
        long ChannelId { get; }
        string ChannelName { get; }
        bool CanCreate { get; }
        bool IsRetrievingInfo { get; }
        void Create(CreateChannelRequest channelInfo);

        event PersonalChannelCreationCompletedHandler PersonalChannelCreationCompleted;
        event PersonalChannelCreationFailedHandler PersonalChannelCreationFailed;

        event ChannelInfoRetrievedFailedHandler ChannelInfoRetrievalFailed;
    }
}
