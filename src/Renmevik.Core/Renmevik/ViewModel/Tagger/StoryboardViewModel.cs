/*
 * Builds a storyboard document for a video player: a container match whose drawing document holds
 * a single storyboard node, with storyboard items and stillshot sectors added under it.
 * Constructing the view model calls ClearDocument, so a fresh container and storyboard exist
 * before any other call. The public add, remove, move and stillshot methods pass the current
 * container to private helpers that edit the drawing tree and the container's scenes and segments,
 * and only the add and remove item calls then move the player's section navigation. Activate,
 * OpenDocument and ClearDocument hand the storyboard to the player in still mode while the view
 * model is active. Static counters shared by all instances supply the ids and names of created
 * matches, scenes and segments.
 */
using System;

using Renmevik.Model.Drawing;
using Renmevik.ViewModel.Media;

using IScene = Renmevik.Model.Presenter.IPresenterItemScene;
using ISegment = Renmevik.Model.Presenter.IPresenterItemSegment;
using ISector = Renmevik.Model.Presenter.IPresenterItemSector;
using ISection = Renmevik.Model.Presenter.IPresenterItemSection;

namespace Renmevik.ViewModel.Tagger
{
    ///////////////////////////////////////////////////////////////
    /// class StoryboardViewModel : a minimalistic implementation of IStoryboardViewModel
    public class StoryboardViewModel : Renmevik.Common.DisposableObject, IStoryboardViewModel
    {
        ///////////////////////////////////////////////////////////
        /// Creates a new document view model and attaches it to the given media controller.
        public StoryboardViewModel(Renmevik.ViewModel.Media.IVideoPlayerViewModel videoPlayerViewModel, Renmevik.Model.Presenter.IPresenterContext presenterContext)
        {
            // Both references are stored before ClearDocument runs, because ClearDocument reads
            // the presenter context to reach the item factory and reads m_isActive to decide
            // whether to open the player.
            m_videoPlayerViewModel = videoPlayerViewModel;
            m_presenterContext = presenterContext;
            m_isActive = false;

            // Leaves the view model with a non-null container and storyboard from the start, so
            // CanActivate and Activate find a storyboard even if no document was opened or loaded.
            ClearDocument();
        }

        #region DisposableObject

        ///////////////////////////////////////////////////////////
        /// Clean up any resources being used.
        protected override void DisposeDerived() 
        {
        }

        #endregion

        #region IPresentationDocument

        /// <summary>
        /// The match that owns the storyboard; it is replaced by OpenDocument, LoadDocument and
        /// ClearDocument.
        /// </summary>
        public Renmevik.Model.Presenter.IPresenterItemMatch Container { get { return m_storyboardContainer; } }

        /// <summary>
        /// The storyboard built by the factory from the current container; it is rebuilt whenever
        /// the container is replaced.
        /// </summary>
        public Renmevik.Model.Presenter.IStoryboard Storyboard { get { return m_storyboard; } }

        ///////////////////////////////////////////////////////////
        /// IPresentationDocumentViewModel API

        ///////////////////////////////////////////////////////////
        /// activate/deactivate behavior
        public void Activate(bool activate)
        {
            // Repeating the current state does nothing, so the player is not reopened or closed
            // twice.
            if (activate == m_isActive)
                return;

            m_isActive = activate;

            // Activating opens the storyboard in still mode; deactivating, or activating while no
            // storyboard exists, closes the player's document instead.
            if (m_isActive == true && m_storyboard != null)
            {
                m_videoPlayerViewModel.OpenDocument(m_storyboard, m_storyboard.ContentReference, PlayModeEnum.Still);
            }
            else
            {
                m_videoPlayerViewModel.CloseDocument();
            }
        }

        ///////////////////////////////////////////////////////////
        /// Indicates whether the view model can be activated.
        /// The view model can only be activated when it contains items.
        public bool CanActivate
        {
            get
            {
                // True only when inactive and the storyboard has at least one child, so an empty
                // storyboard or an already active view model cannot be activated again.
                return m_isActive == false && m_storyboard != null && m_storyboard.GetChildCount() > 0;
            }
        }

