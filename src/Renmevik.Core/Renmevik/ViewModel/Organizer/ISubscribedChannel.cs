/*
 * Declares a subscribed channel, which exposes its presenter item channel and an array of
 * subscribed collections.
 */
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Organizer
{
    public interface ISubscribedChannel : ISubscribedContent
    {
        // PresenterItemChannel
        IPresenterItemChannel PresenterItemChannel { get; }

        // SubscriptionCollection
        ISubscribedCollection[] SubscribedCollections { get; }
    }
}
