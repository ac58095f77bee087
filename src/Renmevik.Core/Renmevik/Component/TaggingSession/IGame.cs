/*
 * Read-only view of a game: its id, metadata, cue range and periods.
 */
using System.Collections.Generic;

namespace Renmevik.Component.TaggingSession
{
    public interface IGame
    {
        string Id { get; }

        IMetadata Metadata { get; }

        long CueIn { get; }

        long CueOut { get; }

        List<IPeriod> Periods { get; }
    }
}
