/*
 * Callback signature raised when a game ends, carrying its id and time.
 */
namespace Renmevik.Component.TaggingSession
{
    public delegate void GameEndedHandler(IGamePeriodHandler sender, string gameId, long time);
}
