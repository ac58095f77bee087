using Android.Graphics;
using Android.Views;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// The transparent overlay view the classic drawing device draws on, above the video views.
    /// </summary>
    public interface IDrawingView
    {
        View View { get; }

        void FixZOrder();

        Canvas LockCanvas();

        void UnlockCanvasAndPost(Canvas canvas);

        void Destroy();
    }
}
