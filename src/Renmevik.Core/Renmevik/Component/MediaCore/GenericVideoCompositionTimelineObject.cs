/*
 * A video timeline object that also holds an ordered list of child track timeline objects. It
 * reports itself initialized only when the base video element and visual object are set and every
 * child is also initialized, so an empty composition never reports ready. Children are added to
 * and removed from the list directly, and GetChild checks its index before reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renmevik.Component.MediaCore
{
    public class GenericVideoCompositionTimelineObject : GenericVideoTimelineObject, IVideoCompositionTimelineObject
    {
        #region Constructors & Destructor

        public GenericVideoCompositionTimelineObject(
            string id,
            Media.IMediaDescriptor mediaDescriptor,
            Media.PreviewSource previewSource,
            IPlatformVideoCapabilities videoCapabilities) : base(id, mediaDescriptor, previewSource, videoCapabilities)
        {
            m_timelineObjects = new List<IVideoTrackTimelineObject>();
        }

        protected override void DisposeDerived()
        {
            base.DisposeDerived();
        }
        #endregion

        #region

        public override bool IsInitialized
        {
            get
            {
                if (m_videoElement == null || m_visualObject == null)
                {
                    return false;
                }

                // An empty composition counts as not initialized.
                if (m_timelineObjects.Count == 0)
                {
                    return false;
                }

                // Counts the initialized children. For example, three children with two
                // initialized give a count of 2, which is less than 3, so the result is false.
                int count = 0;
                for (int i = 0; i < m_timelineObjects.Count; i++)
                {
                    if (m_timelineObjects[i].IsInitialized)
                    {
                        count++;
                    }
                }

                if (count < m_timelineObjects.Count)
                {
                    return false;
                }

                return true;
            }
        }

        public IVideoCompositionVisualObject VideoCompositionVisualObject
        {
            get
            {
                // Returns null when the visual object does not implement
                // IVideoCompositionVisualObject.
                return m_visualObject as IVideoCompositionVisualObject;
            }
        }

        public int ChildCount
        {
            get
            {
                return m_timelineObjects.Count;
            }
        }

        public void AddChild(IVideoTrackTimelineObject timelineObject)
        {
            // The list does not check for duplicates, and Remove below takes out only the first
            // matching entry.
            m_timelineObjects.Add(timelineObject);
        }

        public void RemoveChild(IVideoTrackTimelineObject timelineObject)
        {
            m_timelineObjects.Remove(timelineObject);
        }

        public IVideoTrackTimelineObject GetChild(int index)
        {
            if (index < 0 || index >= m_timelineObjects.Count)
            {
                // Throws IndexOutOfRangeException for index < 0 or index >= ChildCount.
                throw new IndexOutOfRangeException("GenericVideoCompositionTimelineObject: GetChild");
            }

            return m_timelineObjects[index];
        }

        public override void Init(IVideoElement videoElement, IVisualObject visualObject)
        {
            base.Init(videoElement, visualObject);
        }
        #endregion

        #region Member Variables

        private List<IVideoTrackTimelineObject> m_timelineObjects;

        #endregion
    }
}
