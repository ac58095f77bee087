// Stands in for Android.Util.DisplayMetrics (Mono.Android, android.util.DisplayMetrics): the size
// and density of a display.
namespace Android.Util
{
    public partial class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels;
        public int HeightPixels;
        public float Density;
    }
}
