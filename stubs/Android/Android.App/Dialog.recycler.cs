// Stands in for Android.App.Dialog.FindViewById (Mono.Android): no layout is inflated here, so the dialog
// holds no views to find.

namespace Android.Content
{
    /// <summary>
    /// Stands in for Android.Content.IDialogInterfaceOnClickListener (Mono.Android): a dialog button's listener.
    /// </summary>
    public partial interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface dialog, int which);
    }

}
