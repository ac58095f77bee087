using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Renmevik.Publishing.BackgroundTransferService
{
    /// <summary>
    /// Raised when a transfer session has been opened, closed or aborted; error is null on success.
    /// </summary>
    public delegate void SessionEventHandler(object sender, Guid sessionId, Exception error);

    /// <summary>
    /// The jobs of one session, and their progress added up.
    /// </summary>
    public interface IJobSession : IList<IBackgroundTransferJob>
    {
        ITransferJobProgress SessionProgress { get; }
    }

    /// <summary>
    /// Creates transfer jobs and keeps them, alone or grouped in sessions.
    /// </summary>
    public interface IBackgroundTransferManager
    {
        IBackgroundTransferJob CreateJob();
        IBackgroundTransferJob CreateJobInSession(Guid sessionId);
        IBackgroundTransferJob GetJob(Guid identifier);
        IJobSession GetJobsInSession(Guid sessionId);
        void RemoveJob(Guid identifier);
        void RemoveJobsOfSession(Guid sessionId);
    }

    /// <summary>
    /// Uploads: a session is opened on the web service, which gives the credentials its jobs use.
    /// </summary>
    public interface IBackgroundUploadManager : IBackgroundTransferManager
    {
        event SessionEventHandler SessionClosed;
        event SessionEventHandler SessionOpened;
        event SessionEventHandler SessionAborted;

        void OpenSession(Guid sessionIdentifier, Guid documentId, long collectionId, string securityToken);
        void OpenSession(Guid sessionIdentifier, Guid documentId, long collectionId, string securityToken, string remoteFolder);
        void OpenSessionAsync(Guid sessionIdentifier, Guid documentId, long collectionId, string securityToken);
        void OpenSessionAsync(Guid sessionIdentifier, Guid documentId, long collectionId, string securityToken, string remoteFolder);
        void OpenSessionForContentPool(Guid sessionIdentifier, Guid documentId, long channelId, string securityToken);
        void CloseSession(Guid sessionIdentifier);
        void CloseSessionAsync(Guid sessionIdentifier);
        void AbortSession(Guid sessionIdentifier);
        void AbortSessionAsync(Guid sessionIdentifier);
        bool IsSessionOpened(Guid sessionIdentifier);
    }

    /// <summary>
    /// Downloads from the schemes the manager supports, a few at a time.
    /// </summary>
    public interface IBackgroundDownloadManager : IBackgroundTransferManager
    {
        bool SupportsScheme(string scheme);
        TaskFactory NonConcurrentTaskFactory { get; }
    }
}
