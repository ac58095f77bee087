using Android.Graphics;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// Receives the frame-available events of a SurfaceTexture relayed by FrameAvailableObserver.
    /// </summary>
    public interface IFrameAvailableCallback
    {
        void OnFrameAvailable(SurfaceTexture surfaceTexture);
    }
}
