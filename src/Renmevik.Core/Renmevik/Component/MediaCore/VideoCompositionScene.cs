/*
 * Concrete section that keeps its per-view composition objects (the inherited map keyed by view
 * index) in step with timeline edits and frame refreshes. AddDuration lengthens the section's cue
 * out, the inherited end, every view and the outer section view list group. Shift moves only the
 * inherited start/end and that outer group, because every node inside a view is timed from 0
 * relative to the group. Frame and document refreshes are forwarded to each view. The default
 * view's result is cached in the inherited default view box. AddDuration and Shift need
 * CreateSectionViewListGroup to have run first, since both dereference the group.
 */
using System.Collections.Generic;
using Renmevik.Model.Presenter;
using Renmevik.Model.Drawing;
using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
    public class VideoCompositionScene : VideoCompositionSection
    {
        IPresenterItemSection m_scene;

        public VideoCompositionScene(IPresenterItemSection scene, int sectionIndex, int recordingSectionIndex, TempNodeFlags tempFlags)
            : base(scene, sectionIndex, recordingSectionIndex, tempFlags)
        {
            m_scene = scene;
        }

        /// <summary>
        /// Returns null until a view with index DefaultViewIndex has been added to the map, for
        /// example before AddOrUpdateVideoCompositionSectionViews has run.
        /// </summary>
        public string DefaultVideoNodeId
        {
            get
            {
                VideoCompositionSectionView videoCompositionSectionView = null;
                if (m_videoCompositionSectionViewMap.TryGetValue(DefaultViewIndex, out videoCompositionSectionView))
                {
                    return videoCompositionSectionView.VideoNodeId;
                }
                else
                {
                    return null;
                }
            }
        }

        #region Method for changing the timeline

        /// <summary>
        /// Only end-side values grow. Example: with delta 1000, section CueOut, m_end, every view's
        /// frame/video/proxy/sector-list End and the group End each gain 1000, while every start
        /// stays put, so the section gets longer by 1000.
        /// </summary>
        public override void AddDuration(long deltaDuration)
        {
            m_section.CueOut += deltaDuration;
            m_end += deltaDuration;

            // update all the proxy node timeline
            foreach (KeyValuePair<int, VideoCompositionSectionView> videoCompositionSectionViewEntry in m_videoCompositionSectionViewMap)
            {
                int viewIndex = videoCompositionSectionViewEntry.Key;
                VideoCompositionSectionView videoCompositionSectionView = videoCompositionSectionViewEntry.Value;

                videoCompositionSectionView.AddDuration(deltaDuration);
            }

            Group sectionViewListGroup = m_sectionViewListGroup;
            sectionViewListGroup.End += deltaDuration;
        }

        /// <summary>
        /// The start and end move by the same delta, so the duration is unchanged. The section's
        /// cue points and the views' inner nodes are left alone, because the views sit at 0 inside
        /// the group and move with it.
        /// </summary>
        public override void Shift(long delta)
        {
            m_start += delta;
            m_end += delta;

            Group sectionViewListGroup = m_sectionViewListGroup;
            sectionViewListGroup.Start += delta;
            sectionViewListGroup.End += delta;
        }

        #endregion

        #region Setting up video player

        /// <summary>
        /// Put the current scene in the Fit/Fill format in scene
        /// </summary>
        /// <param name="viewBoxManager"></param>
        public override Rect2 UpdateSceneFrame(IViewBoxManager viewBoxManager, bool forceUpdateSceneViewBox, bool updateVideoNodeRect)
        {
            // Every view recomputes its frame, but only the result for DefaultViewIndex is kept.
            // If no such view exists, the previously cached box is returned; it is initially
            // Rect2.Invalid().
            foreach(KeyValuePair<int, VideoCompositionSectionView> videoCompositionSectionViewEntry in m_videoCompositionSectionViewMap)
            {
                int viewIndex = videoCompositionSectionViewEntry.Key;
                Rect2 viewBox = videoCompositionSectionViewEntry.Value.UpdateSceneFrame(viewBoxManager, forceUpdateSceneViewBox, updateVideoNodeRect);
                if (viewIndex == DefaultViewIndex)
                {
                    m_defaultViewBox = viewBox;
                }
            }

            return m_defaultViewBox;
        }

        public override void UpdateFrameRateAndOrientation()
        {
            foreach (KeyValuePair<int, VideoCompositionSectionView> videoCompositionSectionViewEntry in m_videoCompositionSectionViewMap)
            {
                int viewIndex = videoCompositionSectionViewEntry.Key;
                videoCompositionSectionViewEntry.Value.UpdateFrameRateAndOrientation();
            }
        }

        /// <summary>
        /// An index with no created view is ignored without error.
        /// </summary>
        public override void UpdateViewDrawingDocument(int viewIndex)
        {
            VideoCompositionSectionView videoCompositionSectionView = null;
            if (m_videoCompositionSectionViewMap.TryGetValue(viewIndex, out videoCompositionSectionView))
            {
                videoCompositionSectionView.UpdateDrawingDocument();
            }
        }

        /// <summary>
        /// Unlike the single-view version, this walks every created view; view indexes the section
        /// has but that were never added to the map are not touched.
        /// </summary>
        public override void UpdateAllViewDrawingDocuments()
        {
            foreach (KeyValuePair<int, VideoCompositionSectionView> videoCompositionSectionViewEntry in m_videoCompositionSectionViewMap)
            {
                int viewIndex = videoCompositionSectionViewEntry.Key;
                videoCompositionSectionViewEntry.Value.UpdateDrawingDocument();
            }
        }

        #endregion
    }
}
