/*
 * Drives a platform audio element and keeps its own player state, which moves from NotInit to
 * Stopped on Preload, to Playing on Play, and back to Stopped on Stop or when the element reports
 * that the media ended or failed. Each real state change raises AudioPlayerStateChanged, and the
 * element's end and failure events are forwarded with this player as sender after the state is
 * updated. Volume and mute are kept apart so unmuting restores the last volume.
 */
using System;

using Renmevik.Common;
using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
    /// <summary>
    /// Plays audio files on the platform's audio element: Preload sets the source without
    /// playing, Play sets it and plays, Stop stops. The state is Stopped again when the media ends
    /// or fails; the element's events are passed on with this player as the sender.
    /// </summary>
    public class AudioPlayer : DisposableObject, IAudioPlayer
    {
        public AudioPlayer(IAudioElement audioElement)
        {
            m_audioElement = audioElement;
            m_audioElement.MediaEnded += OnMediaEnded;
            m_audioElement.MediaFailed += OnMediaFailed;
            // NotInit until a Preload or Play; the stored volume starts at full.
            m_audioPlayerState = AudioPlayerState.NotInit;
            m_volume = 1.0;
        }

        #region IAudioPlayer

        public event AudioEventHandler AudioPlayerStateChanged;
        public event AudioExceptionEventHandler MediaFailed;
        public event AudioEventHandler MediaEnded;

        public void Preload(Uri audioUrl)
        {
            // AutoPlay is switched off so that setting Source only loads the media.
            m_audioElement.AutoPlay = false;
            m_audioElement.Source = audioUrl;
            SetState(AudioPlayerState.Stopped);
        }

        public void Play(Uri audioUrl)
        {
            // Source is only reassigned when it differs, so playing the URL that was preloaded
            // does not load it again.
            if (m_audioElement.Source != audioUrl)
                m_audioElement.Source = audioUrl;
            m_audioElement.Play();
            SetState(AudioPlayerState.Playing);
        }

        public void Stop()
        {
            m_audioElement.Stop();
            SetState(AudioPlayerState.Stopped);
        }

        /// <summary>
        /// The volume is kept while muted and given back to the element on unmute.
        /// </summary>
        public double Volume
        {
            get { return m_volume; }
            // While muted only the stored value changes: at volume 0.6, muting sets the element to
            // 0, setting Volume to 0.3 leaves it at 0, and unmuting gives it 0.3.
            set
            {
                m_volume = value;
                if (!m_isMute)
                    m_audioElement.Volume = value;
            }
        }

        public bool IsMute
        {
            get { return m_isMute; }
            set
            {
                m_isMute = value;
                m_audioElement.Volume = value ? 0.0 : m_volume;
            }
        }

        public long Position
        {
            get { return m_audioElement.Position; }
        }

        public long Duration
        {
            get { return m_audioElement.Duration; }
        }

        public Uri AudioUrl
        {
            get { return m_audioElement.Source; }
        }

        public AudioPlayerState AudioPlayerState
        {
            get { return m_audioPlayerState; }
        }

        #endregion

        /// <summary>
        /// Events are detached before the element is disposed; the null check makes a second call
        /// do nothing.
        /// </summary>
        protected override void DisposeDerived()
        {
            if (m_audioElement != null)
            {
                m_audioElement.MediaEnded -= OnMediaEnded;
                m_audioElement.MediaFailed -= OnMediaFailed;
                m_audioElement.Dispose();
                m_audioElement = null;
            }
        }

        /// <summary>
        /// Setting the same state again raises nothing, so Stop while already Stopped is silent.
        /// </summary>
        private void SetState(AudioPlayerState state)
        {
            if (m_audioPlayerState != state)
            {
                m_audioPlayerState = state;
                if (AudioPlayerStateChanged != null)
                    AudioPlayerStateChanged(this, new AudioEventArgs());
            }
        }

        /// <summary>
        /// The state is set before forwarding, so MediaEnded listeners already see Stopped.
        /// </summary>
        private void OnMediaEnded(object sender, AudioEventArgs e)
        {
            SetState(AudioPlayerState.Stopped);
            if (MediaEnded != null)
                MediaEnded(this, e);
        }

        private void OnMediaFailed(object sender, AudioExceptionEventArgs e)
        {
            SetState(AudioPlayerState.Stopped);
            if (MediaFailed != null)
                MediaFailed(this, e);
        }

        private IAudioElement m_audioElement;
        private AudioPlayerState m_audioPlayerState;
        private double m_volume;
        private bool m_isMute;
    }
}
