/*
 * Presents one scene as an editable presenter item with two layers of data: a required basic
 * record (m_sceneBasic) and an optional full library scene (m_scene) attached later through the
 * Scene setter. Getters usually read the full scene first and fall back to the basic record. Most
 * edits act only when the full scene is present and the parent is a PIMatch, then mark that match
 * dirty through TxManager with a DBChange kind. Child segments are held in parallel segment and
 * sector lists ordered by cue-in, and are mirrored into the parent match's library segment list.
 * Device tracks, media, thumbnails and drawing documents live on the full scene, and the
 * document's total media size is adjusted as their files are added or removed.
 */
using Renmevik.Common;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;
using Renmevik.Model.LibraryExtension;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Session;

using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using IDocument = Renmevik.Library.IDocument;

namespace Renmevik.Model.LocalPresenter
{
	/// <summary>
	/// Segment and sector lists, the content reference and the presenter context are used here
	/// without being declared, so they come from the PresenterCommon.PIScene base.
	/// </summary>
	public class PIScene : PresenterCommon.PIScene
	{
		// ---------------------------------------- Data members

		protected SceneBasic     m_sceneBasic;
		/// <summary>
		/// Full scene; stays null until assigned through Scene. With it null, most mutators below
		/// do nothing and most getters use m_sceneBasic.
		/// </summary>
		protected IScene         m_scene;
		/// <summary>
		/// Set only by the MediaProperties setter when no other target exists. Once set, it wins
		/// over media and basic properties in the getter.
		/// </summary>
		protected MediaProperties m_mediaProperties;
		/// <summary>
		/// Lazily built fallback returned by MediaProperties when no other source has properties.
		/// </summary>
		protected MediaProperties m_defaultMediaProperties;

		protected IDataSourceManager   m_dataSourceManager;
		protected IImageResourceManager m_imageResourceManager;

		/// <summary>
		/// Stem of the match-level thumbnail copy; the source file's extension is appended, so
		/// shot.jpg gives DocumentThumbnail.jpg.
		/// </summary>
		private const string DOCUMENT_THUMBNAIL = "DocumentThumbnail";

		// ---------------------------------------- Constructors

		internal PIScene()
		{
		}

		// This constructor builds a PIScene with a basic scene (typically a User Segment)
		internal PIScene(SceneBasic sceneBasic, long poolId, long collectionId, long matchId)
			: this()
		{
			// A null basic scene is rejected because IsEmpty and the fallback getters depend on
			// it.
			if (sceneBasic == null)
			{
				throw new PresenterModelException("Cannot create a PIScene with a null SceneBasic.");
			}
			m_sceneBasic = sceneBasic;
			// Id is read back as SceneId from this reference. Items built with the parameterless
			// constructor have none, so their Id getter throws.
			m_contentReference = new DCPReference(poolId, collectionId, matchId, sceneBasic.Id);
		}

		// ---------------------------------------- Public properties

		public override bool IsEmpty
		{
			// Emptiness depends only on the basic layer, not on whether the full scene is loaded.
			get { return m_sceneBasic == null; }
		}

		public override bool IsInvalidateRequired(SceneBasic sceneBasic)
		{
			// True only when this item still lacks basic data and the offered record carries this
			// item's id.
			return sceneBasic != null && sceneBasic.Id == Id && m_sceneBasic == null;
		}

		public override void Invalidate(SceneBasic sceneBasic)
		{
			if (sceneBasic == null || sceneBasic.Id != Id)
			{
				throw new PresenterModelException("Cannot Invalidate PIScene. Wrong sceneBasic argument.");
			}

			// Update all properties which are available in the Scene
			SceneBasic = sceneBasic;
			// The new basic record is in place, with its notifications already raised, before the
			// sectors are clipped. The full scene is then dropped so later reads come from the new
			// basic data.
			ClipSectors();
			Scene = null;
		}

		// This function is useful to ignore path which are specified empty but not null
		private string GetFirstNonEmpty(string str1, string str2)
		{
			// For example, ("", "b") returns "b", and ("", "") or (null, null) returns null, so an
			// empty local path never hides a usable remote one.
			if (!string.IsNullOrEmpty(str1))
				return str1;
			if (!string.IsNullOrEmpty(str2))
				return str2;
			return null;
		}
		protected override void FillMediaPaths(SectionView sectionView, Media media)
		{
			// Only library IMedia objects are resolved here; any other Media goes through the base
			// implementation.
			IMedia realMedia = media as IMedia;
			if (realMedia == null)
			{
				base.FillMediaPaths(sectionView, media);
				return;
			}

			// The local URL is preferred and the remote URL is the fallback, and previews follow
			// the same rule.
			string mediaPath = GetFirstNonEmpty(realMedia.LocalURL, realMedia.LocalURLRemote);
			string previewPath = GetFirstNonEmpty(realMedia.PreviewPDURL, realMedia.PreviewPDURLRemote);

			sectionView.PreviewPath = GetFullPath(this, previewPath);
			// Both preview slots of the view point at the same resolved file.
			sectionView.PDPreviewPath = sectionView.PreviewPath;
			sectionView.MediaPath = GetFullPath(this, mediaPath);
		}

		protected override long GetSceneSynchOffset()
		{
			// The offset is in TimeSpan ticks. It is 0 when only basic data exists.
			if (m_scene != null)
				return m_scene.SynchTimeOffset.Ticks;
			return 0;
		}

		internal SceneBasic SceneBasic
		{
			get { return m_sceneBasic; }
			set
			{
				// Each property that can be served from basic data is re-announced. The thumbnail
				// notice covers view 0 only.
				m_sceneBasic = value;
				RaisePropertyChanged("Id");
				RaisePropertyChanged("Name");
				RaisePropertyChanged("Description");
				RaiseViewPropertyChanged(0, "Thumbnail");
				RaisePropertyChanged("CueIn");
				RaisePropertyChanged("CueOut");
				RaisePropertyChanged("MediaPath");
				RaisePropertyChanged("PreviewPath");
				RaisePropertyChanged("PDPreviewPath");
				RaisePropertyChanged("MediaProperties");
			}
		}

