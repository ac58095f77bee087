/*
 * Plays the first path of a MediaPathList with the Android MediaPlayer, drawing into the surface
 * of a SurfaceView it owns. OpenIfReady creates the player only when a source and a surface both
 * exist and no player is open. It runs on a Source change and on SurfaceCreated, so either one may
 * come first. Prepared, completion and error callbacks are moved onto ExtendedDispatcher, where
 * m_isReady and the transport state change and the events are raised. m_isReady gates every member
 * that drives the player, and ReleasePlayer tears the player down on a source change, on surface
 * loss and on disposal.
 */
using System;
using Android.Media;
using Android.Views;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using Renmevik.Math;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// The basic player's video element: the platform MediaPlayer playing the first path of the
    /// source into the Surface of a SurfaceView of its own, added to the anchor and placed by
    /// SetRect. The player opens once both the source and the surface are there; positions are in
    /// reference time (100 ns) and seek to the closest position the platform player reaches.
    /// Events are raised on the dispatcher.
    /// </summary>
    public class BasicVideoElement : DisposableObject, IVideoElement, IInternalVideoElement
    {
        private PlatformVideoCapabilites m_platformVideoCapabilites = new PlatformVideoCapabilites();
        private SurfaceViewProvider m_videoViewProvider = new SurfaceViewProvider();
        private MediaPlayer m_mediaPlayer;
        private MediaPathList m_source;
        private TransportState m_transportState = TransportState.NoSource;
        private bool m_isReady;
        private bool m_isVisible = true;
        /// <summary>
        /// The default volume is half, and it is applied to each new player when that player is
        /// prepared.
        /// </summary>
        private double m_volume = 0.5;
        private double m_playbackRate = 1.0;
        /// <summary>
        /// Read only by StepFields; when it is not valid, stepping assumes 40 ms per frame.
        /// </summary>
        private FrameRate m_frameRate;

        public BasicVideoElement()
        {
            m_videoViewProvider.SurfaceCreated += VideoViewProvider_SurfaceCreated;
            m_videoViewProvider.SurfaceDestroyed += VideoViewProvider_SurfaceDestroyed;
        }

        protected override void DisposeDerived()
        {
            // The player is released while its surface still exists, and the handlers are removed
            // before Destroy so nothing triggered by Destroy reaches this object.
            ReleasePlayer();
            m_videoViewProvider.SurfaceCreated -= VideoViewProvider_SurfaceCreated;
            m_videoViewProvider.SurfaceDestroyed -= VideoViewProvider_SurfaceDestroyed;
            m_videoViewProvider.Destroy();
            m_source = null;
        }

        #region Events
        public event VideoEventHandler MediaReady;
        public event VideoEventHandler MediaOpened;
        public event VideoExceptionEventHandler MediaFailed;
        public event VideoEventHandler TransportStateChanged;
        public event VideoEventHandler BufferingProgressChanged;
        public event VideoEventHandler DownloadProgressChanged;
        #endregion

        #region IVideoElement - VideoCapabilities
        public bool SupportsNativeStepping
        {
            get { return m_platformVideoCapabilites.SupportsNativeStepping; }
        }

        public bool SupportsPreloading
        {
            get { return m_platformVideoCapabilites.SupportsPreloading; }
        }

        public bool IsSingleton
        {
            get { return m_platformVideoCapabilites.IsSingleton; }
        }

        public int MaxConnectedCount
        {
            get { return m_platformVideoCapabilites.MaxConnectedCount; }
        }

        public int MaxIncompleteCount
        {
            get { return m_platformVideoCapabilites.MaxIncompleteCount; }
        }

        public long CorrectionForPositioning
        {
            get { return m_platformVideoCapabilites.CorrectionForPositioning; }
        }

        public bool HasVariableDuration
        {
            get { return false; }
        }
        #endregion

        public MediaPathList Source
        {
            get { return m_source; }
            set
            {
                // A medialess list is rejected before any state changes.
                if (value != null && value.IsMedialess)
                {
                    throw new MediaComponentException("BasicVideoElement.SetSource: value != null && value.IsMedialess");
                }
                // Setting the same reference, or an equal list, does nothing, so the player is not
                // reopened; null on null returns through the reference check.
                if (m_source == value || (value != null && value.Equals(m_source)))
                {
                    return;
                }
                ReleasePlayer();
                m_source = value;
                // NotReady holds until the dispatched Prepared callback moves the state to Paused;
                // clearing the source gives NoSource.
                SetTransportState(m_source == null ? TransportState.NoSource : TransportState.NotReady);
                // Opens now only if the surface already exists; otherwise SurfaceCreated opens it
                // later.
                OpenIfReady();
            }
        }

        public bool IsVisible
        {
            get { return m_isVisible; }
            set { m_isVisible = value; }
        }

        public bool AutoPlay
        {
            get { return false; }
        }

        public TransportState TransportState
        {
            get { return m_transportState; }
        }

        public long Position
        {
            // m_isReady is set on the dispatcher, so between preparation finishing and that
            // callback running, Position and Duration read 0.
            get { return m_isReady ? MillisecondsToReferenceTime(m_mediaPlayer.CurrentPosition) : 0; }
        }

        public long Duration
        {
            get { return m_isReady ? MillisecondsToReferenceTime(m_mediaPlayer.Duration) : 0; }
        }

        public double Volume
        {
            get { return m_volume; }
            set
            {
                m_volume = value;
                if (m_mediaPlayer != null)
                {
                    m_mediaPlayer.SetVolume((float)value, (float)value);
                }
            }
        }

        public double DownloadProgress
        {
            get { return 0; }
        }

        public double DownloadProgressOffset
        {
            get { return 0; }
        }

        public double BufferingProgress
        {
            get { return 0; }
        }

        public long BufferingTime
        {
            get { return 0; }
        }

        /// <summary>
        /// Kept for the composer; the platform player plays at normal speed.
        /// </summary>
        public double PlaybackRate
        {
            get { return m_playbackRate; }
            set { m_playbackRate = value; }
        }

        public FrameRate FrameRate
        {
            get { return m_frameRate; }
            set { m_frameRate = value; }
        }

        public void Play()
        {
            if (!m_isReady)
            {
                return;
            }
            // The state changes only after Start; SetTransportState raises its event only when the
            // state differs.
            m_mediaPlayer.Start();
            SetTransportState(TransportState.Playing);
        }

        public void Pause()
        {
            if (!m_isReady)
            {
                return;
            }
            m_mediaPlayer.Pause();
            SetTransportState(TransportState.Paused);
        }

        /// <summary>
        /// The platform player cannot step: it seeks by the frames (two fields each).
        /// </summary>
        public void StepFields(long nFields, PositioningMode positioningMode)
        {
            // Two fields make one frame, and the halving truncates toward zero: 3 fields give 1
            // frame, 1 gives none, -3 gives -1. With the 0.04 s fallback, one frame is 400,000
            // units, so 4 fields move 800,000 units (80 ms).
            long averageTimePerFrame = m_frameRate.IsValid ? m_frameRate.AverageTimePerFrameRoundedAsLong : TimeConversion.SecondsToReferenceTime(0.04);
            SetPosition(Position + (nFields / 2) * averageTimePerFrame, positioningMode);
        }

        public void SetPosition(long position, PositioningMode positioningMode)
        {
            if (!m_isReady)
            {
                return;
            }
            // Converts reference time to the milliseconds SeekTo takes: 15,000,000 becomes 1500.
            // The transport state is left as it was.
            m_mediaPlayer.SeekTo((int)(position / 10000));
        }

        #region IInternalVideoElement
        public ViewGroup Anchor
        {
            get { return m_videoViewProvider.Anchor; }
            set
            {
                // A null anchor is ignored, and the current connection stays.
                if (value != null)
                {
                    m_videoViewProvider.Connect(value);
                }
            }
        }

        public View VideoView
        {
            get { return m_videoViewProvider.View; }
        }

        public bool IsReady
        {
            get { return m_isReady; }
        }

        public void SetRect(Rect2 rect, Rect2 clipRect)
        {
            m_videoViewProvider.SetRect(rect, clipRect);
        }
        #endregion

        private void VideoViewProvider_SurfaceCreated(IVideoViewProvider sender)
        {
            OpenIfReady();
        }

        /// <summary>
        /// The player goes with its surface; it opens again when a new surface comes.
        /// </summary>
        private void VideoViewProvider_SurfaceDestroyed(IVideoViewProvider sender)
        {
            // The player draws into the destroyed surface, so it goes too. The source is kept, so
            // the next SurfaceCreated prepares a new player, which starts again from the beginning
            // in Paused.
            ReleasePlayer();
            if (m_source != null)
            {
                SetTransportState(TransportState.NotReady);
            }
        }

        private void OpenIfReady()
        {
            // Needs a source, a live surface and no open player; a second call while a player
            // exists does nothing.
            if (m_source == null || m_mediaPlayer != null || m_videoViewProvider.Surface == null)
            {
                return;
            }

            m_mediaPlayer = new MediaPlayer();
            m_mediaPlayer.Prepared += MediaPlayer_Prepared;
            m_mediaPlayer.Completion += MediaPlayer_Completion;
            m_mediaPlayer.Error += MediaPlayer_Error;
            try
            {
                // Only the first path of the list is played.
                m_mediaPlayer.SetDataSource(m_source.GetPath(0));
                // The surface is attached before preparation starts.
                m_mediaPlayer.SetSurface(m_videoViewProvider.Surface);
                m_mediaPlayer.PrepareAsync();
            }
            catch (Exception e)
            {
                // A setup exception, such as an unreadable path, releases the half-built player
                // and reports FileNotValid; the Failed state is set on the dispatcher.
                ReleasePlayer();
                DispatchMediaFailed(new MediaFailedException(MediaFailedErrorType.FileNotValid, "BasicVideoElement.SetSource", e));
            }
        }

        private void MediaPlayer_Prepared(object sender, EventArgs e)
        {
            // Moved onto the dispatcher so m_isReady, the volume and the state change on the same
            // thread as the other state updates and the event handlers.
            ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
            {
                m_isReady = true;
                m_mediaPlayer.SetVolume((float)m_volume, (float)m_volume);
                // Preparation leaves the player stopped, and AutoPlay is always false, so it waits
                // in Paused for Play.
                SetTransportState(TransportState.Paused);
                var handler = MediaOpened;
                if (handler != null)
                {
                    handler(this, new VideoEventArgs());
                }
            });
        }

        private void MediaPlayer_Completion(object sender, EventArgs e)
        {
            ExtendedDispatcher.Dispatcher.BeginInvoke(() => SetTransportState(TransportState.EndOfStream));
        }

        private void MediaPlayer_Error(object sender, MediaPlayer.ErrorEventArgs e)
        {
            // Marking the error handled keeps Android from also reporting completion, so
            // EndOfStream does not follow Failed.
            e.Handled = true;
            DispatchMediaFailed(new MediaFailedException(MediaFailedErrorType.Default, "BasicVideoElement: player error " + e.What));
        }

        private void DispatchMediaFailed(MediaFailedException error)
        {
            ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
            {
                // The state becomes Failed before the handlers run, so they already see it.
                SetTransportState(TransportState.Failed);
                var handler = MediaFailed;
                if (handler != null)
                {
                    handler(this, new VideoExceptionEventArgs { ErrorException = error });
                }
            });
        }

        private void SetTransportState(TransportState transportState)
        {
            if (m_transportState == transportState)
            {
                return;
            }
            m_transportState = transportState;
            var handler = TransportStateChanged;
            if (handler != null)
            {
                handler(this, new VideoEventArgs());
            }
        }

        private void ReleasePlayer()
        {
            // m_isReady is cleared first, so the gated members stop touching the player before it
            // goes.
            m_isReady = false;
            if (m_mediaPlayer != null)
            {
                m_mediaPlayer.Prepared -= MediaPlayer_Prepared;
                m_mediaPlayer.Completion -= MediaPlayer_Completion;
                m_mediaPlayer.Error -= MediaPlayer_Error;
                m_mediaPlayer.Release();
                m_mediaPlayer = null;
            }
        }

        private static long MillisecondsToReferenceTime(int milliseconds)
        {
            // The multiplication is done in long: 1500 ms gives 15,000,000, and long durations
            // cannot overflow int.
            return milliseconds * 10000L;
        }
    }
}
