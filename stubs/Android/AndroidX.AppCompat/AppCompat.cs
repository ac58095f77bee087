// Stands in for AndroidX.AppCompat.App (Xamarin.AndroidX.AppCompat): AppCompatActivity with its
// fragment manager, AppCompatDialogFragment, and the compat AlertDialog with its Builder; dialogs
// are kept as objects (title, message, view, shown or not), nothing is drawn.
using System;

namespace AndroidX.AppCompat.App
{
    public partial class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public AppCompatActivity()
        {
        }

        protected AppCompatActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    public partial class AppCompatDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
    }

    public partial class AlertDialog : Android.App.Dialog
    {
        protected AlertDialog(Android.Content.Context context)
            : base(context)
        {
        }

        public string Message { get; private set; }

        public Android.Views.View View { get; private set; }

        public partial class Builder : Java.Lang.Object
        {
            private readonly AlertDialog m_dialog;

            public Builder(Android.Content.Context context)
                : this(new AlertDialog(context))
            {
            }

            protected Builder(AlertDialog dialog)
            {
                m_dialog = dialog;
            }

            public Builder SetTitle(string title)
            {
                m_dialog.SetTitle(title);
                return this;
            }

            public Builder SetMessage(string message)
            {
                m_dialog.Message = message;
                return this;
            }

            public Builder SetView(Android.Views.View view)
            {
                m_dialog.View = view;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                m_dialog.SetCancelable(cancelable);
                return this;
            }

            /// <summary>
            /// These handler overloads drop both the text and the handler, so no button is kept,
            /// GetButton returns null for it and nothing runs on a click, unlike AppCompat, which
            /// adds the button.
            /// </summary>
            public Builder SetPositiveButton(string text, EventHandler<Android.Content.DialogClickEventArgs> handler)
            {
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<Android.Content.DialogClickEventArgs> handler)
            {
                return this;
            }

            public AlertDialog Create()
            {
                return m_dialog;
            }

            public AlertDialog Show()
            {
                m_dialog.Show();
                return m_dialog;
            }
        }
    }
}
