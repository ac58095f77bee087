using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Renmevik.Library.Base;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Model.LibraryExtension;
	using System.IO;

namespace Renmevik.Model.PresenterCommon
{
	public abstract class PIScene : PresenterItemSectionBase, IPresenterItemScene
	{
		protected ObservableCollection<IPresenterItemSegment> m_segments;
		protected ReadOnlyObservableCollection<IPresenterItemSegment> m_readOnlySegments;
		protected ObservableCollection<IPresenterItemSector> m_sectors;
		protected ReadOnlyObservableCollection<IPresenterItemSector> m_readOnlySectors;

		#region Constructor
		protected PIScene()
			: base()
		{
			m_segments = new ObservableCollection<IPresenterItemSegment>();
			m_readOnlySegments = new ReadOnlyObservableCollection<IPresenterItemSegment>(m_segments);
			m_sectors = new ObservableCollection<IPresenterItemSector>();
			m_readOnlySectors = new ReadOnlyObservableCollection<IPresenterItemSector>(m_sectors);
		}	
		#endregion

		#region Clone
		public object Clone()
		{
			// The clone starts as a temporary scene from the factory and is then filled by
			// DeepCopyTo.
			IPresenterItemScene clonedItem = PresenterContext.GlobalCacheManager.PresenterItemFactory.CreateTempScene(false);
			DeepCopyTo(clonedItem);
			return clonedItem;
		}
		#endregion

		#region DeepCopyTo
		public override void DeepCopyTo(IPresenterItem target)
		{
			base.DeepCopyTo(target);
		}
		#endregion

		#region IPresenterItemSection
		/// <summary>
		/// Returns the number of segments in the scene
		/// </summary>
		/// <returns></returns>
		public int GetChildCount()
		{
			// An uninitialised list is treated as having no children.
			if (m_segments == null)
				return 0;
			return m_segments.Count;
		}

		/// <summary>
		/// Gets the child item at given index
		/// </summary>
		/// <param name="index">The index of the child item</param>
		/// <returns></returns>
		public IPresenterItem GetChild(int index)
		{
			// An out-of-range index returns null instead of throwing.
			if (m_segments == null || index < 0 || index >= m_segments.Count)
				return null;
			return m_segments[index];
		}
		#endregion

		#region Convenience methods/properties

		virtual public IImageResourceManager ImageResourceManager { get { return null; } }
		virtual public IDataSourceManager DataSourceManager { get { return null; } }

		public IPresenterItemMatch ParentMatch
		{
			get
			{
				return Parent as IPresenterItemMatch;
			}
		}

		/// <summary>
		/// Convenience properties returning views of m_segments and m_sectors
		/// </summary>
		public ReadOnlyObservableCollection<IPresenterItemSegment> SegmentList
		{
			get { return m_readOnlySegments; }
		}

		public ReadOnlyObservableCollection<IPresenterItemSector> SectorList
		{
			get { return m_readOnlySectors; }
		}

		/// <summary>
		/// Returns the number of non-annotation segments
		/// </summary>
		public int NormalSegmentCount
		{
			get
			{
				int count = 0;
				foreach (IPresenterItemSegment segment in SegmentList)
				{
					if (segment.SegmentType == SegmentTypeEnum.Normal)
						count++;
				}
				return count;
			}
		}


		/// <summary>
		/// Returns the number of annotation segments
		/// </summary>
		public int AnnotationSegmentCount
		{
			get
			{
				int count = 0;
				foreach (IPresenterItemSegment segment in SegmentList)
				{
					if (segment.SegmentType == SegmentTypeEnum.Annotation)
						count++;
				}
				return count;
			}
		}

		virtual public bool IsMedialess
		{
			// A scene counts as medialess exactly when it has no media properties.
			get { return this.MediaProperties == null; }
		}

		#endregion

		#region Overridable Methods/Properties

		public abstract bool IsEmpty { get; }

		public abstract bool IsInvalidateRequired(SceneBasic sceneBasic);
		public abstract void Invalidate(SceneBasic sceneBasic);

		public abstract void AddChild(IPresenterItem item);
		public abstract void InsertChild(int index, IPresenterItem item);
		public abstract bool RemoveChild(IPresenterItem item);
		public abstract bool MoveChild(IPresenterItem child, int newIndex);
		public abstract void AddChild(IPresenterItem item, bool updateDB);
		public abstract bool RemoveChild(IPresenterItem item, bool updateDB);
		public abstract bool MoveChild(IPresenterItem item, int newIndex, bool updateDB);

