/*
 * Builds and maintains the drawing nodes for one view of a section. A frame holds a video node and
 * a group, and the group contains a proxy to the view's drawing document plus a group for sector
 * proxies. CreateSectionViewWithVideoGroup must run first: it assigns the frame before
 * UpdateSceneFrame writes into it, and it sets every node field that the later update and
 * AddDuration methods dereference. All node times are relative to the frame starting at 0, so the
 * owning section moves the whole view by shifting the parent group. The view box comes from the
 * view's drawing document, or from media properties when that is absent or invalid.
 */
using System;
using System.Text;
using Renmevik.Model.Presenter;
using Renmevik.Model.Drawing;
using Renmevik.Math;
using Renmevik.Component.Media;
using VideoOrientationEnum = Renmevik.Component.Media.VideoOrientationEnum;
using Renmevik.Common;
using Renmevik.Model.Data;
using Renmevik.Library.Base;
using Renmevik.Model.Session;

namespace Renmevik.Component.MediaCore
{
    public class VideoCompositionSectionView
    {

        SectionView m_sectionView;

        IVideoNode m_videoNode = null;
        IFrame m_sectionViewWithVideoGroup = null;
        IProxyNode m_sceneProxyNode = null;
        IGroup m_sceneProxyWithSegmentsGroup = null;
        IGroup m_sectorListGroup = null;

        #region constructor
        public VideoCompositionSectionView(SectionView sectionView)
        {
            m_sectionView = sectionView;
        }
        #endregion

        #region Drawing node properties

        public IVideoNode VideoNode
        {
            set { m_videoNode = value; }
            get { return m_videoNode; }
        }

        public IFrame SectionViewWithVideoGroup
        {
            set { m_sectionViewWithVideoGroup = value; }
            get { return m_sectionViewWithVideoGroup; }
        }

        public IProxyNode SceneProxyNode
        {
            set { m_sceneProxyNode = value; }
            get { return m_sceneProxyNode; }
        }

        public IGroup SceneProxyWithSegmentsGroup
        {
            set { m_sceneProxyWithSegmentsGroup = value; }
            get { return m_sceneProxyWithSegmentsGroup; }
        }

        public virtual IGroup SectorListGroup
        {
            set { m_sectorListGroup = value; }
            get { return m_sectorListGroup; }
        }

        /// <summary>
        /// Reads and writes the same field as SectorListGroup, so both names refer to one group.
        /// </summary>
        public virtual IGroup SegmentListGroup
        {
            set { m_sectorListGroup = value; }
            get { return m_sectorListGroup; }
        }

        #endregion

        #region video node Id

        /// <summary>
        /// Dereferences the video node directly, so it throws NullReferenceException before
        /// CreateSectionViewWithVideoGroup has run.
        /// </summary>
        public string VideoNodeId
        {
            get { return m_videoNode.Id; }
        }
        #endregion

