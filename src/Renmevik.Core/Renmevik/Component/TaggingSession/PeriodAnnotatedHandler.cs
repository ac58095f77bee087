/*
 * Callback signature raised when metadata is attached to a period.
 */
namespace Renmevik.Component.TaggingSession
{
    public delegate void PeriodAnnotatedHandler(IGamePeriodHandler sender, IPeriodId periodId, IMetadata metadata);
}
