using Android.Graphics;
using Renmevik.Math;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// Gives the composition renderer the layout of each track (id 0 or 1) of a two-track
    /// composition and draws that track's drawings on a canvas at a track position.
    /// </summary>
    public interface ICanvasRenderer
    {
        Rect2 GetFullImageSize();

        Rect2 GetViewPort(int id);

        Rect2 GetViewBox(int id);

        Rect2 GetVideoFrameViewPort(int id);

        Rect2 GetVideoFrameViewBox(int id);

        Rect2 GetVideoDestRect(int id);

        void DrawDrawings(int id, Canvas canvas, Rect2 viewPort, Rect2 viewBox, long trackVideoPosition);
    }
}
