// Stands in for AndroidX.AppCompat.App.AlertDialog.Builder's themed constructor and listener buttons
// (Xamarin.AndroidX.AppCompat), and Android.Content.IDialogInterfaceOnClickListener (Mono.Android).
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

namespace Android.Content
{
    public partial interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface dialog, int which);
    }
}
