/*
 * Contract for adding, updating, removing and querying tagging events keyed by string id, with an
 * event raised for each change.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Renmevik.Component.TaggingSession
{
    public interface ITaggingEventHandler
    {
        event TaggingEventAddedHandler TaggingEventAdded;

        event TaggingEventUpdatedHandler TaggingEventUpdated;

        event TaggingEventRemovedHandler TaggingEventRemoved;

        Task<string> AddTaggingEventAsync(EventDescription eventInformation, CancellationToken cancellationToken = default);

        Task RemoveTaggingEventAsync(string eventId, CancellationToken cancellationToken = default);

        Task UpdateTaggingEventAsync(string eventId, EventDescription eventInformation, CancellationToken cancellationToken = default);

        Task<EventDescription> GetTaggingEventAsync(string eventId, CancellationToken cancellationToken = default);

        /// <summary>
        /// The bounds default to long.MinValue and long.MaxValue, so omitting both puts no limit on
        /// either end of the range.
        /// </summary>
        Task<IDictionary<string, EventDescription>> GetTaggingEventsAsync(long rangeIn = long.MinValue,
            long rangeOut = long.MaxValue, CancellationToken cancellationToken = default);
    }
}
