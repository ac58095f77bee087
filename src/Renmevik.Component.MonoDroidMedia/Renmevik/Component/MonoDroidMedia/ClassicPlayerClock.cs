/*
 * Supplies player timing from the wall clock only. Ticks is the current local time in DateTime
 * ticks, no composition time is ever reported, and the video base position is left unchanged when
 * the playback rate switches.
 */
using System;

namespace Renmevik.Component.MonoDroidMedia
{
    public class ClassicPlayerClock : IPlayerClock
    {
        public ClassicPlayerClock()
        {
        }

        #region IPlayerClock Members

        public long CompositionTimeTicks
        {
            get
            {
                // long.MinValue is the marker for "no composition time available"; GlPlayerClock
                // uses the same marker.
                return long.MinValue;
            }
        }

        public long Ticks
        {
            get
            {
                return DateTime.Now.Ticks;
            }
        }

        public bool UpdateVideoBasePositionWhenSwitchingPlaybackRate
        {
            get
            {
                return false;
            }

        }

        #endregion
    }
}
