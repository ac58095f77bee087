/*
 * Uploads one local file to an Amazon S3 bucket as a background transfer job. Files of one 5 MiB
 * part or less go up in a single PutObject request, and larger files go up as an S3 multipart
 * upload. Assign and the Credentials setter derive the object key once both source and credentials
 * are known. PrepareWork then opens the file and builds the S3 client, and DoWorkInternal runs the
 * upload. Each S3 call starts asynchronously, blocks on the base class's
 * Reset/Acknowledge/WaitAsyncCallResponse handshake, and is repeated by RetryOnExceptionType. A
 * shared CancellationTokenSource lets Cancel interrupt the running request.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.Runtime;
using System.Diagnostics;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;

namespace Renmevik.Publishing.BackgroundTransferService
{
    internal class AmazonS3PausableUploadJob : BackgroundTransferJob
    {
        /// <summary>
        /// Backing store of Credentials; null when no credentials have been set or null was
        /// assigned.
        /// </summary>
        private AmazonS3TransferCredentials m_amazonTransferCredential;
        /// <summary>
        /// One-based number of the part being uploaded. It is shared by Transfer, the log lines in
        /// UploadPart and OnMultiPartUploadProgress, so progress for part n counts n-1 full parts
        /// as already sent.
        /// </summary>
        private int m_partNumber = 1;
        private FileStream m_fileStream;
        private const Int32 MinDataPartSize = 5 * 1024 * 1024;
        /// <summary>
        /// 5 MiB = 5,242,880 bytes. A file of at most this size is sent in one request; larger
        /// files are split into parts of this size, and the last part holds the remainder.
        /// </summary>
        private const Int32 PART_SIZE = 5 * 1024 * 1024;
        private IAmazonS3 m_amazonS3Client;
        /// <summary>
        /// Typed copy of Credentials taken in PrepareWork; the upload methods read the bucket name
        /// from it.
        /// </summary>
        private AmazonS3TransferCredentials m_amazonCredentials;
        /// <summary>
        /// Created in each constructor and disposed and nulled in Clear; its token is passed to the
        /// put, part and complete requests.
        /// </summary>
        private CancellationTokenSource m_cancellationTokenSource;
        /// <summary>
        /// Set by InitiateMultipartUpload's continuation on success and sent with every part,
        /// complete and abort request. HandleAsyncException only aborts on the server when this is
        /// non-empty.
        /// </summary>
        private string m_amazonUploadId;
        /// <summary>
        /// Created in PrepareWork and used by PerformUpload to time the transfer for the throughput
        /// log.
        /// </summary>
        private Stopwatch m_stopWatch;

        internal AmazonS3PausableUploadJob(IComponentLogger logger) : base(logger)
        {
            m_cancellationTokenSource = new CancellationTokenSource();
        }

        internal AmazonS3PausableUploadJob(Guid sessionId, IComponentLogger logger) : base(sessionId, logger)
        {
            m_cancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Full object key inside the bucket, including the validated root folder; m_target is
        /// rewritten to the same key without that folder prefix.
        /// </summary>
        public string CloudFileKey { get; private set; }

        public override IBackgroundTransferCredentials Credentials
        {
            get
            {
                return m_amazonTransferCredential;
            }
            set
            {
                // Rejects non-null credentials of any other type; assigning null clears the
                // credentials without deriving a key.
                if (value != null && !(value is AmazonS3TransferCredentials))
				{
                    var ex = new BackgroundTransferException(BackgroundTransferExceptionCode.InvalidCredentialsFormat);
                    LogError(ex);
                    throw ex;
				}
                m_amazonTransferCredential = value as AmazonS3TransferCredentials;
                // The key is derived only when both credentials and a source exist, so Assign and
                // this setter may be called in either order. The Substring drops the root folder
                // plus one separator character: with key "root/a/b.txt" and folder "root" it
                // starts at index 5 and gives "a/b.txt".
                if (value != null && m_source != null)
                {
                    AmazonS3TransferCredentials credentials = (AmazonS3TransferCredentials)Credentials;
                    CloudFileKey = credentials.GenerateCloudKeyForFile(m_target);
                    this.m_target = CloudFileKey.Substring(credentials.ValidatedRootFolder.Length + 1);
                    this.State = BackgroundWorkerState.Initialized;
                }
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for a null or empty source and SourceFileError when the
        /// file length cannot be read. BytesTotal is recorded before base.Assign stores source and
        /// target, and the key is then derived if credentials are already set.
        /// </summary>
        public override void Assign(string source, string target)
        {
            if (string.IsNullOrEmpty(source))
            {
                var ex = new ArgumentNullException("AmazonS3PausableUploadJob.Assign");
                LogError(ex);
                throw ex;
            }

            try
            {
                FileInfo info = new FileInfo(source);
                m_jobProgress.BytesTotal = (ulong)info.Length;
            }
            catch (Exception innerEx)
            {
                var ex = new BackgroundTransferException(innerEx, BackgroundTransferExceptionCode.SourceFileError, this.m_source);
                LogError("BackgroundUploadJob.Assign", innerEx);
                throw ex;
            }
            base.Assign(source, target);
            if (Credentials != null)
            {
                AmazonS3TransferCredentials credentials = (AmazonS3TransferCredentials)Credentials;
                CloudFileKey = credentials.GenerateCloudKeyForFile(target);
                this.m_target = CloudFileKey.Substring(credentials.ValidatedRootFolder.Length + 1);
                this.State = BackgroundWorkerState.Initialized;
            }
        }

        /// <summary>
        /// Requires a derived CloudFileKey, meaning both Assign and Credentials have run, plus a
        /// non-empty access key id and secret key. It opens the source file and builds the S3
        /// client; each failure is raised as a BackgroundTransferException.
        /// </summary>
        protected override void PrepareWork()
        {
            base.PrepareWork();

            if (string.IsNullOrEmpty(CloudFileKey))
            {
                var ex = new BackgroundTransferException(
                    BackgroundTransferExceptionCode.TargetFileError, State.ToString(), "AmazonS3PausableUploadJob.Resume");
                LogError(ex);
                throw ex;
            }

            m_amazonCredentials = (AmazonS3TransferCredentials)Credentials;
            if (m_amazonCredentials == null || string.IsNullOrEmpty(m_amazonCredentials.AWSAccessKeyId) || string.IsNullOrEmpty(m_amazonCredentials.AWSSecretAccessKey))
            {
                var ex = new BackgroundTransferException(
                    BackgroundTransferExceptionCode.InvalidCredentialsFormat, State.ToString(), "AmazonS3PausableUploadJob.Resume");
                LogError(ex);
                throw ex;
            }

            try
            {
                // The stream stays open for the whole upload, and every request reads from it
                // after seeking; Clear closes it.
                m_fileStream = File.OpenRead(m_source);
                // Sizes in this log divide by 1000, so 2,500,000 bytes prints as 2500.00 KB.
                LogInfo($"Preparing transfer for {this.Source} (file size is {(float)m_fileStream.Length / 1000.0:f2} KB)");
            }
            catch (Exception ex)
            {
                throw new BackgroundTransferException(ex, BackgroundTransferExceptionCode.SourceFileError, this.m_source);
            }

            // Each request times out after two minutes, and the SDK retries up to
            // MaxAttemptsOnNetworkFault times internally, beneath the RetryOnExceptionType loops
            // in this class.
            AmazonS3Config config = new AmazonS3Config
            {
                RegionEndpoint = m_amazonCredentials.RegionEndPoint,
                Timeout = TimeSpan.FromMinutes(2),
                MaxErrorRetry = MaxAttemptsOnNetworkFault,
            };

            AWSCredentials credentials = null;
            // When a session token is present, temporary credentials are used; otherwise the key
            // pair alone is used.
            if (m_amazonCredentials.AWSSessionToken != null)
            {
                credentials = new SessionAWSCredentials(
                    m_amazonCredentials.AWSAccessKeyId,
                    m_amazonCredentials.AWSSecretAccessKey,
                    m_amazonCredentials.AWSSessionToken);
            }
            else
            {
                credentials = new BasicAWSCredentials(m_amazonCredentials.AWSAccessKeyId, m_amazonCredentials.AWSSecretAccessKey);
            }

            m_amazonS3Client = new AmazonS3Client(credentials, config);

            m_stopWatch = new Stopwatch();
        }

        /// <summary>
        /// Each resource is released only if present and then set to null, so a repeated call skips
        /// what is already gone; nuke is passed on unchanged to the base class.
        /// </summary>
        public override void Clear(bool nuke)
        {
            if (m_fileStream != null)
            {
                m_fileStream.Close();
                m_fileStream.Dispose();
                m_fileStream = null;
            }

            if( m_cancellationTokenSource != null )
            {
                m_cancellationTokenSource.Dispose();
                m_cancellationTokenSource = null;
            }

            if (m_amazonS3Client != null)
            {
                m_amazonS3Client.Dispose();
                m_amazonS3Client = null;
            }

            m_stopWatch = null;

            base.Clear(nuke);
        }

        protected override void DoWorkInternal()
        {
            //if the work was interrupted in the middle of the upload and thus a correct resuming of the work could be done
            //we cannot really understand what happened. Simplest solution is to restart the upload fr from the beggining
            PerformUpload();
        }

        /// <summary>
        /// CheckUserRequest runs before the state becomes Working, and the stopwatch brackets both
        /// upload paths.
        /// </summary>
        private void PerformUpload()
        {
            LogInfo("AmazonS3PausableUploadJob: Transferring");

            CheckUserRequest();
            this.State = BackgroundWorkerState.Working;

            m_stopWatch.Start();

            // if the file is too small for a multipart upload then use straight upload transfer directly
            if (GetPartCount() <= 1)
            {
                TransferSinglePart();
            }
            else
            {
                // transfer (multipart) the original source file to the Amazon S3 target
                TransferMultipart();
            }

            m_stopWatch.Stop();
            // Throughput is bytes / (seconds * 1000): 10,000,000 bytes in 4 s prints 10000.00
            // Kbytes at 2500.00 KB/s.
            LogInfo($"File transfer has taken {m_stopWatch.Elapsed.TotalSeconds} sec. for {this.m_fileStream.Length / 1000f:f2} Kbytes ({(float)this.m_fileStream.Length / (m_stopWatch.Elapsed.TotalSeconds * 1000.0):f2} KB/s)");
        }

		#region Uploads

		/// <summary>
		/// Each retry attempt calls UploadSinglePart again, which rewinds the file, so a failed
		/// attempt resends from byte 0.
		/// </summary>
		protected void TransferSinglePart()
		{
            Action uploadAction = () =>
            {
                UploadSinglePart(m_fileStream);
            };
            RetryOnExceptionType(uploadAction, IsAnyException, null, MaxAttemptsOnNetworkFault);
		}

		/// <summary>
		/// AutoCloseStream = false keeps the SDK from closing the shared file stream, which later
		/// retries and the final log in PerformUpload still read. On a requested cancellation it
		/// returns without throwing.
		/// </summary>
		protected void UploadSinglePart(Stream inputStream)
		{
			var request = new PutObjectRequest
			{
				BucketName = m_amazonCredentials.BucketName,
				Key = this.CloudFileKey,
				AutoCloseStream = false
			};

			// m_fileStream and inputStream are the same object here; rewinding makes every attempt
			// send the whole file.
			m_fileStream.Seek(0, SeekOrigin.Begin);
			request.InputStream = inputStream;
			request.StreamTransferProgress += OnSinglePartUploadProgress;

			// Arms the base class's wait handshake before the call starts; the continuation's
			// AcknowledgeAsyncCallResponse releases WaitAsyncCallResponse below.
			ResetAsyncCallResponse();

			LogInfo($"AmazonS3PausableUploadJob: starting the single-part upload task");

			var task = m_amazonS3Client.PutObjectAsync(request, m_cancellationTokenSource.Token);
            // Each outcome branch ends in AcknowledgeAsyncCallResponse, so the waiting thread is
            // released whether the call faulted, was canceled or succeeded.
            task.ContinueWith((Task<PutObjectResponse> t) =>
			{
                if (task.Exception != null)
                {
                    if (m_cancellationTokenSource.IsCancellationRequested)
                    {
                        // The token is already canceled here, so Cancel takes its branch that
                        // calls base.Cancel.
                        Cancel();
                    }
                    else
                    {
                        LogError($"AmazonS3PausableUploadJob: an error occured during a single-part upload", task.Exception);
                    }
                }
                else if (task.IsCanceled)
                {
                    if (m_cancellationTokenSource.IsCancellationRequested)
                    {
                        LogWarning($"AmazonS3PausableUploadJob: a single-part upload task has been canceled by client");
                        Cancel();
                    }
                    else
                    {
                        LogWarning($"AmazonS3PausableUploadJob: a single-part upload task has been canceled by itself (without exception)");
                    }
                }
                else
                {
                    LogInfo($"AmazonS3PausableUploadJob: the single-part upload task has completed successfully ({task.Status})");
                    PutObjectResponse r = task.Result;
                }
                AcknowledgeAsyncCallResponse();
            });
            WaitAsyncCallResponse(true);

            // Rethrowing makes RetryOnExceptionType try again. When cancellation was requested,
            // the method returns normally instead.
            if (task.Exception != null && !m_cancellationTokenSource.IsCancellationRequested)
            {
                throw task.Exception;
            }
            // A task that ended canceled without a user request is turned into an exception so
            // that it is retried as well.
            if (task.Status != TaskStatus.RanToCompletion && !m_cancellationTokenSource.IsCancellationRequested)
            {
                throw new Exception($"AmazonS3PausableUploadJob: a single-part upload task has been interrupted by itself (without exception)");
            }
        }

        /// <summary>
        /// TransferredBytes counts bytes sent so far in this request, so it is assigned to
        /// BytesTransferred directly.
        /// </summary>
        private void OnSinglePartUploadProgress(object sender, StreamTransferProgressArgs args)
        {
            LogInfo($"AmazonS3PausableUploadJob: Progress report Single-part upload {args.TransferredBytes} of {m_jobProgress.BytesTotal}");
            m_jobProgress.BytesTransferred = (ulong)args.TransferredBytes;
            NotifyBackgroundWorkModified("Progress");
        }

		/// <summary>
		/// Stages run in S3's required order: initiate, upload the parts, then complete with the
		/// collected ETags. CheckUserRequest runs between stages.
		/// </summary>
		protected void TransferMultipart()
        {
            // configure the TransferUtility and upload parameters before starting the transfer to the cloud
            PrepareTransfer();

            CheckUserRequest();
            var etags = Transfer();

            // last part of the upload has been verified, commit parts
            CheckUserRequest();
            ConcludeTransfer(etags);
        }

        protected void PrepareTransfer()
        {
            Action uploadAction = () =>
            {
                InitiateMultipartUpload();
            };
            RetryOnExceptionType(uploadAction, IsAnyException, null, MaxAttemptsOnNetworkFault);
        }

        /// <summary>
        /// Every completion attempt sends the same ETag list.
        /// </summary>
        protected void ConcludeTransfer(List<PartETag> etags)
        {
            Action completeAction = () =>
            {
                CompleteMultipartUpload(etags);
            };
            RetryOnExceptionType(completeAction, IsAnyException, null, MaxAttemptsOnNetworkFault);
        }

        /// <summary>
        /// Uploads each part of the source file to the cloud multipart upload,
        /// waiting for each part upload to complete
        /// </summary>
        protected List<PartETag> Transfer()
        {
            // Parts always restart at 1, so a new call resends the whole file.
            m_partNumber = 1;
            List<PartETag> etagList = new List<PartETag>();
            int numberOfParts = GetPartCount();

            while (m_partNumber <= numberOfParts)
            {
                // A 12,582,912-byte file gives 3 parts of 5,242,880, 5,242,880 and 2,097,152
                // bytes.
                int partSize = GetPartSizeFor(m_partNumber);

                Func<UploadPartResponse> uploadFunc = () =>
                {
                    // The lambda reads the field m_partNumber, which does not change while
                    // RetryOnExceptionType repeats it.
                    return UploadPart(m_partNumber, partSize, m_fileStream);
                };

                // UploadPart returns null after a cancelled request ends without throwing; that
                // null reaches the else branch and stops the loop with an exception.
                UploadPartResponse partResponse = RetryOnExceptionType(uploadFunc, IsAnyException, null, MaxAttemptsOnNetworkFault);

                if (partResponse != null)
                {
                    LogInfo($"Adding etag {partResponse.ETag} for part {m_partNumber}");
                    // Completion needs each part number paired with the ETag S3 returned for it;
                    // the list is built in ascending part order.
                    etagList.Add(new PartETag(m_partNumber, partResponse.ETag));
                }
                else
                {
                    string message = $"Part upload of part {m_partNumber} has completed without proper response";
                    LogError(message);
                    throw new Exception(message);
                }

                m_partNumber++;

                // Checked after each part, so a user request is seen at part boundaries.
                CheckUserRequest();
            }
            return etagList;
        }

        private void InitiateMultipartUpload()
        {
            var initiateMultipartUploadRequest = new InitiateMultipartUploadRequest
            {
                BucketName = m_amazonCredentials.BucketName,
                Key = this.CloudFileKey,
            };

            ResetAsyncCallResponse();

            LogInfo($"AmazonS3PausableUploadJob: initiating the multi-part upload");

            // Unlike the other requests, this one is started without the cancellation token.
            var task = m_amazonS3Client.InitiateMultipartUploadAsync(initiateMultipartUploadRequest);
            task.ContinueWith((t) =>
            {
                if (t.Exception != null)
                {
                    if (m_cancellationTokenSource.IsCancellationRequested)
                    {
                        Cancel();
                    }
                    else
                    {
                        LogError($"AmazonS3PausableUploadJob: an error occured during the initialization of a multi-part upload", task.Exception);
                    }
                }
                else if (t.IsCanceled)
                {
                    if (m_cancellationTokenSource.IsCancellationRequested)
                    {
                        LogWarning($"AmazonS3PausableUploadJob: the initialization of a multi-part upload has been canceled by client");
                        Cancel();
                    }
                    else
                    {
                        LogWarning($"AmazonS3PausableUploadJob: the initialization of a multi-part upload has been canceled by itself (without exception)");
                    }
                }
                else
                {
                    InitiateMultipartUploadResponse r = task.Result;
                    LogInfo($"AmazonS3PausableUploadJob: the initialization of the multi-part upload has successfully completed ({t.Status})");
                    // Only a successful initiation sets the upload id that the later part,
                    // complete and abort calls depend on.
                    m_amazonUploadId = r.UploadId;
                }
                AcknowledgeAsyncCallResponse();
            });
            WaitAsyncCallResponse(true);

            if (task.Exception != null && !m_cancellationTokenSource.IsCancellationRequested)
            {
                throw task.Exception;
            }
            if (task.Status != TaskStatus.RanToCompletion && !m_cancellationTokenSource.IsCancellationRequested)
            {
                throw new Exception("AmazonS3PausableUploadJob: the initialization of a multi-part upload has been canceled by itself (without exception)");
            }
        }

        /// <summary>
        /// Seeks the shared stream to the part's start offset; PartSize tells the SDK how many
        /// bytes to send from there. It returns the response written by the continuation, or null
        /// when the call did not succeed and cancellation was requested.
        /// </summary>
        private UploadPartResponse UploadPart(int partNumber, long partSize, Stream inputStream)
        {
            UploadPartResponse partResponse = null;
            // The long casts prevent int overflow: part 411 starts at 410 * 5,242,880 =
            // 2,149,580,800, which is above Int32.MaxValue.
            var seekPosition = (long)(partNumber - 1) * (long)GetPartSize();
            inputStream.Seek(seekPosition, SeekOrigin.Begin);

            var uploadRequest = new UploadPartRequest
            {
                BucketName = m_amazonCredentials.BucketName,
                Key = this.CloudFileKey,
                PartNumber = partNumber,
                PartSize = partSize,
                UploadId = m_amazonUploadId,
            };

            uploadRequest.StreamTransferProgress += OnMultiPartUploadProgress;
            uploadRequest.InputStream = inputStream;

            ResetAsyncCallResponse();

            LogInfo($"AmazonS3PausableUploadJob: starting upload of part {m_partNumber} of {partSize} bytes");
            LogInfo($"AmazonS3PausableUploadJob: starting upload of part {partNumber} of {GetPartSize()} bytes (seek = {seekPosition})");

            var task = m_amazonS3Client.UploadPartAsync(uploadRequest, m_cancellationTokenSource.Token);
            task.ContinueWith((Task<UploadPartResponse> t) =>
            {
                if (task.Exception != null)
                {
                    if (m_cancellationTokenSource.IsCancellationRequested)
                    {
                        Cancel();
                    }
                    else
                    {
                        LogError($"AmazonS3PausableUploadJob: an error occured during the upload of part {m_partNumber}", task.Exception);
                    }
                }
                else if (task.IsCanceled)
                {
                    if (m_cancellationTokenSource.IsCancellationRequested)
                    {
                        LogWarning($"AmazonS3PausableUploadJob: the upload of part {m_partNumber} has been canceled by client");
                        Cancel();
                    }
                    else
                    {
                        LogWarning($"AmazonS3PausableUploadJob: the upload of part {m_partNumber} has been canceled by itself (without exception)");
                    }
                }
                else
                {
                    LogInfo($"AmazonS3PausableUploadJob: the upload of part {m_partNumber} has completed successfully ({t.Status})");
                    // Written by the continuation and read after WaitAsyncCallResponse returns.
                    partResponse = task.Result;
                }
                AcknowledgeAsyncCallResponse();
            });
            WaitAsyncCallResponse(true);

            if (task.Exception != null && !m_cancellationTokenSource.IsCancellationRequested)
            {
                throw task.Exception;
            }
            if (task.Status != TaskStatus.RanToCompletion && !m_cancellationTokenSource.IsCancellationRequested)
            {
                throw new Exception($"AmazonS3PausableUploadJob: the upload of part {m_partNumber} has been canceled by itself (without exception)");
            }
            return partResponse;
        }

        /// <summary>
        /// Progress is full earlier parts plus bytes sent in the current part: part 3 with
        /// 1,000,000 bytes sent gives 2 * 5,242,880 + 1,000,000 = 11,485,760.
        /// </summary>
        private void OnMultiPartUploadProgress(object sender, StreamTransferProgressArgs args)
        {
            LogInfo($"AmazonS3PausableUploadJob: Progress report multi-part upload {args.TransferredBytes} bytes of part {m_partNumber} out of a total of {m_jobProgress.BytesTotal} bytes");
            // Subtract 1 to have bytes from part previously transferred
            var partsTransferredSize = ((ulong)m_partNumber - 1) * (ulong)GetPartSize();
            m_jobProgress.BytesTransferred = partsTransferredSize + (ulong)args.TransferredBytes;
            NotifyBackgroundWorkModified("Progress");
        }

        /// <summary>
        /// Joins the uploaded parts into the final object using the saved upload id; it throws on
        /// failure unless cancellation was requested.
        /// </summary>
        private void CompleteMultipartUpload(List<PartETag> etags)
        {
            LogInfo($"AmazonS3PausableUploadJob: CompleteMultipartUpload. Joining {etags.Count} etags");

            var compRequest = new CompleteMultipartUploadRequest
            {
                BucketName = m_amazonCredentials.BucketName,
                Key = this.CloudFileKey,
                UploadId = m_amazonUploadId,
                PartETags = etags,
            };

			ResetAsyncCallResponse();

			var task = m_amazonS3Client.CompleteMultipartUploadAsync(compRequest, m_cancellationTokenSource.Token);
            task.ContinueWith((Task<CompleteMultipartUploadResponse> t) =>
            {
                if (task.Exception != null)
                {
                    if (m_cancellationTokenSource.IsCancellationRequested)
                    {
                        Cancel();
                    }
                    else
                    {
                        LogError($"AmazonS3PausableUploadJob: an error occured during the completion of a multi-part upload", task.Exception);
                    }
                }
                else if (task.IsCanceled)
                {
                    if (m_cancellationTokenSource.IsCancellationRequested)
                    {
                        LogWarning($"AmazonS3PausableUploadJob: completion of upload task has been canceled by client");
                        Cancel();
                    }
                    else
                    {
                        LogWarning($"AmazonS3PausableUploadJob: completion of upload task has been canceled by itself (without exception)");
                    }
                }
                else
                {
                    LogInfo($"AmazonS3PausableUploadJob: the completion of the multi-part upload has successfully completed ({t.Status})");
                    CompleteMultipartUploadResponse r = task.Result;
                }
                AcknowledgeAsyncCallResponse();
            });

            WaitAsyncCallResponse(true);

            if (task.Exception != null && !m_cancellationTokenSource.IsCancellationRequested)
            {
                throw task.Exception;
            }
            if (task.Status != TaskStatus.RanToCompletion && !m_cancellationTokenSource.IsCancellationRequested)
            {
                throw new Exception("AmazonS3PausableUploadJob: completion of upload task has been canceled by itself (without exception)");
            }
        }

		/// <summary>
		/// No token is passed, so the abort request is not interrupted by an already requested
		/// cancellation. It throws on any fault or cancellation, which lets the retry wrapper in
		/// HandleAsyncException repeat it.
		/// </summary>
		protected void AbortMultipartUpload()
		{
            LogInfo("AmazonS3PausableUploadJob: aborting multi-part upload");

			var abortHanlderRequest = new AbortMultipartUploadRequest()
			{
				BucketName = m_amazonCredentials.BucketName,
				Key = CloudFileKey,
				UploadId = m_amazonUploadId
			};

            ResetAsyncCallResponse();

            var task = m_amazonS3Client.AbortMultipartUploadAsync(abortHanlderRequest);
            task.ContinueWith((t) =>
            {
                if (task.Exception != null)
                {
                    LogError($"AmazonS3PausableUploadJob: an error occured during the abort of the multipart upload", task.Exception);
                }
                else if (task.IsCanceled)
                {
                    LogWarning($"AmazonS3PausableUploadJob: Abort operation has been cancelled (which should not happen)");
                }
                else
                {
                    var r = task.Result;
                    LogInfo($"AmazonS3PausableUploadJob: the abort multi-part upload has completed successfully");
                }
                AcknowledgeAsyncCallResponse();
            });

            WaitAsyncCallResponse(false);
            if (task.Exception != null)
            {
                throw task.Exception;
            }
            if (task.IsCanceled)
            {
                throw new Exception($"AmazonS3PausableUploadJob: Abort operation has been canceled (which should not happen)");
            }
        }

		#endregion

		#region Overrides of BackgroundTransferJob

        /// <summary>
        /// User-cancel exceptions are not logged. If a multipart upload was started, the abort is
        /// retried, and any final failure is swallowed so that base.HandleAsyncException always
        /// runs.
        /// </summary>
        protected override void HandleAsyncException(Exception ex)
        {
            // ignore if there is a cancellation exception, otherwise log
            if (!BackgroundWorkerException.IsUserCancelException(ex))
            {
                LogError("Exception in AmazonS3PausableUploadJob worker thread", ex);
            }

            // clean up the upload on the server side, if one has been started
            try
            {
                if (!string.IsNullOrEmpty(m_amazonUploadId))
                {
                    Action uploadAction = () =>
                    {
                        AbortMultipartUpload();
                    };
                    RetryOnExceptionType(uploadAction, IsAnyException, null, MaxAttemptsOnNetworkFault);
                }
            }
            catch (Exception)
            {
            }

            base.HandleAsyncException(ex);
        }

        /// <summary>
        /// Cancel works in two stages. The first call only cancels the token, so the running S3
        /// request ends; its continuation then calls Cancel again, and because the token is now
        /// canceled this reaches base.Cancel. If Error is already set, it goes straight to
        /// base.Cancel.
        /// </summary>
        public override void Cancel()
		{
            if (m_cancellationTokenSource.IsCancellationRequested
                || Error != null)
            {
                LogInfo($"AmazonPausableUploadJob. Continue cancelling/cleaning job");
                base.Cancel();
            }
            else
            {
                LogInfo("AmazonPausableUploadJob. Cancel was called - cancel currently running operation");
                m_cancellationTokenSource.Cancel(true);
            }
        }
		#endregion

		#region Utilites
		/// <summary>
		/// Mid-level processing of any exception. For the moment no behaviors are associaited to specific types
		/// </summary>
		protected bool IsAnyException(Exception exception)
        {
            // Used as the retry filter, so every non-null exception triggers another attempt.
            return exception != null;
        }

        /// <summary>
        /// Takes a zero-based part index: index 2 of a 12,582,912-byte file reads from offset
        /// 10,485,760 and returns a 2,097,152-byte array, trimmed because fewer bytes than a part
        /// size were read.
        /// </summary>
        private byte[] GetDataPacket(int partIndex)
        {
            if (m_fileStream == null)
            {
                throw new InvalidOperationException();
            }

            Int32 partSize = GetPartSize();
            long position = (long)partIndex * partSize;

            m_fileStream.Seek(position, SeekOrigin.Begin);
            byte[] data = new byte[partSize];
            int bytesRead = m_fileStream.Read(data, 0, partSize);
            if (bytesRead < partSize)
            {
                byte[] readData = new byte[bytesRead];
                Array.Copy(data, readData, bytesRead);
                return readData;
            }
            return data;
        }

        private int GetPartSize()
        {
            return PART_SIZE;
        }

        /// <summary>
        /// Takes a one-based part index. Only the last part is shortened, and only when the file is
        /// not an exact multiple of the part size: for 12,582,912 bytes, 3 * 5,242,880 = 15,728,640
        /// exceeds it, so part 3 is 12,582,912 - 10,485,760 = 2,097,152.
        /// </summary>
        private int GetPartSizeFor(int partIndex)
        {
            int partSize;
            int count = GetPartCount();
            long fileSize = m_fileStream.Length;

            if (partIndex > GetPartCount() || partIndex < 0)
            {
                throw new ArgumentOutOfRangeException("AmazonS3PausableUploadJob.GetPartSizeFor");
            }

            if (partIndex == count && (long)count * GetPartSize() > fileSize)
            {
                partSize = (int)(fileSize - (long)(partIndex - 1) * GetPartSize());
            }
            else
            {
                partSize = GetPartSize();
            }

            return partSize;
        }

        /// <summary>
        /// Rounds up: 10,485,760 bytes gives exactly 2 parts and 10,485,761 gives 3. An empty file
        /// throws EmptySourceFile, so no request is made for it.
        /// </summary>
        private int GetPartCount()
        {
            if (m_fileStream == null)
            {
                throw new InvalidOperationException("AmazonS3PausableUploadJob.GetPartCount");
            }
            if (m_fileStream.Length == 0)
            {
                throw new BackgroundTransferException(BackgroundTransferExceptionCode.EmptySourceFile, m_source);
            }

			long numberOfParts = m_fileStream.Length / GetPartSize();
			if (m_fileStream.Length % this.GetPartSize() != 0)
			{
				numberOfParts++;
			}
			return (int)numberOfParts;
		}

        #endregion
    }
}
