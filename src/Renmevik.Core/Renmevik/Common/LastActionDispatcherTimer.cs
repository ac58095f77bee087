using System;
using System.Windows.Threading;

namespace Renmevik.Common
{
    /// <summary>
    /// Runs an action after a delay in milliseconds on the dispatcher of the calling thread; a new
    /// TimedInvoke replaces the action still waiting, so only the last one runs.
    /// </summary>
    public class LastActionDispatcherTimer
    {
        private DispatcherTimer m_timer;

        public void TimedInvoke(long milliseconds, Action action)
        {
            Cancel();
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(milliseconds);
            timer.Tick += delegate
            {
                timer.Stop();
                if (m_timer == timer)
                {
                    m_timer = null;
                }
                action();
            };
            m_timer = timer;
            timer.Start();
        }

        public void Cancel()
        {
            if (m_timer != null)
            {
                m_timer.Stop();
                m_timer = null;
            }
        }
    }
}