        ///////////////////////////////////////////////////////////
        /// Open a session.
        public void OpenDocument(Renmevik.Model.Presenter.IPresenterItemMatch container)
        {
            m_storyboardContainer = container;
            // The storyboard is rebuilt from the new container so that Storyboard always matches
            // Container.
            Renmevik.Model.Presenter.IPresenterItemFactory factory = m_presenterContext.GlobalCacheManager.PresenterItemFactory;
            m_storyboard = factory.CreateStoryboard(m_storyboardContainer, true);

            // An inactive view model only swaps its fields; the player picks the storyboard up at
            // the next Activate(true).
            if (m_isActive == true)
            {
                m_videoPlayerViewModel.OpenDocument(m_storyboard, m_storyboard.ContentReference, PlayModeEnum.Still);
            }
        }

        ///////////////////////////////////////////////////////////
        /// Load the presentation document from a file.
        public void LoadDocument(string filename)
        {
            // The loaded match goes through OpenDocument, so loading also rebuilds the storyboard
            // and refreshes an active player.
            Renmevik.Model.Presenter.IPresenterItemMatch container = m_presenterContext.GlobalCacheManager.PresenterItemFactory.LoadMatch(filename, m_createExtension);
            OpenDocument(container);
        }

        ///////////////////////////////////////////////////////////
        /// Save a document under a new filename.
        public void SaveDocument(string filename)
        {
            // A null filename keeps the current ExternalSerialization, which for a cleared
            // document is the name CreateContainer set from the match uuid.
            if (filename != null)
                m_storyboardContainer.ExternalSerialization = filename;

            // The match properties are written back to the store.
            m_storyboardContainer.UpdateDB(Renmevik.Model.Presenter.PresenterItemPropertyEnum.MatchAll);
        }

        #endregion

        #region StoryboardViewModel methods

        ///////////////////////////////////////////////////////////
        /// Clear the document.
        public void ClearDocument()
        {
            // create a new container
            m_storyboardContainer = CreateContainer();
            // Same storyboard rebuild as OpenDocument, but on a newly created temporary container
            // instead of a given one.
            Renmevik.Model.Presenter.IPresenterItemFactory factory = m_presenterContext.GlobalCacheManager.PresenterItemFactory;
            m_storyboard = factory.CreateStoryboard(m_storyboardContainer, true);

            if (m_isActive == true)
            {
                m_videoPlayerViewModel.OpenDocument(m_storyboard, m_storyboard.ContentReference, PlayModeEnum.Still);
            }
        }

        ///////////////////////////////////////////////////////////
        /// Add a storyboard item.
        public void AddStoryboardItem(Renmevik.Model.Presenter.IPresenterItem presenterItem)
        {
            
            // The private overload appends the item at the end of the storyboard node, so the new
            // item is expected to be the last section the player's navigation reports.
            AddStoryboardItem(m_storyboardContainer, presenterItem);
            
            // if active, go to the newly added item
            if (m_isActive == true)
            {
                Renmevik.Component.Media.ISectionNavigation nav = m_videoPlayerViewModel.VideoPlayerInterfaceProvider.SectionNavigation;
                // With, say, three sections after the add, GetSection(2) is the new item; if the
                // section is not a storyboard item the position is left alone but the video is
                // still repainted.
                int nSection = nav.GetSectionCount();
                Renmevik.Model.Presenter.IStoryboardItem storyboardItem = nav.GetSection(nSection-1) as Renmevik.Model.Presenter.IStoryboardItem;
                if (storyboardItem != null)
                    nav.GotoSection(storyboardItem, false, Renmevik.Component.Media.PositioningMode.Begin);
                m_videoPlayerViewModel.RepaintVideo();
            }
            
        }

