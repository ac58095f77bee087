using System;
using System.Collections.Generic;
using System.Linq;

using Renmevik.Common;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Session;
using Renmevik.Model.LibraryExtension;

using System.IO;
using System.ComponentModel;
using System.Collections.Specialized;
using IDocument = Renmevik.Library.IDocument;

namespace Renmevik.Model.LocalPresenter
{
	/// <summary>
	/// A presenter item that corresponds to a Segment
	/// </summary>
	public class PISegment : PresenterCommon.PISegment
	{
		#region Private enums

		enum ImageMediaUsage { Thumbnail, DrawingUrl };

		#endregion Private enums



		#region Members

		protected SegmentBasic m_segmentBasic;
		protected ISegment m_segment;
		private SegmentTypeEnum m_segmentType;

		#endregion Members



		#region Constructors

		internal PISegment()
		{
			m_segmentType = SegmentTypeEnum.Normal;
		}

		/// <summary>
		/// Create a PISegment based on SegmentBasic and IDs
		/// </summary>
		internal PISegment(SegmentBasic segmentBasic, long poolId, long collectionId)
			: this()
		{
			// Null basic data is rejected, because the content reference is built from its ids.
			if(segmentBasic == null)
				throw new PresenterModelException("Cannot create a PISegment with a null SegmentBasic.");

			m_segmentBasic=segmentBasic;
			// The content reference carries the segment id. Id and State read it, and Id throws if
			// it is missing.
			m_contentReference=new DCPReference(poolId, collectionId, segmentBasic.DocumentId, segmentBasic.SceneId, segmentBasic.Id);
		}

		#endregion Constructors



		#region Overridden Methods

        public override bool IsInvalidateRequired(SegmentBasic segmentBasic)
		{
			// Reloading is needed only when the basic data for this same Id was never loaded. Once
			// m_segmentBasic is set, this returns false.
			return (segmentBasic != null && segmentBasic.Id == this.Id && m_segmentBasic==null);
		}

        public override void Invalidate(SegmentBasic segmentBasic)
		{
			if (segmentBasic == null || segmentBasic.Id != this.Id)
				throw new PresenterModelException("Cannot Invalidate PISegment. Wrong segmentBasic argument.");

			// Setting Segment to null drops the full segment and its annotation list. Getters then fall
			// back to the basic data until a new segment is assigned.
			this.SegmentBasic = segmentBasic;
			this.Segment = null;
			RaisePropertyChanged("AnnotationList");
		}

		#endregion Overridden Methods



		#region IPresenterItem interface

		/// <summary>
		/// Use to change the Segment
		/// </summary>
		internal SegmentBasic SegmentBasic
		{
			get { return m_segmentBasic; }
			set
			{
				m_segmentBasic=value;

				// Fire change notifications
				RaisePropertyChanged("Id");
				RaisePropertyChanged("Name");
				RaisePropertyChanged("Description");
                RaiseViewPropertyChanged(0, "Thumbnail");
				RaisePropertyChanged("CueIn");
				RaisePropertyChanged("CueOut");
				RaisePropertyChanged("Duration");
				RaisePropertyChanged("SegmentType");
				RaisePropertyChanged("CreatedDate");
				RaisePropertyChanged("ModifiedDate");
				RaisePropertyChanged("TotalViewCount");
			}
		}

		/// <summary>
		/// Use to change the Segment
		/// </summary>
		internal ISegment Segment
		{
            set
            {
                // Handlers on the old segment and its lists are detached first, so that a replaced
                // segment no longer raises notifications through this item.
                if (m_segment != null)
                {
                    m_segment.PropertyChanged -= Segment_PropertyChanged;
                    if (m_segment.Keywords != null)
                        m_segment.Keywords.PropertyChanged -= Keywords_PropertyChanged;
                    if (m_segment.AudioComments != null)
                        m_segment.AudioComments.CollectionChanged -= AudioComments_CollectionChanged;
                }

                m_segment = value;

                if (m_segment != null)
                {
                    m_segment.PropertyChanged += Segment_PropertyChanged;

                    // The keyword list is created on demand, and the handler is attached to the
                    // list whether it was created here or already existed.
                    if (m_segment.Keywords == null)
                    {
                        m_segment.Keywords = TxManager.Instance.LibrarySession.Factory.CreateKeywordList();
                    }
                    m_segment.Keywords.PropertyChanged += Keywords_PropertyChanged;
                    m_segment.Keywords.Sort();

                    if (m_segment.AudioComments != null)
                    {
                        foreach (var ac in m_segment.AudioComments)
                        {
                            // Each existing audio comment takes the segment name as its label. A
                            // null entry is skipped.
                            var acItem = (AudioComment)ac;
                            if (acItem != null)
                                acItem.NameOrDescription = m_segment.Name;
                        }
                        m_segment.AudioComments.CollectionChanged += AudioComments_CollectionChanged;
                    }
                }

                // These notifications run even when the value is null, so that bindings drop their
                // data on invalidation.
                RaisePropertyChanged("KeywordList");
                RaisePropertyChanged("IsKeywordListNull");
                RaisePropertyChanged("AudioCommentList");
                RaisePropertyChanged("Signature");
                RaiseAllViewPropertyChanged("DrawingUrl");
            }
			get
			{
				if (GetSegment())
					return m_segment;
				else
					return null;
			}
		}



		/// <summary>
		/// Is current segment null or not
		/// </summary>
		internal bool IsSegmentNull
		{
			get { return m_segment == null; }
		}

		/// <summary>
		/// Overridden version to do more deep copy
		/// </summary>
		public override void DeepCopyTo(IPresenterItem target)
		{
			// Call normal deep copy to copy, ID, Name, dates, etc...
			base.DeepCopyTo(target);

			// Copy specific parts further
			PISegment targetPISegment = (PISegment)target;

			if (m_segmentBasic != null)
				m_segmentBasic.DeepCopyTo(targetPISegment.m_segmentBasic);

			// Copy Segment
			Segment realThis = (Segment)m_segment;
			Segment realTarget = (Segment)targetPISegment.m_segment;

			// Both items must already hold full Segment instances. A null segment on either side
			// throws here.
			realThis.DeepCopyTo(realTarget);
		}

		public override void InvalidateData(PresenterItemInvalidateEnum invalidateFlags)
		{
			// Invalidate extra properties
			if((invalidateFlags & PresenterItemInvalidateEnum.SegmentKeywordList) != 0)
				Segment = null;
		}



		/// <summary>
		/// Never have an URL
		/// </summary>
		public override string WebUrl
		{
			get
			{
				return null;
			}
		}


