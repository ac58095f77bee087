/*
 * Uploads one local file to a media upload service in fixed-size packets, driven from a background
 * worker thread. DoWorkInternal runs three phases in order: open the file and start an upload
 * session, send each packet in index order, then close the session with an MD5 hash of the whole
 * file. Each service call is issued asynchronously and the worker waits for the matching
 * completion handler, which records success, a retry or a final Error before acknowledging the
 * response. The session acknowledgement stored by the start handler supplies the upload descriptor
 * id and the packet size limit that every later phase depends on, so the phases cannot be
 * reordered.
 */
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.BackgroundTransferService.MonoDroid;
using Renmevik.MediaServerUploadService.Client;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;


namespace Renmevik.Publishing.BackgroundTransferService
{
    class BackgroundUploadJob : BackgroundTransferJob
    {
        /// <summary>
        /// Counts failed attempts of the current service call; shared by all three phases and reset
        /// to 0 at the start of each phase and after each success. For example, with a limit of 3,
        /// failures at counts 0, 1 and 2 are retried and the fourth consecutive failure gives up.
        /// </summary>
        int m_nbrOfAttemptsPerCall = 0;

        FileStream m_fileStream = null;         //!< The file being uploaded

        /// <summary>
        /// Loop-exit flags for the close and open phases; only the matching completion handler sets
        /// them to true, and only on success.
        /// </summary>
        bool m_successEndFileUpload = false;
        bool m_successStartFileUpload = false;  //!< Flags

        UploadFileServiceClientAdapter m_fileUploadService = null;                          //!< The servoce
        Renmevik.MediaServerUploadService.Core.FileUploadAck m_fileUploadAck = null;        //!< The response from opening an upload session

        /// <summary>
        /// 262144 bytes is 256 KiB. The size actually used is capped by the service's advertised
        /// maximum in GetPacketSize.
        /// </summary>
        const int PACKET_SIZE = 262144;                                                     //!< The max. size (in bytes) of a data packet
        
        /// <summary>
        /// Written by OnUploadFileDataPacketCompleted on success and read by Transfer and
        /// ServiceTransferPacket to tell whether the last packet was accepted.
        /// </summary>
        int m_nextUploadPacket = 0;                                                         //!< The next packet to send (nbr)

        private Stopwatch m_stopWatch;

        // Constructors
        //
        internal BackgroundUploadJob(IComponentLogger logger) : base(logger)
        {
        }

        internal BackgroundUploadJob(Guid sessionId, IComponentLogger logger) : base(sessionId, logger)
        {
        }

        // Members
        //
        public override void Assign(String source, String target)
        {
            // An empty string is rejected with the same ArgumentNullException as null.
            if (String.IsNullOrEmpty(source))
            {
                var e = new ArgumentNullException("BackgroundTransferJob.Assign");
                LogError(e);
                throw e;
            }

            try
            {
                FileInfo info = new FileInfo(source);
                // Records the total up front so progress reports have a denominator before any
                // data is sent; any failure reading the file info is rethrown as a SourceFileError
                // naming the source.
                m_jobProgress.BytesTotal = (ulong)info.Length;
            }
            catch (System.Exception ex)
            {
                var e = new BackgroundTransferException(ex, BackgroundTransferExceptionCode.SourceFileError, new String[] { source });
                LogError("BackgroundUploadJob.Assign", ex);
                throw e;
            }

            base.Assign(source, target);
        }

