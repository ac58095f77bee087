using System.Threading;

namespace Renmevik.Component.MonoDroidMedia
{
    public partial class ExtractorMediaPlayer
    {
        /// <summary>
        /// The clock thread: it ticks m_clockTicked once per frame period until Reset asks it to
        /// exit, then confirms the exit.
        /// </summary>
        private void DoClock()
        {
            int periodMs = System.Math.Max(1, (int)(AverageTimePerFrame / 10000));
            while (!m_clockExitRequested.WaitOne(periodMs))
            {
                m_clockTicked.Set();
            }
            m_clockExitHandled.Set();
        }
    }
}
