// Stands in for Android.Views.GestureDetector, its IOnGestureListener, IOnDoubleTapListener and
// SimpleOnGestureListener (Mono.Android, android.view): the detector keeps its listener; with no
// touch screen here it recognises no gesture from the events it is fed.
namespace Android.Views
{
    public partial class GestureDetector : Java.Lang.Object
    {
        /// <summary>
        /// The detector holds its listener but never calls it: OnTouchEvent returns false for every
        /// event, where Android's detector recognises taps, scrolls and flings and calls the
        /// listener. The simple listener's do-nothing defaults match Android's.
        /// </summary>
        private readonly IOnGestureListener m_listener;

        public GestureDetector(Android.Content.Context context, IOnGestureListener listener)
        {
            m_listener = listener;
        }

        public bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }

        public partial interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);

            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);

            void OnLongPress(MotionEvent e);

            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);

            void OnShowPress(MotionEvent e);

            bool OnSingleTapUp(MotionEvent e);
        }

        public partial interface IOnDoubleTapListener
        {
            bool OnDoubleTap(MotionEvent e);

            bool OnDoubleTapEvent(MotionEvent e);

            bool OnSingleTapConfirmed(MotionEvent e);
        }

        public partial class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
        {
            public SimpleOnGestureListener()
            {
            }

            public virtual bool OnDown(MotionEvent e)
            {
                return false;
            }

            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
            {
                return false;
            }

            public virtual void OnLongPress(MotionEvent e)
            {
            }

            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
            {
                return false;
            }

            public virtual void OnShowPress(MotionEvent e)
            {
            }

            public virtual bool OnSingleTapUp(MotionEvent e)
            {
                return false;
            }

            public virtual bool OnDoubleTap(MotionEvent e)
            {
                return false;
            }

            public virtual bool OnDoubleTapEvent(MotionEvent e)
            {
                return false;
            }

            public virtual bool OnSingleTapConfirmed(MotionEvent e)
            {
                return false;
            }
        }
    }
}