		internal IScene Scene
		{
			// GetScene only tests m_scene for null, so this returns m_scene either way.
			get { return GetScene() ? m_scene : null; }
			set
			{
				// Detach property handlers for the current scene (if any).
				if (m_scene != null)
				{
					// Unhooking the old scene stops it from forwarding changes to this item after
					// replacement.
					m_scene.PropertyChanged -= this.Scene_PropertyChanged;
				}

				// Actually perform the attachment
				m_scene = value;

				// Attach property handlers for the new scene (if any).
				if (m_scene != null)
				{
					m_scene.PropertyChanged += this.Scene_PropertyChanged;

					// Make sure the keyword list is sorted
					if (m_scene.Keywords != null)
					{
						// The list is sorted in place once, at attach time, so KeywordList hands
						// out a sorted list.
						m_scene.Keywords.Sort();
					}

					// Set the scene name on each AudioComment
					if (m_scene.AudioComments != null)
					{
						foreach (var x in m_scene.AudioComments)
						{
							// The hard cast throws for any element that is not an AudioComment;
							// the null test only skips null entries.
							AudioComment audioComment = (AudioComment)x;
							if (null != audioComment)
							{
								// Names are copied at attach time; a later rename of the scene
								// does not reach comments already present.
								audioComment.NameOrDescription = m_scene.Name;
							}
						}
					}
				}
				// These three notices are raised even when the scene is set to null, so bindings
				// learn the lists are gone.
				RaisePropertyChanged("KeywordList");
				RaisePropertyChanged("IsKeywordListNull");
				RaisePropertyChanged("AudioCommentList");
			}
		}

		internal bool IsSceneNull
		{
			get { return m_scene == null; }
		}

		// ---------------------------------------- Public Methods
		public override void DeepCopyTo(IPresenterItem target)
		{
			base.DeepCopyTo(target);

			// Values are copied into the target's existing basic record and scene, so the target
			// must be a PIScene already holding both objects. No media mapper is passed.
			PIScene piCopy = (PIScene)target;
			m_sceneBasic.DeepCopyTo(piCopy.m_sceneBasic);

			Scene dScene     = (Scene)m_scene;
			Scene dSceneCopy = (Scene)piCopy.m_scene;
			dScene.DeepCopyTo(dSceneCopy, null /*MediaMapper*/);
		}

		public override void AddChild(IPresenterItem item)
		{
			// Only a parentless PISegment is accepted; other items throw.
			PISegment pisegment = item as PISegment;
			if (pisegment == null)
				throw new PresenterModelException("PIScene.AddChild: PISegment expected");
			if (item.Parent != null)
				throw new PresenterModelException("PIScene.AddChild: item.Parent != null");

			if (item.ContentReference == null)
			{
				// The segment inherits this scene's pool, collection, match and scene ids. Its
				// SegmentId starts at the long.MinValue marker, which is replaced further down.
				item.ContentReference = new DCPReference(ContentReference);
				item.ContentReference.SegmentId = long.MinValue;
			}

			item.Parent = this;

			long pos = pisegment.CueIn;
			// The base helper picks the slot from the segment's cue-in. Using one index for both
			// lists keeps segments and sectors parallel.
			int insertIndex = GetSectorInsertionIndexFromPosition(pos);

			m_segments.Insert(insertIndex, pisegment);
			m_sectors.Insert(insertIndex, pisegment);

			// Clipping is skipped while the basic layer is missing.
			ClipSegmentSafe(pisegment);

			PIMatch piMatch = Parent as PIMatch;
			PISegment piLibSegment = item as PISegment;
			// The library segment joins the match's segment list only when it is not already
			// there, so adding it again does not duplicate it. Its Scene is then pointed at this
			// full scene.
			if (piMatch != null &&  !piMatch.IsMatchNull && piMatch.Match.Segments != null
				&& piLibSegment != null && !piLibSegment.IsSegmentNull
				&& piMatch.Match.Segments.IndexOf(piLibSegment.Segment) < 0)
			{
				piMatch.Match.Segments.Add(piLibSegment.Segment);
				piLibSegment.Segment.Scene = Scene;
			}

			// Make sure we have a valid segment id. In this case the actual id will be created when we update the DB.
			if (pisegment.ContentReference.SegmentId == long.MinValue)
			{
				pisegment.ContentReference.SegmentId = pisegment.Segment.ReferenceId;

				// Keep the basic segment id in sync
				if (piLibSegment != null && piLibSegment.SegmentBasic != null)
				{
					piLibSegment.SegmentBasic.Id = pisegment.ContentReference.SegmentId;
				}
			}

			RaisePropertyChanged("SegmentList");
			// The list notice comes before the added notice, so listeners see the new list when
			// they react.
			NotifyPresenterItemAdded(item);
		}

		public override void InsertChild(int index, IPresenterItem item)
		{
			throw new NotImplementedException("PIScene.InsertChild");
		}
		public override bool RemoveChild(IPresenterItem item)
		{
			// Any IPresenterItemSegment is accepted here, not only PISegment. The first error
			// message names AddChild but is raised by removal.
			IPresenterItemSegment segment = item as IPresenterItemSegment;
			if (segment == null)
				throw new PresenterModelException("PIScene.AddChild: PISegment expected");
			if(m_segments == null)
				throw new PresenterModelException("PIScene.RemoveChild: m_segments == null");

			// The index is taken before removal so the remove notice can report where the item
			// was. Parent is cleared only when the segment is in this scene; otherwise no notice
			// is raised either.
			int previousindex = m_segments.IndexOf(segment);
			// When the item is not in this scene, its parent is left as it is, res is false, and
			// neither the library list nor the notices change.
			if (previousindex >= 0)
				item.Parent = null;
			bool res = m_segments.Remove(segment); 
			// The sector list is kept in step with the segment list; its own return value is
			// ignored.
			m_sectors.Remove(segment);

			if(res)
			{
				PIMatch piMatch = Parent as PIMatch;
				PISegment piLibSegment = item as PISegment;
				if (piMatch != null && !piMatch.IsMatchNull && piMatch.Match.Segments != null 
					&& piLibSegment != null && !piLibSegment.IsSegmentNull)
				{
					// The library copy is removed by position so that only that one entry goes.
					int segmentIndex = piMatch.Match.Segments.IndexOf(piLibSegment.Segment);
					if (segmentIndex >= 0)
						piMatch.Match.Segments.RemoveAt(segmentIndex);
				}

				RaisePropertyChanged("SegmentList");
				NotifyPresenterItemRemoved(item, previousindex);
			}
			return res;
		}
		public override bool MoveChild(IPresenterItem item, int newIndex)
		{
			throw new NotImplementedException();
		}

