// Stands in for Android.Views.Display and IWindowManager (Mono.Android, android.view): the screen.
// There is none here: its metrics stay zero and its refresh rate is 0 (unknown).
namespace Android.Views
{
    public partial class Display : Java.Lang.Object
    {
        public float RefreshRate
        {
            get { return 0f; }
        }

        public void GetMetrics(Android.Util.DisplayMetrics outMetrics)
        {
        }
    }

    public partial interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }
}
