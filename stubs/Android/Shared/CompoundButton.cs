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

        public partial class ProgressChangedEventArgs : EventArgs
        {

        }

        public partial class StartTrackingTouchEventArgs : EventArgs
        {
        }

        public partial class StopTrackingTouchEventArgs : EventArgs
        {
        }
    }
}
