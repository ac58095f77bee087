/*
 * Presents one scene of a library match document to the remote presenter. Segments added or
 * removed here are mirrored into the parent match's library document. Each view's drawing document
 * lives in one of two places, chosen by whether the library scene has been resolved yet: the
 * library scene's device track properties, or a temporary map keyed by view index.
 * GetLibrarySceneAndUpdateAndHideAllTempViewDrawingDocuments switches from the first mode to the
 * second. It merges or installs the temporary documents and then discards the map.
 */
using System;
using System.Collections.Generic;

namespace Renmevik.Model.RemotePresenter
{
    using Renmevik.Library.Base;
    using Renmevik.Model.Presenter;
    using Renmevik.Model.WebPresenter;
    using Renmevik.Model.Drawing;
    using Renmevik.Model.LibraryExtension;

    public class PIScene : WebPresenter.PIScene
    {
        #region constructors
        internal PIScene(WebPresenter.PIScene.Configuration configuration)
            : base(configuration)
        {
        }

        internal PIScene(SceneBasic sceneBasic, long poolId, long collectionId, long matchId, WebPresenter.PIScene.Configuration configuration)
            : base(sceneBasic, poolId, collectionId, matchId, configuration)
        {

        }
        #endregion

        /// <summary>
        /// GetLibraryScene always returns true, so the null branch is never taken. Reading this
        /// property resolves the library scene as a side effect.
        /// </summary>
        internal Scene LibraryScene { get { return GetLibraryScene() ? m_libraryScene : null; } }

