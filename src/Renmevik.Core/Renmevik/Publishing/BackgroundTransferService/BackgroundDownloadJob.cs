/*
 * Downloads one HTTP(S) source into a local file in packets, reports progress after each packet,
 * and resumes with a byte range after network faults. Assign sets an estimated total size and
 * queues a HEAD request on the manager's shared task factory to get the real size. DoWorkInternal
 * opens a unique target file and a response (PrepareDownload, PrepareRequest), then Transfer loops
 * on DownloadNextPacket until it returns 0. The steps share m_fileStream and m_webRequestState: a
 * retry closes the response and reopens it from the file's current position. PrepareWork must have
 * created m_stopWatch and m_webRequestState first, and Clear releases everything.
 */
namespace Renmevik.Publishing.BackgroundTransferService
{
    using Renmevik.Common;
    using Renmevik.Component.ReporterLib;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net;

    /// <summary>
    /// The total in m_jobProgress can be set up to three times: the extension estimate, the HEAD
    /// result and the ContentLength of the first GET.
    /// </summary>
    class BackgroundDownloadJob : BackgroundTransferJob, IBackgroundTransferJob, IBackgroundWorker
    {
        /// <summary>
        /// Target file writer; null after Clear until the next PrepareDownload. Its Position is the
        /// resume offset for ranged requests.
        /// </summary>
        private JavaFileOutputStream m_fileStream;
        /// <summary>
        /// Consecutive failed reads of the current packet, compared with MaxAttemptsOnNetworkFault
        /// and reset after every successful read.
        /// </summary>
        private int m_nbrOfAttemptsForPacket = 0;
        /// <summary>
        /// Consecutive failed attempts to open a response; reset to 0 as soon as one succeeds.
        /// </summary>
        private int m_nbrOfAttemptsForPrepare = 0;
        private WebRequestState m_webRequestState;
        /// <summary>
        /// Packet counter, used only in log messages here.
        /// </summary>
        private int m_nextDownloadPacket;
        private Stopwatch m_stopWatch;
        /// <summary>
        /// ContentLength of the first, unranged response; the expected final file length, used to
        /// tell a short read from the real end of the download.
        /// </summary>
        private long m_remoteFileSize;

        /// <summary>
        /// Request and read timeouts take this in milliseconds: 30 * 1000 = 30000.
        /// </summary>
        private int TIMEOUT = 30; // seconds

        public BackgroundDownloadJob(IComponentLogger logger)
            : base(logger)
        {
        }

        internal BackgroundDownloadJob(Guid sessionId, IComponentLogger logger)
            : base(sessionId, logger)
        {
        }

        public override void Assign(string source, string target)
        {
            base.Assign(source, target);

            // An estimate is set first so progress has a nonzero total at once; a source ending in
            // .MP4 shows 50,000,000 until the HEAD request answers.
            m_jobProgress.BytesTotal = GetUpperBoundFileSize();
            // The HEAD request runs on the manager's shared factory, so Assign returns without
            // waiting. A result of 0, from a failure or an unusable header, leaves the estimate in
            // place.
            BackgroundDownloadManager.Instance.NonConcurrentTaskFactory.StartNew(() =>
            {
                var size = GetRemoteFileSize();
                if (size != 0)
                {
                    m_jobProgress.BytesTotal = size;
                }
            }
            );

            this.State = BackgroundWorkerState.Initialized;
         
        }

        /// <summary>
        /// Sends a HEAD request and reads Content-Length. Any failure is logged and yields 0 rather
        /// than an exception, so callers treat 0 as unknown.
        /// </summary>
        protected UInt64 GetRemoteFileSize()
        {
            LogInfo(String.Format("BackgroundDownloadJob: Getting file size of {0}", Source));

            var remoteRequest = WebRequest.Create(Source) as HttpWebRequest;
            remoteRequest.Credentials = Credentials?.NetworkCredentials;
            // A null Proxy sends the request directly, without a proxy.
            remoteRequest.Proxy = null;
            remoteRequest.Method = "HEAD";
            remoteRequest.Timeout = 1000 * TIMEOUT;

            UInt64 remoteFileSize = 0;

            try
            {
                using (var remoteResponse = remoteRequest.GetResponse() as HttpWebResponse)
                {
                    // TryParse leaves 0 when the header is missing or is not a number.
                    UInt64.TryParse(remoteResponse.Headers.Get("Content-Length"), out remoteFileSize);
                    remoteResponse.Close();
                }
            }
            catch (Exception ex)
            {
                Exception exception = new Exception("BackgroundDownloadJob: Unable to retrieve remote file size", ex);
                LogError(exception);
            }

            LogInfo(String.Format("BackgroundDownloadJob: File size of {0} is {1} Kbytes", Source, (float)remoteFileSize / 1000f));
            return remoteFileSize;
        }

