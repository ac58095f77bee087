/*
 * Wraps an ExtractorMediaPlayer as a video element. The constructor creates one inner player, and
 * the element forwards play, pause, seeking, stepping, volume and rate to it. The element keeps
 * its own coarse InternalState and combines it with the inner player's state to report a
 * TransportState. Setting Source resets the inner player and starts a worker thread, which
 * broadcasts a pause command, hands the path, frame rate, decoding surface and clock to the inner
 * player, and starts asynchronous preparation. Completion and failure are finished on
 * ExtendedDispatcher. m_setSourceLock orders Source changes, the worker and disposal against each
 * other.
 */
namespace Renmevik.Component.MonoDroidMedia.Glx
{
	using System;

	using Android.Content;

	using Renmevik.Common;
	using Renmevik.Component.Media;
	using Renmevik.Component.MediaCore;

	public class GlVideoElement : DisposableObject, IVideoElement, IInternalTrackVideoElement
	{
		#region Class Variables
		private InternalState m_internalState;
		private IMediaPlayerInternal m_mediaPlayer = null;
		/// <summary>
		/// Broadcast action, extra name and extra value. SetSourceToInnerMediaPlayer sends them
		/// just before it hands a new path to the inner player.
		/// </summary>
		private String MUSIC_SERVICE_CMD = "com.android.music.musicservicecommand";
		private String MUSIC_CMD_NAME = "command";
		private String MUSIC_CMD_PAUSE = "pause";
		private Android.Content.Context m_context = null;
		/// <summary>
		/// Set by SetDecodingSurface. It is read only when the worker applies a source, so a
		/// surface set later does not reach a source that has already been applied.
		/// </summary>
		private SurfaceWrapper m_decodingSurface = null;
		private bool m_isSurfaceReady = false;
		private IPlayerClock m_playerClock = null;
		private double m_bufferingProgress = 0;
		private MediaPathList m_source = null;
		/// <summary>
		/// Updated only with non-null sources and never cleared. This lets RetrySetSource apply the
		/// last source again after DoMediaFailed has set Source to null.
		/// </summary>
		private MediaPathList m_lastSource = null;
		private FrameRate m_frameRate;
		private PlatformVideoCapabilites m_platformVideoCapabilites = new PlatformVideoCapabilites();
		/// <summary>
		/// Cleared on every Source assignment and set again only in DoMediaPlayerPrepared.
		/// </summary>
		private bool m_isReady = false;
		/// <summary>
		/// Taken by the Source setter, by the worker SetSourceToInnerMediaPlayer and by
		/// DisposeDerived, so none of them interleave.
		/// </summary>
		private object m_setSourceLock = new object(); // To prevent multiple concurrent calls into SetSourceToInnerMediaPlayer, and destruction in the middle
		private bool m_isDisposed = false;
		/// <summary>
		/// Delays NoConnectionDuringPlayback failures by 500 ms before MediaFailed is raised.
		/// </summary>
		private LastActionDispatcherTimer m_noConnectionDuringPlaybackTimer = new LastActionDispatcherTimer();
		#endregion
		
		/// <summary>
		/// The inner player exists from construction onward, so State is Idle afterwards and a
		/// TransportStateChanged notification has already been issued.
		/// </summary>
		public GlVideoElement(Context context, IPlayerClock playerClock)
		{
			__AAID = g_nextId++;
			Log1("GlVideoElement.ctr");
			this.m_context = context;
			this.m_playerClock = playerClock;
			this.CreateInnerMediaPlayer();
			this.m_source = null;
			this.m_lastSource = null;
			this.m_isReady = false;
			this.m_isDisposed = false;
		}
		
		/// <summary>
		/// Holding m_setSourceLock means a worker cannot be inside SetSource while the player is
		/// destroyed. m_isDisposed makes any worker that is still queued return immediately.
		/// </summary>
		protected override void DisposeDerived()
		{
			lock (m_setSourceLock)
			{
				Log1("GlVideoElement.DisposeDerived");
				this.LogInfo("DESTROY");
				// Handlers are removed first, so events the inner player raises while it is reset
				// or destroyed do not reach this element.
				this.UnRegisterFromEvents();
				if (this.m_mediaPlayer != null)
				{
					// Moving to Destroyed raises TransportStateChanged, and listeners then see
					// TransportState.Failed.
					this.State = InternalState.Destroyed;
					this.m_mediaPlayer.Reset();
					this.m_mediaPlayer.Destroy();
					this.m_mediaPlayer = null;
					this.m_source = null;
				}
				this.m_isDisposed = true;
			}
		}
		
