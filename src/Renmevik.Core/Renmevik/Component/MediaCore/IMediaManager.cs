/*
 * Declares lookup of a timeline object by string id and creation of video timeline objects.
 */
using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
    public interface IMediaManager
    {
        ITimelineObject FindTimelineObject(string id);
        IVideoTimelineObject CreateVideoTimelineObject();
        ILiveVideoTimelineObject CreateLiveVideoTimelineObject();
    }
}
