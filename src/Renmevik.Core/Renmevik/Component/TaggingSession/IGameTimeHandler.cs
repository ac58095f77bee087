/*
 * Contract for moving a game time through start, pause, resume, stop and correction, with events
 * announcing state changes and corrections. Only StartGameTimeAsync returns an id, and the later
 * calls take none.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Renmevik.Component.TaggingSession
{
    public interface IGameTimeHandler
    {
        event GameTimeTransitionedHandler GameTimeTransitioned;
        
        event GameTimeCorrectedHandler GameTimeCorrected;

        Task<string> StartGameTimeAsync(GameTimeType type, long gameTimeFrequency, long time, long gameTime, CancellationToken cancellationToken = default);

        Task PauseGameTimeAsync(long time, long gameTime, CancellationToken cancellationToken = default);

        /// <summary>
        /// Takes only a time, unlike pause and stop, which also take a game time value.
        /// </summary>
        Task ResumeGameTimeAsync(long time, CancellationToken cancellationToken = default);

        Task StopGameTimeAsync(long time, long gameTime, CancellationToken cancellationToken = default);

        Task CorrectGameTimeAsync(long deltaTime, CancellationToken cancellationToken = default);

        Task<string> GetCurrentGameTimeIdAsync(CancellationToken cancellationToken = default);

        Task<IGameTime> GetGameTimeAsync(string gameTimeId, CancellationToken cancellationToken = default);
    }
}
