// Stands in for Android.Views.Window, LayoutInflater, SoftInput, KeyEvent, Keycode and
// View.KeyEventArgs (Mono.Android): a window's size, the view inflater (views are made from
// resource ids in code here; there are no layout files), and key events.
using System;

namespace Android.Views
{
    public partial class Window : Java.Lang.Object
    {
        public int Width { get; private set; }

        public int Height { get; private set; }

        public void SetLayout(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }

    public partial class LayoutInflater : Java.Lang.Object
    {
        private readonly Android.Content.Context m_context;

        public LayoutInflater(Android.Content.Context context)
        {
            m_context = context;
        }

        /// <summary>
        /// The view tree of the layout: here an empty group, as no layout file stands here.
        /// </summary>
        public View Inflate(int resource, ViewGroup root)
        {
            return new ViewGroup(m_context);
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            return Inflate(resource, root);
        }
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateHidden = 2,
        StateAlwaysVisible = 5,
        AdjustResize = 16,
        AdjustPan = 32,
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
    }

    public enum Keycode
    {
        Enter = 66,
        NavigateNext = 261,
    }

    public partial class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; private set; }

        public Keycode KeyCode { get; private set; }
    }
}