        #region WebPresenter.PIScene override...
        /// <summary>
        /// This does not resolve the library scene, so it reports 0 ticks until something else has
        /// resolved it.
        /// </summary>
        protected override long GetSceneSynchOffset()
        {
            if (m_libraryScene != null)
            {
                return m_libraryScene.SynchTimeOffset.Ticks;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// ParentMatch must be a PIMatch and the segment a PISegment, or the casts throw. Setting
        /// the library segment's Scene reads LibraryScene, which resolves by this scene's position
        /// in ParentMatch.SceneList. This scene must therefore already be in that list.
        /// </summary>
        public override void AddSegment(IPresenterItemSegment piSegment)
        {
            var libraryMatch = ((PIMatch)ParentMatch).LibraryDocument;

            AddChild(piSegment);
            piSegment.Parent = this;
            libraryMatch.Segments.Add(((PISegment)piSegment).LibrarySegment);
            ((PISegment)piSegment).LibrarySegment.Scene = LibraryScene;

            ModifiedDate = DateTime.UtcNow;
        }

        /// <summary>
        /// Thumbnails and drawing images are reset before the segment leaves the tree, while it is
        /// still attached to this scene.
        /// </summary>
        public override void RemoveSegment(IPresenterItemSegment piSegment)
        {
            var libraryMatch = ((PIMatch)ParentMatch).LibraryDocument;

            piSegment.ResetAllThumbnails();
            piSegment.ResetAllDrawingImages();

            RemoveChild(piSegment);
            libraryMatch.Segments.Remove(((PISegment)piSegment).LibrarySegment);

            ModifiedDate = DateTime.UtcNow;
        }

        //=============================================================================

        public override bool HasViewDrawingDocument(int viewIndex)
        {
            // With a resolved library scene the answer comes from the track lookup. Otherwise it
            // comes from whether the temporary map has an entry for the view.
            if (m_libraryScene != null)
            {
                {
                    var hasDrawingDocument = GetViewDrawingDocument(viewIndex) != null;

                    return hasDrawingDocument;
                }
            }
            else
            {
                IDocument document;
                if (m_tempDrawingDocumentMap.TryGetValue(viewIndex, out document))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public override IDocument GetViewDrawingDocument(int viewIndex)
        {
            if (m_libraryScene != null)
            {
                {
                    // The track for the view is found and then followed through Drawing, the
                    // wrapper and the inner document. A null at any step gives null.
                    var trackIndex = m_libraryScene.DeviceTrackProperties.FindTrackIndex(viewIndex); //will return null if it does not exist
                    if (trackIndex == null)
                    {
                        return null;
                    }

                    var libraryDrawing = trackIndex.Drawing;
                    if (libraryDrawing == null) return null;
                    {
                        if (libraryDrawing.DrawingDocument == null) return null;
                        // The cast throws if DrawingDocument holds any type other than
                        // DrawingDocumentWrapper.
                        var drawingDocumentWrapper = (DrawingDocumentWrapper)libraryDrawing.DrawingDocument;
                        if (drawingDocumentWrapper == null) return null;
                        return drawingDocumentWrapper.DrawingDocument;
                    }
                }
            }
            else
            {
                IDocument document;
                if (m_tempDrawingDocumentMap.TryGetValue(viewIndex, out document))
                {
                    return document;
                }
                return null;
            }
        }

        public override void SetViewDrawingDocument(int viewIndex, IDocument document)
        {
            if (m_libraryScene != null)
            {
                var causedUpdate = false;

                // Any missing track entry, Drawing or wrapper is created, so after this call the
                // view's document can be read back through GetViewDrawingDocument.
                var trackIndex = m_libraryScene.DeviceTrackProperties.FindOrCreateItem(viewIndex);

                var libraryDrawing = trackIndex.Drawing;
                if (libraryDrawing == null)
                {
                    libraryDrawing = new Renmevik.Library.Base.Drawing();
                    trackIndex.Drawing = libraryDrawing;
                    causedUpdate = true;
                }

                if (libraryDrawing.DrawingDocument == null)
                {
                    libraryDrawing.DrawingDocument = new DrawingDocumentWrapper();
                    causedUpdate = true;
                }

                ((DrawingDocumentWrapper)libraryDrawing.DrawingDocument).DrawingDocument = document;

                //also update the client model
                var sectionView = this.GetSectionView(viewIndex);
                if (sectionView != null)
                {
                    sectionView.DrawingDocument = document;
                }

                RaiseViewPropertyChanged(viewIndex, "DrawingDocument");

                // Only the library branch stamps the parent match as modified. Temporary documents
                // do not count as a change to the match.
                var match = this.Parent as PIMatch;
                if (match != null)
                {
                    match.ModifiedDate = DateTime.UtcNow;
                }
            }
            else
            {
                // A second call for the same view index replaces the earlier temporary document.
                m_tempDrawingDocumentMap[viewIndex] = document;

                //also update the client model
                var sectionView = this.GetSectionView(viewIndex);
                if (sectionView != null)
                {
                    sectionView.DrawingDocument = document;
                }

                RaiseViewPropertyChanged(viewIndex, "DrawingDocument");
            }
        }

        /// <summary>
        /// The library scene is resolved first, so the later GetViewDrawingDocument and
        /// SetViewDrawingDocument calls take their library branches. A checkpoint notification is
        /// raised for every view before any view is changed.
        /// </summary>
        internal void GetLibrarySceneAndUpdateAndHideAllTempViewDrawingDocuments(bool notifyIfModified)
        {
            if (m_libraryScene != null) { try { throw new Exception(); } catch (Exception) { } }
            if (m_tempDrawingDocumentMap == null) { try { throw new Exception(); } catch (Exception) { } }

            GetLibraryScene();

            var viewIndices = ViewIndices;

            foreach (var viewIndice in viewIndices)
            {
                RaiseViewPropertyChanged(viewIndice, "DrawingDocument_SetCheckPoint");
            }

            foreach (var viewIndice in viewIndices)
            {
                IDocument tempDrawingDocument = null;

                // The null check allows a second call after the map has already been discarded;
                // tempDrawingDocument then stays null.
                if (m_tempDrawingDocumentMap != null) { m_tempDrawingDocumentMap.TryGetValue(viewIndice, out tempDrawingDocument); }

                var libraryDrawingDocument = GetViewDrawingDocument(viewIndice);
                if (libraryDrawingDocument != null)
                {
                    // The existing library drawing is hidden. If the merge setting is on, the
                    // temporary drawings are moved into it.
                    libraryDrawingDocument.IsVisible = false;

                    if (Settings.MergeTempIntoLibrarySceneDrawingsOnRemoteDocuments && tempDrawingDocument != null)
                    {
                        // The children are copied out before Clear, so the loop still has every
                        // drawing after the temporary document is emptied.
                        var allChildInTempDrawingDocument = new NodeList();
                        allChildInTempDrawingDocument.AddRange(tempDrawingDocument.Children);
                        tempDrawingDocument.Clear();

                        foreach (var drawing in allChildInTempDrawingDocument)
                        {
                            libraryDrawingDocument.AddChild(drawing);
                        }
                    }
                }
                else if (tempDrawingDocument != null)
                {
                    // The library scene is now resolved, so this creates the track entry, wraps
                    // the temporary document and stamps the match as modified.
                    this.SetViewDrawingDocument(viewIndice, tempDrawingDocument);
                }
            }

            // From now on every view lookup uses the library scene instead of the temporary map.
            m_tempDrawingDocumentMap = null;

            UpdateAllTempViewDrawingDocumentsProtected(notifyIfModified);
        }

        public override string MediaRootDir
        {
            get { return ((PIMatch)ParentMatch).MediaRootDir; }
        }

        public override bool IsEditable
        {
            get
            {
                return true;
            }
        }
        #endregion WebPresenter.PIScene
        /// <summary>
        /// The scene's index in ParentMatch.SceneList is used as the index into the library
        /// document's Scenes. Both lists must keep the same order and this scene must be in
        /// SceneList. Once set, the field is never looked up again.
        /// </summary>
        private bool GetLibraryScene()
        {
            if (m_libraryScene == null)
            {
                var libraryMatch = ((PIMatch)ParentMatch).LibraryDocument;
                int librarySceneIndex = ParentMatch.SceneList.IndexOf(this);
                m_libraryScene = libraryMatch.Scenes[librarySceneIndex];
            }
            return true;
        }

        private Scene m_libraryScene = null;
        /// <summary>
        /// The map is created with the object and holds documents set before the library scene is
        /// resolved. It is set to null once they have been moved into the library scene.
        /// </summary>
        private Dictionary<int, IDocument> m_tempDrawingDocumentMap = new Dictionary<int, IDocument>();
    }
}
