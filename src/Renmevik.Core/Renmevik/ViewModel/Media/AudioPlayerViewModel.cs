/*
 * Represents one audio entry played through a player shared with other entries, holding its URL,
 * display name and last error. Because the player may hold another entry's URL, play state and
 * failures count for this entry only when the player's URL matches its own. The constructor
 * subscribes to the player's state and failure events, and DisposeDerived removes them, so owners
 * must dispose instances to stop the player from keeping them reachable. Toggling plays this URL
 * unless it is the one currently playing, in which case it stops the player.
 */
using System;
using Renmevik.Component.Media;

namespace Renmevik.ViewModel.Media
{
	public class AudioPlayerViewModel : DisposableViewModelBase, IAudioPlayerViewModel
	{
		protected IAudioPlayer m_audioPlayer;
		
		protected Uri m_audioUrl;
		
		string m_name;
		
		Exception m_error;

		#region Constructor

		public AudioPlayerViewModel(IAudioPlayer audioPlayer)
		{
			m_audioPlayer = audioPlayer;

			if (m_audioPlayer != null)
			{
				m_audioPlayer.AudioPlayerStateChanged += new AudioEventHandler(m_audioPlayer_AudioPlayerStateChanged);
				m_audioPlayer.MediaFailed += new AudioExceptionEventHandler(m_audioPlayer_MediaFailed);
			}
		}

		#endregion

		#region Dispose

		protected override void DisposeDerived()
		{
			if (m_audioPlayer != null)
			{
				// Removing with a fresh delegate works because delegates compare equal by target
				// and method.
				m_audioPlayer.AudioPlayerStateChanged -= new AudioEventHandler(m_audioPlayer_AudioPlayerStateChanged);
				m_audioPlayer.MediaFailed -= new AudioExceptionEventHandler(m_audioPlayer_MediaFailed);
			}

			base.DisposeDerived();
		}

		#endregion

		#region Properties

		public Uri AudioUrl
		{
			get { return m_audioUrl; }
			set
			{
				m_audioUrl = value;
				// An error from the previous URL no longer applies to the new one.
				Error = null;

				RaisePropertyChanged("AudioUrl");

				// PlayStopState depends on the URL, so bound views must read it again.
				RaisePropertyChanged("PlayStopState");
				RaiseCanExecuteChanged(PlayerCommands.ToggleAudioPlayStopCommand);
			}
		}

		public string Name
		{
			// A null name reads as an empty string.
			get { return m_name == null ? string.Empty : m_name; }
			set
			{
				m_name = value;
				RaisePropertyChanged("Name");
			}
		}

		public int PlayStopState
		{
			get
			{
				// The result is 1 only when this URL is loaded and playing, and 0 otherwise,
				// including when paused or stopped.
				if (HoldsThisUrl && m_audioPlayer.AudioPlayerState == AudioPlayerState.Playing)
					return 1;
				else
					return 0;
			}
		}

		/// <summary>
		/// The shared player may hold another entry's URL, so the URLs are compared as strings.
		/// </summary>
		private bool HoldsThisUrl
		{
			get
			{
				return m_audioPlayer != null && m_audioUrl != null && m_audioPlayer.AudioUrl != null &&
					m_audioPlayer.AudioUrl.ToString() == m_audioUrl.ToString();
			}
		}

		#endregion

		#region Commands Methods

		public void Preload(Uri audioUrl)
		{
			// The URL is assigned first, so Error is cleared and listeners are notified before the
			// player starts loading.
			AudioUrl = audioUrl;
			m_audioPlayer.Preload(audioUrl);
		}

		public void Play()
		{
			m_audioPlayer.Play(m_audioUrl);
		}

		public void Stop()
		{
			m_audioPlayer.Stop();
		}

		public void ToggleAudioPlayStop()
		{
			// If the shared player is playing another entry's URL, PlayStopState is 0, so this
			// starts this URL instead of stopping the other one.
			if (PlayStopState == 0)
				m_audioPlayer.Play(m_audioUrl);
			else
				m_audioPlayer.Stop();
		}

		public bool CanToggleAudioPlayStop
		{
			get { return (m_audioPlayer != null && m_audioUrl != null); }
		}
		#endregion

		#region Get Information

		public long Position
		{
			// Without a player, position and duration read as 0.
			get { return m_audioPlayer == null ? 0 : m_audioPlayer.Position; }
		}

		public long Duration
		{
			get { return m_audioPlayer == null ? 0 : m_audioPlayer.Duration; }
		}

		public double Volume
		{
			get { return m_audioPlayer.Volume; }
			set 
			{
				// Setting an equal value raises no notification.
				if (m_audioPlayer.Volume == value)
					return;
				m_audioPlayer.Volume = value;
				RaisePropertyChanged("Volume");
			}
		}

		public Exception Error
		{
			get { return m_error; }
			protected set
			{
				// The comparison is by reference, so the same exception object assigned twice
				// notifies only once.
				if (m_error == value)
					return;
				m_error = value;
				RaisePropertyChanged("Error");
			}
		}

		#endregion

		#region Events Handler

		private void m_audioPlayer_AudioPlayerStateChanged(object sender, AudioEventArgs e)
		{
			// Every item sharing the player gets this event; each recomputes PlayStopState against
			// its own URL.
			RaisePropertyChanged("PlayStopState");
		}

		private void m_audioPlayer_MediaFailed(object sender, AudioExceptionEventArgs e)
		{
			// Only the entry whose URL the shared player holds records this failure.
			if (!HoldsThisUrl)
				return;
			Error = e.ErrorException;
		}
		#endregion
	}
}
