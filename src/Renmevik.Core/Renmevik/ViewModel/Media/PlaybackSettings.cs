using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Media
{
    /// <summary>
    /// Container class to group playback settings
    /// </summary>
    public class PlaybackSettings : IPlaybackSettings
    {
        /// <summary>
        /// Values are fixed at construction; the properties are read-only.
        /// </summary>
        private bool m_playListPlayAll;
        private bool m_autoPlay;
        private int m_previewVideoSource;

        /// <summary>
        /// PreviewVideoSource is an int passed through unchecked; its meaning is left to the
        /// consumers of IPlaybackSettings.
        /// </summary>
        public PlaybackSettings(bool playListPlayAll, bool autoPlay, int previewVideoSource)
        {
            m_playListPlayAll = playListPlayAll;
            m_autoPlay = autoPlay;
            m_previewVideoSource = previewVideoSource;
        }

        public bool PlaylistPlayAll
        {
            get { return m_playListPlayAll; }
        }

        public bool AutoPlay
        {
            get { return m_autoPlay; }
        }

        public int PreviewVideoSource
        {
            get { return m_previewVideoSource; }
        }
    }

    /// <summary>
    /// Container class storing a DCP reference and the play mode
    /// attached to its source (either the content of a session or
    /// the content of a library)
    /// </summary>
    public class DCPReferenceAndPlayMode
    {
        private DCPReference m_contentReference;
        private PlayModeEnum m_playMode;

        public DCPReferenceAndPlayMode(DCPReference contentReference, PlayModeEnum playMode)
        {
            // A non-null reference is wrapped in a new DCPReference built from the argument. The
            // ContentReference setter stores the given instance as is.
            if (contentReference != null)
            {
                m_contentReference = new DCPReference(contentReference);
            }
            else
            {
                m_contentReference = null;
            }
            m_playMode = playMode;
        }
        public Renmevik.Library.Base.DCPReference ContentReference
        {
            get { return (m_contentReference); }
            set { m_contentReference = value; }
        }

        public PlayModeEnum PlayMode
        {
            get { return (m_playMode); }
            set { m_playMode = value; }
        }
    }
}
