using System;
using Renmevik.Component.ReporterLib;

namespace Renmevik.Publishing.BackgroundTransferService
{
    /// <summary>
    /// An S3 upload job of the single-request kind. The managers take the CloudFileKey of such a
    /// completed job, as of an AmazonS3PausableUploadJob, when they erase a session's uploads.
    /// </summary>
    internal abstract class AmazonS3UploadJob : BackgroundTransferJob
    {
        protected AmazonS3UploadJob(Guid sessionId, IComponentLogger logger) : base(sessionId, logger)
        {
        }

        public string CloudFileKey { get; protected set; }
    }
}
