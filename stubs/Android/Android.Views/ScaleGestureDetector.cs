// Stands in for Android.Views.ScaleGestureDetector, its IOnScaleGestureListener and
// SimpleOnScaleGestureListener (Mono.Android, android.view): the detector keeps its listener and
// the focus and scale of the pinch; with no touch screen here no pinch starts.
namespace Android.Views
{
    public partial class ScaleGestureDetector : Java.Lang.Object
    {
        private readonly IOnScaleGestureListener m_listener;

        public ScaleGestureDetector(Android.Content.Context context, IOnScaleGestureListener listener)
        {
            m_listener = listener;
        }

        public float FocusX { get; private set; }

        public float FocusY { get; private set; }

        public float ScaleFactor { get; private set; } = 1.0f;

        public bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }

        public partial interface IOnScaleGestureListener
        {
            bool OnScale(ScaleGestureDetector detector);

            bool OnScaleBegin(ScaleGestureDetector detector);

            void OnScaleEnd(ScaleGestureDetector detector);
        }

        public partial class SimpleOnScaleGestureListener : Java.Lang.Object, IOnScaleGestureListener
        {
            public SimpleOnScaleGestureListener()
            {
            }

            public virtual bool OnScale(ScaleGestureDetector detector)
            {
                return false;
            }

            public virtual bool OnScaleBegin(ScaleGestureDetector detector)
            {
                return true;
            }

            public virtual void OnScaleEnd(ScaleGestureDetector detector)
            {
            }
        }
    }
}
