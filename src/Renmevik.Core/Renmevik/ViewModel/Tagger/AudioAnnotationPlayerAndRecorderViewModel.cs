using System;

using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.ViewModel.Media;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;

using System.Windows.Threading;

using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// AudioAnnotationPlayerAndRecorderViewModel.
	/// </summary>
	public class AudioAnnotationPlayerAndRecorderViewModel
		: DisposableViewModelBase
		, IAudioAnnotationPlayerAndRecorderViewModel
	{	
		/// <summary>
		/// Set once from g_nextId and written into the console trace lines of the constructor and
		/// DisposeDerived, so the creation and disposal of one instance can be matched.
		/// </summary>
		public int __AAID;
		static int g_nextId;

		public AudioAnnotationPlayerAndRecorderViewModel(
			Renmevik.Component.Media.IVideoComponentFactory videoComponentFactory,
			Renmevik.Component.Media.ICaptureComponentFactory captureComponentFactory,
			Renmevik.Component.Media.ICompositionView compositionView)
		{
			// Post-increment, so the first instance gets id 0, the next 1, and so on.
			__AAID = g_nextId++;
			Console.WriteLine("################================== AudioAnnotationPlayerAndRecorderViewModel.ctr id=" + this.__AAID);

			// This class creates the player, so it owns it. DisposeDerived unsubscribes and
			// disposes it.
			m_audioPlayer = videoComponentFactory.CreateAudioPlayer(compositionView);
			m_audioPlayer.AudioPlayerStateChanged += this.AudioPlayer_AudioPlayerStateChanged;

			m_audioPlayerViewModel = new AudioPlayerViewModel(m_audioPlayer);

			// The recorder's state events drive every play and record flag below, so both handlers
			// must stay subscribed for the bindings to refresh.
			m_audioAnnotationRecorderViewModel = new AudioAnnotationRecorderViewModel(captureComponentFactory);
			m_audioAnnotationRecorderViewModel.RecorderStateChanged += this.AudioAnnotationRecorderViewModel_RecorderStateChanged;
			m_audioAnnotationRecorderViewModel.RecordingStopped += this.AudioAnnotationRecorderViewModel_RecordingStopped;
		}

		/// <summary>
		/// The timer is stopped first so no tick reads members while they are released. Each member
		/// is nulled after disposal, so later public calls throw MediaComponentException and
		/// getters return false or 0.
		/// </summary>
		protected override void DisposeDerived()
		{
			Console.WriteLine("################=================== AudioAnnotationPlayerAndRecorderViewModel.DISPOSEDERIVED id=" + this.__AAID);
			this.StopTimer();
			if (null != m_audioPlayer)
			{
				// Unsubscribe before Dispose so a state change raised while disposing does not
				// reach this object.
				m_audioPlayer.AudioPlayerStateChanged -= this.AudioPlayer_AudioPlayerStateChanged;
				m_audioPlayer.Dispose();
				m_audioPlayer = null;
			}

			if (null != m_audioPlayerViewModel)
			{
				m_audioPlayerViewModel.Dispose();
				m_audioPlayerViewModel = null;
			}

			if (null != m_audioAnnotationRecorderViewModel)
			{
				m_audioAnnotationRecorderViewModel.RecorderStateChanged -= this.AudioAnnotationRecorderViewModel_RecorderStateChanged;
				m_audioAnnotationRecorderViewModel.RecordingStopped -= this.AudioAnnotationRecorderViewModel_RecordingStopped;
				m_audioAnnotationRecorderViewModel.Dispose();
				m_audioAnnotationRecorderViewModel = null;
			}

			base.DisposeDerived();
		}

		#region IMainViewModel Members

		/// <summary>
		/// Activates or deactivates the main ViewModel
		/// </summary>
		/// <param name="activate"></param>
    public void Activate(bool activate)
    {
      // Stored before the null check, so IsActive reflects the request even when the throw
      // follows.
      m_isActive = (activate) ? true : false;
			if (m_audioAnnotationRecorderViewModel == null)
				throw new MediaComponentException("AudioAnnotationPlayerAndRecorderViewModel.Activate: m_audioAnnotationRecorderViewModel == null");

			m_audioAnnotationRecorderViewModel.Activate(activate);
    }

		#endregion

    /// <summary>
    /// true if control is activated, false otherwise.
    /// </summary>
    public bool IsActive
    {
      get { return m_isActive; }
    }

		#region IAudioAnnotationPlayerAndRecorderViewModel

		/// <summary>
		/// The currently selected <see cref="IAnnotatableItem"/>, or null if none is selected.
		/// </summary>
		public IAnnotatableItem AnnotatableItem
		{
			get
			{
				return m_annotatableItem;
			}
			set
			{
				if (m_audioPlayerViewModel == null)
					throw new MediaComponentException("AudioAnnotationPlayerAndRecorderViewModel.AnnotatableItem.set: m_audioPlayerViewModel == null");

				// Playback and recording of the previous item end before the item changes.
				// StopRecord throws unless the recorder is in Recording, but IsRecording is also
				// true in WaitingForRecording, hence the CanStopRecord guard.
				if (IsPlaying)
					StopPlay();

				if (IsRecording && this.CanStopRecord)
					StopRecord();

				// Clearing the preload keeps the player from holding the previous item's file.
				if (null != m_annotatableItem)
				{
					m_annotatableItem.PropertyChanged -= this.AnnotatableItem_PropertyChanged;
					m_audioPlayerViewModel.Preload(null);
				}

				// Null is allowed and leaves every enablement flag false.
				m_annotatableItem = value;

				if (null != m_annotatableItem)
				{
					m_annotatableItem.PropertyChanged += this.AnnotatableItem_PropertyChanged;
					this.PreloadAudioPlayer();
				}

				// Every derived flag depends on the item, so all of them are re-raised.
				this.RaisePropertyChanged("AnnotatableItem");
								
				this.RaisePropertyChanged("IsPlayingEnabled");
				this.RaisePropertyChanged("CanStartPlay");
				this.RaisePropertyChanged("CanStopPlay");

				this.RaisePropertyChanged("IsRecordingEnabled");
				this.RaisePropertyChanged("CanStartRecord");
				this.RaisePropertyChanged("CanStopRecord");

				this.RaisePropertyChanged("PlayingDuration");
				this.RaisePropertyChanged("IsPlaying");

				this.RaisePropertyChanged("CanDelete");
			}
		}

		/// <summary>
		/// Executes the command that starts the playing of the current <see cref="IAudioAnnotationPlayerAndRecorderViewModel.AnnotatableItem"/>.
		/// </summary>
		public void StartPlay()
		{
			if (m_audioPlayerViewModel == null)
				throw new MediaComponentException("AudioAnnotationPlayerAndRecorderViewModel.StartPlay: m_audioPlayerViewModel == null");

			// AudioUrl is null after Delete or a selection change cleared the preload, so the
			// first comment is loaded again before playing.
			if (m_audioPlayerViewModel.AudioUrl == null)
				this.PreloadAudioPlayer();
			
			m_audioPlayerViewModel.Play();
			
			// Ticks raise PlayingPosition every 100 ms while playing. StartTimer does nothing if a
			// timer already runs.
			this.StartTimer();
		}

		/// <summary>
		/// Executes the command that stops the playing of the current <see cref="IAudioAnnotationPlayerAndRecorderViewModel.AnnotatableItem"/>.
		/// </summary>
		public void StopPlay()
		{
			if (m_audioPlayerViewModel == null)
				throw new MediaComponentException("AudioAnnotationPlayerAndRecorderViewModel.StopPlay: m_audioPlayerViewModel == null");
			
			m_audioPlayerViewModel.Stop();
			this.StopTimer();
		}

		/// <summary>
		/// Gets a value indicating whether <see cref="IAudioAnnotationPlayerAndRecorderViewModel.StartPlay"/> can be executed.
		/// </summary>
		public bool CanStartPlay
		{
			get
			{
				return this.IsPlayingEnabled && ! this.IsPlaying;
			}
		}

		/// <summary>
		/// Gets a value indicating whether <see cref="IAudioAnnotationPlayerAndRecorderViewModel.StopPlay"/> can be executed.
		/// </summary>
		public bool CanStopPlay
		{
			get
			{
				return this.IsPlayingEnabled && this.IsPlaying;
			}
		}

		/// <summary>
		/// Indicates whether the Play UI commands should be enabled.
		/// </summary>
		public bool IsPlayingEnabled
		{
			get
			{
				// Playing needs at least one comment, while recording needs none, so for one item
				// the two are never both enabled.
				return
					m_annotatableItem != null &&
					m_annotatableItem.AudioCommentList != null &&
					m_annotatableItem.AudioCommentList.Count > 0 &&
					! IsRecording;
			}
		}

		/// <summary>
		/// Indicates whether a comment is currently playing.
		/// </summary>
		public bool IsPlaying
		{
			get
			{
				// Dependency chain: IsRecordingEnabled -> IsPlaying -> IsPlayingEnabled ->
				// IsRecording. Making IsRecording read either enabled flag would recurse without
				// end.
				return m_audioPlayerViewModel != null && this.IsPlayingEnabled && m_audioPlayerViewModel.PlayStopState == 1;
			}
		}

		/// <summary>
		/// Gets the current play position, in milliseconds (or 0 if not playing).
		/// </summary>
		public long PlayingPosition
		{
			get
			{
				// 0 after disposal.
				return null != m_audioPlayerViewModel ? m_audioPlayerViewModel.Position : 0;
			}
		}

		/// <summary>
		/// The duration, in milliseconds, of the comment that is currently played.
		/// </summary>
		public long PlayingDuration
		{
			get
			{
				return null != m_audioPlayerViewModel ? m_audioPlayerViewModel.Duration : 0;
			}
		}

		/// <summary>
		/// Executes the command that starts recording for the current <see cref="IAudioAnnotationPlayerAndRecorderViewModel.AnnotatableItem"/>.
		/// </summary>
		public void StartRecord()
		{
			if (null == m_audioAnnotationRecorderViewModel)
				throw new MediaComponentException("AudioAnnotationPlayerAndRecorderViewModel.StartRecord: m_audioAnnotationRecorderViewModel == null");

			// Only the Ready state may start a recording. Any other state throws.
			if (m_audioAnnotationRecorderViewModel.RecorderState != RecorderState.Ready)
				throw new MediaComponentException("AudioAnnotationPlayerAndRecorderViewModel.StartRecord: m_audioAnnotationRecorderViewModel.RecorderState=" + m_audioAnnotationRecorderViewModel.RecorderState.ToString());

			// Existing comments are removed first, so after recording the item holds only the new
			// comment. Delete throws if the player view model is gone.
			this.Delete();
			
			try
			{
				m_audioAnnotationRecorderViewModel.StartRecord(m_annotatableItem);
				this.StartTimer();
				return;
			}
			catch (Exception ex)
			{
				this.LastError = ex;
				throw;
			}
		}

		/// <summary>
		/// Executes the command that stops the ongoing recording of an audio comment for the current <see cref="IAudioAnnotationPlayerAndRecorderViewModel.AnnotatableItem"/>.
		/// </summary>
		public void StopRecord()
		{
			if (null == m_audioAnnotationRecorderViewModel)
				throw new MediaComponentException("AudioAnnotationPlayerAndRecorderViewModel.StopRecord: m_audioAnnotationRecorderViewModel == null");

			// WaitingForRecording is rejected here even though IsRecording reports true for it.
			if (m_audioAnnotationRecorderViewModel.RecorderState != RecorderState.Recording)
				throw new MediaComponentException("AudioAnnotationPlayerAndRecorderViewModel.StopRecord: m_audioAnnotationRecorderViewModel.RecorderState=" + m_audioAnnotationRecorderViewModel.RecorderState.ToString());

			// The timer is stopped in the RecordingStopped handler, not here.
			m_audioAnnotationRecorderViewModel.StopRecord();
		}

		/// <summary>
		/// Gets a value indicating whether <see cref="IAudioAnnotationPlayerAndRecorderViewModel.StartRecord"/> can be executed.
		/// </summary>
		public bool CanStartRecord
		{
			get
			{
				return m_audioAnnotationRecorderViewModel!=null && this.IsRecordingEnabled && m_audioAnnotationRecorderViewModel.RecorderState==RecorderState.Ready;
			}
		}

		/// <summary>
		/// Gets a value indicating whether <see cref="IAudioAnnotationPlayerAndRecorderViewModel.StopRecord"/> can be executed.
		/// </summary>
		public bool CanStopRecord
		{
			get
			{
				return m_audioAnnotationRecorderViewModel!=null && this.IsRecordingEnabled &&
					m_audioAnnotationRecorderViewModel.RecorderState==RecorderState.Recording;
			}
		}

		/// <summary>
		/// Indicates whether the Recording UI commands should be enabled.
		/// </summary>
		public bool IsRecordingEnabled
		{
			get
			{
				// A null comment list counts as empty here. IsPlayingEnabled and CanDelete instead
				// require a non-null list.
				return
					m_audioAnnotationRecorderViewModel != null &&
					m_annotatableItem != null &&
					(m_annotatableItem.AudioCommentList == null || m_annotatableItem.AudioCommentList.Count == 0) &&
					!IsPlaying;
			}
		}

		/// <summary>
		/// Indicates whether a comment is currently recorded.
		/// </summary>
		public bool IsRecording
		{
			get
			{
				// WaitingForRecording counts as recording, so play and delete stay disabled
				// between the start request and the actual capture.
				return m_audioAnnotationRecorderViewModel != null && (m_audioAnnotationRecorderViewModel.RecorderState == RecorderState.Recording ||
					m_audioAnnotationRecorderViewModel.RecorderState == RecorderState.WaitingForRecording);
			}
		}

		/// <summary>
		/// The duration, in milliseconds, of the most recently recorded comment, or the duration (again in milliseconds) since i<see cref="IAudioAnnotationPlayerAndRecorderViewModel.StartRecord"/> was recently invoked.
		/// </summary>
		public long RecordedDuration
		{
			get
			{
				return null != m_audioAnnotationRecorderViewModel ? m_audioAnnotationRecorderViewModel.RecordedDuration : 0;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the Delete command can be execute.
		/// </summary>
		public bool CanDelete
		{
			get
			{
				// Requires both child view models, matching the two null checks that make Delete
				// throw.
				return
					m_audioPlayerViewModel != null &&
					m_audioAnnotationRecorderViewModel != null &&
					m_annotatableItem != null &&
					m_annotatableItem.AudioCommentList != null &&
					m_annotatableItem.AudioCommentList.Count > 0 &&
					!IsRecording;
			}
		}

		/// <summary>
		/// Executes the command that deletes the current audio annotations <see cref="IAudioAnnotationPlayerAndRecorderViewModel.AnnotatableItem"/>.
		/// </summary>
		public void Delete()
		{
			if (m_audioPlayerViewModel == null)
				throw new MediaComponentException("AudioAnnotationPlayerAndRecorderViewModel.Delete: m_audioPlayerViewModel == null");
			
			if (m_audioAnnotationRecorderViewModel == null)
				throw new MediaComponentException("AudioAnnotationPlayerAndRecorderViewModel.Delete: m_audioAnnotationRecorderViewModel == null");

			// A null item or list returns at once. An empty list still clears the preload and
			// re-raises the flags.
			if (m_annotatableItem == null || m_annotatableItem.AudioCommentList == null)
				// Nothing to do.
				return;

			if (IsPlaying)
				StopPlay();
			
			// The preload is cleared before removal, so the player holds no file of a removed
			// comment.
			m_audioPlayerViewModel.Preload(null);
			
			// Iterating from the end keeps the remaining indexes valid if each removal shrinks
			// AudioCommentList.
			for (int i = m_annotatableItem.AudioCommentList.Count - 1 ; i >= 0 ; --i)
			{
				AudioComment audioComment = m_annotatableItem.AudioCommentList[i];
				m_annotatableItem.RemoveAudioComment(audioComment, true /* leave file deletion to the caller */);
			}
		
			// Update all UI bindings.
			this.RaisePropertyChanged("CanDelete");
			this.RaisePropertyChanged("IsPlayingEnabled");
			this.RaisePropertyChanged("IsRecordingEnabled");
			this.RaisePropertyChanged("CanStartPlay");
			this.RaisePropertyChanged("CanStopPlay");
		}

		/// <summary>
		/// Gets al the last exception triggered during the recording.
		/// </summary>
		public System.Exception LastError
		{
			get
			{
				return m_lastError;
			}
			private set
			{
				m_lastError = value;
			}
		}

		/// <summary>
		/// Fired when the recording is stopped.
		/// </summary>
		public event AudioRecordingFinishedHandler AudioRecordingFinished;

		#endregion

		#region Private Methods

		/// <summary>
		/// At most one timer exists at a time. A 100 ms interval gives ten refreshes a second.
		/// </summary>
		void StartTimer()
		{
			if (null == m_timer)
			{
				m_timer = new DispatcherTimer();
				m_timer.Interval = new TimeSpan(0,0,0,0,100);
				m_timer.Tick += this.m_timer_Tick;
				m_timer.Start();
			}
		}

		/// <summary>
		/// Nulling the field makes a tick that arrives after Stop return early.
		/// </summary>
		void StopTimer()
		{
			if (null != m_timer)
			{
				m_timer.Stop();
				m_timer = null;
			}
		}

		/// <summary>
		/// At most one value is refreshed per tick. IsPlaying is false while recording, so checking
		/// it first never hides RecordedDuration.
		/// </summary>
		void m_timer_Tick(object sender, EventArgs e)
		{
			// Ignore if the timer is stopped (as a workaround to the lack of support for model-view notifications).
			if (m_timer == null)
				return;

			// Update all relevant properties
			if (this.IsPlaying)
				this.RaisePropertyChanged("PlayingPosition");
			else if (this.IsRecording)
				this.RaisePropertyChanged("RecordedDuration");
		}

		/// <summary>
		/// Loads only the first comment. A relative URL is resolved through the item's MediaManager
		/// when one exists, otherwise it is passed as is. With no comments the current preload is
		/// left untouched.
		/// </summary>
		void PreloadAudioPlayer()
		{
			if (m_annotatableItem != null && m_annotatableItem.AudioCommentList != null && m_annotatableItem.AudioCommentList.Count > 0)
			{
				try
				{
					Uri path = m_annotatableItem.AudioCommentList[0].AudioURL;

					if (!path.IsAbsoluteUri && m_annotatableItem.PresenterContext != null && m_annotatableItem.PresenterContext.MediaManager != null)
						path = m_annotatableItem.PresenterContext.MediaManager.GetAbsoluteUri(path);

					m_audioPlayerViewModel.Preload(path);
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// IsRecordingEnabled depends on IsPlaying, so a player state change must refresh the
		/// record flags as well.
		/// </summary>
		private void AudioPlayer_AudioPlayerStateChanged(object sender, AudioEventArgs audioEventArgs)
		{
			this.RaisePropertyChanged("PlayingPosition");
			this.RaisePropertyChanged("IsPlaying");

			this.RaisePropertyChanged("CanStartPlay");
			this.RaisePropertyChanged("CanStopPlay");

			this.RaisePropertyChanged("IsRecordingEnabled");
			this.RaisePropertyChanged("CanStartRecord");
			this.RaisePropertyChanged("CanStopRecord");
		}

		private void AnnotatableItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only AudioCommentList changes reload the player. Other item properties are ignored.
			if (BindableObject.IsProperty(sender, e, "AudioCommentList"))
				this.PreloadAudioPlayer();
		}

		/// <summary>
		/// A MediaRecorderException whose recorded file is valid counts as success: the new comment
		/// is preloaded and LastError is cleared.
		/// </summary>
		private void AudioAnnotationRecorderViewModel_RecordingStopped(IAnnotatableItem annotatableItem, Exception error)
		{
			this.StopTimer();

			MediaRecorderException mre = error as MediaRecorderException;

			if (error == null || (mre != null && mre.IsRecordedFileValid))
			{
				// Preload only when the stopped recording belongs to the item still selected,
				// since the selection may have changed while recording.
				if (annotatableItem == m_annotatableItem && m_annotatableItem.AudioCommentList != null && m_annotatableItem.AudioCommentList.Count > 0)
				{
					try
					{
						Uri path = m_annotatableItem.AudioCommentList[0].AudioURL;

						if (!path.IsAbsoluteUri && m_annotatableItem.PresenterContext != null && m_annotatableItem.PresenterContext.MediaManager != null)
							path = m_annotatableItem.PresenterContext.MediaManager.GetAbsoluteUri(path);

						m_audioPlayerViewModel.Preload(path);
					}
					catch (Exception)
					{
					}
				}

				this.LastError = null;
			}
			else if (mre != null)
			{
				this.LastError = mre;
			}
			else
			{
				this.LastError = error;
			}

			// Raised on success and failure alike. Listeners read LastError to tell them apart.
			if (this.AudioRecordingFinished != null)
				this.AudioRecordingFinished(this, annotatableItem);
		}

		/// <summary>
		/// Every play, record and delete flag depends on the recorder state, so all are re-raised.
		/// </summary>
		private void AudioAnnotationRecorderViewModel_RecorderStateChanged(IAnnotatableItem annotatableItem, RecorderState oldState, RecorderState newState)
		{			
			// Update all the play properties.
			this.RaisePropertyChanged("IsPlayingEnabled");
			this.RaisePropertyChanged("CanStartPlay");
			this.RaisePropertyChanged("CanStopPlay");
			
			// Update all the record properties.
			this.RaisePropertyChanged("IsRecordingEnabled");
			this.RaisePropertyChanged("CanStartRecord");
			this.RaisePropertyChanged("CanStopRecord");

			// Update all relevant properties.
			this.RaisePropertyChanged("PlayingPosition");
			this.RaisePropertyChanged("IsPlaying");
			this.RaisePropertyChanged("PlayingDuration");
			this.RaisePropertyChanged("IsRecording");
			this.RaisePropertyChanged("RecordedDuration");
			this.RaisePropertyChanged("CanDelete");
		}
		
		#endregion

		#region Private Fields
		IAudioPlayer m_audioPlayer;
		IAudioPlayerViewModel m_audioPlayerViewModel;
		IAudioAnnotationRecorderViewModel m_audioAnnotationRecorderViewModel;

		IAnnotatableItem m_annotatableItem;
		DispatcherTimer m_timer;

		Exception m_lastError;

    bool m_isActive=false;

		#endregion
	}
}
