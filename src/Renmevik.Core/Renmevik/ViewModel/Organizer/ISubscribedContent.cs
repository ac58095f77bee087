using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// A SubscribedContent is either a ChannelId or a CollectionId in the subscription.
    /// It holds data of just one subscribed item of type channel or collection.
    /// </summary>
    public interface ISubscribedContent
    {
        // Content properties
        long Id { get; }
        /// <summary>
        /// Name and Logo describe the channel or collection for display.
        /// </summary>
        string Name { get; }
        string Logo { get; }
        /// <summary>
        /// Expired subscriptions can remain listed, so callers should check this before browsing.
        /// </summary>
        bool HasExpired { get; }

        // Associated presenter item, kept up to date with subscription service
        IPresenterItem PresenterItem { get; }
    }
}