        /// <summary>
        /// Guesses a size from the extension of Source, lower-cased so .PNG matches too. Any
        /// exception, for example from a null Source, falls back to the same 5,000,000 default.
        /// </summary>
        protected UInt64 GetUpperBoundFileSize()
        {
            try
            {
                var extension = Path.GetExtension(Source).ToLower();
                if (extension.Contains("jpg") || extension.Contains("png"))
                {

                    return 1000000;

                }
                if (extension.Contains("mp4") || extension.Contains("wmv") || extension.Contains("avi"))
                {

                    return 50000000;

                }

                return 5000000;
            }
            catch (Exception )
            {
                return 5000000;
            }
        }

        /// <summary>
        /// Puts a counter before the extension until no file has that name: if photo.jpg and
        /// photo(1).jpg exist, this returns photo(2).jpg. A path that does not exist comes back
        /// unchanged.
        /// </summary>
        private string GetUniqueFilePath(string filepath)
        {
            if (File.Exists(filepath))
            {
                string ext = Path.GetExtension(filepath);
                // The extension is cut off so the counter goes in front of it. ext is empty when
                // there is none, so data becomes data(1).
                string filepathtmp = filepath.Substring(0, filepath.Length - ext.Length);

                int i = 1;
                while (File.Exists(string.Format("{0}({1}){2}", filepathtmp, i, ext)))
                    i++;

                return string.Format("{0}({1}){2}", filepathtmp, i, ext);
            }
            return filepath;
        }

        /// <summary>
        /// The stopwatch and request state are created only when absent, so they last across runs
        /// until Clear drops them.
        /// </summary>
        protected override void PrepareWork()
        {
            base.PrepareWork();

            if (m_stopWatch == null)
            {
                m_stopWatch = new Stopwatch();
            }

            if (m_webRequestState == null)
            {
                m_webRequestState = new WebRequestState();
            }
        }

        protected override void DoWorkInternal()
        {
            LogVerbose( String.Format("BackgroundDownloadJob: DoWorkInternal"));

            // The order matters because PrepareDownload opens the file and the first response that
            // Transfer reads from.
            PrepareDownload();
            Transfer();
        }

        private void PrepareDownload()
        {
            this.CheckUserRequest();
            this.State = BackgroundWorkerState.Busy;

            // Counters are reset, so retries from an earlier run do not count against this
            // download.
            m_nextDownloadPacket = 0;
            m_nbrOfAttemptsForPacket = 0;
            m_nbrOfAttemptsForPrepare = 0;

            // m_target is overwritten with the chosen free path, and all later steps use the new
            // name.
            m_target = this.GetUniqueFilePath(m_target);
            try
            {
                // Will create new or truncate if existing file
                m_fileStream = new JavaFileOutputStream(m_target);

                LogInfo(String.Format("BackgroundDownloadJob: Preparing download of {0}", Target));
            }
            catch (Exception ex)
            {
                // File errors are wrapped as TargetFileError, which keeps them apart from the
                // source errors raised by PrepareRequest.
                throw new BackgroundTransferException(ex, BackgroundTransferExceptionCode.TargetFileError, m_target);
            }

            this.CheckUserRequest();
            this.State = BackgroundWorkerState.Busy;
            PrepareRequest();
        }

