/*
 * Wraps one scene of a match for the presenter layer. It reads and writes the scene's basic fields
 * through a SceneBasic and loads its extended data (keywords, audio comments, device tracks,
 * drawing) from the web service on first access. Each server operation (scene info, keywords,
 * adding or removing a segment) starts an asynchronous call, sets a busy flag, raises State and
 * freezes a FreezeManager context. Its completion handler unfreezes that context, clears the flag
 * and applies the result to the local model. Child segments are kept in m_segments and m_sectors
 * at the same index, ordered by cue-in position and clipped to the scene.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;

using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Library.Web;

using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Model.LibraryExtension;
using Renmevik.Model.WebSession;
using Renmevik.Model.Data;

namespace Renmevik.Model.WebPresenter
{
	/// <summary>
	/// WebModel implementation of IPresenterItemScene
	/// </summary>
	/// <remarks>
	/// STATUS: Not shared. I don't like^H^H^H^H hate this implementation. 
	/// Needs a thorough cleanup/refacto. Notably IPresenterItemScene does not have 
	/// the right behavior (want to)
	/// 
	/// * The m_sceneBasic is read-only. It should be built just once
	/// * Some IPresenterItem properties seem to be duplicated from the m_sceneBasic
	/// * IPresenterItemScene also exposes an 'Invalidate' method in order to allow
	///   us to invalidate the m_sceneBasic. This should be changed too.
	/// </remarks>
	public class PIScene : Model.PresenterCommon.PIScene
	{
		#region Configuration
		/// <summary>
		/// Configuration for this scene
		/// </summary>
		[Flags()]
		public enum Configuration
		{
			/// <summary>
			/// Feature bits tested by IsFeatureEnabled with a bitwise AND, so a value may combine
			/// several features.
			/// </summary>
			Annotations = 1,
			
			/// <summary>
			/// 65535 sets each of the low 16 bits, so All includes Annotations and any feature bit
			/// below 65536.
			/// </summary>
			All = 65535,
		}
		#endregion

		#region constructors
		/// <summary>
		/// Constructor used by implementations of IPresenterMatch, when loading 
		/// all the scenes of a match at once. Normally, other constructor is used.
		/// </summary>
		protected internal PIScene (PIScene.Configuration configuration)
		{
			// Leaves m_sceneBasic null, so IsEmpty is true and most scene properties throw until
			// Invalidate supplies a SceneBasic.
			m_configuration = configuration;
		}

		/// <summary>
		/// Used by implementations of IPresenterMatch, when loading partially 
		/// and first displaying the scene list.
		/// </summary>
		protected internal PIScene (Renmevik.Library.Base.SceneBasic sceneBasic, long poolId, long collectionId, long matchId, PIScene.Configuration configuration)
		{
			// A null SceneBasic is rejected here because the Id, name, cue and media properties
			// all read through it.
			if (sceneBasic == null)
				throw new Model.Presenter.PresenterModelException("Cannot create a PIScene with a null SceneBasic.");
			
			this.m_sceneBasic = sceneBasic;	
			// The content reference combines the caller's pool, collection and match ids with the
			// scene's own id. The Id getter prefers it, and the web calls use its SceneId.
			m_contentReference = new DCPReference (poolId, collectionId, matchId, sceneBasic.Id);
			m_configuration = configuration;
		}
		#endregion

		#region IPresenterItemScene impl
		/// <summary>
		/// Static, so one correction is shared by every scene instance. CueOut subtracts it on each
		/// read.
		/// </summary>
		public static long CueOutCorrection {
			get
			{
				return g_cueOutCorrection;
			}
			set
			{
				g_cueOutCorrection = value;
			}
		}	
	
		public override bool IsEmpty{
			get{
				// Only the SceneBasic decides emptiness. A scene whose extended data is not loaded
				// still counts as non-empty.
				return m_sceneBasic == null;
			}
		}
		
		public override bool IsInvalidateRequired( Renmevik.Library.Base.SceneBasic sceneBasic)
		{
			// True only when a SceneBasic with this scene's id arrives while none is held yet. Id
			// is evaluated before the null check, so it throws when neither a content reference
			// nor a SceneBasic exists.
			return sceneBasic != null && sceneBasic.Id == Id && m_sceneBasic == null;
		}
	
		/// <summary>
		/// Allows the retrieval of SceneBasic data outside this class.
		/// This should not be needed if <see cref="SceneBasic" /> is accessible from outside.
		/// </summary>
		/// <param name="sceneBasic"></param>
		public override void Invalidate ( Renmevik.Library.Base.SceneBasic sceneBasic)
		{
			// The incoming SceneBasic must describe this same scene. A null argument or a
			// different id throws and leaves the current state unchanged.
			if (sceneBasic == null || sceneBasic.Id != this.Id)
			{
				throw new Model.Presenter.PresenterModelException("Cannot Invalidate PIScene. Wrong sceneBasic argument.");
			}

			// Assigns through the property rather than the field, so every property derived from
			// the SceneBasic raises a change notification.
			this.SceneBasic = sceneBasic;
			
			// [#100884] Clip all Segments
			base.ClipSectors ();
			
			// Clearing the extended data makes the next read of KeywordList, AudioCommentList,
			// DeviceTrackList or the drawing start a new retrieval from the service.
			SceneExtended = null;
		}

		/// <summary>
		/// Provides access to the <see cref="Renmevik.Library.Base.SceneBasic" /> object of this scene.
		/// </summary>
		/// <remarks>
		/// Usually, this should be read-only, but we have to make it settable until <see cref="Invalidate" /> is removed.
		/// </remarks>
		internal SceneBasic SceneBasic
		{
			get
			{
				return m_sceneBasic;
			}
			set
			{
				// The setter accepts null. In that case the notifications still fire, and
				// listeners that read the raised properties will hit the getters' exceptions.
				m_sceneBasic = value;

				this.RaisePropertyChanged("Id");
				this.RaisePropertyChanged("Name");
				this.RaisePropertyChanged("Description");
				// The thumbnail is raised as a view property for view 0, the only view that
				// GetThumbnail serves.
				this.RaiseViewPropertyChanged(0, "Thumbnail");
				this.RaisePropertyChanged("CueIn");
				this.RaisePropertyChanged("CueOut");
				this.RaisePropertyChanged("MediaPath");
				this.RaisePropertyChanged("PreviewPath");
				this.RaisePropertyChanged("PDPreviewPath");
				this.RaisePropertyChanged("MediaProperties");
				this.RaisePropertyChanged("IsMedialess");
			}
		}
		
		/// <summary>
		/// Provides access to the <see cref="Renmevik.Library.Base.SceneExtended" /> object of this scene.
		/// </summary>
		/// <remarks>
		/// This will retrieve a SceneExtended from the data service, if it has not been set already.
		/// </remarks>
		internal SceneExtended SceneExtended
		{
			get
			{
				// Returns null while a retrieval is pending. The value only becomes available
				// after the completion handler assigns it, and that assignment raises the change
				// events listed in the setter.
				if (GetSceneExtended())
				{
					return m_sceneExtended;
				}
				
				return null;
			}
			
			set
			{
				// Null is accepted and is how callers force a reload: with the field null, the
				// next GetSceneExtended starts a new web request.
				m_sceneExtended = value;

				if (m_sceneExtended != null)
				{
					//Ensure that the Keywords are always sorted out
					if (m_sceneExtended.KeywordList != null)
					{
						// Sorted in place on the received object, so every reader of KeywordList
						// sees the sorted order.
						m_sceneExtended.KeywordList.Sort();
					}
					
					if ((m_sceneExtended.AudioCommentList != null) && (m_sceneBasic != null))
					{
						foreach (AudioComment audioComment in m_sceneExtended.AudioCommentList)
						{
							if (audioComment != null)
							{
								// Every audio comment is labelled with the scene name. This is
								// skipped when no SceneBasic is present yet, leaving the comments'
								// own values.
								audioComment.NameOrDescription = m_sceneBasic.Name;
							}
						}
					}

				// Marked dirty only for a non-null value. A null assignment leaves the flag as it
				// was.
				m_isSectionViewMapDirty = true;
				}

				this.RaisePropertyChanged("KeywordList");
				this.RaisePropertyChanged("IsKeywordListNull");

				this.RaisePropertyChanged("AudioCommentList");

				this.RaisePropertyChanged("DeviceTrackList");
				this.RaiseViewPropertyChanged(0, "DrawingDocument");

				// These notifications fire for null assignments as well as real data.
				this.RaisePropertyChanged("SectionViewMap");
			}
		}
		#endregion

		#region IPresenterCollection impl
		/// <summary>
		/// Only add Segments
		/// child.Parent will be set to this scene (after possibly removing it from 
		/// its previous parent).
		/// </summary>
		/// <param name="item">A <see cref="Model.Presenter.IPresenterItem"/></param>
		public override void AddChild(Model.Presenter.IPresenterItem item)
		{
			// Only segments can be children. Any other item type throws before any state changes.
			Model.Presenter.IPresenterItemSegment newSegment = item as Model.Presenter.IPresenterItemSegment;
			if (newSegment == null)
			{
				throw new Model.Presenter.PresenterModelException("PIScene.AddChild: PISegment expected");
			}
			// A segment already owned by a parent is rejected rather than moved. The caller must
			// remove it from its old parent first.
			if (item.Parent != null)
			{
				throw new Model.Presenter.PresenterModelException("PIScene.AddChild: item.Parent != null");
			}

			//add to sectors collection
			item.Parent = this;
			long cueIn = newSegment.CueIn;
			// The insertion index comes from the segment's CueIn, so children stay ordered by
			// start position. For example, cue-ins 10 and 50 with a new segment at 30 would insert
			// between them.
			int insertIndex = this.GetSectorInsertionIndexFromPosition(cueIn);

			//clip the segment within the Scene media
			m_segments.Insert(insertIndex, newSegment);
			m_sectors.Insert(insertIndex, newSegment);
			// Clipping happens after insertion and is skipped when no SceneBasic exists yet. In
			// that case the segment keeps its unclipped cue range.
			ClipSegmentSafe(newSegment);

			// Listeners are notified only after the segment is parented, inserted and clipped.
			NotifyPresenterItemAdded(item);
		}
		/// <summary>
		/// Throws a NotImplementedException
		/// </summary>
		/// <param name="index"></param>
		/// <param name="item"></param>
		public override void InsertChild(int index, Model.Presenter.IPresenterItem item)
		{
			throw new NotImplementedException("PIScene.InsertChild");
		}
		/// <summary>
		/// Only remove Segments
		/// child.Parent is set to null
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public override bool RemoveChild(Model.Presenter.IPresenterItem item)
		{
			Model.Presenter.IPresenterItemSegment segment = item as Model.Presenter.IPresenterItemSegment;
			if (segment == null)
			{
				throw new Model.Presenter.PresenterModelException("PIScene.AddChild: PISegment expected");
			}
			if (m_segments == null)
			{
				throw new Model.Presenter.PresenterModelException("PIScene.RemoveChild: m_segments == null");
			}

			// The parent is cleared only when the segment is in this scene. The item is removed
			// from the sector list even when the segment was not found. The removal notification
			// is raised only if the segment was actually in the list.
			// The index is captured before removal, because listeners need the segment's former
			// position.
			int index = m_segments.IndexOf(segment);
			if (index >= 0)
			{
				item.Parent = null;
			}
			// List.Remove returns false when the segment was absent. That result decides both the
			// notification and the return value.
			bool removeOK = m_segments.Remove(segment);
			
			//remove to sectors collection
			m_sectors.Remove(segment);
			
			if (removeOK)
			{
			    NotifyPresenterItemRemoved( item, index );
			}
			return removeOK;
		}
		/// <summary>
		/// Throws a NotImplementedException
		/// </summary>
		/// <remarks>
		/// Unused function.
		/// </remarks>
		/// <param name="item"></param>
		/// <param name="newIndex"></param>
		/// <returns></returns>
		public override bool MoveChild(Model.Presenter.IPresenterItem item, int newIndex)
		{
			throw new NotImplementedException();
		}
		/// <summary>
		/// Add a Segment (DB version)
		/// </summary>
		/// <param name="item"></param>
		/// <param name="updateDB"></param>
		public override void AddChild(Model.Presenter.IPresenterItem item, bool updateDB)
		{
			// Checked here so that the DB path also rejects non-segments before any web call is
			// made.
			Model.Presenter.IPresenterItemSegment segment = item as Model.Presenter.IPresenterItemSegment;
			if (segment == null)
			{
				throw new Model.Presenter.PresenterModelException("PIScene.AddChildDB: PISegment expected");
			}

			if (updateDB)
			{
				// Nothing changes locally yet. The segment joins this scene only when
				// service_AddSegmentCompleted succeeds and calls back into AddChild with false.
				AddSegmentToDB(segment);
			}
			else
			{
				// The local insertion runs first, so the segment is already parented and clipped
				// when the match's annotation count is raised.
				AddChild(item);
				
				// [BUG#111633] AnnotationCount has to be updated manually when a segment is added to the scene
				if (ParentMatch != null)
				{
					IAnnotatableItem annotatableItem = ParentMatch as IAnnotatableItem;
					IAnnotatableItem annotatableSegment = item as IAnnotatableItem;
					
					if (annotatableItem != null)
					{
						// The segment's AnnotationCount is added to the parent match's total.
						// RemoveChild with false subtracts the same amount.
						annotatableItem.AnnotationCount += annotatableSegment.AnnotationCount;
					}
				}
				
				// SegmentList is raised here in addition to the added-item notification that
				// AddChild sends.
				RaisePropertyChanged("SegmentList");
			}
		}
		/// <summary>
		/// Remove a Segment (DB version)
		/// </summary>
		/// <param name="item"></param>
		/// <param name="updateDB"></param>
		public override bool RemoveChild(Model.Presenter.IPresenterItem item, bool updateDB)
		{
			if (updateDB)
			{
				// Returns true at once without waiting for the server. The segment leaves the
				// scene later, in service_DeleteSegmentCompleted, only when the delete succeeds.
				RemoveSegmentFromDB(item);
			}
			else
			{
				// [BUG#111633] AnnotationCount has to be updated manually when a segment is removed from the scene
				if (ParentMatch != null)
				{
					IAnnotatableItem annotatableItem = ParentMatch as IAnnotatableItem;
					IAnnotatableItem annotatableSegment = item as IAnnotatableItem;
					
					if (annotatableItem != null)
					{
						// The match count is reduced before the local removal runs.
						annotatableItem.AnnotationCount -= annotatableSegment.AnnotationCount;
					}
				}
				
				// Delegates to the one-argument RemoveChild, which clears the parent and sends the
				// removal notification.
				bool removeOK = RemoveChild(item);
				RaisePropertyChanged("SegmentList");

				return removeOK;
			}
			return true;
		}
		/// <summary>
		/// Throws a NotImplementedException
		/// </summary>
		/// <param name="item"></param>
		/// <param name="newIndex"></param>
		/// <param name="updateDB"></param>
		/// <returns></returns>
		public override bool MoveChild(Model.Presenter.IPresenterItem item, int newIndex, bool updateDB)
		{
			throw new NotImplementedException("PIScene.MoveChild(DB)");
		}

		#endregion
		#region IPresenterItemScene
		/// <summary>
		/// "Force retrieval of SceneExtended"
		/// </summary>
		/// <param name="invalidateFlags"></param>
		public override void InvalidateData(PresenterItemInvalidateEnum invalidateFlags)
		{
			// Only the SceneKeywordList flag has an effect. It drops the whole extended data, so
			// audio comments and device tracks reload along with the keywords.
			if ((invalidateFlags & PresenterItemInvalidateEnum.SceneKeywordList) != 0)
			{
				SceneExtended = null;
			}
		}

		public override string WebUrl
		{
			get
			{
				// A new builder is created on each read, so the URL reflects the session's current
				// server and this scene's content reference.
				WebLinkBuilder builder = new WebLinkBuilder(PresenterContext.SessionManager.Server);
				return builder.BuildUrl(ContentReference);
			}
		}
		#endregion
		#region IPresenterItem impl

		public override long Id
		{
			get
			{
				// The content reference takes precedence over the SceneBasic. The first
				// constructor sets neither, so there the getter throws until one of them exists.
				if (m_contentReference != null)
				    return m_contentReference.SceneId;
				else if (m_sceneBasic != null)
				    return m_sceneBasic.Id;
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.Id: m_sceneBasic==null");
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
				if (m_sceneBasic != null)
				{
				    return m_sceneBasic.Name;
				}
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.Name: m_sceneBasic==null");
			}
			// Changing the name only edits the local SceneBasic. It reaches the server only when
			// UpdateDB is called with the Name flag.
			set
			{
				if (m_sceneBasic != null)
				{
				    m_sceneBasic.Name = value;
				    RaisePropertyChanged("Name");
				}
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.Name.set: m_sceneBasic==null");
			}
		}
		public override string Description
		{
			get
			{
				if (m_sceneBasic != null)
				{
				    return m_sceneBasic.Description;
				}
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.Description: m_sceneBasic==null");
			}
			set
			{
				if (m_sceneBasic != null)
				{
				    m_sceneBasic.Description = value;
				    RaisePropertyChanged("Description");
				}
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.Description.set: m_sceneBasic==null");
			}
		}
		public override string Thumbnail
		{
			get
			{
				if (m_sceneBasic != null)
				{
				    return  m_sceneBasic.Thumbnail;
				}
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.Thumbnail: m_sceneBasic==null");
			}
			set
			{
				if (m_sceneBasic != null)
				{
				    m_sceneBasic.Thumbnail = value;
				    this.RaiseViewPropertyChanged(0, "Thumbnail");
				}
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.Thumbnail.set: m_sceneBasic==null");
			}		
		}
		public override string GetThumbnail (int viewIndex)
		{
			// Scenes carry a thumbnail only for view 0. Any other index yields null.
			if (viewIndex == 0)
			    return Thumbnail;
			else
			    return null;
		}
		#endregion
		#region IPresenterOwnedByMatch impl

		public override System.DateTime CreatedDate
		{
			get
			{
				// Scenes have no dates of their own. Both dates come from the parent match, or
				// DateTime.MinValue when there is no match.
				if (ParentMatch != null)
				{
					return ParentMatch.CreatedDate;
				}
				else
					return DateTime.MinValue;
			}
		}
		public override System.DateTime ModifiedDate
		{
			get
			{
				if (ParentMatch != null)
				{
					return ParentMatch.ModifiedDate;
				}
				else
					return DateTime.MinValue;
			}
			set
			{
				// Without a parent match the assignment is dropped silently and no change
				// notification is raised.
				if (ParentMatch != null)
				{
					ParentMatch.ModifiedDate = value;
					RaisePropertyChanged("ModifiedDate");
				}
			}
		
		}
		#endregion

        #region IAnnotatableItem impl
		/// <summary>
		/// Provides access to the KeywordList
		/// </summary>
		/// <remarks>
		/// This will retrieve the KeywordList from the data service, if it has not 
		/// been retrieved already.
		/// This is done by retrieving everything from GetSceneExtended
		/// </remarks>
        public override KeywordList KeywordList
        {
            get
            {
				// A false result means the data is still being fetched or a fetch has just been
				// started. Callers get null until the completion handler raises KeywordList.
				if (GetSceneExtended())
				    return m_sceneExtended.KeywordList;
				else
				    return null;
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        public override bool IsKeywordListNull
        {
            get
            {
                // Checks the field directly and never starts a retrieval, unlike KeywordList.
                return (m_sceneExtended == null);
            }
        }
        #endregion

        #region IPresenterDrawableItem
		public override void AddSegment (Model.Presenter.IPresenterItemSegment piSegment)
		{
			throw new NotImplementedException();
		}
    
		public override void RemoveSegment (Model.Presenter.IPresenterItemSegment piSegment)
		{
			throw new NotImplementedException();
		}
    		
		#endregion
			
		#region IImage properties
		#region IDrawableItem functionality
		private IDocument DrawingDocumentForView0
		{
			get		
			{
				// Once deserialization has failed, this class never clears the flag, and every
				// later read returns m_drawingDocument without retrying.
				if (m_drawingDocumentFromSceneExtendedDeserializationFailed)
				    return m_drawingDocument;
				    
				// While the extended data is still loading, this falls through to
				// m_drawingDocument at the end.
				if (GetSceneExtended()) //Gets the scene extended if null. 
				{
					//We keep the m_drawingDocumentFromSceneExtended once it has been deserialized
					if (m_drawingDocumentFromSceneExtended != null) //if already deserialized, return cached result
						return m_drawingDocumentFromSceneExtended;
					else if (m_sceneExtended.DrawingDocumentMainViewAsXmlUTF8 == null)
						return m_drawingDocument;
					
					//Deserialize the m_drawingDocumentFromSceneExtended
					using (MemoryStream memStream = new MemoryStream(m_sceneExtended.DrawingDocumentMainViewAsXmlUTF8))
					using (XmlReader xmlReader = XmlReader.Create(memStream))
					{
						// The wrapper is seeded with the current document when one exists, so
						// ReadXml reads into that instance instead of an empty wrapper.
						DrawingDocumentWrapper drawingDocumentWrapper = new DrawingDocumentWrapper();
						if (m_drawingDocument != null)
							drawingDocumentWrapper.DrawingDocument = m_drawingDocument;
						
						try
						{
						    drawingDocumentWrapper.ReadXml(xmlReader);
						    m_drawingDocumentFromSceneExtended = drawingDocumentWrapper.DrawingDocument;
						    // The refreshed document for view 0 is pushed to
						    // UpdateTempViewDrawingDocument before it is returned.
						    UpdateTempViewDrawingDocument (0);
						    return m_drawingDocumentFromSceneExtended;
						}
						catch(Exception)
						{
						    // Any exception from reading the XML or updating the temporary view is
						    // swallowed here. The locally held document is returned instead.
						    m_drawingDocumentFromSceneExtendedDeserializationFailed = true;
						}
					}
				}
				
				return m_drawingDocument; //while getting SceneExtended asynchronously
			}
			set
			{
				m_drawingDocument = value;
				// Storing a document does not clear the deserialized copy. When the extended data
				// holds a drawing, the getter keeps returning that copy.
				UpdateTempViewDrawingDocument (0);
			}
		}

		private bool HasDrawingDocumentForView0
		{
			// Reflects only the document set through SetViewDrawingDocument, not one deserialized
			// from the extended data.
			get  { return m_drawingDocument != null; }
		}

		public override bool HasViewDrawingDocument (int viewIndex)
		{
			return viewIndex == 0 && HasDrawingDocumentForView0;
		}

		/// <summary>
		/// DrawingDocument property
		/// </summary>
		/// <remarks>
		/// This is the DrawingDocument that is displayed on top of the Scene Thumbnail
		/// </remarks>
		public override IDocument GetViewDrawingDocument (int viewIndex)
		{
			if (viewIndex == 0)
				return DrawingDocumentForView0;
			
			return null;
		}
		
		public override void SetViewDrawingDocument (int viewIndex, IDocument document)
		{
			// Only view 0 stores the document, yet the DrawingDocument change is raised for
			// whatever index was passed.
			if (viewIndex == 0)
				DrawingDocumentForView0 = document;
			
			RaiseViewPropertyChanged(viewIndex, "DrawingDocument");
		}
		#endregion
		#endregion

		#region IAudioCommentableItem impl
		public override AudioCommentList AudioCommentList
		{
			get
			{
				// Same lazy pattern as KeywordList: null while the extended data is missing or
				// being fetched.
				if (GetSceneExtended())
				    return m_sceneExtended.AudioCommentList;
				else
				    return null;
			}
			set
			{
				throw new NotImplementedException();
			}
		}
		#endregion

		#region IAnnotatableItem impl
		public override int AnnotationCount
		{
			get
			{
				// A scene has no annotations of its own. The count is always 0, and the list and
				// signature below are always null.
				return 0;
			}
			set
			{
				throw new NotImplementedException();
			}
		}
		public override TextualAnnotationList AnnotationList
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
		public override AuthorSignature Signature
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
		#endregion
		
		#region IUpdatePresenterItemDB impl

		public override Model.Presenter.PresenterItemStateEnum State
		{
			get
			{
				// A pending extended-data fetch takes priority. Otherwise the scene is Complete
				// only when both the basic and the extended data are held.
				if (m_isRetrievingSceneExtended)
				    return Model.Presenter.PresenterItemStateEnum.RetrievingData;
				else if (m_sceneBasic==null || m_sceneExtended==null)
				    return Model.Presenter.PresenterItemStateEnum.Incomplete;
				else
				    return Model.Presenter.PresenterItemStateEnum.Complete;
			}
		}
		
		public override bool IsUpdatingData
		{
			get
			{
				// Covers the four server writes but not the extended-data fetch, which State
				// reports instead.
				return m_isAddingSegment || m_isRemovingSegment || m_isUpdatingBaseInfo || m_isUpdatingKeywordList;
			}
		}

		public override void UpdateDB(Model.Presenter.PresenterItemPropertyEnum presenterItemPropertyEnumCombination)
		{
			// Name and Description are saved by the same call. Either flag sends both current
			// values.
			if (((presenterItemPropertyEnumCombination & Model.Presenter.PresenterItemPropertyEnum.Name)!=0) ||
				((presenterItemPropertyEnumCombination & Model.Presenter.PresenterItemPropertyEnum.Description)!=0))
				UpdateBaseInfo();
			if ((presenterItemPropertyEnumCombination & Model.Presenter.PresenterItemPropertyEnum.KeywordList)!=0)
				UpdateKeywordList();

			// Any non-None combination notifies listeners, including flags that trigger no server
			// call here.
			if (presenterItemPropertyEnumCombination != Model.Presenter.PresenterItemPropertyEnum.None)
				this.NotifyPresenterItemUpdated(this);
		}

		public override void UpdateDB(Model.Presenter.PresenterItemPropertyEnum presenterItemPropertyEnumCombination, Model.Presenter.IDocumentFastUpdateHint hint)
		{
		}

		#endregion

		#region IPresenterItemSector impl 
		public override long CueIn
		{
			get
			{
				// Reads and writes go straight to the SceneBasic, with no clipping of existing
				// segments when the value changes.
				if (m_sceneBasic != null)
				    return m_sceneBasic.CueIn;
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.CueIn: m_sceneBasic==null");
			}
			set
			{
				if (m_sceneBasic != null)
				{
					m_sceneBasic.CueIn = value;
				    RaisePropertyChanged("CueIn");
				}
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.CueIn.set: m_sceneBasic==null");
			}
		}
		public override long CueOut
		{
			get
			{
				// The stored cue-out is reduced by the static correction. For example, a stored
				// 1000 with a correction of 40 reads as 960.
				if (m_sceneBasic != null)
				    return m_sceneBasic.CueOut - PIScene.CueOutCorrection;
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.CueOut: m_sceneBasic==null");
			}
			set
			{
				if (m_sceneBasic != null)
				{
					// The value is stored as given, without adding the correction back.
					m_sceneBasic.CueOut = value;
				    RaisePropertyChanged("CueOut");
				}
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.CueOut.set: m_sceneBasic==null");
			}
		}
		#endregion

		#region IPresenterItemScene impl
		public override string MediaPath
		{
			get
			{
				if (m_sceneBasic != null)
				    return m_sceneBasic.MediaPath;
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.MediaPath: m_sceneBasic==null");
			}
			set
			{
				if (m_sceneBasic != null)
				{
				    m_sceneBasic.MediaPath = value;
				    RaisePropertyChanged("MediaPath");
				}
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.MediaPath.set: m_sceneBasic==null");
			}
		}
		public override string PreviewPath
		{
			get
			{
				if (m_sceneBasic != null)
				    return m_sceneBasic.PreviewPath;
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.PreviewPath: m_sceneBasic==null");
			}
			set
			{
				if (m_sceneBasic != null)
				{
				    m_sceneBasic.PreviewPath = value;
				    RaisePropertyChanged("PreviewPath");
				}
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.PreviewPath.set: m_sceneBasic==null");
			}
		}
		public override string PDPreviewPath
		{
			get
			{
				if (m_sceneBasic != null)
				    return m_sceneBasic.PDPreviewPath;
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.PDPreviewPath: m_sceneBasic==null");
			}
			set
			{
				if (m_sceneBasic != null)
				{
				    m_sceneBasic.PDPreviewPath = value;
				    RaisePropertyChanged("PDPreviewPath");
				}
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.PDPreviewPath.set: m_sceneBasic==null");
			}
		}

		public override bool IsMedialess
		{
			get
			{
				// Medialess means the SceneBasic has no MediaProperties. The MediaProperties
				// getter then returns defaults instead of null.
				if (m_sceneBasic == null)
				    throw new Model.Presenter.PresenterModelException("PIScene.IsMedialess: m_sceneBasic==null");
				
				//If MediaProperties is null we'll use default values
				return (m_sceneBasic.MediaProperties == null);
			}
		}

		public override MediaProperties MediaProperties
		{
			get
			{
				if (m_sceneBasic != null)
				{
					MediaProperties mediaProperties = m_sceneBasic.MediaProperties;
					if (mediaProperties != null)
					{
						// A zero width triggers overwriting the frame time, size and pixel aspect
						// ratio on the object held by the SceneBasic. The patched values therefore
						// persist for later readers.
						if (mediaProperties.Width == 0)
						{
							//HTTP HACK
							mediaProperties.AverageTimePerFrame = 400000;
							// The patched frame size is 960 by 540 with a pixel aspect ratio of 1.
							mediaProperties.Width  = 960;
							mediaProperties.Height = 540;
							mediaProperties.PixelAspectRatio = 1;
						}
						return mediaProperties;
					}
					else
					{
						//If MediaProperties is null then the scene is medialess and we use default values
						if (m_defaultMediaProperties == null)
						{
							// The defaults are built once per scene and the same instance is
							// returned afterwards. A caller that modifies it changes what later
							// reads see.
							m_defaultMediaProperties = new MediaProperties();
							m_defaultMediaProperties.Duration = 0;
							m_defaultMediaProperties.AverageTimePerFrame = 333667L; //29.97 fps
							// The default frame size is 480 by 360, square pixels, with zero
							// duration.
							m_defaultMediaProperties.Width  = 480;
							m_defaultMediaProperties.Height = 360;
							m_defaultMediaProperties.PixelAspectRatio = 1;
						}
						return m_defaultMediaProperties;
					}
				}
				else
				    throw new Model.Presenter.PresenterModelException("PIScene.MediaProperties: m_sceneBasic==null");
			}
			set
			{
				throw new NotImplementedException();
			}
		}
		
		public override bool HasDefaultName
		{
			get
			{
				return false;
			}
		}
		#endregion
		
		
		#region IPresenterItemSceneExtended
		public override DeviceTrackList DeviceTrackList
		{
			get
			{
				if (GetSceneExtended())
				{
					// No device-track XML in the extended data yields null, even when a list was
					// cached earlier.
					if (m_sceneExtended.TracksAndMediasAsXmlUTF8 == null)
					    return null;
				    
					// Parsed once from the XML and cached. A later SceneExtended assignment leaves
					// this cache as it is.
					if (m_deviceTrackList != null)
					    return m_deviceTrackList;
				    
					// The factory creates the container, and DeserializeFromUTF8 fills it from the
					// raw UTF-8 bytes in the extended data.
					SelfContainedDeviceTracks selfContainedDeviceTracks = DocumentElementFactory.Instance.CreateSelfContainedDeviceTracks();
					selfContainedDeviceTracks.DeserializeFromUTF8(m_sceneExtended.TracksAndMediasAsXmlUTF8);
					m_deviceTrackList = selfContainedDeviceTracks.DeviceTracks;
					return selfContainedDeviceTracks.DeviceTracks;
				}

				return null;
			}
		}
		#endregion

		#region IImage impl
		public override IImageResourceManager ImageResourceManager
		{
			get
			{
				// Created on first access and kept, so each scene owns one resource manager bound
				// to itself.
				if (m_imageResourceManager == null)
				    m_imageResourceManager = new SceneImageResourceManager(this);
			
				return m_imageResourceManager;
			}
		}

		public override IDataSourceManager DataSourceManager
		{
			get
			{
				if (m_dataSourceManager == null)
				    m_dataSourceManager = new SceneDataSourceManager(this);
			
				return m_dataSourceManager;
			}
		}

		#region private functionality: impl GetSceneExtended()
		protected bool GetSceneExtended()
		{
			// True only when data is already held. Callers must treat false as "not available now"
			// and must not dereference m_sceneExtended.
			if (m_sceneExtended != null)
			    return true;
			// The flag prevents a second request while one is in flight. Repeated reads during
			// loading therefore send only one web call.
			if (m_isRetrievingSceneExtended)
			    return false;
		
			// Both flags are set before the asynchronous call starts, so State reports
			// RetrievingData from this point.
			m_isRetrievingSceneExtended = true;
			IsRetrievingKeywordList = true;
		
			// Each request uses a fresh client with its own completion handler. The handler finds
			// this scene through the subscription, not through the event arguments.
			WebServiceClient webServiceClient = WebServiceClient.Create ();
			webServiceClient.GetSceneExtendedInfoCompleted += new EventHandler<Renmevik.Model.WebSession.AsyncCompletedEventArgs<SceneExtended>>(service_GetSceneExtendedInfoCompleted);
			webServiceClient.GetSceneExtendedInfoAsync (ContentReference.SceneId, PresenterContext.SessionManager.SecurityToken);
			
			return false;
		}
	
		private void service_GetSceneExtendedInfoCompleted(object sender, Model.WebSession.AsyncCompletedEventArgs<SceneExtended> e)
		{
			//update the model corresp to this scene presenterItem
			Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult (e);
			// On failure the extended data stays null. Because the retrieving flag is cleared just
			// below, the next access retries the request.
			if (exception==null)
				SceneExtended = e.Result;
			
			// The flags are cleared after SceneExtended is assigned, so listeners reacting to the
			// setter's notifications still see the retrieval as running.
			m_isRetrievingSceneExtended = false;
			IsRetrievingKeywordList = false;
		
			//notify all properties that are linked to this model that the retrieve has finished and give them a chance to update themselves
			// often with a PropertyChanged event
			this.NotifyPresenterItemRetrieveCompleted( this, exception, "KeywordList", "IsKeywordListNull", "AudioCommentList", "DeviceTrackList");
		
			// The drawing is raised for every view because its document can only be built after
			// the extended data arrives.
			RaiseAllViewPropertyChanged("DrawingDocument");
		}
		#endregion // GetSceneExtended()
	
		#region private functionality: impl UpdateBaseInfo()
		protected void UpdateBaseInfo()
		{
			// The request sends the current Name and Description, both of which need the
			// SceneBasic.
			if (m_sceneBasic == null)
			    throw new Model.Presenter.PresenterModelException("PIScene.UpdateBaseInfo: m_sceneBasic == null");
		
			WebServiceClient webServiceClient = WebServiceClient.Create ();
			webServiceClient.ModifySceneInfoCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(service_ModifySceneInfoCompleted);
		
			// The call is made in the parent match's edition context and identified by the content
			// reference's SceneId.
			webServiceClient.ModifySceneInfoAsync (PresenterContext.EditionContextFactory.CreateMatchEditionContext (ParentMatch), m_contentReference.SceneId, Name, Description);
			
			m_isUpdatingBaseInfo = true;
			RaisePropertyChanged("State");
			// Freezing happens after the request is sent. The completion handler unfreezes the
			// same context whether the call succeeded or failed.
			PresenterContext.FreezeManager.Freeze (FreezeContext.ContentBaseInfoUpdate);
		}
	
		private void service_ModifySceneInfoCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			PresenterContext.FreezeManager.Unfreeze (FreezeContext.ContentBaseInfoUpdate);
		
			Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult (e);
		
			// The flag is cleared even on error. The exception is passed on to listeners through
			// NotifyPresenterItemUpdateCompleted.
			m_isUpdatingBaseInfo = false;
			RaisePropertyChanged("State");
			NotifyPresenterItemUpdateCompleted( this, exception, "Name", "Description" );
		}
		#endregion // UpdateBaseInfo

		#region private functionality: impl UpdateKeywordList()
		protected void UpdateKeywordList()
		{
			WebServiceClient webServiceClient = WebServiceClient.Create ();
			webServiceClient.ModifySceneKeywordsCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(service_ModifySceneKeywordsCompleted);
		
			// Reads the KeywordList property, which returns null and starts a fetch when the
			// extended data is not yet loaded.
			webServiceClient.ModifySceneKeywordsAsync (PresenterContext.EditionContextFactory.CreateMatchEditionContext (ParentMatch), m_contentReference.SceneId, KeywordList);
			
			m_isUpdatingKeywordList = true;
			RaisePropertyChanged("State");
			PresenterContext.FreezeManager.Freeze (FreezeContext.ContentKeywordListUpdate);
		}
	
		private void service_ModifySceneKeywordsCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			// Unfreezing comes first, so the matching Freeze is always released regardless of the
			// result.
			PresenterContext.FreezeManager.Unfreeze (FreezeContext.ContentKeywordListUpdate);
		
			Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult (e);

			m_isUpdatingKeywordList = false;
			RaisePropertyChanged("State");
			NotifyPresenterItemUpdateCompleted( this, exception, "KeywordList");
		}
		#endregion // UpdateKeywordList

		#region private functionality: add/remove segment to/from the DB
		protected void AddSegmentToDB(Model.Presenter.IPresenterItemSegment segment)
		{
			// The creation info is built from the segment before it is attached. The segment
			// itself travels as the user state so the completion handler can find it again.
			NewSegmentCreationInfo newSegmentCreationInfo = PISegment.CreateNewSegmentCreationInfo (segment);
		
			WebServiceClient webServiceClient = WebServiceClient.Create ();
			webServiceClient.AddSegmentCompleted += new EventHandler<Renmevik.Model.WebSession.AsyncCompletedEventArgs<NewSegmentCreatedInfo>>(service_AddSegmentCompleted);
		
			webServiceClient.AddSegmentAsync (PresenterContext.EditionContextFactory.CreateMatchEditionContext (ParentMatch), newSegmentCreationInfo, segment);
			
			m_isAddingSegment = true;
			RaisePropertyChanged("State");
			// Adding and removing segments use separate freeze contexts, so each completion
			// releases only its own.
			PresenterContext.FreezeManager.Freeze (FreezeContext.SegmentInsert);
		}
	
		private void service_AddSegmentCompleted(object sender, Renmevik.Model.WebSession.AsyncCompletedEventArgs<NewSegmentCreatedInfo> e)
		{
			PresenterContext.FreezeManager.Unfreeze (FreezeContext.SegmentInsert);
		
			Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult (e);

			if (exception == null)
			{
				NewSegmentCreatedInfo result = e.Result;
				Model.Presenter.IPresenterItemSegment segment = e.UserState as Model.Presenter.IPresenterItemSegment;
				// The server-assigned id is written into the segment's content reference before it
				// joins the scene.
				segment.ContentReference.SegmentId = result.Id;
				
				// Thumbnail and drawing URLs are applied only when the server returned a non-empty
				// string. Otherwise the segment keeps its current images.
				if (!System.String.IsNullOrEmpty(result.Thumbnail))
				    segment.SetThumbnail(0, new System.Uri(result.Thumbnail));
				
				if (!System.String.IsNullOrEmpty(result.DrawingUrl))
				    segment.SetDrawingImage(0, new System.Uri(result.DrawingUrl));
				
				// Takes the non-DB path: it parents, inserts and clips the segment, updates the
				// match's annotation count and raises SegmentList.
				AddChild(segment, false);

				IAnnotatableItem si = segment as IAnnotatableItem;
				TextualAnnotationList annotationList = si.AnnotationList;
				if (annotationList != null)
				{
					// Each of the segment's existing annotations is passed back to AddAnnotation
					// with true, after the segment has received its server id.
					foreach (TextualAnnotation ta in annotationList)
						si.AddAnnotation(ta, true);
				}
			}
			
			// On failure the segment is never added. Only the busy flag and the notifications run.
			m_isAddingSegment = false;
			RaisePropertyChanged("State");
			NotifyPresenterItemUpdateCompleted( this, exception, "SectorList", "SegmentList", "AnnotationSegmentCount", "NormalSegmentCount");
		}
	
	
		protected void RemoveSegmentFromDB(Model.Presenter.IPresenterItem segment)
		{
			WebServiceClient webServiceClient = WebServiceClient.Create ();
			webServiceClient.DeleteSegmentCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(service_DeleteSegmentCompleted);
		
			// The segment is identified by the SegmentId in its content reference. Its name is
			// sent alongside, and the item itself is carried as user state.
			webServiceClient.DeleteSegmentAsync (PresenterContext.EditionContextFactory.CreateMatchEditionContext (ParentMatch), segment.ContentReference.SegmentId, segment.Name, segment);
		
			m_isRemovingSegment = true;
			RaisePropertyChanged("State");
			PresenterContext.FreezeManager.Freeze (FreezeContext.SegmentDelete);
		}
	
		private void service_DeleteSegmentCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			PresenterContext.FreezeManager.Unfreeze (FreezeContext.SegmentDelete);
		
			Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult (e);
		
			if (exception==null)
			{
				Model.Presenter.IPresenterItem segment = e.UserState as Model.Presenter.IPresenterItem;
				// The local removal happens only after a successful server delete, through the
				// non-DB path that also adjusts the match's annotation count.
				RemoveChild(segment, false);
			}
			
			m_isRemovingSegment = false;
			RaisePropertyChanged("State");
			NotifyPresenterItemUpdateCompleted( this, exception, "SectorList", "SegmentList", "AnnotationSegmentCount", "NormalSegmentCount");
		}
		#endregion // add/remove segments to/from the DB

		protected void ClipSegmentSafe (Model.Presenter.IPresenterItemSegment segment)
		{
			// it can happens (in "some circumstances") that we try to
			// clip a segment even while the ISceneBasic is not yet set
			// [Fix to iPhone 3W FP crash]
			if (m_sceneBasic != null)
			{
				// ClipSector comes from the base class and adjusts the segment to the scene's
				// range.
				ClipSector (segment);	
			}
		}

		#endregion // IPresenterItemScene

		#region private
		private bool IsFeatureEnabled(Configuration feature)
		{
			// A feature counts as enabled when any of its bits is set in m_configuration.
			return (m_configuration & feature) != 0;
		}

		protected Configuration m_configuration;
		
		/// <summary>
		/// Null until a SceneBasic is supplied. Most property getters throw while it is null.
		/// </summary>
		protected Renmevik.Library.Base.SceneBasic m_sceneBasic;
		/// <summary>
		/// Null until the web fetch completes, or after an invalidation. GetSceneExtended decides
		/// when a fetch is started.
		/// </summary>
		protected Renmevik.Library.Base.SceneExtended m_sceneExtended;
		protected Renmevik.Library.Base.DeviceTrackList m_deviceTrackList;


		protected IDataSourceManager m_dataSourceManager;
		protected IImageResourceManager m_imageResourceManager;

		protected Renmevik.Library.Base.MediaProperties m_defaultMediaProperties;
		
		//keep as member variable to avoid creating again and again the object (we only keep one IDocument  for View0 since Scene are only diplayed on view0 so far)
		protected IDocument m_drawingDocument;
		/// <summary>
		/// Cached result of deserializing the extended data's drawing XML, returned as is on later
		/// reads.
		/// </summary>
		protected IDocument m_drawingDocumentFromSceneExtended;
		protected bool m_drawingDocumentFromSceneExtendedDeserializationFailed;
		
		private bool m_isRetrievingSceneExtended;
		private bool m_isUpdatingBaseInfo;
		private bool m_isUpdatingKeywordList;
		private bool m_isAddingSegment;
		private bool m_isRemovingSegment;

		/// <summary>
		/// Starting value of the shared correction, converted from seconds to reference time.
		/// </summary>
		private static long g_cueOutCorrection = TimeConversion.SecondsToReferenceTime(0);
		#endregion
	}
}
