/*
 * Presents one match document to the local presenter, either as a light summary (m_matchBasicPlus)
 * or as the full library document (m_match), which is loaded on demand. Getters read the loaded
 * document first, then the summary, and otherwise start a background load through GetMatchAsync
 * and return a fallback until it completes. Setters load synchronously through GetMatch, edit the
 * document, stamp ModifiedDate and mark the match dirty in TxManager; UpdateDB then commits and
 * pushes any new ids into the content references of the match and its scenes and segments.
 * CreateFromLibraryDocument builds the PIScene and PISegment tree from a document, and
 * UpdateFromLibraryDocument rebinds an identical existing tree after a rollback. Owner
 * collections, the audio comment list and the attached-file list are built lazily and cached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Collections.ObjectModel;

using Renmevik.Component.ReporterLib;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Common;

namespace Renmevik.Model.LocalPresenter
{
	////////////////////////////////////////////////////////////////////////////////
	// LocalPresenter Match

	public class PIMatch : Renmevik.Model.PresenterCommon.PIMatch, IPresenterItemMatch, IPresenterItemSynchronization
	{
		/// <summary>
		/// Summary record used by getters while the full document is absent. The constructor and
		/// the MatchBasic setter cast whatever MatchBasic they get to RGMatchExtended, so any other
		/// MatchBasic type throws InvalidCastException there.
		/// </summary>
		protected RGMatchExtended m_matchBasicPlus;
		/// <summary>
		/// Full library document; null until loaded. IsRetrieved, State and most getters branch on
		/// whether it is null.
		/// </summary>
		protected IDocument m_match;
		/// <summary>
		/// Cached attached-file entries with absolute URIs; AttachedFileList rebuilds it whenever
		/// its count differs from the document's list, and AddAttachedFile/RemoveAttachedFile keep
		/// it in step by hand.
		/// </summary>
		protected ObservableCollection<DownloadFileInfo> m_attachedFiles;
		/// <summary>
		/// Null means the owner collections have not been looked up yet; GetOwnerCollectionList
		/// fills it once from the local DB.
		/// </summary>
		protected ObservableCollection<IPresenterItemCollection> m_ownerCollectionList;
		/// <summary>
		/// Lazily built aggregate of match and scene audio comments; InvalidateData sets it back to
		/// null so the next read rebuilds it.
		/// </summary>
		protected AudioCommentList m_audioCommentList;
		protected ObservableCollection<IPresenterItemStatusInfo> m_statusInfoList;
		/// <summary>
		/// Set only by DoDeleteMatch; State then reports Deleted and UpdateDB does nothing.
		/// </summary>
		protected bool m_isDeleted = false;
		/// <summary>
		/// True while CreateFromLibraryDocument is building children, so State reports Incomplete
		/// even though m_match is already set.
		/// </summary>
		protected bool m_isTemporaryIncomplete = false;
		/// <summary>
		/// Wrapper taken from m_match.Drawing.DrawingDocument.Document; HasDrawingDocument and the
		/// DrawingDocument getter depend on it being set.
		/// </summary>
		protected Renmevik.Model.LibraryExtension.DrawingDocumentWrapper m_drawingDocumentWrapper = null;
		private string m_externalSerialization;
		/// <summary>
		/// Mirrors whether the document's Kind is Composition; CreateFromLibraryDocument overwrites
		/// it from the document.
		/// </summary>
		private bool m_isContainerForStoryboard = false;
		/// <summary>
		/// Segment waiting for a deferred DeleteSegment until the document finishes loading; holds
		/// one segment at a time.
		/// </summary>
		private IPresenterItemSegment m_piSegmentOnDeletion = null;
		/// <summary>
		/// Result of the library session's document lock, as last set through the IsLocked setter.
		/// </summary>
		private bool m_isLocked = false;
		/// <summary>
		/// In-process flag independent of the library lock; read and written only under
		/// m_lockObject2.
		/// </summary>
		private bool m_isLocked2 = false;
		private object m_lockObject2 = new object();
		/// <summary>
		/// Guards creation of the scene tree so a background load completion and a synchronous
		/// GetMatch cannot both build children for the same match.
		/// </summary>
		private object m_criticalSectionObject = new object();
		/// <summary>
		/// Owner list starts null so its first use triggers the DB lookup in
		/// GetOwnerCollectionList.
		/// </summary>
		internal PIMatch()
		{
			m_statusInfoList = new ObservableCollection<IPresenterItemStatusInfo>();
			m_attachedFiles = new ObservableCollection<DownloadFileInfo>();
			m_ownerCollectionList = null;
		}

		/// <summary>
		/// Builds a match from its summary; the content reference is taken from the summary's pool,
		/// collection and id, and the full document is left unloaded.
		/// </summary>
		internal PIMatch(MatchBasic matchBasic)
			: this()
		{
			if (matchBasic == null)
				throw new PresenterModelException("Cannot create a PIMatch with a null MatchBasic.");

			m_matchBasicPlus = (RGMatchExtended)matchBasic;
			m_contentReference = new DCPReference(matchBasic.ContentPoolId, matchBasic.CollectionId, matchBasic.Id);
		}

		/// <summary>
		/// Propagates the document's current identity into the content references of the match,
		/// every scene and every segment, and into the summaries' Ids. A positive match Id is used
		/// directly; otherwise the document Guid is used, and with neither a NotSupportedException
		/// is thrown. Scenes and segments whose Id is still 0 fall back to their ReferenceId.
		/// m_match must be loaded, since its Id is read first. Example: matchId 0 with a Guid set
		/// gives Guid-based references such as (Guid, [sceneId, segmentId]) for segments.
		/// </summary>
		internal void UpdateContentReferences(bool bNotify)
		{
			long poolId = ContentReference.PoolId;
			long collectionId = ContentReference.CollectionId;
			long matchId = m_match.Id;

			//with notification
			if (bNotify)
			{
				//MatchId
				if (matchId > 0)
					ContentReference = new DCPReference(poolId, collectionId, matchId);
				else if (m_match.Guid != Guid.Empty)
				{
					// Guid-only reference: pool and collection are kept but no match id exists
					// yet, so the Guid identifies the match.
					ContentReference = new DCPReference(poolId, collectionId);
					ContentReference.MatchUuid = m_match.Guid;
				}
				else
					throw new NotSupportedException();

				// Keeps the summary's Id in step so getters that fall back to the summary report
				// the committed id.
				if (m_matchBasicPlus != null)
					m_matchBasicPlus.Id = matchId;

				foreach (IPresenterItemScene presenterItem in m_scenes)
				{
					PIScene piScene = (PIScene)presenterItem;

					//SceneId
					long sceneId = piScene.Scene.Id;
					// A scene not yet saved has Id 0; its ReferenceId is used instead so the
					// reference still points at a distinct scene.
					if (sceneId == 0)
						sceneId = piScene.Scene.ReferenceId;

					// With notification, each reference is replaced with a new object through the
					// ContentReference setter; the branch below instead mutates the existing
					// objects in place, which needs them to be non-null.
					if (matchId > 0)
						presenterItem.ContentReference = new DCPReference(poolId, collectionId, matchId, sceneId);
					else if (m_match.Guid != Guid.Empty)
						presenterItem.ContentReference = new DCPReference(m_match.Guid, new long[] { sceneId });
					else
						throw new NotSupportedException();

					if (piScene.SceneBasic != null)
						piScene.SceneBasic.Id = sceneId;

					foreach (IPresenterItemSegment presenterItemSegment in presenterItem.SegmentList)
					{
						PISegment piSegment = (PISegment)presenterItemSegment;

						//SegmentId
						long segmentId = piSegment.Segment.Id;
						// Same fallback as for scenes: an unsaved segment is identified by its
						// ReferenceId.
						if (segmentId == 0)
							segmentId = piSegment.Segment.ReferenceId;

						if (matchId > 0)
							presenterItemSegment.ContentReference = new DCPReference(poolId, collectionId, matchId, sceneId, segmentId);
						else if (m_match.Guid != Guid.Empty)
							presenterItemSegment.ContentReference = new DCPReference(m_match.Guid, new long[] { sceneId, segmentId });
						else
							throw new NotSupportedException();
						if (piSegment.SegmentBasic != null)
							piSegment.SegmentBasic.Id = segmentId;
					}
				}
			}
			//without notification
			else
			{
				//MatchId
				if (matchId > 0)
					ContentReference.MatchId = matchId;
				else if (m_match.Guid != Guid.Empty)
					ContentReference.MatchUuid = m_match.Guid;
				else
					throw new NotSupportedException();

				// In-place path: the existing reference objects of the match, scenes and segments
				// are edited field by field.
				if (m_matchBasicPlus != null)
					m_matchBasicPlus.Id = matchId;

				foreach (IPresenterItemScene presenterItem in m_scenes)
				{
					PIScene piScene = (PIScene)presenterItem;

					//SceneId
					long sceneId = piScene.Scene.Id;
					if (sceneId == 0)
						sceneId = piScene.Scene.ReferenceId;

					if (matchId > 0)
						presenterItem.ContentReference.MatchId = matchId;
					else if (m_match.Guid != Guid.Empty)
						presenterItem.ContentReference.MatchUuid = m_match.Guid;
					else
						throw new NotSupportedException();

					// The scene id is written separately because, unlike the notifying path, no
					// new reference carrying it is built.
					presenterItem.ContentReference.SceneId = sceneId;

					if (piScene.SceneBasic != null)
						piScene.SceneBasic.Id = sceneId;

					foreach (IPresenterItemSegment presenterItemSegment in presenterItem.SegmentList)
					{
						PISegment piSegment = (PISegment)presenterItemSegment;

						//SegmentId
						long segmentId = piSegment.Segment.Id;
						if (segmentId == 0)
							segmentId = piSegment.Segment.ReferenceId;

						if (matchId > 0)
							presenterItemSegment.ContentReference.MatchId = matchId;
						else if (m_match.Guid != Guid.Empty)
							presenterItemSegment.ContentReference.MatchUuid = m_match.Guid;
						else
							throw new NotSupportedException();

						// Scene and segment ids are both rewritten so a segment's reference
						// matches its scene after a scene id changes from 0 to a saved id.
						presenterItemSegment.ContentReference.SceneId = sceneId;
						presenterItemSegment.ContentReference.SegmentId = segmentId;

						if (piSegment.SegmentBasic != null)
							piSegment.SegmentBasic.Id = segmentId;
					}
				}
			}
		}

		/// <summary>
		/// With only the summary present, the child count comes from the summary's SceneCount, so
		/// callers can show a count without loading the document.
		/// </summary>
		public override int GetChildCount()
		{
			if (m_matchBasicPlus != null && m_match == null)
			{
				return m_matchBasicPlus.SceneCount;
			}

			return base.GetChildCount();
		}

		/// <summary>
		/// Empty only when neither a summary nor a document is held.
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				return (m_matchBasicPlus == null) && (m_match == null);
			}
		}

		/// <summary>
		/// True when the given summary is for this match and either no summary is held yet or the
		/// given one is newer. Example: held ModifiedDate 10:00 and incoming 10:05 gives true;
		/// equal dates give false. Id goes through TxManager, so the content reference must be set.
		/// </summary>
		public override bool IsInvalidateRequired(MatchBasic matchBasic)
		{
			return (matchBasic != null) && (matchBasic.Id == Id) && ((m_matchBasicPlus == null) || (ModifiedDate < matchBasic.ModifiedDate));
		}

		/// <summary>
		/// Accepts only a summary for the same Id and swaps it in through the MatchBasic setter,
		/// which raises all summary-backed notifications.
		/// </summary>
		public override void Invalidate(MatchBasic matchBasic)
		{
			if (matchBasic == null || matchBasic.Id != Id)
			{
				throw new PresenterModelException("Cannot Invalidate PIMatch. Wrong matchBasic argument.");
			}

			MatchBasic = matchBasic;
		}

		//does nothing in the local presenter implementation
		public override void SetIsRetrievingMatchBasic()
		{
		}

		/// <summary>
		/// Replaces the summary; the value must not be null since its Id is read. The content
		/// reference is rebuilt only when the summary has a non-zero Id, and a change notification
		/// is raised for every property that can be served from the summary.
		/// </summary>
		internal MatchBasic MatchBasic
		{
			get
			{
				return m_matchBasicPlus;
			}
			set
			{
				m_matchBasicPlus = (RGMatchExtended)value;

				if (m_matchBasicPlus.Id != 0)
					this.ContentReference = new DCPReference(m_matchBasicPlus.ContentPoolId, m_matchBasicPlus.CollectionId, m_matchBasicPlus.Id);

				RaisePropertyChanged("Id");
				RaisePropertyChanged("Name");
				RaisePropertyChanged("Description");
				RaisePropertyChanged("Thumbnail");
				RaisePropertyChanged("AnnotationCount");
				RaisePropertyChanged("CreatedDate");
				RaisePropertyChanged("ModifiedDate");
				RaisePropertyChanged("IsTrailer");
				RaisePropertyChanged("Trailer");
				RaisePropertyChanged("OverallVideoDuration");
				RaisePropertyChanged("TotalViewCount");
				RaisePropertyChanged("KeywordList");
				RaisePropertyChanged("IsKeywordListNull");
				RaisePropertyChanged("Signature");
				RaisePropertyChanged("OverallMediaSizeInBytes");
				RaisePropertyChanged("AttachedFileList");
			}
		}

		/// <summary>
		/// Getter returns the document only once loaded; before that it starts a background load
		/// and returns null. The setter unsubscribes from the old document and subscribes to the
		/// new one, so document property changes are re-raised under presenter names by
		/// Match_PropertyChanged.
		/// </summary>
		public IDocument Match
		{
			get
			{
				if (GetMatchAsync())
				{
					return m_match;
				}
				return null;
			}
			internal set
			{
				if (m_match != null)
				{
					m_match.PropertyChanged -= Match_PropertyChanged;
				}

				if (value == null)
				{   
					// Must run before m_match is replaced, since it copies the outgoing document's
					// values into the summary so getters that fall back to the summary stay
					// current.
					UpdateMatchBasicPlus();
				}

				m_match = value;
				
				if (m_match != null)
				{
					// Subscribing here and unsubscribing at the top of the setter keeps one
					// handler per document even when the same document is assigned twice.
					m_match.PropertyChanged += Match_PropertyChanged;

					//sort keyword
					if (m_match.Keywords != null)
						m_match.Keywords.Sort();
				}
				else
				{
					// Iterates a copy because RemoveChild removes from m_scenes. m_match is
					// already null at this point, so RemoveChild leaves the dropped document's own
					// scene list untouched.
					foreach (IPresenterItemScene item in new List<IPresenterItemScene>(m_scenes))
					{
						RemoveChild(item);
					}
				}
			}
		}

		internal bool IsMatchNull
		{
			get
			{
				return m_match == null;
			}
		}

		/// <summary>
		/// Plain add with no device track; appends the scene at the end of the list.
		/// </summary>
		public override void AddChild(IPresenterItem item)
		{
			AddChild(item, null, null);
		}

		/// <summary>
		/// Appends a scene: it must be a PIScene with no parent. A scene without a reference gets a
		/// copy of the match's reference with SceneId long.MinValue as a placeholder, which is
		/// replaced by the scene's ReferenceId once added. The library scene is added to the
		/// document's scene list only if it is not already there, so the presenter tree and the
		/// document stay in step.
		/// </summary>
		private void AddChild(IPresenterItem item, Uri videoMedia, MediaProperties videoMediaProperties)
		{
			// Object required
			var piScene = item as PIScene;
			if (piScene == null)
				throw new PresenterModelException("PIMatch.AddChild: PIScene expected");

			// Invalid operation
			if (item.Parent != null)
				throw new PresenterModelException("PIMatch.AddChild: item.Parent != null");

			// Invalid operation
			if (m_scenes == null)
				throw new PresenterModelException("PIMatch.AddChild: m_scenes == null");

			// Set content reference (from owner match)
			if (item.ContentReference == null && ContentReference != null)
			{
				// A copy, so later changes to the scene's reference do not alter the match's
				// reference object.
				item.ContentReference = new DCPReference(ContentReference);
				item.ContentReference.SceneId = long.MinValue;
			}

			// Set item parent
			item.Parent = this;

			// Connect interest in properties changes on scene
			item.PropertyChanged += Scene_PropertyChanged;

			// Finally add item to the scene list
			int sceneId = m_scenes.Count;

			// m_scenes and m_sections are kept at the same indices; every add, insert, remove and
			// move touches both.
			m_scenes.Insert(sceneId, piScene);
			m_sections.Insert(sceneId, piScene);

			var currentScene = item as PIScene;
			if (m_match != null &&
				m_match.Scenes != null &&
				currentScene != null &&
				!currentScene.IsSceneNull &&
				m_match.Scenes.IndexOf(currentScene.Scene) < 0)
			{
				// When called from CreateFromLibraryDocument the scene is already in the document,
				// so IndexOf finds it and nothing is duplicated.
				m_match.Scenes.Add(currentScene.Scene);
			}

			// Update scene's content reference content id
			if (piScene.ContentReference.SceneId == long.MinValue)
			{
				// Replaces the long.MinValue placeholder with the scene's ReferenceId, and copies
				// it to the scene's summary so both report the same id.
				piScene.ContentReference.SceneId = piScene.Scene.ReferenceId;

				if (currentScene != null && currentScene.SceneBasic != null)
				{
					currentScene.SceneBasic.Id = piScene.ContentReference.SceneId;
				}
			}

			// add device track, if needed (this only make sense if the scene has a ref id and nor SceneId and media info is passed)
			if (videoMedia != null && videoMediaProperties != null)
			{
				// The device track is added only when both the media URI and its properties are
				// given.
				piScene.AddDeviceTrack(videoMedia, videoMediaProperties);
			}

			// Notify owners
			NotifyPresenterItemAdded(item);
		}

		/// <summary>
		/// Same rules as AddChild, but the scene goes to the given position, a reference is copied
		/// from the match whenever the scene has none, and no device track is added. The library
		/// scene, when missing from the document, is appended at the end of the document's scene
		/// list whatever the index.
		/// </summary>
		public override void InsertChild(
			int index,
			IPresenterItem item)
		{
			// Object required
			var piScene = item as PIScene;
			if (piScene == null)
				throw new PresenterModelException("PIMatch.InsertChild: PIScene expected");

			// Invalid operation
			if (item.Parent != null)
				throw new PresenterModelException("PIMatch.InsertChild: item.Parent != null");

			// Invalid operation
			if (m_scenes == null)
				throw new PresenterModelException("PIMatch.InsertChild: m_scenes == null");

			// Set content reference (from owner match)
			if (item.ContentReference == null)
			{
				item.ContentReference = new DCPReference(ContentReference);
				item.ContentReference.SceneId = long.MinValue;
			}

			// Set item parent
			item.Parent = this;

			// Connect interest in properties changes on scene
			item.PropertyChanged += Scene_PropertyChanged;

			// Finally add item to the scene list
			m_scenes.Insert(index, piScene);
			// Insert into both parallel lists at the same index; an index outside 0..Count throws
			// from the collection.
			m_sections.Insert(index, piScene);

			var currentScene = item as PIScene;
			if (m_match != null &&
				m_match.Scenes != null &&
				currentScene != null &&
				!currentScene.IsSceneNull &&
				m_match.Scenes.IndexOf(currentScene.Scene) < 0)
			{
				m_match.Scenes.Add(currentScene.Scene);
			}

			// Update scene's content reference content id
			if (piScene.ContentReference.SceneId == long.MinValue)
			{
				piScene.ContentReference.SceneId = piScene.Scene.ReferenceId;

				if (currentScene != null && currentScene.SceneBasic != null)
				{
					currentScene.SceneBasic.Id = piScene.ContentReference.SceneId;
				}
			}

			// Notify owners
			NotifyPresenterItemAdded(item);
		}

		/// <summary>
		/// Accepts any IPresenterItemScene. The change handler is detached before the index lookup,
		/// and Parent is cleared only when the scene belongs to this match. On success the library
		/// scene is removed from the document and owners are told the old index; a scene not in the
		/// list returns false with no notification.
		/// </summary>
		public override bool RemoveChild(IPresenterItem item)
		{
			// Object required
			var piScene = item as IPresenterItemScene;
			if (piScene == null)
				throw new PresenterModelException("PIMatch.AddChild: PIScene expected");

			// Invalid operation
			if (m_scenes == null)
				throw new PresenterModelException("PIMatch.RemoveChild: m_scenes == null");

			// Disconnect interest in properties changes on scene
			item.PropertyChanged -= Scene_PropertyChanged;

			// Finally remove item from the scene list
			int sceneId = m_scenes.IndexOf(piScene);
			// Break link with item's parent, only when it is this match's scene
			if (sceneId >= 0)
				item.Parent = null;
			// The index captured just above is reported in the removal notification, since it can
			// no longer be found after removal.
			bool ret = m_scenes.Remove(piScene);
			m_sections.Remove(piScene);

			if (ret)
			{
				var currentScene = item as PIScene;
				if (m_match != null &&
					m_match.Scenes != null &&
					currentScene != null &&
					!currentScene.IsSceneNull)
				{
					// Removed by position found through IndexOf, and only when the document still
					// holds the scene.
					int i = m_match.Scenes.IndexOf(currentScene.Scene);
					if (i >= 0)
					{
						m_match.Scenes.RemoveAt(i);
					}
				}

				// Notify owners
				NotifyPresenterItemRemoved(item, sceneId);
			}

			return ret;
		}

		/// <summary>
		/// Moves a scene within both lists; newIndex must lie within 0..Count-1 of the current
		/// list. Example with 3 scenes, moving index 0 to 2: RemoveAt(0) leaves 2 items and
		/// Insert(2) places it last. Returns true even when the index is unchanged, and the
		/// document's own scene order is not touched.
		/// </summary>
		public override bool MoveChild(IPresenterItem item, int newIndex)
		{
			// Object required
			var piScene = item as IPresenterItemScene;
			if (piScene == null)
				throw new PresenterModelException("PIMatch.MoveChild: PIScene expected");

			// Get orginal index
			int oldIndex = m_scenes.IndexOf(piScene);

			// Ensure this is a valid index
			if (oldIndex < 0)
				throw new PresenterModelException("PIMatch.MoveChild: item not in list");

			if (newIndex < 0 || newIndex >= m_scenes.Count)
				throw new PresenterModelException("PIMatch.MoveChild: newIndex invalid");

			// Move the item
			if (newIndex != oldIndex)
			{
				m_scenes.RemoveAt(oldIndex);
				m_sections.RemoveAt(oldIndex);

				m_scenes.Insert(newIndex, piScene);
				m_sections.Insert(newIndex, piScene);

				// Notify owners
				NotifyPresenterItemMoved(item, oldIndex, newIndex);
			}

			return true;
		}

		/// <summary>
		/// Only updateDB false is accepted; after adding, SceneList and OverallVideoDuration
		/// notifications are raised because both depend on the scene set.
		/// </summary>
		public override void AddChild(IPresenterItem item, bool updateDB)
		{
			//ignore UseTransaction
			if (updateDB)
			{
				throw new PresenterModelException("PIMatch.AddChildDB: updateDB==true is not supported");
			}

			AddChild(item);

			//local only supoort
			RaisePropertyChanged("SceneList");
			RaisePropertyChanged("OverallVideoDuration");
		}

		/// <summary>
		/// Mirrors the add: updateDB true is rejected, and the scene list and duration
		/// notifications follow the removal.
		/// </summary>
		public override bool RemoveChild(IPresenterItem item, bool updateDB)
		{
			//ignore UseTransaction
			if (updateDB)
			{
				throw new PresenterModelException("PIMatch.AddChildDB: updateDB==true is not supported");
			}

			bool b = RemoveChild(item);

			//local only supoort
			RaisePropertyChanged("SceneList");
			RaisePropertyChanged("OverallVideoDuration");

			return b;
		}

		public override bool MoveChild(IPresenterItem item, int newIndex, bool updateDB)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Only the AudioCommentList flag is handled; dropping the cache makes the next
		/// AudioCommentList read rebuild it from the document and scenes.
		/// </summary>
		public override void InvalidateData(PresenterItemInvalidateEnum invalidateFlags)
		{
			if ((invalidateFlags & PresenterItemInvalidateEnum.AudioCommentList) != PresenterItemInvalidateEnum.None)
			{
				m_audioCommentList = null;
				RaisePropertyChanged("AudioCommentList");
			}
		}

		/// <summary>
		/// When the document isn't loaded, GetMatchAsync starts a background load and returns
		/// false, so the getter yields null until the load completes.
		/// </summary>
		public override string WebUrl
		{
			get
			{
				string webURL = null;
				if (m_match != null)
				{
					webURL = m_match.UrlOfUploadedInstance;
				}
				else if (GetMatchAsync())
				{
					webURL = m_match.UrlOfUploadedInstance;
				}
				return webURL;
			}
			set
			{
				// ModifiedDate is set before the URL because the ModifiedDate setter clears
				// UrlOfUploadedInstance; reversing the two lines would wipe the value just
				// written.
				if (GetMatch() && m_match != null)
				{
					ModifiedDate = DateTime.UtcNow;
					m_match.UrlOfUploadedInstance = value;
					TxManager.Instance.IsDirty(this, DBChange.UpdateWebUrl);
				}
			}
		}

		public override string PrintUrl
		{
			get
			{
				//document does not give this information, to be developped later in the remote only
				return null;
			}
		}

		/// <summary>
		/// The id is resolved by TxManager from the content reference; a null reference throws.
		/// </summary>
		public override long Id
		{
			get
			{
				if (m_contentReference != null)
				{
					return TxManager.Instance.GetMatchId(m_contentReference);
				}
				throw new PresenterModelException("PIMatch.Id: m_contentReference shouldn't be null");
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Read order is loaded document, then summary, then a background load that leaves the
		/// result null. The setter loads synchronously and marks the match dirty as a rename.
		/// </summary>
		public override string Name
		{
			get
			{
				string name = null;
				if (m_match != null)
				{
					name = m_match.Name;
				}
				else if (m_matchBasicPlus != null)
				{
					name = m_matchBasicPlus.Name;
				}
				else if (GetMatchAsync())
				{
					name = m_match.Name;
				}
				return name;
			}
			set
			{
				// GetMatch returns true even when the loaded document failed validation and was
				// only logged, so m_match is checked as well before editing.
				if (GetMatch() && m_match != null)
				{
					m_match.Name = value;
					ModifiedDate = DateTime.UtcNow;
					TxManager.Instance.IsDirty(this, DBChange.RenameMatch);
				}
			}
		}

		/// <summary>
		/// Same fallback order as Name; the document's CommentDescription backs Description.
		/// </summary>
		public override string Description
		{
			get
			{
				if (m_match != null)
				{
					return m_match.CommentDescription;
				}
				else if (m_matchBasicPlus != null)
				{
					return m_matchBasicPlus.Description;
				}
				else if (GetMatchAsync())
				{
					return m_match.CommentDescription;
				}
				return null;
			}
			set
			{
				if (GetMatch() && m_match != null)
				{
					m_match.CommentDescription = value;
					ModifiedDate = DateTime.UtcNow;
					TxManager.Instance.IsDirty(this, DBChange.CommentMatch);
				}
			}
		}

		/// <summary>
		/// Resolves the thumbnail path: a rooted local path is returned as is, a relative one is
		/// resolved through the MediaManager, an empty local value falls back to the remote
		/// thumbnail, and an empty string means neither exists. Null is returned only when no
		/// document or summary is available yet.
		/// </summary>
		public override string Thumbnail
		{
			get
			{
				if (m_match != null)
				{
					if (string.IsNullOrEmpty(m_match.Thumbnail))
					{
						if (!string.IsNullOrEmpty(m_match.ThumbnailRemote))
						{
							return m_match.ThumbnailRemote;
						}

						return string.Empty;
					}
					else
					{
						if (Path.IsPathRooted(m_match.Thumbnail))
						{
							return m_match.Thumbnail;
						}
						return m_presenterContext.MediaManager.GetFullPath(m_match.Thumbnail);
					}
				}
				else if (m_matchBasicPlus != null)
				{
					if (string.IsNullOrEmpty(m_matchBasicPlus.Thumbnail))
					{
						if (!string.IsNullOrEmpty(m_matchBasicPlus.ThumbnailRemote))
						{
							return m_matchBasicPlus.ThumbnailRemote;
						}

						return string.Empty;
					}
					else
					{
						if (Path.IsPathRooted(m_matchBasicPlus.Thumbnail))
						{
							return m_matchBasicPlus.Thumbnail;
						}
						return m_presenterContext.MediaManager.GetFullPath(m_matchBasicPlus.Thumbnail);
					}
				}
				else if (GetMatchAsync())
				{
					if (string.IsNullOrEmpty(m_match.Thumbnail))
					{
						if (!string.IsNullOrEmpty(m_match.ThumbnailRemote))
						{
							return m_match.ThumbnailRemote;
						}

						return string.Empty;
					}
					else
					{
						if (Path.IsPathRooted(m_match.Thumbnail))
						{
							return m_match.Thumbnail;
						}
						else
						{
							return m_presenterContext.MediaManager.GetFullPath(m_match.Thumbnail);
						}
					}
				}
				return null;
			}
			set
			{
				// An empty value removes the thumbnail; any other value must parse as an absolute
				// URI, and SetThumbnail then rejects it unless it is a file URI.
				if (string.IsNullOrEmpty(value))
				{
					ResetThumbnail();
				}
				else
				{
					SetThumbnail(new Uri(value));
				}
			}
		}

		/// <summary>
		/// DateTime.MinValue stands for an unknown date while nothing is loaded.
		/// </summary>
		public override DateTime CreatedDate
		{
			get
			{
				if (m_match != null)
				{
					return m_match.Date;
				}
				else if (m_matchBasicPlus != null)
				{
					return m_matchBasicPlus.Date;
				}
				else if (GetMatchAsync())
				{
					return m_match.Date;
				}
				return DateTime.MinValue;
			}
		}

		public override DateTime ModifiedDate
		{
			get
			{
				if (m_match != null)
				{
					return m_match.ModifiedDate;
				}
				else if (m_matchBasicPlus != null)
				{
					return m_matchBasicPlus.ModifiedDate;
				}
				else if (GetMatchAsync())
				{
					return m_match.ModifiedDate;
				}
				return DateTime.MinValue;
			}
			// Every modification stamp also clears the uploaded instance URL, so a local edit
			// makes any previous upload link stale; the stamp itself marks the match dirty.
			set
			{
				if (GetMatch() && m_match != null)
				{
					m_match.ModifiedDate = value;
					m_match.UrlOfUploadedInstance = null;
					TxManager.Instance.IsDirty(this, DBChange.UpdateMatchModifiedDate);
				}
			}
		}

		/// <summary>
		/// The document's keyword list is cast to KeywordList; the setter is not supported.
		/// </summary>
		public override KeywordList KeywordList
		{
			get
			{
				if (m_match != null)
				{
					return (KeywordList)m_match.Keywords;
				}
				if (m_matchBasicPlus != null)
				{
					return m_matchBasicPlus.Keywords;
				}
				if (GetMatchAsync())
				{
					return (KeywordList)m_match.Keywords;
				}
				return null;
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Reports null only when neither source is loaded; it does not start a load.
		/// </summary>
		public override bool IsKeywordListNull
		{
			get
			{
				return m_match == null && m_matchBasicPlus == null;
			}
		}

		/// <summary>
		/// Getter returns a drawing only once the document is loaded and its wrapper cached. The
		/// setter creates the Drawing and its DrawingDocument through the library factory when
		/// missing, caches the wrapper from them, stores the value, then stamps and marks the match
		/// dirty.
		/// </summary>
		public override Renmevik.Model.Drawing.IDocument DrawingDocument
		{
			get
			{
				if (m_match != null)
				{
					if (m_drawingDocumentWrapper != null)
					{
						return m_drawingDocumentWrapper.DrawingDocument;
					}
				}
				else if (GetMatchAsync())
				{
					if (m_drawingDocumentWrapper != null)
					{
						return m_drawingDocumentWrapper.DrawingDocument;
					}
				}
				return null;
			}
			set
			{
				if (GetMatch() && m_match != null)
				{
					if (m_match.Drawing == null)
					{
						m_match.Drawing = TxManager.Instance.LibrarySession.Factory.CreateDrawing();
					}

					if (m_match.Drawing.DrawingDocument == null)
					{
						m_match.Drawing.DrawingDocument = TxManager.Instance.LibrarySession.Factory.CreateDrawingDocument();
					}

					if (m_drawingDocumentWrapper == null)
					{
						m_drawingDocumentWrapper = (Renmevik.Model.LibraryExtension.DrawingDocumentWrapper)m_match.Drawing.DrawingDocument.Document;
					}

					m_drawingDocumentWrapper.DrawingDocument = value;

					RaisePropertyChanged("DrawingDocument");

					ModifiedDate = DateTime.UtcNow;
					TxManager.Instance.IsDirty(this, DBChange.UpdateMatchDrawingDocument);
				}
			}
		}

		public override bool HasDrawingDocument
		{
			get { return m_drawingDocumentWrapper != null; }
		}

		public override bool IsEditable
		{
			get { return true; }
		}

		/// <summary>
		/// Built once and cached: the match's own audio comments come first, each named after the
		/// match, then every scene's comments. When there is exactly one scene and a summary is
		/// held, scene comments are renamed to the summary's name. Returns null only when there are
		/// no scenes and the document has no comment list.
		/// </summary>
		public override AudioCommentList AudioCommentList
		{
			get
			{
				// Aggregate the audio comments from the scene items
				// If one of them is null return null
				if (m_scenes == null)
				{
					if (m_match == null || m_match.AudioComments == null)
						return null;
				}

				// Create the audio comment list
				if (m_audioCommentList == null)
				{
					// Create audio comment list
					m_audioCommentList = new AudioCommentList();

					// Add audio comments from match
					if (m_match != null && m_match.AudioComments != null)
					{
						// The cast is direct, so an element of another type throws
						// InvalidCastException; only null elements are skipped.
						foreach (var audioComment in m_match.AudioComments)
						{
							var libraryAudioComment = (AudioComment)audioComment;
							if (libraryAudioComment == null)
								continue;

							// Set audio commment name or description
							if (m_matchBasicPlus != null || m_match != null)
							{
								libraryAudioComment.NameOrDescription = Name;
							}

							m_audioCommentList.Add(libraryAudioComment);
						}
					}

					// Loop over all of the scenes
					foreach (var scene in m_scenes)
					{
						var scneAnnotatableItem = scene as IAnnotatableItem;
						if (scneAnnotatableItem != null && scneAnnotatableItem.AudioCommentList != null)
						{
							foreach (var audioComment in scneAnnotatableItem.AudioCommentList)
							{
								// Invalid cast
								if (audioComment == null)
									continue;

								// If there are no scene description, assume matchName
								if (m_scenes.Count == 1 && m_matchBasicPlus != null)
								{
									// With a single scene the scene has no separate title to show,
									// so the match name from the summary is used.
									audioComment.NameOrDescription = m_matchBasicPlus.Name;
								}

								// Add item to the list (without the word scene)
								m_audioCommentList.Add(audioComment);
							}
						}
					}
				}
				// The cached list is returned on later reads until InvalidateData clears it.
				return m_audioCommentList;
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Counts text comments from the loaded document, else takes the summary's AnnotationCount;
		/// 0 while neither is available.
		/// </summary>
		public override int AnnotationCount
		{
			get
			{
				if (m_match != null && ((Document)m_match).TextComments != null)
				{
					return ((Document)m_match).TextComments.Count;
				}
				else if (m_matchBasicPlus != null)
				{
					return m_matchBasicPlus.AnnotationCount;
				}
				else if (GetMatchAsync() && ((Document)m_match).TextComments != null)
				{
					return ((Document)m_match).TextComments.Count;
				}
				return 0;
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		// For Association to Session
		public override TextualAnnotationList AnnotationList
		{
			// Starts a background load when needed and returns null until the document is
			// available.
			get
			{
				if (GetMatchAsync())
				{
					return ((Document)m_match).TextComments;
				}
				return null;
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Ignored unless the document is loaded and has a text comment list; updateDB is not read
		/// here.
		/// </summary>
		public override void AddAnnotation(TextualAnnotation annotation, bool updateDB)
		{
			var list = (m_match != null) ? ((Document)m_match).TextComments : null;
			if (list == null)
			{
				return;
			}

			list.Add(annotation);
			RaisePropertyChanged("AnnotationCount");

			RaisePropertyChanged("AnnotationList");
		}

		public override void RemoveAnnotation(TextualAnnotation annotation, bool updateDB)
		{
			var list = (m_match != null) ? ((Document)m_match).TextComments : null;
			if (list == null)
			{
				return;
			}
			
			list.Remove(annotation);
			RaisePropertyChanged("AnnotationCount");
			
			RaisePropertyChanged("AnnotationList");
		}

		/// <summary>
		/// Only raises a notification; the annotation object is edited by the caller.
		/// </summary>
		public override void UpdateAnnotation(TextualAnnotation annotation, bool updateDB)
		{
			RaisePropertyChanged("AnnotationList");
		}

		public override AuthorSignature Signature
		{
			get
			{
				if (GetMatchAsync())
				{
					return ((Document)m_match).Signature;
				}
				return null;
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Checks run in order, so a deleted match reports Deleted even if its document is still
		/// held, and a match whose children are still being built reports Incomplete.
		/// </summary>
		public override PresenterItemStateEnum State
		{
			get
			{
				if (m_isDeleted)
				{
					return PresenterItemStateEnum.Deleted;
				}
				else if (m_match == null)
				{
					return PresenterItemStateEnum.Incomplete;
				}
				else if (m_isTemporaryIncomplete)
				{
					return PresenterItemStateEnum.Incomplete;
				}
				else
				{
					return PresenterItemStateEnum.Complete;
				}
			}
		}

		public override bool IsUpdatingData { get { return false; } }

		/// <summary>
		/// Does nothing for a deleted match or an empty property set. Otherwise commits the whole
		/// match, then refreshes every content reference with notification since the commit can
		/// assign ids, and notifies owners even when no document was loaded.
		/// </summary>
		public override void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination)
		{
			if (this.State == PresenterItemStateEnum.Deleted)
				return;

			if (presenterItemPropertyEnumCombination != PresenterItemPropertyEnum.None)
			{
				if (m_match != null)
				{
					TxManager.Instance.Commit(this);
					UpdateContentReferences(true);
				}

				NotifyPresenterItemUpdated(this);
			}
		}

		/// <summary>
		/// Uses the fast commit only when the hint is a LocalDocumentFastUpdateHint; with another
		/// hint nothing is committed, yet owners are still notified.
		/// </summary>
		public override void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination, IDocumentFastUpdateHint hint)
		{
			if (this.State == PresenterItemStateEnum.Deleted)
				return;

			if (presenterItemPropertyEnumCombination != PresenterItemPropertyEnum.None)
			{
				if (m_match != null)
				{
					LocalDocumentFastUpdateHint localDocumentFastUpdateHint = hint as LocalDocumentFastUpdateHint;
					if (localDocumentFastUpdateHint != null)
					{
						TxManager.Instance.FastCommit(this, localDocumentFastUpdateHint.LibraryDocumentFastUpdateHint);
						UpdateContentReferences(true);
					}
				}

				NotifyPresenterItemUpdated(this);
			}
		}

		public override void AddKeyword(Renmevik.Library.Base.Keyword keyword)
		{
			if (GetMatch() && m_match != null)
			{
				// A fresh keyword from the library factory receives a deep copy, so the document
				// never shares the caller's instance.
				IKeywordList copy = TxManager.Instance.LibrarySession.Factory.CreateKeyword();
				keyword.DeepCopyTo((Renmevik.Library.Base.Keyword)copy);
				m_match.Keywords.Add(copy);
				ModifiedDate = DateTime.UtcNow;
				TxManager.Instance.IsDirty(this, DBChange.AddMatchKeyword);
			}
		}

		public override void RemoveKeyword(Renmevik.Library.Base.Keyword keyword)
		{
			if (GetMatch() && m_match != null)
			{
				// Removal passes a fresh copy, never the stored instance, so it succeeds only if
				// the keyword list matches items by content.
				IKeywordList copy = TxManager.Instance.LibrarySession.Factory.CreateKeyword();
				keyword.DeepCopyTo((Renmevik.Library.Base.Keyword)copy);
				m_match.Keywords.Remove(copy);
				ModifiedDate = DateTime.UtcNow;
				TxManager.Instance.IsDirty(this, DBChange.RemoveMatchKeyword);
			}
		}

		// For Association to Session
		public override ObservableCollection<IPresenterItemCollection> OwnerCollectionList
		{
			// Returns null both before any owner is found and when the match has no owners, since
			// GetOwnerCollectionList reports false for an empty list.
			get
			{
				if (GetOwnerCollectionList())
				{
					return m_ownerCollectionList;
				}
				return null;
			}
			protected set
			{
				m_ownerCollectionList = value;
				RaisePropertyChanged("OwnerCollectionList");
			}
		}

		public override bool IsMedialess
		{
			get 
			{
				// Forces a synchronous load; with no scenes All returns true, so an empty match
				// counts as medialess.
				if (GetMatch()) 
				{ 
					return this.SceneList.All((x) => x.IsMedialess); 
				}
				return false;
			}
		}

		public override bool IsContainerForStoryboard
		{
			get
			{
				return m_isContainerForStoryboard;
			}
			set
			{
				// Keeps the flag and the document's Kind in step; before the document loads only
				// the flag changes, and CreateFromLibraryDocument later resets it from the
				// document.
				m_isContainerForStoryboard = value;
				if (m_match != null)
				{
					m_match.Kind = m_isContainerForStoryboard ? Document.KindEnum.Composition : Document.KindEnum.Document;
				}
			}
		}
        
		public override bool IsTrailer
		{
			get
			{
				// A loaded document decides by a non-empty Trailer string; a summary decides by
				// its HasTrailer flag.
				if (m_match != null)
				{
					return !string.IsNullOrEmpty(m_match.Trailer);
				}
				if (m_matchBasicPlus != null)
				{
					return m_matchBasicPlus.HasTrailer;
				}
				if (GetMatchAsync())
				{
					return !string.IsNullOrEmpty(m_match.Trailer);
				}
				return false;
			}
		}

		public override string Trailer
		{
			get
			{
				if (m_match != null)
				{
					return m_match.Trailer;
				}
				if (m_matchBasicPlus != null)
				{
					return m_matchBasicPlus.Trailer;
				}
				if (GetMatchAsync())
				{
					return m_match.Trailer;
				}
				return null;
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public override long OverallVideoDuration
		{
			get
			{
				// Sums each scene's CueOut minus CueIn and returns ticks. Example: scenes cut
				// 0s–10s and 5s–20s give 25 s, 250,000,000 ticks. Unlike most getters it does not
				// start a load; it returns 0 with neither source present.
				if (m_match != null)
				{
					return m_match.Scenes.Aggregate(TimeSpan.Zero, (sum, scene) => sum + (scene.CueOut - scene.CueIn)).Ticks;
				}
				if (m_matchBasicPlus != null)
				{
					return m_matchBasicPlus.OverallVideoDuration;
				}
				return 0;
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		//local only support
		public override int TotalViewCount
		{
			// The local presenter keeps no view counts.
			get { return 0; }
			protected set { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Same pattern as WebUrl: null until the document is loaded, and the setter loads
		/// synchronously and marks the match dirty.
		/// </summary>
		public override DCPReference TaggingTemplateReference
		{
			get
			{
				DCPReference taggingTemplateReference = null;
				if (m_match != null)
				{
					taggingTemplateReference = m_match.TaggingTemplateReference;
				}
				else if (GetMatchAsync())
				{
					taggingTemplateReference = m_match.TaggingTemplateReference;
				}
				return taggingTemplateReference;
			}
			set
			{
				if (GetMatch() && m_match != null)
				{
					m_match.TaggingTemplateReference = value;
					ModifiedDate = DateTime.UtcNow;
					TxManager.Instance.IsDirty(this, DBChange.UpdateTaggingTemplateReference);
				}
			}
		}

		public override bool AreAllSegmentKeywordsRetrieved
		{
			get
			{
				// True exactly when the document is loaded, since the document holds every
				// segment's keywords; otherwise a background load starts. The setter only raises
				// the notification.
				if (GetMatchAsync())
				{
					return true;
				}
				return false;
			}
			protected set
			{
				RaisePropertyChanged("AreAllSegmentKeywordsRetrieved");
			}
		}

		public override bool IsFavorite
		{
			get
			{
				return false;
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public override bool HasPublicReadAccess
		{
			get
			{
				return true;
			}
			set
			{
				throw new NotImplementedException();
			}
		}

        public override int DownloadFileCount
        {
            get
            {
				return 0;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

		public override ObservableCollection<DownloadFileInfo> DownloadFileList
        {
            get
            {
				return null;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override int AttachedFileCount
        {
            get
            {
                // Counts the document's attached files, including entries without a download URL,
                // which AttachedFileList leaves out.
                if (m_match != null && m_match.AttachedFileList != null)
                {
                    return ((IList<FileDescriptionItem>)m_match.AttachedFileList).Count;
    			}	
                	
				return 0;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

		public override ObservableCollection<DownloadFileInfo> AttachedFileList
        {
            get
            {
                if (m_match != null && m_match.AttachedFileList != null)
                {
                    var libraryAttachedFilesList = (IList<FileDescriptionItem>)m_match.AttachedFileList;
					// The cache is rebuilt when its count differs from the document's, for example
					// on the first read after the document loads.
					if (m_attachedFiles.Count != m_match.AttachedFileList.Count)
                    {
                        //New client PIMatch instance, need to retrieve AttachedFilesList information from session match plus update the AttachedFiles member variable
                        m_attachedFiles.Clear();

                        foreach (var attachedFil in libraryAttachedFilesList)
						{
							DownloadFileInfo fileInfo = new DownloadFileInfo();
							fileInfo.OriginalFilename = attachedFil.OriginalName;
							// Entries without a download URL are left out of the cached list.
							if (!string.IsNullOrEmpty(attachedFil.DownloadURL))
							{
								// A relative stored path is resolved through the MediaManager and
								// converted to an absolute file URI, which is the form
								// RemoveAttachedFile compares against.
								var fileUri = new Uri(Path.IsPathRooted(attachedFil.DownloadURL) ? (attachedFil.DownloadURL) : (m_presenterContext.MediaManager.GetFullPath(attachedFil.DownloadURL)));
								fileInfo.DirectUrl = fileUri.AbsoluteUri;
								m_attachedFiles.Add(fileInfo);
							}
                        }
                    }
                }
                return m_attachedFiles;
            }
			set
			{
				throw new NotImplementedException();
			}
		}

		//local only support
		public override bool IsRetrievingOwnerCollectionList
		{
			// The owner list is read synchronously from the local DB, so no retrieval is ever in
			// progress.
			get { return false; }
			protected set { throw new NotImplementedException(); }
		}

		// For Association to Session
		public override IPresenterItem Parent
		{
			get
			{
				// The first owner collection serves as parent; null when the match has no owners.
				return GetOwnerCollectionList() ? m_ownerCollectionList.ElementAt(0) : null;
			}
			set
			{
				throw new NotSupportedException("Set the Parent not allowed in the context of LocalPresenter PIMatch");
			}
		}

		// For Association to Session
		public override void AddOwner(IPresenterItemCollection ownerToAdd)
		{
			// Loads the owner list first if needed; this needs a content reference, since without
			// one the list stays null. An owner already present is not added again.
			if (m_ownerCollectionList == null)
			{
				GetOwnerCollectionList();
			}

			if (!m_ownerCollectionList.Contains(ownerToAdd))
			{
				m_ownerCollectionList.Add(ownerToAdd);
			}
		}

		// For Association to Session
		public override void RemoveOwner(IPresenterItemCollection ownerToRemove)
		{
			// Same loading step as AddOwner; removing an owner that is absent does nothing.
			if (m_ownerCollectionList == null)
			{
				GetOwnerCollectionList();
			}

			if (m_ownerCollectionList.Contains(ownerToRemove))
			{
				m_ownerCollectionList.Remove(ownerToRemove);
			}
		}

		/// <summary>
		/// Only acts on a loaded document and does not start a load. Creates the document's list if
		/// needed, stores the path relative to the media root, adds the file's size to the match's
		/// media size and adds a cache entry whose name and description are both the file name. The
		/// closing ModifiedDate stamp is what marks the match dirty.
		/// </summary>
		public override void AddAttachedFile(FileInfo localFile)
        {
            // Guard against any exceptions thrown by downloading the PIMatch instance when attempting to access the match instance
            if (m_match != null)
            {
				if (m_match.AttachedFileList == null)
				{
					m_match.AttachedFileList = TxManager.Instance.LibrarySession.Factory.CreateAttachedFileList();
				}

				var fileAttached = (FileDescriptionItem)TxManager.Instance.LibrarySession.Factory.CreateAttachedFile();
                var relativePath = this.m_presenterContext.MediaManager.GetRelativePath(localFile.FullName);
              
                fileAttached.OriginalName = localFile.Name;
                fileAttached.DownloadURL = relativePath;
           
				//Library Session
				((IList<FileDescriptionItem>)m_match.AttachedFileList).Add(fileAttached);
				//PIMatch Session
				m_match.OveralMediaSizeInBytes += localFile.Length;

				var fullPath = new Uri(Path.IsPathRooted(fileAttached.DownloadURL) ? (fileAttached.DownloadURL) : (m_presenterContext.MediaManager.GetFullPath(fileAttached.DownloadURL)));
				//PIMatch Session
				//Have to set the PI file item description equal to the file item name because we have no distinction between Name & Description in RGTagging
				m_attachedFiles.Add(new DownloadFileInfo(fullPath.AbsoluteUri, fileAttached.OriginalName));
                ModifiedDate = DateTime.UtcNow;
            }
        }

		/// <summary>
		/// Finds the document entry whose resolved absolute URI equals the entry's DirectUrl,
		/// removes it and subtracts the size the file has on disk at that moment. The cached entry
		/// is then removed separately. updateDB is not read.
		/// </summary>
		public override void RemoveAttachedFile(DownloadFileInfo fileInfo, bool updateDB)
        {
            // Guard against any exceptions thrown by downloading the PIMatch instance when attempting to access the match instance
            if (m_match != null && m_match.AttachedFileList != null)
            {
				var libraryMatchAttachedFilesList = (IList<FileDescriptionItem>)m_match.AttachedFileList;

				foreach (var item in libraryMatchAttachedFilesList)
				{
					if (string.IsNullOrEmpty(item.DownloadURL))
						continue;

					// The stored DownloadURL is resolved to the same absolute URI form as the
					// cached entry's DirectUrl before comparing.
					var itemUri = new Uri(Path.IsPathRooted(item.DownloadURL) ? (item.DownloadURL) : (m_presenterContext.MediaManager.GetFullPath(item.DownloadURL)));
					// Comparison is by absolute URI string, so both sides must be resolved the
					// same way as in AttachedFileList.
					if (itemUri.AbsoluteUri == fileInfo.DirectUrl)
					{
						libraryMatchAttachedFilesList.Remove(item);

						//PIMatch Session
						var currentFileInfo = new FileInfo(itemUri.LocalPath);
						m_match.OveralMediaSizeInBytes -= currentFileInfo.Length;
						// Leaving the loop right after Remove keeps the foreach from advancing
						// over the list it just changed.
						break;
					}
				}

                //PIMatch Session
                if (m_attachedFiles.Any((x) => x.DirectUrl == fileInfo.DirectUrl))
                {
                    var itemToRemove = m_attachedFiles.First((x) => x.DirectUrl == fileInfo.DirectUrl);
                    m_attachedFiles.Remove(itemToRemove);
                }
            }
		}

		//local only support
		public override void SetThumbnailPosition(IPresenterItemSection section, long videoPosition)
		{
			throw new NotImplementedException();
		}

		//local only support
		public override void IncrementTotalViewCount(bool updateDB)
		{
		}

		/// <summary>
		/// The same collection instance is returned on every read, so bindings see later changes to
		/// it.
		/// </summary>
		public override ObservableCollection<IPresenterItemStatusInfo> StatusInfoList
		{
			get { return m_statusInfoList; }
		}

		/// <summary>
		/// Adds the scene without device media.
		/// </summary>
		public override void AddScene(IPresenterItemScene piScene)
		{
			AddScene(piScene, null, null);
		}

		/// <summary>
		/// Ignored while the document is not loaded, and no load is started; otherwise adds the
		/// scene with optional device media, stamps and marks the match dirty.
		/// </summary>
		public override void AddScene(IPresenterItemScene piScene, Uri videoMedia, MediaProperties videoMediaProperties)
		{
			if (m_match != null)
			{
				AddChild(piScene, videoMedia, videoMediaProperties);
				ModifiedDate = DateTime.UtcNow;
				TxManager.Instance.IsDirty(this, DBChange.AddScene);
			}
		}

		/// <summary>
		/// Order matters: thumbnails are reset and unshared device tracks removed while the scene
		/// is still attached, then the scene is detached and the match marked dirty.
		/// </summary>
		public override void RemoveScene(IPresenterItemScene piScene)
		{
			if (m_match != null)
			{
				//remove the trimmed media image link in the PISegment (we can later provide a list of referenced thumbnails)
				piScene.ResetAllThumbnails();
				RemoveDeviceTrack(piScene);
				RemoveChild(piScene);
				ModifiedDate = DateTime.UtcNow;
				TxManager.Instance.IsDirty(this, DBChange.RemoveScene);
			}
		}

		/// <summary>
		/// Removes from the scene only the device tracks that no other scene of this match uses.
		/// Example: scene A has tracks t1 and t2 and scene B has t2, so only t1 is removed. A track
		/// is removed through the local URL of the trimmed media in its first media entry; tracks
		/// without one are kept.
		/// </summary>
		private void RemoveDeviceTrack(IPresenterItemScene piScene)
		{
			var DeviceTracksToRemove = new List<DeviceTrack>();

			foreach (DeviceTrack deviceTrack in piScene.DeviceTrackList)
			{
				DeviceTracksToRemove.Add(deviceTrack);
			}
			// The scene being removed is still in SceneList here, which is why the loop skips it
			// explicitly.
			if (DeviceTracksToRemove.Count > 0)
			{
				foreach (var iScene in this.SceneList)
				{
					//we exlude the scene we are about to delete
					if (iScene == piScene)
					{
						continue;
					}
					foreach (DeviceTrack deviceTrack in iScene.DeviceTrackList)
					{
						if (DeviceTracksToRemove.Contains(deviceTrack))
						{
							DeviceTracksToRemove.Remove(deviceTrack);
						}
					}
				}
				foreach (var item in DeviceTracksToRemove)
				{
					if (item.MediaList != null && item.MediaList.Count > 0)
					{
						// Only the first media entry is read, and only when it is trimmed media
						// with a underlying media object.
						var trimMedia = item.MediaList[0] as ITrimmedMedia;

						if (trimMedia != null && trimMedia.Media != null)
						{
							piScene.RemoveDeviceTrack(new Uri(trimMedia.Media.LocalURL));
						}
					}
				}
			}
		}

		public override void SetThumbnail(Uri imageMedia)
		{
			Guard.ArgumentNull("imageMedia", imageMedia);

			// Only local file URIs are accepted, since the path is stored relative to the media
			// root.
			if (!imageMedia.IsFile)
			{
				throw new PresenterModelException("Image media must be a \"local\" file");
			}

			if (GetMatch() && m_match != null)
			{
				// The previous thumbnail is reset first so its file size is subtracted, and the
				// file deleted when it sits in the media root, before the new size is added.
				ResetThumbnail();

				// Stored relative to the media root; the Thumbnail getter resolves it back to a
				// full path.
				var relativePath = this.m_presenterContext.MediaManager.GetRelativePath(imageMedia.LocalPath);
				m_match.Thumbnail = relativePath;
				
				// file size visible through match data
				if(File.Exists(imageMedia.LocalPath)) {
					 var fileInfo = new System.IO.FileInfo(imageMedia.LocalPath);
			        m_match.OveralMediaSizeInBytes += fileInfo.Length;
					}
				
				ModifiedDate = DateTime.UtcNow;
				TxManager.Instance.IsDirty(this, DBChange.SetMatchThumbnail);
			}
		}

		//reset and deletes the previous thumbnail
		public override void ResetThumbnail()
		{
			// Returns early when there is no thumbnail; before the document loads the getter
			// yields null, so nothing is reset then.
			if (string.IsNullOrEmpty(Thumbnail)) return;

			if (GetMatch() && m_match != null)
			{
				// The resolved path is captured before the document's fields are cleared, since
				// afterwards Thumbnail would return empty.
				var oldFileName = Thumbnail;
				if (!string.IsNullOrEmpty(oldFileName))
				{
					//set the local Thumnail to null
					m_match.Thumbnail = string.Empty;
					//reset the Remote thumbnail
					m_match.ThumbnailRemote = string.Empty;

					//update the overall Media size
					var fileInfo = new FileInfo(oldFileName);
					// The size is subtracted only for a file that exists on disk.
					if (fileInfo.Exists)
					{
						m_match.OveralMediaSizeInBytes -= fileInfo.Length;
					}

					ModifiedDate = DateTime.UtcNow;
					TxManager.Instance.IsDirty(this, DBChange.ResetMatchThumbnail);
					
					//delete the previous image, only if it is in the libraryMadia Root Dir
					if (fileInfo.Exists && fileInfo.DirectoryName == MediaRootDir)
					{
						// The file is deleted only when it sits directly in the media root folder;
						// a failed delete is ignored, since the document no longer refers to the
						// file.
						try
						{
							fileInfo.Delete();
						}
						catch (Exception)
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// Null until the document is loaded. A rooted folder is returned unchanged and a relative
		/// one is resolved through the MediaManager.
		/// </summary>
		public override string MediaRootDir
		{
			get
			{
				//should be always be fast
				if (GetMatchAsync())
				{
					string mediaRootDir = m_match.MediaRootDir;

					// The storage folder can be an absolute path to files stored outside the library root folder.
					// This is the case of the BatchCapture which stores files in arbitrary locations
					if (Path.IsPathRooted(mediaRootDir))
					{
						return mediaRootDir;
					}
					else
					{
						return m_presenterContext.MediaManager.GetFullPath(mediaRootDir);
					}
				}
				return null;
			}
		}

		/// <summary>
		/// With the document loaded the match is deleted at once. Otherwise a handler waits for the
		/// IsRetrieved notification of a background load; if a load is already running,
		/// GetMatchAsync starts no new one and the handler waits for that one.
		/// </summary>
		public override void DeleteMatch()
		{
			if (m_match != null)
			{
				DoDeleteMatch();
			}
			else
			{
				this.PropertyChanged += InsideDeleteMatch_PropertyChanged;
				GetMatchAsync();
			}
		}

		/// <summary>
		/// Commits pending changes, removes the match from the DB and the global cache, deletes its
		/// media folder recursively, then marks it deleted. The media folder may be an absolute
		/// path outside the library root. A failure is wrapped and rethrown, and steps already done
		/// are not undone.
		/// </summary>
		private void DoDeleteMatch()
		{
			if (Match != null)
			{
				try
				{
					TxManager.Instance.Commit(this); //cleaning up pending transactions before deletion of the document

					// Delete the item on the DB
					TxManager.Instance.RemoveMatch(this);

					// Remove it from the cache if there
					m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.RemovePresenterItem(this);

					//delete the media folder and it content
					if (Directory.Exists(MediaRootDir))
					{
						Directory.Delete(MediaRootDir, true);
					}

					// State switches to Deleted only after every step has succeeded.
					m_isDeleted = true;

					RaisePropertyChanged("State");
				}
				catch (Exception ex)
				{
					throw new PresenterModelException("Delete match failed", ex);
				}
			}
		}

		/// <summary>
		/// Unsubscribes before deleting so the deferred delete runs once even if IsRetrieved is
		/// raised again.
		/// </summary>
		private void InsideDeleteMatch_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "IsRetrieved") && IsRetrieved)
			{
				this.PropertyChanged -= InsideDeleteMatch_PropertyChanged;
				try
				{
					DoDeleteMatch();
				}
				catch (Exception ex)
				{
					// A deferred delete has no caller left to tell, so its failure is logged.
					LogHelper.LogException(TxManager.Instance.ComponentLogger, ex);
				}
			}
		}

		/// <summary>
		/// Same deferred pattern as DeleteMatch; the segment is held in m_piSegmentOnDeletion until
		/// the load completes.
		/// </summary>
		public override void DeleteSegment(IPresenterItemSegment piSegment)
		{
			if (m_match != null)
			{
				DoDeleteSegment(piSegment);
			}
			else
			{
				m_piSegmentOnDeletion = piSegment;
				this.PropertyChanged += InsideDeleteSegment_PropertyChanged;
				GetMatchAsync();
			}
		}

		/// <summary>
		/// Removes the segment from the first scene that contains it; a segment found in no scene
		/// is ignored.
		/// </summary>
		private void DoDeleteSegment(IPresenterItemSegment piSegment)
		{
			if (Match != null)
			{
				foreach (IPresenterItemScene item in this.SceneList)
				{
					if (item.SegmentList.Contains(piSegment))
					{
						item.RemoveSegment(piSegment);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Clears the pending segment after use so the match does not keep a reference to it.
		/// </summary>
		private void InsideDeleteSegment_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "IsRetrieved") && IsRetrieved)
			{
				this.PropertyChanged -= InsideDeleteSegment_PropertyChanged;
				DoDeleteSegment(m_piSegmentOnDeletion);
				m_piSegmentOnDeletion = null;
			}
		}

		/// <summary>
		/// -1 means the size is unknown because neither source is loaded yet.
		/// </summary>
		public override long OverallMediaSizeInBytes
		{
			get
			{
				if (m_match != null)
				{
					return m_match.OveralMediaSizeInBytes;
				}
				else if (m_matchBasicPlus != null)
				{
					return m_matchBasicPlus.OverallMediaSizeInBytes;
				}
				else if (GetMatchAsync())
				{
					return m_match.OveralMediaSizeInBytes;
				}
				return -1;
			}
		}

		/// <summary>
		/// The default-name test is a delegate supplied by the item factory; without one the match
		/// never has a default name.
		/// </summary>
		public override bool HasDefaultName
		{
			get
			{
				return m_presenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameCheckerForPIMatch != null && m_presenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameCheckerForPIMatch(this);
			}
		}

		/// <summary>
		/// An opaque string held for other components; only stored and notified here.
		/// </summary>
		public override string ExternalSerialization
		{
			get
			{
				return m_externalSerialization;
			}
			set
			{
				m_externalSerialization = value;
				RaisePropertyChanged("ExternalSerialization");
			}
		}

		public override void LoadMatch()
		{
			// Loads synchronously: after TxManager starts a session the document is read, the
			// content reference is replaced by a Guid-only reference, the match is added to the
			// global cache and its tree is built. Any failure is wrapped in a
			// PresenterModelException.
			try
			{
				// Be sure that all operations have been executed 
				TxManager.Instance.StartSession();

				// Retrieve from serialization
				var document = TxManager.Instance.GetMatch(this);

				// Make the reference from the document id
				this.ContentReference = new DCPReference(document.Guid);

				// Put this item in the global cache
				m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.AddPresenterItem(this, false);

				// Update the match item from the document
				this.CreateFromLibraryDocument(document);
			}
			catch (Exception ex)
			{
				throw new PresenterModelException("Get match from serialization failed", ex);
			}
		}

		public override void UnloadMatch()
		{
		}

		/// <summary>
		/// Requests the library lock; IsLocked afterwards tells whether TryLockDocument succeeded.
		/// </summary>
		public override void AquireLock()
		{
			IsLocked = true;
		}

		public override void ReleaseLock()
		{
			IsLocked = false;
		}

		public override bool IsLocked
		{
			get { return m_isLocked; }
			// Forces a synchronous load and changes nothing when no valid document results.
			// Locking records TryLockDocument's result; unlocking always clears the flag after
			// asking the session to unlock.
			set 
			{
				//no need to unlock if has never been retrieved
				if (GetMatch() && m_match != null)
				{
					if (value)
					{
						m_isLocked = TxManager.Instance.LibrarySession.TryLockDocument(m_match.Id);
					}
					else
					{
						TxManager.Instance.LibrarySession.UnlockDocument(m_match.Id);
						m_isLocked = false;
					}

					RaisePropertyChanged("IsLocked");
				}
			}
		}

		/// <summary>
		/// Non-blocking test-and-set: the first caller gets true and later callers false until
		/// ReleaseLock2. The notification is raised while m_lockObject2 is held, so handlers run
		/// under that lock.
		/// </summary>
		public override bool TryAcquireLock2()
		{
			lock (m_lockObject2)
			{
				if (m_isLocked2)
				{
					return false;
				}
				else
				{
					m_isLocked2 = true;
					RaisePropertyChanged("IsLocked2");
					return true;
				}
			}
		}

		/// <summary>
		/// Releasing a lock that is not held throws rather than passing silently.
		/// </summary>
		public override void ReleaseLock2()
		{
			lock (m_lockObject2)
			{
				if (!m_isLocked2)
				{
					throw new PresenterModelException("PIMatch.ReleaseLock2: !m_isLocked2");
				}
				else
				{
					m_isLocked2 = false;
					RaisePropertyChanged("IsLocked2");
				}
			}
		}

		public override bool IsLocked2
		{
			get { return m_isLocked2; }
		}

		public override bool MediaAreLocal
		{
			get
			{
				if (m_match != null)
				{
					return m_match.MediaAreLocal;
				}
				else if (GetMatchAsync())
				{
					return m_match.MediaAreLocal;
				}
				return false;
			}
			set
			{
				// Changing media location invalidates every section's view map so views rebuild
				// from the new media; ModifiedDate is not stamped.
				if (GetMatch() && m_match != null)
				{
					m_match.MediaAreLocal = value;
					foreach (IPresenterItemSection section in m_sections)
					{
						section.InvalidateSectionViewMap();
					}

					TxManager.Instance.IsDirty(this, DBChange.MediaAreLocal);
				}
			}
		}

		public override void MoveToCollection(long fromCollectionId, long toCollectionId, bool duplicate)
		{
			// Preconditions in order: the source must be an owner, the target must not be, the ids
			// must differ, and duplication is rejected. OwnerCollectionList must be non-null, so
			// the match needs at least one owner.
			if (OwnerCollectionList.FirstOrDefault((x) => x.Id == fromCollectionId) == null)
			{
				throw new ArgumentOutOfRangeException("fromCollectionId", fromCollectionId, "Match not contained in source collection");
			}

			if (OwnerCollectionList.FirstOrDefault((x) => x.Id == toCollectionId) != null)
			{
				throw new ArgumentOutOfRangeException("toCollectionId", toCollectionId, "Match is already contained in tagrget collection");
			}

			if (fromCollectionId == toCollectionId)
			{
				throw new NotSupportedException("Move to self not allowed");
			}

			if (duplicate)
			{
				throw new NotSupportedException("duplicate not yet supported");
			}

			// Nothing happens unless the document loads and both collections are found in the
			// global cache; the root collection, id -1, cannot be the target.
			if (GetMatch() && m_match != null)
			{
				if (toCollectionId == -1L)
				{
					throw new NotSupportedException();
				}

				var fromCollection = this.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(new DCPReference(-1L, fromCollectionId)) as PICollection;
				var toCollection = this.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(new DCPReference(-1L, toCollectionId)) as PICollection;
				if (fromCollection != null && toCollection != null)
				{
					// Moving out of the root collection
					if (fromCollectionId == -1L)
					{
						// Leaving the root moves the document into the synchronized target, then
						// the old document is dropped and reloaded so the tree reflects the moved
						// document.
						TxManager.Instance.MoveLocalDocumentToSynchronizedCollection(m_match.Id, toCollectionId);
						Match = null;
						GetMatch();
					}

					if (fromCollectionId != -1L || toCollectionId != -1L)
					{
						// The document's collection links are replaced by the single target
						// collection.
						TxManager.Instance.ModifyDocumentLinksToCollections(m_match.Id, new long[] { toCollectionId });
					}

					// The reference keeps pool -1, the form collections are looked up with in the
					// cache.
					this.ContentReference = new DCPReference(-1L, toCollectionId, Id);
					// Updates the collections' own member lists; the Parent, ParentCollection and
					// OwnerCollectionList notifications follow.
					PICollection.MoveToCollection(this, fromCollection, toCollection);

					RaisePropertyChanged("Parent");
					RaisePropertyChanged("ParentCollection");
					RaisePropertyChanged("OwnerCollectionList");
				}
			}
		}

		public override void ResetMatch(bool notify)
		{
			// Only a loaded match is reset: the lock is released, pending changes rolled back and
			// the document dropped, which also removes all scene children; the next access reloads
			// from storage.
			if (m_match != null)
			{
				if (IsLocked)
				{
					ReleaseLock();
				}

				TxManager.Instance.Rollback(this);
				Match = null;

				if (notify)
				{
					RaiseExtendedSetOfPropertyChanged();
				}
			}
		}

		public override void Rollback(bool notify)
		{
			// Unlike ResetMatch, the children are kept and rebound to the re-read document, which
			// therefore must match the current tree exactly.
			if (m_match != null)
			{
				TxManager.Instance.Rollback(this);
				var document = TxManager.Instance.GetMatch(this);
				UpdateFromLibraryDocument(document);

				if (notify)
				{
					RaiseExtendedSetOfPropertyChanged();
				}
			}
		}

		/// <summary>
		/// -1 marks a match that has no remote copy.
		/// </summary>
		public static long DefaultRemoteDBId
		{
			get { return -1; }
		}

		public long RemoteDBId
		{
			get
			{
				// Starts a background load when needed and reports the default -1 until the
				// document is available.
				if (GetMatchAsync())
				{
					return m_match.RemoteDBId;
				}
				return DefaultRemoteDBId;
			}
		}

		/// <summary>
		/// Every local match maps to the personal channel held by TxManager.
		/// </summary>
		public long RemoteChannelId
		{
			get { return TxManager.Instance.PersonalChannelId; }
		}

		public bool IsInSyncCollection
		{
			get
			{
				// The parent collection must support synchronization and have a remote id other
				// than the collection default.
				var parentSynchronization = this.ParentCollection as IPresenterItemSynchronization;
				return parentSynchronization != null && parentSynchronization.RemoteDBId != PICollection.DefaultRemoteDBId;
			}
		}

		public bool HasBeenSynchronized
		{
			// A positive remote id inside a synchronized collection means the match has been
			// uploaded at least once.
			get { return IsInSyncCollection && RemoteDBId > 0; }
		}

		public DCPReference RemoteContentReference
		{
			get
			{
				if (!HasBeenSynchronized)
				{
					return null;
				}

				var parentSynchronization = this.ParentCollection as IPresenterItemSynchronization;
				if (parentSynchronization == null)
				{
					return null;
				}

				// The remote reference is (personal channel, parent collection's remote id,
				// match's remote id); null when the match has not been synchronized.
				return new DCPReference(RemoteChannelId, parentSynchronization.RemoteDBId, RemoteDBId);
			}
		}

		internal void SetDefaultName()
		{
			// Uses the factory's name setter through the Name property, so it loads the document
			// and marks the match dirty as a rename.
			if (m_presenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameSetterForPIMatch != null)
			{
				Name = m_presenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameSetterForPIMatch(this);
			}
		}

		public override bool IsRetrieved
		{
			// Loaded means the full document is held; the summary alone does not count.
			get { return m_match != null; }
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Returns true only when the document is already loaded. Otherwise it starts at most one
		/// BackgroundWorker, guarded by m_isRetrievingMatchAsync, and returns false. DoWork reads
		/// the document off the caller's thread; the completion builds the tree under
		/// m_criticalSectionObject unless a document appeared meanwhile, then raises the retrieval
		/// notifications that deferred deletes wait for.
		/// </summary>
		internal bool GetMatchAsync()
		{
			if (m_match != null)
			{
				return true;
			}

			if (m_isRetrievingMatchAsync)
			{
				return false;
			}

			m_isRetrievingMatchAsync = true;

			var worker = new System.ComponentModel.BackgroundWorker();
			worker.DoWork += (sender, e) =>
			{
				e.Result = TxManager.Instance.GetMatch(this);
			};
			worker.RunWorkerCompleted += (sender, e) =>
			{
				// GetMatch clears this flag when it loads synchronously, so a completion that
				// finds it false discards its result instead of building a second tree.
				if (m_isRetrievingMatchAsync)
				{
					m_isRetrievingMatchAsync = false;

					// On error the flag is already cleared and no notification is raised, so the
					// next call retries the load.
					if (e.Error == null)
					{
						var document = (IDocument)e.Result;
						// A document missing scenes or media, or a match without a content
						// reference, is only logged; notifications are still raised and m_match
						// stays null.
						if (document != null && document.Scenes != null && document.Medias != null && this.ContentReference != null)
						{
							lock (m_criticalSectionObject)
							{
								if (m_match == null)
								{
									CreateFromLibraryDocument(document);
								}
							}
						}
						else
						{
							LogHelper.LogInfo(TxManager.Instance.ComponentLogger, string.Format("PIMatch.GetMatchAsync Error deserialiazing the document: {0}, {1}, {2}, {3}", document, document != null ? document.Scenes : null, document != null ? document.Medias : null, this.ContentReference), 0);
						}

						RaiseExtendedSetOfPropertyChanged();
					}
				}
			};
			worker.RunWorkerAsync();

			return false;
		}

		/// <summary>
		/// Loads synchronously on the caller's thread and returns true unless reading throws, in
		/// which case a DataRetrieverException wraps the error. An invalid document is only logged
		/// and leaves m_match null, so callers also test m_match.
		/// </summary>
		internal bool GetMatch()
		{
			if (m_match != null)
			{
				return true;
			}

			// Clearing the flag tells a pending background load to drop its result.
			if (m_isRetrievingMatchAsync)
			{
				m_isRetrievingMatchAsync = false;
			}

			try
			{
				var document = TxManager.Instance.GetMatch(this);
				if (document != null && document.Scenes != null && document.Medias != null && this.ContentReference != null)
				{
					lock (m_criticalSectionObject)
					{
						// A background completion may have built the tree while the document was
						// being read; the check under the lock prevents building it twice.
						if (m_match != null)
						{
							return true;
						}

						CreateFromLibraryDocument(document);
					}
				}
				else
				{
					LogHelper.LogInfo(TxManager.Instance.ComponentLogger, string.Format("PIMatch.GetMatch Error deserialiazing the document: {0}, {1}, {2}, {3}", document, document != null ? document.Scenes : null, document != null ? document.Medias : null, this.ContentReference), 0);
				}

				RaiseExtendedSetOfPropertyChanged();
			}
			catch (Exception ex)
			{
				throw new DataRetrieverException(ex.Message, ex);
			}

			return true;
		}

		/// <summary>
		/// Notifications for the properties that change when a document is loaded, reloaded or
		/// dropped.
		/// </summary>
		private void RaiseExtendedSetOfPropertyChanged()
		{
			RaisePropertyChanged("IsRetrieved");
			RaisePropertyChanged("State");
			RaisePropertyChanged("MediaAreLocal");
			RaisePropertyChanged("RemoteDBId");
			RaisePropertyChanged("AttachedFileList");
		}

		/// <summary>
		/// Re-raises document changes under the presenter's names: CommentDescription as
		/// Description, ThumbnailRemote as Thumbnail, OveralMediaSizeInBytes as
		/// OverallMediaSizeInBytes, Drawing as DrawingDocument and UrlOfUploadedInstance as WebUrl.
		/// Other document properties are not forwarded.
		/// </summary>
		void Match_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Name")
			{
				RaisePropertyChanged("Name");
			}
			else if (e.PropertyName == "ModifiedDate")
			{
				RaisePropertyChanged("ModifiedDate");
			}
			else if (e.PropertyName == "CommentDescription")
			{
				RaisePropertyChanged("Description");
			}
			else if (e.PropertyName == "Thumbnail")
			{
				RaisePropertyChanged("Thumbnail");
			}
			else if (e.PropertyName == "ThumbnailRemote")
			{
				RaisePropertyChanged("Thumbnail");
			}
			else if (e.PropertyName == "OveralMediaSizeInBytes")
			{
				RaisePropertyChanged("OverallMediaSizeInBytes");
			}
			else if (e.PropertyName == "Drawing")
			{
				RaisePropertyChanged("DrawingDocument");
			}
			else if (e.PropertyName == "UrlOfUploadedInstance")
			{
				RaisePropertyChanged("WebUrl");
			}
			else if (e.PropertyName == "TaggingTemplateReference")
			{
				RaisePropertyChanged("TaggingTemplateReference");
 	        }
			else if (e.PropertyName == "MediaAreLocal")
			{
				RaisePropertyChanged("MediaAreLocal");
			}
		}

		protected override void Scene_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.Scene_PropertyChanged(sender, e);

			// Cue changes alter the summed scene length, so OverallVideoDuration is re-raised.
			if (BindableObject.IsProperty(sender, e, "CueOut"))
			{
				RaisePropertyChanged("OverallVideoDuration");
			}
			else if (BindableObject.IsProperty(sender, e, "CueIn"))
			{
				RaisePropertyChanged("OverallVideoDuration");
			}
		}

		/// <summary>
		/// Copies the document's current values into the summary so getters that fall back to it
		/// after the document is dropped do not show stale data. Example: two scenes of 10 s and 15
		/// s store an OverallVideoDuration of 250,000,000 ticks and a SceneCount of 2.
		/// </summary>
		private void UpdateMatchBasicPlus()
		{
			if (m_match != null && m_matchBasicPlus != null)
			{
				m_matchBasicPlus.Description = m_match.CommentDescription;
				m_matchBasicPlus.Id = m_match.Id;
				m_matchBasicPlus.ModifiedDate = m_match.ModifiedDate;
				m_matchBasicPlus.Name = m_match.Name;
				m_matchBasicPlus.OverallMediaSizeInBytes = m_match.OveralMediaSizeInBytes;
				var timeSpan = m_match.Scenes.Aggregate(TimeSpan.Zero, (sum, scene) => sum + (scene.CueOut - scene.CueIn));
				m_matchBasicPlus.OverallVideoDuration = timeSpan.Ticks;
				m_matchBasicPlus.SceneCount = m_match.Scenes.Count;
				m_matchBasicPlus.SegmentCount = m_match.Segments.Count;
				m_matchBasicPlus.Thumbnail = m_match.Thumbnail;
				m_matchBasicPlus.ThumbnailRemote = m_match.ThumbnailRemote;
			}
		}

		/// <summary>
		/// Builds the tree with the global cache lookup enabled.
		/// </summary>
		public void CreateFromLibraryDocument(IDocument document)
		{
			this.CreateFromLibraryDocument(document, true);
		}

		/// <summary>
		/// Builds the scene and segment tree from a document. The current scene list must be empty,
		/// or the count check below fails. GetMatch and the background completion call this while
		/// already holding m_criticalSectionObject; C# locks are re-entrant on the same thread, so
		/// the nested lock does not block.
		/// </summary>
		public void CreateFromLibraryDocument(IDocument document, bool checkDocumentInGlobalCache)
		{
			//avoid updating drawing document
			//drawing docuement and annotations are now only updated with an RefreshEvents or in the Cache
			
			//guard against concurrency issue when some IsRetrieved are called within CreateFromLibraryDocument
			lock (m_criticalSectionObject)
			{
				if (document == null || document.Scenes == null || document.Medias == null)
				{
					throw new PresenterModelException("PIMatch.CreateFromLibraryDocument: invalid document");
				}
				if (this.ContentReference == null)
				{
					throw new PresenterModelException("PIMatch.CreateFromLibraryDocument: this.ContentReference == null");
				}

				// Set before Match is assigned so State reports Incomplete while children are
				// still missing.
				m_isTemporaryIncomplete = true;

				m_isContainerForStoryboard = document.Kind == Document.KindEnum.Composition;

				// get the document from the global cache
				if (checkDocumentInGlobalCache)
				{
					CommonPresenterDataGlobalCache.FindPresenterItem(this.ContentReference);
				}

				var factory = (Renmevik.Model.PresenterCommon.ICommonPresenterItemFactory)this.PresenterContext.GlobalCacheManager.PresenterItemFactory;

				// Assigned before the scenes are added so AddChild finds each library scene
				// already in the document and does not add it twice.
				Match = document;

				UpdateDrawingDocument(false);

				///////////////////////
				// Insert new Scenes //
				///////////////////////

				foreach (IScene scene in document.Scenes)
				{
					var contentRef = new DCPReference(this.ContentReference);
					contentRef.SceneId = scene.Id;
					// An unsaved scene gets the long.MinValue placeholder, which AddChild replaces
					// with the scene's ReferenceId.
					if (scene.Id == 0) contentRef.SceneId = long.MinValue;
					var piScene = (PIScene)factory.CreatePresenterItem(contentRef, true, scene);

					piScene.UpdateAllTempViewDrawingDocuments(false);

					this.AddChild(piScene);
				}

				int sceneCount = document.Scenes.Count;
				if (m_scenes == null)
				{
					throw new PresenterModelException("PIMatch.CreateFromLibraryDocument: m_scenes is null");
				}

				// One presenter scene per document scene, in the same order; segment placement
				// below relies on equal indices.
				if (sceneCount != m_scenes.Count)
				{
					throw new PresenterModelException("PIMatch.CreateFromLibraryDocument: m_scenes invalid");
				}

				/////////////////////////
				// Insert new Segments //
				/////////////////////////

				foreach (ISegment segment in document.Segments)
				{
					// A segment goes under the presenter scene at the same index as its library
					// scene; segments whose scene is not in the document are skipped.
					int sceneIndex = document.Scenes.IndexOf(segment.Scene);
					if (sceneIndex >= 0 && sceneIndex < sceneCount)
					{
						var graphicalScene = m_scenes[sceneIndex];

						var segmentReference = new DCPReference(graphicalScene.ContentReference);
						segmentReference.SegmentId = segment.Id;
						// Same placeholder rule as for scenes, applied to the segment id.
						if (segment.Id == 0) segmentReference.SegmentId = long.MinValue;
						var piSegment = (PISegment)factory.CreatePresenterItem(segmentReference, true, segment);

						piSegment.UpdateAllTempViewDrawingDocuments(false);

						graphicalScene.AddChild(piSegment);
					}
				}

				m_isTemporaryIncomplete = false;

				// Assigned again after the build; the setter unsubscribes before subscribing, so
				// the document keeps one handler, and keywords are sorted again.
				Match = document;

				// For a storyboard, drawing nodes are linked to the presenter scenes and segments
				// they refer to, which requires the tree just built.
				if (m_isContainerForStoryboard)
				{
					UpdateDrawingDocumentOwnerReferences();
				}
			}
		}

		/// <summary>
		/// Rebinds an existing tree to a re-read document after a rollback. All checks (scene
		/// count, segment count, scene ids in order, every segment found) run before anything
		/// changes, so a mismatch throws with the tree untouched. Then each scene and segment
		/// receives its new library object and its views are refreshed with notification.
		/// </summary>
		private void UpdateFromLibraryDocument(IDocument document)
		{
			//avoid updating drawing document
			//drawing docuement and annotations are now only updated with an RefreshEvents or in the Cache

			//guard against concurrency issue when some IsRetrieved are called within CreateFromLibraryDocument
			lock (m_criticalSectionObject)
			{
				if (document == null || document.Scenes == null || document.Medias == null)
				{
					throw new PresenterModelException("PIMatch.UpdateFromLibraryDocument: invalid document");
				}

				int sceneCount = document.Scenes.Count;

				if (m_scenes == null)
				{
					throw new PresenterModelException("PIMatch.UpdateFromLibraryDocument: m_scenes is null");
				}

				if (sceneCount != m_scenes.Count)
				{
					throw new PresenterModelException("PIMatch.UpdateFromLibraryDocument: sceneCount != m_scenes.Count");
				}

				// Compared against the total across all scenes; a segment added or removed since
				// the tree was built makes this throw.
				int segmentCount = document.Segments.Count;
				int segmentCountTotal = this.SegmentCount;
				if (segmentCount != segmentCountTotal)
				{
					throw new PresenterModelException("PIMatch.UpdateFromLibraryDocument: segmentCount != segmentCount2");
				}

				/////////////////
				// Check Scenes

				for (int i = 0; i < sceneCount; ++i)
				{
					// Scenes must match by position as well as by Id.
					var graphicalScene = (PIScene)m_scenes[i];
					var librayScene = document.Scenes[i];

					if (graphicalScene.Id != librayScene.Id)
					{
						throw new PresenterModelException("PIMatch.UpdateFromLibraryDocument: piScene.Id != libScene.Id");
					}
				}

				/////////////////////////
				// Check Segments

				for (int c = 0; c < segmentCount; ++c)
				{
					// Segments are found by Id within the scene at their library scene's index.
					var lib_segment = document.Segments[c];

					int sceneIndex = document.Scenes.IndexOf(lib_segment.Scene);
					if (sceneIndex >= 0 && sceneIndex < sceneCount)
					{
						var piScene = m_scenes[sceneIndex];

						PISegment piSegment = null;
						for (int i = 0; i < piScene.SegmentList.Count; ++i)
						{
							var piSegment2 = piScene.SegmentList[i];
							if (piSegment2.Id == lib_segment.Id)
							{
								piSegment = (PISegment)piSegment2;
								break;
							}
						}

						if (piSegment == null)
						{
							throw new PresenterModelException("PIMatch.UpdateFromLibraryDocument: piSegment == null");
						}	
					}
				}
				
				/////////////////
				// Update Scenes

				for (int i = 0; i < sceneCount; ++i)
				{
					var graphicalScene = (PIScene)m_scenes[i];
					var librayScene = document.Scenes[i];

					if (graphicalScene.Id != librayScene.Id)
					{
						throw new PresenterModelException("PIMatch.UpdateFromLibraryDocument: piScene.Id != libScene.Id");
					}

					graphicalScene.Scene = librayScene;
					graphicalScene.UpdateAllTempViewDrawingDocuments(true);
				}

				/////////////////////////
				// Update Segments     //
				/////////////////////////

				for (int c = 0; c < segmentCount; ++c)
				{
					var librarySegment = document.Segments[c];

					int sceneIndex = document.Scenes.IndexOf(librarySegment.Scene);
					if (sceneIndex >= 0 && sceneIndex < sceneCount)
					{
						var graphicalScene = m_scenes[sceneIndex];

						PISegment piSegment = null;
						for (int i = 0; i < graphicalScene.SegmentList.Count; ++i)
						{
							var piSegment2 = graphicalScene.SegmentList[i];
							if (piSegment2.Id == librarySegment.Id)
							{
								piSegment = (PISegment)piSegment2;
								break;
							}
						}

						if (piSegment != null)
						{
							piSegment.Segment = librarySegment;
							piSegment.UpdateAllTempViewDrawingDocuments(true);
						}
						else
						{
							throw new PresenterModelException("PIMatch.UpdateFromLibraryDocument: piSegment == null");
						}
					}
				}

				// Assigned last so the document swap and its notifications follow a complete
				// rebind; the drawing wrapper is then refreshed from the new document.
				Match = document;
				UpdateDrawingDocument(true);
			}
		}

		/// <summary>
		/// Treats a downloaded document as a new local match: the tree is built, both dates are set
		/// to now, the remote association is removed, and the match is marked dirty for creation.
		/// </summary>
		public void CreateFromDownloadedDocument(IDocument document)
		{
			CreateFromLibraryDocument(document);

			if (m_match != null)
			{
				m_match.Date = DateTime.UtcNow;
				m_match.ModifiedDate = DateTime.UtcNow;
			}

			document.DisassociateFromRemote(); // disassociate document also for InstallBlock
			TxManager.Instance.IsDirty(this, DBChange.CreateMatch);
		}

		/// <summary>
		/// Searches scene by scene, checking each scene before its own segments, and returns the
		/// first item whose ReferenceId matches; null when none does.
		/// </summary>
		private IPresenterItem FindPresenterItemFromReferenceId(int referenceId)
		{
			for (int sceneIndex = 0; sceneIndex < m_scenes.Count; ++sceneIndex)
			{
				var scene = m_scenes[sceneIndex];

				// Search for a scene with the specified reference ID
				var sceneAsPresenterItem = scene as IPresenterItem;
				if (sceneAsPresenterItem != null)
				{
					var sceneReferenceId = scene.ReferenceId;
					if (referenceId == sceneReferenceId)
					{
						return scene;
					}
				}

				// Search for a segment with the specified reference ID
				for (int segmentIndex = 0; segmentIndex < scene.SegmentList.Count; ++segmentIndex)
				{
					var segment = scene.SegmentList[segmentIndex];
					var segmentAsPresenterItem = segment as IPresenterItem;
					if (segmentAsPresenterItem != null)
					{
						var segmentReferenceId = segment.ReferenceId;
						if (referenceId == segmentReferenceId)
						{
							return segment;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Walks a drawing tree: each library item node whose ReferenceId matches a scene or
		/// segment gets that item as owner, or null when the item is not a multi-view owner. Groups
		/// are walked recursively, and a node that is both kinds is handled both ways.
		/// </summary>
		private void UpdateDrawingDocumentOwnerReferences(Renmevik.Model.Drawing.INode node)
		{
			// Update its drawing document
			if (node is Renmevik.Model.Drawing.ILibraryItemNode)
			{
				var libraryItemNode = node as Renmevik.Model.Drawing.ILibraryItemNode;
				var itemPresenterItem = FindPresenterItemFromReferenceId(libraryItemNode.ReferenceId);
				if (itemPresenterItem != null)
				{
					var multiViewOwner = itemPresenterItem as Drawing.IMultiViewDrawingDocumentOwner;
					libraryItemNode.DrawingDocumentOwner = multiViewOwner;
				}
			}

			// Recursively update childrens of groups
			if (node is Renmevik.Model.Drawing.IGroup)
			{
				foreach (var child in ((Renmevik.Model.Drawing.IGroup)node).Children)
				{
					UpdateDrawingDocumentOwnerReferences(child);
				}
			}
		}

		internal void UpdateDrawingDocumentOwnerReferences()
		{
			// Starts at the root of the drawing; with no drawing the root is null and both type
			// tests fail, so nothing happens.
			UpdateDrawingDocumentOwnerReferences(this.DrawingDocument);
		}

		/// <summary>
		/// Refreshes the cached wrapper only when the document holds a drawing document; otherwise
		/// the current wrapper is kept.
		/// </summary>
		private void UpdateDrawingDocument(bool notify)
		{
			if (m_match != null && m_match.Drawing != null && m_match.Drawing.DrawingDocument != null)
			{
				m_drawingDocumentWrapper = (Renmevik.Model.LibraryExtension.DrawingDocumentWrapper)m_match.Drawing.DrawingDocument.Document;

				if (notify)
				{
					RaisePropertyChanged("DrawingDocument");
				}
			}
		}

		/// For Association to Session
		private bool GetOwnerCollectionList()
		{
			// Sanity check
			if (m_contentReference == null)
			{
				// Without a content reference Id cannot be resolved, so the list stays unloaded
				// and false is returned.
				return false;
			}

			// If already retrieved
			if (m_ownerCollectionList != null)
			{
				// Once loaded the list is not read again from the DB; the result tells whether
				// there is at least one owner.
				return m_ownerCollectionList.Count() != 0;
			}

			// The list has not yet been retrieved, get from local DB
			var collectionsIds = TxManager.Instance.GetCollectionIdMappingForDocument(this.Id);
			// The DB mapping's keys are the collection ids that contain this document.
			InitOwnerCollectionList(collectionsIds.Keys);

			return m_ownerCollectionList.Count() != 0;
		}

		// This is an attempt to workaround the fact that resetting the collections can cause havoc in
		// PublicPresenter Dispatcher when users spam the collection reset method.
		internal void InitOwnerCollectionList(IEnumerable<long> collectionsIds)
		{
			// Create Owner list
			if (m_ownerCollectionList == null)
			{
				// The first call creates the list; later calls clear it in place. The root
				// collection is skipped, and only collections already in the global cache are
				// added.
				m_ownerCollectionList = new ObservableCollection<IPresenterItemCollection>();
			}
			else
			{
				m_ownerCollectionList.Clear();
			}

			if (collectionsIds != null)
			{
				foreach (var collectionId in collectionsIds)
				{
					// Ignore the root collection
					if (collectionId == -1L)
					{
						continue;
					}

					var collection = m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(new DCPReference(-1L, collectionId)) as PICollection;
					if (collection != null)
					{
						m_ownerCollectionList.Add(collection);
					}
				}
			}
		}
	}
}
