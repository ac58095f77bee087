// Stands in for Android.Views.GestureDetector (its IOnGestureListener) and AndroidX.Core.View.GestureDetectorCompat
// (Mono.Android, Xamarin.AndroidX.Core): the detector keeps its listener; no gesture is recognised.
namespace Android.Views
{
    public partial class GestureDetector : Java.Lang.Object
    {
        public partial interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }
    }
}

namespace AndroidX.Core.View
{
    using Android.Views;

    public partial class GestureDetectorCompat : Java.Lang.Object
    {
        public GestureDetectorCompat(Android.Content.Context context, GestureDetector.IOnGestureListener listener)
        {
            Listener = listener;
        }

        public GestureDetector.IOnGestureListener Listener { get; private set; }

        // No gesture is recognised here: the caller calls the listener's hooks.
        public bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }
    }
}
