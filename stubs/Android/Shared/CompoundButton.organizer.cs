// Stands in for Android.Widget.CompoundButton, Switch and SeekBar (Mono.Android): a checked state and a
// progress kept as values; setting them raises the change events, as a tap or a drag would.
using System;

namespace Android.Widget
{
    public abstract partial class CompoundButton : Button
    {

        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

        }
    }

    public partial class Switch : CompoundButton
    {
    }

    public partial class SeekBar : ProgressBar
    {
        public SeekBar(Android.Content.Context context) : base(context) { }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public event EventHandler<StartTrackingTouchEventArgs> StartTrackingTouch;

        public event EventHandler<StopTrackingTouchEventArgs> StopTrackingTouch;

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
