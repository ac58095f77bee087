// Stands in for AndroidX.AppCompat.App.AlertDialog.Builder's themed constructor, neutral button and
// listener-taking buttons, and Android.Content.IDialogInterfaceOnClickListener (Xamarin.AndroidX.AppCompat,
// Mono.Android); as with the other buttons, no tap happens here.
using System;

namespace Android.Content
{
    public partial interface IDialogInterfaceOnClickListener
    {
    }
}

namespace AndroidX.AppCompat.App
{
    public partial class AlertDialog
    {
        public partial class Builder
        {

        }
    }
}