		#endregion IPresenterItem interface



		#region ISegment interface

		/// <summary>
		/// Get the Segment ID
		/// </summary>
		public override long Id
		{
			get
			{
				if (m_contentReference != null)
					return m_contentReference.SegmentId;

				throw new PresenterModelException("PISegment.Id: m_contentReference shouldn't be null");
			}
			set
			{
				throw new System.NotImplementedException();
			}
		}

		/// <summary>
		/// Get/Set the Segment name
		/// </summary>
		public override string Name
		{
			get
			{
				// Get it from library Segment if any
				if (m_segment != null)
					return m_segment.Name;
				// else, get it from library SegmentBasic instead
				else if (m_segmentBasic != null)
					return m_segmentBasic.Name;
				// We should not get here
				else
					throw new PresenterModelException("PISegment.Name: No data");
			}
			set
			{
				// Give it to library Segment only
				// The SegmentBasic should be given directly through the 'SegmentBasic' property
				if (m_segment != null)
				{
					m_segment.Name = value;
					UpdateModifiedDate(DBChange.RenameSegment);
				}
			}
		}

		/// <summary>
		/// Get/Set the Segment description
		/// </summary>
		public override string Description
		{
			get
			{
				// Get it from library Segment if any
				if (m_segment != null)
					return m_segment.Description;
				// else, get it from library SegmentBasic instead
				else if (m_segmentBasic != null)
					return m_segmentBasic.Description;
				// We should not get here
				else
					throw new PresenterModelException("PISegment.Description: No data");
			}
			set
			{
				// Give it to library Segment only
				// The SegmentBasic should be given directly through the 'SegmentBasic' property
				if (m_segment != null)
				{
					m_segment.Description = value;
					UpdateModifiedDate(DBChange.CommentSegment);
				}
			}
		}

		/// <summary>
		/// Get/Set the thumbnail image
		/// </summary>
		public override string Thumbnail
		{
			get
			{
				return GetThumbnail(0);
			}
			set
			{
                if (string.IsNullOrEmpty(value))
                    ResetThumbnail(0);
                else
				    SetThumbnail(0, new Uri(value));
			}
		}

		/// <summary>
		/// Creation date
		/// </summary>
		public override DateTime CreatedDate
		{
			// The creation date comes from the basic data first, then from the segment as UTC.
			// Otherwise it falls back to ModifiedDate, which may be DateTime.MinValue.
			get
			{
				// Only available in SegmentBasic
				if (m_segmentBasic != null)
					return m_segmentBasic.CreationDate;
				else if (m_segment != null)
					return m_segment.CreationDate.UtcDateTime;
				// else -- NOT POSSIBLE
				else
                    return ModifiedDate;
			}
		}

		/// <summary>
		/// Modification date
		/// </summary>
		public override System.DateTime ModifiedDate
		{
			get
			{
				// Only available in Segment
				if (m_segment != null && m_segment.ModifiedDate.DateTime != System.DateTime.MinValue)
					return m_segment.ModifiedDate.UtcDateTime;
				// else if the Scene is there, use the Scene ModifiedDate instead
				else if (ParentScene != null && ParentScene.ParentMatch != null)
					return ParentScene.ParentMatch.ModifiedDate;
				// else -- NOT POSSIBLE
				else
                    return DateTime.MinValue;
			}
			// m_segment is dereferenced without a check, so this setter needs a full segment
			// whenever a parent match exists.
			set
			{
				// Can't do it if there is no Scene available
				if (ParentScene != null && ParentScene.ParentMatch != null)
				{
					m_segment.ModifiedDate = value;
					ParentScene.ParentMatch.ModifiedDate = value;
					RaisePropertyChanged("ModifiedDate");
				}
			}
		}

		/// <summary>
		/// Keywords of the Segment
		/// </summary>
		public override KeywordList KeywordList
		{
			get
			{
				if (GetSegment() == true)
					return (KeywordList)m_segment.Keywords;
				else
					return null;
			}
			set
			{
                throw new System.NotImplementedException();
			}
		}

		/// <summary>
		/// Whether the KeywordList of the Segment is null or not
		/// </summary>
		public override bool IsKeywordListNull
		{
			get
			{
				return (m_segment == null);
			}
		}

		#endregion ISegment interface

		/// <summary>
		/// Gets (and optionaly creates) the Drawing. Also gets (but doesn't create) the DeviceTrackProperty if viewIndex != 0.
		/// </summary>
		/// <param name="viewIndex">View index to target.</param>
		/// <param name="createDtp">Whether to create the DeviceTrackProperty if it doesn't exist.</param>
		/// <param name="createDrawing">Whether to create the DeviceTrackProperty and the Drawing if it doesn't exist.</param>
		/// <param name="createDrawingDocument">Whether to create the DeviceTrackProperty, Drawing and DrawingDocument if it doesn't exist.
		/// Note: setting this to true forces createDrawing to be true.</param>
		/// <returns>The SDK drawing</returns>
		private IDrawing GetOrCreateLibraryDrawing(int viewIndex, bool createDtp, bool createDrawing, bool createDrawingDocument)
		{
			// Each create flag implies the flags below it. Asking for a document forces a drawing,
			// and a drawing forces a track property.
			if (createDrawingDocument)
				createDrawing = true;
			if (createDrawing)
				createDtp = true;

			if (viewIndex == 0)
			{
				// View 0 uses the segment's own drawing. Other views use one drawing per secondary
				// track property, keyed by track index.
				if (createDrawing && m_segment.Drawing == null)
					m_segment.Drawing = TxManager.Instance.LibrarySession.Factory.CreateDrawing();
				// When only createDrawingDocument is requested, the drawing is ensured above, so
				// Drawing is never null here.
				if (createDrawingDocument && m_segment.Drawing.DrawingDocument == null)
					m_segment.Drawing.DrawingDocument = TxManager.Instance.LibrarySession.Factory.CreateDrawingDocument();
					
				return m_segment.Drawing;
			}
			else
			{
				IDeviceTrackProperty dtp;
				if (createDtp)
				{
					if (m_segment.SecundaryTracksProperties == null)
						m_segment.SecundaryTracksProperties = TxManager.Instance.LibrarySession.Factory.CreateDeviceTrackPropertyList();
					dtp = m_segment.SecundaryTracksProperties.FindOrCreatePropertyForTrackIndex(viewIndex);
				}
				else
				{
					// In the read-only path, a missing list or missing property yields null rather
					// than creating anything.
					if (m_segment.SecundaryTracksProperties == null)
						return null;
					dtp = m_segment.SecundaryTracksProperties.FindPropertyByTrackIndex(viewIndex);
					if (dtp == null)
						return null;
				}
				
				if (createDrawing && dtp.Drawing == null)
					dtp.Drawing = TxManager.Instance.LibrarySession.Factory.CreateDrawing();
				if (createDrawingDocument && dtp.Drawing.DrawingDocument == null)
					dtp.Drawing.DrawingDocument = TxManager.Instance.LibrarySession.Factory.CreateDrawingDocument();

				return dtp.Drawing;
			}
		}


