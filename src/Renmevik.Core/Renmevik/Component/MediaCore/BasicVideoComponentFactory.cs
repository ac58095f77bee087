using Renmevik.Model.Data;

namespace Renmevik.Component.MediaCore
{
    using Renmevik.Common;
    using Renmevik.Component.Media;

    /// <summary>
    /// Creates players and composers on top of a platform factory that is held in a static field.
    /// That field must be set before any Create method is called, otherwise those calls throw
    /// NullReferenceException.
    /// </summary>
    public class BasicVideoComponentFactory : IBasicVideoComponentFactory
    {
        #region Public Properties

        /// <summary>
        /// Setter: to be called by MediaCoreMediaComponentFactory to ensure implementation lateral communication
        /// </summary>
        public static IPlatformBasicVideoComponentFactory PlatformBasicVideoComponentFactory
        {
            set
            {
                m_platformBasicVideoComponentFactory = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The document player is built on a fresh composer, so each call gets its own core player.
        /// </summary>
        public IVideoComposer CreateVideoComposer(ICompositionView compositionView)
        {
            return new VideoComposer(m_platformBasicVideoComponentFactory.CreateCorePlayer(compositionView));
        }

        public IVideoPlayerInterfaceProvider CreateVideoDocumentPlayer(ICompositionView compositionView)
        {
            return new VideoDocumentPlayer(CreateVideoComposer(compositionView), compositionView);
        }

        public IAudioPlayer CreateAudioPlayer(ICompositionView compositionView)
        {
            return new AudioPlayer(m_platformBasicVideoComponentFactory.CreateAudioElement(compositionView));
        }

        #endregion

        #region Member Variables

        // Static member variable required to share data with platform agnostic component classes (that cannot access plateform object instances)
        protected static IPlatformBasicVideoComponentFactory m_platformBasicVideoComponentFactory = null;
        #endregion
    }
}
