/*
 * Callback signature raised when a game time is corrected, giving its new point.
 */
namespace Renmevik.Component.TaggingSession
{
    public delegate void GameTimeCorrectedHandler(IGameTimeHandler sender, string gameTimeId, IGameTimePoint newPoint);
}
