/*
 * Callback signature raised when metadata is attached to a game, identified by its id.
 */
namespace Renmevik.Component.TaggingSession
{
    public delegate void GameAnnotatedHandler(IGamePeriodHandler sender, string gameId, IMetadata metadata);
}