		#region Events
		public event VideoEventHandler MediaReady;
		
		public event VideoEventHandler MediaOpened;
		
		public event VideoExceptionEventHandler MediaFailed;
		
		public event VideoEventHandler TransportStateChanged;
		
		public event VideoEventHandler BufferingProgressChanged;
		
		public event VideoEventHandler DownloadProgressChanged;
		
		public event VideoEventHandler VideoPositionChanged;
		
		public event VideoEventHandler EndOfStreamReached;
		
		public event EventHandler PositioningModeChanged;
		#endregion
		
		#region Properties
		/// <summary>
		/// True only for inner player states where transport commands apply. Play and Pause
		/// silently do nothing in any other state.
		/// </summary>
		private bool IsMediaPlayerReady
		{
			get
			{
				if (m_mediaPlayer == null)
				{
					return false;
				}
				ExtractorMediaPlayer.InternalState currentState = m_mediaPlayer.State;
				if (currentState == ExtractorMediaPlayer.InternalState.Prepared ||
				    currentState == ExtractorMediaPlayer.InternalState.Paused ||
				    currentState == ExtractorMediaPlayer.InternalState.Playing ||
				    currentState == ExtractorMediaPlayer.InternalState.InSeekingWhilePaused ||
				    currentState == ExtractorMediaPlayer.InternalState.InSeekingWhilePlaying
				   )
				{
					return true;
				}
				return false;
			}
		}
		#endregion
		
		public void Play()
		{
			this.InternalPlay();
		}
		
		private void InternalPlay()
		{
			if (!IsMediaPlayerReady)
			{
				return;
			}
			this.m_mediaPlayer.Play();
		}
		
		public void Pause()
		{
			this.InternalPause();
		}
		
		private void InternalPause()
		{
			if (!IsMediaPlayerReady)
			{
				return;
			}
			this.m_mediaPlayer.Pause();
		}
		
		/// <summary>
		/// Fields become frames by integer halving. For example, 5 fields step 2 frames, and 1
		/// field steps 0.
		/// </summary>
		public void StepFields(long nFields, PositioningMode positioningMode)
		{
			m_mediaPlayer.StepFrames((int) (nFields/2), positioningMode);
		}
		
		/// <summary>
		/// Converts fields to frames and back. For example, asking for 7 fields requests 3 frames,
		/// and if the player allows all 3, the result is 6 fields.
		/// </summary>
		public int GetLimitedSteppableFields(long nFields)
		{
			int nFrames = m_mediaPlayer.GetLimitedSteppableFrames((int) (nFields/2));
			return 2*nFrames;
		}
		
		public int GetLimitedSteppableFrames(int nFrames)
		{
			return m_mediaPlayer.GetLimitedSteppableFrames(nFrames);
		}
		
		#region IVideoElement - VideoCapabilities
		public bool SupportsNativeStepping
		{
			get { return this.m_platformVideoCapabilites.SupportsNativeStepping; }
		}

		public bool SupportsPreloading
		{
			get { return this.m_platformVideoCapabilites.SupportsPreloading; }
		}

		public bool IsSingleton
		{
			get { return this.m_platformVideoCapabilites.IsSingleton; }
		}

		public int MaxConnectedCount
		{
			get { return this.m_platformVideoCapabilites.MaxConnectedCount; }
		}

		public int MaxIncompleteCount
		{
			get { return this.m_platformVideoCapabilites.MaxIncompleteCount; }
		}

		public long CorrectionForPositioning
		{
			get { return this.m_platformVideoCapabilites.CorrectionForPositioning; }
		}

		public bool HasVariableDuration
		{
			get { return false; }
		}
		#endregion // IVideoElement - VideoCapabilities
		
