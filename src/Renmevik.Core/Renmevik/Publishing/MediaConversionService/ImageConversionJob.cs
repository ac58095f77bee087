using System;
using System.IO;
using System.Threading;
using Renmevik.Component.Media;

namespace Renmevik.Publishing.MediaConversionService
{
	/// <summary>
	/// Class implements the IMediaConversionJob interface for Images
	/// </summary>
	public class ImageConversionJob : Renmevik.Common.DisposableObject, IMediaConversionJob
	{
		/// <summary>
		/// Instance of an image converter
		/// </summary>
		private IImageConverter m_imageConverter;
		/// <summary>
		/// Source file location
		/// </summary>
		private Uri m_source;
		/// <summary>
		/// Target file location
		/// </summary>
		private Uri m_target;
		/// <summary>
		/// Encoding profile
		/// </summary>
		private IImageEncodingProfile m_encodingProfile;
		/// <summary>
		/// Job state
		/// </summary>
		private ConversionJobState m_state;
		/// <summary>
		/// Source file size
		/// </summary>
		private double m_sourceSize;
		/// <summary>
		/// A worker thread to run the image converter
		/// </summary>
		private Thread m_workerThread;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="imageConverter"></param>
		public ImageConversionJob(IImageConverter imageConverter)
		{
			Id = Guid.NewGuid();
			SessionId = Guid.Empty;
			m_state = ConversionJobState.NotReady;

			m_imageConverter = imageConverter;
			// A Thread object can be started only once, so this job can run at most one
			// conversion.
			m_workerThread = new Thread(DoBackgroundWork);
		}

		/// <summary>
		/// Constructor with session id
		/// </summary>
		/// <param name="imageConverter"></param>
		/// <param name="sessionId"></param>
		public ImageConversionJob(IImageConverter imageConverter, Guid sessionId)
			: this(imageConverter)
		{
			SessionId = sessionId;
		}

		protected override void DisposeDerived()
		{
			m_imageConverter.Dispose();
		}

		#region IMediaConversionJob Implementation

		public event JobFailedHandler ConversionJobFailed;
		public event JobCompletedHandler ConversionJobCompleted;
		public event JobModifiedHandler ConversionJobModified;

		public MediaType MediaType { get { return MediaType.Image; } }
		public Guid Id { get; protected set; }
		public Guid SessionId { get; protected set; }
		public string DisplayName { get; set; }
		public string Description { get; set; }
		public Uri Source
		{
			get { return m_source; }
			set
			{
				// Filter out duplicates
				if (value == m_source)
					return;

				if (IsRunning)
				{
					throw new InvalidOperationException();
				}

				// A non-null source must already exist on disk. Null is allowed and clears the
				// source.
				if (value != null && !File.Exists(value.LocalPath))
				{
					throw new FileNotFoundException(value.LocalPath);
				}

				m_source = value;
				// The source's byte length is read now because Progress uses it as its total.
				RetrieveSourceSize();
				TrySwitchToPending();
			}
		}
		public Uri Target
		{
			get { return m_target; }
			set
			{
				if (m_target == value)
					return;

				// Can not change job settings while it's running
				if (IsRunning)
				{
					throw new InvalidOperationException();
				}

				m_target = value;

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

				if (!(value is IImageEncodingProfile))
				{
					throw new ArgumentException("Invalid encoding profile passed to ImageConversionJob");
				}

				m_encodingProfile = value as IImageEncodingProfile;
				TrySwitchToPending();
			}
		}
		public ConversionJobState State
		{
			// m_locker guards the state because the worker thread writes it. The notification is
			// raised outside the lock, so handlers never run while it is held.
			get { lock (m_locker) {
				return m_state; } }
			private set
			{
				lock (m_locker)
				{
					if (value == m_state)
						return;

					m_state = value;
				}
				
				NotifyConversionJobModified("State");
			}
		}
		public bool IsRunning { get { return State == ConversionJobState.Converting; } }
		public Progress Progress
		{
			get
			{
				// We have no mean to determine the progress of this operation,
				// so just use the size of the source or 0 if it's done
				if (State == ConversionJobState.Completed)
					return new Progress(m_sourceSize, m_sourceSize);
				return new Progress(0.0, m_sourceSize);
			}
		}
		public Exception Error { get; private set; }

		/// <summary>
		/// Resume a job
		/// </summary>
		public void Resume()
		{
			// Only a Pending job can start. There is no resume from any other state.
			if (State != ConversionJobState.Pending)
			{
				throw new InvalidOperationException();
			}
			Start();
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
			// Since there's no progress when resizing images, can not suspend the operation
		}

		/// <summary>
		/// Cancel a job
		/// </summary>
		public void Cancel()
		{
			// A completed or failed job keeps its final state.
			if (State != ConversionJobState.Completed && State != ConversionJobState.Failed)
			{
				State = ConversionJobState.Cancelled;
			}
		}

		/// <summary>
		/// Textual description of this job
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return string.Format("Image conversion job. Input: {0} Output:{1}", Source.OriginalString, Target.OriginalString);
		}

		#endregion


		#region Notifications
		/// <summary>
		/// Notify that the job has failed
		/// </summary>
		private void NotifyConversionJobFailed()
		{
			if (ConversionJobFailed != null)
			{
				ConversionJobFailed(this);
			}
		}

		/// <summary>
		/// Notify that the job has completed
		/// </summary>
		private void NotifyConversionJobCompleted()
		{
			if (ConversionJobCompleted != null)
			{
				ConversionJobCompleted(this);
			}
		}

		/// <summary>
		/// Notify that the job has changed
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
		/// If all job properties are validated, changes job state to pending 
		/// </summary>
		private void TrySwitchToPending()
		{
			if (m_source != null && m_target != null && m_encodingProfile != null)
			{
				State = ConversionJobState.Pending;
			}
		}

		/// <summary>
		/// Runs the resize operation
		/// </summary>
		private void DoBackgroundWork()
		{
			try
			{
				// The state change and its notification happen on the worker thread, so
				// ConversionJobModified handlers run there.
				State = ConversionJobState.Converting;
				m_imageConverter.ResizeImage(m_source, m_target, m_encodingProfile);

			}
			catch (Exception e)
			{
				// Error is kept for callers, and the return skips the completed path.
				Error = e;
				State = ConversionJobState.Failed;
				NotifyConversionJobFailed();
				return;
			}

			// If the state is fixed (cancel), do not bother
			if (State != ConversionJobState.Cancelled)
			{
				State = ConversionJobState.Completed;
			}

			// The completed event is raised even when the job was cancelled during the resize.
			NotifyConversionJobCompleted();
		}

		/// <summary>
		/// Retrieves the source image sile size
		/// </summary>
		private void RetrieveSourceSize()
		{
			// A missing or cleared source gives a size of 0.
			if (m_source == null || !File.Exists(m_source.LocalPath))
			{
				m_sourceSize = 0;
				return;
			}
			FileInfo info = new FileInfo(m_source.LocalPath);
			m_sourceSize = info.Length;
		}

		/// <summary>
		/// Starts the worker thread
		/// </summary>
		private void Start()
		{
			if (!m_workerThread.IsAlive)
			{
				m_workerThread.Start();
			}
		}

		/// <summary>
		/// Locker object to protect critical sections
		/// </summary>
		private object m_locker = new object();
	}
}
