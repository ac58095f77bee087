using System;
using System.Windows.Threading;

namespace Renmevik.Common
{
    /// <summary>
    /// Runs actions on the thread of a dispatcher, now or after a delay.
    /// </summary>
    public class ExtendedDispatcher
    {
        private readonly Dispatcher m_dispatcher;

        /// <summary>
        /// The dispatcher of the user interface thread, set by the application at start.
        /// </summary>
        public static ExtendedDispatcher Dispatcher { get; set; }

        public ExtendedDispatcher() : this(System.Windows.Threading.Dispatcher.CurrentDispatcher)
        {
        }

        public ExtendedDispatcher(Dispatcher dispatcher)
        {
            m_dispatcher = dispatcher;
        }

        public void BeginInvoke(Action action)
        {
            m_dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// Runs the action on the dispatcher's thread once the delay has passed.
        /// </summary>
        public void TimedInvoke(long ms, Action action)
        {
            DispatcherTimer timer = new DispatcherTimer(DispatcherPriority.Normal, m_dispatcher);
            timer.Interval = TimeSpan.FromMilliseconds(ms);
            timer.Tick += delegate
            {
                timer.Stop();
                action();
            };
            timer.Start();
        }

        public bool CheckAccess()
        {
            return m_dispatcher.CheckAccess();
        }
    }
}