		#region IVideoElement - Overrides
		/// <summary>
		/// Steps in order: reject a medialess list, clear m_isReady, skip when the value is the
		/// same reference or Equals the current source, reset the inner player if an old source
		/// existed, store the value, then start a worker thread for a non-null value. m_isReady is
		/// cleared before the same-source checks, so reassigning the current source still leaves
		/// IsReady false.
		/// </summary>
		public MediaPathList Source
		{
			get { return this.m_source; }
			set
			{
				lock (m_setSourceLock) // To prevent multiple concurrent calls into SetSourceToInnerMediaPlayer, and destruction in the middle
				{
					if (value != null && value.IsMedialess)
					{
						this.LogInfo("VideoElement.SetSource: value != null && value.IsMedialess");
						throw new MediaComponentException("VideoElement.SetSource: value != null && value.IsMedialess");
					}
					m_isReady = false;
					String s = value != null ? value.ToString() : "(null)";
					this.LogInfo("VideoElement.SetSource: " + s);
					if (this.m_source != null && this.m_source == value)
					{
						return; // same ref - nothing to do
					}
					if (value != null && this.m_source != null && this.m_source.Equals(value))
					{
						return; // same content - nothing to do
					}
					// Reset is skipped when no old source existed, so setting null over null
					// leaves the inner player alone.
					if (this.m_source != null)
					{
						// old source exists. Stop current media and clean up event listeners
						this.m_mediaPlayer.Reset();
					}
					this.m_source = value;
					// Now start to set the new source
					if (this.m_source != null)
					{
						m_lastSource = m_source;
						// new thread...
						new System.Threading.Thread(SetSourceToInnerMediaPlayer).Start();
					}
				}
			}
		}

		/// <summary>
		/// Stored and logged only. Nothing else in this class reads it.
		/// </summary>
		private bool m_isVisible = true;
		public bool IsVisible
		{
			get { return this.m_isVisible; }
			set
			{
				if (this.m_isVisible == value)
				{
					return;
				}
				LogInfo("IsVisible to " + value);
				this.m_isVisible = value;
			}
		}

		public TransportState TransportState
		{
			get { return this.InternalStateToTransportState(); }
		}

		public bool AutoPlay
		{
			get { return false; }
		}

		/// <summary>
		/// Reports 0 in every state except Prepared and None. m_internalState is never set to None
		/// here, so the inner player is read only once preparation has finished.
		/// </summary>
		public long Position
		{
			get
			{
				if (this.State == InternalState.NotCreated || this.State == InternalState.Preparing || this.State == InternalState.Idle || this.State == InternalState.Initialized || this.State == InternalState.Error || this.State == InternalState.Destroyed)
				{
					return 0;
				}
				return this.m_mediaPlayer.Position;
			}
		}

		/// <summary>
		/// Requests made before preparation are dropped without notice. After SeekTo,
		/// TransportStateChanged is raised at once, so listeners can pick up any seeking state the
		/// inner player reports.
		/// </summary>
		public void SetPosition(long position, PositioningMode positioningMode)
		{
			if (this.State == InternalState.NotCreated || this.State == InternalState.Preparing || this.State == InternalState.Idle || this.State == InternalState.Initialized || this.State == InternalState.Error || this.State == InternalState.Destroyed)
			{
				return;
			}
			this.LogInfo2("SetPos - request seeking to " + position);
			if (this.m_mediaPlayer != null)
			{
				LogInfo2("------------------ SetPos before SeekTo() " + position);
				this.m_mediaPlayer.SeekTo(position, positioningMode);
				LogInfo2("------------------ SetPos after SeekTo() " + position);
				// do not rely on state machine. Notify directly
				this.NotifyTransportStateChanged();
			}
		}
		
		public long Duration
		{
			get
			{
				if (this.State == InternalState.NotCreated || this.State == InternalState.Preparing || this.State == InternalState.Idle || this.State == InternalState.Initialized || this.State == InternalState.Error || this.State == InternalState.Destroyed)
				{
					return 0;
				}
				return this.m_mediaPlayer.Duration;
			}
		}

		/// <summary>
		/// Kept even while there is no inner player. CreateInnerMediaPlayer pushes this value,
		/// default 0.5, into the new player.
		/// </summary>
		private float m_volume = 0.5f;
		public double Volume
		{
			get { return this.m_volume; }
			set
			{
				this.m_volume = (float) value;
				if (this.m_mediaPlayer != null)
				{
					this.m_mediaPlayer.SetVolume(this.m_volume);
				}
			}
		}

		public double DownloadProgress
		{
			get
			{
				if (this.m_mediaPlayer != null)
				{
					return this.m_mediaPlayer.DownloadProgress;
				}
				return 0;
			}
		}
		
		public double DownloadProgressOffset
		{
			get
			{
				if (this.m_mediaPlayer != null)
				{
					return this.m_mediaPlayer.DownloadProgressOffset;
				}
				return 0;
			}
		}

