/*
 * The states a game time can pass through, reported by transition callbacks.
 */
namespace Renmevik.Component.TaggingSession
{
    public enum GameTimeState
    {
        Started,
        Paused,
        Resumed,
        Stopped
    }
}