        ///////////////////////////////////////////////////////////
        /// Remove a storyboard item.
        public void RemoveStoryboardItem(int index)
        {

            // Throws before any navigation happens when the index is outside the storyboard node's
            // children.
            RemoveStoryboardItem(m_storyboardContainer, index);

            // if active, go to the item at the same index (or the first item if the last one was removed)
            if (m_isActive == true)
            {
                Renmevik.Component.Media.ISectionNavigation nav = m_videoPlayerViewModel.VideoPlayerInterfaceProvider.SectionNavigation;
                int nSection = nav.GetSectionCount();
                // The section that followed the removed one now sits at the same index; if the
                // last item was removed the index equals the new count and wraps to 0, e.g.
                // removing index 2 of 3 leaves 2 sections and jumps to section 0.
                if (index == nSection)
                    index = 0;
                Renmevik.Model.Presenter.IStoryboardItem storyboardItem = nav.GetSection(index) as Renmevik.Model.Presenter.IStoryboardItem;
                if (storyboardItem != null)
                    nav.GotoSection(storyboardItem, false, Renmevik.Component.Media.PositioningMode.Begin);
                m_videoPlayerViewModel.RepaintVideo();
            }
        }

        ///////////////////////////////////////////////////////////
        /// Move a storyboard item.
        public void MoveStoryboardItem(int oldIndex, int newIndex)
        {
            // Only the drawing tree is reordered; unlike add and remove, the player's current
            // section and picture are not refreshed here.
            MoveStoryboardItem(m_storyboardContainer, oldIndex, newIndex);
        }
        #endregion

        #region IStillshotManager

        ///////////////////////////////////////////////////////////
        /// Add a stillshot.
        public void AddStillshot(long composerPosition)
        {
            // The stillshot is placed inside whichever storyboard item covers the given composer
            // position; a position outside all items throws.
            AddStillshot(m_storyboardContainer, composerPosition);
        }

        ///////////////////////////////////////////////////////////
        /// Remove a stillshot.
        public void RemoveStillshot(Renmevik.Model.Presenter.IPresenterItemSector sector)
        {
            // Removes both the sector node and its segment, then clears the player's special
            // sector.
            RemoveStillshot(m_storyboardContainer, sector);
        }
        
        #endregion

        #region Container methods
        ///////////////////////////////////////////////////////////
        /// Create a new, minimal container.
        private Renmevik.Model.Presenter.IPresenterItemMatch CreateContainer()
        {
            // Every created container is a temporary match flagged as a storyboard container.
            Renmevik.Model.Presenter.IPresenterItemFactory factory = m_presenterContext.GlobalCacheManager.PresenterItemFactory;
            Renmevik.Model.Presenter.IPresenterItemMatch container = factory.CreateTempMatch(m_createExtension);
            container.IsContainerForStoryboard = true;
            // The name and the serialization filename are set before the counter advances, so each
            // new container in the process gets the next number and a filename built from its own
            // match uuid.
            container.Name = "PresentationDocument_" + g_nextMatchId.ToString();
            container.ExternalSerialization = container.ContentReference.MatchUuid.ToString() + ".storyboard.dfp";
            ++g_nextMatchId;
            
            // The storyboard node starts empty with Start and End at 0, which makes the first
            // added item start at time 0.
            Renmevik.Model.Drawing.IStoryboard storyboardNode = new Renmevik.Model.Drawing.Storyboard();
            storyboardNode.Start = 0L;
            storyboardNode.End = 0L;

            Renmevik.Model.Drawing.IDocument drawingDocument = new Renmevik.Model.Drawing.Document();
            // Default view box of 100 by 56.25, a height 0.5625 of the width; the first storyboard
            // item later replaces it with a box computed from its media.
            drawingDocument.ViewBox = new Renmevik.Math.Rect2(0.0, 0.0, 100.0, 56.25);
            // The storyboard node must be child 0 of the drawing document, since every helper
            // below reads Children[0] and throws when it is not a storyboard.
            drawingDocument.AddChild(storyboardNode);
            container.DrawingDocument = drawingDocument;

            return container;
        }

        ///////////////////////////////////////////////////////////
        /// Find the container scene corresponding to a given filename.
        private Renmevik.Model.Presenter.IPresenterItemScene FindScene
        (
            Renmevik.Model.Presenter.IPresenterItemMatch container,
            string filename
        )
        {
            // Linear search by exact, case-sensitive string equality between the filename and each
            // scene's MediaPath; the first match wins and null means no scene matches.
            for (int i = 0; i < container.SceneList.Count; i++)
            {
                IScene scene = container.SceneList[i];
                string sceneFilename = scene.MediaPath;
                if (filename == sceneFilename)
                    return scene;
            }

            return null;
        }