		public override void AddChild(IPresenterItem item, bool updateDB)
		{
			// Only the non-database path exists; asking for a database update throws.
			if (!(item is PISegment))
				throw new PresenterModelException("PIScene.AddChildDB: PISegment expected");
			if (updateDB)
				throw new PresenterModelException("PIScene.AddChildDB: updateDB==true is not supported");
			AddChild(item);
		}

		public override bool RemoveChild(IPresenterItem item, bool updateDB)
		{
			if (updateDB)
				throw new PresenterModelException("PIScene.RemoveChildDB: updateDB==true is not supported");

			// Remove the annotations count in the parent match
			if (ParentMatch != null)
			{
				var parent = ParentMatch as IAnnotatableItem;
				var child  = item as IAnnotatableItem;
				if (parent != null)
					parent.AnnotationCount -= child.AnnotationCount;
			}
			bool res = RemoveChild(item);
			// SegmentList is raised again after RemoveChild, even when RemoveChild already raised
			// it.
			RaisePropertyChanged("SegmentList");
			return res;
		}

		public override bool MoveChild(IPresenterItem item, int newIndex, bool updateDB)
		{
			throw new NotImplementedException("PIScene.MoveChild(DB)");
		}

		public override void InvalidateData(PresenterItemInvalidateEnum invalidateFlags)
		{
			// Only the keyword-list flag has an effect. It drops the full scene, so KeywordList
			// and other full-scene data stay null until a scene is attached again.
			if ((invalidateFlags & PresenterItemInvalidateEnum.SceneKeywordList) != 0)
			{
				Scene = null;
			}
		}

		// ---------------------------------------- IPresenterItem members
		public override string WebUrl
		{
			get { return null; }
		}