        public override bool HasViewDrawingDocument(int viewIndex)
        {
            PISegmentView view = GetTempView(viewIndex, false);
            return view != null && view.m_drawingDocumentWrapper != null;
        }


		public override Renmevik.Model.Drawing.IDocument GetViewDrawingDocument(int viewIndex)
		{
			if (m_segment != null)
			{
                // The view is created even when it is missing, so views are present after a match
                // is cloned.
                PISegmentView view = GetTempView(viewIndex, true); // Necessary to make sure that the segment views doesn't get empty after cloning a match.

                if (view.m_drawingDocumentWrapper != null)
                    return view.m_drawingDocumentWrapper.DrawingDocument;
                else
                {
                    string drawingImage = GetDrawingImage(viewIndex);
                    if (drawingImage != null)
                    {
                        // A drawing image is not turned into a document for events with a nonzero
                        // duration when IgnoreDrawingImageForEvents is set. A document made
                        // earlier is still returned.
                        bool ignoreAnnotation = IgnoreDrawingImageForEvents && IsDurationNotZero;

                        if (view.m_drawingDocumentForDrawingImage == null && !ignoreAnnotation)
                            CreateDrawingDocumentForDrawingImage(viewIndex, view, drawingImage);
                        return view.m_drawingDocumentForDrawingImage;
                    }
                    else
                        return null;
                }
			}
			else
			{
				throw new PresenterModelException("PISegment.GetViewDrawingDocument: m_segment==null");
			}
		}


		public override void SetViewDrawingDocument(int viewIndex, Renmevik.Model.Drawing.IDocument document)
		{
			if (m_segment != null)
			{
				// All three create flags are true, so drawing.DrawingDocument is never null on the
				// next lines.
				IDrawing drawing = GetOrCreateLibraryDrawing(viewIndex, true, true, true);
				
				PISegmentView view = GetTempView(viewIndex, true);
				// The wrapper belongs to the library drawing document. Assigning the document
				// through it stores the document on the segment as well as on the view.
				view.m_drawingDocumentWrapper = (LibraryExtension.DrawingDocumentWrapper)drawing.DrawingDocument.Document;
				view.m_drawingDocumentWrapper.DrawingDocument = document;
				RaiseViewPropertyChanged(viewIndex, "DrawingDocument");

				UpdateModifiedDate(DBChange.UpdateSegmentDrawingDocument);
			}
		}

		/// <summary>
		/// Update the m_drawingDocument property of the view with the given viewIndex.
		/// </summary>
		/// <returns>True iff the drawing document has changed.</returns>
		protected bool UpdateTempViewDrawingDocument(int viewIndex)
		{
			bool hasChanged = false;

			if (m_segment != null)
			{
				IDrawing drawing = GetOrCreateLibraryDrawing(viewIndex, false, false, false);
				if (drawing != null && drawing.DrawingDocument != null)
				{
					PISegmentView view = GetTempView(viewIndex, true);

					// The view is refreshed only when the library already has a document. Nothing
					// is created here, so views with no drawing are left unchanged.
					view.m_drawingDocumentWrapper = (LibraryExtension.DrawingDocumentWrapper)drawing.DrawingDocument.Document;
					hasChanged = true;
				}
			}
			return hasChanged;
		}


		internal void UpdateAllTempViewDrawingDocuments(bool notifyIfModified)
		{
			if (m_segment == null)
				return;

            foreach (int viewIndex in ViewIndices)
			{
				bool hasChanged = UpdateTempViewDrawingDocument(viewIndex);

				// The non-short-circuit & has the same effect as && here, because both operands
				// are bool.
				if (notifyIfModified & hasChanged)
					RaiseViewPropertyChanged(viewIndex, "DrawingDocument");
			}
		}


        /// <summary>
        /// Whether the segment has a manually defined color or not
        /// </summary>
        public override bool HasColor
        {
            get
            {
                return Color != ColorTag.ColorUndefined;
            }
        }

        /// <summary>
        /// Reset the color to an undefined value
        /// </summary>
        public override void ResetColor()
        {
            // The date is stamped and the match marked dirty only when a color was actually set.
            if (m_segment != null && !string.IsNullOrEmpty(m_segment.Color))
            {
                m_segment.Color = null;
                UpdateModifiedDate(DBChange.UpdateSegmentColor);
            }
        }


		/// <summary>
		/// Get/set the segment color
		/// </summary>
        public override ColorTag Color
		{
			get
			{
                // Return the 'Undefined' color if no manually assigned color is available
                ColorTag colorTag = ColorTag.ColorUndefined;

				if (m_segment != null)
				{
					// A stored color string that does not parse leaves Undefined, because TryParse
					// writes the default value, which is assumed to be Undefined.
					if (!string.IsNullOrEmpty(m_segment.Color))
                        Enum.TryParse<ColorTag>(m_segment.Color, out colorTag);
				}
                else if (m_segmentBasic != null)
                {
                    if (!string.IsNullOrEmpty(m_segmentBasic.Color))
                        Enum.TryParse<ColorTag>(m_segmentBasic.Color, out colorTag);
                }
			    return colorTag;
			}
			set
			{
				if (m_segment != null)
				{
					// Undefined is stored as null, so ResetColor and HasColor treat the two the
					// same way.
					if (value == ColorTag.ColorUndefined)
						m_segment.Color = null;
					else
						m_segment.Color = value.ToString();
					UpdateModifiedDate(DBChange.UpdateSegmentColor);
				}
			}
		}


		/// <summary>
		/// Whether the current item is editable (drawing board, handhold) or not
		/// </summary>
		public override bool IsEditable
		{
			get 
			{
				try
				{
					throw new Exception();
				}
				catch (Exception)
				{ }

                return HasViewDrawingDocument(0);
			}
		}

		#region AudioComments

		/// <summary>
		/// Get the Segment's AudioComments list
		/// </summary>
		public IAudioCommentList AudioComments
		{
			get
			{
				if (GetSegment() == true)
					return m_segment.AudioComments;
				else
					return null;
			}
		}

