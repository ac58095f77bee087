namespace Renmevik.Component.MonoDroidMedia.Glx
{
    /// <summary>
    /// The frame renderers the render thread hands its frames to; an index out of range gives
    /// null.
    /// </summary>
    public interface IFrameRendererProvider
    {
        int Count { get; }

        IFrameRenderer GetRenderer(int index);
    }
}
