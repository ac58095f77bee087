namespace Renmevik.Component.MonoDroidMedia.Glx
{
    /// <summary>
    /// Draws the current frame into the current GL surface.
    /// </summary>
    public interface IGlFillBufferCallback
    {
        void GlFillBuffer();
    }
}
