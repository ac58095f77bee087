// Stands in for AndroidX.AppCompat.App.AlertDialog.Builder's themed constructor and listener buttons
// (Xamarin.AndroidX.AppCompat), and Android.Content.IDialogInterfaceOnClickListener (Mono.Android).
namespace AndroidX.AppCompat.App
{
    public partial class AlertDialog
    {
        public partial class Builder
        {

        }
    }
}

namespace Android.Content
{
    public partial interface IDialogInterfaceOnClickListener
    {
    }
}
