// Stands in for Android.Content.DialogButtonType and IDialogInterfaceOnClickListener (Mono.Android).
namespace Android.Content
{

    public partial interface IDialogInterfaceOnClickListener
    {
    }
}
