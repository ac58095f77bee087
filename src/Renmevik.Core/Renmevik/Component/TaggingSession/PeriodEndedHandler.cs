/*
 * Callback signature raised when a period ends, with its id and time.
 */
namespace Renmevik.Component.TaggingSession
{
    public delegate void PeriodEndedHandler(IGamePeriodHandler sender, IPeriodId periodId, long time);
}
