// Stands in for Android.App.Dialog.FindViewById, Window.SetSoftInputMode, AndroidX's
// AlertDialog.GetButton and its themed Builder, and Android.Content.DialogButtonType (Mono.Android,
// Xamarin.AndroidX.AppCompat): the dialog's view is searched; the buttons are kept by their type.
using System.Collections.Generic;

namespace Android.App
{
    public partial class Dialog
    {
        /// <summary>
        /// A plain dialog has no content view here; an AlertDialog searches the view it was given.
        /// </summary>
        public virtual Android.Views.View FindViewById(int id)
        {
            return null;
        }
    }
}

namespace Android.Views
{
    public partial class Window
    {
        public SoftInput SoftInputMode { get; private set; }

        public void SetSoftInputMode(SoftInput mode)
        {
            SoftInputMode = mode;
        }
    }
}

namespace Android.Content
{
    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3,
    }
}

namespace AndroidX.AppCompat.App
{
    public partial class AlertDialog
    {
        private readonly Dictionary<int, Android.Widget.Button> m_buttons = new Dictionary<int, Android.Widget.Button>();

        /// <summary>
        /// The button of the given DialogButtonType, created when the dialog is.
        /// </summary>
        public Android.Widget.Button GetButton(int whichButton)
        {
            Android.Widget.Button button;
            if (!m_buttons.TryGetValue(whichButton, out button))
            {
                button = new Android.Widget.Button(Context);
                m_buttons[whichButton] = button;
            }
            return button;
        }

        public override Android.Views.View FindViewById(int id)
        {
            return View == null ? null : View.FindViewById(id);
        }

        public partial class Builder
        {
            public Builder(Android.Content.Context context, int themeResId)
                : this(context)
            {
            }
        }
    }
}
