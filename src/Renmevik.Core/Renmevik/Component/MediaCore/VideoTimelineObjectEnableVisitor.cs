/*
 * Walks a drawing tree and copies each video node's enabled flag onto the timeline object with the
 * same Id in the given list. Every video node reached must have a video timeline object in that
 * list, such as the list filled by the creation visitor, or the walk throws.
 */
using System.Collections.Generic;

using Renmevik.Component.Media;
using Renmevik.Model.Drawing;

namespace Renmevik.Component.MediaCore
{
    public class VideoTimelineObjectEnableVisitor : IVisitor<IGroup>, IVisitor<IVideoNode>
    {
        /// <summary> 
        /// Constructor
        /// </summary> 
        public VideoTimelineObjectEnableVisitor(List<ITimelineObject> timelineObjects)
        {
            m_timelineObjects = timelineObjects;
        }

        #region IVisitor members

        public void Visit(IGroup group)
        {
            for (int i = 0; i < group.ChildCount; i++)
            {
                group.Children[i].Accept(this);
            }
        }

        public void Visit(IVideoNode videoNode)
        {
            IVideoTimelineObject videoTimelineObject = null;

            // The first object with a matching Id wins; if that object is not a video timeline
            // object, the cast throws.
            for (int i = 0; i < m_timelineObjects.Count; i++)
            {
                ITimelineObject tempTimelineObject = m_timelineObjects[i];

                if (tempTimelineObject.Id == videoNode.Id)
                {
                    videoTimelineObject = (IVideoTimelineObject)tempTimelineObject;
                    break;
                }
            }

            if (videoTimelineObject == null)
                throw new MediaComponentException("VideoTimelineObjectEnableVisitor.Video: videoTimelineObject == null");
            
            videoTimelineObject.IsEnabled = videoNode.IsEnabled;
        }

        #endregion

        private List<ITimelineObject> m_timelineObjects;
    }
};
