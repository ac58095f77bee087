using System;
using System.Windows.Threading;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Expands the filter a drag dwells on: DelayedExpand starts the dwell time for a filter (a new
    /// call restarts it for the new one), CancelExpand stops it when the drag leaves the filter.
    /// </summary>
    public class DelayedExpanderSingleton
    {
        private static readonly DelayedExpanderSingleton g_instance = new DelayedExpanderSingleton();

        /// <summary>
        /// Dwell time before the filter under the drag is expanded.
        /// </summary>
        private const int DwellTimeMS = 1000;

        private readonly DispatcherTimer m_timer = new DispatcherTimer();
        private IFilterViewModel m_filter;

        private DelayedExpanderSingleton()
        {
            m_timer.Interval = TimeSpan.FromMilliseconds(DwellTimeMS);
            m_timer.Tick += new EventHandler(m_timer_Tick);
        }

        public static DelayedExpanderSingleton Instance
        {
            get { return g_instance; }
        }

        public void DelayedExpand(IFilterViewModel filter)
        {
            m_timer.Stop();
            m_filter = filter;
            if (m_filter != null && m_filter.IsExpandable && !m_filter.IsExpanded)
            {
                m_timer.Start();
            }
        }

        public void CancelExpand()
        {
            m_timer.Stop();
            m_filter = null;
        }

        private void m_timer_Tick(object sender, EventArgs e)
        {
            m_timer.Stop();
            if (m_filter != null)
            {
                m_filter.IsExpanded = true;
                m_filter = null;
            }
        }
    }
}
