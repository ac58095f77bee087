// Stands in for Android.Widget.SeekBar with its ProgressChanged, StartTrackingTouch and
// StopTrackingTouch events (Mono.Android, android.widget): a progress bar the user drags; there is
// no touch here, so the caller drags it with SetProgressFromUser.
using System;

namespace Android.Widget
{
    public partial class SeekBar : ProgressBar
    {
        public SeekBar(Android.Content.Context context)
            : base(context)
        {
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public event EventHandler<StartTrackingTouchEventArgs> StartTrackingTouch;

        public event EventHandler<StopTrackingTouchEventArgs> StopTrackingTouch;

        /// <summary>
        /// Moves the thumb as a user's drag does: touch, progress change, release.
        /// </summary>
        public void SetProgressFromUser(int progress)
        {
            StartTrackingTouch?.Invoke(this, new StartTrackingTouchEventArgs(this));
            Progress = progress;
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, progress, true));
            StopTrackingTouch?.Invoke(this, new StopTrackingTouchEventArgs(this));
        }

        public partial class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            public SeekBar SeekBar { get; private set; }
            public int Progress { get; private set; }
            public bool FromUser { get; private set; }
        }

        public partial class StartTrackingTouchEventArgs : EventArgs
        {
            public StartTrackingTouchEventArgs(SeekBar seekBar) { SeekBar = seekBar; }
            public SeekBar SeekBar { get; private set; }
        }

        public partial class StopTrackingTouchEventArgs : EventArgs
        {
            public StopTrackingTouchEventArgs(SeekBar seekBar) { SeekBar = seekBar; }
            public SeekBar SeekBar { get; private set; }
        }
    }
}
