/*
 * Abstract base for one presenter section laid out on the drawing timeline: a group node spanning
 * start to end holds one frame per section view, and the per-view composition objects are kept in
 * a map keyed by view index. Callers set Start/End, then CreateSectionViewListGroup, then
 * AddOrUpdateVideoCompositionSectionViews, which builds each view and adds its frame to the group.
 * Sector methods then add, remove or move sector proxies in each view's sector list group. The
 * class also keeps optional play and stepping ranges, intersected with the section's own cues. It
 * tracks which single view is enabled and keeps the last configuration so it can be reapplied.
 * Subclasses supply timeline edits and frame/document refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Renmevik.Model.Presenter;
using Renmevik.Model.Drawing;
using Document = Renmevik.Model.Drawing.Document;
using Renmevik.Model.Data;
using Renmevik.Component.Media;
using Renmevik.Math;
using Renmevik.Model.Session;
using Renmevik.Library.Base;
using Renmevik.Common;

namespace Renmevik.Component.MediaCore
{
    public abstract class VideoCompositionSection
    {
        /// <summary>
        /// View box of the view at DefaultViewIndex, set when that view is created or its frame
        /// refreshed; it stays invalid if no such view exists.
        /// </summary>
        protected Rect2 m_defaultViewBox = Rect2.Invalid();

        #region Members

        protected IPresenterItemSection m_section = null;

        protected int m_sectionIndex = -1;
        protected int m_recordingSectionIndex = -1;

        protected TempNodeFlags m_tempFlags = TempNodeFlags.None;

        /// <summary>
        /// One entry per view index, added by AddOrUpdateVideoCompositionSectionViews; the sector
        /// and view-configuration methods act only on views present here.
        /// </summary>
        protected Dictionary<int, VideoCompositionSectionView> m_videoCompositionSectionViewMap;

        protected Group m_sectionViewListGroup = null;
        // section start/end

        protected long m_videoDuration = 0;
        /// <summary>
        /// MinValue/MaxValue mean "not set": with them, the Max/Min in CueIn and CueOut fall back
        /// to the section's own cues.
        /// </summary>
        protected long m_cueIn = Int64.MinValue;
        protected long m_cueOut = Int64.MaxValue;
        protected long m_steppingCueIn = Int64.MinValue;
        protected long m_steppingCueOut = Int64.MaxValue;

        protected long m_start = 0;
        protected long m_end = 0;

        /// <summary>
        /// Mutable static field, so assigning it changes the default view index for every section
        /// at once.
        /// </summary>
        public static int DefaultViewIndex = 0;

        /// <summary>
        /// Clone of the last configuration that was fully applied; stays null while
        /// SetViewConfiguration has only taken an early return.
        /// </summary>
        ViewConfiguration m_viewConfiguration = null;

        #endregion

        #region constructor

        /// <summary>
        /// Start, end and the section view list group are left at 0/null here; the caller must set
        /// Start/End and call CreateSectionViewListGroup before views are added.
        /// </summary>
        public VideoCompositionSection(IPresenterItemSection section, int sectionIndex, int recordingSectionIndex, TempNodeFlags tempFlags)
        {
            m_section = section;

            m_sectionIndex = sectionIndex;
            m_recordingSectionIndex = recordingSectionIndex;

            m_tempFlags = tempFlags;

            // cue in/out
            m_videoDuration = 0;
            m_cueIn = Int64.MinValue;
            m_cueOut = Int64.MaxValue;
            m_steppingCueIn = Int64.MinValue;
            m_steppingCueOut = Int64.MaxValue;

            m_videoCompositionSectionViewMap = new Dictionary<int, VideoCompositionSectionView>();
        }
        #endregion

        #region Media editing methods which need to be overridden

        public abstract void AddDuration(long deltaDuration);
        public abstract void Shift(long delta);

        #endregion

        public IPresenterItemSection Section
        {
            get
            {
                return m_section;
            }
        }

        #region Drawing node properties
        public Group SectionViewListGroup
        {
            get { return m_sectionViewListGroup; }
            set { m_sectionViewListGroup = value; }
        }
        #endregion

        #region Extract/playback limitation via cue in/out
        /// <summary>
        /// Set play range on section.
        /// Because this Scene can have a different cueIn/cueOut, both are updated through this call.
        /// Effective new play range is intersection of the Scene's cueIn/cueOut and the section's play range
        /// </summary>
        /// <param name="cueIn"></param>
        /// <param name="cueOut"></param>
        public void SetPlayRange(long cueIn, long cueOut)
        {
            // Values are stored unchecked; the effective range comes from CueIn/CueOut. Example:
            // section cues 1000..9000 and SetPlayRange(2000, 12000) give CueIn 2000 and CueOut
            // 9000.
            m_cueIn = cueIn;
            m_cueOut = cueOut;
        }

        /// <summary>
        /// Restoring the sentinels makes IsPlayRangeValid false and lets CueIn/CueOut follow the
        /// section again.
        /// </summary>
        public void ResetPlayRange()
        {
            m_cueIn = Int64.MinValue;
            m_cueOut = Int64.MaxValue;
        }

        /// <summary>
        /// Independent of the play range but intersected with the section's cues in the same way.
        /// </summary>
        public void SetSteppingRange(long cueIn, long cueOut)
        {
            m_steppingCueIn = cueIn;
            m_steppingCueOut = cueOut;
        }

        public void ResetSteppingRange()
        {
            m_steppingCueIn = Int64.MinValue;
            m_steppingCueOut = Int64.MaxValue;
        }

        public long CueIn
        {
            // Because this scene can have a smaller cueIn/cueOut than its section,
            // we use both to compute the effective extraction limits.
            get { return System.Math.Max(m_section.CueIn, m_cueIn); }
        }

        public long CueOut
        {
            // Because this scene can have a smaller cueIn/cueOut than its section,
            // we use both to compute the effective extraction limits.
            get { return System.Math.Min(m_section.CueOut, m_cueOut); }
        }

        /// <summary>
        /// Both ends must differ from their sentinels. SetPlayRange(Int64.MinValue, 5000) counts as
        /// invalid even though CueOut still yields min(section cue out, 5000).
        /// </summary>
        public bool IsPlayRangeValid
        {
            get
            {
                return m_cueIn != Int64.MinValue && m_cueOut != Int64.MaxValue;
            }
        }

        public long SteppingCueIn
        {
            // Because this scene can have a smaller cueIn/cueOut than its section,
            // we use both to compute the effective extraction limits.
            get { return System.Math.Max(m_section.CueIn, m_steppingCueIn); }
        }

        public long SteppingCueOut
        {
            // Because this scene can have a smaller cueIn/cueOut than its section,
            // we use both to compute the effective extraction limits.
            get { return System.Math.Min(m_section.CueOut, m_steppingCueOut); }
        }

        public bool IsSteppingRangeValid
        {
            get
            {
                return m_steppingCueIn != Int64.MinValue && m_steppingCueOut != Int64.MaxValue;
            }
        }
        #endregion

        /// <summary>
        /// Because the interval passed is the section's own cues, neither narrowing branch in
        /// ClipInterval can fire; this only validates the cues and then runs ClipSectors.
        /// </summary>
        protected void ClipSegments()
        {
            ClipInterval(m_section.CueIn, m_section.CueOut);
        }

        /// <summary>
        /// Throws if the interval is empty or reversed, or if the section's own cues are. Otherwise
        /// it only narrows the section's cues, never widens them. Example: cues 1000..9000 clipped
        /// to 2000..12000 become 2000..9000, after which the section clips its sectors.
        /// </summary>
        protected void ClipInterval(long pos0, long pos1)
        {
            // dbg: check input
            if (pos0 >= pos1 || m_section.CueIn >= m_section.CueOut)
            {
                throw new Exception("VideoPlayerSection.ClipInterval(): invalid bounds/cues");
            }

            // change the section itself
            if (m_section.CueIn < pos0)
            {
                m_section.SetClippedCueIn(pos0);
            }

            if (m_section.CueOut > pos1)
            {
                m_section.SetClippedCueOut(pos1);
            }

            // let the qtscene clipper deal with the segments
            m_section.ClipSectors();
        }

        #region times
        public long Start
        {
            get { return m_start; }
            set { m_start = value; }
        }

        public long End
        {
            get { return m_end; }
            set { m_end = value; }
        }
        #endregion

        #region Initialization of player
        /// <summary>
        /// Copies m_start/m_end at call time; later Start/End assignments do not reach the group,
        /// only the subclass's AddDuration/Shift adjust it. Calling it again replaces the group
        /// without carrying over children.
        /// </summary>
        public void CreateSectionViewListGroup()
        {
            Group sectionViewListGroup = new Group();
            sectionViewListGroup.TempName = String.Format("sectionViewListGroup_{0}", m_sectionIndex);
            sectionViewListGroup.Start = m_start;
            sectionViewListGroup.End = m_end;
            m_sectionViewListGroup = sectionViewListGroup;
        }
        #endregion

        #region Setting up video player

        public abstract Rect2 UpdateSceneFrame(IViewBoxManager viewBoxManager, bool forceUpdateSceneViewBox, bool updateVideoNodeRect);

        public abstract void UpdateFrameRateAndOrientation();

        public abstract void UpdateViewDrawingDocument(int viewIndex);

        public abstract void UpdateAllViewDrawingDocuments();

        #endregion

        #region mancanti

        /// <summary>
        /// Returns the cached default box untouched when the section has no view map. A new view
        /// gets a frame spanning 0..(end - start), relative to the group. Example: start 5000, end
        /// 8000 gives 0..3000. An existing view only has its video cues re-rounded. Views already
        /// in the map but no longer in the section's map are kept. New views need the section view
        /// list group to exist.
        /// </summary>
        public Rect2 AddOrUpdateVideoCompositionSectionViews(IViewBoxManager viewBoxManager)
        {
            SectionViewMap sectionViewMap = m_section.SectionViewMap;
            if (sectionViewMap == null)
            {
                return m_defaultViewBox;
            }

            foreach (KeyValuePair<int, SectionView> sectionViewMapEntry in sectionViewMap)
            {
                int viewIndex = sectionViewMapEntry.Key;
                SectionView sectionView = sectionViewMapEntry.Value;

                long sceneStart = 0;
                long sceneEnd = m_end - m_start;

                VideoCompositionSectionView videoCompositionSectionView = null;
                if (!m_videoCompositionSectionViewMap.TryGetValue(viewIndex, out videoCompositionSectionView))
                {
                        videoCompositionSectionView = new VideoCompositionSectionView(sectionView);
                        Rect2 viewBox = videoCompositionSectionView.CreateSectionViewWithVideoGroup(m_sectionIndex, viewIndex, sceneStart, sceneEnd, 
                                m_tempFlags, m_recordingSectionIndex, viewBoxManager);

                        m_sectionViewListGroup.AddChild(videoCompositionSectionView.SectionViewWithVideoGroup);
                        m_videoCompositionSectionViewMap.Add(viewIndex, videoCompositionSectionView);

                        if (viewIndex == DefaultViewIndex)
                        {
                            m_defaultViewBox = viewBox;
                        }
                }
                else
                {
                    videoCompositionSectionView.UpdateVideoNodeTimeRange();
                }
            }

            return m_defaultViewBox;
        }

        /// <summary>
        /// The sector proxy is attached only when the sector's create/update call returns true and
        /// the view already exists here; otherwise nothing is added to the view.
        /// </summary>
        public void AddOrUpdateVideoCompositionSectorView(VideoCompositionSector vcSector, int viewIndex)
        {
            // update the sector at that index
            if(vcSector.CreateOrUpdateVideoCompositionSectorView(viewIndex))
            {
                // add the segment to that view
                VideoCompositionSectionView videoCompositionSectionView = null;
                if (m_videoCompositionSectionViewMap.TryGetValue(viewIndex, out videoCompositionSectionView))
                {
                    IProxyNode sectorProxyNode = vcSector.GetSectorProxyNode(viewIndex);
                    if (sectorProxyNode != null)
                    {
                        videoCompositionSectionView.SectorListGroup.AddChild(sectorProxyNode);
                    }
                }
            }
        }

        /// <summary>
        /// Attaches the sector's proxy in every created view; views for which the sector returns no
        /// proxy are skipped.
        /// </summary>
        public void AddSector(VideoCompositionSector vcSector)
        {
            // update all the view that this section has
            foreach (KeyValuePair<int, VideoCompositionSectionView> videoCompositionSectionViewEntry in m_videoCompositionSectionViewMap)
            {
                int viewIndex = videoCompositionSectionViewEntry.Key;
                VideoCompositionSectionView videoCompositionSectionView = videoCompositionSectionViewEntry.Value;
                IProxyNode sectorProxyNode = vcSector.GetSectorProxyNode(viewIndex);
                if (sectorProxyNode != null)
                {
                    videoCompositionSectionView.SectorListGroup.AddChild(sectorProxyNode);
                }
            }
        }

        /// <summary>
        /// Mirror of AddSector: detaches the sector's proxy from every created view that has one.
        /// </summary>
        public void RemoveSector(VideoCompositionSector vcSector)
        {
            // update all the view that this section has
            foreach (KeyValuePair<int, VideoCompositionSectionView> videoCompositionSectionViewEntry in m_videoCompositionSectionViewMap)
            {
                int viewIndex = videoCompositionSectionViewEntry.Key;
                VideoCompositionSectionView videoCompositionSectionView = videoCompositionSectionViewEntry.Value;
                IProxyNode sectorProxyNode = vcSector.GetSectorProxyNode(viewIndex);
                if (sectorProxyNode != null)
                {
                    videoCompositionSectionView.SectorListGroup.RemoveChild(sectorProxyNode);
                }
            }
        }

        /// <summary>
        /// The same child position is used in every view's sector list group.
        /// </summary>
        public void MoveSector(VideoCompositionSector vcSector, int newIndex)
        {
            // update all the view that this section has
            foreach (KeyValuePair<int, VideoCompositionSectionView> videoCompositionSectionViewEntry in m_videoCompositionSectionViewMap)
            {
                int viewIndex = videoCompositionSectionViewEntry.Key;
                VideoCompositionSectionView videoCompositionSectionView = videoCompositionSectionViewEntry.Value;
                IProxyNode sectorProxyNode = vcSector.GetSectorProxyNode(viewIndex);
                if (sectorProxyNode != null)
                {
                    videoCompositionSectionView.SectorListGroup.MoveChild(sectorProxyNode, newIndex);
                }
            }
        }

        /// <summary>
        /// Reapplies the stored configuration, for example after more views were created, so the
        /// new views get the same enabled/visible state; does nothing if none was ever stored.
        /// </summary>
        public void ApplyLastViewConfiguration()
        {
            if (m_viewConfiguration != null)
            {
                SetViewConfiguration(m_viewConfiguration);
            }
        }

        /// <summary>
        /// Normally enables and shows only the requested view and disables and hides the rest; a
        /// requested index with no view, without the keep flag, disables every view. With the keep
        /// flag and a missing index: views {0,1}, request 2, fallback 0. If view 0 or 1 is already
        /// enabled, nothing changes; otherwise view 0 is enabled.
        /// </summary>
        public void SetViewConfiguration(ViewConfiguration viewConfiguration)
        {
            int viewIndexToEnable = viewConfiguration.EnabledViewIndex;

            if (viewConfiguration.KeepCurrentViewEnabledIfNewViewIndexIsInvalid && !m_videoCompositionSectionViewMap.ContainsKey(viewIndexToEnable))
            {
                // A negative fallback leaves every view as it is, and the configuration is not
                // remembered.
                if (viewConfiguration.FallbackViewIndex < 0)
                {
                    return;
                }
                bool isAnyViewEnabled = false;
                foreach (KeyValuePair<int, VideoCompositionSectionView> videoCompositionSectionViewEntry in m_videoCompositionSectionViewMap)
                {
                    if (videoCompositionSectionViewEntry.Value.VideoNode.IsEnabled)
                    {
                        isAnyViewEnabled = true;
                        break;
                    }
                }
                if (isAnyViewEnabled)
                {
                    return;
                }
                viewIndexToEnable = viewConfiguration.FallbackViewIndex;
            }

            // update all the view that this section has
            foreach (KeyValuePair<int, VideoCompositionSectionView> videoCompositionSectionViewEntry in m_videoCompositionSectionViewMap)
            {
                int viewIndex = videoCompositionSectionViewEntry.Key;
                VideoCompositionSectionView videoCompositionSectionView = videoCompositionSectionViewEntry.Value;
                if (viewIndex == viewIndexToEnable)
                {
                    videoCompositionSectionView.VideoNode.IsEnabled = true;
                    videoCompositionSectionView.SectionViewWithVideoGroup.IsVisible = true;
                }
                else
                {
                    videoCompositionSectionView.VideoNode.IsEnabled = false;
                    videoCompositionSectionView.SectionViewWithVideoGroup.IsVisible = false;
                }
            }

            // A clone is kept rather than the caller's instance, and only when the loop above has
            // run.
            m_viewConfiguration = viewConfiguration.Clone();
        }

        /// <summary>
        /// Returns the first enabled view in dictionary enumeration order, or -1 when there are no
        /// views or none is enabled.
        /// </summary>
        public int GetEnabledSectionViewIndex()
        {
            // update all the view that this section has
            foreach (KeyValuePair<int, VideoCompositionSectionView> videoCompositionSectionViewEntry in m_videoCompositionSectionViewMap)
            {
                int viewIndex = videoCompositionSectionViewEntry.Key;
                VideoCompositionSectionView videoCompositionSectionView = videoCompositionSectionViewEntry.Value;
                if (videoCompositionSectionView.VideoNode.IsEnabled)
                {
                    return viewIndex;
                }
            }

            return -1;
        }

        /// <summary>
        /// Builds a new document with the view's box, falling back to one derived from media
        /// properties. It holds a clone of the view's video node, forced visible and enabled
        /// whatever the current view selection. It also holds a clone of the sector's per-view
        /// drawing document, wrapped in a proxy timed to the sector's CueIn..CueOut. Returns null
        /// if the view is missing or has no video node yet.
        /// </summary>
        public IDocument GetCompositionDrawingDocument(IPresenterItemSector sector, int viewIndex)
        {
            VideoCompositionSectionView videoCompositionSectionView = null;
            if (!m_videoCompositionSectionViewMap.TryGetValue(viewIndex, out videoCompositionSectionView))
            {
                return null;
            }

            if (videoCompositionSectionView.VideoNode == null)
            {
                return null;
            }

            // the main frame
            Rect2 viewBox = videoCompositionSectionView.GetViewBox();
            IDocument compositionDocument = new Document();

            // the composition enabled video node
            // clone and force it to be enabled
            IVideoNode compositionVideoNode = videoCompositionSectionView.VideoNode.Clone() as IVideoNode;
            compositionVideoNode.IsVisible = true;
            compositionVideoNode.IsEnabled = true;

            compositionDocument.ViewBox = viewBox;

            compositionDocument.AddChild(compositionVideoNode);

            // the composition scene drawing document
            IDocument sceneDocument = sector.GetViewDrawingDocument(viewIndex);
            // When the sector has no drawing document for this view, the result holds only the
            // video node.
            if (sceneDocument != null)
            {
                IDocument sceneCompositionDocument = sceneDocument.Clone() as IDocument;
                sceneCompositionDocument.IsVisible = true;

                IProxyNode sceneCompositionProxyNode = new ProxyNode(sceneCompositionDocument);
                sceneCompositionProxyNode.Start = sector.CueIn;
                sceneCompositionProxyNode.End = sector.CueOut;

                compositionDocument.AddChild(sceneCompositionProxyNode);
            }

            return compositionDocument;
        }
        #endregion
    }
}