        ///////////////////////////////////////////////////////////
        /// Add a storyboard item.
        private void AddStoryboardItem
        (
            Renmevik.Model.Presenter.IPresenterItemMatch container,
            Renmevik.Model.Presenter.IPresenterItem presenterItem
        )
        {
            // Only segments are supported; any other presenter item throws NotImplementedException
            // before anything is changed.
            ISegment segment = presenterItem as ISegment;
            if (presenterItem is ISegment == false)
                throw new NotImplementedException();

            Renmevik.Model.Presenter.IPresenterItemFactory factory = m_presenterContext.GlobalCacheManager.PresenterItemFactory;
            IScene segmentScene = segment.ParentScene;
            // The source scene's media properties feed the new scene's device track, its cue out
            // and the view box of the item.
            Renmevik.Library.Base.MediaProperties devideTrackMediaProperties = segmentScene.MediaProperties;

            // Scenes in the container are shared per preview path, so segments from the same
            // source media reuse one container scene instead of adding a scene per item.
            string filename = segmentScene.PDPreviewPath;
            IScene containerScene = FindScene(container, filename);
            if (containerScene == null)
            {
                // create a new scene
                containerScene = factory.CreateTempScene(m_createExtension);
                // A new container scene takes the next scene counter value for both its name and
                // the last part of its content reference, then the counter advances.
                containerScene.Name = "ContainerScene_" + g_nextSceneId.ToString();
                containerScene.ContentReference = new Renmevik.Library.Base.DCPReference(-1L, -1L, container.ContentReference.MatchId, g_nextSceneId);
                ++g_nextSceneId;
                container.AddScene(containerScene);

                // add the device track
                Uri uri = new Uri(filename, UriKind.Relative);
                // The device track added here is the one whose reference id the video item node
                // uses through DeviceTrackList[0].
                containerScene.AddDeviceTrack(uri, devideTrackMediaProperties);

                // The scene covers the whole media, from 0 to its duration, so any segment cue
                // range of that media fits inside it.
                containerScene.CueIn = 0L;
                containerScene.CueOut = devideTrackMediaProperties.Duration;
            }

            long startSegment = segment.CueIn;
            long endSegment = segment.CueOut;
            // Worked example: a segment with CueIn 100 and CueOut 400 gives a duration of 300.
            long durationSegment = endSegment - startSegment;

            Renmevik.Model.Drawing.IStoryboard storyboardNode = container.DrawingDocument.Children[0] as Renmevik.Model.Drawing.IStoryboard;
            if (storyboardNode == null)
                throw new Exception("PresentationDocumentViewModel.AddStillshot: container.DrawingDocument.Children[0] is not a Model.Drawing.IStoryboard");

            // The new item is placed at the storyboard node's current End; with End 500 and the
            // duration 300 above, the item spans 500 to 800 on the storyboard timeline.
            long startTime = storyboardNode.End;
            Renmevik.Model.Drawing.IStoryboardItem storyboardItemNode = new Renmevik.Model.Drawing.StoryboardItem();
            storyboardItemNode.Start = startTime;
            storyboardItemNode.End = storyboardItemNode.Start + durationSegment;

            Renmevik.Model.Drawing.IVideoItemNode videoItemNode = new Renmevik.Model.Drawing.VideoItemNode();
            videoItemNode.Start = 0L;
            // The video node's times are local to the item, running from 0 to the segment
            // duration.
            videoItemNode.End = durationSegment;

            // The view box is derived from the source media properties, not from the drawing
            // document's current box.
            Renmevik.Math.Rect2 viewBox = Renmevik.Model.Session.ViewBoxHelper.ComputeViewBoxFromMediaProperties(devideTrackMediaProperties);

            // is this the first item ?
            if (storyboardNode.ChildCount == 0)
            {
                // Only the first item sets the player's original view box and the document's view
                // box; later items keep them and are only fitted into the player's reference box.
                m_videoPlayerViewModel.ViewBoxManager.OriginalViewBox = viewBox;
                container.DrawingDocument.ViewBox = viewBox;
            }

            // The fit mode passed to ScaleToFit is true only when the player stretch mode is
            // Normal.
            bool photoStretchMode = (m_videoPlayerViewModel.ViewBoxManager.StretchMode == Renmevik.Component.Media.StretchMode.Normal);
            // The item's viewport is the media view box scaled to fit the player's ViewBox0, while
            // its own view box and both boxes of the video node keep the unscaled media box.
            Renmevik.Math.Rect2 viewPort = viewBox.ScaleToFit(m_videoPlayerViewModel.ViewBoxManager.ViewBox0, photoStretchMode);
            storyboardItemNode.ViewPort = new Renmevik.Model.Data.Rect2ConstData(viewPort);
            storyboardItemNode.ViewBox = new Renmevik.Model.Data.Rect2ConstData(viewBox);
            videoItemNode.ViewPort = new Renmevik.Model.Data.Rect2ConstData(viewBox);
            videoItemNode.ViewBox = new Renmevik.Model.Data.Rect2ConstData(viewBox);

            // A new container segment copies the source cue range and becomes a child of the
            // container scene, so it plays the same part of the same media.
            ISegment containerSegment = factory.CreateTempSegment(m_createExtension);
            containerSegment.CueIn = startSegment;
            containerSegment.CueOut = endSegment;
            containerScene.AddChild(containerSegment);

            // Links the drawing node back to the presenter model; AddStillshot later relies on
            // DrawingDocumentOwner being this segment.
            videoItemNode.ReferenceId = containerSegment.ReferenceId;
            videoItemNode.DeviceTrackReferenceId = containerScene.DeviceTrackList[0].ReferenceId;
            videoItemNode.DrawingDocumentOwner = containerSegment;

            // The video node is added first, so it is child 0 of the item, which AddStillshot
            // requires; stillshot sectors are added after it.
            storyboardItemNode.AddChild(videoItemNode);
            storyboardNode.AddChild(storyboardItemNode);


        }

