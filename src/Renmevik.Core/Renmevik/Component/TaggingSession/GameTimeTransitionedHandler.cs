/*
 * Callback signature reporting a game time's new state and the point where it changed.
 */
namespace Renmevik.Component.TaggingSession
{
    public delegate void GameTimeTransitionedHandler(IGameTimeHandler sender, string gameTimeId, GameTimeState newState, IGameTimePoint point);
}
