/*
 * Says whether a game time counts up or counts down.
 */
namespace Renmevik.Component.TaggingSession
{
    public enum GameTimeType
    {
        CountUp,
        CountDown
    }
}