		/// <summary>
		/// Get the Segment's AudioComments list
		/// </summary>
		public override AudioCommentList AudioCommentList
		{
			get
			{
				if (GetSegment() == true)
					return (AudioCommentList)m_segment.AudioComments;
				else
					return null;
			}
			set
			{
                throw new System.NotImplementedException();
			}
		}

		/// <summary>
		/// Add an AudioComment to the Segment
		/// </summary>
		/// <param name="audioComment">The new Audio Comment annotation to be used</param>
		/// <param name="updateDB">Force database update or mark presenter item as dirty</param>
		public override void AddAudioComment(AudioComment audioComment, bool updateDB)
		{
			Guard.ArgumentNull("audioComment", audioComment);
			if (!audioComment.AudioURL.IsFile)
				throw new PresenterModelException("Audio comment must be a \"local\" file");
			
			if (Segment != null)
			{
				PIScene piScene = this.Parent as PIScene;
				if (piScene != null)
				{
					PIMatch piMatch = piScene.Parent as PIMatch;
					if (piMatch != null)
					{
						IDocument doc = piMatch.Match;
						if (doc != null)
						{
                            // The match is flagged dirty before the list changes, so a save is
                            // requested even if a later step throws.
                            TxManager.Instance.IsDirty(piMatch, DBChange.AddSegmentAudioComment);
							
							// The stored URL is relative when the file lies under the media root,
							// and absolute otherwise. This keeps the session portable when its
							// media root moves.
							bool isLocal = m_presenterContext.MediaManager.IsRelativeToMediaRootDirBasePath(audioComment.AudioURL.LocalPath);
							string uriPath = m_presenterContext.MediaManager.GetRelativePath(audioComment.AudioURL.LocalPath);
							var acLocal = TxManager.Instance.LibrarySession.Factory.CreateAudioComment();
							acLocal.AudioURL = new Uri(uriPath, isLocal ? UriKind.Relative : UriKind.Absolute);
							if (!string.IsNullOrEmpty(audioComment.NameOrDescription))
								acLocal.NameOrDescription = audioComment.NameOrDescription;

							// A list created here gets its change handler at once, because the
							// Segment setter only subscribes to a list that already exists.
							if (m_segment.AudioComments == null)
							{
								m_segment.AudioComments = TxManager.Instance.LibrarySession.Factory.CreateAudioCommentList();
								m_segment.AudioComments.CollectionChanged += AudioComments_CollectionChanged;
							}

							m_segment.AudioComments.Add(acLocal);

							if (File.Exists(audioComment.AudioURL.LocalPath))
							{
								var fi = new FileInfo(audioComment.AudioURL.LocalPath);
								doc.OveralMediaSizeInBytes += fi.Length;
							}

							ModifiedDate = DateTime.UtcNow;

							if (updateDB)
								piMatch.UpdateDB(PresenterItemPropertyEnum.MatchAll);
						}
					}
				}
			}
		}

		/// <summary>
		/// Remove an Audio Comment from the Segment
		/// </summary>
		/// <param name="audioComment">The Audio Comment annotation to remove</param>
		/// <param name="updateDB">Force database update or mark presenter item as dirty</param>
		public override void RemoveAudioComment(AudioComment audioComment, bool updateDB)
		{
			Guard.ArgumentNull("audioComment", audioComment);
			// A relative audio URL is made absolute against the media root, so that the FileInfo
			// below can resolve the real file for the size and delete steps.
			if (!audioComment.AudioURL.IsAbsoluteUri)
                audioComment.AudioURL = m_presenterContext.MediaManager.GetAbsoluteUri(audioComment.AudioURL);

            if (Segment != null)
			{
				PIScene piScene = this.Parent as PIScene;
				if (piScene != null)
				{
					PIMatch piMatch = piScene.Parent as PIMatch;
					if (piMatch != null)
					{
						IDocument doc = piMatch.Match;
						if (doc != null)
						{
                            TxManager.Instance.IsDirty(piMatch, DBChange.RemoveSegmentAudioComment);
							
							IAudioComment ipc = (IAudioComment)audioComment;

							var fi = new FileInfo(ipc.AudioURL.LocalPath);
							// This is the same guard as for image media: the total drops only when
							// the file is smaller than it, so it stays positive.
							if (fi.Exists && fi.Length < doc.OveralMediaSizeInBytes)
								doc.OveralMediaSizeInBytes -= fi.Length;

							m_segment.AudioComments.Remove(ipc);

							ModifiedDate = DateTime.UtcNow;

							if (updateDB)
								piMatch.UpdateDB(PresenterItemPropertyEnum.MatchAll);

							// The audio file is deleted only after the list and the database
							// update, and only when it sits directly in the media root directory.
							// A failed delete leaves the comment already removed.
							if (fi.Exists && fi.DirectoryName == piMatch.MediaRootDir)
							{
								try
								{
									fi.Delete();														
								}
								catch (Exception) { }
							}
						}
					}
				}
			}
		}


		#endregion AudioComments



		#region Annotations

		/// <summary>
		/// Count of Annotations that belongs to the Segment
		/// </summary>
		public override int AnnotationCount
		{
			get
			{
				if (m_segmentBasic != null)
					return m_segmentBasic.AnnotationCount;
				else
					return 0;
			}
			set
			{
				if (m_segmentBasic != null)
				{
					m_segmentBasic.AnnotationCount=value;
					RaisePropertyChanged("AnnotationCount");
				}
				else
				{
					throw new PresenterModelException("PISegment.AnnotationCount.set: m_segmentBasic==null");
				}
			}
		}

		/// <summary>
		/// Get/Set the Annotation list
		/// </summary>
		public override TextualAnnotationList AnnotationList
		{
			get
			{
				if (GetSegment() == true)
					return ((Segment)m_segment).TextComments;
				else
					return null;
			}
			set
			{
                throw new System.NotImplementedException();
			}
		}


		/// <summary>
		/// Add a TextualAnnotation to the presenter item
		/// </summary>
		/// <param name="annotation">The new Textual Annotation to be used</param>
		/// <param name="updateDB">Force database update or mark presenter item as dirty</param>
		public override void AddAnnotation(TextualAnnotation annotation, bool updateDB)
		{
			TextualAnnotationList annotationList=(m_segment != null) ? ((Segment)m_segment).TextComments : null;
			if (annotationList == null)
				return;

			// A duplicate annotation is ignored. Only a new one raises the parent match's count.
			// This segment's own AnnotationCount is incremented when basic data is present.
			if (!annotationList.Contains(annotation))
			{
				annotationList.Add(annotation);
				if (ParentScene != null && ParentScene.ParentMatch != null)
				{
					Model.Presenter.IAnnotatableItem annotatableParent = ParentScene.ParentMatch as Model.Presenter.IAnnotatableItem;
					if (annotatableParent != null)
						annotatableParent.AnnotationCount++;
				}
				if (m_segmentBasic != null)
					m_segmentBasic.AnnotationCount++;
				RaisePropertyChanged("AnnotationCount");
				RaisePropertyChanged("AnnotationList");
			}
		}

