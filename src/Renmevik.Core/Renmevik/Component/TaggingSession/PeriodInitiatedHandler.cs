/*
 * Callback signature raised when a period starts, with its id and time.
 */
namespace Renmevik.Component.TaggingSession
{
    public delegate void PeriodInitiatedHandler(IGamePeriodHandler sender, IPeriodId periodId, long time);
}