		public double BufferingProgress
		{
			get { return this.m_bufferingProgress; }
		}

		public long BufferingTime
		{
			get { return 0; }
		}

		private double m_playbackRate = 1;
		/// <summary>
		/// Like Volume, the rate is stored first so CreateInnerMediaPlayer can apply it to a newly
		/// created player.
		/// </summary>
		public double PlaybackRate
		{
			get { return this.m_playbackRate; }
			set
			{
				this.m_playbackRate = value;
				if (this.m_mediaPlayer != null)
				{
					this.m_mediaPlayer.PlaybackRate = value;
				}
			}
		}

		public FrameRate FrameRate
		{
			get { return this.m_frameRate; }
			set { this.m_frameRate = value; }
		}
		#endregion // IVideoElement - Overrides
		
		#region properties
		/// <summary>
		/// Raises TransportStateChanged only on a real change. The worker thread and the dispatcher
		/// both set it, and ExecuteOnLocalThread moves the notification onto the dispatcher.
		/// </summary>
		private InternalState State
		{
			get { return this.m_internalState; }
			set
			{
				if (this.m_internalState == value)
				{
					return;
				}
				this.m_internalState = value;
				// do not rely on state machine. Notify directly
				this.NotifyTransportStateChanged();
			}
		}

		public PositioningMode PositioningMode
		{
			get
			{
				if (this.m_mediaPlayer == null)
				{
					return PositioningMode.NormalSeek;
				}
				return this.m_mediaPlayer.PositioningMode;
			}
		}
		
		public int LastJoggingDir {
			// Returns 1 when no inner player exists.
			get { return m_mediaPlayer == null ? 1 : m_mediaPlayer.LastJoggingDir; }
		}

		public bool IsReady
		{
			get { return this.m_isReady; }
		}
		#endregion

		private enum InternalState
		{
			
			/// <summary>
			/// m_internalState starts as NotCreated, the zero value, until the constructor sets
			/// Idle. None is not assigned anywhere in this class.
			/// </summary>
			None = -1, NotCreated = 0, Idle, Initialized, Preparing, Prepared, Error = 10, Destroyed = 11
		}
		
		/// <summary>
		/// Runs the action inline when already on the dispatcher thread, so events fire
		/// synchronously inside the caller. From any other thread the action is queued and runs
		/// later.
		/// </summary>
		private void ExecuteOnLocalThread(Action action)
		{
			var serializer = ExtendedDispatcher.Dispatcher;
			if (serializer.CheckAccess())
			{
				action();
			}
			else
			{
				serializer.BeginInvoke(action);
			}
		}
		
		/// <summary>
		/// The stored volume and rate are pushed to the new player before the handlers are
		/// attached.
		/// </summary>
		private void CreateInnerMediaPlayer()
		{
			Log1("CreateInnerMediaPlayer: before creating m_mediaPlayer");
			this.m_mediaPlayer = new ExtractorMediaPlayer();

			this.State = InternalState.Idle;
			this.m_mediaPlayer.SetVolume(this.m_volume);
			this.m_mediaPlayer.PlaybackRate = this.m_playbackRate;
			this.RegisterToEvents();
		}

