using Renmevik.Component.MediaCore;
using Renmevik.Component.Media;

namespace Renmevik.Component.WebMedia
{
    /// <summary>
    /// Creates platform components in the web environment (a MediaElement per video, drawings on
    /// a WPF drawing surface above them),
    /// IPlatformBasicVideoComponentFactory
    /// </summary>
    public class BasicVideoComponentFactory : IPlatformBasicVideoComponentFactory
    {
        #region Fields

        private IPlatformVideoCapabilities m_videoCapabilities;

        #endregion

        #region Publics

        #region Constructors

        public BasicVideoComponentFactory()
        {
            m_videoCapabilities = new PlatformVideoCapabilites();
        }

        #endregion

        #region IPlatformBasicVideoComponentFactory

        /// <summary>
        /// The generic timed player draws through a DrawingDevice, which is both its visual object
        /// factory and its drawing device.
        /// </summary>
        public ICorePlayer CreateCorePlayer(ICompositionView compositionView)
        {
            ITimelineObjectFactory timelineObjectFactory = new TimelineObjectFactory(m_videoCapabilities);

            DrawingDevice drawingDevice = new DrawingDevice(compositionView);

            IVisualObjectFactory visualObjectFactory = drawingDevice;

            return new GenericCorePlayer(timelineObjectFactory, visualObjectFactory, drawingDevice, m_videoCapabilities);
        }

        public ITimelineObjectFactory CreateTimelineObjectFactory()
        {
            return new TimelineObjectFactory(m_videoCapabilities);
        }

        public IAudioElement CreateAudioElement(ICompositionView compositionView)
        {
            return new AudioElement(compositionView);
        }

        #endregion
        #endregion
    }
}
