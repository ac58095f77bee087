using System;
using System.Windows.Threading;

namespace Renmevik.Common
{
    /// <summary>
    /// Calls a handler every interval (in milliseconds) on the dispatcher of the thread that
    /// created it, until it is cancelled.
    /// </summary>
    public class IntervalDispatcherTimer
    {
        private readonly DispatcherTimer m_timer;

        public IntervalDispatcherTimer(long milliseconds, Action handler)
        {
            m_timer = new DispatcherTimer();
            m_timer.Interval = TimeSpan.FromMilliseconds(milliseconds);
            m_timer.Tick += delegate
            {
                handler();
            };
            m_timer.Start();
        }

        public void Cancel()
        {
            m_timer.Stop();
        }
    }
}
