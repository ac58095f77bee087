/*
 * Represents one video track inside a composition, holding its media descriptor, the visual object
 * set by Init and a link to its parent composition. Timeline position and lock come from the
 * parent, so all tracks of one composition share its position and lock. Without a parent, a track
 * falls back to position 0 and its own lock.
 */
using System;
using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
    public class VideoTrackTimelineObject : TimelineObjectBase, IVideoTrackTimelineObject
    {
        public VideoTrackTimelineObject(String id, MediaDescriptor mediaDescriptor, PreviewSource previewSource)
            : base(id)
        {
            m_mediaDescriptor = mediaDescriptor;
            m_previewSource = previewSource;
        }

        /// <summary>
        /// References are only dropped here; the visual object, parent and descriptor are not
        /// disposed.
        /// </summary>
        protected override void DisposeDerived()
        {
            m_videoTrackVisualObject = null;
            m_parentVideoCompositionTimelineObject = null;
            m_mediaDescriptor = null;
        }

        public void Init(IVideoTrackVisualObject videoTrackVisualObject)
        {
            m_videoTrackVisualObject = videoTrackVisualObject;
        }

        /// <summary>
        /// True once Init has received a non-null visual object.
        /// </summary>
        public bool IsInitialized { get { return (m_videoTrackVisualObject != null); } }

        public IVideoCompositionTimelineObject ParentVideoCompositionTimelineObject { get { return m_parentVideoCompositionTimelineObject; } set { m_parentVideoCompositionTimelineObject = value; } }

        public IVideoTrackVisualObject VideoTrackVisualObject { get { return m_videoTrackVisualObject; } }
        /// <summary>
        /// Returns the same object as VideoTrackVisualObject, exposed through the general video
        /// interface.
        /// </summary>
        public IVideoVisualObject VideoVisualObject { get { return m_videoTrackVisualObject; } }

        public IMediaDescriptor MediaDescriptor { get { return m_mediaDescriptor; } }

        public override long TimelinePosition { get { 
            return (m_parentVideoCompositionTimelineObject != null) ? m_parentVideoCompositionTimelineObject.TimelinePosition : 0; } }

        public override object LockObject { get {
            if (m_parentVideoCompositionTimelineObject != null)
                return m_parentVideoCompositionTimelineObject.LockObject;
            else
            {
                try { throw new Exception(); }
                catch (Exception) { }
            }
            return base.LockObject; } }
 
        private IVideoTrackVisualObject m_videoTrackVisualObject = null;
        private IVideoCompositionTimelineObject m_parentVideoCompositionTimelineObject = null;
        private MediaDescriptor m_mediaDescriptor = null;
        private PreviewSource m_previewSource = PreviewSource.None;
    }
};