		/// <summary>
		/// Runs on a worker thread started by the Source setter. A source cleared before this thread
		/// runs is skipped. An empty source throws here, on that thread, not in the caller.
		/// </summary>
		private void SetSourceToInnerMediaPlayer()
		{
			lock (m_setSourceLock) // To prevent multiple concurrent calls, destruction in the middle etc.
			{
				// Ignore setting source if it has already been disposed or was cleared meanwhile
				if(this.m_isDisposed || this.m_source == null)
				{					
				    return;
				}
				if (this.m_source == null || this.m_source.MediaCount == 0 || String.IsNullOrEmpty(this.m_source.GetPath(0)))
				{
					throw new MediaComponentException("GlVideoElement.SetSourceToInnerMediaPlayer: m_source == null || m_source.MediaCount == 0 || string.IsNullOrEmpty(m_source.GetPath(0))");
				}
				Log("SetSourceToInnerMediaPlayer");
					
				// Sent before the new path reaches the inner player.
				Intent mediaButtonIntent = new Intent(MUSIC_SERVICE_CMD);
				mediaButtonIntent.PutExtra(MUSIC_CMD_NAME, MUSIC_CMD_PAUSE);
				m_context.SendBroadcast(mediaButtonIntent);

				// Surface is ready for running set source flow
				this.LogWarning("Attempting  to set inner mediaplayer source with " + this.m_source.ToString());
				// State moves Idle, then Initialized after SetSource, then Preparing after
				// PrepareAsync, and each step raises TransportStateChanged. Prepared arrives later
				// through MediaPrepared.
				this.State = InternalState.Idle;
				String path = this.m_source.GetPath(0);
				var mediaPlayer = m_mediaPlayer;
				try
				{
					m_mediaPlayer.SetSource(path, m_frameRate, m_decodingSurface, m_playerClock, m_context);
				}
				catch (MediaFailedException error)
				{
					this.DispatchMediaFailed(error, true);
					return;
				}
				catch (Exception ex)
				{
					MediaFailedException error = new MediaFailedException(MediaFailedErrorType.Default, "SetSourceToInnerMediaPlayer", ex);
					this.DispatchMediaFailed(error, false);
					return;
				}
				this.State = InternalState.Initialized;
				// Completion arrives through the MediaPrepared event, which DoMediaPlayerPrepared
				// handles on the dispatcher.
				this.m_mediaPlayer.PrepareAsync();
				this.State = InternalState.Preparing;
			}
		}

		#region event management
		private void RegisterToEvents()
		{

			this.m_mediaPlayer.MediaPrepared += this.MediaPlayer_MediaPrepared;
			this.m_mediaPlayer.StateChanged += this.MediaPlayer_StateChanged;
			this.m_mediaPlayer.MediaFailed += this.MediaPlayer_MediaFailed;
			this.m_mediaPlayer.VideoPositionChanged += this.MediaPlayer_VideoPositionChanged;
			this.m_mediaPlayer.EndOfStreamReached += this.MediaPlayer_EndOfStreamReached;
			this.m_mediaPlayer.DownloadProgressChanged += this.MediaPlayer_DownloadProgressChanged;
			this.m_mediaPlayer.PositioningModeChanged += this.MediaPlayer_PositioningModeChanged;
		}

		/// <summary>
		/// Must remove exactly the handlers RegisterToEvents adds, so both lists change together.
		/// </summary>
		private void UnRegisterFromEvents()
		{
			this.m_mediaPlayer.MediaPrepared -= this.MediaPlayer_MediaPrepared;
			this.m_mediaPlayer.StateChanged -= this.MediaPlayer_StateChanged;
			this.m_mediaPlayer.MediaFailed -= this.MediaPlayer_MediaFailed;
			this.m_mediaPlayer.VideoPositionChanged -= this.MediaPlayer_VideoPositionChanged;
			this.m_mediaPlayer.EndOfStreamReached -= this.MediaPlayer_EndOfStreamReached;
			this.m_mediaPlayer.DownloadProgressChanged -= this.MediaPlayer_DownloadProgressChanged;
			this.m_mediaPlayer.PositioningModeChanged -= this.MediaPlayer_PositioningModeChanged;
		}
		#endregion // event management

		#region casting functions
		/// <summary>
		/// Example: with State Prepared and the inner player InSeekingWhilePlaying, the result is
		/// Shuttling when IsShuttling is true and Playing otherwise. With State Prepared and any
		/// other inner state, the result stays NotReady. None reaches the default branch and
		/// throws.
		/// </summary>
		private TransportState InternalStateToTransportState()
		{
			TransportState state = TransportState.NotReady;
			switch (this.State)
			{
				case InternalState.NotCreated:
				case InternalState.Idle:
				case InternalState.Initialized:
				case InternalState.Preparing:
					state = TransportState.NotReady;
					break;
				case InternalState.Error:
				case InternalState.Destroyed:
					state = TransportState.Failed;
					break;
				case InternalState.Prepared:
						ExtractorMediaPlayer.InternalState mediaPlayerState = this.m_mediaPlayer.State;
						if (mediaPlayerState == ExtractorMediaPlayer.InternalState.Paused ||
						    mediaPlayerState == ExtractorMediaPlayer.InternalState.Prepared)
						{
							state = TransportState.Paused;
						}
						else if (mediaPlayerState == ExtractorMediaPlayer.InternalState.Playing)
						{
							state = TransportState.Playing;
						}
						else if (mediaPlayerState == ExtractorMediaPlayer.InternalState.InSeekingWhilePaused ||
						         mediaPlayerState == ExtractorMediaPlayer.InternalState.InSeekingWhilePlaying)
						{
							if (m_mediaPlayer.IsShuttling) {
								state = TransportState.Shuttling;
							} else {
								state = mediaPlayerState == ExtractorMediaPlayer.InternalState.InSeekingWhilePlaying
									? TransportState.Playing
									: TransportState.Paused;
							}
						}
					break;
				default:
					throw new NotImplementedException();
			}
			return state;
		}
		#endregion // casting functions

