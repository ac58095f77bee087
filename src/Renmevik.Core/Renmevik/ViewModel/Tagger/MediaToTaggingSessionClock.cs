/*
 * Adapts a media clock to the tagging-session clock interface: Time is the media clock's reading
 * unchanged, and Scale is the reference-time units per second, so Time divided by Scale gives
 * seconds.
 */
using Renmevik.Component.Media;
using Renmevik.Common;

namespace Renmevik.ViewModel.Tagger
{
    public class MediaToTaggingSessionClock : Component.TaggingSession.IClock
    {
        public MediaToTaggingSessionClock(Component.Media.IClock mediaClock)
        {
            m_mediaClock = mediaClock;
        }

        #region IClock Members

        public long Time
        {
            get
            {
                return m_mediaClock.Time;
            }
        }

        public long Scale
        {
            get { return TimeConversion.SecondToReferenceTimeFactor; }
        }

        #endregion

        #region Implementation

        private Component.Media.IClock m_mediaClock;

        #endregion
    }
}
