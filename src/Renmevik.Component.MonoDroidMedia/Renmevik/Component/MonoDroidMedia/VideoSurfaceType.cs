namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// Where video and drawings are rendered: Android views (SurfaceView, TextureView), one
    /// OpenGL surface drawn by the render thread, or the platform's plug-in graph.
    /// </summary>
    public enum VideoSurfaceType
    {
        SurfaceView,
        TextureView,
        OpenGL,
        PlatformBasedPlugInGraph,
    }
}
