namespace Renmevik.Component.MonoDroidMedia.Glx
{
    /// <summary>
    /// The render thread's services to the visual objects: its player clock, and the release of
    /// GL objects (at once on the render thread, otherwise parked until the render loop ends).
    /// </summary>
    public interface IGlObjectManager
    {
        IPlayerClock PlayerClock { get; }

        bool ReleaseGlObjects(IManagedGlObject visualObject);
    }
}