        ///////////////////////////////////////////////////////////
        /// Remove a storyboard item.
        private void RemoveStoryboardItem
        (
            Renmevik.Model.Presenter.IPresenterItemMatch container,
            int index
        )
        {
            // Removing only detaches the item node from the drawing tree; its container segment
            // and scene stay in the container.
            Renmevik.Model.Drawing.IStoryboard storyboardNode = container.DrawingDocument.Children[0] as Renmevik.Model.Drawing.IStoryboard;
            if (storyboardNode == null)
                throw new Exception("PresentationDocumentViewModel.RemoveStoryboardItemPrivate: container.DrawingDocument.Children[0] is not a Model.Drawing.IStoryboard");

            // Index must be in the range 0 to ChildCount - 1; an empty storyboard therefore
            // rejects every index.
            if (index < 0 || index >= storyboardNode.ChildCount)
                throw new Exception("PresentationDocumentViewModel.RemoveStoryboardItemPrivate: invalid index");

            Renmevik.Model.Drawing.IStoryboardItem storyboardItemNode = storyboardNode.Children[index] as Renmevik.Model.Drawing.IStoryboardItem;

            if (storyboardItemNode == null)
                throw new Exception("PresentationDocumentViewModel.RemoveStoryboardItemPrivate: storyboardItemNode == null");

            storyboardNode.RemoveChild(storyboardItemNode);
        }

        ///////////////////////////////////////////////////////////
        /// Move a storyboard item.
        private void MoveStoryboardItem
        (
            Renmevik.Model.Presenter.IPresenterItemMatch container,
            int oldIndex,
            int newIndex
        )
        {
            // Both indices are checked against the current child count, so a move never targets a
            // slot past the last item.
            Renmevik.Model.Drawing.IStoryboard storyboardNode = container.DrawingDocument.Children[0] as Renmevik.Model.Drawing.IStoryboard;
            if (storyboardNode == null)
                throw new Exception("PresentationDocumentViewModel.MoveStoryboardItem: container.DrawingDocument.Children[0] is not a Model.Drawing.IStoryboard");

            if (oldIndex < 0 || oldIndex >= storyboardNode.ChildCount)
                throw new Exception("PresentationDocumentViewModel.MoveStoryboardItem: invalid oldIndex");

            if (newIndex < 0 || newIndex >= storyboardNode.ChildCount)
                throw new Exception("PresentationDocumentViewModel.MoveStoryboardItem: invalid newIndex");

            Renmevik.Model.Drawing.IStoryboardItem storyboardItemNode = storyboardNode.Children[oldIndex] as Renmevik.Model.Drawing.IStoryboardItem;

            if (storyboardItemNode == null)
                throw new Exception("PresentationDocumentViewModel.MoveStoryboardItem: storyboardItemNode == null");

            // The storyboard node performs the reorder; item Start and End values are not
            // recomputed here.
            storyboardNode.MoveChild(storyboardItemNode, newIndex);
        }

