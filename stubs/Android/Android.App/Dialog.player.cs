// Stands in for Android.Views.Window.SetSoftInputMode (Mono.Android): the mode is kept.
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
