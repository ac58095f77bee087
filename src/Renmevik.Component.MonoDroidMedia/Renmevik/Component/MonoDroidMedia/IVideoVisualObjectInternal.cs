/*
 * Contracts for visual objects that expose an Android drawable and a settable parent group; video
 * objects also expose a video element.
 */
using AGD = Android.Graphics.Drawables;

namespace Renmevik.Component.MonoDroidMedia
{
    public interface IVideoVisualObjectInternal : IVisualObjectInternal
    {
        IInternalVideoElement VideoElement { get; }
    }

    public interface IVisualObjectInternal
    {
        GroupVisualObject ParentVisualObject { get; set; }

        AGD.Drawable Drawable { get; }
    }
}
