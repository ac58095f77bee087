/*
 * Pairs a time value with a game time value.
 */
namespace Renmevik.Component.TaggingSession
{
    public interface IGameTimePoint
    {
        long Time { get; }

        long GameTime { get; }
    }
}
