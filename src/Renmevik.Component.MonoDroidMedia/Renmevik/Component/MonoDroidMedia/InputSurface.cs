using Android.Views;
using Renmevik.Component.MonoDroidMedia.Glx;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// An encoder's input Surface as an EGL window surface with a recordable context of its own:
    /// what is drawn while it is current goes to the encoder at each SwapBuffers, stamped with the
    /// last SetPresentationTime.
    /// </summary>
    public class InputSurface
    {
        private EglCore m_eglCore;
        private WindowSurface m_windowSurface;

        public InputSurface(Surface surface)
        {
            if (surface == null)
            {
                throw new Java.Lang.IllegalArgumentException("surface == null");
            }
            m_eglCore = new EglCore(null, EglCore.FLAG_RECORDABLE);
            m_windowSurface = new WindowSurface(m_eglCore, surface, true);
        }

        /// <summary>
        /// Binds the context and surface to the calling thread; all drawing for the encoder must
        /// then run on it.
        /// </summary>
        public void MakeCurrent()
        {
            m_windowSurface.makeCurrent();
        }

        public bool SwapBuffers()
        {
            return m_windowSurface.swapBuffers();
        }

        public void SetPresentationTime(long nsecs)
        {
            m_windowSurface.setPresentationTime(nsecs);
        }

        /// <summary>
        /// Releases the window surface, the encoder's Surface and the context.
        /// </summary>
        public void Release()
        {
            if (m_windowSurface != null)
            {
                m_windowSurface.release();
                m_windowSurface = null;
            }
            if (m_eglCore != null)
            {
                m_eglCore.release();
                m_eglCore = null;
            }
        }
    }
}
