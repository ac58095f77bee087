using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// An overlay drawn on a SurfaceView with a transparent format. It sits in the media-overlay
    /// layer so it appears above video surfaces.
    /// </summary>
    public class DrawingSurfaceView : IDrawingView
    {
        SurfaceView m_surfaceView;

        public DrawingSurfaceView(Context context)
        {
            m_surfaceView = new SurfaceView(context);
            m_surfaceView.SetZOrderMediaOverlay(true);
            m_surfaceView.Holder.SetFormat(Format.Transparent);
        }

        public View View { get { return m_surfaceView; } }

        public void FixZOrder()
        {
            // Added this hack to solve the z-order issue on Asus Transformer Prime.
            m_surfaceView.SetZOrderMediaOverlay(true);
        }

        public Canvas LockCanvas()
        {
            return m_surfaceView.Holder.LockCanvas();
        }
        
        public void UnlockCanvasAndPost(Canvas canvas)
        {
            m_surfaceView.Holder.UnlockCanvasAndPost(canvas);

            // Added because on Asus Transformer Prime the drawing didn't update.
            m_surfaceView.PostInvalidate();
        }

        /// <summary>
        /// Only drops the reference. The view is not detached from its parent.
        /// </summary>
        public void Destroy()
        {
            m_surfaceView = null;
        }
    }
}
