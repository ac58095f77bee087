using System;
using System.Linq;
using System.IO;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.WebPresenter;
using Renmevik.Model.LibraryExtension;
using Renmevik.Model.Drawing;


namespace Renmevik.Model.RemotePresenter
{
	public class PISegment : Renmevik.Model.WebPresenter.PISegment, IPresenterItemRemotePersist
	{
		private Renmevik.Library.Base.Segment m_librarySegment;

		internal PISegment (Renmevik.Model.WebPresenter.PISegment.Configuration configuration)
			: base (configuration)
		{
		}
		
		internal PISegment (Renmevik.Library.Base.SegmentBasic segmentBasic, long poolId, long collectionId, Renmevik.Model.WebPresenter.PISegment.Configuration configuration)
			: base (segmentBasic, poolId, collectionId, configuration)
		{
		}
		
		internal PISegment (Renmevik.Library.Base.Segment segment, Renmevik.Library.Base.SegmentBasic segmentBasic, long poolId, long collectionId, Renmevik.Model.WebPresenter.PISegment.Configuration configuration)
			: base (segmentBasic, poolId, collectionId, configuration)
		{
			// Remember the 'Renmevik.Library.Base.Segment'
			m_librarySegment = segment;
			
			// ModifiedDate and Signature read the signature without a null check, so one is
			// created up front.
			if (segment.Signature == null)
			{
				segment.Signature = new Renmevik.Library.Base.AuthorSignature ();
			}
		}


		internal Renmevik.Library.Base.Segment LibrarySegment
		{
			get
			{
				// Get the 'Renmevik.Library.Base.Segment' which contains this segment
				if (GetLibrarySegment ())
				{
					return m_librarySegment;
				}
				return null;
			}
		}


		public override long CueIn
		{
			get
			{
				// If we have a linked 'Renmevik.Library.Base.Segment' instance, use it instead ...
				if (m_librarySegment != null)
				{
					return m_librarySegment.CueIn;
				}
				// Else access the WebPresenter cache parameter ...
				return base.CueIn;
			}
			// Without a library segment the edit is dropped: the cache is left unchanged and no
			// exception is raised. The same holds for Name, Description and Color.
			set
			{
				// If we could get a hold of the 'Renmevik.Library.Base.Segment' instance, then ...
				if (GetLibrarySegment ())
				{
					// Update the 'Renmevik.Library.Base.Segment' ...
					m_librarySegment.CueIn = value;
					
					// Also update the WebPresenter cache ...
					base.CueIn = value;
					
					// Update 'ModifiedDate' of the 'PISegment' instance ...
					ModifiedDate = DateTime.UtcNow;
				}
			}
		}
		
		
		public override long CueOut
		{
			get
			{
				// If we have a linked 'Renmevik.Library.Base.Segment' instance, use it instead ...
				if (m_librarySegment != null)
				{
					return m_librarySegment.CueOut;
				}
				// Else access the WebPresenter cache parameter ...
				return base.CueOut;
			}
			set
			{
				// If we could get a hold of the 'Renmevik.Library.Base.Segment' instance, then ...
				if (GetLibrarySegment ())
				{
					// Update the 'Renmevik.Library.Base.Segment' ...
					m_librarySegment.CueOut = value;
					
					// Also update the WebPresenter cache ...
					base.CueOut = value;
					
					// Update 'ModifiedDate' of the 'PISegment' instance ...
					ModifiedDate = DateTime.UtcNow;
				}
			}
		}
		
		
		/// <summary>
		/// A fixed duration is reported, and setting it throws.
		/// </summary>
		public override long PresentationDuration
		{
			get
			{
				return 50000000;
			}
			set
			{
				throw new NotImplementedException ();
			}
		}
		
		
		/// <summary>
		/// Unlike the CueIn setter, this does not try to link a library segment and does not touch
		/// ModifiedDate, so clipping does not mark the match as changed.
		/// </summary>
		public override void SetClippedCueIn (long clippedCueIn)
		{
			if (m_librarySegment != null)
			{
				m_librarySegment.CueIn = clippedCueIn;
			}

			base.CueIn = clippedCueIn;
		}


