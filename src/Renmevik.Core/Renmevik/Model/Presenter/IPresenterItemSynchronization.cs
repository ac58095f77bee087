using Renmevik.Library.Base;

namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// State of an item that is synchronised with a remote database.
    /// </summary>
    public interface IPresenterItemSynchronization
    {
        /// <summary>
        /// Id of the item in the remote database.
        /// </summary>
        long RemoteDBId { get; }
        long RemoteChannelId { get; }

        // Whether anything is bound/synced to a collection
        bool IsInSyncCollection { get; }
        // Whether this PresenterItem has been bound and sync at least once
        // If so, its Synchronized state is valid.
        bool HasBeenSynchronized { get; }

        /// <summary>
        /// Reference to the item on the remote side.
        /// </summary>
        DCPReference RemoteContentReference { get; }
    }
}