        /// <summary>
        /// Keeps reading until DownloadNextPacket returns 0. A result of -1 means a retry was set
        /// up and nothing was written, so progress is not increased but the loop goes on.
        /// </summary>
        private void Transfer()
        {
            LogInfo("BackgroundDownloadJob: Transferring");

            this.CheckUserRequest();
            this.State = BackgroundWorkerState.Busy;
            // Start continues the same stopwatch instead of resetting it, so time from an earlier
            // run of this instance counts until Clear.
            m_stopWatch.Start();

            long readSize = -1;
            while (readSize != 0)
            {
                readSize = DownloadNextPacket();

                this.CheckUserRequest();
                this.State = BackgroundWorkerState.Busy;

                if (readSize != -1)
                {
                    m_jobProgress.BytesTransferred += (UInt64)readSize;
                }

                LogVerbose(String.Format("BackgroundDownloadJOb Notifying progress {0} of {1} ({2})", m_jobProgress.BytesTransferred, m_jobProgress.BytesTotal, m_jobProgress.Percent));
                // Progress is signalled after every pass, including passes that only set up a
                // retry.
                this.NotifyBackgroundWorkModified("Progress");
            }

            m_stopWatch.Stop();

            // The rate is bytes / (seconds * 1000): 2,000,000 bytes in 4 s logs 2000 Kbytes at 500
            // KB/s.
            LogInfo(String.Format("BackgroundDownloadJob: File transfer has taken {0} sec. for {1:f2} Kbytes ({2:f2} KB/s)", m_stopWatch.Elapsed.TotalSeconds, (float)m_fileStream.Length /1000, ((float)m_fileStream.Length / (m_stopWatch.Elapsed.TotalSeconds * 1000))));
        }

        /// <summary>
        /// Opens a GET response for Source that starts at the file's current position; AddRange
        /// asks for the bytes from that offset to the end.
        /// </summary>
        private void PrepareRequest()
        {
            LogInfo("BackgroundDownloadJob: BackgroundDownloadJob: Prepare request");
            this.State = BackgroundWorkerState.Busy;

            try
            {
                // Sec if callled on a request which had an issue in stream read
                this.CheckUserRequest();
                // Any earlier response and stream are released before they are replaced, so a
                // retry does not leave the old connection open.
                this.CloseRequest();

                long filePosition = m_fileStream.Position;
                m_webRequestState.Request = WebRequest.Create(Source) as HttpWebRequest;
                m_webRequestState.Request.Credentials = Credentials?.NetworkCredentials;
                m_webRequestState.Request.Proxy = null;
                m_webRequestState.Request.Timeout = 1000 * TIMEOUT;

                // A position of 0 means a fresh download, so no Range header is sent.
                if (filePosition != 0)
                {
                    m_webRequestState.Request.AddRange(filePosition);
                }
                m_webRequestState.Response = m_webRequestState.Request.GetResponse() as HttpWebResponse;
                m_webRequestState.StreamResponse = m_webRequestState.Response.GetResponseStream();

                // Only an unranged response gives the whole length. A ranged ContentLength covers
                // just the remaining bytes, so it must not overwrite m_remoteFileSize.
                if (filePosition == 0)
                {
                    this.m_remoteFileSize = m_webRequestState.Response.ContentLength;

                    if (this.m_remoteFileSize != (long)m_jobProgress.BytesTotal)
                    {
                        this.m_jobProgress.BytesTotal = (UInt64)m_remoteFileSize;
                        this.NotifyBackgroundWorkModified("Progress");

                        LogInfo(String.Format("BackgroundDownloadJob: File size of {0} is {1} Kbytes", Source, ((float)m_remoteFileSize / 1000)));
                    }
                }

                // Reset the attempts
                m_nbrOfAttemptsForPrepare = 0;
            }
            catch (Exception ex)
            {
                // A network fault retries by calling this method again after WaitBeforeRetry, and
                // the return keeps the outer call from reaching the throw. With
                // MaxAttemptsOnNetworkFault = 3 the counter goes 0, 1, 2 through the retries and
                // the fourth failure throws, so there are four tries in all.
                if (BackgroundDownloadManager.IsNetworkException(ex))
                {
                    if (m_nbrOfAttemptsForPrepare < this.MaxAttemptsOnNetworkFault)
                    {
                        String reporterMsg = String.Format("BackgroundDownloadJob: Network exception while preparing download request for {0} (Attempt {1}). Retrying in {2} msec.", Source, m_nbrOfAttemptsForPrepare, WaitRetryTimeOut);
                        LogWarning(reporterMsg);

                        m_nbrOfAttemptsForPrepare++;

                        WaitBeforeRetry();
                        PrepareRequest();
                        return;
                    }
                }

                string details = String.Format("BackgroundDownloadJob: Either not a network exception or max. attempst exceeded in preparing transfer for {0} (Nbr of attempts = {1}). Details: {2}. Giving up.", Source, m_nbrOfAttemptsForPrepare, ex.Message);
                LogError(details, ex);

                // Any other failure ends the job with DownloadSourceFileError.
                throw new BackgroundTransferException(ex, BackgroundTransferExceptionCode.DownloadSourceFileError, this.Source);
            }
        }

