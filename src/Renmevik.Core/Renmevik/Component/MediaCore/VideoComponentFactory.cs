/*
 * Extends the basic video factory with image, conversion and media-inspection components, most of
 * them taken directly from a platform video factory held in a static field. Setting the static
 * PlatformVideoComponentFactory also sets the base class's platform factory, so one assignment
 * serves both sets of methods. Every instance shares that field, and it must be set before any
 * Create method is called. The conversion encoding profile enumerator is created once per instance
 * and then reused.
 */
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Library.Base;

namespace Renmevik.Component.MediaCore
{
    public class VideoComponentFactory : BasicVideoComponentFactory, IVideoComponentFactory
    {
        #region Public Properties

        /// <summary>
        /// Setter: to be called by MediaCoreMediaComponentFactory to ensure implementation lateral communication
        /// </summary>
        public static IPlatformVideoComponentFactory PlatformVideoComponentFactory
        {
            set
            {
                // call the base class to set the static member variable
                PlatformBasicVideoComponentFactory = value;

                m_platformVideoComponentFactory = value;
            }
        }

        #endregion

        #region Public Methods

        public IImageComposer CreateImageComposer()
        {
            // The image composer combines two separate platform objects: a timeline object factory
            // and an image drawing device.
            ITimelineObjectFactory timelineObjectFactory = m_platformVideoComponentFactory.CreateTimelineObjectFactory();
            IImageDrawingDevice imageDrawingDevice = m_platformVideoComponentFactory.CreateImageDrawingDevice();
            return new ImageComposer(timelineObjectFactory, imageDrawingDevice);
        }

        public IImageCreator CreateImageCreator()
        {
            return m_platformVideoComponentFactory.CreateImageCreator();
        }

        public IPresenterItemThumbnailCreator CreatePresenterItemThumbnailCreator()
        {
            // Each thumbnail creator gets a new image creator, which it disposes when it is
            // disposed.
            return new PresenterItemThumbnailCreator(m_platformVideoComponentFactory.CreateImageCreator());
        }

        public IImageConverter CreateImageConverter()
        {
            return m_platformVideoComponentFactory.CreateImageConverter();
        }

        public IVideoConverter CreateVideoConverter()
        {
            return m_platformVideoComponentFactory.CreateVideoConverter();
        }

        public IAudioConverter CreateAudioConverter()
        {
            return m_platformVideoComponentFactory.CreateAudioConverter();
        }

        public IEncodingProfileEnumerator CreateConversionEncodingProfileEnumerator()
        {
            // The cache is per instance, unlike the shared static platform factory, so two factory
            // instances each create their own enumerator.
            if (m_encodingProfileEnumerator == null)
            {
                m_encodingProfileEnumerator = m_platformVideoComponentFactory.CreateConversionEncodingProfileEnumerator();
            }
            return m_encodingProfileEnumerator;
        }

        public IMediaPropertiesRetriever CreateMediaPropertiesRetriever()
        {
            return m_platformVideoComponentFactory.CreateMediaPropertiesRetriever();
        }

        public IMediaStreamComposer CreateMediaStreamComposer(ICaptureDevice captureDevice)
        {
            return m_platformVideoComponentFactory.CreateMediaStreamComposer(captureDevice);
        }

        public IMediaBufferDevice CreateMediaBufferDevice()
        {
            return m_platformVideoComponentFactory.CreateMediaBufferDevice();
        }

        #endregion

        #region Member Variables
        /// <summary>
        /// Null until CreateConversionEncodingProfileEnumerator first runs on this instance.
        /// </summary>
        private IEncodingProfileEnumerator m_encodingProfileEnumerator = null;

        // Static member variable required to share data with platform agnostic component classes (that cannot access plateform object instances)
        protected static IPlatformVideoComponentFactory m_platformVideoComponentFactory = null;
        #endregion
    }
}
