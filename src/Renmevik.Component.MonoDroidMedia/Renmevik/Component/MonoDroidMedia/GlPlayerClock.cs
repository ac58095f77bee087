/*
 * A player clock that reports the renderer's composition time when one is set, and otherwise the
 * wall time elapsed since the last Reset. Both setters store time in 100 ns ticks. long.MinValue
 * stands for "no composition time" and makes Ticks fall back to the wall clock.
 */
using System;

namespace Renmevik.Component.MonoDroidMedia
{
    public class GlPlayerClock : IPlayerClock
    {
        private DateTime m_time0;
        private long m_ticks0;

        private long m_compositionTimeTicks;


        public GlPlayerClock()
        {
            m_compositionTimeTicks = System.Int64.MinValue;
        }

        /// <summary>
        /// Restarts the wall-clock baseline and clears any composition time, so Ticks counts from
        /// this moment.
        /// </summary>
        public void Reset(int ticks0)
        {
            m_time0 = DateTime.Now;
            m_ticks0 = ticks0;

            // Reset
            m_compositionTimeTicks = System.Int64.MinValue;
        }

        public void SetCompositionTimeSecs(double compositionTimeSecs)
        {
            // Convert to 100 ns interval
            var compositionTimeTicks = Renmevik.Common.TimeConversion.SecondsToReferenceTime(compositionTimeSecs);
            m_compositionTimeTicks = compositionTimeTicks;
        }

        public void SetCompositionTimeNs(long compositionTimeNs)
        {
            // The marker is passed through as it is; dividing it by 100 would produce a value that
            // no longer matches the marker.
            if(compositionTimeNs == long.MinValue)
            {
                m_compositionTimeTicks = long.MinValue;
                return;
            }

            // Convert to 100 ns interval
            var compositionTimeTicks = compositionTimeNs / 100;
            m_compositionTimeTicks = compositionTimeTicks;
        }

        #region IPlayerClock Members

        public long CompositionTimeTicks
        {
            get
            {
                return m_compositionTimeTicks;
            }
        }

        public long Ticks
        {
            get
            {
                // Any negative value, including the long.MinValue marker, falls through to the
                // elapsed wall time.
                if(m_compositionTimeTicks >= 0)
                    return m_compositionTimeTicks;

                return (DateTime.Now - m_time0).Ticks;
            }
        }

        public bool UpdateVideoBasePositionWhenSwitchingPlaybackRate
        {
            get
            {
                return true;
            }

        }

        #endregion
    }
}
