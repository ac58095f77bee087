/*
 * Wraps one SurfaceView at a time, together with the holder callback that feeds it. m_surface is
 * shared state. It is set by the holder's created callback and cleared by the destroyed callback
 * or by Disconnect, and each clearing raises SurfaceDestroyed. Connect always goes through
 * Disconnect first, so listeners see the old surface destroyed before any new one is created.
 * SetRect places the view in the anchor's coordinates.
 */
using Android.Graphics;
using Android.Views;
using Renmevik.Math;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// A video view of its own: a SurfaceView added to the anchor on Connect and laid out on the
    /// video rectangle; its holder's callbacks report the Surface.
    /// </summary>
    public class SurfaceViewProvider : IVideoViewProvider, IInternalSurfaceHolderCallback
    {
        public event SurfaceCreatedHandler SurfaceCreated;
        public event SurfaceChangedHandler SurfaceChanged;
        public event SurfaceDestroyedHandler SurfaceDestroyed;

        private ViewGroup m_anchor;
        private SurfaceView m_surfaceView;
        private SurfaceHolderCallback m_surfaceHolderCallback;
        private Surface m_surface;
        private Rect2 m_rect = Rect2.Invalid();

        public ViewGroup Anchor
        {
            get { return m_anchor; }
        }

        public View View
        {
            get { return m_surfaceView; }
        }

        public Surface Surface
        {
            get { return m_surface; }
        }

        public bool IsConnected
        {
            // The anchor and the view are set together by Connect and cleared together by
            // Disconnect, so a non-null anchor means a live view.
            get { return m_anchor != null; }
        }

        /// <summary>
        /// A provider is connected to one anchor; connecting it again to another moves the view.
        /// </summary>
        public void Connect(ViewGroup anchor)
        {
            // Also returns when the provider is not connected and anchor is null.
            if (m_anchor == anchor)
            {
                return;
            }
            Disconnect();

            m_anchor = anchor;
            // Connect needs a non-null anchor here, because its Context is used to build the view.
            m_surfaceView = new SurfaceView(anchor.Context);
            m_surfaceHolderCallback = new SurfaceHolderCallback(this);
            m_surfaceView.Holder.AddCallback(m_surfaceHolderCallback);
            m_anchor.AddView(m_surfaceView);
        }

        public void Disconnect()
        {
            // Returns when the provider is not connected, so a second Disconnect does nothing.
            if (m_surfaceView == null)
            {
                return;
            }
            // With the callback removed first, destroy notifications sent after this no longer
            // reach the provider, so SurfaceDestroyed is raised below instead.
            m_surfaceView.Holder.RemoveCallback(m_surfaceHolderCallback);
            m_surfaceHolderCallback.Destroy();
            m_surfaceHolderCallback = null;
            m_anchor.RemoveView(m_surfaceView);
            m_surfaceView = null;
            m_anchor = null;

            // The event is raised only if a surface was reported, so listeners never see a destroy
            // without a matching create.
            if (m_surface != null)
            {
                m_surface = null;
                if (SurfaceDestroyed != null)
                {
                    SurfaceDestroyed(this);
                }
            }
        }

        /// <summary>
        /// The view is laid out on rect; an invalid or empty rect, or an unchanged one, is ignored.
        /// </summary>
        public void SetRect(Rect2 rect, Rect2 clipRect)
        {
            if (m_surfaceView == null || !rect.IsValid || rect.HasZeroArea || rect == m_rect)
            {
                return;
            }
            m_rect = rect;
            // Layout takes left, top, right and bottom, truncated to int. For example, (10.7,
            // 20.2) to (330.9, 260.5) becomes Layout(10, 20, 330, 260).
            m_surfaceView.Layout((int)rect.P00.X, (int)rect.P00.Y, (int)rect.P11.X, (int)rect.P11.Y);
        }

        public void Destroy()
        {
            Disconnect();
        }

        /// <summary>
        /// Does nothing; the view is removed by Destroy.
        /// </summary>
        public void Dispose()
        {
        }

        void IInternalSurfaceHolderCallback.SurfaceCreated(ISurfaceHolder holder)
        {
            // Stored before the event so that handlers can read Surface.
            m_surface = holder.Surface;
            if (SurfaceCreated != null)
            {
                SurfaceCreated(this);
            }
        }

        void IInternalSurfaceHolderCallback.SurfaceChanged(ISurfaceHolder holder, Format format, int width, int height)
        {
            // The format and size are not kept; handlers receive only the sender.
            if (SurfaceChanged != null)
            {
                SurfaceChanged(this);
            }
        }

        void IInternalSurfaceHolderCallback.SurfaceDestroyed(ISurfaceHolder holder)
        {
            // Cleared before the event, so Surface is already null inside the handlers.
            m_surface = null;
            if (SurfaceDestroyed != null)
            {
                SurfaceDestroyed(this);
            }
        }
    }
}