		/// <summary>
		/// Remove a TextualAnnotation from annotations list
		/// </summary>
		/// <param name="annotation">The Textual Annotation to remove</param>
		/// <param name="updateDB">Force database update or mark presenter item as dirty</param>
		public override void RemoveAnnotation(TextualAnnotation annotation, bool updateDB)
		{
			TextualAnnotationList annotationList=(m_segment != null) ? ((Segment)m_segment).TextComments : null;
			if (annotationList == null)
				return;

			annotationList.Remove(annotation);
			// The count goes down even if the annotation was not in the list. Without basic data,
			// the AnnotationCount setter throws.
			int newCount=AnnotationCount-1;
			AnnotationCount = newCount;
			if (ParentScene != null && ParentScene.ParentMatch != null)
			{
				Model.Presenter.IAnnotatableItem annotatableParent = ParentScene.ParentMatch as Model.Presenter.IAnnotatableItem;
				if (annotatableParent != null)
					annotatableParent.AnnotationCount--;

			}
			RaisePropertyChanged("AnnotationList");
		}

        /// <summary>
        /// Update the Textual Annotation from the annotations in the presenter item
        /// </summary>
        /// <param name="annotation">The Textual Annotation to update</param>
        /// <param name="updateDB">Force database update or mark presenter item as dirty</param>
        public override void UpdateAnnotation(TextualAnnotation annotation, bool updateDB)
		{
			this.RaisePropertyChanged("AnnotationList");
		}

		#endregion Annotations



		#region Signature

		/// <summary>
		/// Get the Signature
		/// </summary>
		public override AuthorSignature Signature
		{
			get
			{
				if (GetSegment() == true)
				{
					Segment realSegment=(Segment)m_segment;
					// Auto create if none and assign it
					if (realSegment.Signature == null)
						realSegment.Signature = new AuthorSignature();

					return realSegment.Signature;
				}
				else
					return null;
			}
			set
			{
                throw new System.NotImplementedException();
			}
		}

		#endregion Signature



		public override PresenterItemStateEnum State
		{
			get
			{
				// A negative segment id marks a deleted item, and this check comes before the
				// null-segment check.
				if (m_contentReference.SegmentId < 0)
					return PresenterItemStateEnum.Deleted;
				else if (m_segment == null)
					return PresenterItemStateEnum.Invalid;
				else
					return PresenterItemStateEnum.Complete;
			}
		}

		public override bool IsUpdatingData
		{
			get { return false;	}
		}

		/// <summary>
		/// Request a DB update for a Segment
		/// </summary>
		/// <param name="presenterItemPropertyEnumCombination">The combination of properties that have changed and which need to be updated</param>
		public override void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination)
		{
			PIScene pscene=this.Parent as PIScene;
			if (pscene != null)
			{
				PIMatch pmatch = pscene.Parent as PIMatch;
				if (pmatch != null)
				{
					if((presenterItemPropertyEnumCombination & PresenterItemPropertyEnum.DrawingDocument) != 0)
                        TxManager.Instance.IsDirty(pmatch, DBChange.UpdateSegmentDrawingDocument);

                    pmatch.UpdateDB(PresenterItemPropertyEnum.MatchAll);
				}
			}

			// The parent match is updated even for None. Only the local notification is skipped.
			if (presenterItemPropertyEnumCombination != PresenterItemPropertyEnum.None)
				NotifyPresenterItemUpdated(this);
		}


