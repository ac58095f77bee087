// Stands in for more of Android.Views.View and ViewGroup (Mono.Android): background colour, generated
// ids, bring-to-front (moves the view last among its siblings), the X position, long-clickable and
// descendant focusability, kept as values; Android.Views.DescendantFocusability.
// Stands in for Android.Views.View's focus-change event, window token, system-UI flags, background colour
// and screen location, and Window.DecorView (Mono.Android). No window stands here: the token is null;
// RaiseFocusChange raises FocusChange as a device does.
// Stands in for Android.Views.View's scrolling, touch listener and draw flags
// (Mono.Android): values are kept; scrolling calls the view's OnScrollChanged hook as Android does.
// Stands in for Android.Views.View's Touch event and background colour (Mono.Android): touches come from the
// caller (there is no screen here); the colour is kept.
// Stands in for Android.Views.View's background colour and LayoutChange event (Mono.Android): the colour
// is kept; the caller raises LayoutChange.
// Stands in for the background of Android.Views.View (Mono.Android) and the parent of a view's
// parent, as 046's match navigator sets and reads them: the background is kept, not drawn.
using System.Threading;
using System;

namespace Android.Views
{
    public enum DescendantFocusability
    {
        BeforeDescendants = 131072,
        AfterDescendants = 262144,
        BlockDescendants = 393216,
    }

    public partial class View
    {
        private static int s_nextGeneratedId = 1;

        public Android.Graphics.Color BackgroundColor { get; private set; }

        public bool LongClickable { get; set; }

        public float TranslationX { get; set; }

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
            BackgroundColor = color;
        }

        public static int GenerateViewId()
        {
            return Interlocked.Increment(ref s_nextGeneratedId) - 1;
        }

        public virtual void BringToFront()
        {
            var parent = Parent as ViewGroup;
            if (parent != null)
            {
                parent.RemoveView(this);
                parent.AddView(this);
            }
        }

        public float GetX()
        {
            return Left + TranslationX;
        }
    }

    public partial class ViewGroup
    {
        public DescendantFocusability DescendantFocusability { get; set; }
    }
}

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

namespace Android.Views
{
    public partial class View
    {
        private IOnTouchListener m_onTouchListener;
        private int m_scrollX;
        private int m_scrollY;
        private bool m_willNotDraw;

        public partial interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public void SetOnTouchListener(IOnTouchListener l)
        {
            m_onTouchListener = l;
        }

        public int ScrollX
        {
            get { return m_scrollX; }
            set { ScrollTo(value, m_scrollY); }
        }

        public int ScrollY
        {
            get { return m_scrollY; }
            set { ScrollTo(m_scrollX, value); }
        }

        public virtual void ScrollTo(int x, int y)
        {
            if (x == m_scrollX && y == m_scrollY)
                return;
            int oldX = m_scrollX;
            int oldY = m_scrollY;
            m_scrollX = x;
            m_scrollY = y;
            OnScrollChanged(x, y, oldX, oldY);
        }

        protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt)
        {
        }

        public bool HorizontalScrollBarEnabled { get; set; } = true;

        public bool Clickable { get; set; }

        public void SetWillNotDraw(bool willNotDraw)
        {
            m_willNotDraw = willNotDraw;
        }

        public bool WillNotDraw()
        {
            return m_willNotDraw;
        }
    }
}

namespace Android.Views
{
    public partial class View
    {

        public float TranslationY { get; set; }

        public float Elevation { get; set; }
    }

    public partial class ViewGroup
    {
        public void RemoveViewAt(int index)
        {
            RemoveView(GetChildAt(index));
        }

        public void RemoveAllViews()
        {
            while (ChildCount > 0)
                RemoveViewAt(ChildCount - 1);
        }
    }

    public enum TextAlignment
    {
        Inherit = 0,
        Gravity = 1,
        TextStart = 2,
        TextEnd = 3,
        Center = 4,
    }
}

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

namespace Android.Views
{
    public partial class View
    {

        public event EventHandler<LayoutChangeEventArgs> LayoutChange;

        public partial class LayoutChangeEventArgs : EventArgs
        {
            public LayoutChangeEventArgs(int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
            {
                Left = left;
                Top = top;
                Right = right;
                Bottom = bottom;
                OldLeft = oldLeft;
                OldTop = oldTop;
                OldRight = oldRight;
                OldBottom = oldBottom;
            }

            public int Left { get; private set; }
            public int Top { get; private set; }
            public int Right { get; private set; }
            public int Bottom { get; private set; }
            public int OldLeft { get; private set; }
            public int OldTop { get; private set; }
            public int OldRight { get; private set; }
            public int OldBottom { get; private set; }
        }
    }

}

namespace Android.Views
{

    public partial interface IViewParent
    {
        IViewParent Parent { get; }
    }
}
