namespace Renmevik.Component.MediaCore
{
    /// <summary>
    /// The timeline object of a live video node: the feed of a capture device between Start and
    /// End.
    /// </summary>
    public interface ILiveVideoTimelineObject : ITimelineObject
    {
    }
}
