/*
 * Contract for operations on one channel, identified by ChannelId: it exposes the channel status
 * and a Reset, and it starts collection or personal-access creation. The outcomes of those
 * requests arrive through paired completed and failed events rather than through return values.
 */
using System.ComponentModel;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session
{
    public interface IChannelManager : INotifyPropertyChanged
    {
        long ChannelId { get;}
        ChannelStatus ChannelStatus { get; }
        void Reset();
        /// <summary>
        /// Returns void, so callers learn success or failure only through the creation events
        /// below.
        /// </summary>
        void CreateCollection(CreateCollectionRequest collectionInfo);
        void CreatePersonalAccess(CreatePersonalAccessRequest personalAccessInfo);

        event CollectionCreationCompletedHandler CollectionCreationCompleted;
        event CollectionCreationFailedHandler CollectionCreationFailed;
        event PersonalAccessCreationCompletedHandler PersonalAccessCreationCompleted;
        event PersonalAccessCreationFailedHandler PersonalAccessCreationFailed;
        event ChannelStatusRetrieveCompletedHandler ChannelStatusRetrieveCompleted;
        event ChannelStatusRetrieveFailedHandler ChannelStatusRetrieveFailed;
    }
}
