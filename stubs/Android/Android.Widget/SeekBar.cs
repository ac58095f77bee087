// Stands in for Android.Widget.SeekBar and SeekBar.ProgressChangedEventArgs (Mono.Android,
// android.widget): a progress bar the user drags; there is no touch here, so ProgressChanged is
// raised by the caller.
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

        /// <summary>
        /// Moves the thumb as a user's drag does: sets the progress and raises ProgressChanged.
        /// </summary>
        public void Drag(int progress)
        {
            Progress = progress;
            EventHandler<ProgressChangedEventArgs> progressChanged = ProgressChanged;
            if (progressChanged != null)
                progressChanged(this, new ProgressChangedEventArgs(this, progress, true));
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
    }
}
