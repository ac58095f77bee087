using Android.Graphics;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
    public class OffscreenSurface : EglSurfaceBase
    {
        /// <summary>
        /// Wraps an EGL surface whose width and height are fixed at construction; call release when
        /// done with it.
        /// </summary>
        public OffscreenSurface(EglCore eglCore, int width, int height) : base(eglCore)
        {
            createOffscreenSurface(width, height);
        }

        /**
         * Releases the surface.
         * <p>
         * Call this when finished with the surface.
         */
        public void release() 
        {
            releaseEglSurface();
        }
    }
}
