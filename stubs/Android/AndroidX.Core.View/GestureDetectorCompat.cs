// Stands in for AndroidX.Core.View.GestureDetectorCompat (Xamarin.AndroidX.Core): a
// GestureDetector over the listener it is given.
namespace AndroidX.Core.View
{
    public partial class GestureDetectorCompat : Java.Lang.Object
    {
        private readonly Android.Views.GestureDetector m_detector;

        public GestureDetectorCompat(Android.Content.Context context, Android.Views.GestureDetector.IOnGestureListener listener)
        {
            m_detector = new Android.Views.GestureDetector(context, listener);
        }

        public bool OnTouchEvent(Android.Views.MotionEvent e)
        {
            return m_detector.OnTouchEvent(e);
        }
    }
}
