// Stands in for Android.Media.MediaPlayer (Mono.Android, android.media.MediaPlayer): the platform
// audio/video player. There is no media framework here: setting a source throws
// NotSupportedException, so a player never prepares and raises no event.
using System;

namespace Android.Media
{
    public partial class MediaPlayer : Java.Lang.Object
    {
        public event EventHandler Prepared;
        public event EventHandler Completion;
        public event EventHandler<ErrorEventArgs> Error;
        public event EventHandler SeekComplete;

        public partial class ErrorEventArgs : EventArgs
        {
            public bool Handled { get; set; }

            public MediaError What { get; set; }

            public int Extra { get; set; }
        }

        public void SetDataSource(string path)
        {
            throw new NotSupportedException("MediaPlayer: no media framework on this machine");
        }

        public void SetSurface(Android.Views.Surface surface)
        {
        }

        /// <summary>
        /// Does nothing here, where Android throws IllegalStateException when no data source has
        /// been set, which with this stub is always the case.
        /// </summary>
        public void PrepareAsync()
        {
        }

        public void Start()
        {
        }

        public void Pause()
        {
        }

        public void Stop()
        {
        }

        public void Reset()
        {
        }

        public void Release()
        {
        }

        public void SeekTo(int msec)
        {
        }

        public void SetVolume(float leftVolume, float rightVolume)
        {
        }

        public bool IsPlaying
        {
            get { return false; }
        }

        public int CurrentPosition
        {
            get { return 0; }
        }

        public int Duration
        {
            get { return 0; }
        }

        public int VideoWidth
        {
            get { return 0; }
        }

        public int VideoHeight
        {
            get { return 0; }
        }
    }

    public enum MediaError
    {
        Unknown = 1,
        ServerDied = 100,
    }
}