		public override long Id
		{
			get
			{
				// Id comes only from the content reference; without one, reading it throws.
				if (m_contentReference != null)
					return m_contentReference.SceneId;

				throw new PresenterModelException("PIScene.Id: m_contentReference shouldn't be null");
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public override string Name
		{
			get
			{
				// The full scene's name wins, then the basic record's. The getter throws when
				// neither exists.
				if (m_scene != null)
					return m_scene.Name;
				if (m_sceneBasic != null)
					return m_sceneBasic.Name;
				throw new PresenterModelException("PIScene.Name: m_sceneBasic==null");
			}
			set
			{
				// A rename is silently ignored until the full scene is loaded. Only a PIMatch
				// parent gets a new modified date and a RenameScene change.
				if (m_scene != null)
				{
					m_scene.Name = value;

					PIMatch piMatch = Parent as PIMatch;
					if (piMatch != null)
					{
						ModifiedDate = DateTime.UtcNow;
						TxManager.Instance.IsDirty(piMatch, DBChange.RenameScene);
					}
				}
			}
		}
		public override string Description
		{
			get
			{
				if (m_scene != null)
					return m_scene.Description;
				if (m_sceneBasic != null)
					return m_sceneBasic.Description;
				throw new PresenterModelException("PIScene.Description: m_sceneBasic==null");
			}
			set
			{
				// The same rules as for Name apply, recorded as a CommentScene change.
				if (m_scene != null)
				{
					m_scene.Description = value;

					PIMatch piMatch = Parent as PIMatch;
					if (piMatch != null)
					{
						ModifiedDate = DateTime.UtcNow;
						TxManager.Instance.IsDirty(piMatch, DBChange.CommentScene);
					}
				}
			}
		}

		public override string Thumbnail
		{
			get { return GetThumbnail(0); }
			set
			{
				// An empty value clears view 0. Any other string must parse as an absolute Uri and
				// then pass SetThumbnail's local-file check.
				if (string.IsNullOrEmpty(value))
				{
					ResetThumbnail(0);
				}
				else
				{
					SetThumbnail(0, new Uri(value));
				}
			}
		}

		public override DateTime CreatedDate
		{
			get
			{
				// A scene date equal to DateTime.MinValue counts as unset and defers to the parent
				// match. MinValue comes back when there is no match either.
				if (m_scene != null)
					if (m_scene.CreationDate.DateTime != DateTime.MinValue)
						return m_scene.CreationDate.UtcDateTime;
				if (ParentMatch != null)
					return ParentMatch.CreatedDate;
				return DateTime.MinValue;
			}
		}

		public override DateTime ModifiedDate
		{
			get
			{
				if (m_scene != null)
					if (m_scene.ModifiedDate.DateTime != DateTime.MinValue)
						return m_scene.ModifiedDate.UtcDateTime;
				if (ParentMatch != null)
					return ParentMatch.ModifiedDate;
				return DateTime.MinValue;
			}
			set
			{
				// The scene's date is written without a null test, so callers must already know
				// the full scene exists. Each caller in this class does. Without a parent match,
				// the write is skipped.
				if (ParentMatch != null)
				{
					m_scene.ModifiedDate = value;
					ParentMatch.ModifiedDate = value;
					RaisePropertyChanged("ModifiedDate");
				}
			}
		}

		public override KeywordList KeywordList
		{
			get
			{
				// Returns null until the full scene is loaded.
				return GetScene() ? (KeywordList)m_scene.Keywords : null;
			}
			set { throw new NotImplementedException(); }
		}

		public override bool IsKeywordListNull
		{
			// Reports whether the full scene is missing, not whether its keyword list is null.
			get { return m_scene == null; }
		}

		// ---------------------------------------- IPresenterItemScene members

		// Drawing Document
		public override bool HasViewDrawingDocument(int viewIndex)
		{
			// GetViewDrawingDocument throws when there is no full scene, so this check throws too
			// rather than returning false.
			return GetViewDrawingDocument(viewIndex) != null;
		}

		public override Renmevik.Model.Drawing.IDocument GetViewDrawingDocument(int viewIndex)
		{
			if (m_scene != null)
			{
				// Each link of track property, drawing, drawing document and wrapper is checked,
				// and a gap at any step returns null. The cast assumes the library stores a
				// DrawingDocumentWrapper.
				IDeviceTrackProperty deviceTrackProperty = m_scene.DeviceTrackProperties.FindPropertyByTrackIndex(viewIndex);
				if (deviceTrackProperty == null)
					return null;

				IDrawing libDrawing = deviceTrackProperty.Drawing;
				if (libDrawing == null || libDrawing.DrawingDocument == null)
					return null;

				DrawingDocumentWrapper documentWrapper = (DrawingDocumentWrapper)libDrawing.DrawingDocument.Document;
				if (documentWrapper == null)
					return null;

				return documentWrapper.DrawingDocument;
			}
			throw new PresenterModelException("PIScene.DrawingDocument: m_scene==null");
		}

		public override void SetViewDrawingDocument(int viewIndex, Renmevik.Model.Drawing.IDocument document)
		{
			if (m_scene != null)
			{
				bool addedNewProperty = false;
				// The property for the view is found or created. A missing drawing and a missing
				// drawing document are created through the library factory, and creating either
				// one sets addedNewProperty.
				IDeviceTrackProperty deviceTrackProperty = m_scene.DeviceTrackProperties.FindOrCreatePropertyForTrackIndex(viewIndex);
				IDrawing libDrawing = deviceTrackProperty.Drawing;
				if (libDrawing == null)
				{
					libDrawing = TxManager.Instance.LibrarySession.Factory.CreateDrawing();
					deviceTrackProperty.Drawing = libDrawing;
					addedNewProperty = true;
				}

				if (libDrawing.DrawingDocument == null)
				{
					libDrawing.DrawingDocument = TxManager.Instance.LibrarySession.Factory.CreateDrawingDocument();
					addedNewProperty = true;
				}

				DrawingDocumentWrapper documentWrapper = (DrawingDocumentWrapper)libDrawing.DrawingDocument.Document;
				// The document goes both into the library wrapper and into the open section view,
				// if any, so the view matches without a reload.
				documentWrapper.DrawingDocument = document;

				SectionView sectionView = GetSectionView(viewIndex);
				if (sectionView != null)
				{
					sectionView.DrawingDocument = document;
				}

				RaiseViewPropertyChanged(viewIndex, "DrawingDocument");

				PIMatch piMatch = Parent as PIMatch;
				if (piMatch != null)
				{
					// The modified date is bumped only when nothing had to be created. The dirty
					// mark is raised whenever the parent is a match.
					if (!addedNewProperty)
					{
						ModifiedDate = DateTime.UtcNow;
					}
					TxManager.Instance.IsDirty(piMatch, DBChange.UpdateSceneDrawingDocument);
				}
			}
		}

		internal void UpdateAllTempViewDrawingDocuments(bool notifyIfModified)
		{
			// Nothing is refreshed while only basic data exists.
			if (m_scene == null)
				return;

			UpdateAllTempViewDrawingDocumentsProtected(notifyIfModified);
		}

		public override IDataSourceManager DataSourceManager
		{
			get
			{
				// The manager is created on first use and kept for the item's lifetime;
				// ImageResourceManager below works the same way.
				if (m_dataSourceManager == null)
				{
					m_dataSourceManager = new SceneDataSourceManager(this);
				}
				return m_dataSourceManager;
			}
		}

		public override IImageResourceManager ImageResourceManager
		{
			get
			{
				if (m_imageResourceManager == null)
				{
					m_imageResourceManager = new SceneImageResourceManager(this);
				}
				return m_imageResourceManager;
			}
		}

		public override bool IsEditable
		{
			get { return true; }
		}

		// Audio Comment
		public override AudioCommentList AudioCommentList
		{
			get
			{
				return GetScene() ? (AudioCommentList)m_scene.AudioComments : null;
			}
			set { throw new NotImplementedException(); }
		}

		// Annotations
		public override int AnnotationCount
		{
			// Scenes carry no annotations of their own: reads give 0 or null and writes throw.
			get { return 0; }
			set { throw new NotImplementedException(); }
		}

		public override TextualAnnotationList AnnotationList
		{
			get { return null; }
			set { throw new NotImplementedException(); }
		}

		public override AuthorSignature Signature
		{
			get { return null; }
			set { throw new NotImplementedException(); }
		}

		public override PresenterItemStateEnum State
		{
			// The item counts as complete only once the full scene is attached.
			get { return (m_scene != null) ?
					PresenterItemStateEnum.Complete :
					PresenterItemStateEnum.PartiallyComplete; }
		}
		public override bool IsUpdatingData
		{
			get
			{
				return false;
			}
		}
		public override void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination)
		{
			// Any scene change saves the whole parent match. The updated notice is raised only
			// when at least one property flag is set.
			PIMatch match = Parent as PIMatch;
			if (match != null)
			{
				match.UpdateDB(PresenterItemPropertyEnum.MatchAll);
			}

			if (presenterItemPropertyEnumCombination != PresenterItemPropertyEnum.None)
			{
				NotifyPresenterItemUpdated(this);
			}
		}

		public override void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination, IDocumentFastUpdateHint hint)
		{
			PIMatch match = Parent as PIMatch;
			if (match != null)
			{
				// Same as the overload above, but it passes the fast-update hint on to the match.
				match.UpdateDB(PresenterItemPropertyEnum.MatchAll, hint);
			}

			if (presenterItemPropertyEnumCombination != PresenterItemPropertyEnum.None)
			{
				NotifyPresenterItemUpdated(this);
			}
		}

		public override int ReferenceId
		{
			get
			{
				// -1 marks a scene whose full data is not loaded.
				if (m_scene != null)
					return ((Scene)m_scene).ReferenceId;
				else
					return -1;
			}
		}

		public override string MediaRootDir
		{
			get
			{
				PIMatch piMatch = Parent as PIMatch;
				// The root folder belongs to the parent match; ResetThumbnail relies on it when
				// deciding whether to delete a copy.
				if (piMatch != null)
					return piMatch.MediaRootDir;
				throw new PresenterModelException("PIScene.MediaRootDir: m_scene has no parent document");
			}
		}

		public override DeviceTrackList DeviceTrackList
		{
			get { return (m_scene != null) ? ((Scene)m_scene).DeviceTracks : null; }
		}