		public override void SetClippedCueOut (long clippedCueOut)
		{
			if (m_librarySegment != null)
			{
				m_librarySegment.CueOut = clippedCueOut;
			}
			
			base.CueOut = clippedCueOut;
		}
		
		
		public override string Name
		{
			get
			{
				// If we have a linked 'Renmevik.Library.Base.Segment' instance, use it instead ...
				if (m_librarySegment != null)
				{
					return m_librarySegment.Name;
				}
				// Else access the WebPresenter cache parameter ...
				return base.Name;
			}
			set
			{
				// If we could get a hold of the 'Renmevik.Library.Base.Segment' instance, then ...
				if (GetLibrarySegment ())
				{
					// Update the 'Renmevik.Library.Base.Segment' ...
					m_librarySegment.Name = value;
					
					// Also update the WebPresenter cache ...
					base.Name = value;
					
					// Update 'ModifiedDate' of the 'PISegment' instance ...
					ModifiedDate = DateTime.UtcNow;
				}
			}
		}
		
		
		public override string Description
		{
			get
			{
				// If we have a linked 'Renmevik.Library.Base.Segment' instance, use it instead ...
				if (m_librarySegment != null)
				{
					return m_librarySegment.CommentDescription;
				}
				// Else access the WebPresenter cache parameter ...
				return base.Description;
			}
			set
			{
				// If we could get a hold of the 'Renmevik.Library.Base.Segment' instance, then ...
				if (GetLibrarySegment ())
				{
					// Update the 'Renmevik.Library.Base.Segment' ...
					m_librarySegment.CommentDescription = value;
					
					// Also update the WebPresenter cache ...
					base.Description = value;
					
					// Update 'ModifiedDate' of the 'PISegment' instance ...
					ModifiedDate = DateTime.UtcNow;
				}
			}
		}
		
		
		/// <summary>
		/// Reads come from the library signature. Writes also stamp the parent match and the
		/// current user, so any setter that changes data must set this to mark the match as
		/// changed.
		/// </summary>
		public override System.DateTime ModifiedDate
		{
			get
			{
				// If we have a linked 'Renmevik.Library.Base.Segment' instance, use it instead ...
				if (m_librarySegment != null)
				{
					return m_librarySegment.Signature.ModifiedDate;
				}
				// Else access the WebPresenter cache parameter ...
				return base.ModifiedDate;
			}
			set
			{
				if ((ParentScene != null) && (ParentScene.ParentMatch != null))
				{
					((PIMatch) ParentScene.ParentMatch).ModifiedDate = value;
				}
				// Signature resolves to the library signature when one is linked; the constructor
				// creates it if missing, so this line does not dereference null in that case.
				Signature.ModifiedDate = value;
				
				if (m_presenterContext != null && m_presenterContext.SessionManager != null && m_presenterContext.SessionManager.UserInfo != null)
				{
					Signature.UserId = m_presenterContext.SessionManager.UserInfo.AccountId;
					Signature.UserName = m_presenterContext.SessionManager.UserInfo.UserName;
				}
				
				base.ModifiedDate = value;
			}
		}


		public override bool IsKeywordListNull
		{
			get
			{
				if (m_librarySegment != null)
				{
					return false;
				}
				else
				{
					return base.IsKeywordListNull;
				}
			}
		}


		/// <summary>
		/// Once linked, the list is created on demand so callers never receive null;
		/// IsKeywordListNull reports false to match.
		/// </summary>
		public override KeywordList KeywordList
		{
			get
			{
				if (m_librarySegment != null)
				{
					if (m_librarySegment.Keywords == null)
					{
						m_librarySegment.Keywords = new KeywordList ();
					}
					return m_librarySegment.Keywords;
				}
				else
				{
					return base.KeywordList;
				}
			}
		}
		
		
		/// <summary>
		/// Returns false if the scene or match is missing, or if the match is not a PIMatch being
		/// edited.
		/// </summary>
		private bool IsMatchEditing
		{
			get
			{
                if ((ParentScene != null) && (ParentScene.ParentMatch != null) && ((PIMatch) ParentScene.ParentMatch).IsEditing)
				{
					return true;
				}
				return false;
			}
		}


		public override bool IsEditable
		{
			get
			{
				try { throw new Exception (); }
				catch { }

				return IsMatchEditing;
			}
		}


		/// <summary>
		/// Each create flag implies the ones before it: a drawing document needs a drawing, and a
		/// drawing needs a track entry. View 0 uses the segment's own drawing; other views use
		/// secondary track entries. With no create flags, missing entries give null.
		/// </summary>
		private Renmevik.Library.Base.Drawing GetOrCreateLibraryDrawing (int viewIndex, bool createDtp, bool createDrawing, bool createDrawingDocument)
		{
			if (createDrawingDocument)
			{
				createDrawing = true;
			}
			if (createDrawing)
			{
				createDtp = true;
			}
			
			if (m_librarySegment == null)
			{
				if (createDtp)
				{
					try { throw new Exception (); }
					catch { }
				}
				return null;
			}
			if (viewIndex == 0)
			{
				if (createDrawing && m_librarySegment.Drawing == null)
				{
					m_librarySegment.Drawing = new Renmevik.Library.Base.Drawing ();
				}
				// With createDrawing off, a missing view-0 drawing would throw here; the flag
				// rules above make createDrawingDocument turn createDrawing on.
				if (createDrawingDocument && m_librarySegment.Drawing.DrawingDocument == null)
				{
					m_librarySegment.Drawing.DrawingDocument = new DrawingDocumentWrapper ();
				}
				return m_librarySegment.Drawing;
			}
			
			DeviceTrackProperty dtp;
			if (createDtp)
			{
				if (m_librarySegment.SecundaryTracksProperties == null)
				{
					m_librarySegment.SecundaryTracksProperties = new DeviceTrackProperties ();
				}
				dtp = m_librarySegment.SecundaryTracksProperties.FindOrCreateItem (viewIndex);
			}
			else
			{
				if (m_librarySegment.SecundaryTracksProperties == null)
				{
					return null;
				}
				dtp = m_librarySegment.SecundaryTracksProperties.FindTrackIndex (viewIndex);
				if (dtp == null)
				{
					return null;
				}
			}
			
			if (createDrawing && dtp.Drawing == null)
			{
				dtp.Drawing = new Renmevik.Library.Base.Drawing ();
			}
			if (createDrawingDocument && dtp.Drawing.DrawingDocument == null)
			{
				dtp.Drawing.DrawingDocument = new DrawingDocumentWrapper ();
			}
			return dtp.Drawing;
		}