        #region Initialization of view
        // call at main view creation
        public Rect2 CreateSectionViewWithVideoGroup(int sectionIndex, int viewIndex, long sceneStart, long sceneEnd, TempNodeFlags tempFlags, int recordingSceneIndex, IViewBoxManager viewBoxManager)
        {
            // dbg
            if (sceneStart != 0) throw new ArgumentException("sceneStart == 0 expected");

            // sceneStart must be 0 (checked above), so the frame, the proxy group, the scene proxy
            // and the sector group all span 0..sceneEnd, while the video node spans its own cue
            // length.
            SectionView sectionView = m_sectionView;
            long sceneDuration = sceneEnd - sceneStart;

            IFrame sectionFrame = new Frame();
            sectionFrame.TempName = String.Format("sectionViewWithVideoGroup_{0}_{1}", sectionIndex, viewIndex);
            sectionFrame.Start = sceneStart;
            sectionFrame.End = sceneEnd;
            sectionFrame.TempFlags |= tempFlags;
            // Only view index 0 starts visible, using the literal 0 rather than DefaultViewIndex;
            // SetViewConfiguration changes visibility afterwards.
            sectionFrame.IsVisible = (viewIndex == 0);

            // Must be assigned before the UpdateSceneFrame call below, which writes the view port
            // and view box into this frame.
            SectionViewWithVideoGroup = sectionFrame;

            // set the frame view box/port
            Rect2 sceneViewBox = UpdateSceneFrame(viewBoxManager, false, false);
            MediaProperties mediaProperties = sectionView.MediaProperties;

            // add the video node
            FrameRate frameRate = new FrameRate(mediaProperties);
            double averageTimePerFrame = frameRate.AverageTimePerFrame;
            VideoOrientationEnum videoOrientation = VideoOrientation.GetVideoOrientationFromTransformedSize(mediaProperties.Width, mediaProperties.Height);

            IVideoNode videoNode = new VideoNode();
            videoNode.TempName = String.Format("videoNode_{0}_{1}", sectionIndex, viewIndex);

            // the frame-shift fix used to be done as a trim at the upper level
            long halfAverageFrameDuration = (long)System.Math.Floor(averageTimePerFrame/2);
            // CueIn is snapped to the frame grid. CueOut is snapped and then extended by half a
            // frame, with the half rounded down. Example: 333666.67 per frame gives 166833 added
            // to the rounded cue out.
            videoNode.CueIn = VideoPositionHelperBase.RoundVideoPosition(sectionView.CueIn, averageTimePerFrame, VideoPositionRoundingMode.Default);
            videoNode.CueOut = VideoPositionHelperBase.RoundVideoPosition(sectionView.CueOut, averageTimePerFrame, VideoPositionRoundingMode.Default) + halfAverageFrameDuration;
            videoNode.MediaDuration = sectionView.MediaProperties.Duration;


            // The video node's length comes from its cues, not from the scene duration. A zero
            // length is replaced by 0.05 seconds in reference time so the node does not collapse.
            long videoNodeCTADuration = videoNode.CueOut - videoNode.CueIn;
            if (videoNodeCTADuration == 0)
            {
                // it can be zero for some FPS and medialess
                videoNodeCTADuration = TimeConversion.SecondsToReferenceTime(0.05);
            }
            videoNode.Start = 0;
            videoNode.End = videoNode.Start + videoNodeCTADuration;

            videoNode.IsMedialess = sectionView.IsMedialess;
            // Medialess views clear all four paths so no media or preview is referenced.
            if (sectionView.IsMedialess)
            {
                videoNode.MediaPath = null;
                videoNode.PreviewPath = null;
                videoNode.PDPreviewPath = null;
                videoNode.PreviewImagePath = null;
            }
            else
            {
                videoNode.MediaPath = sectionView.MediaPath;
                videoNode.PreviewPath = sectionView.PreviewPath;
                videoNode.PDPreviewPath = sectionView.PDPreviewPath;
                videoNode.PreviewImagePath = sectionView.ThumbnailPath;
            }
            // The destination rectangle is the view box computed by UpdateSceneFrame above.
            videoNode.DestRect = new Rect2ConstData(sceneViewBox);
            videoNode.FrameRateNumerator = frameRate.Numerator;
            videoNode.FrameRateDenominator = frameRate.Denominator;
            videoNode.FrameType = (int)mediaProperties.FrameType;
            videoNode.PixelAspectRatio = mediaProperties.PixelAspectRatio;
            videoNode.VideoOrientation = VideoOrientation.Convert(videoOrientation);
            sectionFrame.AddChild(videoNode);

            // add the scene and segments proxy group
            IGroup sectionViewProxyWithSectorsGroup = new Group();
            // This group holds the scene proxy first and the sector list group second, both
            // spanning the scene duration.
            sectionViewProxyWithSectorsGroup.TempName = String.Format("sectionViewProxyWithSectorsGroup_{0}_{1}", sectionIndex, viewIndex);
            sectionViewProxyWithSectorsGroup.Start = 0;
            sectionViewProxyWithSectorsGroup.End = sceneDuration;
            sectionFrame.AddChild(sectionViewProxyWithSectorsGroup);

            // add the scene proxy
            IProxyNode sectionViewProxy = new ProxyNode(sectionView.DrawingDocument);
            sectionViewProxy.TempName = String.Format("sectionViewProxyNode_{0}_{1}", sectionIndex, viewIndex);
            sectionViewProxy.Start = 0;
            sectionViewProxy.End = sceneDuration;
            sectionViewProxyWithSectorsGroup.AddChild(sectionViewProxy);

            // add the segments proxy
            Group proxiesGroup = new Group();
            // Sector proxies are added here later by the owning section's sector methods.
            proxiesGroup.TempName = String.Format("sectorListGroup_{0}_{1}", sectionIndex, viewIndex);
            proxiesGroup.Start = 0;
            proxiesGroup.End = sceneDuration;
            sectionViewProxyWithSectorsGroup.AddChild(proxiesGroup);
            
            // Stored last; AddDuration, UpdateDrawingDocument and the other update methods depend
            // on these fields being set.
            VideoNode = videoNode;
            SceneProxyNode = sectionViewProxy;
            SceneProxyWithSegmentsGroup = sectionViewProxyWithSectorsGroup;
            SectorListGroup = proxiesGroup;

            return sceneViewBox;
        }

        /// <summary>
        /// Recomputes the cues the same way as at creation, but the frame rate comes from the
        /// numerator/denominator already stored on the video node. Here a zero cue length leaves
        /// End equal to Start.
        /// </summary>
        public void UpdateVideoNodeTimeRange()
        {
            IVideoNode videoNode = VideoNode;

            FrameRate frameRate = new FrameRate(videoNode.FrameRateNumerator, videoNode.FrameRateDenominator);
            double averageTimePerFrame = frameRate.AverageTimePerFrame;

            // the frame-shift fix used to be done as a trim at the upper level
            long halfAverageFrameDuration = (long)System.Math.Floor(averageTimePerFrame / 2);
            videoNode.CueIn = VideoPositionHelperBase.RoundVideoPosition(m_sectionView.CueIn, averageTimePerFrame, VideoPositionRoundingMode.Default);
            videoNode.CueOut = VideoPositionHelperBase.RoundVideoPosition(m_sectionView.CueOut, averageTimePerFrame, VideoPositionRoundingMode.Default) + halfAverageFrameDuration;
            videoNode.MediaDuration = m_sectionView.MediaProperties.Duration;


            long videoNodeCTADuration = videoNode.CueOut - videoNode.CueIn;
            videoNode.Start = 0;
            videoNode.End = videoNode.Start + videoNodeCTADuration;
        }
        #endregion


