/*
 * Three factories give the shared media layer its Android implementations.
 * BasicVideoComponentFactory builds core players, timeline-object factories and audio elements. It
 * picks an OpenGL player or a DrawingDevice-based player from the static
 * PlatformVideoCapabilites.VideoSurfaceType. VideoComponentFactory adds image and conversion
 * components on top of it and passes them the Android Context where they take one.
 * CaptureComponentFactory supplies the screen recorder and a cached encoding-profile enumerator,
 * and returns null for audio recording, data capture and network streaming.
 */
using Android.Content;
using Renmevik.Component.MediaCore;
using Renmevik.Component.Media;
using Renmevik.Component.MonoDroidMedia.Classic;
using System.ComponentModel;
using System;
using Renmevik.Component.MonoDroidMedia.Implementations.Conversion;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// Creates platform components in the Android environment,
    /// IPlatformBasicVideoComponentFactory
    /// </summary>
    public class BasicVideoComponentFactory : IPlatformBasicVideoComponentFactory
    {
        #region Fields

        /// <summary>
        /// One capabilities object is created per factory and passed to every timeline-object
        /// factory and player that factory creates, so all of them share the same instance.
        /// </summary>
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

        public ICorePlayer CreateCorePlayer(ICompositionView compositionView)
        {
            ITimelineObjectFactory timelineObjectFactory = new TimelineObjectFactory(m_videoCapabilities);
            
            // The branch reads the static PlatformVideoCapabilites.VideoSurfaceType, not the
            // m_videoCapabilities instance, so the player kind follows that class-level setting.
            // In the OpenGL case, frame renderers come from the shared static FrameRendererPool.
            if (PlatformVideoCapabilites.VideoSurfaceType == VideoSurfaceType.OpenGL)
            {
                // The drawing part is delegated to the FrameRenderer
                return new Glx.GlGenericCorePlayer(timelineObjectFactory, compositionView, m_videoCapabilities, Glx.FrameRendererPool.StaticFrameRendererPool);
            }
            else
            {
                DrawingDevice drawingDevice;

                drawingDevice = new DrawingDevice(compositionView, PlatformVideoCapabilites.VideoPlayerType, PlatformVideoCapabilites.VideoSurfaceType);

                // The same DrawingDevice object is passed to GenericCorePlayer twice, once as the
                // visual object factory and once as the drawing device, so visuals are created by
                // the device that draws them.
                IVisualObjectFactory visualObjectFactory = drawingDevice;

                return new GenericCorePlayer(timelineObjectFactory, visualObjectFactory, drawingDevice, m_videoCapabilities);
            }
        }

        public ITimelineObjectFactory CreateTimelineObjectFactory()
        {
            return new TimelineObjectFactory(m_videoCapabilities);
        }

        /// <summary>
        /// The composition view is not used; each call returns a new AudioElement.
        /// </summary>
        public IAudioElement CreateAudioElement(ICompositionView compositionView)
        {
            return new AudioElement();
        }

        #endregion
        #endregion
    }

    /// <summary>
    /// Creates platform components in the Android environment
    /// </summary>
    public class CaptureComponentFactory : IPlatformCaptureComponentFactory
    {
        #region Fields

        private ICaptureDeviceEnumerator m_captureDeviceEnumerator;
        private IEncodingProfileEnumerator m_encodingProfileEnumerator;

        #endregion

        #region Publics

        #region ICaptureComponentFactory

        public ICaptureDeviceEnumerator CreateCaptureDeviceEnumerator()
        {
            return m_captureDeviceEnumerator;
        }

        /// <summary>
        /// The enumerator is created on the first call and reused afterwards, so every caller gets
        /// the same instance and, through it, the same cached profile list.
        /// </summary>
        public IEncodingProfileEnumerator CreateCaptureEncodingProfileEnumerator()
        {
            if (m_encodingProfileEnumerator == null)
            {
                m_encodingProfileEnumerator = new CaptureEncodingProfileEnumerator();
            }
            return m_encodingProfileEnumerator;
        }

        /// <summary>
        /// The screen recorder: the OpenGL output and the microphone to an MP4 file.
        /// </summary>
        public IVideoRecorder CreateVideoRecorder(ICaptureDocument captureDocument)
        {
            // Each call creates a new recorder bound to the given capture document; nothing is
            // cached here.
            return new Glx.ScreenRecorder(captureDocument);
        }

        #endregion

        public IAudioRecorder CreateAudioRecorder(ICaptureDocument captureDocument)
        {
            return null;
        }

        public IDataCaptureDeviceEnumerator CreateDataCaptureDeviceEnumerator()
        {
            return null;
        }

        public INetworkMediaStreamer CreateNetworkMediaStreamer(ICaptureDocument captureDocument)
        {
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Creates platform components in the Android environment,
    /// IPlatformVideoComponentFactory
    /// </summary>
    public class VideoComponentFactory : BasicVideoComponentFactory, IPlatformVideoComponentFactory
    {
        private Context m_context;

        /// <summary>
        /// The context is stored for the image drawing device and the image-from-file creator,
        /// which both receive it.
        /// </summary>
        public VideoComponentFactory(Context context)
        {
            m_context = context;
        }

        #region IPlatformVideoComponentFactory

        public IImageDrawingDevice CreateImageDrawingDevice()
        {
            return new ImageDrawingDevice(m_context);
        }

        public IImageCreator CreateImageCreator()
        {
            return new ImageFromFileCreator(m_context);
        }

        public IImageConverter CreateImageConverter()
        {
            return new ImageConverter();
        }

        /// <summary>
        /// Each call builds a new UniversalVideoConverter from four parts: a plain VideoConverter,
        /// a VideoTrimmer, a null player slot and a VideoCompositionFileRenderer. The universal
        /// converter must therefore cope with a null player.
        /// </summary>
        public IVideoConverter CreateVideoConverter()
        {
            VideoConverter videoConverter = new VideoConverter();

            IVideoConverter videoTrimmer = new VideoTrimmer();
            IVideoConverter videoPlayer = null;
            IVideoConverter videoCompositeFileRenderer = new VideoCompositionFileRenderer();

            return new UniversalVideoConverter(videoConverter, videoTrimmer, videoPlayer, videoCompositeFileRenderer);
        }

        public IAudioConverter CreateAudioConverter()
        {
            // Only the file converter is real here; the trimmer and player slots are passed as
            // null.
            AudioConverter audioFileConverter = new AudioConverter();
            IAudioConverter audioTrimmer = null;
            IAudioConverter audioPlayer = null;

            return new UniversalAudioConverter(audioFileConverter, audioTrimmer, audioPlayer);
        }

        public IEncodingProfileEnumerator CreateConversionEncodingProfileEnumerator()
        {
            // Unlike the capture enumerator, a new conversion enumerator is created on every call.
            return new ConversionEncodingProfileEnumerator();
        }

        public IMediaPropertiesRetriever CreateMediaPropertiesRetriever()
        {
            return new MediaPropertiesRetriever();
        }

        public IMediaStreamComposer CreateMediaStreamComposer(ICaptureDevice captureDevice)
        {
            throw new NotImplementedException();
        }

        public IMediaBufferDevice CreateMediaBufferDevice()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
