using System.Windows.Threading;
using System.Windows.Controls;
using System;

namespace Renmevik.Control.Common
{
    using Math = System.Math;
    /// <summary>
    /// Animate scrollview smoothly, in complement to MouseWheelController
    /// </summary>
    public class ScrollAnimator
    {
        /// <summary>
        /// Durations are in milliseconds: 400 plus 2 ms per pixel, capped at 800, so any scroll of
        /// 200 px or more takes 800 ms.
        /// </summary>
        int minDuration = 400;
        int maxDuration = 800;
        double durationPixelFactor = 2;

        ScrollViewer m_scrollViewer;
        double m_startY;
        double m_endY;
        int m_time; // Animation elapsed time
        int m_endTime; // Animation estimated end time
        DispatcherTimer m_timer;
        int m_deltaTime = 20; // Animation time cap

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="scrollViewer">The scroller to which include this animation behaviour</param>
        public ScrollAnimator(ScrollViewer scrollViewer)
        {
            m_scrollViewer = scrollViewer;
        }

        /// <summary>
        /// Scrolling at a much more human pace...
        /// </summary>
        /// <param name="endY"></param>
        public void ScrollToVerticalOffset(double endY)
        {
            int duration = minDuration + (int)Math.Abs(durationPixelFactor * (endY - m_scrollViewer.VerticalOffset));

            if (duration > maxDuration)
                duration = maxDuration;

            // Only reachable if the fields give a non-positive duration; then it jumps straight to
            // the target.
            if (duration <= 0)
            {
                m_scrollViewer.ScrollToVerticalOffset(endY);
                return;
            }

            // A new request replaces the running animation, which restarts from the current
            // offset.
            if (m_timer != null)
            {
                m_timer.Stop();
                m_timer = null;
            }

            m_startY = m_scrollViewer.VerticalOffset;
            m_time = 0;
            m_endTime = duration;
            m_endY = endY;

            m_timer = new DispatcherTimer();

            // The interval is m_deltaTime milliseconds; each tick advances m_time by the same
            // amount.
            m_timer.Interval = TimeSpan.FromMilliseconds(m_deltaTime);
            m_timer.Tick += new EventHandler(m_timer_Tick);

            m_timer.Start();
        }

        /// <summary>
        /// Timer callback where all scrolling operations are processed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_timer_Tick(object sender, EventArgs e)
        {
            double coeff;

            m_time += m_deltaTime;

            // Maps progress 0..1 onto a sine from -1 to 1 for ease-in/ease-out; the 3/4 power
            // keeps the sign and flattens the curve. At half time coeff is 0, so the offset is the
            // midpoint.
            coeff = Math.Sin((m_time / (double)m_endTime - 0.5) * Math.PI);
            if (coeff >= 0)
                coeff = Math.Pow(coeff, 3.0 / 4.0);
            else
                coeff = -Math.Pow(-coeff, 3.0 / 4.0);
            double delta = m_startY + (m_endY - m_startY) * (coeff / 2.0 + 0.5);

            m_scrollViewer.ScrollToVerticalOffset(delta);

            // The final tick lands at or past the end time, where coeff is about 1, so the scroll
            // ends at the target.
            if (m_time >= m_endTime)
            {
                if (m_timer != null)
                {
                    m_timer.Stop();
                    m_timer = null;
                }
            }
        }
    }
}
