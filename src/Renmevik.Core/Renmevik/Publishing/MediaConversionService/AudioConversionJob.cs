/*
 * Wraps an audio converter as a conversion job: the Source, Target and EncodingProfile setters
 * fill a conversion document, and once all three are set the job moves from NotReady to Pending.
 * Resume hands that document to the converter, while Suspend and Cancel ask the converter to
 * cancel. The converter's StateChanged events then move the job to Converting, Completed, Failed,
 * Suspended or Cancelled. A failure the converter flags as retryable deletes the partial output,
 * resets the converter and starts it again.
 */
using System;
using System.IO;
using Renmevik.Common;
using Renmevik.Component.Media;

namespace Renmevik.Publishing.MediaConversionService
{
	/// <summary>
	/// Class implements IMediaConversionJob for Audio Conversion jobs
	/// </summary>
    public class AudioConversionJob : DisposableObject, IMediaConversionJob
    {
        /// <summary>
        /// Instance of an audio converter
        /// </summary>
        private IAudioConverter m_audioConverter;
        /// <summary>
        /// Conversion document to pass to the converter
        /// </summary>
        private IConversionDocument m_conversionDocument;
        /// <summary>
        /// Job state
        /// </summary>
        private ConversionJobState m_state;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="audioConverter"></param>
        public AudioConversionJob(IAudioConverter audioConverter)
        {
            // A new job has its own Guid, no session (Guid.Empty) and an empty document, and stays
            // NotReady until TrySwitchToPending sees all three settings.
            Id = Guid.NewGuid();
            SessionId = Guid.Empty;
            m_conversionDocument = new ConversionDocument();
            m_state = ConversionJobState.NotReady;

            // From here the converter's StateChanged and ProgressChanged events drive the job's
            // later states and progress notifications.
            m_audioConverter = audioConverter;
            m_audioConverter.StateChanged += OnAudioConverterStateChanged;
            m_audioConverter.ProgressChanged += OnAudioConverterProgressChanged;
        }

        /// <summary>
        /// Handlers are removed before the converter is disposed so it can no longer call back into
        /// this job; the job disposes the converter, so that converter must not be shared with
        /// another job.
        /// </summary>
        protected override void DisposeDerived()
        {
            m_audioConverter.StateChanged -= OnAudioConverterStateChanged;
            m_audioConverter.ProgressChanged -= OnAudioConverterProgressChanged;

            m_audioConverter.Dispose();
        }

		/// <summary>
		/// Constructor with session id
		/// </summary>
		/// <param name="audioConverter"></param>
		/// <param name="sessionId"></param>
        public AudioConversionJob(IAudioConverter audioConverter, Guid sessionId)
            : this(audioConverter)
        {
            SessionId = sessionId;
        }

        #region IMediaConversionJob implementation

        public event JobFailedHandler ConversionJobFailed;
        public event JobCompletedHandler ConversionJobCompleted;
        public event JobModifiedHandler ConversionJobModified;

        public MediaType MediaType { get { return MediaType.Audio; } }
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
                // Settings are locked only while IsRunning, that is in Converting or Resuming;
                // Suspending, Cancelling and every other state accept the change.
                if (IsRunning)
                {
                    throw new InvalidOperationException();
                }
                m_conversionDocument.InputPath = value != null ? value : null;
                // TrySwitchToPending only moves the job forward, so clearing a path leaves the
                // state as it is, while a Completed, Failed or Cancelled job becomes Pending again
                // once all three settings are present.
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
            set
            {
                if (IsRunning)
                {
                    throw new InvalidOperationException();
                }
                // The is check is false for null, so a null profile throws ArgumentException just
                // as any profile that is not an IAudioEncodingProfile does.
                if (!(value is IAudioEncodingProfile))
                {
                    throw new ArgumentException();
                }
                m_conversionDocument.EncodingProfile = value;
                TrySwitchToPending();
            }
        }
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
        /// <summary>
        /// Progress and Error are read live from the converter; Error is non-null only while the
        /// converter itself is in its Failed state.
        /// </summary>
        public Progress Progress { get { return m_audioConverter.Progress; } }
        public Exception Error
        {
            get { return m_audioConverter.State == MediaConverterState.Failed ? m_audioConverter.Error : null; }
        }

