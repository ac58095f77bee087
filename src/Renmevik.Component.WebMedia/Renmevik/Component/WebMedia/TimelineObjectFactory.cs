/*
 * Creates the timeline objects the web player uses. The capabilities given at construction go to
 * the generic video and composition objects, video tracks get none, and live video is refused. The
 * factory holds nothing of its own to release.
 */
using System;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;

namespace Renmevik.Component.WebMedia
{
    public class TimelineObjectFactory : DisposableObject, ITimelineObjectFactory
    {
        /// <summary>
        /// The same capabilities instance is passed to every video and composition object this
        /// factory creates.
        /// </summary>
        IPlatformVideoCapabilities m_videoCapabilities;

        public TimelineObjectFactory(IPlatformVideoCapabilities videoCapabilities)
        {
            m_videoCapabilities = videoCapabilities;
        }

        protected override void DisposeDerived()
        {
        }

        public IVideoTimelineObject CreateVideoTimelineObject(string id, IMediaDescriptor mediaDescriptor, PreviewSource previewSource)
        {
            return new GenericVideoTimelineObject(id, mediaDescriptor, previewSource, m_videoCapabilities);
        }

        public IVideoCompositionTimelineObject CreateVideoCompositionTimelineObject(string id, CompositionMediaDescriptor compositionMediaDescriptor, PreviewSource previewSource)
        {
            return new GenericVideoCompositionTimelineObject(id, compositionMediaDescriptor, previewSource, m_videoCapabilities);
        }

        public IVideoTrackTimelineObject CreateVideoTrackTimelineObject(string id, MediaDescriptor mediaDescriptor, PreviewSource previewSource)
        {
            // Track objects are built without the capabilities, unlike the other two kinds.
            return new VideoTrackTimelineObject(id, mediaDescriptor, previewSource);
        }

        /// <summary>
        /// The web player has no capture devices.
        /// </summary>
        public ILiveVideoTimelineObject CreateLiveVideoTimelineObject(string captureDevicePath, VideoOrientation orientation)
        {
            // Every call throws, so callers must not ask this factory for live video.
            throw new NotSupportedException();
        }
    }
}
