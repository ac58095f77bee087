// Stands in for Android.Views.GestureDetector and ScaleGestureDetector with their listeners
// (Mono.Android, android.view): no gesture is recognised here (no touch screen); the listeners are
// kept and the simple listeners' hooks answer as Android's do.
using Android.Content;

namespace Android.Views
{
    public partial class GestureDetector : Java.Lang.Object
    {
        private readonly IOnGestureListener m_listener;

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            m_listener = listener;
        }

        public bool OnTouchEvent(MotionEvent ev)
        {
            return false;
        }

        public partial interface IOnGestureListener
        {
        }

        public partial class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
        {
            public SimpleOnGestureListener()
            {
            }

            public virtual bool OnSingleTapConfirmed(MotionEvent e) { return false; }
            public virtual bool OnDoubleTap(MotionEvent e) { return false; }
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) { return false; }
        }
    }

    public partial class ScaleGestureDetector : Java.Lang.Object
    {
        private readonly IOnScaleGestureListener m_listener;

        public ScaleGestureDetector(Context context, IOnScaleGestureListener listener)
        {
            m_listener = listener;
        }

        public float FocusX { get; private set; }
        public float FocusY { get; private set; }
        public float ScaleFactor { get; private set; } = 1f;

        public bool OnTouchEvent(MotionEvent ev)
        {
            return false;
        }

        public partial interface IOnScaleGestureListener
        {
        }

        public partial class SimpleOnScaleGestureListener : Java.Lang.Object, IOnScaleGestureListener
        {
            public SimpleOnScaleGestureListener()
            {
            }

            public virtual bool OnScaleBegin(ScaleGestureDetector detector) { return true; }
            public virtual bool OnScale(ScaleGestureDetector detector) { return false; }
            public virtual void OnScaleEnd(ScaleGestureDetector detector) { }
        }
    }
}
