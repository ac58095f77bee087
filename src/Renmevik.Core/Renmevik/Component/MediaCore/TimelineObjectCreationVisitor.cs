/*
 * Walks a drawing tree and builds the flat list of timeline objects that plays it, reusing objects
 * from the previous list where possible. Sections become composition objects. Video nodes beneath
 * a section become track objects of the innermost enclosing composition, tracked by two stacks
 * that are pushed and popped around each section. Other video nodes reuse the preload object when
 * its media paths match, otherwise an earlier object with the same Id, otherwise a new object from
 * the factory. Live video nodes always get new objects, and earlier objects never claimed remain
 * in UnusedOriginalTimelineObjects.
 */
using System.Collections.Generic;

using Renmevik.Component.Media;
using Renmevik.Model.Drawing;

namespace Renmevik.Component.MediaCore
{
    public class TimelineObjectCreationVisitor : IVisitor<ISectionNode>, IVisitor<IGroup>, IVisitor<IVideoNode>, IVisitor<ILiveVideoNode>
    {
        /// <summary> 
        /// Constructor
        /// </summary> 
        public TimelineObjectCreationVisitor(ITimelineObjectFactory timelineObjectFactory, PreviewSource previewSource, IVideoTimelineObject preloadVideoTimelineObject, List<ITimelineObject> timelineObjects)
        {
            m_timelineObjectFactory = timelineObjectFactory;
            m_previewSource = previewSource;
            m_preloadVideoTimelineObject = preloadVideoTimelineObject;

            // The caller's objects are copied aside before the caller's list is cleared. The same
            // list instance is refilled as the output, while the copy serves as the pool of
            // reusable objects.
            m_tempTimelineObjects = new List<ITimelineObject>();
            m_tempTimelineObjects.AddRange(timelineObjects);

            m_timelineObjects = timelineObjects;
            m_timelineObjects.Clear();

            m_compositionMediaDescriptorStack = new Stack<CompositionMediaDescriptor>();
            m_videoCompositionTimelineObjectStack = new Stack<IVideoCompositionTimelineObject>();
        }

        public List<ITimelineObject> UnusedOriginalTimelineObjects
        {
            get { return m_tempTimelineObjects; }
        }

        #region IVisitor members

        public void Visit(ISectionNode sectionNode)
        {
            // The composition descriptor covers the whole section, cueing from 0 to its duration;
            // for example, a section from 2000 to 5000 gives CueOut and MediaDuration 3000. The
            // timeline object, by contrast, is placed at the section's absolute start and end.
            long mediaDuration = sectionNode.End - sectionNode.Start;

            CompositionMediaDescriptor compMediaDescriptor = new CompositionMediaDescriptor();
            compMediaDescriptor.CueIn = 0;
            compMediaDescriptor.CueOut = mediaDuration;
            compMediaDescriptor.SyncOffset = 0;
            compMediaDescriptor.MediaDuration = mediaDuration;
            compMediaDescriptor.PixelAspectRatio = 1;
            compMediaDescriptor.FrameType = 1;
            m_compositionMediaDescriptorStack.Push(compMediaDescriptor);

            IVideoCompositionTimelineObject compTimelineObject = m_timelineObjectFactory.CreateVideoCompositionTimelineObject(sectionNode.Id, compMediaDescriptor, m_previewSource);
            compTimelineObject.Start = sectionNode.AbsoluteStart;
            compTimelineObject.End = sectionNode.AbsoluteEnd;
            // Both stacks now target this section for every video node visited below it. They are
            // popped after the children, so content outside the section is not attached to it.
            m_videoCompositionTimelineObjectStack.Push(compTimelineObject);

            // The composition is added before its tracks, so it precedes them in the output list.
            m_timelineObjects.Add(compTimelineObject);
            // The cast selects the group overload, which only visits the children; passing
            // sectionNode unchanged would re-enter this overload.
            Visit(sectionNode as IGroup);

            m_compositionMediaDescriptorStack.Pop();
            m_videoCompositionTimelineObjectStack.Pop();
        }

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

            MediaDescriptor mediaDescriptorForPreloadSource = null;
            if (m_preloadVideoTimelineObject != null)
                mediaDescriptorForPreloadSource = m_preloadVideoTimelineObject.MediaDescriptor as MediaDescriptor;