        protected override void PrepareWork()
        {
            base.PrepareWork();

            // The client is created and its four completion handlers subscribed only once per job
            // lifetime. Clear sets it back to null, so a later PrepareWork builds a fresh one.
            if (m_fileUploadService == null)
            {
                m_fileUploadService = new UploadFileServiceClientAdapter();

                m_fileUploadService.UploadFileDataPacketCompleted += new EventHandler<UploadFileAsyncCompletedEventArgs<Renmevik.MediaServerUploadService.Core.UploadFileDataPacketAck>>(OnUploadFileDataPacketCompleted);
                m_fileUploadService.StartFileUploadCompleted += new EventHandler<UploadFileAsyncCompletedEventArgs<Renmevik.MediaServerUploadService.Core.FileUploadAck>>(OnStartFileUploadCompleted);
                m_fileUploadService.AbortFileUploadCompleted += new EventHandler<UploadFileAsyncCompletedEventArgs<Renmevik.MediaServerUploadService.Core.FileUploadEndOrAbortAck>>(OnAbortFileUploadCompleted);
                m_fileUploadService.EndFileUploadCompleted += new EventHandler<UploadFileAsyncCompletedEventArgs<Renmevik.MediaServerUploadService.Core.FileUploadEndOrAbortAck>>(OnEndFileUploadCompleted);
            }

            // A new stopwatch per run, so timings from an earlier run never accumulate into this
            // one.
            m_stopWatch = new Stopwatch();
        }

        public override void Clear(bool nuke)
        {
            if (m_fileStream != null)
            {
                m_fileStream.Close();
                m_fileStream.Dispose();
                m_fileStream = null;
            }

            if (m_fileUploadService != null)
            {
                // Removing a newly constructed delegate still unsubscribes, because C# delegate
                // removal matches on target object and method rather than on the delegate
                // instance.
                m_fileUploadService.UploadFileDataPacketCompleted -= new EventHandler<UploadFileAsyncCompletedEventArgs<Renmevik.MediaServerUploadService.Core.UploadFileDataPacketAck>>(OnUploadFileDataPacketCompleted);
                m_fileUploadService.StartFileUploadCompleted -= new EventHandler<UploadFileAsyncCompletedEventArgs<Renmevik.MediaServerUploadService.Core.FileUploadAck>>(OnStartFileUploadCompleted);
                m_fileUploadService.AbortFileUploadCompleted -= new EventHandler<UploadFileAsyncCompletedEventArgs<Renmevik.MediaServerUploadService.Core.FileUploadEndOrAbortAck>>(OnAbortFileUploadCompleted);
                m_fileUploadService.EndFileUploadCompleted -= new EventHandler<UploadFileAsyncCompletedEventArgs<Renmevik.MediaServerUploadService.Core.FileUploadEndOrAbortAck>>(OnEndFileUploadCompleted);
                m_fileUploadService = null;
            }

            m_stopWatch = null;

            base.Clear(nuke);
        }

        protected override void DoWorkInternal()
        {
            // Do any preparation needing synchronous processing in the worker thread.
            PrepareTransfer();

            // Do the asynchronous transfer.
            Transfer();

            // Concludes after transfer is completed. Any synchronous processing in worker thread
            // may be performed. E.g Any notification on work completion.
            ConcludeTransfer();
        }

        // Private members
        //
        private void PrepareTransfer()
        {
            // Each phase checks for a user request such as cancel or pause before reasserting the
            // Processing state.
            CheckUserRequest();
            State = BackgroundWorkerState.Processing;
            // Resetting the packet index makes a rerun of the job start again from the first
            // packet.
            m_nextUploadPacket = 0;
            m_nbrOfAttemptsPerCall = 0;

            // Open the file to upload
            try
            {
                // The stream stays open for the whole job; it is read per packet, rehashed when
                // closing or aborting, and released only in Clear.
                m_fileStream = File.OpenRead(m_source);

                // Trace log start of upload
                LogInfo(String.Format("Preparing transfer for {0} (file size is {1:f2} KB)", Source, (float)(m_fileStream.Length / 1000.0)));
            }
            catch (Exception ex)
            {
                // Report an exception.
                throw new BackgroundTransferException(ex, BackgroundTransferExceptionCode.SourceFileError, new String[] { m_source });
            }
            
            // Initiate transfert at the service
            CheckUserRequest();
            State = BackgroundWorkerState.Processing;
            // Must run last here: it fills m_fileUploadAck, without which GetPacketSize and
            // GetPacketCount throw InvalidOperationException.
            ServiceOpenTransfer();
        }

