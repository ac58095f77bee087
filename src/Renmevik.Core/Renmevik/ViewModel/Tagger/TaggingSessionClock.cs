/*
 * Session clock that counts .NET ticks elapsed since a UTC origin, with Scale set to ticks per
 * second. Reset(time) moves the origin back by that many ticks, so Time reads that value straight
 * away; for example, Reset(50000000) makes Time about 50000000, which is five seconds.
 */
using System;

using Renmevik.Component.Media;
using Renmevik.Common;


namespace Renmevik.ViewModel.Tagger
{
    public class TaggingSessionClock : Component.TaggingSession.IClock
    {
        #region Construction

        public TaggingSessionClock()
        {
            m_time0 = DateTime.UtcNow;
        }

        #endregion

        #region API

        public void Reset(long time)
        {
            m_time0 = DateTime.UtcNow;
            m_time0 -= TimeSpan.FromTicks(time);
        }

        #endregion

        #region IClockImpl Members

        public long Time
        {
            get { return ((DateTime.UtcNow - m_time0).Ticks); }
        }

        public long Scale {
            get { return TimeSpan.TicksPerSecond; }
        }

        #endregion


        #region Implemenation

        // in UTC
        private DateTime m_time0;

        #endregion
    }
}
