// Stands in for Android.Views.GestureDetector (its IOnGestureListener) and AndroidX.Core.View.GestureDetectorCompat
// (Mono.Android, Xamarin.AndroidX.Core): the detector keeps its listener; no gesture is recognised.
using Android.Views;

namespace Android.Views
{
    public partial class GestureDetector : Java.Lang.Object
    {
    }
}

namespace AndroidX.Core.View
{

    public partial class GestureDetectorCompat : Java.Lang.Object
    {

        public GestureDetector.IOnGestureListener Listener { get; private set; }

    }
}
