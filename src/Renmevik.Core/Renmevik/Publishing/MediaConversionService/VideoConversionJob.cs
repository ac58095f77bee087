/*
 * Runs a video conversion as a job: the Source, Target and EncodingProfile setters fill a
 * conversion document, and once input and output paths are set the job becomes Pending. Resume
 * starts the converter on a new worker thread, while Suspend and Cancel ask the converter to
 * cancel. The converter's StateChanged events then move the job to Converting, Completed, Failed,
 * Suspended or Cancelled, retrying with a reset converter when its error is flagged as retryable.
 * Progress is measured against the source file's size, read whenever Source is set.
 */
using System;
using System.IO;
using System.Threading;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Library.Base;

namespace Renmevik.Publishing.MediaConversionService
{
	/// <summary>
	/// Class implements IVideoConversionJob for Video jobs
	/// </summary>
    public class VideoConversionJob : DisposableObject, IVideoConversionJob
    {
        /// <summary>
        /// Instance of a video converter
        /// </summary>
        private IVideoConverter m_videoConverter;
        /// <summary>
        /// Job state
        /// </summary>
        private ConversionJobState m_state;
        /// <summary>
        /// Conversion document to pass to the converter
        /// </summary>
        private IConversionDocument m_conversionDocument;
        /// <summary>
        /// Source file size
        /// </summary>
        private long m_sourceSize = 1;
        /// <summary>
        /// A worker thread
        /// </summary>
        private Thread m_workerThread;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="videoConverter"></param>
        public VideoConversionJob(IVideoConverter videoConverter)
        {
            // A new job has its own Guid, no session and an empty document, and stays NotReady
            // until both paths are set.
            Id = Guid.NewGuid();
            SessionId = Guid.Empty;
            m_conversionDocument = new ConversionDocument();
            m_state = ConversionJobState.NotReady;

            // The converter's events drive the job's later states and progress notifications, so
            // they are hooked before any Resume.
            m_videoConverter = videoConverter;
            m_videoConverter.StateChanged += OnVideoConverterStateChanged;
            m_videoConverter.ProgressChanged += OnVideoConverterProgressChanged;
        }

        protected override void DisposeDerived()
        {
            // Clearing the converter after unsubscribing and disposing makes a repeated
            // DisposeDerived call skip this block.
            if (m_videoConverter != null)
            {
                m_videoConverter.StateChanged -= OnVideoConverterStateChanged;
                m_videoConverter.ProgressChanged -= OnVideoConverterProgressChanged;

                m_videoConverter.Dispose();
                m_videoConverter = null;
            }
        }

		/// <summary>
		/// Constructor with session id
		/// </summary>
		/// <param name="videoConverter"></param>
		/// <param name="sessionId"></param>
		public VideoConversionJob(IVideoConverter videoConverter, Guid sessionId)
            : this(videoConverter)
        {
            SessionId = sessionId;
        }

        #region IVideoConversionJob implementation

        public event JobFailedHandler ConversionJobFailed;
        public event JobCompletedHandler ConversionJobCompleted;
        public event JobModifiedHandler ConversionJobModified;