        private void Transfer()
        {
            LogInfo("BackgroundUploadJob: Transferring");
            CheckUserRequest();
            State = BackgroundWorkerState.Processing;

            // Start transfer.
            m_stopWatch.Start();

            // The packet count is computed once; the loop advances only when the packet handler
            // increments m_nextUploadPacket, so a retried packet is sent again with the same
            // index.
            for (int packetCount = GetPacketCount(); m_nextUploadPacket < packetCount; )
            {
                Int64 size = ServiceTransferPacket(m_nextUploadPacket);
                
                CheckUserRequest();
                State = BackgroundWorkerState.Processing;
                
                // A failed attempt returns 0, so only accepted packets add to the transferred byte
                // count.
                m_jobProgress.BytesTransferred += (UInt64)size;
                NotifyBackgroundWorkModified("Progress");

                // A zero size means the attempt failed, so the count is kept and keeps growing
                // across retries of the same packet; a nonzero size clears it for the next packet.
                m_nbrOfAttemptsPerCall = (size != 0 ? 0 : m_nbrOfAttemptsPerCall);
            }

            m_stopWatch.Stop();
            LogInfo(String.Format("File transfer has taken {0} sec. for {1:f2} Kbytes ({2:f2} KB/s)", m_stopWatch.Elapsed.TotalSeconds, m_fileStream.Length / 1000.0, m_fileStream.Length / (m_stopWatch.Elapsed.TotalSeconds * 1000.0)));
        }

        private void ConcludeTransfer()
        {
            CheckUserRequest();
            State = BackgroundWorkerState.Processing;

            // Close transfer at the service.
            ServiceCloseTransfer();
        }

        private void ServiceOpenTransfer()
        {
            LogInfo("BackgroundUploadJob: Initiating transfer");

            // Start file upload:
            var request = new Renmevik.MediaServerUploadService.Core.FileUploadRequest();
            // Only the file name part of Target is sent; the start handler later replaces Target
            // with the name the service validated.
            request.FileName = Path.GetFileName(Target);
            request.FileSizeInBytes = m_fileStream.Length;
            // Hostaddress is a static member of the adapter class, so this assignment applies to
            // every adapter instance, not just this job's client.
            UploadFileServiceClientAdapter.Hostaddress = m_backgroundTransferCredential.HostAddress;

            // Attempt a retry through service request responses.
            m_successStartFileUpload = false;
            m_nbrOfAttemptsPerCall = 0;

            // Repeats the call until the start handler reports success. A retryable failure leaves
            // the flag false and sends the same request again.
            while (!m_successStartFileUpload)
            {
                ResetAsyncCallResponse();
                m_fileUploadService.StartFileUploadAsync(m_backgroundTransferCredential.SecurityToken, m_backgroundTransferCredential.SymetricEncryptionKey, request);
                WaitAsyncCallResponse(true);
            }
        }


        private Int64 ServiceTransferPacket(int packetIndex)
        {
            // The attempt count in this message comes from the previous failures of this same
            // packet.
            String msg = String.Format("Transferring packet {0} for {1} (Nbr of attempts = {2}).", packetIndex, Target, m_nbrOfAttemptsPerCall);
            LogVerbose(msg);

            byte[] packet = GetDataPacket(packetIndex);

            ResetAsyncCallResponse();
            m_fileUploadService.UploadFileDataPacketAsync(m_fileUploadAck.FileUploadDescId, m_backgroundTransferCredential.SymetricEncryptionKey, packet, packetIndex);
            WaitAsyncCallResponse(true);

            // The handler has already run when the wait returns, so an unchanged next index means
            // this packet was not accepted and 0 is returned; otherwise the packet's real length,
            // which is shorter for the last packet.
            return((m_nextUploadPacket == packetIndex) ? 0 : packet.Length);
        }