		public override bool HasViewDrawingDocument (int viewIndex)
		{
			PISegmentView view = GetTempView (viewIndex, false);
			return view != null && view.m_drawingDocumentWrapper != null;
		}


		public override IDocument GetViewDrawingDocument (int viewIndex)
		{
			// Use the low-level data directly if available and correct
			if (IsMatchEditing)
			{
				GetLibrarySegment ();
			}
			
			if (m_librarySegment != null)
			{
				PISegmentView view = GetTempView (viewIndex, true);
				
				if (view.m_drawingDocumentWrapper != null)
				{
					return view.m_drawingDocumentWrapper.DrawingDocument;
				}
				
				string drawingImage = GetDrawingImage (viewIndex);
				
				if (drawingImage != null)
				{
					// A drawing image is turned into a document only once per view, and not at all
					// when the image is set to be ignored for events that last longer than zero.
					bool ignore = IgnoreDrawingImageForEvents && IsDurationNotZero;

					if (view.m_drawingDocumentForDrawingImage == null && ! ignore)
					{
						CreateDrawingDocumentForDrawingImage (viewIndex, view, drawingImage);
					}
					return view.m_drawingDocumentForDrawingImage;
				}
				else
				{
					return null;
				}
			}
			else
			{
				return base.GetViewDrawingDocument (viewIndex);
			}
		}


		public override void SetViewDrawingDocument (int viewIndex, IDocument document)
		{
			if (m_librarySegment != null)
			{
				Renmevik.Library.Base.Drawing drawing = GetOrCreateLibraryDrawing (viewIndex, true, true, true);
				PISegmentView view = GetTempView (viewIndex, true);
				// The view keeps the same wrapper object that the library drawing holds, so later
				// edits through the view change the library record too.
				view.m_drawingDocumentWrapper = (DrawingDocumentWrapper) drawing.DrawingDocument;
				view.m_drawingDocumentWrapper.DrawingDocument = document;
				RaiseViewPropertyChanged (viewIndex, "DrawingDocument");
				
				// Update the modified date of the segment as well ...
				ModifiedDate = DateTime.UtcNow;
			}
		}


		protected bool UpdateTempViewDrawingDocument (int viewIndex, bool hide)
		{
			bool modified = false;
			
			if (m_librarySegment != null)
			{
				Renmevik.Library.Base.Drawing drawing = GetOrCreateLibraryDrawing (viewIndex, false, false, false);
				
				if (drawing != null && drawing.DrawingDocument != null)
				{
					PISegmentView view = GetTempView (viewIndex, true);
					view.m_drawingDocumentWrapper = (DrawingDocumentWrapper) drawing.DrawingDocument;
					
					if (hide && view.m_drawingDocumentWrapper != null && view.m_drawingDocumentWrapper.DrawingDocument != null)
					{
						view.m_drawingDocumentWrapper.DrawingDocument.IsVisible = false;
					}
					modified = true;
				}
			}
			return modified;
		}