        #endregion

        #region Private methods

        ///////////////////////////////////////////////////////////
        /// Add a stillshot.
        private void AddStillshot(Renmevik.Model.Presenter.IPresenterItemMatch container, long composerPosition)
        {
            // The stillshot must land inside an existing storyboard item, so the node's children
            // are scanned for the one containing the position.
            Renmevik.Model.Drawing.IStoryboard storyboardNode = container.DrawingDocument.Children[0] as Renmevik.Model.Drawing.IStoryboard;
            if (storyboardNode == null)
                throw new Exception("PresentationDocumentViewModel.AddStillshot: container.DrawingDocument.Children[0] is not a Model.Drawing.IStoryboard");
            
            Renmevik.Model.Drawing.IStoryboardItem storyboardItemNode = null;
            for (int i = 0; i < storyboardNode.ChildCount; i++)
            {
                Renmevik.Model.Drawing.IStoryboardItem tempNode = storyboardNode.Children[i] as Renmevik.Model.Drawing.IStoryboardItem;
                if (tempNode == null)
                    throw new Exception("PresentationDocumentViewModel.AddStillshot: storyboardNode.Children[i] is not a Model.Drawing.IStoryboardItem");

                // The range is half-open, so a position equal to an item's End belongs to the next
                // item; with an item spanning 500 to 800, positions 500 to 799 match it.
                if (composerPosition >= tempNode.Start && composerPosition < tempNode.End)
                {
                    storyboardItemNode = tempNode;
                    break;
                }
            }

            if (storyboardItemNode == null)
                throw new Exception("PresentationDocumentViewModel.AddStillshot: storyboardItemNode == null");

            // Worked example: position 650 in an item starting at 500 gives a relative position of
            // 150.
            long relativeStillshotPosition = composerPosition - storyboardItemNode.Start;
            long relativeStillshotStart = 0;
            // With a start of 0 the end equals the relative position, so the stillshot segment and
            // sector begin and end at the same offset.
            long relativeStillshotEnd = relativeStillshotPosition + relativeStillshotStart;

            // Child 0 is the video node placed there by AddStoryboardItem; its owner segment gives
            // the media cue to offset from.
            Renmevik.Model.Drawing.IVideoItemNode videoItemNode = storyboardItemNode.Children[0] as Renmevik.Model.Drawing.IVideoItemNode;
            if (videoItemNode == null)
                throw new Exception("PresentationDocumentViewModel.AddStillshot: storyboardItem.Children[0] is not a Model.Drawing.IVideoItemNode");

            ISegment containerSegment = videoItemNode.DrawingDocumentOwner as ISegment;
            if (containerSegment == null)
                throw new Exception("PresentationDocumentViewModel.AddStillshot: libraryItemNode.DrawingDocumentOwner is not a Model.Presenter.IPresenterItemSegment");

            // find the parent scene
            IScene containerScene = containerSegment.ParentScene;
            if (containerScene == null)
                throw new Exception("PresentationDocumentViewModel.AddStillshot: containerScene == null");

            // create the stillshot segment
            Renmevik.Model.Presenter.IPresenterItemFactory factory = m_presenterContext.GlobalCacheManager.PresenterItemFactory;
            // The stillshot takes the next segment counter value for its name and for the last
            // part of its content reference, which also carries the match id and the scene id.
            ISegment segment = factory.CreateTempSegment(m_createExtension);
            segment.Name = "Stillshot_" + g_nextSegmentId.ToString();
            segment.ContentReference = new Renmevik.Library.Base.DCPReference(-1L, -1L, container.ContentReference.MatchId, containerScene.Id, g_nextSegmentId);
            ++g_nextSegmentId;
            // Continuing the example with a container segment CueIn of 100, the stillshot cue is
            // 100 + 150 = 250.
            segment.CueIn = containerSegment.CueIn + relativeStillshotPosition;
            segment.CueOut = containerSegment.CueIn + relativeStillshotEnd;

            // create the document
            Renmevik.Model.Drawing.IDocument chartDocument = new Renmevik.Model.Drawing.Document();
            // The stillshot's drawing uses a view box computed from the scene's media, matching
            // the box used for the item itself.
            chartDocument.ViewBox = Renmevik.Model.Session.ViewBoxHelper.ComputeViewBoxFromMediaProperties(containerScene.MediaProperties);
            {
                // The drawing document is attached to view 0 of the segment before lines are drawn
                // into it.
                segment.SetViewDrawingDocument(0, chartDocument);
            }
            // f is the stillshot's fraction of the item's length; 150 over an item length of 300
            // gives 0.5.
            double f = (double)(relativeStillshotPosition) / (double)(storyboardItemNode.End - storyboardItemNode.Start);
            // Draws the marker lines into the stillshot document, placed by f as computed above.
            AddDrawing(chartDocument, new Renmevik.Model.Drawing.Color(1.0, 0.0, 0.0, 1.0), f);

            containerScene.AddChild(segment);

            // create the sector node
            Renmevik.Model.Drawing.ISectorNode sectorNode = new Renmevik.Model.Drawing.SectorNode();
            sectorNode.ReferenceId = segment.ReferenceId;
            sectorNode.DrawingDocumentOwner = segment;
            sectorNode.Start = relativeStillshotPosition;
            sectorNode.End = relativeStillshotEnd;
            storyboardItemNode.AddChild(sectorNode);

            // Moves the player to the new stillshot segment in current-sector mode.
            m_videoPlayerViewModel.GotoSector(segment, PlayModeEnum.CurrentSector, false);
        }