        private void ServiceCloseTransfer()
        {
            LogInfo("BackgroundUploadJob: Concluding transfer");

            // End file upload.
            var closingRequest = new Renmevik.MediaServerUploadService.Core.FileUploadEndOrAbortRequest();
            // The file size field is sent as 0; only the hash describes the content in the closing
            // request.
            closingRequest.FileSizeInBytes = 0;
            // After the packet reads the stream position is at the last packet's end, so it is
            // rewound to hash the whole file from its first byte.
            m_fileStream.Seek(0, System.IO.SeekOrigin.Begin);

            // Compute the MD5 hash.
            closingRequest.MD5Hash = MD5.Create().ComputeHash(m_fileStream);

            // Attempt a retry through service request responses.
            m_successEndFileUpload = false;
            m_nbrOfAttemptsPerCall = 0;

            // Same retry pattern as ServiceOpenTransfer, driven by OnEndFileUploadCompleted
            // setting m_successEndFileUpload.
            while (!m_successEndFileUpload)
            {
                ResetAsyncCallResponse();
                m_fileUploadService.EndFileUploadAsync(m_fileUploadAck.FileUploadDescId, m_backgroundTransferCredential.SymetricEncryptionKey, closingRequest);
                WaitAsyncCallResponse(true);
            }
        }

        private void ServiceAbortTransfer()
        {
            LogInfo("BackgroundUploadJob: Aborting transfer");

            // End and abort file upload.
            var abordRequest = new Renmevik.MediaServerUploadService.Core.FileUploadEndOrAbortRequest();
            abordRequest.FileSizeInBytes = 0;
            m_fileStream.Seek(0, System.IO.SeekOrigin.Begin);

            // Compute the MD5 hash.
            abordRequest.MD5Hash = MD5.Create().ComputeHash(m_fileStream);

            // A single attempt with no retry loop; any failure is only recorded by
            // OnAbortFileUploadCompleted.
            ResetAsyncCallResponse();
            m_fileUploadService.AbortFileUploadAsync(m_fileUploadAck.FileUploadDescId, m_backgroundTransferCredential.SymetricEncryptionKey, abordRequest);
            LogVerbose("BackgroundUploadJob: Waiting Abort aknowledge");
            WaitAsyncCallResponse(false);
            LogVerbose("BackgroundUploadJob: Received Abort aknowledge");
        }

        protected override void HandleAsyncException(Exception ex)
        {
            LogError("Exception in BackgroundUploadJob worker thread", ex);

            // Abort the upload process.
            try
            {
                // An abort is only sent if a session was opened, because the descriptor id comes
                // from the start acknowledgement.
                if (m_fileUploadAck != null)
                {
                    ServiceAbortTransfer();
                }
            }
            catch (Exception abortex)
            {
                // Abort failures are logged and swallowed so the original exception still reaches
                // the base class handling below.
                LogError("Exception attempting to abort transfer", abortex);
            }

            // Cleared so a later call does not try to abort the same session again.
            m_fileUploadAck = null;

            // Handle the exception in the base class.
            base.HandleAsyncException(ex);
        }

