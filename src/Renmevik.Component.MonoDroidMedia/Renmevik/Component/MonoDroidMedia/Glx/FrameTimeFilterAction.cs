namespace Renmevik.Component.MonoDroidMedia.Glx
{
    /// <summary>
    /// Called by FrameTimeFilter for each frame time it lets through.
    /// </summary>
    public delegate void FrameTimeFilterAction(long frameTimeNs, string log);
}
