namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// Receives the display frame times relayed by ChoreographerObserver.
    /// </summary>
    public interface IChoreographerCallback
    {
        void DoFrame(long frameTimeNanos);
    }
}
