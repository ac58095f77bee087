// Stands in for Android.Views.View's focus-change event, window token, system-UI flags, background colour
// and screen location, and Window.DecorView (Mono.Android). No window stands here: the token is null;
// RaiseFocusChange raises FocusChange as a device does.
using System;

namespace Android.Views
{
    public partial class View
    {
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public Android.OS.IBinder WindowToken
        {
            get { return null; }
        }

        protected void RaiseFocusChange(bool hasFocus)
        {
            FocusChange?.Invoke(this, new FocusChangeEventArgs(hasFocus));
        }

        public partial class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; private set; }
        }
    }
}

namespace Android.Views
{
    [System.Flags]
    public enum SystemUiFlags
    {
        Visible = 0,
        LowProfile = 1,
        HideNavigation = 2,
        Fullscreen = 4,
        LayoutStable = 256,
        LayoutHideNavigation = 512,
        LayoutFullscreen = 1024,
        Immersive = 2048,
        ImmersiveSticky = 4096,
    }

    public enum StatusBarVisibility
    {
        Visible = 0,
        Hidden = 1,
    }

    public partial class View
    {
        public StatusBarVisibility SystemUiVisibility { get; set; }

        public Android.Graphics.Drawables.Drawable Background { get; set; }

        public Android.Graphics.Color BackgroundColor { get; private set; }

        public virtual void SetBackgroundColor(Android.Graphics.Color color)
        {
            BackgroundColor = color;
        }

        /// <summary>
        /// The view's top-left corner on the screen: here its layout box, as no window places it.
        /// </summary>
        public void GetLocationOnScreen(int[] outLocation)
        {
            outLocation[0] = Left;
            outLocation[1] = Top;
        }
    }

    public partial class Window
    {
        public View DecorView { get; set; }
    }
}