		private void UpdateAllTempViewDrawingDocuments (bool notifyIfModified, bool hide)
		{
			if (m_librarySegment == null)
			{
				return;
			}
			
			foreach (int viewIndex in ViewIndices)
			{
				bool modified = UpdateTempViewDrawingDocument (viewIndex, hide);
				if (notifyIfModified && modified)
				{
					RaiseViewPropertyChanged (viewIndex, "DrawingDocument");
				}
			}
		}
		
		
		internal void UpdateAndHideAllTempViewDrawingDocuments (bool notifyIfModified)
		{
			if (m_librarySegment == null)
			{
				GetLibrarySegment (notifyIfModified, true);
				return;
			}
			
			try { throw new Exception (); }
			catch { }
			
			UpdateAllTempViewDrawingDocuments (notifyIfModified, true);
		}

		
		public override AudioCommentList AudioCommentList
		{
			get
			{
				// If we have a linked 'Renmevik.Library.Base.Segment' instance, use it instead ...
				if (m_librarySegment != null)
				{
					return m_librarySegment.AudioComments;
				}
				// Else access the WebPresenter cache parameter ...
				return base.AudioCommentList;
			}
			set
			{
			}
		}
		
		
		public override void AddAudioComment (AudioComment audioComment, bool updateDB)
		{
			Guard.ArgumentNull ("audioComment", audioComment);
			
			// The audio comment Uri must be an absolute path and not a remote one ...
			if (!audioComment.AudioURL.IsFile)
			{
				throw new PresenterModelException ("Audio comment must be a \"local\" file");
			}
			
			// If we could get a hold of the 'Renmevik.Library.Base.Segment' instance, then ...
			if (GetLibrarySegment ())
			{
				// Get access to the parent document ...
				// (first try PIScene, in case it's a sceneSegment)
				PIScene pIScene = Parent as PIScene;
				
				if (pIScene != null)
				{
					PIMatch pIMatch = pIScene.Parent as PIMatch;
					if (pIMatch != null)
					{
						LibraryDocument libraryDocument = pIMatch.LibraryDocument;
						if (libraryDocument != null)
						{
							// Get the media relative path ...
							bool useMediaRootDir = m_presenterContext.MediaManager.IsRelativeToMediaRootDirBasePath (audioComment.AudioURL.LocalPath);
							string relativePath = m_presenterContext.MediaManager.GetRelativePath (audioComment.AudioURL.LocalPath);
							
							// Make a copy of the audio comment ...
							// (we don't keep a deep copy as output from the "RecordAudioAggregator")
							AudioComment myAudioCommentCopy = new AudioComment ();
							// The stored URL is relative when the file lies under the media root
							// and absolute otherwise, so the record stays valid if the media root
							// moves. The size is read from the caller's original local path, not
							// the copy.
							myAudioCommentCopy.AudioURL = new Uri (relativePath, useMediaRootDir ? UriKind.Relative : UriKind.Absolute);
							if (!String.IsNullOrEmpty (audioComment.NameOrDescription))
							{
								myAudioCommentCopy.NameOrDescription = audioComment.NameOrDescription;
							}
						
							// Update the 'Renmevik.Library.Base.Segment' ...
							if (m_librarySegment.AudioComments == null)
							{
								m_librarySegment.AudioComments = new AudioCommentList ();
							}
							m_librarySegment.AudioComments.Add (myAudioCommentCopy);
							
							// Update the amount of media used by the Match ...
							if (System.IO.File.Exists (audioComment.AudioURL.LocalPath))
							{
								System.IO.FileInfo fileInfo = new System.IO.FileInfo (audioComment.AudioURL.LocalPath);
								libraryDocument.OveralMediaSizeInBytes += fileInfo.Length;
							}
							
							// Update 'ModifiedDate' of the 'PISegment' instance ...
							ModifiedDate = DateTime.UtcNow;
						}
					}
				}
			}
		}
		
		
		public override void RemoveAudioComment (AudioComment audioComment, bool updateDB)
		{
			Guard.ArgumentNull ("audioComment", audioComment);
			
			// If we could get a hold of the 'Renmevik.Library.Base.Segment' instance, then ...
			if (GetLibrarySegment ())
			{
				// Get access to the parent document ...
				PIScene pIScene = Parent as PIScene;
				if (pIScene != null)
				{
					PIMatch pIMatch = pIScene.Parent as PIMatch;
					if (pIMatch != null)
					{
						LibraryDocument libraryDocument = pIMatch.LibraryDocument;
						if (libraryDocument != null)
						{
							// Update the amount of media used by the Match ...
							FileInfo mediaFileInfo = null;
							string fullUriString = null;
							// A relative URL was stored by AddAudioComment against the media root,
							// so it is expanded back to a full path before its size is read.
							if (audioComment.AudioURL.IsAbsoluteUri)
							{
								fullUriString = audioComment.AudioURL.OriginalString;
							}
							else
							{
								fullUriString = m_presenterContext.MediaManager.GetFullPath (audioComment.AudioURL.OriginalString);
							}
							
							Uri tempUri = new Uri (fullUriString);
							if (tempUri.IsFile)
							{
								mediaFileInfo = new FileInfo (tempUri.LocalPath);
								// The stored size is reduced only when the file still exists and
								// is smaller than the total, which keeps the match total above
								// zero. A file that is gone from disk leaves the total unchanged.
								if (mediaFileInfo.Exists && mediaFileInfo.Length < libraryDocument.OveralMediaSizeInBytes)
								{
									libraryDocument.OveralMediaSizeInBytes -= mediaFileInfo.Length;
								}
							}
							else
							{
								long mediaSize = PIMatch.GetRemoteFileSize (tempUri.OriginalString);
								if (mediaSize < libraryDocument.OveralMediaSizeInBytes)
								{
									libraryDocument.OveralMediaSizeInBytes -= mediaSize;
								}
							}
							
							// Update the 'Renmevik.Library.Base.Segment' ...
							m_librarySegment.AudioComments.Remove (audioComment);
							
							// Update 'ModifiedDate' of the 'PISegment' instance ...
							ModifiedDate = DateTime.UtcNow;
						}
					}
				}
			}
		}

