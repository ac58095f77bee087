// Stands in for AndroidX.AppCompat.App.AlertDialog.Builder's themed constructor and its neutral button and
// listener overloads (Xamarin.AndroidX.AppCompat); the buttons are not drawn, their handlers are not kept.
using System;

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