        ///////////////////////////////////////////////////////////
        /// Remove a stillshot.
        private void RemoveStillshot(Renmevik.Model.Presenter.IPresenterItemMatch container, Renmevik.Model.Presenter.IPresenterItemSector sector)
        {
            // Each step checks its link and throws a specific exception, so a sector not produced
            // by this storyboard is rejected before the tree is touched.
            if (sector == null)
                throw new Exception("PresentationDocumentViewModel.RemoveStillshot: sector == null");

            Renmevik.Model.Presenter.IStoryboardSector storyboardSector = sector as Renmevik.Model.Presenter.IStoryboardSector;
            if (storyboardSector == null)
                throw new Exception("PresentationDocumentViewModel.RemoveStillshot: storyboardSector == null");

            Renmevik.Model.Drawing.ISectorNode sectorNode = storyboardSector.SectorNode;
            if (sectorNode == null)
                throw new Exception("PresentationDocumentViewModel.RemoveStillshot: sectorNode == null");

            // The storyboard item is found through the sector node's parent rather than by index.
            Renmevik.Model.Drawing.IStoryboardItem storyboardItemNode = sectorNode.Parent as Renmevik.Model.Drawing.IStoryboardItem;
            if (storyboardItemNode == null)
                throw new Exception("PresentationDocumentViewModel.RemoveStillshot: storyboardItemNode == null");

            // The sector node is detached before the segment lookup, so if the segment check then
            // throws, the node is already gone from the tree.
            storyboardItemNode.RemoveChild(sectorNode);

            ISegment stillshotSegment = sectorNode.DrawingDocumentOwner as ISegment;
            if (stillshotSegment == null)
                throw new Exception("PresentationDocumentViewModel.RemoveStillshot: stillshotSegment == null");

            IScene containerScene = stillshotSegment.ParentScene;
            if (containerScene == null)
                throw new Exception("PresentationDocumentViewModel.RemoveStillshot: containerScene == null");

            // The segment is removed from the scene that owns it, undoing AddChild in
            // AddStillshot.
            containerScene.RemoveChild(stillshotSegment);

            // Clears the player's special sector after the stillshot is gone.
            m_videoPlayerViewModel.ClearSpecialSector();
        }
        #endregion