		public override AuthorSignature Signature
		{
			get
			{
				// If we have a linked 'Renmevik.Library.Base.Segment' instance, use it instead ...
				if (m_librarySegment != null)
				{
					return m_librarySegment.Signature;
				}
				// Else access the WebPresenter cache parameter ...
				return base.Signature;
			}
			
			set
			{
				throw new NotImplementedException ();
			}
		}
		
		
		public override void AddKeyword (Keyword keyword)
		{
			// If we could get a hold of the 'Renmevik.Library.Base.Segment' instance, then ...
			if (GetLibrarySegment ())
			{
				// Make a copy of the keyword ...
				Keyword myKeyword = new Keyword ();
				// The keyword is deep-copied so the library list does not share an instance with
				// the caller.
				keyword.DeepCopyTo (myKeyword);
				
				// Update the 'Renmevik.Library.Base.Segment' ...
				KeywordList.Add (myKeyword);
				
				RaisePropertyChanged ("KeywordList");
				
				// Update 'ModifiedDate' of the 'PISegment' instance ...
				ModifiedDate = DateTime.UtcNow;
			}
		}
		
		
		public override void RemoveKeyword (Keyword keyword)
		{
			// If we could get a hold of the 'Renmevik.Library.Base.Segment' instance, then ...
			if (GetLibrarySegment ())
			{
				// Make a copy of the keyword ...
				Keyword myKeyword = new Keyword ();
				keyword.DeepCopyTo (myKeyword);
				
				// Update the 'Renmevik.Library.Base.Segment' ...
				KeywordList.Remove (myKeyword);
				
				RaisePropertyChanged ("KeywordList");
				
				// Update 'ModifiedDate' of the 'PISegment' instance ...
				ModifiedDate = DateTime.UtcNow;
			}
		}


		/// <summary>
		/// Shared array returned when there are no secondary tracks; callers must not modify it.
		/// </summary>
		private static int[] g_viewIndices0 = new int[] { 0 };

		private enum ImageMediaUsage
		{
			Thumbnail,
			DrawingUrl
		}

		public override void IncrementTotalViewCount (bool updateDB)
		{
			if (IsMatchEditing)
				return;

			base.IncrementTotalViewCount (updateDB);
		}
		public override string GetThumbnail (int viewIndex)
		{
			string thumbnail = GetLowLevelThumbnail (viewIndex);
			return base.GetProcessedPath (thumbnail, null);
		}
		
		public override void SetThumbnail (int viewIndex, System.Uri imageMedia)
		{
			if (imageMedia != null)
			{
				DoSetImageMedia (viewIndex, imageMedia, ImageMediaUsage.Thumbnail);
			}
			else
			{
				DoResetImageMedia (viewIndex, ImageMediaUsage.Thumbnail, true);
			}
		}
		
		public override void ResetThumbnail (int viewIndex)
		{
			DoResetImageMedia (viewIndex, ImageMediaUsage.Thumbnail, true);
		}
		
		public override void ResetAllThumbnails ()
		{
			foreach (int viewIndex in ViewIndices)
			{
				ResetThumbnail (viewIndex);
			}
		}
		
		
		public override string GetDrawingImage (int viewIndex)
		{
			Uri drawingUri = GetLowLevelDrawingUrl (viewIndex);
			return base.GetProcessedPath (drawingUri, null, true);
		}
		
		public override void SetDrawingImage (int viewIndex, System.Uri imageMedia)
		{
			if (imageMedia != null)
			{
				DoSetImageMedia (viewIndex, imageMedia, ImageMediaUsage.DrawingUrl);
			}
			else
			{
				DoResetImageMedia (viewIndex, ImageMediaUsage.DrawingUrl, true);
			}
		}
		
		public override void ResetDrawingImage (int viewIndex)
		{
			DoResetImageMedia (viewIndex, ImageMediaUsage.DrawingUrl, true);
		}
		
		public override void ResetAllDrawingImages ()
		{
			foreach (int viewIndex in ViewIndices)
			{
				ResetDrawingImage (viewIndex);
			}
		}
		
		
		public override void CreateViews (int[] viewIndices)
		{
			if (m_librarySegment == null)
			{
				try { throw new Exception (); }
				catch { }
				return;
			}
			
			if (viewIndices.Length == 0)
			{
				try { throw new Exception (); }
				catch { }
				return;
			}
			
			for (int i = 0; i < viewIndices.Length; i++)
			{
				int viewIndex = viewIndices[i];
				
				if (viewIndex > 0)
				{
					if (m_librarySegment.SecundaryTracksProperties == null)
					{
						m_librarySegment.SecundaryTracksProperties = new DeviceTrackProperties ();
					}
					DeviceTrackProperty dtp = m_librarySegment.SecundaryTracksProperties.FindOrCreateItem (viewIndex);
					if (viewIndex != dtp.DeviceTrackIndex)
					{
						try { throw new Exception (); }
						catch { }
					}
				}
			}
		}
		
		
		/// <summary>
		/// View 0 is always first, followed by the secondary track indices in stored order, for
		/// example tracks 2 and 5 give {0, 2, 5}.
		/// </summary>
		public override int[] ViewIndices
		{
			get
			{
				if (m_librarySegment == null)
				{
					return base.ViewIndices;
				}
				
				DeviceTrackProperties dtps = m_librarySegment.SecundaryTracksProperties;
				if (dtps == null)
				{
					return g_viewIndices0;
				}
				
				int[] result = new int[1 + dtps.Count];
				result[0] = 0;
				int index = 1;
				foreach (DeviceTrackProperty dtp in dtps)
				{
					result[index++] = dtp.DeviceTrackIndex;
				}
				return result;
			}
		}
		
