// Stands in for more of AndroidX.AppCompat.App.AlertDialog and its Builder (Xamarin.AndroidX.AppCompat):
// the themed builder, the neutral button, listener-interface buttons, and GetButton; a button's click
// calls the caller's handler, then dismisses the dialog, as Android does.
// Stands in for more of AndroidX.AppCompat.App.AlertDialog (Xamarin.AndroidX.AppCompat): the
// themed Builder, the neutral button, a negative button with a listener, and GetButton (no button
// view exists here); Android.Content's IDialogInterfaceOnClickListener and DialogButtonType.
using System.Collections.Generic;
using System;

namespace AndroidX.AppCompat.App
{
    public partial class AlertDialog
    {
        private readonly Dictionary<int, Android.Widget.Button> m_buttons = new Dictionary<int, Android.Widget.Button>();

        public Android.Widget.Button GetButton(int whichButton)
        {
            Android.Widget.Button button;
            return m_buttons.TryGetValue(whichButton, out button) ? button : null;
        }

        internal void SetButton(Android.Content.DialogButtonType which, string text, EventHandler<Android.Content.DialogClickEventArgs> handler, Android.Content.IDialogInterfaceOnClickListener listener)
        {
            var button = new Android.Widget.Button(Context);
            button.Text = text;
            button.Click += (sender, e) =>
            {
                if (handler != null)
                    handler(this, new Android.Content.DialogClickEventArgs((int)which));
                if (listener != null)
                    listener.OnClick(this, (int)which);
                Dismiss();
            };
            m_buttons[(int)which] = button;
        }

        public partial class Builder
        {
            public Builder(Android.Content.Context context, int themeResId)
                : this(new AlertDialog(context))
            {
            }

            public Builder SetPositiveButton(string text, Android.Content.IDialogInterfaceOnClickListener listener)
            {
                m_dialog.SetButton(Android.Content.DialogButtonType.Positive, text, null, listener);
                return this;
            }

            public Builder SetNegativeButton(string text, Android.Content.IDialogInterfaceOnClickListener listener)
            {
                m_dialog.SetButton(Android.Content.DialogButtonType.Negative, text, null, listener);
                return this;
            }

            public Builder SetNeutralButton(string text, EventHandler<Android.Content.DialogClickEventArgs> handler)
            {
                m_dialog.SetButton(Android.Content.DialogButtonType.Neutral, text, handler, null);
                return this;
            }

            public Builder SetNeutralButton(string text, Android.Content.IDialogInterfaceOnClickListener listener)
            {
                m_dialog.SetButton(Android.Content.DialogButtonType.Neutral, text, null, listener);
                return this;
            }
        }
    }
}

namespace Android.Content
{

    public enum DialogButtonType
    {
        Negative = -2,
        Neutral = -3,
        Positive = -1,
    }
}