        // Event handlers
        //
        private void OnStartFileUploadCompleted(object sender, UploadFileAsyncCompletedEventArgs<Renmevik.MediaServerUploadService.Core.FileUploadAck> e)
        {
            if (e.Error != null)
            {
                String msg = String.Format("BackgroundUploadJob has failed initiating the file upload for {0}. Error is {1}", Target, e.Error);
                LogError(msg);

                // Only network and timeout errors are retried, and only while under
                // MaxAttemptsOnNetworkFault; network errors also wait first, timeouts retry at
                // once.
                if ((BackgroundTransferJobManager.IsNetworkException(e.Error) || BackgroundTransferJobManager.IsTimeOutException(e.Error)) && m_nbrOfAttemptsPerCall < MaxAttemptsOnNetworkFault)
                {
                    msg = String.Format("Error is due to a timeout or network problem. Retrying (attempt: {0} of {1})", m_nbrOfAttemptsPerCall, MaxAttemptsOnNetworkFault);
                    LogWarning(msg);

                    m_successStartFileUpload = false;
                    m_nbrOfAttemptsPerCall++;

                    if (BackgroundTransferJobManager.IsNetworkException(e.Error))
                    {
                        msg = String.Format("Error is network problem. Waiting before retrying");
                        LogWarning(msg);

                        WaitBeforeRetry();
                    }
                }
                else
                {
                    msg = String.Format("Error is either not due to a timeout/network problem or max. nbr. of attempts exceeded (attempt: {0} of {1}). Giving up", m_nbrOfAttemptsPerCall, MaxAttemptsOnNetworkFault);
                    var ex = BackgroundTransferException.GetWebResultException(e);
                    LogError(msg, ex);

                    // Setting Error while leaving the success flag false means the outcome now
                    // depends on how the worker responds to Error after the wait.
                    Error = ex;
                }
            }
            else
            {
                // The acknowledgement holds the descriptor id and packet size limit used by every
                // later call, and the validated target name.
                m_fileUploadAck = e.Result;
                Target = m_fileUploadAck.ValidatedFileName;
                m_successStartFileUpload = true;
                m_nbrOfAttemptsPerCall = 0;
            }

            // Called on every branch so the worker waiting in WaitAsyncCallResponse is released
            // whatever the outcome.
            AcknowledgeAsyncCallResponse();
        }

        private void OnUploadFileDataPacketCompleted(object sender, UploadFileAsyncCompletedEventArgs<Renmevik.MediaServerUploadService.Core.UploadFileDataPacketAck> e)
        {
            if (e.Error != null)
            {
                String msg = String.Format("BackgroundUploadJob has failed transferring a packet for {0}. Error is {1}", Target, e.Error);
                LogError(msg);

                if ((BackgroundTransferJobManager.IsNetworkException(e.Error) || BackgroundTransferJobManager.IsTimeOutException(e.Error)) && m_nbrOfAttemptsPerCall < MaxAttemptsOnNetworkFault)
                {
                    msg = String.Format("Error is a timeout or network exception in transferring packet {0} (attempt: {1} of {2}). Retrying. ", m_nextUploadPacket, m_nbrOfAttemptsPerCall, MaxAttemptsOnNetworkFault);
                    LogWarning(msg);

                    m_nbrOfAttemptsPerCall++;

                    if (BackgroundTransferJobManager.IsNetworkException(e.Error))
                    {
                        msg = String.Format("Error is a network exception. Waiting before retrying.");
                        LogWarning(msg);

                        WaitBeforeRetry();
                    }
                }
                else
                {
                    msg = String.Format("Error is either not a timeout/network exception or max. nbr of retries exceeded (attempt: {0} of {1}). Giving up.", m_nbrOfAttemptsPerCall, MaxAttemptsOnNetworkFault);
                    var ex = BackgroundTransferException.GetWebResultException(e);
                    LogError(msg, ex);

                    Error = ex;
                }
            }
            else
            {
                // This increment is the success signal read by ServiceTransferPacket and the
                // Transfer loop.
                ++m_nextUploadPacket;
                m_nbrOfAttemptsPerCall = 0;
            }

            AcknowledgeAsyncCallResponse();
        }

        private void OnEndFileUploadCompleted(object sender, UploadFileAsyncCompletedEventArgs<Renmevik.MediaServerUploadService.Core.FileUploadEndOrAbortAck> e)
        {
            if (e.Error != null)
            {
                String msg = String.Format("BackgroundUploadJob has failed closing the file transfer for {0}. Error is {1}", Target, e.Error);
                LogError(msg);

                if ((BackgroundTransferJobManager.IsNetworkException(e.Error) || BackgroundTransferJobManager.IsTimeOutException(e.Error)) && m_nbrOfAttemptsPerCall < MaxAttemptsOnNetworkFault)
                {
                    msg = String.Format("Error is due to a timeout or a network problem (attempt: {0} of {1}). Retrying.", m_nbrOfAttemptsPerCall, MaxAttemptsOnNetworkFault);
                    LogWarning(msg);

                    m_successEndFileUpload = false;
                    m_nbrOfAttemptsPerCall++;

                    if (BackgroundTransferJobManager.IsNetworkException(e.Error))
                    {
                        msg = String.Format("Error is network problem. Waiting before retrying");
                        LogWarning(msg);

                        WaitBeforeRetry();
                    }
                }
                else
                {
                    msg = String.Format("Error is either not due to a network problem or max. nbr. of attempts exceeded (attempt: {0} of {1}). Giving up", m_nbrOfAttemptsPerCall, MaxAttemptsOnNetworkFault);
                    var ex = BackgroundTransferException.GetWebResultException(e);
                    LogError(msg, ex);

                    Error = ex;
                }
            }
            else
            {
                // The only place that lets the close loop in ServiceCloseTransfer end normally.
                m_successEndFileUpload = true;

                m_nbrOfAttemptsPerCall = 0;
            }

            AcknowledgeAsyncCallResponse();
        }

