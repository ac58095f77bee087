/*
 * Acts as a video element for a source with no media: playback calls do nothing, progress values
 * report complete, and only position, visibility, volume and frame rate are stored. Assigning a
 * source queues OnMediaOpened on the dispatcher, so the transport state moves to Paused and
 * MediaOpened fires after the setter has returned rather than inside it.
 */
using System;
using Renmevik.Common;
using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
	public class MedialessVideoElement : DisposableObject, IVideoElement, IVideoElementEvents
	{
		MediaPathList m_source;
		TransportState m_transportState;

		long m_videoPosition;
		bool m_isVisible;
		double m_volume;
		FrameRate m_frameRate;

		public MedialessVideoElement()
		{
			m_transportState = TransportState.Undefined;
			m_isVisible = false;
			// Frame rate is 25 until a caller assigns another.
			m_frameRate = new FrameRate(25);
		}

		protected override void DisposeDerived()
		{
		}

		#region Public events

		public event VideoEventHandler MediaReady;

		public event VideoEventHandler MediaOpened;

		public event VideoExceptionEventHandler MediaFailed;

		public event VideoEventHandler TransportStateChanged;

		public event VideoEventHandler BufferingProgressChanged;

		public event VideoEventHandler DownloadProgressChanged;

		#endregion

		#region Public methods

		public void Play()
		{
		}

		public void Pause()
		{
		}

		/// <summary>
		/// Native stepping is reported as unsupported, so this returns at once and the position
		/// stays as it was.
		/// </summary>
		public void StepFields(long nFields, PositioningMode positioningMode)
		{
			if (!SupportsNativeStepping)
			{
				return;
			}
		}

		/// <summary>
		/// Stores the position as given; the positioning mode is ignored and no event is raised.
		/// </summary>
		public void SetPosition(long position, PositioningMode positioningMode)
		{
			m_videoPosition = position;
		}

		#endregion

		#region Public properties

		public bool SupportsNativeStepping
		{
			get { return false; }
		}

		public bool SupportsPreloading
		{
			get { return false; }
		}

		public bool IsSingleton
		{
			get { return false; }
		}

		public int MaxConnectedCount
		{
			get { return 20; }
		}

		public int MaxIncompleteCount
		{
			get { return 2; }
		}

		public long CorrectionForPositioning
		{
			get { return 0; }
		}

		public bool HasVariableDuration
		{
			get { return false; }
		}

		public MediaPathList Source
		{
			get
			{
				return m_source;
			}
			set
			{
				// A null value is accepted; any list not marked medialess throws before the field
				// changes, so a failed assignment leaves the previous source in place.
				if (value != null && !value.IsMedialess)
					throw new MediaComponentException("MedialessVideoElement.SetSource: value != null && !value.IsMedialess");
				m_source = value;
				// Even a null source schedules OnMediaOpened.
				ExtendedDispatcher.Dispatcher.BeginInvoke(new Action(OnMediaOpened));
			}
		}

		public bool IsVisible
		{
			get
			{
				return m_isVisible;
			}
			set
			{
				m_isVisible = value;
			}
		}

		public bool AutoPlay
		{
			get { return false; }
		}

		public TransportState TransportState
		{
			get
			{
				return m_transportState;
			}
			protected set
			{
				// Equal values return early so TransportStateChanged fires only on a real change,
				// and it passes the null args from CreateVideoEventArgs.
				if (value == m_transportState)
					return;

				m_transportState = value;
				if (TransportStateChanged != null)
					TransportStateChanged(this, CreateVideoEventArgs());
			}
		}

		public long Position
		{
			get
			{
				return m_videoPosition;
			}
		}

		public long Duration
		{
			get
			{
				return long.MinValue;
			}
		}

		public double Volume
		{
			get
			{
				return m_volume;
			}
			set
			{
				m_volume = value;
			}
		}

		public double DownloadProgress
		{
			get
			{
				return 1.0f;
			}
		}

		public double DownloadProgressOffset
		{
			get
			{
				return 0.0f;
			}
		}

		public double BufferingProgress
		{
			get
			{
				return 1.0f;
			}
		}

		public long BufferingTime
		{
			get
			{
				// A fixed three seconds, converted to reference time units.
				return TimeConversion.SecondsToReferenceTime(3);
			}
		}

		public double PlaybackRate
		{
			get
			{
				return 1.0f;
			}
			set
			{
			}
		}

		public FrameRate FrameRate
		{
			get
			{
				return m_frameRate;
			}
			set
			{
				this.m_frameRate = value;
			}
		}

		#endregion

		#region Private methods

		private VideoEventArgs CreateVideoEventArgs()
		{
			return null;
		}

		private VideoExceptionEventArgs CreateVideoExceptionEventArgs(Exception ex)
		{
			return new VideoExceptionEventArgs
			{
				ErrorException = ex,
				ShouldRetry = true
			};
		}

		void OnMediaOpened()
		{
			// Only the first call changes the state and raises TransportStateChanged, since the
			// setter ignores repeats; MediaOpened fires on every call.
			TransportState = TransportState.Paused;
			if (MediaOpened != null)
				MediaOpened(this, CreateVideoEventArgs());
			return;
		}

		#endregion
	}
}
