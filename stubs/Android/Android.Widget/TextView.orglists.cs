// Stands in for Android.Widget.TextView's editor-action event, text colour and compound drawables, and
// LinearLayout's view constructors (Mono.Android): the
// keyboard's action key raises EditorAction through OnEditorAction, as on a device.
using System;

namespace Android.Widget
{
    public partial class TextView
    {
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public Android.Graphics.Drawables.Drawable[] GetCompoundDrawables()
        {
            return new Android.Graphics.Drawables.Drawable[4];
        }

        public void OnEditorAction(Android.Views.InputMethods.ImeAction actionCode)
        {
            EditorAction?.Invoke(this, new EditorActionEventArgs(false, actionCode, null));
        }

        public partial class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId, Android.Views.KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }
            public Android.Views.InputMethods.ImeAction ActionId { get; private set; }
            public Android.Views.KeyEvent Event { get; private set; }
        }
    }

}
