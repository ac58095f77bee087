using Android.Graphics;
using Android.Views;
using Renmevik.Math;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// The state shared by every SingletonTextureViewProvider built on it: one TextureView, its
    /// texture and surface, its anchor and placement, guarded by m_lock and counted by m_refCount.
    /// </summary>
    public class SingletonTextureViewProviderData
    {
        /// <summary>
        /// The data shared by the providers of the classic player's texture views.
        /// </summary>
        public static readonly SingletonTextureViewProviderData Shared = new SingletonTextureViewProviderData();

        public object m_lock = new object();
        public int m_refCount;
        public ViewGroup m_anchor;
        public TextureView m_textureView;
        public SurfaceTexture m_surfaceTexture;
        public Surface m_surface;
        public Rect2 m_rect = Rect2.Invalid();
        public Rect2 m_clipRect = Rect2.Invalid();
        public bool m_isVisible;
        public int m_surfaceWidth;
        public int m_surfaceHeight;
    }
}
