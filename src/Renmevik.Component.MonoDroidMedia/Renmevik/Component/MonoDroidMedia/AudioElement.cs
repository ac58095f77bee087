/*
 * Plays one audio source through the Android MediaPlayer. Setting Source releases any earlier
 * player, creates a new one, hooks its events and starts asynchronous preparation. m_isPrepared
 * gates every call that reads or drives the player, and m_isPlayPending remembers a Play made
 * during preparation so the Prepared handler can start playback. Setup errors and player errors go
 * out through MediaFailed, and completion goes out through MediaEnded. ReleasePlayer is the only
 * teardown path, used by Source, by setup failure and by disposal.
 */
using System;
using Android.Media;
using Renmevik.Common;
using Renmevik.Component.Media;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// Plays an audio file (an audio comment) with the platform player. Setting a source prepares
    /// it in the background; Play before it is prepared plays once it is. Positions and durations
    /// are in reference time (100 ns).
    /// </summary>
    public class AudioElement : DisposableObject, IAudioElement
    {
        private MediaPlayer m_mediaPlayer;
        private Uri m_source;
        private bool m_isPrepared;
        private bool m_isPlayPending;
        /// <summary>
        /// Stored so a volume set before preparation can be applied in the Prepared handler; 1.0 is
        /// full volume on both channels.
        /// </summary>
        private double m_volume = 1.0;

        public event AudioExceptionEventHandler MediaFailed;
        public event AudioEventHandler MediaEnded;

        protected override void DisposeDerived()
        {
            ReleasePlayer();
        }

        public Uri Source
        {
            get { return m_source; }
            set
            {
                // Releasing first unhooks the old player, so its late events cannot reach this
                // object, and clears both flags; setting the same Uri again prepares it afresh.
                ReleasePlayer();
                m_source = value;
                if (m_source == null)
                {
                    return;
                }

                m_mediaPlayer = new MediaPlayer();
                m_mediaPlayer.Prepared += MediaPlayer_Prepared;
                m_mediaPlayer.Completion += MediaPlayer_Completion;
                m_mediaPlayer.Error += MediaPlayer_Error;
                try
                {
                    m_mediaPlayer.SetDataSource(m_source.IsFile ? m_source.LocalPath : m_source.ToString());
                    m_mediaPlayer.PrepareAsync();
                }
                catch (Exception e)
                {
                    // After a failure the player is null, so a later Play records nothing until a
                    // new source is set.
                    ReleasePlayer();
                    RaiseMediaFailed(e);
                }
            }
        }

        public bool AutoPlay { get; set; }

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

        public long Position
        {
            // The player reports milliseconds, and they are converted to seconds first: 1500 ms
            // becomes 1.5 s, which becomes 15,000,000 units of 100 ns.
            get { return m_isPrepared ? TimeConversion.SecondsToReferenceTime(m_mediaPlayer.CurrentPosition / 1000.0) : 0; }
        }

        public long Duration
        {
            get { return m_isPrepared ? TimeConversion.SecondsToReferenceTime(m_mediaPlayer.Duration / 1000.0) : 0; }
        }

        public void Play()
        {
            if (m_isPrepared)
            {
                m_mediaPlayer.Start();
            }
            else
            {
                // A Play is deferred only while a player is being prepared; with no source, or
                // after a failed setup, it is dropped.
                m_isPlayPending = m_mediaPlayer != null;
            }
        }

        public void Pause()
        {
            // Clearing the flag cancels a deferred Play, but AutoPlay still starts playback once
            // preparation ends.
            m_isPlayPending = false;
            if (m_isPrepared)
            {
                m_mediaPlayer.Pause();
            }
        }

        /// <summary>
        /// Stops and rewinds; the source stays set, so Play starts it again from the beginning.
        /// </summary>
        public void Stop()
        {
            m_isPlayPending = false;
            if (m_isPrepared)
            {
                m_mediaPlayer.Pause();
                m_mediaPlayer.SeekTo(0);
            }
        }

        private void MediaPlayer_Prepared(object sender, EventArgs e)
        {
            m_isPrepared = true;
            // Applies a volume that may have been set before the player was ready.
            m_mediaPlayer.SetVolume((float)m_volume, (float)m_volume);
            if (AutoPlay || m_isPlayPending)
            {
                m_isPlayPending = false;
                m_mediaPlayer.Start();
            }
        }

        private void MediaPlayer_Completion(object sender, EventArgs e)
        {
            var handler = MediaEnded;
            if (handler != null)
            {
                handler(this, new AudioEventArgs());
            }
        }

        private void MediaPlayer_Error(object sender, MediaPlayer.ErrorEventArgs e)
        {
            // Marking the error handled keeps Android from also calling the completion listener,
            // so MediaEnded does not follow a failure.
            e.Handled = true;
            RaiseMediaFailed(new MediaFailedException(MediaFailedErrorType.Default, "AudioElement: player error " + e.What));
        }

        private void RaiseMediaFailed(Exception error)
        {
            var handler = MediaFailed;
            if (handler != null)
            {
                handler(this, new AudioExceptionEventArgs { ErrorException = error });
            }
        }

        private void ReleasePlayer()
        {
            // The flags are reset even when no player exists, so Play and Pause act on a clean
            // state.
            m_isPrepared = false;
            m_isPlayPending = false;
            if (m_mediaPlayer != null)
            {
                m_mediaPlayer.Prepared -= MediaPlayer_Prepared;
                m_mediaPlayer.Completion -= MediaPlayer_Completion;
                m_mediaPlayer.Error -= MediaPlayer_Error;
                m_mediaPlayer.Release();
                m_mediaPlayer = null;
            }
        }
    }
}
