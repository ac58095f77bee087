/*
 * Translates gestures into calls on one registered listener: a confirmed single tap calls
 * ToggleFullView, a double tap calls ToggleZoom, and a quick horizontal fling calls Swipe with a
 * NavigationDirection cast to int. Each callback returns false while no listener is set, so the
 * gesture is reported as unhandled.
 */
using System;
using Android.Util;
using Android.Views;
using Renmevik.Math;

namespace Renmevik.Application.EasyCapture
{
    public class ToggleZoomListener : GestureDetector.SimpleOnGestureListener
    {
        public ToggleZoomListener() : base()
        {
        }

		private IToggleZoomListenerListener m_listener;

        public void SetListener(IToggleZoomListenerListener listener)
        {
            m_listener = listener;
        }

        public override bool OnSingleTapConfirmed(MotionEvent e)
        {
            if (m_listener == null)
            {
                return false;
            }

            // Reads the position of the pointer that triggered the event and passes it to the
            // listener.
            Vector2 span = new Vector2(e.GetX(e.ActionIndex), e.GetY(e.ActionIndex));

            m_listener.ToggleFullView(span);
            return true;
		}

        public override bool OnDoubleTap(MotionEvent e)
        {
            if (m_listener == null)
            {
                return false;
            }

            Vector2 span = new Vector2(e.GetX(e.ActionIndex), e.GetY(e.ActionIndex));

            m_listener.ToggleZoom(span);

        return true;
    }

        public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            if (m_listener == null)
            {
                return false;
            }

            float swipeFactor = 70f;
            float swipeDistanceX = e2.GetX() - e1.GetX();
            float swipeDistanceY = e2.GetY() - e1.GetY();

            // EventTime is in milliseconds, so only flings lasting under 200 ms count. After that,
            // the horizontal distance must exceed 70 raw pixels. For example, a fling from x=100
            // to x=200 in 150 ms gives a distance of 100, which maps to Previous.
            if ((e2.EventTime - e1.EventTime) < 200)
            {
                if (swipeDistanceX > swipeFactor)
                {
                    // swipe left
                    System.Console.WriteLine("SWIPELEFT");
                    // A positive distance means the finger moved toward larger X, which maps to
                    // Previous. A negative distance maps to Next.
                    m_listener.Swipe((int)NavigationDirection.Previous);
                    return true;
                }
                else if (swipeDistanceX < -swipeFactor)
                {
                    // swipe right
                    System.Console.WriteLine("SWIPERIGHT");
                    m_listener.Swipe((int)NavigationDirection.Next);
                    return true;
                }
            }

            return false;
        }

    }
}
