using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.ComponentModel;

using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using Renmevik.Common;
using Renmevik.Library.Base;


namespace Renmevik.Model.PresenterCommon
{
	public abstract partial class PIMatch : PresenterItemBase, IPresenterItemMatch
	{
		protected ObservableCollection<IPresenterItemScene> m_scenes;
		protected ReadOnlyObservableCollection<IPresenterItemScene> m_readOnlyScenes;

		protected ObservableCollection<IPresenterItemSection> m_sections;
		protected ReadOnlyObservableCollection<IPresenterItemSection> m_readOnlySections;

		protected IPresenterItemJobStatus m_jobStatus;

		protected bool m_isRetrievingMatchAsync;

		/// <summary>
		/// The read-only wrappers are built once over the live collections, so subclasses must
		/// change m_scenes and m_sections in place and never assign new instances, or SceneList and
		/// SectionList keep showing the old ones.
		/// </summary>
		protected PIMatch()
		{
			m_scenes = new ObservableCollection<IPresenterItemScene>();
			m_readOnlyScenes = new ReadOnlyObservableCollection<IPresenterItemScene>(m_scenes);

			m_sections = new ObservableCollection<IPresenterItemSection>();
			m_readOnlySections = new ReadOnlyObservableCollection<IPresenterItemSection>(m_sections);
		}

		public override IPresenterItem Parent
		{
			set
			{
				// Handlers are removed from the old parent and grandparent before the parent
				// changes and added to the new ones after, so this match never listens to a
				// collection it has left and is never subscribed twice.
				UnRegisterPropertyChanged();
				base.Parent = value;
				RegisterPropertyChanged();
			}
		}

		private void UnRegisterPropertyChanged()
		{
			// A null parent means nothing is subscribed, so there is nothing to undo.
			if (Parent != null)
			{
				Parent.PropertyChanged -= ParentCollection_PropertyChanged;
				// The grandparent is read through the current parent, so if that parent is moved
				// to another grandparent while this match is attached, the later unsubscribe
				// reaches the new grandparent and the old subscription stays.
				if (Parent.Parent != null)
				{
					Parent.Parent.PropertyChanged -= ParentChannel_PropertyChanged;
				}
			}
		}
		private void RegisterPropertyChanged()
		{
			// A match with no parent stays unsubscribed until it is given one.
			if (Parent != null)
			{
				Parent.PropertyChanged += ParentCollection_PropertyChanged;
				if (Parent.Parent != null)
				{
					Parent.Parent.PropertyChanged += ParentChannel_PropertyChanged;
				}
			}
		}

		#region IPresenterItemTimeRangeHandling
		
		#region IPresenterItem

		/// <summary>
		/// With no scenes this is 0; scene children are counted only through SegmentCount.
		/// </summary>
		public virtual int GetChildCount()
		{
			return (m_scenes == null) ? 0 : m_scenes.Count;
		}
		public IPresenterItem GetChild(int index)
		{
			// An out-of-range index gives null rather than throwing.
			return (m_scenes == null || index < 0 || index >= m_scenes.Count) ? null : m_scenes[index];
		}

		#endregion

		#endregion

		#region IPresenterItemMatch

		public IPresenterItemCollection ParentCollection
		{
			get { return Parent as IPresenterItemCollection; }
		}

		public ReadOnlyObservableCollection<IPresenterItemScene> SceneList
		{
			get { return m_readOnlyScenes; }
		}

		public ReadOnlyObservableCollection<IPresenterItemSection> SectionList
		{
			get 
			{
				// A storyboard's container match keeps no sections, so reading the list there is a
				// usage error and throws.
				if (!IsContainerForStoryboard)
					return m_readOnlySections;
				else
					throw new NotSupportedException("SectionList must not be called on a storyboard's container match");
			}
		}

		public int SegmentCount
		{
			// Adds up every scene's child count and skips null entries; with two scenes of 3 and 4
			// children the result is 7.
			get
			{
				int segCount = 0;
				if (m_scenes != null)
				{
					foreach (IPresenterItemScene scene in m_scenes)
					{
						if (scene != null)
							segCount += scene.GetChildCount();
					}
				}
				return segCount;
			}
		}

		/// <summary>
		/// Sums NormalSegmentCount over non-null scenes; Scene_PropertyChanged raises this name
		/// again whenever a scene's SegmentList changes.
		/// </summary>
		public int NormalSegmentCount
		{
			get
			{
				int segCount = 0;
				if (m_scenes != null)
				{
					foreach (IPresenterItemScene scene in m_scenes)
					{
						if (scene != null)
							segCount += scene.NormalSegmentCount;
					}
				}
				return segCount;
			}
		}