		/// <summary>
		/// A missing or unparsable colour string reads as Unspecified; writing Unspecified stores
		/// null rather than the name.
		/// </summary>
		public override ColorTag Color
		{
			get
			{
				// If we have a linked 'Renmevik.Library.Base.Segment' instance, use it instead ...
				if (m_librarySegment != null)
				{
					ColorTag tag = ColorTag.ColorUndefined;
					if (!string.IsNullOrEmpty (m_librarySegment.Color))
					{
						Enum.TryParse (m_librarySegment.Color, out tag);
					}
					return tag;
				}
				// Else access the WebPresenter cache parameter ...
				return base.Color;
			}
			
			set
			{
				// If we could get a hold of the 'Renmevik.Library.Base.Segment' instance, then ...
				if (GetLibrarySegment ())
				{
					// Update the 'Renmevik.Library.Base.Segment' ...
					if (value == ColorTag.ColorUndefined)
					{
						m_librarySegment.Color = null;
					}
					else
					{
						m_librarySegment.Color = value.ToString ();
					}
					
					// Also update the WebPresenter cache ...
					base.Color = value;
					
					// Update 'ModifiedDate' of the 'PISegment' instance ...
					ModifiedDate = DateTime.UtcNow;
				}
			}
		}


		public override bool HasDefaultName
		{
			get
			{
				return m_presenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameCheckerForPISegment != null
					&& m_presenterContext.GlobalCacheManager.PresenterItemFactory.DefaultNameCheckerForPISegment (this);
			}
		}
		
		/// <summary>
		/// Once linked, persistence happens when the match saves its library document, so nothing
		/// is written per segment.
		/// </summary>
		public override void UpdateDB (PresenterItemPropertyEnum presenterItemPropertyEnumCombination)
		{
			if (m_librarySegment == null)
			{
				base.UpdateDB (presenterItemPropertyEnumCombination);
				return;
			}
			
			// Nothing to do.
			// UpdateDB is done at the match level.
		}


		public override void UpdateDB (PresenterItemPropertyEnum presenterItemPropertyEnumCombination, IDocumentFastUpdateHint hint)
		{
			// Do not call base!
			// Nothing to do.
			// UpdateDB is done at the match level.
		}


		public void EnterEditMode ()
		{
			GetLibrarySegment ();
		}


		private bool GetLibrarySegment ()
		{
			return GetLibrarySegment (true, false);
		}


		/// <summary>
		/// Links this item to its library segment once. After that the link is kept, so later edits
		/// go to the library record and to the cache together.
		/// </summary>
		private bool GetLibrarySegment (bool notify, bool hideDrawingDocuments)
		{
			if (m_librarySegment == null)
			{
				if (ParentScene == null)
				{
					try { throw new Exception (); }
					catch { }
					return false;
				}
				
				PIMatch parentMatch = ParentScene.ParentMatch as PIMatch;
				if (parentMatch == null)
				{
					try { throw new Exception (); }
					catch { }
					return false;
				}

				LibraryDocument libraryDocument = parentMatch.LibraryDocument;
				if (libraryDocument == null)
				{
					try { throw new Exception (); }
					catch { }
					return false;
				}
				
				// Only segments with a positive Id, whose match is in edit mode, are linked to the
				// library record; in every other case the cached WebPresenter values stay in use.
				if (Id > 0)
				{
					if (parentMatch.IsEditing)
					{
						// Segments have no shared key with the library record, so the match is
						// found by timing, creation date, name and owning scene. Any of these
						// changing between loading and entering edit mode makes the first search
						// miss.
						m_librarySegment = libraryDocument.Segments.FirstOrDefault (x => x.CueIn == CueIn
							&& x.CueOut == CueOut
							&& x.Signature != null
							&& x.Signature.CreationDate == CreatedDate
							&& x.Name == Name
							&& x.Scene == ((PIScene)ParentScene).LibraryScene);

						// We can miss the right instance if the scene was newly created when entering edit mode
						// In that case, the segment parent scene does not exist yet in the library document
						
						if (m_librarySegment == null)
						{
							// The fallback ignores the creation date, so two segments in one scene
							// with the same name and cue points cannot be told apart; Find returns
							// the first.
							m_librarySegment = libraryDocument.Segments.FirstOrDefault (x => x.CueIn == CueIn
								&& x.CueOut == CueOut
								&& x.Name == Name
								&& x.Scene == ((PIScene)ParentScene).LibraryScene);
						}
						
						// False is returned when neither search finds a segment, so a true result
						// means m_librarySegment is set.
						UpdateAllTempViewDrawingDocuments (notify, hideDrawingDocuments);

						return m_librarySegment != null;
					}

					try { throw new Exception (); }
					catch { }

					return false;
				}

				try { throw new Exception (); }
				catch { }
				
				return false;
			}
			
			return true;
		}