		public override long CueIn
		{
			get
			{
				// Cue values are TimeSpan ticks of 100 ns, so 10,000,000 is one second. The full
				// scene is read first, then the basic record.
				if (m_scene != null)
					return m_scene.CueIn.Ticks;
				if (m_sceneBasic != null)
					return m_sceneBasic.CueIn;
				throw new PresenterModelException("PIScene.CueIn: m_sceneBasic==null");
			}
			set
			{
				// The value is written to every layer present. Only a full-scene write marks the
				// match dirty. The setter throws when neither layer exists.
				bool set = false;
				if (m_scene != null)
				{
					m_scene.CueIn = new TimeSpan(value);
					set = true;
					PIMatch piMatch = Parent as PIMatch;
					if (piMatch != null)
					{
						ModifiedDate = DateTime.UtcNow;
						TxManager.Instance.IsDirty(piMatch, DBChange.UpdateSceneCueIn);
					}
				}
				if (m_sceneBasic != null)
				{
					m_sceneBasic.CueIn = value;
					set = true;
				}
				if (set)
				{
					RaisePropertyChanged("CueIn");
				}
				else
				{
					throw new PresenterModelException("PIScene.CueIn.set: m_sceneBasic==null");
				}
			}
		}

		public override long CueOut
		{
			get
			{
				if (m_scene != null)
					return m_scene.CueOut.Ticks;
				if (m_sceneBasic != null)
					return m_sceneBasic.CueOut;
				throw new PresenterModelException("PIScene.CueOut: m_sceneBasic==null");
			}
			set
			{
				bool set = false;
				if (m_scene != null)
				{
					m_scene.CueOut = new TimeSpan(value);
					set = true;
					PIMatch piMatch = Parent as PIMatch;
					if (piMatch != null)
					{
						ModifiedDate = DateTime.UtcNow;
						TxManager.Instance.IsDirty(piMatch, DBChange.UpdateSceneCueOut);
					}
				}
				if (m_sceneBasic != null)
				{
					m_sceneBasic.CueOut = value;
					set = true;
				}
				if (set)
				{
					RaisePropertyChanged("CueOut");
				}
				else
				{
					throw new PresenterModelException("PIScene.CueOut.set: m_sceneBasic==null");
				}
			}
		}

		public override string MediaPath
		{
			get
			{
				// Resolution order: an empty local URL yields the remote URL. A rooted path or a
				// content-scheme URL is returned as is. Anything else, such as clips/a.mp4, is
				// resolved against the media root.
				IMedia media = GetFirstMedia();

				if (m_scene != null && media != null)
				{
					string mediaPath = media.LocalURL;

					if (string.IsNullOrEmpty(mediaPath))
						return media.LocalURLRemote;
					if (Path.IsPathRooted(mediaPath))
						return mediaPath;
					if (mediaPath.StartsWith(MediaSchemes.ContentScheme + ":"))
						return mediaPath;

					return m_presenterContext.MediaManager.GetFullPath(mediaPath);
				}
				if (m_sceneBasic != null)
					return m_sceneBasic.MediaPath;
				return null;
			}
			set
			{
				IMedia media = GetFirstMedia();

				// A rooted path is stored relative to the media root. The value is dropped when
				// the media has no local URL. With only basic data, the setter throws.
				if (media != null && media.LocalURL != null)
				{
					media.LocalURL = Path.IsPathRooted(value) ?
						m_presenterContext.MediaManager.GetRelativePath(value) : value;
				}
				else if (m_sceneBasic != null)
				{
					throw new NotImplementedException();
				}
			}
		}

		private IMedia GetFirstMedia()
		{
			IMedia media = null;

			if (m_scene != null && m_scene.DeviceTracks != null && m_scene.DeviceTracks.Count > 0)
			{
				// We're enumerating the tracks to make sure that we don't pick up the property ones !
				foreach (IDeviceTrack track in m_scene.DeviceTracks)
				{
					// The first track with an empty Kind and at least one media entry wins, and
					// only its first entry is used.
					if (track != null && track.Kind == Guid.Empty && track.MediaList != null && track.MediaList.Count > 0)
					{
						media = track.MediaList[0].Media;
						break;
					}
				}
			}

			return media;
		}

		public override string PreviewPath
		{
			// Preview and PD preview share one value; setting the preview path throws.
			get { return PDPreviewPath; }
			set { throw new NotImplementedException(); }
		}

		public override string PDPreviewPath
		{
			get
			{
				IMedia media = GetFirstMedia();

				if (media != null)
				{
					// This follows MediaPath's resolution but has no content-scheme case, so such
					// a URL would go through the media manager.
					string previewPath = media.PreviewPDURL;

					if (string.IsNullOrEmpty(previewPath))
						return media.PreviewPDURLRemote;
					if (Path.IsPathRooted(previewPath))
						return previewPath;
					return m_presenterContext.MediaManager.GetFullPath(previewPath);
				}
				if (m_sceneBasic != null)
					return m_sceneBasic.PDPreviewPath;
				return null;
			}
			set
			{
				// The setter writes only the basic record. While a first media exists, the getter
				// ignores what was stored here.
				if (m_sceneBasic != null)
				{
					m_sceneBasic.PDPreviewPath = value;
					RaisePropertyChanged("PDPreviewPath");
				}
				else
				{
					throw new PresenterModelException("PIScene.PDPreviewPath.set: m_sceneBasic==null");
				}
			}
		}

		public override bool IsMedialess
		{
			get
			{
				// A scene is medialess only when neither the first media's video properties nor
				// the basic record's media properties exist.
				IMedia media = GetFirstMedia();
				if (media != null && media.VideoProperties != null)
					return false;

				if (m_sceneBasic != null)
				{
					if (m_sceneBasic.MediaProperties != null)
						return false;
				}
				return true;
			}
		}

		public override MediaProperties MediaProperties
		{
			get
			{
				// Order: the private copy, then the first media's video properties, then the basic
				// record's, then the default of 0.04 seconds per frame at 480 by 360.
				if (m_mediaProperties != null)
					return m_mediaProperties;

				IMedia media = GetFirstMedia();
				if (media != null && media.VideoProperties != null)
					return media.VideoProperties;

				if (m_sceneBasic != null && m_sceneBasic.MediaProperties != null)
					return m_sceneBasic.MediaProperties;

				if (m_defaultMediaProperties == null)
				{
					m_defaultMediaProperties = new MediaProperties()
					{
						Duration = 0,
						AverageTimePerFrame = TimeConversion.SecondsToReferenceTime(0.04),
						Width = 480,
						Height = 360,
						PixelAspectRatio = 1,
					};
				}
				return m_defaultMediaProperties;
			}
			set
			{
				// Values are copied into whichever object the getter would return, so a later read
				// gives them back. When no target exists, a private copy is created, and from then
				// on it outranks media added later.
				if (m_mediaProperties != null)
				{
					value.DeepCopyTo(m_mediaProperties);
					RaisePropertyChanged("MediaProperties");
					return;
				}

				IMedia media = GetFirstMedia();
				if (media != null && media.VideoProperties != null)
				{
					value.DeepCopyTo(media.VideoProperties);
				}
				else if (m_sceneBasic != null && m_sceneBasic.MediaProperties != null)
				{
					value.DeepCopyTo(m_sceneBasic.MediaProperties);
				}
				else
				{
					m_mediaProperties = new MediaProperties();
					value.DeepCopyTo(m_mediaProperties);
				}
				RaisePropertyChanged("MediaProperties");
			}
		}

