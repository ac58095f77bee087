namespace Renmevik.Component.MonoDroidMedia.Glx
{
    /// <summary>
    /// The kinds of GlMessage the render thread executes.
    /// </summary>
    public enum GlEventTypeEnum
    {
        SurfaceCreated,
        SurfaceChanged,
        SurfaceDestroyed,
        DoFrame,
        VideoReady,
        Action,
        ExitLoop,
    }
}
