// Stands in for Android.Views.View's Touch event and background colour (Mono.Android): touches come from the
// caller (there is no screen here); the colour is kept.
using System;

namespace Android.Views
{
    public partial class View
    {
        public event EventHandler<TouchEventArgs> Touch;

        public partial class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; private set; }
        }
    }

}
