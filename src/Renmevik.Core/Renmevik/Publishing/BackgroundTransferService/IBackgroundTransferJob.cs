using System;
using System.Net;
using Renmevik.Common;

namespace Renmevik.Publishing.BackgroundTransferService
{
    /// <summary>
    /// Kinds of failure of a background transfer; each has its message in BackgroundTransferException.
    /// </summary>
    public enum BackgroundTransferExceptionCode
    {
        Undefined,
        UserCancelRequest,
        InvalidState,
        SourceFileError,
        TargetFileError,
        DownloadSourceFileError,
        InvalidCredentialsFormat,
        CannotRemoveRunningJob,
        EmptySourceFile,
        NetworkProblem,
        WebServiceProblem
    }

    /// <summary>
    /// Byte counts of a transfer, and the whole percent they make.
    /// </summary>
    public interface ITransferJobProgress
    {
        ulong BytesTransferred { get; }
        ulong BytesTotal { get; }
        int Percent { get; }
    }

    /// <summary>
    /// What a job needs to reach the service its session was opened on.
    /// </summary>
    public interface IBackgroundTransferCredentials
    {
        Guid SecurityToken { get; }
        string ValidatedRootFolder { get; }
        byte[] SymetricEncryptionKey { get; }
        NetworkCredential NetworkCredentials { get; }
    }

    /// <summary>
    /// A background worker moving one file from Source to Target.
    /// </summary>
    public interface IBackgroundTransferJob : IBackgroundWorker
    {
        IBackgroundTransferCredentials Credentials { get; set; }
        string Source { get; }
        string Target { get; }
        ITransferJobProgress TransferProgress { get; }

        void Assign(string source, string target);
    }
}
