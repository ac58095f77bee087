/*
 * A drawing layer backed by a non-opaque TextureView, so content beneath it shows through. Canvas
 * locking and posting go straight to the view, and Destroy only drops the view reference.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Renmevik.Component.MonoDroidMedia
{
    public class DrawingTextureView : IDrawingView
    {
        TextureView m_textureView;

        public DrawingTextureView(Context context)
        {
            m_textureView = new TextureView(context);
            m_textureView.SetOpaque(false);
        }

        public View View { get { return m_textureView; } }

        /// <summary>
        /// A TextureView needs no z-order adjustment, so this is left empty to meet IDrawingView.
        /// </summary>
        public void FixZOrder()
        {
        }

        public Canvas LockCanvas()
        {
            return m_textureView.LockCanvas();
        }

        public void UnlockCanvasAndPost(Canvas canvas)
        {
            m_textureView.UnlockCanvasAndPost(canvas);
        }

        public void Destroy()
        {
            m_textureView = null;
        }
    }
}
