using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Organizer
{
    // A SubscribedCollection defines the properties required to uniquely identify a collection.
    // For instance, the collection user ID is a requirement to browse a collection, since he exists a collection with the same ID in several channels.
    public interface ISubscribedCollection : ISubscribedContent
    {
        // ChannelId
        long ChannelId { get; }

        // PresenterItemCollection
        IPresenterItemCollection PresenterItemCollection { get; }
    }
}
