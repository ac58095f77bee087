/*
 * Contract for starting, ending and annotating games and the periods inside them, with an event
 * for each of those changes. Games are addressed by string ids, and periods by IPeriodId values
 * that also name their parent game.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Renmevik.Component.TaggingSession
{
    public interface IGamePeriodHandler
    {
        event GameInitiatedHandler GameInitiated;

        event GameEndedHandler GameEnded;

        event GameAnnotatedHandler GameAnnotated;

        event PeriodInitiatedHandler PeriodInitiated;

        event PeriodEndedHandler PeriodEnded;

        event PeriodAnnotatedHandler PeriodAnnotated;

        /// <summary>
        /// atTime defaults to -1 when omitted, and the call returns a string id of the kind
        /// AnnotateGameAsync and GetGameAsync take.
        /// </summary>
        Task<string> InitiateGameAsync(long atTime = -1, CancellationToken cancellationToken = default);

        /// <summary>
        /// Takes no game id, so which game ends is left to the implementation's own state.
        /// </summary>
        Task EndGameAsync(long atTime = -1, CancellationToken cancellationToken = default);

        Task AnnotateGameAsync(string gameId, IMetadata metadata, CancellationToken cancellationToken = default);

        Task<string> GetRunningGameIdAsync(CancellationToken cancellationToken = default);

        Task<IGame> GetGameAsync(string gameId, CancellationToken cancellationToken = default);

        Task<IPeriodId> InitiatePeriodAsync(long atTime = -1, CancellationToken cancellationToken = default);

        Task EndPeriodAsync(long atTime = -1, CancellationToken cancellationToken = default);

        Task AnnotatePeriodAsync(IPeriodId periodId, IMetadata metadata, CancellationToken cancellationToken = default);

        Task<IPeriodId> GetRunningPeriodIdAsync(CancellationToken cancellationToken = default);

        Task<IPeriod> GetPeriodAsync(IPeriodId periodId, CancellationToken cancellationToken = default);
    }
}
