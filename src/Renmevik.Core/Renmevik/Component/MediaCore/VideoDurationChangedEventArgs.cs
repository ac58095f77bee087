using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
    /// <summary>
    /// A video timeline object's media turned out longer or shorter than described: the durations
    /// before and after, for the video node of that id. A listener may set VideoTruncation: the
    /// amount the media is cut at its end.
    /// </summary>
    public class VideoDurationChangedEventArgs : VideoEventArgs
    {
        public string VideoNodeId { get; set; }
        public long OldDuration { get; set; }
        public long NewDuration { get; set; }
        public long VideoTruncation { get; set; }
    }
}