        public MediaType MediaType { get { return MediaType.Video; } }
        public Guid Id { get; protected set; }
        public Guid SessionId { get; protected set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public Uri Source
        {
            get
            {
                return m_conversionDocument.InputPath != null ? m_conversionDocument.InputPath : null;
            }
            set
            {
                // Settings are locked only while IsRunning, that is in Converting or Resuming.
                if (IsRunning)
                {
                    throw new InvalidOperationException();
                }
                m_conversionDocument.InputPath = value != null ? value : null;

                // The size is read before TrySwitchToPending so Progress already has its total
                // when the job turns Pending.
                GetSourceSize();
                TrySwitchToPending();
            }
        }
        public Uri Target
        {
            get { return m_conversionDocument.OutputPath != null ? m_conversionDocument.OutputPath : null; }
            set
            {
                if (IsRunning)
                {
                    throw new InvalidOperationException();
                }

                m_conversionDocument.OutputPath = value != null ? value : null;

                TrySwitchToPending();
            }
        }
        public IEncodingProfile EncodingProfile
        {
            set {
                if (IsRunning)
                {
                    throw new InvalidOperationException();
                }
                // A null profile fails the is check too and throws ArgumentException.
                if (! (value is IVideoAudioEncodingProfile))
                {
                    throw new ArgumentException();
                }
                // The profile is stored but is not among the settings TrySwitchToPending requires.
                m_conversionDocument.EncodingProfile = value;
                TrySwitchToPending();
            }
        }

        // To retrieve video properties through a publishing job
        public MediaProperties VideoProperties { get { return m_conversionDocument.OutputMediaProperties; } }

        public ConversionJobState State
        {
            get { return m_state; }
            private set
            {
                if (value == m_state)
                    return;

                m_state = value;
                NotifyConversionJobModified("State");
            }
        }
        public bool IsRunning { get { return State == ConversionJobState.Converting || State == ConversionJobState.Resuming; } }
        public Progress Progress
        {
            get
            {
                // Total is the source size in bytes, 1 until a source file is found: with a
                // 2,000,000-byte source and the converter's Current at 500,000 this gives
                // Progress(500000, 2000000), and Completed reports Progress(2000000, 2000000).
                if (State == ConversionJobState.Completed)
                    return new Progress(m_sourceSize, m_sourceSize);

                return new Progress(m_videoConverter.Progress.Current, m_sourceSize);
            }
        }

        /// <summary>
        /// Set only by the job, from a Start exception or from the converter's error when it fails.
        /// </summary>
        public Exception Error { get; private set; }

		/// <summary>
		/// Resume a job
		/// </summary>
        public void Resume()
        {
            // Only Pending, Suspended and Resuming are accepted; other states throw, and a second
            // call while Resuming is ignored so the converter is not started twice.
            if (State != ConversionJobState.Pending && State != ConversionJobState.Suspended && State != ConversionJobState.Resuming)
            {
                throw new InvalidOperationException();
            }

            if (State == ConversionJobState.Resuming)
            {
                // Do nothing
                return;
            }

            // Resuming is set before the thread starts so IsRunning already locks the settings; a
            // new Thread is created each time because a started thread cannot be started again,
            // and Resume returns without waiting for the converter.
            State = ConversionJobState.Resuming;
            m_workerThread = new Thread(DoWork);
            m_workerThread.Start();
        }

		/// <summary>
		/// Method ran a a separate thread to start transcoding
		/// </summary>
		protected void DoWork()
		{
			try
			{
				// When Start throws, the job is marked Failed and Error and the failure event are
				// set.
				m_videoConverter.Start(m_conversionDocument);
			}
			catch (Exception exc)
			{
				// The field is set directly, so no "State" notification is raised; Error is
				// assigned before ConversionJobFailed so subscribers can read it.
				m_state = ConversionJobState.Failed;
				Error = exc;
				NotifyConversionJobFailed();
			}
		}


		/// <summary>
		/// Determines is the current job is suspendable
		/// </summary>
		/// <returns></returns>
		public bool IsSuspendable { get { return true; } }

		/// <summary>
		/// Suspend an active job
		/// </summary>
		public void Suspend()
        {
            // The job waits in Suspending until the converter reports Cancelled; the handler then
            // deletes the partial output, resets the converter and sets Suspended, ready for
            // Resume.
            State = ConversionJobState.Suspending;
            m_videoConverter.Cancel();
        }

		/// <summary>
		/// Cancel a job
		/// </summary>
		public void Cancel()
        {
            // A completed or failed job keeps its final state.
            if (State == ConversionJobState.Completed || State == ConversionJobState.Failed)
            {
                return;
            }
            // This is the same converter cancel as Suspend; the Cancelling state is what makes the
            // handler end in Cancelled instead of Suspended.
            State = ConversionJobState.Cancelling;
            m_videoConverter.Cancel(); 
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Ignores other converters' events and branches on the converter's current State, not on
        /// the newState argument.
        /// </summary>
        private void OnVideoConverterStateChanged(IMediaConverter converter, IConversionDocument conversionDocument, MediaConverterState oldState, MediaConverterState newState)
        {
            if (!converter.Equals(m_videoConverter))
            {
                return;
            }

            if (m_videoConverter.State == MediaConverterState.Converting)
            {
                State = ConversionJobState.Converting;
            }
            else if (m_videoConverter.State == MediaConverterState.Completed)
            {
                // Set directly: listeners get ConversionJobCompleted rather than a "State"
                // ConversionJobModified notification.
                m_state = ConversionJobState.Completed;
                NotifyConversionJobCompleted();
            }
            else if (m_videoConverter.State == MediaConverterState.Failed)
            {
                MediaConverterException mediaConverterException = m_videoConverter.Error as MediaConverterException;
                // Only a MediaConverterException flagged ClientShouldRetry is retried; any other
                // error, or none, marks the job Failed with the converter's error.
                if (mediaConverterException != null && mediaConverterException.ClientShouldRetry)
                {
                    // The retry deletes the output file, resets the converter and calls Resume; if
                    // any of that throws, the job fails with Error read from the converter rather
                    // than the retry's exception.
                    try {
                        RetryOnConverterError();
                    } catch (Exception)
                    {
                        m_state = ConversionJobState.Failed;
                        Error = m_videoConverter.Error;
                        NotifyConversionJobFailed();
                    }
                }
                else
                {
                    m_state = ConversionJobState.Failed;
                    Error = m_videoConverter.Error;
                    NotifyConversionJobFailed();
                }
            }
            else if (m_videoConverter.State == MediaConverterState.Cancelled)
            {
                // Suspend and Cancel both end in a converter Cancelled state, so the job's own
                // state tells them apart.
                if (State == ConversionJobState.Suspending)
                {
                    ResetConverter();
                    State = ConversionJobState.Suspended;
                }
                else
                {
                    State = ConversionJobState.Cancelled;
                }
            }
        }

        private void OnVideoConverterProgressChanged(IMediaConverter converter)
        {
            // Only the notification is raised; listeners read the new figures through Progress.
            NotifyConversionJobModified("Progress");
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            // Both Source and Target must be set, since OriginalString is read from each.
            return string.Format("Video conversion job. Input: {0} Output:{1}", Source.OriginalString, Target.OriginalString);
        }

        #endregion

        #region Private Methods

		/// <summary>
		/// Retrieves the size of a source file 
		/// </summary>
        private void GetSourceSize()
        {
            // With no usable input path or no file on disk, m_sourceSize keeps its earlier value,
            // which is 1 if no size was ever read.
            if (m_conversionDocument == null || m_conversionDocument.InputPath == null || string.IsNullOrEmpty(m_conversionDocument.InputPath.AbsolutePath))
            {
                return;
            }

            if (!File.Exists(m_conversionDocument.InputPath.LocalPath))
            {
                return;
            }

            FileInfo info = new FileInfo(m_conversionDocument.InputPath.LocalPath);
            m_sourceSize = info.Length;
        }

        /// <summary>
        /// Delete the target file and re-init the converter
        /// </summary>
        private void ResetConverter()
        {
            // Removes the partial output at Target's local path before the converter is reset.
            if (File.Exists(Target.LocalPath))
            {
                File.Delete(Target.LocalPath);
            }

            m_videoConverter.Reset();
        }

		/// <summary>
		/// Retry a job in case of an error
		/// </summary>
		private void RetryOnConverterError()
        {
            ResetConverter();
            // Resume accepts Pending, so setting it lets Resume move the job to Resuming and start
            // a new worker thread for the next attempt.
            State = ConversionJobState.Pending;// So that it restarts transcoding
            Resume();
        }
        #endregion

        #region Notifications

		/// <summary>
		/// Notifies that the job failed
		/// </summary>
        private void NotifyConversionJobFailed()
        {
            if (ConversionJobFailed != null)
            {
                ConversionJobFailed(this);
            }
        }

		/// <summary>
		/// Notifies that the job completed
		/// </summary>
        private void NotifyConversionJobCompleted()
        {
            if (ConversionJobCompleted != null)
            {
                ConversionJobCompleted(this);
            }
        }

		/// <summary>
		/// Notifies that the job changed
		/// </summary>
        private void NotifyConversionJobModified(string propertyName)
        {
            if (ConversionJobModified != null)
            {
                ConversionJobModified(this, propertyName);
            }
        }
        #endregion

		/// <summary>
		/// Set job state to pending if all required properies are validated
		/// </summary>
        private void TrySwitchToPending()
        {
            // Only the two paths are checked; with either missing the state is left unchanged.
            if (m_conversionDocument.InputPath != null && m_conversionDocument.OutputPath != null)
            {
                State = ConversionJobState.Pending;
            }
        }
    }
}