		private string GetLowLevelThumbnail (int viewIndex)
		{
			string result = string.Empty;
			
			// Add first to the primary track
			if (m_librarySegment != null)
			{
				if (viewIndex == 0)
				{
					if (!string.IsNullOrEmpty (m_librarySegment.Thumbnail))
					{
						return m_librarySegment.Thumbnail;
					}
					return result;
				}
				
				// Here a missing track list gives null, while a missing track gives an empty
				// string; callers treat both as "no thumbnail".
				if (m_librarySegment.SecundaryTracksProperties == null)
				{
					return null;
				}
			
				// Find the track...
				DeviceTrackProperty dtp = m_librarySegment.SecundaryTracksProperties.FindTrackIndex (viewIndex);
				if (dtp == null)
				{
					return result;
				}
				
				if (!string.IsNullOrEmpty (dtp.Thumbnail))
				{
					return dtp.Thumbnail;
				}
				return result;
			}
			
			try { throw new Exception (); }
			catch { }
			
			// If no linked 'SceneSegment' instance is available, then use inherited method ...
			return base.GetThumbnail (viewIndex);
		}
		

		private void SetLowLevelThumbnail (int viewIndex, string thumbnail)
		{
			// Add first to the primary track
			if (m_librarySegment != null)
			{
				if (viewIndex == 0)
				{
					m_librarySegment.Thumbnail = thumbnail;
					return;
				}
				
				if (m_librarySegment.SecundaryTracksProperties == null)
				{
					m_librarySegment.SecundaryTracksProperties = new DeviceTrackProperties ();
				}
			
				//  Add to the track
				DeviceTrackProperty dtp = m_librarySegment.SecundaryTracksProperties.FindOrCreateItem (viewIndex);
				dtp.Thumbnail = thumbnail;
			}
			else
			{
				try { throw new Exception (); }
				catch { }
			}
		}
		

		private System.Uri GetLowLevelDrawingUrl (int viewIndex)
		{
			if (m_librarySegment != null)
			{
				Renmevik.Library.Base.Drawing drawing = GetOrCreateLibraryDrawing (viewIndex, false, false, false);
				if (drawing == null)
				{
					return null;
				}
				
				if (drawing.ImageUri != null)
				{
					return drawing.ImageUri;
				}
				
				return null;
			}

			// If no linked 'SceneSegment' instance is available, then use inherited method ...
			string drawingImage = base.GetDrawingImage (viewIndex);
			if (string.IsNullOrEmpty (drawingImage))
			{
				return null;
			}
			return new Uri (drawingImage);
		}
		

