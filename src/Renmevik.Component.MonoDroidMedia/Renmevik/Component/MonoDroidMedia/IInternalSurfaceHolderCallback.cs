using Android.Graphics;
using Android.Views;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// The managed side of a surface holder callback, relayed by SurfaceHolderCallback.
    /// </summary>
    public interface IInternalSurfaceHolderCallback
    {
        void SurfaceChanged(ISurfaceHolder holder, Format format, int width, int height);

        void SurfaceCreated(ISurfaceHolder holder);

        void SurfaceDestroyed(ISurfaceHolder holder);
    }
}
