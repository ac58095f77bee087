using Renmevik.Math;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
    /// <summary>
    /// The GL drawing device as the render thread and frame renderers see it: the surface
    /// rectangle and the view box the next draw maps onto it.
    /// </summary>
    public interface IGlDrawingDevice
    {
        void SetView(Rect2 surfaceViewPort, Rect2 viewBox);
    }
}
