/*
 * Groups the track timeline objects of one composition in the order they are added, and holds the
 * visual object assigned by Init. The media descriptor and preview source given at construction
 * are only stored.
 */
using System;
using System.Collections.Generic;
using global::System.Linq;

using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
    public class VideoCompositionTimelineObject : TimelineObjectBase, IVideoCompositionTimelineObject
    {
        public VideoCompositionTimelineObject(String id, IMediaDescriptor mediaDescriptor, PreviewSource previewSource)
            : base(id)
        {
            m_mediaDescriptor = mediaDescriptor;
            m_previewSource = previewSource;
            m_timelineObjects = new List<IVideoTrackTimelineObject>();
        }

        protected override void DisposeDerived()
        {
        }

        /// <summary>
        /// Null until Init runs, or when the assigned visual object is not a composition visual
        /// object.
        /// </summary>
        public IVideoCompositionVisualObject VideoCompositionVisualObject { get { return m_visualObject as IVideoCompositionVisualObject; } }

        public int ChildCount { get { return m_timelineObjects.Count; } }

        /// <summary>
        /// Duplicates are not checked; the creation visitor adds each track once per pass.
        /// </summary>
        public void AddChild(IVideoTrackTimelineObject timelineObject)
        {
            m_timelineObjects.Add(timelineObject);
        }

        public void RemoveChild(IVideoTrackTimelineObject timelineObject)
        {
            // Removes the first occurrence; an object that is not present is ignored.
            m_timelineObjects.Remove(timelineObject);
        }

        public IVideoTrackTimelineObject GetChild(int index)
        {
            // The index must be in the range 0 to ChildCount - 1.
            if (index < 0 || index >= m_timelineObjects.Count)
                throw new IndexOutOfRangeException("GenericVideoCompositionTimelineObject: GetChild");

            return m_timelineObjects[index];
        }

        public void Init(IVisualObject visualObject)
        {
            m_visualObject = visualObject;
        }

        public override long TimelinePosition { get { throw new NotImplementedException(); } }

        private IVisualObject m_visualObject = null;
        private List<IVideoTrackTimelineObject> m_timelineObjects = null;

        private IMediaDescriptor m_mediaDescriptor = null;
        private PreviewSource m_previewSource = PreviewSource.None;
    }
};
