namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// SubScriptionGroup represents one category of subscribed videos.
    /// It can hold either Channel or Collection type subscribed object.
    /// </summary>
    public interface ISubscriptionGroup
    {
        /// <summary>
        /// Display name of the subscription category.
        /// </summary>
        string Name { get; }
        long Id { get; }

        // Contains either ISubscribedChannel or ISubscribedCollection.
        ISubscribedContent[] Subscriptions { get; }
    }
}
