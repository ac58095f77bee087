/*
 * One period: its id, metadata, and cue-in and cue-out values.
 */
namespace Renmevik.Component.TaggingSession
{
    public interface IPeriod
    {
        IPeriodId PeriodId { get; }

        IMetadata Metadata { get; }

        long CueIn { get; }

        long CueOut { get; }
    }
}