		public override void AddSegment(IPresenterItemSegment piSegment)
		{
			// A parent is required. The segment is added only when the full scene is loaded and
			// the parent is a match; otherwise the call does nothing.
			Common.Guard.ArgumentNull("piSegment", piSegment);
			if (this.Parent == null)
			{
				throw new PresenterModelException("Parent must be non NULL");
			}

			if (Scene != null)
			{
				PIMatch match = this.Parent as PIMatch;
				if (match != null)
				{
					AddChild(piSegment);

					// Store the date modified in UTC
					ModifiedDate = DateTime.UtcNow;
					TxManager.Instance.IsDirty(match, DBChange.AddSegment);
				}
			}
		}

		public override void RemoveSegment(IPresenterItemSegment piSegment)
		{
			Common.Guard.ArgumentNull("piSegment", piSegment);

			if (this.Parent == null)
			{
				throw new PresenterModelException("Parent must be non NULL");
			}

			if (Scene != null)
			{
				PIMatch match = this.Parent as PIMatch;
				if (match != null)
				{
					// Thumbnails and drawing images of the segment are cleared before it leaves
					// the scene.
					piSegment.ResetAllThumbnails();
					piSegment.ResetAllDrawingImages();

					// Remove all AudioComments
					PISegment piSegmentEx = (PISegment)piSegment;
					// All URLs are collected and made absolute before any removal, which keeps the
					// removals out of the enumeration of that list. Each removal then passes a
					// fresh library comment that carries only the URL.
					List<Uri> audioLocs = new List<Uri>();
					if (piSegmentEx.AudioCommentList != null)
					{
						foreach (AudioComment audioComment in piSegmentEx.AudioCommentList)
						{
							Uri loc = audioComment.AudioURL;
							if (!loc.IsAbsoluteUri)
								loc = m_presenterContext.MediaManager.GetAbsoluteUri(loc);
							audioLocs.Add(loc);
						}
						foreach (Uri loc in audioLocs)
						{
							IAudioComment audioComment = TxManager.Instance.LibrarySession.Factory.CreateAudioComment();
							audioComment.AudioURL = loc;
							piSegmentEx.RemoveAudioComment((AudioComment)audioComment, false);
						}
					}

					RemoveChild(piSegment);

					// Store the date modified in UTC
					ModifiedDate = DateTime.UtcNow;
					// The dirty mark follows the removal and the date bump, as in AddSegment.
					TxManager.Instance.IsDirty(match, DBChange.RemoveSegment);
				}
			}
		}

		public override void AddDeviceTrack(Uri videoMedia, MediaProperties videoMediaProperties)
		{
			Common.Guard.ArgumentNull("videoMedia", videoMedia);
			Common.Guard.ArgumentNull("videoMediaProperties", videoMediaProperties);

			if (!MediaInfoFactory.IsMediaSchemeValid(videoMedia))
			{
				throw new PresenterModelException("Video media must be a \"local\" file or the URL scheme must be \"assets-library\"");
			}

			if (this.Parent == null)
			{
				throw new PresenterModelException("Parent must be non NULL");
			}

			// The media info is built for the URI and initialised before the overload that does
			// the work uses it.
			IMediaInfo mediaInfo = MediaInfoFactory.CreateMediaInfo(m_presenterContext.MediaManager, videoMedia);
			mediaInfo.Init(null);

			AddDeviceTrack(mediaInfo, videoMediaProperties);
		}

		public override void AddDeviceTrack(IMediaInfo mediaInfo, MediaProperties videoMediaProperties)
		{
			Common.Guard.ArgumentNull("mediaInfo", mediaInfo);
			Common.Guard.ArgumentNull("videoMediaProperties", videoMediaProperties);

			if (this.Parent == null)
			{
				throw new PresenterModelException("Parent must be non NULL");
			}

			if (Scene != null)
			{
				PIMatch match = this.Parent as PIMatch;
				if (match != null)
				{
					IDocument document = match.Match;
					// Nothing happens unless the media info was actually retrieved.
					if (document != null && mediaInfo.IsInfoRetrieved)
					{
						IMedia media = document.Medias.FirstOrDefault(x => (x.LocalURL == mediaInfo.MediaPath));
						// A new media record with the given path and properties is added to the
						// document for every call.
						media = TxManager.Instance.LibrarySession.Factory.CreateMedia();
						media.LocalURL = mediaInfo.MediaPath;
						media.VideoProperties = videoMediaProperties;
						document.Medias.Add(media);

						IDeviceTrack track = TxManager.Instance.LibrarySession.Factory.CreateDeviceTrack();

						// Synch Offset
						track.SynchOffset = TimeSpan.FromTicks(mediaInfo.SynchOffset);

						// Track Id
						int trackIndex = mediaInfo.TrackIndex;
						if (trackIndex == 0)
						{
							// For the main device track, set the scene's synch offset
							Scene.SynchTimeOffset = TimeSpan.FromTicks(mediaInfo.SynchOffset);
						}

						// A negative index puts the track first and leaves its TrackId unset.
						// Otherwise TrackId is set and the track is inserted at that index.
						if (trackIndex < 0)
						{
							Scene.DeviceTracks.Insert(0, track);
						}
						else
						{
							track.TrackId = trackIndex;
							Scene.DeviceTracks.Insert(trackIndex, track);
						}

						// Media
						ITrimmedMedia trimmedMedia = TxManager.Instance.LibrarySession.Factory.CreateTrimmedMedia();
						track.MediaList.Add(trimmedMedia);
						trimmedMedia.Media = media;

						// CueIn and CueOut
						if (videoMediaProperties.Duration == long.MinValue)
						{
							// When Duration is unknown, we must initialize the CueIn and CueOut with 0
							CueIn = 0;
							CueOut = 0;
						}
						else
						{
							// Otherwise, we need to initialize CueOut with the duration
							CueIn  = 0;
							CueOut = videoMediaProperties.Duration;
						}

						// Store the date modified in UTC
						ModifiedDate = DateTime.UtcNow;
						// Size and original file name are recorded only when the file exists on
						// disk.
						if (mediaInfo.FileExists)
						{
							document.OveralMediaSizeInBytes += mediaInfo.SizeInBytes;

							// Only set the OriginalFilename if the file is available
							media.OriginalFilename = mediaInfo.Filename;
						}

						RaisePropertyChanged("DeviceTrackList");
						TxManager.Instance.IsDirty(match, DBChange.AddDeviceTrack);
					}
				}
			}
		}

