using System;
using Renmevik.Library;

namespace Renmevik.Common
{
    public delegate void WorkFailedHandler(IBackgroundWorker job);
    public delegate void WorkCompletedHandler(IBackgroundWorker job);
    public delegate void WorkModifiedHandler(IBackgroundWorker job, string propertyName);

    /// <summary>
    /// States of a background worker.
    /// </summary>
    public enum BackgroundWorkerState
    {
        NotReady,
        Pending,
        Resuming,
        Running,
        Suspending,
        Suspended,
        Cancelling,
        Cancelled,
        Completed,
        Error,
        Ready = Pending, Idle = NotReady,
        // The same states as other parts spell them (049's transfer jobs).
        Initialized = Pending, readyToRun = Pending, onHold = NotReady, Busy = Running, Processing = Running, Working = Running, running = Running,
        suspended = Suspended, canceling = Cancelling, canceled = Cancelled, completed = Completed, COMPLETED = Completed, aborted = Error,
        // 041's multi-document importer.
        Undefined = NotReady, Canceled = Cancelled,
        // 014's publishing jobs (IDLE: booked and startable); TryLater: a job set aside to be retried later.
        IDLE = Pending, WIP = Pending, Unbooked = NotReady, Unavailable = NotReady, Finished = Completed, RUNNING = Running,
        RESUMING = Resuming, SUSPENDING = Suspending, SUSPENDED = Suspended, CANCELLING = Cancelling, CANCELLED = Cancelled, TryLater = Error + 1
    }

    public enum BackgroundWorkerExceptionCode
    {
        Undefined,
        InvalidState,
        UserCancelRequest
    }

    /// <summary>
    /// A resumable, suspendable and cancellable work run on its own thread.
    /// </summary>
    public interface IBackgroundWorker
    {
        event WorkFailedHandler BackgroundWorkFailed;
        event WorkCompletedHandler BackgroundWorkCompleted;
        event WorkModifiedHandler BackgroundWorkModified;

        Guid Id { get; }
        Guid SessionId { get; }
        string Name { get; set; }
        string Description { get; set; }
        BackgroundWorkerState State { get; }
        float WorkLoad { get; set; }
        bool IsAlive { get; }
        bool IsRunning { get; }
        double Progress { get; }
        Exception Error { get; }
        bool CanResume { get; }
        int WaitRetryTimeOut { get; set; }
        IAggregatedObject Extension { get; set; }

        void Resume();
        void Suspend();
        void Cancel();
        void Clear(bool nuke);
    }

    /// <summary>
    /// A background worker that runs its work through subcontracted workers, one after another.
    /// </summary>
    public interface IBackgroundWorkerContractor : IBackgroundWorker
    {
        int NbrOfContractors { get; }
        int CurrentContractor { get; }
        double CurrentContractorProgress { get; }
    }
}
