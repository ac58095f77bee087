namespace Renmevik.Publishing.MediaConversionService
{
    /// <summary>
    /// Enums
    /// </summary>

    using Renmevik.Component.Media;
    using System;

    /// <summary>
    /// Represents all the possible media types handled by Publishing.
    /// MediaType = MediaProfile * SourceComponent | ImageComponent | AudioComponent
    /// </summary>
    public enum MediaType
    {
        /// <summary>
        /// Explicit values keep the numbering stable if members are reordered; Video must stay 0 as
        /// the default of an unassigned MediaType.
        /// </summary>
        Video = 0,
        Image = 1,
        Audio = 2
    }

    /// <summary>
    /// Represents all the possible states of a job.
    /// </summary>
    public enum ConversionJobState
    {
        /// <summary>
        /// States are declared implicitly after NotReady = 0, so reordering or inserting members
        /// renumbers every later state and changes any stored or compared integer values.
        /// </summary>
        NotReady = 0,
        Pending,
        Resuming,
        Converting,
        Completed,
        Suspending,
        Suspended,
        Failed,
        Cancelling,
        Cancelled
    }

    /// <summary>
    /// Callbacks
    /// </summary>

    public delegate void JobFailedHandler(IMediaConversionJob job);

    public delegate void JobCompletedHandler(IMediaConversionJob job);

    /// <summary>
    /// The property name tells subscribers which job property changed, so they can refresh just
    /// that one.
    /// </summary>
    public delegate void JobModifiedHandler(IMediaConversionJob job, string propertyName);


    /// <summary>
    /// API to manage jobs
    /// </summary>

    public interface IMediaConversionManager
    {
        /// <summary>
        /// Setter only, so callers can supply the factory but never read it back through this
        /// interface.
        /// </summary>
        IVideoComponentFactory VideoComponentFactory
        {
            set;
        }

        /// <summary>
        /// Create a job
        /// </summary>
        /// <param name="type">The type of media components</param>
        /// <returns>A job not yet in any session</returns>
        /// <remarks>Client will call Dispose on IMediaConversionJob</remarks>
        IMediaConversionJob CreateJob(MediaType type);

        /// <summary>
        /// Get a job by its identifier
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns>null if not exist</returns>
        IMediaConversionJob GetJob(Guid identifier);

        /// <summary>
        /// Remove a job from the list
        /// </summary>
        /// <param name="identifier"></param>
        /// <remarks>If a job is already in some session, RemoveJob does nothing</remarks>
        void RemoveJob(Guid identifier);

        /// <summary>
        /// Create a job in session
        /// </summary>
        /// <param name="sessionId">Session identifier</param>
        /// <param name="type"></param>
        /// <returns>A job in that session</returns>
        IMediaConversionJob CreateJobInSession(Guid sessionId, MediaType type);

        /// <summary>
        /// Get the session of sessionId
        /// </summary>
        /// <param name="sessionId"></param>
        /// <returns>A session object</returns>
        IConversionJobSession GetJobsInSession(Guid sessionId);

        /// <summary>
        /// Remove a session of sessionIdentifier
        /// </summary>
        /// <param name="sessionIdentifier"></param>
        void RemoveJobsOfSession(Guid sessionIdentifier);
    }

    /// <summary>
    /// Basic interface for a job
    /// </summary>

    public interface IMediaConversionJob : IDisposable
    {
        /// <summary>
        /// The media type, helping UI to decide which properties to display.
        /// </summary>
        MediaType MediaType { get; }

        #region Properties

        /// <summary>
        /// Id is the key passed to GetJob and RemoveJob on the manager.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// The identifier of its session
        /// </summary>
        /// <remarks>Only public the getter</remarks>
        Guid SessionId { get; }

        string DisplayName { get; set; }

        string Description { get; set; }

        Uri Source { get; set; }

        Uri Target { get; set; }

        /// <summary>
        /// Write-only: a profile can be assigned to a job but not read back through this interface.
        /// </summary>
        IEncodingProfile EncodingProfile { set; }

        #endregion

        #region State transitions

        /// <summary>
        /// Current state of the job
        /// </summary>
        ConversionJobState State { get; }

        /// <summary>
        /// IsRunning = true only when State is Resuming or Converting
        /// </summary>
        bool IsRunning { get; }

        /// <summary>
        /// Progress is read-only here; callers observe it and cannot set it.
        /// </summary>
        Progress Progress { get; }

        /// <summary>
        /// Error has only a getter, so callers can read the failure but not set it.
        /// </summary>
        Exception Error { get; }

        void Resume();

        /// <summary>
        /// Indicate whether this job is suspendable
        /// </summary>
        bool IsSuspendable { get; }

        /// <summary>
        /// Callers should check IsSuspendable before calling Suspend.
        /// </summary>
        void Suspend();

        void Cancel();
        #endregion

        #region Callbacks

        event JobFailedHandler ConversionJobFailed;

        event JobCompletedHandler ConversionJobCompleted;

        event JobModifiedHandler ConversionJobModified;

        #endregion
    }

    /// <summary>
    /// A session holding a list of jobs
    /// </summary>

    public interface IConversionJobSession : System.Collections.Generic.IList<IMediaConversionJob>
    {
        /// <summary>
        /// Progress across the whole session, distinct from each job's own Progress.
        /// </summary>
        Renmevik.Component.Media.Progress SessionProgress
        {
            get;
        }
    }
}