		public override void RemoveDeviceTrack(Uri videoMedia)
		{
			Common.Guard.ArgumentNull("videoMedia", videoMedia);

			if (!MediaInfoFactory.IsMediaSchemeValid(videoMedia))
			{
				throw new PresenterModelException("Video media must be a \"local\" file or the URL scheme must be \"assets-library\"");
			}

			if (this.Parent == null)
			{
				throw new PresenterModelException("Parent must be non NULL");
			}

			IMediaInfo mediaInfo = MediaInfoFactory.CreateMediaInfo(m_presenterContext.MediaManager, videoMedia);
			mediaInfo.Init(null);

			RemoveDeviceTrack(mediaInfo);
		}

		public override void RemoveDeviceTrack(IMediaInfo mediaInfo)
		{
			Common.Guard.ArgumentNull("mediaInfo", mediaInfo);

			if (this.Parent == null)
			{
				throw new PresenterModelException("Parent must be non NULL");
			}

			if (Scene != null)
			{
				PIMatch match = this.Parent as PIMatch;
				if (match != null)
				{
					IDocument document = match.Match;
					if (document != null)
					{
						// Media is matched by exact LocalURL against the info's path; when nothing
						// matches, nothing changes.
						IMedia media = document.Medias.FirstOrDefault(x => (x.LocalURL == mediaInfo.MediaPath));
						if (media != null)
						{
							IDeviceTrack track = null;
							foreach (IDeviceTrack deviceTrack in Scene.DeviceTracks)
							{
								foreach (ITrimmedMedia trimMedia in deviceTrack.MediaList)
								{
									if (trimMedia.Media == media)
									{
										track = deviceTrack;
										break;
									}
								}
								if (track != null)
									break;
							}

							// The first track holding this media is removed. The media leaves the
							// document even if no track held it.
							if (track != null)
								Scene.DeviceTracks.Remove(track);
							document.Medias.Remove(media);

							// Store the date modified in UTC
							ModifiedDate = DateTime.UtcNow;
							if (mediaInfo.FileExists)
							{
								// The size subtraction mirrors the addition in AddDeviceTrack and
								// applies only when the file exists.
								document.OveralMediaSizeInBytes -= mediaInfo.SizeInBytes;
							}

							RaisePropertyChanged("DeviceTrackList");
							
							TxManager.Instance.IsDirty(match, DBChange.RemoveDeviceTrack);
						}
					}
				}
			}
		}

		public override void UpdateDeviceTrackDuration(Uri videoMedia, long duration, long sizeOffset)
		{
			Common.Guard.ArgumentNull("videoMedia", videoMedia);

			// This method accepts only file URIs, which is stricter than AddDeviceTrack.
			if (!videoMedia.IsFile)
			{
				throw new PresenterModelException("Video media must be a \"local\" file");
			}

			if (this.Parent == null)
			{
				throw new PresenterModelException("Parent must be non NULL");
			}

			if (Scene != null)
			{
				PIMatch match = this.Parent as PIMatch;
				if (match != null)
				{
					IDocument document = match.Match;
					if (document != null)
					{
						IMedia media = null;
						// The lookup key takes the form the media was stored in: relative to the
						// media root when the file lies under it, otherwise the absolute local
						// path.
						if (m_presenterContext.MediaManager.IsRelativeToMediaRootDirBasePath(videoMedia))
						{
							media = document.Medias.FirstOrDefault(x => (x.LocalURL == m_presenterContext.MediaManager.GetRelativePath(videoMedia.LocalPath)));
						}
						else
						{
							media = document.Medias.FirstOrDefault(x => (x.LocalURL == videoMedia.LocalPath));
						}
						if (media != null)
						{
							media.VideoProperties.Duration = duration;

							// sizeOffset is a delta added to the document total and may be
							// negative.
							document.OveralMediaSizeInBytes += sizeOffset;

							// The CueOut of the PIScene must be updated as well
							CueOut = duration;

							// Store the date modified in UTC
							ModifiedDate = DateTime.UtcNow;
							TxManager.Instance.IsDirty(match, DBChange.UpdateDeviceTrackDuration);
						}
					}
				}
			}
		}

		public override string GetThumbnail(int viewIndex)
		{
			if (m_scene != null)
			{
				// Reading a view's thumbnail can create an empty track property for that index.
				// Without the full scene, every view index returns the basic record's single
				// thumbnail.
				IDeviceTrackProperty deviceTrackProperty = m_scene.DeviceTrackProperties.FindOrCreatePropertyForTrackIndex(viewIndex);
				return GetProcessedPath(deviceTrackProperty.Thumbnail, deviceTrackProperty.ThumbnailRemote);
			}
			else
			{
				if (m_sceneBasic != null)
				{
					return GetProcessedPath(m_sceneBasic.Thumbnail, null);
				}
				throw new PresenterModelException("PIScene.Thumbnail: m_sceneBasic==null");
			}
		}

