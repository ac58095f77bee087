// Stands in for Android.Views.Window.SetSoftInputMode (Mono.Android): the mode is kept.
// Stands in for Android.App.Dialog.FindViewById (Mono.Android): no layout is inflated here, so the dialog
// holds no views to find.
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
    /// <summary>
    /// Stands in for Android.Content.IDialogInterfaceOnClickListener (Mono.Android): a dialog button's listener.
    /// </summary>
    public partial interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface dialog, int which);
    }

}