		/// <summary>
		/// Sums AnnotationSegmentCount over non-null scenes in the same way as NormalSegmentCount.
		/// </summary>
		public int AnnotationSegmentCount
		{
			get
			{
				int segCount = 0;
				if (m_scenes != null)
				{
					foreach (IPresenterItemScene scene in m_scenes)
					{
						if (scene != null)
							segCount += scene.AnnotationSegmentCount;
					}
				}

				return segCount;
			}
		}

		/// <summary>
		/// A match has exactly one sector per segment, so this is the same number as SegmentCount.
		/// </summary>
		public int SectorCount
		{
			get
			{
				return SegmentCount;
			}
		}

		/// <summary>
		/// True when there are no scenes or every scene is medialess; one scene with media makes it
		/// false. Unlike the count properties this does not skip null scenes.
		/// </summary>
		public virtual bool IsMedialess
		{
			get
			{
				if (m_scenes == null)
					return true;

				foreach (IPresenterItemScene scene in m_scenes)
				{
					if (!scene.IsMedialess)
						return false;
				}

				return true;
			}
		}

		/// <summary>
		/// Promotion is held by the parent collection, not by the match; without a parent
		/// collection the getter is false and the setter does nothing.
		/// </summary>
		public bool IsPromoted
		{
			get 
			{
				return ParentCollection != null && ParentCollection.IsMatchPromoted(this);
			}
			set
			{
				if (ParentCollection != null)
				{
					// The collection's update takes a list, so this match's id is wrapped in a
					// list of one.
					List<long> idList = new List<long>();
					idList.Add(ContentReference.MatchId);
					ParentCollection.UpdatePromotionalMatchIdList(idList, value);
				}
			}
		}

		public virtual void AddOwner(IPresenterItemCollection ownerToAdd)
		{
			throw new NotSupportedException();
		}

		public virtual void RemoveOwner(IPresenterItemCollection ownerToRemove)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Always increments in memory; the value is only persisted when updateDB is true.
		/// </summary>
		public virtual void IncrementTotalViewCount(bool updateDB)
		{
			TotalViewCount++;
			if (updateDB)
				UpdateDB(PresenterItemPropertyEnum.TotalViewCount);
		}

		public virtual IPresenterItemJobStatus JobStatus
		{
			get
			{
				return m_jobStatus;
			}
			set
			{
				// Setting the same instance again raises no PropertyChanged event.
				if (value == m_jobStatus)
					return;

				m_jobStatus = value;
				RaisePropertyChanged("JobStatus");
			}
		}

		public virtual void SetThumbnail(Uri imageMedia)
		{
			throw new NotSupportedException("PIMatch.SetThumbnail is NOT SUPPORTED.");
		}

		public virtual void ResetThumbnail()
		{
			throw new NotSupportedException("PIMatch.ResetThumbnail is NOT SUPPORTED.");
		}

		public virtual string MediaRootDir
		{
			get { throw new NotSupportedException("MediaRootDirectory not supported per default"); }
		}

		public virtual void DeleteMatch()
		{
			throw new NotSupportedException("DeleteMatch not supported per default");
		}

		/// <summary>
		/// Delete Segment from scratch
		/// </summary>
		/// <param name="piSegment">segment to delete</param>
		public virtual void DeleteSegment(IPresenterItemSegment piSegment)
		{
			throw new NotSupportedException("DeleteSegment not supported per default");
		}

		public virtual string ExternalSerialization
		{
			get { throw new NotSupportedException("ExternalSerialization not supported per default"); }
			set { throw new NotSupportedException("ExternalSerialization not supported per default"); }
		}

		public virtual void LoadMatch()
		{
			throw new NotSupportedException("LoadMatch not supported per default");
		}

		public virtual void UnloadMatch()
		{
			throw new NotSupportedException("UnloadMatch not supported per default");
		}

		/// <summary>
		/// Locking is a no-op by default: acquiring and releasing do nothing and IsLocked always
		/// reads false.
		/// </summary>
		public virtual void AquireLock()
		{
		}

		public virtual void ReleaseLock()
		{
		}

		public virtual bool IsLocked
		{
			get { return false; }
			set { }
		}

		/// <summary>
		/// Always succeeds by default, so callers that check the result always go ahead.
		/// </summary>
		public virtual bool TryAcquireLock2()
		{
			return true;
		}

