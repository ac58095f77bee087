namespace Renmevik.Component.MonoDroidMedia.Glx
{
    /// <summary>
    /// An object holding OpenGL resources, which may only be released on the render thread.
    /// </summary>
    public interface IManagedGlObject
    {
        void ReleaseGlObjects();
    }
}