        /// <summary>
        /// Reads one buffer from the open response into the file. It returns the number of bytes
        /// read, 0 at the end, or -1 after a retry has reopened the response at the current file
        /// position.
        /// </summary>
        private long DownloadNextPacket()
        {
            int readSize = -1;

            try
            {
                string reporterMsg = String.Format("BackgroundDownloadJob: Downloading packet {0} for {1} (Attempt {2}).", m_nextDownloadPacket, Source, m_nbrOfAttemptsForPacket);
                LogVerbose(reporterMsg);

                var tmpstream = m_webRequestState.StreamResponse;
                tmpstream.ReadTimeout = TIMEOUT * 1000;
                // Read can return fewer bytes than the buffer holds, and only readSize bytes are
                // written.
                readSize = tmpstream.Read(m_webRequestState.Buffer, 0, m_webRequestState.Buffer.Length);
                if (m_fileStream!= null)
                {
                    m_fileStream.Write(m_webRequestState.Buffer, 0, readSize);
                    // Each packet is flushed, so the channel-based Length used below includes
                    // everything received so far.
                    m_fileStream.Flush();
                }
                // A read of 0 before the expected length becomes an IOException.
                // IsNetworkException counts that as a network fault, so it takes the retry path
                // and resumes by range.
                if (readSize == 0 && m_remoteFileSize > m_fileStream.Length)
                {
                    LogWarning($"Response stream returned 0 while download is not complete Expected: {m_remoteFileSize}, Effective: {m_fileStream.Length}");
                    throw new IOException("Response stream returned 0 while download is not complete");
                }
            }
            catch (Exception ex)
            {
                string reporterMsg = String.Format("BackgroundDownloadJob: Exception while downloading packet {0} for {1} (Attempt {2} Byte downloaded {3} out of {4}).", m_nextDownloadPacket, Source, m_nbrOfAttemptsForPacket, m_fileStream.Length, m_remoteFileSize);
                LogError(reporterMsg, ex);

                // Sometimes getting this exception when stream is reading last packet
                if (m_fileStream.Length == m_remoteFileSize)
                {
                    reporterMsg = String.Format("BackgroundDownloadJob: exception should not be since the end of stream has been reached --> complete download", new object[0]);
                    LogWarning(reporterMsg);
                    m_nbrOfAttemptsForPacket = 0;
                    m_nextDownloadPacket++;
                    return 0;
                }

                if (BackgroundDownloadManager.IsNetworkException(ex))
                {
                    // Retry current packet if max. attempts has not been exceeded yet
                    if (m_nbrOfAttemptsForPacket < this.MaxAttemptsOnNetworkFault)
                    {

                        reporterMsg = String.Format("BackgroundDownloadJob: Exception is a network exception. Retrying in {0} msec.", WaitRetryTimeOut);
                        LogWarning(reporterMsg);

                        m_nbrOfAttemptsForPacket++;

                        WaitBeforeRetry();
                        // PrepareRequest reopens the response at m_fileStream.Position, so only
                        // the missing bytes are requested again.
                        PrepareRequest();
                        return -1;
                    }
                }

                reporterMsg = String.Format("BackgroundDownloadJob: Exception is either not a network exception or max. nbr of attempts exceeded (Attempt {0} of {1}). Details follow. Giving up.", m_nbrOfAttemptsForPacket, MaxAttemptsOnNetworkFault);
                LogError(reporterMsg, ex);

                reporterMsg = String.Format("BackgroundDownloadJob: Exception while downloading packet {0} for {1} (Attempt {2}).", m_nextDownloadPacket, Source, m_nbrOfAttemptsForPacket);
                // Failures that are not network faults, or that go past the attempt limit, are
                // rethrown as a plain Exception with the original as the inner exception.
                throw new Exception(reporterMsg, ex);
            }

            // A successful read resets the attempt count, so the limit applies only to consecutive
            // failures of one packet.
            m_nbrOfAttemptsForPacket = 0;
            m_nextDownloadPacket++;

            {
                string reporterMsg = String.Format("BackgroundDownloadJob: {0} bytes read, pos in file {1}, length of file {2}", readSize, m_fileStream.Position, m_fileStream.Length);
                LogVerbose(reporterMsg);
            }

            return readSize;
        }