        #region Drawing
        ///////////////////////////////////////////////////////////
        /// AddLine
        public static void AddLine
        (
            Renmevik.Model.Drawing.IDocument document,
            Renmevik.Model.Drawing.Color color,
            double x0,
            double y0,
            double x1,
            double y1
        )
        {
            // Builds one line from (x0, y0) to (x1, y1) with a solid brush of the given color and
            // appends it to the document.
            Renmevik.Model.Drawing.Line chartLine = new Renmevik.Model.Drawing.Line();
            chartLine.P0 = new Renmevik.Model.Data.Vector2ConstData(new Renmevik.Math.Vector2(x0, y0));
            chartLine.P1 = new Renmevik.Model.Data.Vector2ConstData(new Renmevik.Math.Vector2(x1, y1));
            chartLine.LineAttribute.Stroke = new Renmevik.Model.Drawing.SolidColorBrush(color);
            document.AddChild(chartLine);
        }

        ///////////////////////////////////////////////////////////
        /// AddDrawing
        public static void AddDrawing
        (
            Renmevik.Model.Drawing.IDocument document,
            Renmevik.Model.Drawing.Color color,
            double f
        )
        {
            // The corners come from the document's view box, so the lines scale with whatever box
            // was set before the call.
            Renmevik.Math.Vector2 MinCorner = document.ViewBox.P00;
            Renmevik.Math.Vector2 maxCorner = document.ViewBox.P11;
            // The B component of the color is replaced by a random value from 0 up to but not
            // including 1 before any line is drawn.
            color.B = new Renmevik.Model.Data.DoubleConstData(g_random.NextDouble());
            // The crossing point sits at fraction f along each axis; with a box from (0,0) to
            // (100,56.25) and f = 0.5 it is (50, 28.125).
            double xm = MinCorner.X + (maxCorner.X - MinCorner.X) * f;
            double ym = MinCorner.Y + (maxCorner.Y - MinCorner.Y) * f;
            // Four lines are added: the two diagonals of the box, then a horizontal and a vertical
            // line through the crossing point.
            AddLine(document, color, MinCorner.X, MinCorner.Y, maxCorner.X, maxCorner.Y);
            AddLine(document, color, MinCorner.X, maxCorner.Y, maxCorner.X, MinCorner.Y);
            AddLine(document, color, MinCorner.X, ym, maxCorner.X, ym);
            AddLine(document, color, xm, MinCorner.Y, xm, maxCorner.Y);
        }
        #endregion

        #region Member variables
        ///////////////////////////////////////////////////////////
        /// The media controller
        private Renmevik.ViewModel.Media.IVideoPlayerViewModel m_videoPlayerViewModel;

        ///////////////////////////////////////////////////////////
        /// The presenter context
        private Renmevik.Model.Presenter.IPresenterContext m_presenterContext;

        ///////////////////////////////////////////////////////////
        /// The storyboard container
        private Renmevik.Model.Presenter.IPresenterItemMatch m_storyboardContainer;

        ///////////////////////////////////////////////////////////
        /// The storyboard
        private Renmevik.Model.Presenter.IStoryboard m_storyboard;

        ///////////////////////////////////////////////////////////
        /// True iff this document is active
        private bool m_isActive;

        ///////////////////////////////////////////////////////////
        /// Should we create a extension when creating a new object?
        private bool m_createExtension;

        ///////////////////////////////////////////////////////////
        /// Ids of the created media units.
        private static long g_nextMatchId = 1700000000;
        /// <summary>
        /// Shared by all instances and advanced after each use, so successive scenes created in the
        /// process get distinct names and content reference ids.
        /// </summary>
        private static long g_nextSceneId = 1800000000;
        /// <summary>
        /// Used for stillshot segments only; container segments made by AddStoryboardItem do not
        /// consume a value.
        /// </summary>
        private static long g_nextSegmentId = 1900000000;

        ///////////////////////////////////////////////////////////
        /// g_random
        private static System.Random g_random = new System.Random();


        #endregion
    }
}