		private void SetLowLevelDrawingUrl (int viewIndex, System.Uri drawingUrl)
		{
			if (m_librarySegment != null)
			{
				Renmevik.Library.Base.Drawing drawing = GetOrCreateLibraryDrawing (viewIndex, true, true, false);
				if (drawing == null)
				{
					try { throw new Exception (); }
					catch { }
					return;
				}
				drawing.ImageUri = drawingUrl;
				return;
			}

			try { throw new Exception (); }
			catch { }
		}

		
		private void DoSetImageMedia (int viewIndex, System.Uri imageMedia, ImageMediaUsage usage)
		{
			if (imageMedia == null || !imageMedia.IsFile)
			{
				try { throw new Exception (); }
				catch { }
				return;
			}
			
			// If no linked 'Renmevik.Library.Base.Segment' instance is available, abort operation
			if (m_librarySegment == null)
			{
				try { throw new Exception (); }
				catch { }
				return;
			}
			
			// Get access to the parent document ...
			PIScene pIScene = Parent as PIScene;
			if (pIScene == null)
			{
				try { throw new Exception (); }
				catch { }
				return;
			}

			PIMatch pIMatch = pIScene.Parent as PIMatch;
			if (pIMatch == null)
			{
				try { throw new Exception (); }
				catch { }
				return;
			}

			// Get the Library document ...
			LibraryDocument libraryDocument = pIMatch.LibraryDocument;
			if (libraryDocument == null)
			{
				try { throw new Exception (); }
				catch { }
				return;
			}

			// Update the FilePath of the thumbnail in 'libraryDocument' ...
			
			if (usage == ImageMediaUsage.DrawingUrl)
			{
				Uri oldDrawingUrl = GetLowLevelDrawingUrl (viewIndex);
				Uri newDrawingUrl = m_presenterContext.MediaManager.GetRelativeUri (imageMedia);

				// The old image is reset first, with deletion only when the new path differs.
				// Re-setting the same image therefore keeps its file, while its size is subtracted
				// and then added back.
				bool modified = oldDrawingUrl != newDrawingUrl;
				DoResetImageMedia (viewIndex, usage, modified);
				SetLowLevelDrawingUrl (viewIndex, newDrawingUrl);
			}
			else if (usage == ImageMediaUsage.Thumbnail)
			{
				string oldDrawingImage = GetLowLevelThumbnail (viewIndex);
				string newDrawingImage = m_presenterContext.MediaManager.GetRelativePath (imageMedia.LocalPath);
				
				// The comparison is on relative path strings, so the same file given by a
				// different absolute path still counts as unchanged.
				bool modified = oldDrawingImage != newDrawingImage;
				DoResetImageMedia (viewIndex, usage, modified);
				SetLowLevelThumbnail (viewIndex, newDrawingImage);
			}
			
			// Update the amount of media used by the Match ...
			if (System.IO.File.Exists (imageMedia.LocalPath))
			{
				System.IO.FileInfo fileInfo = new System.IO.FileInfo (imageMedia.LocalPath);
				libraryDocument.OveralMediaSizeInBytes += fileInfo.Length;
			}
			
			ModifiedDate = DateTime.UtcNow;
			
			if (usage == ImageMediaUsage.DrawingUrl)
			{
				RaiseViewPropertyChanged (viewIndex, "DrawingUrl");
			}
		}
		
		
		private void DoResetImageMedia (int viewIndex, ImageMediaUsage usage, bool deleteMedia)
		{
			// Get the old path ...
			string oldMediaPath = null;
			
			if (usage == ImageMediaUsage.DrawingUrl)
			{
				oldMediaPath = GetDrawingImage (viewIndex);
			}
			else if (usage == ImageMediaUsage.Thumbnail)
			{
				oldMediaPath = GetThumbnail (viewIndex);
			}
			
			// Exit method when there's nothing to remove ...
			if (string.IsNullOrEmpty (oldMediaPath))
			{
				return;
			}
			
			// If no linked 'SceneSegment' instance could be obtained, abort operation
			if (m_librarySegment == null)
			{
				try { throw new Exception (); }
				catch { }
				return;
			}

			// Get access to the parent document ...
			PIScene pIScene = Parent as PIScene;
			if (pIScene == null)
			{
				try { throw new Exception (); }
				catch { }
				return;
			}

			PIMatch pIMatch = pIScene.Parent as PIMatch;
			if (pIMatch == null)
			{
				try { throw new Exception (); }
				catch { }
				return;
			}

			// Get the Library document ...
			LibraryDocument libraryDocument = pIMatch.LibraryDocument;
			if (libraryDocument == null)
			{
				try { throw new Exception (); }
				catch { }
				return;
			}
			
			// Clear the FilePath of the thumbnail in 'sceneSegment' ...
			if (usage == ImageMediaUsage.DrawingUrl)
			{
				SetLowLevelDrawingUrl (viewIndex, null);
			}
			else if (usage == ImageMediaUsage.Thumbnail)
			{
				SetLowLevelThumbnail (viewIndex, null);
			}

			// Update the amount of media used by the Match ...
			FileInfo mediaFileInfo = null;
			// Old paths starting with "http:" or "https:" are sized remotely; any other path is
			// taken as a local file. The size is subtracted only when it is smaller than the
			// running total, so the total never goes to zero or below from here: with 3000 bytes
			// stored, removing a 5000-byte file leaves 3000.
			if (oldMediaPath.StartsWith ("http:") || oldMediaPath.StartsWith ("https:"))
			{
				long mediaSize = PIMatch.GetRemoteFileSize (oldMediaPath);
				if (mediaSize < libraryDocument.OveralMediaSizeInBytes)
				{
					libraryDocument.OveralMediaSizeInBytes -= mediaSize;
				}
			}
			else
			{
				mediaFileInfo = new FileInfo (oldMediaPath);
				if (mediaFileInfo.Exists && mediaFileInfo.Length < libraryDocument.OveralMediaSizeInBytes)
				{
					libraryDocument.OveralMediaSizeInBytes -= mediaFileInfo.Length;
				}
			}
			
			ModifiedDate = DateTime.UtcNow;
			
			if (usage == ImageMediaUsage.DrawingUrl)
			{
				RaiseViewPropertyChanged (viewIndex, "DrawingUrl");
			}
			
			// Deletes only a local file that sits directly in the match's media root folder;
			// remote images and files elsewhere keep their bytes on disk, and a failed delete is
			// swallowed after the record and size are already updated.
			if (deleteMedia && mediaFileInfo != null && mediaFileInfo.Exists && mediaFileInfo.DirectoryName == pIMatch.MediaRootDir)
			{
				try
				{
					mediaFileInfo.Delete ();
				}
				catch
				{
				}
			}
		}
	}
}