		#region media player events
		private void MediaPlayer_MediaPrepared(object sender, EventArgs e)
		{
			// Queued on the dispatcher, so Prepared, m_isReady and MediaOpened are all set and
			// raised there.
			ExtendedDispatcher.Dispatcher.BeginInvoke(DoMediaPlayerPrepared);
		}

		private void MediaPlayer_StateChanged(object sender, ExtractorMediaPlayer.InternalState e)
		{
			NotifyTransportStateChanged();
		}
		
		private void MediaPlayer_VideoPositionChanged(object sender, EventArgs e)
		{
			NotifyVideoPositionChanged();
		}
		
		private void MediaPlayer_EndOfStreamReached(object sender, EventArgs e)
		{
			NotifyEndOfStreamReached();
		}
				
		private void MediaPlayer_DownloadProgressChanged(object sender, VideoEventArgs e)
		{
			this.NotifyDownloadProgressChanged();
		}
		
		private void MediaPlayer_PositioningModeChanged(object sender, EventArgs e)
		{
			var eh = PositioningModeChanged;
			if (eh != null)
			{
				eh(sender, e);
			}
		}
		
		/// <summary>
		/// A NoConnectionDuringPlayback failure is delayed 500 ms and then raised directly, with no
		/// recovery action. It does not change State or clear Source. Every other failure goes
		/// through DispatchMediaFailed without a retry offer.
		/// </summary>
		private void MediaPlayer_MediaFailed(object sender, MediaFailedException mediaFailedException)
		{
			// In java/c# mediaplayer, there's no simple call to check for network connection being available
			// So instead we look for a message Socket / HTTP request errors. This can only sure this happen during 
			// a playback (not during the initial state)
			if(mediaFailedException != null && mediaFailedException.ErrorType == MediaFailedErrorType.NoConnectionDuringPlayback)
			{
				// We use a timer here to mask the read error we sometimes get occasionally from the mediaplayer
				// As well as some reflection, read errors and no connections intermittently
				// This way we wait 0.5 seconds to see if it recovers with the read error, and if it doesnt we fire the media failed.
				m_noConnectionDuringPlaybackTimer.TimedInvoke(500, new Action(()=> {
				    var errorEvent = this.MediaFailed;
				    if (errorEvent != null)
				    {	
				    	VideoExceptionEventArgs eventArgs = new VideoExceptionEventArgs() 
									{ErrorException = mediaFailedException, 
					                 RecoveryAction = null, 
					                 ShouldResetSource = false, 
					                 ShouldRetry = false};
				    	
				    	errorEvent(this, eventArgs);
				    }
				}));
			}
			else
			{
		     	DispatchMediaFailed(mediaFailedException, false);				
			}				
		}
		
		/// <summary>
		/// State becomes Error at once on the calling thread. The rest of the handling is queued on
		/// the dispatcher.
		/// </summary>
		private void DispatchMediaFailed(MediaFailedException mediaFailedException, bool retrySetSourceOnNoConnection)
		{
			this.State = InternalState.Error;
			ExtendedDispatcher.Dispatcher.BeginInvoke(() => DoMediaFailed(mediaFailedException, retrySetSourceOnNoConnection));		
		}
		
