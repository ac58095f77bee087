/*
 * Identifies a period together with the id of the game that contains it.
 */
namespace Renmevik.Component.TaggingSession
{
    public interface IPeriodId
    {
        string Id { get; }

        string ParentGameId { get; }
    }
}
