using Android.Views;
using Renmevik.Math;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// A video element of the classic drawing device: it shows its video in a view of its own,
    /// added to the anchor (the composition container) and placed on the video's rectangle,
    /// clipped to clipRect.
    /// </summary>
    public interface IInternalVideoElement
    {
        ViewGroup Anchor { get; set; }

        View VideoView { get; }

        bool IsReady { get; }

        void SetRect(Rect2 rect, Rect2 clipRect);
    }
}
