namespace System.Windows.Threading
{
    // Summary:
    //     Provides a timer that is integrated into the Dispatcher queue which is
    //     processed at a specified interval of time and at a specified priority.
    public sealed class DispatcherTimer
    {
        private Android.OS.Handler m_uihandler;
        private TimeSpan m_interval;
        private volatile bool m_isRunning;
        private object m_tag;
        private Action m_tick;

        // Summary:
        //     Initializes a new instance of the System.Windows.Threading.DispatcherTimer class.
        public DispatcherTimer()
        {
            // Handler binds to the constructing thread's Looper, so ticks run on the thread that
            // created the timer.
            m_uihandler = new Android.OS.Handler();
            m_tick = InternalTick;
            m_isRunning = false;
        }

        // Summary:
        //     Occurs when the specified timer interval has elapsed and the timer is enabled.
        public event System.EventHandler Tick;

        // Summary:
        //     Gets or sets user defined data associated with the timer.
        //
        // Returns:
        //     The user defined data associated with the timer.
        public object Tag
        {
            get
            {
                return m_tag;
            }
            set
            {
                m_tag = value;
            }
        }
        //
        // Summary:
        //     Gets or sets the amount of time between timer ticks.
        //
        // Returns:
        //     The amount of time between timer ticks. The default value is 0.
        public TimeSpan Interval
        {
            get
            {
                return m_interval;
            }
            set
            {
                // Copies the value by ticks; a zero interval makes Start refuse to run.
                m_interval = new TimeSpan(value.Ticks);
            }
        }
        //
        // Summary:
        //     Gets a value that indicates whether the timer is running.
        //
        // Returns:
        //     true if the timer is enabled; otherwise, false.
        public bool IsEnabled
        {
            get
            {
                return m_isRunning;
            }
        }

        // Summary:
        //     Starts the timer.
        public void Start()
        {
            // A zero interval would repost immediately and spin the message loop, so Start logs
            // and leaves the timer disabled.
            if (m_interval == TimeSpan.Zero)
            {
                Android.Util.Log.Error("DispatcherTimer::Start", "Invalid time interval");
                return;
            }
                
            m_uihandler.RemoveCallbacks(m_tick);
            m_isRunning = true;
            // The delay is cast to int milliseconds, so sub-millisecond parts are dropped: 1.9 ms
            // becomes 1 ms.
            m_uihandler.PostDelayed(m_tick, (int)m_interval.TotalMilliseconds);
        }

        // Summary:
        //     Stops the timer.
        public void Stop()
        {
            m_isRunning = false;
            m_uihandler.RemoveCallbacks(m_tick);
        }

        private void InternalTick()
        {
            // Copy the delegate once so a handler removed concurrently cannot leave a null between
            // the check and the call.
            var handler = Tick;
            if (handler != null && m_isRunning)
                handler.Invoke(this, null);

            // The next tick is posted only after handlers return, so the period is interval plus
            // handler time; Stop takes effect by removing the pending post and not reposting.
            // A handler that called Start has posted already; that post is replaced, not doubled.
            if (m_isRunning)
            {
                m_uihandler.RemoveCallbacks(m_tick);
                m_uihandler.PostDelayed(m_tick, (int)m_interval.TotalMilliseconds);
            }
        }
    }
}