            //Re-create a timeline object only if the video paths changed.
            if (m_preloadVideoTimelineObject != null && 
                mediaDescriptorForPreloadSource != null &&
                !mediaDescriptorForPreloadSource.IsMedialess &&
                mediaDescriptorForPreloadSource.MediaPath == videoNode.MediaPath &&
                mediaDescriptorForPreloadSource.PreviewPath == videoNode.PreviewPath &&
                mediaDescriptorForPreloadSource.PDPreviewPath == videoNode.PDPreviewPath)
            {
                // The preload object is taken over for this node: its descriptor is refreshed from
                // the node and it takes the node's Id. It bypasses the composition and reuse
                // branches, so it is placed as a plain video even inside a section.
                videoTimelineObject = m_preloadVideoTimelineObject;
                MediaDescriptor mediaDescriptor = videoTimelineObject.MediaDescriptor as MediaDescriptor;
                mediaDescriptor.UpdateFrom(videoNode, true);
                //The id of the video timeline object is set to that of sectionPlayerVideoNode.
                videoTimelineObject.Id = videoNode.Id;
            }
            else
            {
                MediaDescriptor mediaDescriptor = new MediaDescriptor(videoNode);

                // Get the preview path to use
                PreviewSource previewSource = mediaDescriptor.GetPreviewSource(m_previewSource);

                // Only a PreloadSource choice from the descriptor is kept; any other result falls
                // back to the visitor's preview source.
                if (previewSource != PreviewSource.PreloadSource)
                    previewSource = m_previewSource;

                // A non-empty stack means the node sits inside a section. It then becomes a track
                // of the innermost composition, and its descriptor is added to that composition's
                // descriptor.
                if (m_compositionMediaDescriptorStack.Count > 0)
                {
                    // Composition video track

                    IVideoTrackTimelineObject videoTrackTimelineObject = m_timelineObjectFactory.CreateVideoTrackTimelineObject(videoNode.Id, mediaDescriptor, previewSource);
                    m_compositionMediaDescriptorStack.Peek().AddMediaDescriptor(mediaDescriptor);

                    IVideoCompositionTimelineObject videoCompositionTimelineObject = m_videoCompositionTimelineObjectStack.Peek();
                    videoTrackTimelineObject.ParentVideoCompositionTimelineObject = videoCompositionTimelineObject;

                    videoCompositionTimelineObject.AddChild(videoTrackTimelineObject);

                    // Tracks fall through to the common placement below, so each one also enters
                    // the flat output list as well as its composition.
                    videoTimelineObject = videoTrackTimelineObject;
                }
                else
                {
                    // Regular video

                    foreach (ITimelineObject tempTimelineObject in m_tempTimelineObjects)
                    {
                        // Matching is by Id only; the reused object keeps its media and gets only
                        // its span and descriptor properties refreshed.
                        if (videoNode.Id == tempTimelineObject.Id)
                        {
                            // Removing while enumerating works here because the method returns
                            // before the enumerator advances again. Removal also keeps the object
                            // out of the unused list and prevents a second claim.
                            m_tempTimelineObjects.Remove(tempTimelineObject);

                            tempTimelineObject.Start = videoNode.AbsoluteStart;
                            tempTimelineObject.End = videoNode.AbsoluteEnd;

                            IVideoTimelineObject tempVideoTimelineObject = tempTimelineObject as IVideoTimelineObject;
                            if (tempVideoTimelineObject != null && tempVideoTimelineObject.MediaDescriptor != null)
                            {
                                // Refresh the relevant properties of the MediaDescriptor
                                IMediaDescriptorUpdate mediaDescriptorUpdate = tempVideoTimelineObject.MediaDescriptor as IMediaDescriptorUpdate;
                                if (mediaDescriptorUpdate != null)
                                    mediaDescriptorUpdate.UpdateFrom(videoNode, false);
                            }

                            // The method returns early because the reused object's span is already
                            // set.
                            m_timelineObjects.Add(tempTimelineObject);
                            return;
                        }
                    }

                    // No earlier object carried this Id, so the factory makes a new one.
                    videoTimelineObject = m_timelineObjectFactory.CreateVideoTimelineObject(videoNode.Id, mediaDescriptor, previewSource);
                }
            }

            videoTimelineObject.Start = videoNode.AbsoluteStart;
            videoTimelineObject.End = videoNode.AbsoluteEnd;

            m_timelineObjects.Add(videoTimelineObject);
        }

        public void Visit(ILiveVideoNode liveVideoNode)
        {
            // A live video node gets a new object on every pass, so previous live objects are
            // never claimed and stay in the unused list.
            ILiveVideoTimelineObject liveVideoTimelineObject = m_timelineObjectFactory.CreateLiveVideoTimelineObject(liveVideoNode.CaptureDevicePath, new VideoOrientation(liveVideoNode.VideoOrientation));
            liveVideoTimelineObject.Start = liveVideoNode.AbsoluteStart;
            liveVideoTimelineObject.End = liveVideoNode.AbsoluteEnd;
            m_timelineObjects.Add(liveVideoTimelineObject);
        }

        #endregion

        private ITimelineObjectFactory m_timelineObjectFactory;
        private PreviewSource m_previewSource;
        private IVideoTimelineObject m_preloadVideoTimelineObject;
        private List<ITimelineObject> m_timelineObjects;
        private List<ITimelineObject> m_tempTimelineObjects;
        private Stack<CompositionMediaDescriptor> m_compositionMediaDescriptorStack;
        private Stack<IVideoCompositionTimelineObject> m_videoCompositionTimelineObjectStack;
    }
};
