// Stands in for AndroidX.AppCompat.App.AlertDialog.Builder's themed constructor, neutral button and
// listener-taking buttons, and Android.Content.IDialogInterfaceOnClickListener (Xamarin.AndroidX.AppCompat,
// Mono.Android); as with the other buttons, no tap happens here.
using System;

namespace Android.Content
{
    public partial interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface dialog, int which);
    }
}

namespace AndroidX.AppCompat.App
{
    public partial class AlertDialog
    {
        public partial class Builder
        {
            public Builder(Android.Content.Context context, int themeResId)
                : this(context)
            {
            }

            public Builder SetNeutralButton(string text, EventHandler<Android.Content.DialogClickEventArgs> handler)
            {
                return this;
            }

            public Builder SetNeutralButton(string text, Android.Content.IDialogInterfaceOnClickListener listener)
            {
                return this;
            }

            public Builder SetPositiveButton(string text, Android.Content.IDialogInterfaceOnClickListener listener)
            {
                return this;
            }

            public Builder SetNegativeButton(string text, Android.Content.IDialogInterfaceOnClickListener listener)
            {
                return this;
            }
        }
    }
}
