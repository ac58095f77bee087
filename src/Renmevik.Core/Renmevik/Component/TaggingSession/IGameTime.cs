/*
 * Snapshot of one game time: its id, direction, frequency, state and recorded points.
 */
using System.Collections.Generic;

namespace Renmevik.Component.TaggingSession
{
    public interface IGameTime
    {
        string Id { get; }

        GameTimeType Type { get; }

        List<IGameTimePoint> GameTimePoints { get; }

        long Frequency { get; }

        GameTimeState State { get; }
    }
}
