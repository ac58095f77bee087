// Stands in for the id, lookup, focus, enabled state, click and key events of Android.Views.View
// and ViewGroup (Mono.Android): a view is found by its id in the tree; clicks and keys come from
// the caller (there is no screen here).
using System;

namespace Android.Views
{
    public partial class View
    {
        public int Id { get; set; }

        public bool Enabled { get; set; } = true;

        public bool IsFocused { get; private set; }

        public event EventHandler Click;

        public event EventHandler<KeyEventArgs> KeyPress;

        public T FindViewById<T>(int id) where T : View
        {
            return FindViewTraversal(id) as T;
        }

        internal virtual View FindViewTraversal(int id)
        {
            return Id == id ? this : null;
        }

        /// <summary>
        /// IsFocused is set and true is returned whatever the view's state, and no other view loses
        /// focus; Android refuses a view that cannot take focus and moves focus away from the view
        /// that held it.
        /// </summary>
        public bool RequestFocus()
        {
            IsFocused = true;
            return true;
        }

        public bool PerformClick()
        {
            EventHandler click = Click;
            if (click == null)
                return false;
            click(this, EventArgs.Empty);
            return true;
        }

        public bool DispatchKeyEvent(KeyEvent e)
        {
            EventHandler<KeyEventArgs> keyPress = KeyPress;
            if (keyPress == null)
                return false;
            KeyEventArgs args = new KeyEventArgs(e);
            keyPress(this, args);
            return args.Handled;
        }

        public partial class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(KeyEvent e)
            {
                Event = e;
                Handled = true;
            }

            public KeyEvent Event { get; private set; }

            public Keycode KeyCode
            {
                get { return Event.KeyCode; }
            }

            public bool Handled { get; set; }
        }
    }

    public partial class ViewGroup
    {
        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
                return this;
            for (int i = 0; i < ChildCount; i++)
            {
                View found = GetChildAt(i).FindViewTraversal(id);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