		/// <summary>
		/// Resume a job
		/// </summary>
		public void Resume()
		{
			// Only Pending, Suspended and Resuming are accepted; any other state throws.
			if (State != ConversionJobState.Pending && State != ConversionJobState.Suspended && State != ConversionJobState.Resuming)
			{
				throw new InvalidOperationException();
			}

			// A second Resume while the first is still starting is ignored rather than starting
			// the converter twice.
			if (State == ConversionJobState.Resuming)
			{
				// Do nothing
				return;
			}

			// Resuming is set before Start so IsRunning already locks the settings; the handler
			// raises it to Converting when the converter reports that state. Start runs on the
			// caller's thread.
			State = ConversionJobState.Resuming;
			m_audioConverter.Start(m_conversionDocument);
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
			// deletes the partial output, resets the converter and sets Suspended, from which
			// Resume starts it again.
			State = ConversionJobState.Suspending;
			m_audioConverter.Cancel();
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
			// This is the same converter cancel as Suspend; only the Cancelling state tells the
			// handler to end in Cancelled instead of Suspended.
			State = ConversionJobState.Cancelling;
			m_audioConverter.Cancel();
		}

        #endregion

        #region Event handlers

        private void OnAudioConverterStateChanged(IMediaConverter converter, IConversionDocument conversionDocument, MediaConverterState oldState, MediaConverterState newState)
        {
            // Ignores events from any converter but its own, and branches on the converter's
            // current State rather than on the newState argument.
            if (!converter.Equals(m_audioConverter))
            {
                return;
            }

            if (m_audioConverter.State == MediaConverterState.Converting)
            {
                State = ConversionJobState.Converting;
            }
            else if (m_audioConverter.State == MediaConverterState.Completed)
            {
                // The field is set directly, so listeners get ConversionJobCompleted instead of a
                // "State" ConversionJobModified notification.
                m_state = ConversionJobState.Completed;
                NotifyConversionJobCompleted();
            }
            else if (m_audioConverter.State == MediaConverterState.Failed)
            {
                MediaConverterException mediaConverterException = m_audioConverter.Error as MediaConverterException;
                // Only a MediaConverterException flagged ClientShouldRetry triggers a retry; any
                // other error, including none, marks the job Failed and raises
                // ConversionJobFailed.
                if (mediaConverterException != null && mediaConverterException.ClientShouldRetry)
                {
                    RetryOnConverterError();
                }
                else
                {
                    m_state = ConversionJobState.Failed;
                    NotifyConversionJobFailed();
                }
            }
            else if (m_audioConverter.State == MediaConverterState.Cancelled)
            {
                if (State == ConversionJobState.Suspending)
                {
                    // Deleting the partial output and resetting the converter leave the next
                    // Resume no leftover target file.
                    ResetConverter();
                    State = ConversionJobState.Suspended;
                }
                else
                {
                    State = ConversionJobState.Cancelled;
                }
            }
        }

        private void OnAudioConverterProgressChanged(IMediaConverter converter)
        {
            NotifyConversionJobModified("Progress");
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            // Both Source and Target must be set, since OriginalString is read from each.
            return string.Format("Audio conversion job. Input: {0} Output:{1}", Source.OriginalString, Target.OriginalString);
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Delete the target file and re-init the converter
        /// </summary>
        private void ResetConverter()
        {
            // Deletes whatever partial file the converter left at Target's local path before the
            // converter is reset.
            if (File.Exists(Target.LocalPath))
            {
                File.Delete(Target.LocalPath);
            }

            m_audioConverter.Reset();
        }

		/// <summary>
		/// Retry a job in case of an error
		/// </summary>
		private void RetryOnConverterError()
		{
			ResetConverter();
			// Resume rejects every state but Pending, Suspended and Resuming, so the job is put
			// back to Pending; Resume then sets Resuming and calls Start again, all inside the
			// StateChanged handler.
			State = ConversionJobState.Pending;// So that it restarts transcoding
			Resume();
		}

        #endregion

        #region Notifications

		/// <summary>
		/// Notify that the job failed
		/// </summary>
        private void NotifyConversionJobFailed()
        {
            if (ConversionJobFailed != null)
            {
                ConversionJobFailed(this);
            }
        }

		/// <summary>
		/// Notify that the job completed
		/// </summary>
        private void NotifyConversionJobCompleted()
        {
            if (ConversionJobCompleted != null)
            {
                ConversionJobCompleted(this);
            }
        }

		/// <summary>
		/// Notify that the job has been modified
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
		/// Set job state to pending if all props are validated
		/// </summary>
        private void TrySwitchToPending()
        {
            // All three settings must be non-null; with any missing the state is left unchanged.
            if (m_conversionDocument.InputPath != null && m_conversionDocument.OutputPath != null && m_conversionDocument.EncodingProfile != null)
            {
                State = ConversionJobState.Pending;
            }
        }
    }
}
