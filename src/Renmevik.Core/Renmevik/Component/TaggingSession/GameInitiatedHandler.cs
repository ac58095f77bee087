/*
 * Callback signature raised when a game starts, carrying its id and time.
 */
namespace Renmevik.Component.TaggingSession
{
    public delegate void GameInitiatedHandler(IGamePeriodHandler sender, string gameId, long time);
}