		public override void SetThumbnail(int viewIndex, Uri imageMedia)
		{
			Common.Guard.ArgumentNull("imageMedia", imageMedia);

			if (!imageMedia.IsFile)
			{
				throw new PresenterModelException("Image media must be a \"local\" file");
			}

			if (this.Parent == null)
			{
				throw new PresenterModelException("Parent must be non NULL");
			}

			if (Scene != null)
			{
				PIMatch match = this.Parent as PIMatch;
				if (match != null)
				{
					IDocument document = match.Match;
					if (document != null)
					{
						// The old thumbnail is reset first, so its size is subtracted and a copy
						// inside the media root is deleted before the new one is recorded.
						ResetThumbnail(viewIndex);

						string path = m_presenterContext.MediaManager.GetRelativePath(imageMedia.LocalPath);
						
						// The path is stored relative to the media root.
						Scene.DeviceTrackProperties.FindOrCreatePropertyForTrackIndex(viewIndex).Thumbnail = path;

						if (System.IO.File.Exists(imageMedia.LocalPath))
						{
							System.IO.FileInfo fileInfo = new System.IO.FileInfo(imageMedia.LocalPath);
							document.OveralMediaSizeInBytes += fileInfo.Length;
						}

						// Store the date modified in UTC
						ModifiedDate = DateTime.UtcNow;
						TxManager.Instance.IsDirty(match, DBChange.SetSceneThumbnail);

						// This needs to go into the match's level as well
						if (viewIndex == 0)
						{
							// Only view 0 reaches the match, and only when the match has no
							// thumbnail, since IsPIMatchThumbnailToBeReplaced returns false.
							if (String.IsNullOrEmpty(match.Thumbnail) || IsPIMatchThumbnailToBeReplaced())
							{
								DoSetThumbnailOnPIMatch(match, imageMedia);
							}
						}
					}
				}
			}
		}

		// Create a new thumbnail next to the original image of a scene's device track 0
		private void DoSetThumbnailOnPIMatch(PIMatch piMatch, Uri imageMedia)
		{
			string sourcePath = imageMedia.LocalPath;

			FileInfo f = new FileInfo(sourcePath);
			// The copy goes into the source's own folder; for /media/shot.png the result is
			// /media/DocumentThumbnail.png.
			string destPath = Path.Combine(f.DirectoryName, DOCUMENT_THUMBNAIL + f.Extension);

			// We're copying chunck by chunck to avoid OutOfMemory exceptions...
			int bufferSize = 1048576;
			using (FileStream destFile = new FileStream(destPath, FileMode.OpenOrCreate, FileAccess.Write))
			{
				using (FileStream sourceFile = new FileStream(sourcePath, FileMode.Open, FileAccess.Read))
				{
					// OpenOrCreate does not truncate an existing file, so fixing the length first
					// stops a longer old copy from keeping trailing bytes.
					destFile.SetLength(sourceFile.Length);

					int bytesRead = -1;
					byte[] buffer = new byte[bufferSize];

					// Each pass copies up to one MiB and the loop stops when Read returns 0.
					while ((bytesRead = sourceFile.Read(buffer, 0, bufferSize)) > 0)
					{
						destFile.Write(buffer, 0, bytesRead);
					}
				}
			}

			piMatch.SetThumbnail(new Uri(destPath));
		}

		private bool IsPIMatchThumbnailToBeReplaced()
		{
			// Fixed at false, so an existing match thumbnail is kept.
			return false;
		}

		public override void ResetThumbnail(int viewIndex)
		{
			// There is nothing to undo when no thumbnail is set. Reading it throws when neither
			// layer exists.
			string path = GetThumbnail(viewIndex);
			if (string.IsNullOrEmpty(path))
				return;

			if (this.Parent == null)
			{
				throw new PresenterModelException("Parent must be non NULL");
			}
		
			if (Scene != null)
			{
				PIMatch match = this.Parent as PIMatch;
				if (match != null)
				{
					IDocument document = match.Match;
					if (document != null)
					{
						IDeviceTrackProperty deviceTrackProperty = Scene.DeviceTrackProperties.FindOrCreatePropertyForTrackIndex(viewIndex);
						// Both the local and the remote references are cleared.
						deviceTrackProperty.Thumbnail = null;
						deviceTrackProperty.ThumbnailRemote = null;

						System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
						if (fileInfo.Exists)
						{
							// The size is subtracted for any existing file, even one outside the
							// media root that is then left in place.
							document.OveralMediaSizeInBytes -= fileInfo.Length;
						}

						// Store the date modified in UTC
						ModifiedDate = DateTime.UtcNow;
						TxManager.Instance.IsDirty(match, DBChange.ResetSceneThumbnail);

						// Take care of removing the copy thumbnail if need be
						if ((fileInfo.Exists) && (fileInfo.DirectoryName == MediaRootDir))
						{
							try
							{
								fileInfo.Delete();
							}
							catch (Exception)
							{
								// Nothing we can do here
							}
						}
					}
				}
			}
		}

		public override void ResetAllThumbnails()
		{
			foreach (int viewIndex in ViewIndices)
			{
				// Negative view indices are skipped.
				if (viewIndex < 0)
					continue;

				ResetThumbnail(viewIndex);
			}
		}

		// ---------------------------------------- Specific PIScene methods

		public override bool HasDefaultName
		{
			// The Name getter throws when neither layer exists, so this check throws then too.
			get { return string.IsNullOrEmpty(Name); }
		}

		internal void SetDefaultName()
		{
			// The name comes from the factory's delegate when one is set. The Name setter ignores
			// it while the full scene is missing.
			if (m_presenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameSetterForPIScene != null)
				Name = m_presenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameSetterForPIScene(this);
		}

		protected bool GetScene()
		{
			if (m_scene == null)
			{
				return false;
			}
			return true;
		}

		protected bool GetDrawingDocument()
		{
			// This does no more than GetScene.
			if (!GetScene())
			{
				return false;
			}

			return true;
		}

		protected void ClipSegmentSafe(IPresenterItemSegment segment)
		{
			// Clipping needs the basic layer, so without it the segment keeps its bounds.
			if (m_sceneBasic != null)
			{
				ClipSector(segment);
			}
		}

		// When IScene change, raise notifications on this object
		void Scene_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Scene names map to this item's names: Thumbnail and ThumbnailRemote both become view
			// 0's Thumbnail, CreationDate becomes CreatedDate, and other names are ignored.
			if (e.PropertyName == "Name")
			{
				RaisePropertyChanged("Name");
			}
			else if (e.PropertyName == "Description")
			{
				RaisePropertyChanged("Description");
			}
			else if (e.PropertyName == "Thumbnail")
			{
				RaiseViewPropertyChanged(0, "Thumbnail");
			}
			else if (e.PropertyName == "ThumbnailRemote")
			{
				RaiseViewPropertyChanged(0, "Thumbnail");
			}
			else if (e.PropertyName == "ModifiedDate")
			{
				RaisePropertyChanged("ModifiedDate");
			}
			else if (e.PropertyName == "CreationDate")
			{
				RaisePropertyChanged("CreatedDate");
			}
		}
	}
}