		public virtual void ReleaseLock2()
		{
		}

		public virtual bool IsLocked2
		{
			get { return false; }
		}
			
		public virtual bool MediaAreLocal
		{
			get
			{
				return false;
			}
			set
			{
				throw new NotSupportedException("MediaAreLocal not supported per default");
			}
		}

		public virtual void MoveToCollection(long fromCollectionId, long toCollectionId, bool duplicate)
		{
			throw new NotSupportedException("MoveToCollection not supported per default");
		}

		public virtual void ResetMatch(bool notify)
		{
			throw new NotSupportedException("ResetMatch not supported per default");
		}

		public virtual void Rollback(bool notify)
		{
			throw new NotSupportedException("ResetMatch not supported per default");
		}

		public abstract bool IsInvalidateRequired(MatchBasic matchBasic);
		public abstract void Invalidate(MatchBasic matchBasic);

		/// <summary>
		/// Adds a child item to the match
		/// </summary>
		public abstract void AddChild(IPresenterItem item); 


		/// <summary>
		/// Inserts a child item to the match
		/// </summary>
		public abstract void InsertChild(int index, IPresenterItem item);

		/// <summary>
		/// Removes a child item from the match
		/// </summary>
		public abstract bool RemoveChild(IPresenterItem item);

		/// <summary>
		/// Moves a child within the match
		/// </summary>
		public abstract bool MoveChild(IPresenterItem child, int newIndex);

		/// <summary>
		/// Adds a child item to the match
		/// </summary>
		public abstract void AddChild(IPresenterItem item, bool updateDB);

		/// <summary>
		/// Removes a child item from the match
		/// </summary>
		public abstract bool RemoveChild(IPresenterItem item, bool updateDB);

		/// <summary>
		/// Moves a child within the match
		/// </summary>
		public abstract bool MoveChild(IPresenterItem item, int newIndex, bool updateDB);

		public abstract void InvalidateData(PresenterItemInvalidateEnum invalidateFlags);

		#endregion

		#region IPresenterItem

		public abstract Int64 Id { get; set; }

		public abstract String Name { get; set; }
		public abstract String Description { get; set; }
		public abstract String Thumbnail { get; set; }
		public abstract DateTime CreatedDate { get; }
		public abstract DateTime ModifiedDate { get; set; }

		public abstract KeywordList KeywordList { get; set; }
		public abstract bool IsKeywordListNull { get; }

		public abstract IDocument DrawingDocument { get; set; }
		public abstract bool HasDrawingDocument { get; }

		public abstract Renmevik.Library.Base.AudioCommentList AudioCommentList { get; set; }

		public abstract Int32 AnnotationCount { get; set; }

		public abstract bool HasPublicReadAccess { get; set; }

		#endregion

		#region IPresenterItemAnnotation

		public abstract TextualAnnotationList AnnotationList { get; set; }

		#endregion

		#region IPresenterItemAnnotation

		// Note: TextualAnnotation are not implemented in the PIMatch. There will be an implementation in the derived classes.
		// 		 We declare the interface only in order to be able to treat IPresenterItemMatch as a IPresenterItemAnnotatable

		/// <summary>
		/// Adds an annotation to the match
		/// </summary>
		/// <param name="annotation"></param>
		/// <param name="updateDB"></param>
		public abstract void AddAnnotation(TextualAnnotation annotation, bool updateDB);

		/// <summary>
		/// Removes an annotation from the match
		/// </summary>
		/// <param name="annotation"></param>
		/// <param name="updateDB"></param>
		public abstract void RemoveAnnotation(TextualAnnotation annotation, bool updateDB);

		/// <summary>
		/// Updates an annotation of the match. This will lead to a propertychanged event of the annotation containing property name and
		/// modified flag otherwise the annotation gets replaced by a new one of the same id
		/// </summary>
		/// <param name="annotation"></param>
		/// <param name="updateDB"></param>
		public abstract void UpdateAnnotation(TextualAnnotation annotation, bool updateDB);

		#endregion

		#region IPresenterItemAccessControl

		public abstract Renmevik.Library.Base.AuthorSignature Signature { get; set; }
		public abstract Renmevik.Library.Base.DCPReference TaggingTemplateReference { get; set; }

		#endregion

		#region IPresenterItemState

		public abstract Renmevik.Model.Presenter.PresenterItemStateEnum State { get; }
		public abstract bool IsUpdatingData { get; }

