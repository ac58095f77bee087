/*
 * Turns ScaleGestureDetector callbacks into zoom and shift calls on an IZoomListenerListener. In
 * each scale frame, the accumulated scale is a zoom once it is more than 1% away from 1. Otherwise
 * the frame is treated as a pan of the focus point. BeginZoom and BeginShift are sent lazily, at
 * most once each per gesture, and OnScaleEnd sends the matching End calls. SetListener must be
 * called before a gesture begins; with no listener, the gesture is declined.
 */
using System;
using Android.Views;
using Renmevik.Math;
using Android.Content;

namespace Renmevik.Application.EasyCapture
{
    public class ZoomListener : ScaleGestureDetector.SimpleOnScaleGestureListener
    {
        #region Variables
        IZoomListenerListener m_listener;
        bool m_isZoomingOrShifting;
        /// <summary>
        /// Product of the detector's scale factors since the last Zoom call, reset to 1 after each
        /// Zoom.
        /// </summary>
        float m_cumulativeScale;
        Vector2 m_lastPos;
        /// <summary>
        /// The Begin calls are held back until the first frame of that kind, so a pure pan never
        /// sends BeginZoom.
        /// </summary>
        bool m_isBeginZoomPending;
        bool m_isBeginShiftPending;
        bool m_isZooming;
        bool m_isShifting;
        #endregion
        #region Constructors
        #endregion
        #region Methods
        public ZoomListener ()
        {
            m_cumulativeScale = 1;
        }

        public void SetListener (IZoomListenerListener listener)
        {
            m_listener = listener;
        }

        #endregion
        #region Properties
        public bool IsZoomingOrShifting
        {
            get
            {
                return m_isZoomingOrShifting;
            }
        }
        #endregion
        #region Event handlers
        public override bool OnScaleBegin (Android.Views.ScaleGestureDetector detector)
        {
            if (m_listener == null)
                return false;

            m_isZoomingOrShifting = true;
            // Every gesture starts with a neutral scale and its first focus point, so the first
            // Begin call reports where the fingers started.
            m_cumulativeScale = 1;
            var vector = new Vector2 (detector.FocusX, detector.FocusY);
            m_lastPos = vector;
            m_isBeginZoomPending = true;
            m_isBeginShiftPending = true;
            m_isZooming = false;
            m_isShifting = false;

            // Returning true accepts the gesture, so the detector goes on calling OnScale.
            return true;
        }

        public override void OnScaleEnd (Android.Views.ScaleGestureDetector detector)
        {
            if (m_listener == null)
                return;

            m_isZoomingOrShifting = false;

            // A single gesture can both zoom and shift, so both End calls may be sent.
            if (m_isZooming)
            {
                m_listener.EndZoom ();
                m_isZooming = false;
            }
            if (m_isShifting)
            {
                m_listener.EndShift ();
                m_isShifting = false;
            }
        }

        public override bool OnScale (Android.Views.ScaleGestureDetector detector)
        {
            if (m_listener == null)
                return false;

            var vector = new Vector2 (detector.FocusX, detector.FocusY);
            // Small factors accumulate across frames until they pass the threshold.
            m_cumulativeScale *= detector.ScaleFactor;

            // With factors of 1.004 per frame, the product reaches 1.008 after two frames (both
            // treated as shifts) and about 1.012 on the third, which triggers Zoom with that
            // value.
            if (System.Math.Abs (m_cumulativeScale - 1) > .01)
            {
                if (m_isBeginZoomPending)
                {
                    m_listener.BeginZoom (m_lastPos);
                    m_isBeginZoomPending = false;
                    m_isZooming = true;
                }
                m_listener.Zoom (vector, m_cumulativeScale);
                // The reported factor is relative, so the accumulator starts again from 1 after
                // each Zoom.
                m_cumulativeScale = 1;
            }
            else
            {
                if (m_isBeginShiftPending)
                {
                    m_listener.BeginShift (m_lastPos);
                    m_isBeginShiftPending = false;
                    m_isShifting = true;
                }
                // The sign is flipped before Shift is called. For example, a focus moving by
                // (10,-5) is passed as (-10,5).
                var delta = vector - m_lastPos;
                m_listener.Shift (-delta);
            }

            // Zoom frames also update the last position, so a later shift is measured from the
            // most recent focus.
            m_lastPos = vector;
            return true;
        }
        #endregion
    }
}