		/// <summary>
		/// Setting Source to null goes through the setter, which resets the inner player, while
		/// m_lastSource keeps the failed source. A recovery action is offered only when retry was
		/// requested and the error type is ConnectionFailed, NetworkDown or NoConnection.
		/// </summary>
		private void DoMediaFailed(MediaFailedException mediaFailedException, bool retrySetSourceOnNoConnection)
		{
			if (this.m_source != null && this.m_source.MediaCount > 0)
			{
				var path = this.m_source.GetPath(0);
			}
			this.State = InternalState.Error;
			// Send back error event to the VideoHost and reset its data, forcing it to stop playing
			this.Source = null;
			var errorEvent = this.MediaFailed;
			if (errorEvent != null)
			{
				MediaFailedRecoveryHandler recoveryAction = null;
				if (retrySetSourceOnNoConnection)
				{
				    	if(mediaFailedException.ErrorType == MediaFailedErrorType.ConnectionFailed ||
					       mediaFailedException.ErrorType == MediaFailedErrorType.NetworkDown ||
					       mediaFailedException.ErrorType == MediaFailedErrorType.NoConnection)
						{			
							recoveryAction = this.RetrySetSource;
						}
				}
				
				VideoExceptionEventArgs eventArgs = new VideoExceptionEventArgs() 
									{ErrorException = mediaFailedException, 
					                 RecoveryAction = recoveryAction, 
					                 ShouldResetSource = false, 
					                 ShouldRetry = false};
				errorEvent(this, eventArgs);
			}		
		}
		#region Source recovery
		/// <summary>
		/// Clearing first makes sure the setter's same-source checks cannot skip the reload. If
		/// m_lastSource is null, the second assignment does nothing.
		/// </summary>
		private void RetrySetSource() 
		{	
			LogInfo("RetrySetSource: = null");
			this.Source = null;
			LogInfo("RetrySetSource: m_lastSource = " + (m_lastSource != null ? m_lastSource.ToString() : "(null)"));
			this.Source = this.m_lastSource;						
		}
		#endregion
		
		private void NotifyTransportStateChanged()
		{
			ExecuteOnLocalThread(() => 
			                     {var eh = this.TransportStateChanged;
			                     	if (eh != null)
			                     	{
			                     		eh(this, new VideoEventArgs());
			                     	}});
		}

		private void NotifyVideoPositionChanged()
		{
			ExecuteOnLocalThread(() => {var eh = this.VideoPositionChanged; if (eh != null) eh(this, null);});
		}
		
		private void NotifyEndOfStreamReached()
		{
			ExecuteOnLocalThread(() => {var eh = this.EndOfStreamReached; if (eh != null) eh(this, new VideoEventArgs());});
		}
		
		private void NotifyDownloadProgressChanged()
		{
			ExecuteOnLocalThread(() => {var eh = this.DownloadProgressChanged; if (eh != null) eh(this, new VideoEventArgs());});
		}
		
		/// <summary>
		/// Runs on the dispatcher. MediaOpened is raised only after State and m_isReady are set, so
		/// handlers already see the element as prepared.
		/// </summary>
		private void DoMediaPlayerPrepared()
		{
			this.LogInfo("Media player is PREPARED");
			this.State = InternalState.Prepared;
			this.m_isReady = true;
			if (this.MediaOpened != null)
			{
				this.LogInfo("Notifying MediaOpened");
				this.MediaOpened(this, new VideoEventArgs());
			}
		}
		#endregion
		
		#region logging
		
		/// <summary>
		/// Formats the instance id, the thread id padded to width 2 and the decoding surface via
		/// ExtractorMediaPlayer.Hex ahead of the message. Messages from threads with an id above 1
		/// are indented. The line goes to the console and the formatted string is returned.
		/// </summary>
		String Log1(String msg)
		{
			var s = m_decodingSurface;
			var threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
			if (threadId > 1) {
				msg = "                                " + msg;
			}
			var res = String.Format("____[{0},{1,2:##},{2}] {3}", __AAID, threadId, ExtractorMediaPlayer.Hex(s),  msg);
			Console.WriteLine(res); return res;
		}
		
		String Log(String format, params object[] args)
		{
			String msg = String.Format(format, args);
			msg = Log1(msg);
			return msg;
		}
		
		void LogInfo(String msg)
		{
			Logger.Log(Log(msg));
		}
		
		void LogInfo2(String msg)
		{
			Logger.Log(Log(msg));
		}
		
		void LogWarning(String msg)
		{
			Logger.LogWarning(Log(msg));
		}
		
		void LogError(String msg)
		{
			Logger.LogError(Log("ERROR " + msg));
		}
		#endregion
		
		/// <summary>
		/// Each instance gets the next value of the static counter, starting at 0, for use in log
		/// lines.
		/// </summary>
		public int __AAID; static int g_nextId = 0;
		
		#region Surface Handling
		/// <summary>
		/// Only stores the surface. It is passed to the inner player the next time the worker
		/// applies a source.
		/// </summary>
		public void SetDecodingSurface(SurfaceWrapper surface)
		{
			this.m_decodingSurface = surface;
		}
		#endregion
	}
}