        private void OnAbortFileUploadCompleted(object sender, UploadFileAsyncCompletedEventArgs<Renmevik.MediaServerUploadService.Core.FileUploadEndOrAbortAck> e)
        {
            if (e.Error != null)
            {
                String msg = String.Format("BackgroundUploadJob has failed aborting the file transfer for {0}.", Target);
                var ex = BackgroundTransferException.GetWebResultException(e);
                LogError(msg, ex);

                // Keeps the first recorded error, so the failure that caused the abort is not
                // hidden by the abort's own failure.
                if (Error == null)
                {
                    Error = ex;
                }
            }
            AcknowledgeAsyncCallResponse();
        }

        // Helpers
        //
        private Byte[] GetDataPacket(int dataPacketIndex)
        {
            // A packet can be read only between PrepareTransfer opening the stream and Clear
            // closing it.
            if (m_fileStream == null)
                throw new InvalidOperationException();

            int packetSize = GetPacketSize();
            // The cast to Int64 before multiplying avoids int overflow on large files; for example
            // packet 10000 at 262144 bytes is offset 2621440000, above int.MaxValue.
            Int64 fileByteOffset = (Int64)dataPacketIndex * packetSize;

            // Extract the data from the packet.
            m_fileStream.Seek(fileByteOffset, System.IO.SeekOrigin.Begin);

            Byte[] data = new Byte[packetSize];
            // The stream is positioned explicitly for each packet, so a resend reads the same
            // bytes as the first attempt.
            int extracted = m_fileStream.Read(data, 0, packetSize);

            // Prepare packet for the actual size of extracted data.
            if (extracted < packetSize)
            {
                // For example a 600000-byte file with 262144-byte packets reads 75712 bytes for
                // packet 2, which is returned as a 75712-byte array rather than a padded one.
                Byte[] truncatedData = new Byte[extracted];
                Array.Copy(data, truncatedData, extracted);
                return (truncatedData);
            }

            return (data);
        }

        private int GetPacketSize()
        {
            // Service may not accept data packets greater than a certain size.
            if (m_fileUploadAck == null)
                throw new InvalidOperationException();

            // Returns the smaller of the local limit and the service's limit; a service maximum of
            // 100000 gives 100000, while 1000000 gives 262144.
            if (PACKET_SIZE >= m_fileUploadAck.MaxDataPacketSize)
                return (m_fileUploadAck.MaxDataPacketSize);

            return (PACKET_SIZE);
        }

        private int GetPacketCount()
        {
            if (m_fileUploadAck == null || m_fileStream == null)
                throw new InvalidOperationException("BackgroundUploadJob.GetPacketCount");

            // An empty file is rejected because it would yield zero packets.
            if (m_fileStream.Length == 0)
                throw new BackgroundTransferException(BackgroundTransferExceptionCode.EmptySourceFile, new string[] { m_source });

            // Rounds up: a 600000-byte file gives 2 full packets (524288 bytes) plus a remainder
            // of 75712, so the count is 3.
            Int64 count = m_fileStream.Length / GetPacketSize();

            if ((m_fileStream.Length % GetPacketSize()) != 0)
                count++;

            return ((int)count);
        }
    }
}