        /// <summary>
        /// Closes the response and its stream and drops the request. It does nothing when
        /// m_webRequestState is null, and because each part is checked it can be called again with
        /// no effect.
        /// </summary>
        private void CloseRequest()
        {
            if (m_webRequestState != null && m_webRequestState.Response != null)
            {
                m_webRequestState.Response.Close();
                m_webRequestState.Response.Dispose();
                m_webRequestState.Response = null;
            }

            if (m_webRequestState != null && m_webRequestState.StreamResponse != null)
            {
                m_webRequestState.StreamResponse.Close();
                m_webRequestState.StreamResponse.Dispose();
                m_webRequestState.StreamResponse = null;
            }

            if (m_webRequestState != null)
            {
                m_webRequestState.Request = null;
            }
        }

        /// <summary>
        /// Releases the file, stopwatch, response and buffer. PrepareWork has to run again before
        /// another download because it recreates the stopwatch and request state.
        /// </summary>
        public override void Clear(bool nuke)
        {
            base.Clear(nuke);

            if (m_fileStream!=null)
            {
                m_fileStream.Close();
                m_fileStream.Dispose();
                m_fileStream = null;
            }

            m_stopWatch = null;

            CloseRequest();

            if (m_webRequestState != null)
            {
                if (m_webRequestState.Buffer!=null)
                    m_webRequestState.Buffer = null;
            }
            m_webRequestState = null;
        }

        public override IBackgroundTransferCredentials Credentials { get; set; }
    }



    /// <summary>
    /// Wraps a Java.IO.FileOutputStream behind the small stream interface the job uses. Length and
    /// Position come from the file channel.
    /// </summary>
    class JavaFileOutputStream : IDisposable
    {
        private Java.IO.FileOutputStream m_fileOuputStream;

        public JavaFileOutputStream(string filename)
        {
            // Java's FileOutputStream(String) creates the file, or truncates it if it already
            // exists.
            m_fileOuputStream = new Java.IO.FileOutputStream(filename);
        }
        public void Close()
        {
            m_fileOuputStream.Close();
        }
        public void Dispose()
        {
            m_fileOuputStream.Dispose();
        }
        public void Write(byte[] array, int offset, int count)
        {
            m_fileOuputStream.Write(array, offset, count);
        }
        public void Flush()
        {
            m_fileOuputStream.Flush();
        }

        /// <summary>
        /// Size of the file, read through the channel; 0 when the stream or its channel is null.
        /// </summary>
        public long Length
        {
            get
            {
                if (m_fileOuputStream?.Channel==null)
                {
                    return 0; 
                }
                return m_fileOuputStream.Channel.Size();
            }
        }

        /// <summary>
        /// Channel position. After the sequential writes in this class it equals the number of
        /// bytes written, and PrepareRequest uses it as the resume offset.
        /// </summary>
        public long Position
        {
            get
            {
                if (m_fileOuputStream?.Channel == null)
                {
                    return 0;
                }
                return m_fileOuputStream.Channel.Position();
            }
        }
    }
}