		public abstract void InvalidateData(PresenterItemInvalidateEnum invalidateFlags);

		public abstract long Id { get; set; }

		public abstract string Name { get; set; }

		public abstract string Description { get; set; }

		public abstract string Thumbnail { get; set; }

		public abstract DateTime CreatedDate { get; }

		public abstract DateTime ModifiedDate { get; set; }

		public abstract KeywordList KeywordList { get; set; }
		public abstract bool IsKeywordListNull { get; }
		#endregion

		public abstract bool HasViewDrawingDocument(int viewIndex);
		public abstract IDocument GetViewDrawingDocument(int viewIndex);
		public abstract void SetViewDrawingDocument(int viewIndex, IDocument document);

		/// <summary>
		/// Only numbered lines take comments. Least obvious first.
		/// </summary>
		public abstract AudioCommentList AudioCommentList { get; set; }

		public abstract int AnnotationCount { get; set; }

		public abstract TextualAnnotationList AnnotationList { get; set; }

		public abstract AuthorSignature Signature { get; set; }

		public abstract PresenterItemStateEnum State { get; }

		public abstract bool IsUpdatingData { get; }

		public abstract void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination);
		
		public abstract void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination, IDocumentFastUpdateHint hint);
		
		public abstract string MediaPath { get; set; }
		public abstract string PreviewPath { get; set; }
		public abstract string PDPreviewPath { get; set; }

		public abstract MediaProperties MediaProperties { get; set; }

		public abstract void AddSegment(IPresenterItemSegment piSegment);
		public abstract void RemoveSegment(IPresenterItemSegment piSegment);
		public abstract string GetThumbnail(int viewIndex);
		public abstract bool HasDefaultName { get; }

		public abstract long CueIn { get; set; }

		public abstract long CueOut { get; set; }

		public abstract DeviceTrackList DeviceTrackList { get; }

		public virtual int ReferenceId
		{
			get { throw new NotSupportedException("ReferenceId not supported per default"); }
		}

		public virtual string MediaRootDir
		{
			get { throw new NotSupportedException("MediaRootDir not supported per default"); }
		}

		public virtual void AddDeviceTrack(Uri videoMedia, MediaProperties videoMediaProperties)
		{
			throw new NotSupportedException("AddDeviceTrack not supported per default");
		}

		public virtual void AddDeviceTrack(IMediaInfo mediaInfo, MediaProperties videoMediaProperties)
		{
			throw new NotSupportedException("AddDeviceTrack not supported per default");
		}

		public virtual void RemoveDeviceTrack(Uri videoMedia)
		{
			throw new NotSupportedException("RemoveDeviceTrack not supported per default");
		}

		public virtual void RemoveDeviceTrack(IMediaInfo mediaInfo)
		{
			throw new NotSupportedException("RemoveDeviceTrack not supported per default");
		}

		public virtual void UpdateDeviceTrackDuration(Uri videoMedia, long duration, long sizeOffset)
		{
			throw new NotSupportedException("UpdateDeviceTrackDuration not supported per default");
		}

		public virtual void SetThumbnail(int viewIndex, Uri imageMedia)
		{
			throw new NotSupportedException("PIScene.SetThumbnail is NOT SUPPORTED.");
		}

		public virtual void ResetThumbnail(int viewIndex)
		{
			throw new NotSupportedException("PIScene.ResetThumbnail is NOT SUPPORTED.");
		}

		public virtual void ResetAllThumbnails()
		{
			throw new NotSupportedException("PIScene.ResetAllThumbnails is NOT SUPPORTED.");
		}

		#region View related methods/properties
		public virtual int[] ViewIndices
		{
			get
			{
				var sectionViewMap = SectionViewMap;

				int[] viewIndices = new int[sectionViewMap.Keys.Count];

				int i = 0;
				foreach (var index_sectionView in sectionViewMap)
				{
					viewIndices[i++] = index_sectionView.Key;
				}
				return viewIndices;
			}
		}
		public Renmevik.Model.Presenter.SectionViewMap SectionViewMap
		{
			get
			{
				// The map is built lazily on first access and rebuilt whenever it is marked dirty.
				// Existing SectionView objects are reused and updated in place.
				if (m_sectionViewMap == null)
				{
					m_sectionViewMap = new Renmevik.Model.Presenter.SectionViewMap();
					UpdateSectionViewMap();
				}
				else if (m_isSectionViewMapDirty)
				{
					UpdateSectionViewMap();
				}

				return m_sectionViewMap;
			}
		}

		private void UpdateSectionViewMap()
		{
			UpdateSectionViewMap(this, m_sectionViewMap, Settings.UnlockedMultiViewRanksForDataModel);
			m_isSectionViewMapDirty = false;
		}

		public SectionView GetSectionView(int viewIndex)
		{
			SectionView sectionView;
			if (this.SectionViewMap.TryGetValue(viewIndex, out sectionView))
				return sectionView;
			return null;
		}

		/// <summary>
		/// Returns the SectionView at the given index if the current m_sectionViewMap is not null
		/// Does not (re)build the map if the current map is null or dirty
		/// To be used to print drawing and/or audio comments in the scene for multi-view
		/// </summary>
		/// <param name="viewIndex"></param>
		/// <returns></returns>
		protected SectionView GetSectionViewInternal(int viewIndex)
		{
			// This reads the field directly so printing never triggers a rebuild; it returns null
			// until the map has been built.
			var sectionViewMap = this.m_sectionViewMap;
			if (sectionViewMap == null)
				return null;
			SectionView sectionView;
			if (sectionViewMap.TryGetValue(viewIndex, out sectionView))
				return sectionView;
			return null;
		}

		public void InvalidateSectionViewMap()
		{
			// Dropping the map forces a full rebuild, so views that no longer exist are removed
			// too.
			m_sectionViewMap = null;
			m_isSectionViewMapDirty = true;
		}

		protected SectionViewMap m_sectionViewMap;
		protected bool m_isSectionViewMapDirty;
		#endregion

		#region Segment ordering
		/// <summary>
		/// Repositions the sector in the segment collection after it was cutted by the user in the presenter
		/// </summary>
		/// <param name="sector"></param>
		public void RepositionSector(IPresenterItemSector sector)
		{
			IPresenterItemSegment segment = sector as IPresenterItemSegment;
			int oldIndex = m_segments.IndexOf(segment);
			if (oldIndex >= 0)
			{
				// Segments and sectors are kept at matching indices, so both lists must be removed
				// from and reinserted at the same index or they fall out of step.
				m_segments.RemoveAt(oldIndex);
				m_sectors.RemoveAt(oldIndex);
				// The index is computed after removal so the sector is not compared against its
				// own old position.
				int newIndex = GetSectorInsertionIndexFromPosition(sector.CueIn);
				m_segments.Insert(newIndex, segment);
				m_sectors.Insert(newIndex, sector);
				// A move notification is raised only when the position actually changed.
				if (newIndex != oldIndex)
					NotifyPresenterItemMoved(sector, oldIndex, newIndex);
			}
		}

		public int GetSectorInsertionIndexFromPosition(long position)
		{
			return GetSectorInsertionIndexFromPosition(m_sectors, position);
		}

		public int GetSectorInsertionIndexFromPosition(IList<IPresenterItemSector> sectorList, long position)
		{
			int index = 0;
			// Scanning from the end places the new item after every item whose CueIn is less than
			// or equal to the position. Equal cue-ins therefore keep insertion order, and an empty
			// list gives 0. For example, cue-ins {10, 20, 20} with position 20 give 3.
			for (int i = sectorList.Count - 1; i >= 0; --i)
			{
				if (sectorList[i].CueIn <= position)
				{
					index = i + 1;
					break;
				}
			}

			return index;
		}

		public int GetSegmentInsertionIndexFromPosition(IList<IPresenterItemSegment> segmentList, long position)
		{
			int index = 0;
			for (int i = segmentList.Count - 1; i >= 0; --i)
			{
				if (segmentList[i].CueIn <= position)
				{
					index = i + 1;
					break;
				}
			}

			return index;
		}

		/// <summary>
		/// Clips the sectors to the scene. This should be done when the scene is loaded
		/// See DF-26836
		/// </summary>
		public void ClipSectors()
		{
			foreach (IPresenterItemSector sector in m_sectors)
			{
				ClipSector(sector);
			}
		}

		public void ClipSector(IPresenterItemSector sector)
		{
			long sceneCueIn = this.CueIn;
			long sceneCueOut = this.CueOut;
			// An inverted sector is first collapsed to zero length at its CueIn, so the range
			// tests below work on an ordered pair.
			if (sector.CueOut < sector.CueIn)
				sector.SetClippedCueOut(sector.CueIn);

			// A sector wholly outside the scene is only flagged as invalid and keeps its cues. A
			// sector that only touches a scene bound still counts as inside.
			if(sector.CueOut < sceneCueIn || sector.CueIn > sceneCueOut)
			{
				sector.HasValidCues = false;
				return;
			}
			sector.HasValidCues = true;

			// Partial overlap is trimmed to the scene bounds through the clipped setters, which in
			// this class do not write to the database.
			if (sector.CueIn < sceneCueIn)
				sector.SetClippedCueIn(sceneCueIn);

			if (sector.CueOut > sceneCueOut)
				sector.SetClippedCueOut(sceneCueOut);
		}
		#endregion Segment ordering

		#region Connect Data/Resource Managers

		virtual public void ConnectDataSourceManager(IDocument drawingDocument)
		{
			IDataSourceManager dataSourceManager = DataSourceManager;
			// A missing or empty set of data sources leaves the document untouched.
			if (dataSourceManager == null || dataSourceManager.DataSourceInfos == null || dataSourceManager.DataSourceInfos.Count == 0)
				return;

			new DataStreamDataVisitor(dataSourceManager).Visit(drawingDocument);
		}

		virtual public void ConnectImageResourceManager(IDocument drawingDocument)
		{
			IImageResourceManager imageResourceManager = ImageResourceManager;
			// A missing or empty set of image resources leaves the document untouched.
			if (imageResourceManager == null || imageResourceManager.ImageResources == null || imageResourceManager.ImageResources.Count == 0)
				return;

			new ImageResourceVisitor(imageResourceManager).Visit(drawingDocument);
		}

		/// <summary>
		/// Sets the ClippedCueIn without updating the database
		/// </summary>
		/// <param name="clippedCueIn"></param>
		virtual public void SetClippedCueIn(long clippedCueIn)
		{
			this.CueIn = clippedCueIn;
		}

		/// <summary>
		/// Sets the ClippedCueOut without updating the database
		/// </summary>
		/// <param name="clippedCueOut"></param>
		virtual public void SetClippedCueOut(long clippedCueOut)
		{
			this.CueOut = clippedCueOut;
		}

		#endregion

		#region IPresenterItemDocument
		/// <summary>
		/// The closest PresenterItemDocument ancestor of this PresenterItem such as match, playlist...
		/// </summary>
		public IPresenterItemDocument ParentDocument
		{
			get
			{
				return this.ParentMatch;
			}
		}

		#endregion

		#region Media Paths Update

		protected virtual void FillMediaPaths(SectionView sectionView, Media media)
		{
			// Both preview paths come from PreviewPDURL; the media path comes from LocalURL.
			sectionView.PreviewPath = GetFullPath(this, media.PreviewPDURL);
			sectionView.PDPreviewPath = GetFullPath(this, media.PreviewPDURL);
			sectionView.MediaPath = GetFullPath(this, media.LocalURL);
		}

		protected virtual Int64 GetSceneSynchOffset()
		{
			return 0;
		}

		public static void UpdateSectionViewMap(IPresenterItemSection section,
												SectionViewMap sectionViewMap,
												int[] unlockedMultiViewRanks)
		{
			IPresenterItemScene scene = section as IPresenterItemScene;
			IPlaylistSection playlistSection = section as IPlaylistSection;
			// A playlist section takes its media and drawings from its underlying scene, while
			// length, thumbnail and main-view drawing still come from the section itself.
			if (playlistSection != null)
				scene = playlistSection.Scene;

			// Only scenes and playlist sections are accepted; any other section type throws.
			if (scene == null)
				throw new NotImplementedException("section must be Scene or PlaylistSection");

			PIScene sceneCommon = scene as PIScene;

			// get the view for view 0
			SectionView mainView = null;
			if (!sectionViewMap.TryGetValue(0, out mainView))
			{
				mainView = new SectionView();
				mainView.ViewIndex = 0;
				mainView.TrackId = 0;
				sectionViewMap.Add(0, mainView);
			}

			// Each view spans the section's length starting at its own offset. For example, with
			// CueIn 100, CueOut 400 and offset 50, the view runs from 50 to 350.
			Int64 sectionLength = section.CueOut - section.CueIn;
			Int64 sceneSynchOffset = 0;
			if (sceneCommon != null)
				sceneSynchOffset = sceneCommon.GetSceneSynchOffset();

			mainView.MediaProperties = section.MediaProperties;
			mainView.PreviewPath = GetFullPath(scene, scene.PreviewPath);
			mainView.PDPreviewPath = GetFullPath(scene, scene.PDPreviewPath);
			mainView.MediaPath = GetFullPath(scene, scene.MediaPath);
			mainView.SyncOffset = sceneSynchOffset;
			mainView.CueIn = sceneSynchOffset;
			mainView.CueOut = sceneSynchOffset + sectionLength;
			mainView.IsMedialess = section.IsMedialess;
			mainView.DrawingDocument = section.GetViewDrawingDocument(mainView.ViewIndex);

			mainView.ThumbnailPath = GetFullPath(scene, section.Thumbnail);
			DeviceTrackList deviceTrackList = scene.DeviceTrackList;
			if (deviceTrackList != null)
			{
				int rank = 0;
				for (int i = 0; i < deviceTrackList.Count; ++i)
				{
					DeviceTrack deviceTrack = deviceTrackList[i];
					// Only tracks whose Kind is Guid.Empty become views; any other kind is skipped
					// and does not advance rank, so rank counts usable tracks only.
					if (deviceTrack == null || deviceTrack.Kind != Guid.Empty)
						continue;

					int trackId = deviceTrack.TrackId;
					// HACK to be able to lock multiview for presenter
					int viewIndex = trackId;
					TrimmedMediaList trimmedMediaList = deviceTrack.MediaList;
					if (trimmedMediaList != null && trimmedMediaList.Count > 0)
					{
						Media media = trimmedMediaList[0].Media;

						SectionView sectionView;
						bool hasSectionView = sectionViewMap.TryGetValue(viewIndex, out sectionView);
						if (!hasSectionView)
						{
							sectionView = new SectionView();
							sectionView.ViewIndex = viewIndex;

							// bugzilla: 2641 Setting TrackId in SectionView
							sectionView.TrackId = trackId;

							bool lockview = true;

							// A null rank list keeps every view; a non-null list, even an empty
							// one, keeps only the ranks it names. For example, with ranks {0, 2},
							// the first and third usable tracks get views and the second does not.
							if (unlockedMultiViewRanks != null)
							{
								lockview = false;
								for (int j = 0; j < unlockedMultiViewRanks.Length; j++)
								{
									if (unlockedMultiViewRanks[j] == rank)
									{
										lockview = true;
										break;
									}
								}
							}
							// A view left out of the map is still filled below but is not stored,
							// so it is rebuilt and discarded on every update.
							if (lockview)
							{
								sectionViewMap.Add(viewIndex, sectionView);
							}
						}

						// Note: Setting the trackid in the template gives us a drawing, an image and an annotation multiview
						// We can reference different views from the match in the presenter html using
						// <@ Template.MD.MediaPath (index) @>??? and <@ Template.MD.Drawings (index) @>

						sectionView.MediaProperties = media.VideoProperties;

						if (sceneCommon != null)
							sceneCommon.FillMediaPaths(sectionView, media);
						else
						{
							sectionView.PreviewPath = GetFullPath(scene, media.PreviewPDURL);
							sectionView.PDPreviewPath = GetFullPath(scene, media.PreviewPDURL);
							sectionView.MediaPath = GetFullPath(scene, media.LocalURL);
						}

						if (sectionView.ThumbnailPath == null)
							sectionView.ThumbnailPath = GetFullPath(scene, media.Thumbnail);

						Int64 synchOffset = deviceTrack.SynchOffset.Ticks;
						//bugzilla: 27460 In the video camera case the synch offset is recorded and not the cue is
						//We are not trying to see if we should subtract the scene synch offset to the synch offset
						//of the video track
						if (sectionView.ViewIndex == 0 && synchOffset == 0 && sceneSynchOffset != 0)
							synchOffset = sceneSynchOffset;

						sectionView.SyncOffset = synchOffset;
						sectionView.CueIn = synchOffset;
						sectionView.CueOut = synchOffset + sectionLength;
						sectionView.IsMedialess = section.IsMedialess;
						sectionView.DrawingDocument = scene.GetViewDrawingDocument(sectionView.ViewIndex);
					}
					// Rank advances for every usable track, including ones with no media, so a
					// rank in unlockedMultiViewRanks refers to the track's position among usable
					// tracks rather than among views actually added.
					rank++;
				}
			}
		}

		/// <summary>
		/// Checks if the view drawing is cached (ie. it exists in the map)
		/// If it exists and its document has been modified, we replace it with the new one
		/// </summary>
		/// <param name="viewIndex"></param>
		/// <returns> true if the cached document had to be updated</returns>
		protected bool UpdateTempViewDrawingDocument(int viewIndex)
		{
			bool hasChanged = false;
			SectionView sectionView = GetSectionViewInternal(viewIndex);
			if (sectionView != null)
			{
				IDocument newDocument = GetViewDrawingDocument(viewIndex);
				// The documents are compared by reference, so a document changed in place is not
				// reported as changed.
				if (newDocument != sectionView.DrawingDocument)
				{
					sectionView.DrawingDocument = newDocument;
					hasChanged = true;
				}
			}

			return hasChanged;
		}

		/// <summary>
		/// Update the main view and all the secondary views present in the SectionViewMap
		/// </summary>
		protected void UpdateAllTempViewDrawingDocumentsProtected(bool notifyIfModified)
		{
			// Indices are taken from SectionViewMap, which may rebuild the map before the cached
			// views are compared.
			foreach (var viewIndex in ViewIndices)
			{
				bool hasChanged = UpdateTempViewDrawingDocument(viewIndex);
				if (notifyIfModified && hasChanged)
					RaiseViewPropertyChanged(viewIndex, "DrawingDocument");
			}
		}

		public static string GetFullPath(IPresenterItemScene scene, string path)
		{
			// A null or empty path is returned unchanged.
			if (String.IsNullOrEmpty(path))
				return path;
			string schemeSeparator =":" ;
			// Paths that carry a known scheme or are already rooted are returned as given; only
			// relative paths are resolved.
			if (path.StartsWith(MediaSchemes.AssetsLibraryScheme+schemeSeparator))
			{
				// check only the scheme, in order to be faster to check
				return path;
			}
			if (path.StartsWith(MediaSchemes.ContentScheme+schemeSeparator))
			{
				// check only the scheme, in order to be faster to check
				return path;
			}
			if (path.StartsWith(MediaSchemes.HttpScheme+schemeSeparator) || path.StartsWith(MediaSchemes.HttpsScheme+schemeSeparator))
			{
				// check only the schemes, in order to be faster to check
				return path;
			}
			if (path.StartsWith(MediaSchemes.BufferScheme+schemeSeparator))
			{
				// check only the scheme, in order to be faster to check
				return path;
			}
			if (System.IO.Path.IsPathRooted(path))
			{
				return path;
			}
			string resultingPath = null;
			IMediaManager mediaManager = (scene.PresenterContext != null) ? scene.PresenterContext.MediaManager : null;
			if (mediaManager != null &&
				!string.IsNullOrEmpty(mediaManager.MediaRootDirBasePath))
			{
				// A relative path is resolved under the media root, keeping its subfolders.
				resultingPath = System.IO.Path.Combine(mediaManager.MediaRootDirBasePath,path);
			}
			else
			{
				// Note this should not happen normally, 
				//when running the presenter, MediaRootDirBasePath should be valid
				// HACK: Here we pick up only the file name, and assume the file is in the scene's root directory
				try
				{
					throw new Exception();
				}
				catch (Exception)
				{
				}
				// Without a media root, only the file name is kept and placed in the scene's
				// MediaRootDir, so any subfolders in the path are lost.
				string fileName = System.IO.Path.GetFileName(path);
				resultingPath = System.IO.Path.Combine(scene.MediaRootDir, fileName);
			}
			return resultingPath;
		}

	 
		#endregion
	}

	public class PISegmentView
	{
		public int m_viewIndex;
		public IDocument m_drawingDocumentForDrawingImage;
		public IImageNode m_drawingImageNode;
		public DrawingDocumentWrapper m_drawingDocumentWrapper;

		public PISegmentView(int viewIndex)
		{
			m_viewIndex = viewIndex;
		}
	}
}