		#endregion

		#region IPresenterItemPersist

		/// <summary>
		/// Triggers a DB update
		/// </summary>
		public abstract void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination); 
		public abstract void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination, IDocumentFastUpdateHint hint);

		#endregion

		#region IPresenterItemKeyword

		public abstract void AddKeyword(Keyword keyword); 
		public abstract void RemoveKeyword(Keyword keyword);

		#endregion

		#region IPresenterItemMatch

		/// <summary>
		/// The owner collection of this match
		/// </summary>
		public abstract ObservableCollection<IPresenterItemCollection> OwnerCollectionList { get; protected set; }

		public abstract bool IsContainerForStoryboard { get; set; }

		/// <summary>
		/// Returns the status of trailer
		/// </summary>
		public abstract bool IsTrailer { get; }

		/// <summary>
		/// Promote or demote match to/from trailer
		/// </summary>
		public abstract string Trailer { get; set; }

		/// <summary>
		/// Overall duration of the match
		/// </summary>
		public abstract long OverallVideoDuration { get; set; }

		/// <summary>
		/// Returns the total amount of view count
		/// </summary>
		public abstract int TotalViewCount { get; protected set; }

		public abstract bool AreAllSegmentKeywordsRetrieved { get; protected set; }

		/// <summary>
		/// Favorites Flag
		/// </summary>
		public abstract bool IsFavorite { get; set; }

		/// <summary>
		/// Number of downloadable files
		/// </summary>
		public abstract int DownloadFileCount { get; set; }

		/// <summary>
		/// List of downloadable files
		/// </summary>
		public abstract ObservableCollection<DownloadFileInfo> DownloadFileList { get; set; }

		/// <summary>
		/// Number of attached files to the match
		/// </summary>
		public abstract int AttachedFileCount { get; set; }

		/// <summary>
		/// List attached files to the match
		/// </summary>
		public abstract ObservableCollection<DownloadFileInfo> AttachedFileList { get; set; }

		public abstract bool IsRetrievingOwnerCollectionList { get; protected set; }

		/// <summary>
		/// Attach a file to a match.
		/// </summary>
		/// <param name="localFile">The local file to attach to the match</param>
		public abstract void AddAttachedFile(FileInfo localFile);

		/// <summary>
		/// Removes one attached file to a match.
		/// </summary>
		/// <param name="fileInfo">DownloadFileInfo object containing file info</param>
		public abstract void RemoveAttachedFile(DownloadFileInfo fileInfo, bool updateDB);

		public abstract void SetThumbnailPosition(IPresenterItemSection section, long videoPosition);

		#endregion

		#region IPresenterItemStatusInfo

		public abstract ObservableCollection<IPresenterItemStatusInfo> StatusInfoList {get;}

		#endregion

		#region IPresenterItemMatch

		public abstract void AddScene(IPresenterItemScene piScene);
		public abstract void AddScene(IPresenterItemScene piScene, Uri videoMedia, MediaProperties videoMediaProperties);

		public abstract void RemoveScene(IPresenterItemScene piScene);

		public abstract long OverallMediaSizeInBytes { get; }

		public abstract bool HasDefaultName { get; }

		public abstract bool IsRetrieved { get; set; }

		/// <summary>
		/// A change to the parent's PromotionalMatchIdList can change IsPromoted, and a rename
		/// changes what ParentCollection shows, so both are forwarded to this match's listeners.
		/// </summary>
		private void ParentCollection_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "PromotionalMatchIdList"))
			{
				RaisePropertyChanged("IsPromoted");
			}
			if (BindableObject.IsProperty(sender, e, "Name"))
			{
				RaisePropertyChanged("ParentCollection");
			}
		}

		private void ParentChannel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Scenes only report their own properties, so segment list changes are passed on as this
		/// match's count properties and audio comment changes invalidate the match's data.
		/// </summary>
		protected virtual void Scene_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "SegmentList"))
			{ 
				RaisePropertyChanged("SegmentCount");
				RaisePropertyChanged("NormalSegmentCount");
				RaisePropertyChanged("AnnotationSegmentCount");
			}
			else if (BindableObject.IsProperty(sender, e, "AudioCommentList"))
			{
				InvalidateData(PresenterItemInvalidateEnum.AudioCommentList);
			}
			else if (BindableObject.IsProperty(sender, e, "IsMedialess"))
			{
				RaisePropertyChanged("IsMedialess");
			}
		}

		#endregion
	}
}
