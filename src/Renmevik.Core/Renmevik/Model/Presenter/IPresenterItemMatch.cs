using System;
using System.IO;
using Renmevik.Library.Base;
using Renmevik.Library.Web;

namespace Renmevik.Model.Presenter
{
	/// <summary>Match in memory</summary>
	public interface IPresenterItemMatch
		: IPresenterItem
		, ICloneable
		, IPresenterItemState
		, System.ComponentModel.INotifyPropertyChanged
		, IPresenterItemKeyword
		, IPresenterItemDocument
		, IPresenterItemPersist
    {
        #region Properties

        /// <summary>
        /// Reference to the parent collection
        /// </summary>
        IPresenterItemCollection ParentCollection { get; }

        /// <summary>
        /// This is a list of collections where this match appears. There is
        /// only a requirement for match: the requirement for scenes, segments etc is to be in
        /// the parent list only once. Also, collections do not need to maintain a slave list.
        /// The collection is created with inPlace=false to restrict notifications to the UI 
        /// thread, since this property is bound to the UI.
        /// </summary> 
        System.Collections.ObjectModel.ObservableCollection<IPresenterItemCollection> OwnerCollectionList { get; }

        /// <summary>
        /// SceneList
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyObservableCollection<IPresenterItemScene> SceneList { get; }

        /// <summary>The SectionView count</summary>
        int SegmentCount { get; }

        /// <summary>The Segment count</summary>
        int NormalSegmentCount { get; }

        /// <summary>Annotation count</summary>
        int AnnotationSegmentCount { get; }

        /// <summary>Is Match Container For Stoyboard ?</summary>
        bool IsContainerForStoryboard { get; set; }

        /// <summary>Is Match A Trailer</summary>
        bool IsTrailer { get; }

        /// <summary>Trailer</summary>
        string Trailer { get; set; }

        /// <summary>Video Duration</summary>
        long OverallVideoDuration { get; set; }

        /// <summary>Total ViewCount</summary>
        int TotalViewCount { get; }

        /// <summary>
        /// The reference to the tagging template used to create the document
        /// </summary>
        DCPReference TaggingTemplateReference { get; set; }

        /// <summary>
        /// AreAllSegmentKeywordsRetrieved
        /// </summary>
        bool AreAllSegmentKeywordsRetrieved { get; }

        /// <summary>
        /// If in user's favoirite
        /// </summary>
        bool IsFavorite { get; set; }

        /// <summary>
        /// If is promoted
        /// </summary>
        bool IsPromoted { get; set; }

        /// <summary>
        /// HasPublicReadAccess
        /// </summary>
        bool HasPublicReadAccess { get; set; }

        /// <summary>
        /// DownloadFileCount
        /// </summary>
        int DownloadFileCount { get; set; }
        
        /// <summary>
        /// DownloadFileList
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<DownloadFileInfo> DownloadFileList { get; set; }

        /// <summary>
        /// AttachedFileCount
        /// </summary>
        int AttachedFileCount { get; set; }

        /// <summary>
        /// AttachedFileList
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<DownloadFileInfo> AttachedFileList { get; set; }

        /// <summary>
        /// If the presenterItemMatch is retrieving its parent collection
        /// </summary>
        bool IsRetrievingOwnerCollectionList { get; }

        /// <summary>
        /// StatusInfoList
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<IPresenterItemStatusInfo> StatusInfoList { get; }

        /// <summary>
        /// JobStatus
        /// </summary>
        IPresenterItemJobStatus JobStatus { get; set; }

        /// <summary>
        /// MediaRootDir
        /// </summary>
        string MediaRootDir { get; }

        /// <summary>
        /// The size of the media files, in byte
        /// </summary>
        long OverallMediaSizeInBytes { get; }

        /// <summary>
        /// TRUE if the match is has its default name
        /// </summary>
        bool HasDefaultName { get; }

        /// <summary>
        /// ExternalSerialization
        /// </summary>
        string ExternalSerialization { get; set; }

        /// <summary>
        /// is Locked
        /// </summary>
        bool IsLocked
        {
            // Lock flag that goes with AquireLock and ReleaseLock.
            get;
            set;
        }

        /// <summary>
        /// Read-only state of the second lock, which is driven by TryAcquireLock2 and ReleaseLock2.
        /// </summary>
        bool IsLocked2 { get; }

        /// <summary>
        /// It some local media exists like medialess scenes
        /// </summary>
        bool MediaAreLocal
        {
            // Settable so the flag can be updated when local media is added.
            get;
            set;
        }

        #endregion Properties

        #region Methods

        /// <summary>Add match owner collection </summary>
        void AddOwner( IPresenterItemCollection ownerToAdd );

        /// <summary>Add match owner collection </summary>
        void RemoveOwner( IPresenterItemCollection ownerToRemove );

        /// <summary>AddAttachedFile</summary>
        /// <param name="localFile">Full path to local file</param>
        void AddAttachedFile( FileInfo localFile );

        /// <summary>RemoveAttachedFile</summary>
        /// <param name="fileInfo">fileInfo</param>
        /// <param name="updateDB">FALSE to not update the DB</param>
        void RemoveAttachedFile( Library.Base.DownloadFileInfo fileInfo, bool updateDB );

        /// <summary>Increment view count</summary>
        void IncrementTotalViewCount( bool updateDB );

        /// <summary>
        /// AddScene
        /// </summary>
        /// <param name="piScene">The scene to be added</param>
        void AddScene( IPresenterItemScene piScene );

        /// <summary>
        /// AddScene (with media specified)
        /// </summary>
        /// <param name="piScene">The scene to be added</param>
        /// <param name="videoMedia">The video media file</param>
        /// <param name="videoMediaProperties">The video media file properties</param>
        void AddScene( IPresenterItemScene piScene, Uri videoMedia, MediaProperties videoMediaProperties );

        /// <summary>
        /// RemoveScene
        /// </summary>
        /// <param name="piScene">The scene to be added</param>
        void RemoveScene( IPresenterItemScene piScene );

        /// <summary>
        /// SetThumbnail
        /// </summary>
        /// <param name="imageMedia">imageMedia</param>
        void SetThumbnail( Uri imageMedia );

        /// <summary>
        /// Resets the thumbnail so no media
        /// </summary>
        void ResetThumbnail( );

        /// <summary>
        /// Deletes the match and all its media
        /// </summary>
        void DeleteMatch( );

        /// <summary>
        /// Deletes a segment from within the match
        /// </summary>
        /// <param name="piSegment">Segment to delete</param>
        void DeleteSegment( IPresenterItemSegment piSegment );

        #region Match Lock

        /// <summary>
        /// Acquire the lock for this match
        /// </summary>
        void AquireLock();

        /// <summary>
        /// Release the lock for this match
        /// </summary>
        void ReleaseLock();

        /// <summary>
        /// Try to acquire the lock for this match
        /// </summary>
        bool TryAcquireLock2();

        /// <summary>
        /// Release the lock for this match
        /// </summary>
        void ReleaseLock2();

        #endregion

        /// <summary>
        /// Load the current match
        /// </summary>
        void LoadMatch();

        /// <summary>
        /// Unload the current match
        /// </summary>
        void UnloadMatch();

        /// <summary>
        /// Move a PresenterItem from one collection to another collection
        /// </summary>
        void MoveToCollection( long fromCollectionId, long toCollectionId, bool duplicate );

        /// <summary>
        /// Resets the match; notify chooses whether change notifications are raised.
        /// </summary>
        void ResetMatch( bool notify );

        /// <summary>
        /// Rolls the match back; notify chooses whether change notifications are raised.
        /// </summary>
        void Rollback( bool notify );

        #endregion
    }
}
