/*
 * Builds capture-side components from the platform capture factory and video factory given to the
 * constructor. Recorders and streamers are made new on every call, each bound to the capture
 * document passed in. The system, IP and data-source device enumerators and the capture encoding
 * profile enumerator are created on first request and then returned again on later calls to the
 * same factory instance. Scene recorders also receive this factory and the video factory, which
 * they use to create their own data source recorder and thumbnail creator.
 */
using Renmevik.Common;
using Renmevik.Component.Media;
using System;

namespace Renmevik.Component.MediaCore
{
    public class CaptureComponentFactory : ICaptureComponentFactory
    {
        #region Constructors & Destructor

        public CaptureComponentFactory(IPlatformCaptureComponentFactory platformCaptureComponentFactory, IVideoComponentFactory videoComponentFactory)
        {
            m_platformCaptureComponentFactory = platformCaptureComponentFactory;
            m_videoComponentFactory = videoComponentFactory;
        }
        #endregion

        #region Public Methods

        public ISceneRecorder CreateSceneRecorder(ICaptureDocument captureDocument)
        {
            // Passing this factory lets the scene recorder get its data recorder from
            // CreateDataSourceRecorder below.
            return new SceneRecorder(m_platformCaptureComponentFactory, this, m_videoComponentFactory, captureDocument);
        }

        public INetworkMediaStreamer CreateNetworkMediaStreamer(ICaptureDocument captureDocument)
        {
            return new NetworkMediaStreamer(m_platformCaptureComponentFactory, captureDocument);
        }

        public IAudioAnnotationRecorder CreateAudioAnnotationRecorder(ICaptureDocument captureDocument)
        {
            return new AudioAnnotationRecorder(m_platformCaptureComponentFactory, captureDocument);
        }

        /// <summary>
        /// Each kind has its own cached enumerator. The first call for a kind creates it, and every
        /// later call for that kind returns the same instance.
        /// </summary>
        public ICaptureDeviceEnumerator CreateCaptureDeviceEnumerator(CaptureDeviceEnumeratorKindEnum kind = CaptureDeviceEnumeratorKindEnum.System)
        {
            switch (kind)
            {
                case CaptureDeviceEnumeratorKindEnum.System:

                    if (m_captureDeviceEnumerator == null)
                    {
                        m_captureDeviceEnumerator = m_platformCaptureComponentFactory.CreateCaptureDeviceEnumerator();
                    }

                    return m_captureDeviceEnumerator;

                case CaptureDeviceEnumeratorKindEnum.IP:

                    if (m_ipCaptureDeviceEnumerator == null)
                    {
                        m_ipCaptureDeviceEnumerator = new IPCaptureDeviceEnumerator();
                    }

                    return m_ipCaptureDeviceEnumerator;

                case CaptureDeviceEnumeratorKindEnum.DataSource:

                    if (m_dataCaptureDeviceEnumerator == null)
                    {
                        m_dataCaptureDeviceEnumerator = m_platformCaptureComponentFactory.CreateDataCaptureDeviceEnumerator();
                    }

                    return m_dataCaptureDeviceEnumerator;

                // Enum values without a case throw instead of returning null.
                default:
                    throw new NotImplementedException("kind value not yet implemented");
            }
        }

        public IEncodingProfileEnumerator CreateCaptureEncodingProfileEnumerator()
        {
            if (m_encodingProfileEnumerator == null)
            {
                m_encodingProfileEnumerator = m_platformCaptureComponentFactory.CreateCaptureEncodingProfileEnumerator();
            }

            return m_encodingProfileEnumerator;
        }

        /// <summary>
        /// Not cached, unlike the enumerators: each call returns a new recorder with no manager or
        /// device set.
        /// </summary>
        public IDataSourceRecorder CreateDataSourceRecorder()
        {
            return new DataSourceRecorder();
        }

        #endregion

        #region Member Variables

        private IPlatformCaptureComponentFactory m_platformCaptureComponentFactory = null;
        private IVideoComponentFactory m_videoComponentFactory = null;
        /// <summary>
        /// The cached enumerators below stay null until their Create method first runs for this
        /// instance.
        /// </summary>
        private ICaptureDeviceEnumerator m_captureDeviceEnumerator = null;
        private IEncodingProfileEnumerator m_encodingProfileEnumerator = null;
        private IPCaptureDeviceEnumerator m_ipCaptureDeviceEnumerator = null;
        private IDataCaptureDeviceEnumerator m_dataCaptureDeviceEnumerator = null;
        #endregion
    }
}
