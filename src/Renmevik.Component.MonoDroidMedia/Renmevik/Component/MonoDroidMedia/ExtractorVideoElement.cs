using Android.Views;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using Renmevik.Math;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// The extractor player's video element for the classic drawing device: the GL element's
    /// player and state machine, decoding into the Surface of a view of its own (a SurfaceView, or
    /// the shared TextureView) that is added to the anchor and placed by SetRect. It follows the
    /// wall clock. A source set while the view has no surface is held back until the surface is
    /// created, and taken back when the surface is destroyed.
    /// </summary>
    public class ExtractorVideoElement : Glx.GlVideoElement, IVideoElement, IInternalVideoElement
    {
        private IVideoViewProvider m_videoViewProvider;
        private MediaPathList m_pendingSource;
        private bool m_isSurfaceCreated;

        public ExtractorVideoElement(VideoSurfaceType videoSurfaceType)
            : base(Android.App.Application.Context, new ClassicPlayerClock())
        {
            if (videoSurfaceType == VideoSurfaceType.TextureView)
            {
                m_videoViewProvider = new SingletonTextureViewProvider(SingletonTextureViewProviderData.Shared);
            }
            else
            {
                m_videoViewProvider = new SurfaceViewProvider();
            }
            m_videoViewProvider.SurfaceCreated += VideoViewProvider_SurfaceCreated;
            m_videoViewProvider.SurfaceDestroyed += VideoViewProvider_SurfaceDestroyed;
        }

        protected override void DisposeDerived()
        {
            m_videoViewProvider.SurfaceCreated -= VideoViewProvider_SurfaceCreated;
            m_videoViewProvider.SurfaceDestroyed -= VideoViewProvider_SurfaceDestroyed;
            m_videoViewProvider.Disconnect();
            m_videoViewProvider.Destroy();
            m_pendingSource = null;
            base.DisposeDerived();
        }

        public new MediaPathList Source
        {
            get { return m_isSurfaceCreated ? base.Source : m_pendingSource; }
            set
            {
                if (m_isSurfaceCreated)
                {
                    base.Source = value;
                }
                else
                {
                    m_pendingSource = value;
                }
            }
        }

        public ViewGroup Anchor
        {
            get { return m_videoViewProvider.Anchor; }
            set
            {
                if (value != null)
                {
                    m_videoViewProvider.Connect(value);
                }
            }
        }

        public View VideoView
        {
            get { return m_videoViewProvider.View; }
        }

        public void SetRect(Rect2 rect, Rect2 clipRect)
        {
            m_videoViewProvider.SetRect(rect, clipRect);
        }

        private void VideoViewProvider_SurfaceCreated(IVideoViewProvider sender)
        {
            SetDecodingSurface(new SurfaceWrapper(sender.Surface));
            m_isSurfaceCreated = true;
            if (m_pendingSource != null)
            {
                var source = m_pendingSource;
                m_pendingSource = null;
                base.Source = source;
            }
        }

        private void VideoViewProvider_SurfaceDestroyed(IVideoViewProvider sender)
        {
            if (!m_isSurfaceCreated)
            {
                return;
            }
            m_pendingSource = base.Source;
            base.Source = null;
            m_isSurfaceCreated = false;
            SetDecodingSurface(null);
        }
    }
}
