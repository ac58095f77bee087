// Stands in for Silverlight's System.Windows.Controls.MediaElement: WPF's MediaElement with the
// Silverlight members it lacks (AutoPlay, BufferingTime, DownloadProgressOffset, CurrentState and
// the CurrentStateChanged, BufferingProgressChanged and DownloadProgressChanged events).
extern alias wpf;

using System.Windows.Media;

namespace System.Windows.Controls
{
	public partial class MediaElement : wpf::System.Windows.Controls.MediaElement
	{
		private MediaElementState m_currentState = MediaElementState.Closed;
		private MediaElementState m_requestedState = MediaElementState.Stopped;
		private bool m_isOpened;

		public MediaElement()
		{
			// Silverlight's Play and Pause drive the media at any time, as WPF's do in Manual mode.
			this.LoadedBehavior = MediaState.Manual;
			this.UnloadedBehavior = MediaState.Manual;
			this.AutoPlay = true;
			this.BufferingTime = TimeSpan.FromSeconds(5.0);

			base.MediaOpened += (sender, e) =>
			{
				m_isOpened = true;
				SetCurrentState(m_requestedState);
				OnDownloadProgressChanged();
			};
			// At the end Silverlight holds the last frame, paused.
			base.MediaEnded += (sender, e) => SetCurrentState(m_requestedState = MediaElementState.Paused);
			base.MediaFailed += (sender, e) => SetCurrentState(MediaElementState.Closed);
			base.BufferingStarted += (sender, e) =>
			{
				SetCurrentState(MediaElementState.Buffering);
				BufferingProgressChanged?.Invoke(this, new RoutedEventArgs());
			};
			base.BufferingEnded += (sender, e) =>
			{
				SetCurrentState(m_requestedState);
				BufferingProgressChanged?.Invoke(this, new RoutedEventArgs());
				OnDownloadProgressChanged();
			};
		}

		public event RoutedEventHandler CurrentStateChanged;
		public event RoutedEventHandler BufferingProgressChanged;
		public event RoutedEventHandler DownloadProgressChanged;

		/// <summary>
		/// Whether the media starts playing as soon as a source is set (Silverlight's default: true).
		/// </summary>
		public bool AutoPlay { get; set; }

		/// <summary>
		/// How much media is buffered before playback (Silverlight's default: 5 s). WPF buffers by
		/// its own rule; the value is kept for the callers that read it.
		/// </summary>
		public TimeSpan BufferingTime { get; set; }

		/// <summary>
		/// The download always starts at the beginning of the media.
		/// </summary>
		public double DownloadProgressOffset
		{
			get { return 0.0; }
		}

		public MediaElementState CurrentState
		{
			get { return m_currentState; }
		}

		/// <summary>
		/// Setting a source opens it (playing when AutoPlay is set, else stopped at the start);
		/// null closes the media.
		/// </summary>
		public new Uri Source
		{
			get { return base.Source; }
			set
			{
				base.Source = value;
				m_isOpened = false;
				if (value == null)
				{
					SetCurrentState(MediaElementState.Closed);
					return;
				}
				SetCurrentState(MediaElementState.Opening);
				if (this.AutoPlay)
				{
					Play();
				}
				else
				{
					// Pausing opens the media in Manual mode without playing it.
					base.Pause();
					m_requestedState = MediaElementState.Stopped;
				}
			}
		}

		public new void Play()
		{
			base.Play();
			RequestState(MediaElementState.Playing);
		}

		public new void Pause()
		{
			base.Pause();
			RequestState(MediaElementState.Paused);
		}

		private void RequestState(MediaElementState state)
		{
			m_requestedState = state;
			if (m_isOpened && m_currentState != MediaElementState.Buffering)
			{
				SetCurrentState(state);
			}
		}

		private void SetCurrentState(MediaElementState state)
		{
			if (m_currentState != state)
			{
				m_currentState = state;
				CurrentStateChanged?.Invoke(this, new RoutedEventArgs());
			}
		}

		private void OnDownloadProgressChanged()
		{
			DownloadProgressChanged?.Invoke(this, new RoutedEventArgs());
		}
	}
}