        #region Method for changing the timeline

        /// <summary>
        /// Media duration is extended only when it is non-zero; a zero duration stays zero. Every
        /// node's End grows by the delta while its Start stays, so the view lengthens from its
        /// tail.
        /// </summary>
        public void AddDuration(long deltaDuration)
        {
            // update the video node cue out and media position
            MediaProperties mediaProperties = m_sectionView.MediaProperties;
            if (mediaProperties.Duration != 0)
            {
                mediaProperties.Duration += deltaDuration;
            }

            // The video node's End grows, but its CueIn/CueOut are not changed here.
            m_sectionViewWithVideoGroup.End += deltaDuration;
            m_videoNode.End += deltaDuration;

            m_sceneProxyWithSegmentsGroup.End += deltaDuration;
            m_sceneProxyNode.End += deltaDuration;

            m_sectorListGroup.End += deltaDuration;
        }

        #endregion
        #region other methods
        /// <summary>
        /// Uses the document's view box. When forced, or when that box is invalid, it recomputes
        /// the box from media properties and writes it back to the document. The box is scaled into
        /// the manager's ViewBox0, passing true for InsideFit stretch. It sets the frame's view
        /// port and view box, and sets the video destination rectangle only on request.
        /// </summary>
        public Rect2 UpdateSceneFrame(IViewBoxManager viewBoxManager, bool forceUpdateSceneViewBox, bool updateVideoNodeRect)
        {
            IDocument doc = m_sectionView.DrawingDocument;
            Rect2 viewBox = new Rect2(false); // invalid;
            if (doc != null)
            {
                viewBox = doc.ViewBox;
            }

            if (forceUpdateSceneViewBox || !viewBox.IsValid)
            {
                viewBox = ViewBoxHelper.ComputeViewBoxFromMediaProperties(m_sectionView.MediaProperties);
                if (doc != null)
                {
                    doc.ViewBox = viewBox;
                }
            }

            // set the frame view box/port
            bool scaleToFit = viewBoxManager.StretchMode == StretchMode.InsideFit;
            Rect2 sceneViewPort = viewBox.ScaleToFit(viewBoxManager.ViewBox0, scaleToFit);

            // update the frame node
            m_sectionViewWithVideoGroup.ViewPort = new Rect2ConstData(sceneViewPort);
            m_sectionViewWithVideoGroup.ViewBox = new Rect2ConstData(viewBox);

            if (updateVideoNodeRect)
            {
                m_videoNode.DestRect = new Rect2ConstData(viewBox);
            }

            return viewBox;
        }

        /// <summary>
        /// Refreshes the frame rate and orientation from media properties; the cues are not
        /// recomputed until UpdateVideoNodeTimeRange runs, which then uses the new rate.
        /// </summary>
        public void UpdateFrameRateAndOrientation()
        {
            MediaProperties mediaProperties = m_sectionView.MediaProperties;
            m_videoNode.FrameRateNumerator = mediaProperties.FrameRateNumerator;
            m_videoNode.FrameRateDenominator = mediaProperties.FrameRateDenominator;
            VideoOrientationEnum videoOrientation = VideoOrientation.GetVideoOrientationFromTransformedSize(mediaProperties.Width, mediaProperties.Height);
            m_videoNode.VideoOrientation = VideoOrientation.Convert(videoOrientation); // the transformed size take the orentation into account
        }

        /// <summary>
        /// Repoints the scene proxy at the view's current document, carrying over the previous
        /// node's visibility. A null document leaves the proxy pointing at null.
        /// </summary>
        public void UpdateDrawingDocument()
        {
            INode oldNode = m_sceneProxyNode.Node;
            IDocument doc = m_sectionView.DrawingDocument;
            m_sceneProxyNode.Node = doc;

            if (oldNode != null && doc != null)
            {
                doc.IsVisible = oldNode.IsVisible;
            }
        }

        /// <summary>
        /// Same box choice as UpdateSceneFrame without the force option, but it writes nothing back
        /// to the document or the nodes.
        /// </summary>
        public Rect2 GetViewBox()
        {
            IDocument doc = m_sectionView.DrawingDocument;
            Rect2 viewBox = new Rect2(false); // invalid;
            if (doc != null)
            {
                viewBox = doc.ViewBox;
            }

            if (!viewBox.IsValid)
            {
                viewBox = ViewBoxHelper.ComputeViewBoxFromMediaProperties(m_sectionView.MediaProperties);
            }

            return viewBox;
        }
        #endregion
    }
}
