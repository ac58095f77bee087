using System;
using System.Windows.Threading;

namespace Renmevik.Common
{
    /// <summary>
    /// Runs an action once, after a delay in milliseconds, on the dispatcher of the thread that
    /// created it, unless it is cancelled first.
    /// </summary>
    public class OneTimeDispatcherTimer
    {
        private readonly DispatcherTimer m_timer;

        public OneTimeDispatcherTimer(long milliseconds, Action action)
        {
            m_timer = new DispatcherTimer();
            m_timer.Interval = TimeSpan.FromMilliseconds(milliseconds);
            m_timer.Tick += delegate
            {
                m_timer.Stop();
                action();
            };
            m_timer.Start();
        }

        public void Cancel()
        {
            m_timer.Stop();
        }
    }
}