		/// <summary>
		/// Request a DB update for a Segment, with a hint for a fast update
		/// </summary>
		public override void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination, IDocumentFastUpdateHint hint)
		{
			PIScene pscene=this.Parent as PIScene;
			if (pscene != null)
			{
				PIMatch pmatch = pscene.Parent as PIMatch;
				if (pmatch != null)
				{
					if((presenterItemPropertyEnumCombination & PresenterItemPropertyEnum.DrawingDocument) != 0)
                        TxManager.Instance.IsDirty(pmatch, DBChange.UpdateSegmentDrawingDocument);

                    pmatch.UpdateDB(PresenterItemPropertyEnum.MatchAll, hint);
				}
			}

			if (presenterItemPropertyEnumCombination != PresenterItemPropertyEnum.None)
				NotifyPresenterItemUpdated(this);
		}




		///<summary>
		///Add the keyword to the segment
		///</summary>
        public override void AddKeyword(Keyword keyword)
		{
			if (m_segment != null)
			{
				IKeywordList newKeyword = TxManager.Instance.LibrarySession.Factory.CreateKeyword();
				// A library-created copy is added instead of the caller's object, so later changes
				// to the caller's keyword do not reach the segment.
				keyword.DeepCopyTo((Keyword)newKeyword);
				m_segment.Keywords.Add(newKeyword);
				UpdateModifiedDate(DBChange.AddSegmentKeyword);
			}
		}

		///<summary>
		///Remove the keyword from the segment
		///</summary>
        public override void RemoveKeyword(Keyword keyword)
		{
			if (m_segment != null)
			{
				// Removal uses a fresh copy of the keyword, so it relies on the keyword list
				// matching entries by value rather than by reference.
				IKeywordList key = TxManager.Instance.LibrarySession.Factory.CreateKeyword();
				keyword.DeepCopyTo((Keyword)key);
				m_segment.Keywords.Remove(key);
				UpdateModifiedDate(DBChange.RemoveSegmentKeyword);
			}
		}

		/// <summary>
		/// Retrieve the reference Id of the segment
		/// </summary>
        public override int ReferenceId
		{
			get
			{
				if (m_segment != null)
					return ((Segment)m_segment).ReferenceId;
				else
					return -1;
			}
		}



		/// <summary>
		/// Update the ViewIndices property of the segment.
		/// </summary>
		/// <param name="viewIndices"> Array of the desired view indices.</param>
		public override void CreateViews(int[] viewIndices)
		{
			if (m_segment == null)
			{
				try
				{
					throw new Exception();
				}
				catch (Exception) { }
				return;
			}

			// A null array throws here. An empty array returns without changes.
			int n = viewIndices.Length;

			if (n <= 0)
			{
				try
				{
					throw new Exception();
				}
				catch (Exception) { }
				return;
			}

			for (int i = 0; i < n; ++i)
			{
				var viewIndex = viewIndices[i];

				// View 0 is skipped because it never needs a track property. Non-positive indices
				// create nothing.
				if (viewIndex > 0)
				{
					if (m_segment.SecundaryTracksProperties == null)
						m_segment.SecundaryTracksProperties = TxManager.Instance.LibrarySession.Factory.CreateDeviceTrackPropertyList();

					var dtProperty = m_segment.SecundaryTracksProperties.FindOrCreatePropertyForTrackIndex(viewIndex);

					// The found or created property is expected to carry the requested track
					// index.
					if (viewIndex != dtProperty.DeviceTrackIndex)
					{
						try
						{
							throw new Exception();
						}
						catch (Exception) { }
					}
				}
			}
		}

		/// <summary>
		/// Returns the ViewIndices property of the segment.
		/// </summary>
		public override int[] ViewIndices
		{
			get
			{
				if (m_segment == null)
				{
					try
					{
						throw new Exception();
					}
					catch (Exception) { }
					return g_emptyViewIndices;
				}
				
				var dtPropertyList = m_segment.SecundaryTracksProperties;

				// A null list means a session with only the main view, so the result is just view
				// 0.
				if (dtPropertyList == null)
					return g_viewIndices0; // Legacy session compatibility, where SecundaryTracksProperties is null if there is no secundary views.

				// The result has view 0 first, then one entry per secondary track in list order.
				// For example, two tracks with indices 2 and 5 give {0, 2, 5}.
				int nViews = 1 + dtPropertyList.Count;

				var viewIndices = new int[nViews];
				viewIndices[0] = 0; // Default viewIndex.

				int iView = 1;
				foreach (var dtProperty in dtPropertyList)
					viewIndices[iView++] = dtProperty.DeviceTrackIndex;
				return viewIndices;
			}
		}


		/// <summary>
		/// CueIn
		/// </summary>
		public override long CueIn
		{
			get
			{
				// Get it only from library Segment
				if (m_segment != null)
					return m_segment.CueIn.Ticks;
				// Available only in SegmentBasic
				else if (m_segmentBasic != null)
					return m_segmentBasic.CueIn;
				// We should not get here
				else
					throw new PresenterModelException("PISegment.CueIn: m_segmentBasic==null");
			}
			set
			{
				// Apply if possible on library Segment 
				if (m_segment != null)
				{
					// Cue changes apply only to a full segment. With only basic data, the value is
					// silently dropped.
					m_segment.CueIn = new MediaPosition(value);
					UpdateModifiedDate(DBChange.UpdateSegmentCueIn);
				}
			}
		}

		/// <summary>
		/// CueOut
		/// </summary>
		public override long CueOut
		{
			get
			{
				// Get it only from library Segment
				if (m_segment != null)
					return m_segment.CueOut.Ticks;
				// Available only in SegmentBasic
				else if (m_segmentBasic != null)
					return m_segmentBasic.CueOut;
				// We should not get here
				else
					throw new PresenterModelException("PISegment.CueOut: m_segmentBasic==null");
			}
			set
			{
				// Apply if possible on library Segment 
				if (m_segment != null)
				{
					m_segment.CueOut = new MediaPosition(value);
					UpdateModifiedDate(DBChange.UpdateSegmentCueOut);
				}
			}
		}

		/// <summary>
		/// Presentation Duration
		/// </summary>
		public override long PresentationDuration
		{
			get
			{
                // The value is fixed at 50,000,000 ticks, which is 5 seconds at 100 ns per tick.
                return 50000000L;
			}
			set
			{
                throw new System.NotImplementedException();
			}
		}


		/// <summary>
		/// Use, change the SegmentType
		/// </summary>
		public override SegmentTypeEnum SegmentType
		{
			get { return m_segmentType; }
			set { m_segmentType = value; }
		}


		/// <summary>
		/// Total count of views
		/// </summary>
		public override int TotalViewCount
		{
			get
			{
				return 0;
			}
            protected set { }
        }

		/// <summary>
		/// Total count of views
		/// </summary>
		public override void IncrementTotalViewCount(bool updateDB)
		{
		}

		/// <summary>
		/// Optional thumbnail path for a secondary view.
		/// </summary>
		public override string GetThumbnail(int viewIndex)
		{
			// The local thumbnail is preferred and the remote one is the fallback. Both are
			// resolved by GetProcessedPath.
			string local = GetLowLevelThumbnail(viewIndex, true, false);
			string remote = GetLowLevelThumbnail(viewIndex, false, true);

			return GetProcessedPath(local, remote);
		}


		public override void SetThumbnail(int viewIndex, Uri imageMedia)
		{
			// Set thumbnail
			if (imageMedia != null)
				DoSetImageMedia(viewIndex, imageMedia, ImageMediaUsage.Thumbnail);
			else
			{
				// Force thumbnail removal if requested
				DoResetImageMedia(viewIndex, ImageMediaUsage.Thumbnail, true);
			}
		}


		public override void ResetThumbnail(int viewIndex)
		{
			// Force thumbnail removal if requested
			DoResetImageMedia(viewIndex, ImageMediaUsage.Thumbnail, true);
		}


		public override void ResetAllThumbnails()
		{
            foreach (int viewIndex in ViewIndices)
				ResetThumbnail(viewIndex);
		}


		public override string GetDrawingImage(int viewIndex)
		{
			// Drawing images follow the same local-then-remote order as thumbnails. Reading them
			// never creates a drawing.
			Uri local = GetLowLevelDrawingUrl(viewIndex, true, false);
			Uri remote = GetLowLevelDrawingUrl(viewIndex, false, true);

			return GetProcessedPath(local, remote);
		}


		public override void SetDrawingImage(int viewIndex, Uri imageMedia)
		{
			if (imageMedia != null)
				DoSetImageMedia(viewIndex, imageMedia, ImageMediaUsage.DrawingUrl);
			else
			{
				// Force snapshot removal if requested
				DoResetImageMedia(viewIndex, ImageMediaUsage.DrawingUrl, true);
			}
		}


		public override void ResetDrawingImage(int viewIndex)
		{
			// Force drawing image removal if requested
			DoResetImageMedia(viewIndex, ImageMediaUsage.DrawingUrl, true);
		}

		public override void ResetAllDrawingImages()
		{
            foreach (int viewIndex in ViewIndices)
				ResetDrawingImage(viewIndex);
		}


		public override bool HasDefaultName
		{
			get
			{
                // When no checker is registered, the name counts as not default.
                return m_presenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameCheckerForPISegment != null && m_presenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameCheckerForPISegment(this);
			}
		}

		internal void SetDefaultName()
		{
            if (m_presenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameSetterForPISegment != null)
				Name = m_presenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameSetterForPISegment(this);
		}


		/// <summary>
		/// Get collection and item
		/// </summary>
		/// <returns>True if success, false otherwise</returns>
		protected bool GetSegment()
		{
			if (m_segment != null)
				return true;
			else
			{
				return false;
			}
		}


		public static NewSegmentCreationInfo CreateNewSegmentCreationInfo(IPresenterItemSegment segment)
		{
			// Segment
			NewSegmentCreationInfo segmentInfo=new NewSegmentCreationInfo();
			// The segment type maps only Marker and Labeled. Any other type leaves the info's
			// default.
			segmentInfo.SceneId=segment.ContentReference.SceneId;
			segmentInfo.CueIn=segment.CueIn;
			segmentInfo.CueOut=segment.CueOut;
			segmentInfo.Name=segment.Name;
			segmentInfo.Description=segment.Description;
			// Set the segment type
			if (segment.SegmentType == SegmentTypeEnum.Normal)
				segmentInfo.SegmentType=SegmentBasic.SegmentTypeEnum.Normal;
			else if (segment.SegmentType == SegmentTypeEnum.Annotation)
				segmentInfo.SegmentType=SegmentBasic.SegmentTypeEnum.Annotation;
			// Keywords
			segmentInfo.Keywords=segment.KeywordList;

			return segmentInfo;
		}


		void Segment_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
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
            else if (e.PropertyName == "CueIn")
			{
				RaisePropertyChanged("CueIn");
				RaisePropertyChanged("Duration");
			}
			else if (e.PropertyName == "CueOut")
			{
				RaisePropertyChanged("CueOut");
				RaisePropertyChanged("Duration");
			}
			else if (e.PropertyName == "AudioComments")
			{
				RaisePropertyChanged("AudioCommentList");
			}
			else if (e.PropertyName == "ModifiedDate")
			{
				RaisePropertyChanged("ModifiedDate");
			}
            else if (e.PropertyName == "Color")
            {
                RaisePropertyChanged("Color");
            }
        }

		void Keywords_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaisePropertyChanged("KeywordList");
		}


		void AudioComments_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			RaisePropertyChanged("AudioCommentList");
		}


		private string GetLowLevelThumbnail(int viewIndex, bool allowLocal, bool allowRemote)
		{
			string result = "";

			if (m_segment == null)
			{
				try
				{
					throw new Exception();
				}
				catch (Exception) { }

                // Since we support Rebel7 we have to refer to the "Local" property even if it's a remote media.
				if (viewIndex == 0 && allowLocal && m_segmentBasic != null)
				{
					if (string.IsNullOrEmpty(m_segmentBasic.Thumbnail))
						return result; // Empty string.

					return m_segmentBasic.Thumbnail;
				}
				
				return result; // Empty string.
			}
			else
			{
				if (viewIndex == 0)
				{
					if (allowLocal && !string.IsNullOrEmpty(m_segment.Thumbnail))
						return m_segment.Thumbnail;

					if (allowRemote && !string.IsNullOrEmpty(m_segment.ThumbnailRemote))
						return m_segment.ThumbnailRemote;

					return result; // Empty string.
				}
				else
				{
					if (m_segment.SecundaryTracksProperties == null)
						return result; // Empty string.

					IDeviceTrackProperty dtProperty = m_segment.SecundaryTracksProperties.FindPropertyByTrackIndex(viewIndex);
					if (dtProperty == null)
						return result; // Empty string.

					if (allowLocal && !string.IsNullOrEmpty(dtProperty.Thumbnail))
						return dtProperty.Thumbnail;

					if (allowRemote && !string.IsNullOrEmpty(dtProperty.ThumbnailRemote))
						return dtProperty.ThumbnailRemote;

					return result; // Empty string.
				}
			}
		}

		private void SetLowLevelThumbnail(int viewIndex, string thumbnail)
		{
			if (m_segment == null)
			{
				return;
			}
			else
			{
				if (viewIndex == 0)
				{
					// Clearing drops both the local and the remote path, while setting writes only
					// the local one. A remote value left over from before stays until the next
					// clear.
					if (thumbnail == null)
					{
						m_segment.Thumbnail = null;
						m_segment.ThumbnailRemote = null;
					}
					else
					{
						m_segment.Thumbnail = thumbnail;
					}
				}
				else
				{
					// Setting a thumbnail on a secondary view creates its track property if
					// needed, so the view index then appears in ViewIndices.
					if (m_segment.SecundaryTracksProperties == null)
						m_segment.SecundaryTracksProperties = TxManager.Instance.LibrarySession.Factory.CreateDeviceTrackPropertyList();

					IDeviceTrackProperty dtProperty = m_segment.SecundaryTracksProperties.FindOrCreatePropertyForTrackIndex(viewIndex);

					if (thumbnail == null)
					{
						dtProperty.Thumbnail = null;
						dtProperty.ThumbnailRemote = null;
					}
					else
					{
						dtProperty.Thumbnail = thumbnail;
					}
				}
			}
		}

		private Uri GetLowLevelDrawingUrl(int viewIndex, bool allowLocal, bool allowRemote)
		{
			IDrawing drawing = GetOrCreateLibraryDrawing(viewIndex, false, false, false);

			if (drawing == null)
				return null;

			// Retrieve basic snapshot url.
			if (allowLocal && drawing.ImageUri != null)
				return drawing.ImageUri;

			if (allowRemote && drawing.ImageUriRemote != null)
				return drawing.ImageUriRemote;

			return null;
		}

		private void SetLowLevelDrawingUrl(int viewIndex, Uri drawingUrl)
		{
			// Writing a drawing image creates the track property and drawing when missing, but
			// never a drawing document.
			IDrawing drawing = GetOrCreateLibraryDrawing(viewIndex, true, true, false);
			
			if (drawingUrl == null)
			{
				drawing.ImageUri = null;
				drawing.ImageUriRemote = null;
			}
			else
			{
				drawing.ImageUri = drawingUrl;
			}
		}

        
		private void DoSetImageMedia(int viewIndex, Uri imageMedia, ImageMediaUsage usage)
		{
			// Only local file URIs are accepted. Anything else, or a segment with no parent match
			// document, returns without a change.
			if (imageMedia == null || imageMedia.IsFile == false)
			{
				try
				{
					throw new Exception();
				}
				catch (Exception) { }
				return;
			}

			if (Segment == null)
			{
				try
				{
					throw new Exception();
				}
				catch (Exception) { }
				return;
			}

			PIScene pscene = this.Parent as PIScene;
			if (pscene == null)
			{
				try
				{
					throw new Exception();
				}
				catch (Exception) { }
				return;
			}

			PIMatch pmatch = pscene.Parent as PIMatch;
			if (pmatch == null)
			{
				try
				{
					throw new Exception();
				}
				catch (Exception) { }
				return;
			}

			IDocument doc = pmatch.Match;
			if (doc == null)
			{
				try
				{
					throw new Exception();
				}
				catch (Exception) { }
				return;
			}


			// Case of Drawing image.
			if (usage == ImageMediaUsage.DrawingUrl)
			{
				// The old and new values are compared as Uri objects, so the result follows Uri
				// equality for relative URIs.
				Uri oldValue = GetLowLevelDrawingUrl(viewIndex, true, false);
				// Drawing image storage path needs to be normalized.
				Uri newValue = m_presenterContext.MediaManager.GetRelativeUri(imageMedia);

				// Since we are not really deleting a thumbnail, we want to keep the associated file.
				bool deleteMedia = (oldValue != newValue);

				// When the old and new relative paths match, the old file is kept, because
				// deleting it would remove the image that is being set again.
				DoResetImageMedia(viewIndex, usage, deleteMedia);
				SetLowLevelDrawingUrl(viewIndex, newValue);
			}
			// Case of thumbnail.
			else if (usage == ImageMediaUsage.Thumbnail)
			{
				// Set thumbnail
				string oldValue = GetLowLevelThumbnail(viewIndex, true, false);
				// Thumbnail storage path needs to be normalized.
                string newValue = m_presenterContext.MediaManager.GetRelativePath(imageMedia.LocalPath);

                // Since we are not really deleting a thumbnail, we want to keep the associated file.
                bool deleteMedia = (oldValue != newValue);

				// The old thumbnail file is deleted only when the new relative path differs.
				// Re-setting the same file would otherwise delete the image it points to.
				DoResetImageMedia(viewIndex, usage, deleteMedia);
				SetLowLevelThumbnail(viewIndex, newValue);
			}
			
			// The session's media size grows by the new file's length. If the same file is set
			// twice, it is counted again each time, since the reset above subtracted it only when
			// the file existed.
			if (File.Exists(imageMedia.LocalPath))
			{
				var fi = new FileInfo(imageMedia.LocalPath);
				doc.OveralMediaSizeInBytes += fi.Length;
			}

			ModifiedDate = DateTime.UtcNow;

			if (usage == ImageMediaUsage.DrawingUrl)
			{
				RaiseViewPropertyChanged(viewIndex, "DrawingUrl");
                TxManager.Instance.IsDirty(pmatch, DBChange.SetSegmentDrawingUrl);
			}
			else if (usage == ImageMediaUsage.Thumbnail)
			{
				TxManager.Instance.IsDirty(pmatch, DBChange.SetSegmentThumbnail);
			}
		}


		private void DoResetImageMedia(int viewIndex, ImageMediaUsage usage, bool deleteMedia)
		{
			string media = null;
			if (usage == ImageMediaUsage.DrawingUrl)
				media = GetDrawingImage(viewIndex);
			else if (usage == ImageMediaUsage.Thumbnail)
				media = GetThumbnail(viewIndex);

			// When there is no media, nothing changes. No dirty flag is set and the modified date
			// stays the same.
			if (string.IsNullOrEmpty(media))
			{
				// Nothing to do
				return;
			}

			if (Segment == null)
			{
				try
				{
					throw new Exception();
				}
				catch (Exception) { }
				return;
			}


			PIScene pscene = this.Parent as PIScene;
			if (pscene == null)
			{
				try
				{
					throw new Exception();
				}
				catch (Exception) { }
				return;
			}

			PIMatch pmatch = pscene.Parent as PIMatch;
			if (pmatch == null)
			{
				try
				{
					throw new Exception();
				}
				catch (Exception) { }
				return;
			}

			IDocument doc = pmatch.Match;
			if (doc == null)
			{
				try
				{
					throw new Exception();
				}
				catch (Exception) { }
				return;
			}


			if (usage == ImageMediaUsage.DrawingUrl)
			{
				SetLowLevelDrawingUrl(viewIndex, null);
			}
			else if (usage == ImageMediaUsage.Thumbnail)
			{
				SetLowLevelThumbnail(viewIndex, null);
			}

			// The FileInfo is built from the processed path read before the reset. A relative path
			// resolves against the current directory.
			var fi = new FileInfo(media);
			// The subtraction happens only while the file is smaller than the running total, so
			// the total never goes to zero or below. For example, a total of 500 with a 600-byte
			// file leaves 500 unchanged.
			if (fi.Exists && fi.Length < doc.OveralMediaSizeInBytes)
				doc.OveralMediaSizeInBytes -= fi.Length;

			ModifiedDate = DateTime.UtcNow;

			if (usage == ImageMediaUsage.DrawingUrl)
			{
				RaiseViewPropertyChanged(viewIndex, "DrawingUrl");
                TxManager.Instance.IsDirty(pmatch, DBChange.ResetSegmentDrawingUrl);
			}
			else if (usage == ImageMediaUsage.Thumbnail)
			{
				TxManager.Instance.IsDirty(pmatch, DBChange.ResetSegmentThumbnail);
			}

            // Only files stored directly in the session's media root directory are deleted. Media
            // referenced from anywhere else is left on disk, and a failed delete is ignored.
            if (deleteMedia && fi.Exists &&  fi.DirectoryName == pmatch.MediaRootDir)
			{
				try
				{
					fi.Delete();
				}
				catch (Exception) { }
			}
		}

	    /// <summary>
	    /// The same UTC time is written to the segment and the parent match, and the match is
	    /// marked dirty with the given change kind. Without a parent match, only the segment is
	    /// stamped.
	    /// </summary>
	    private void UpdateModifiedDate(DBChange change)
		{
			var utcNow = DateTime.UtcNow;

			if (m_segment != null)
				m_segment.ModifiedDate = utcNow;

			PIScene pscene=this.Parent as PIScene;
			if (pscene != null)
			{
				PIMatch pmatch = pscene.Parent as PIMatch;
				if (pmatch != null)
				{
					pmatch.ModifiedDate = utcNow;

					TxManager.Instance.IsDirty(pmatch, change);
				}
			}
		}


		#region Class members

		/// <summary>
		/// These are shared static arrays returned directly by ViewIndices, so callers must not
		/// modify them.
		/// </summary>
		static private int[] g_emptyViewIndices = new int[0];
		static private int[] g_viewIndices0 = new int[] { 0 };

		#endregion Class members
	}
}
