using System;
using System.IO;
using Renmevik.Library.Base;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;
using Renmevik.Model.Session;

namespace Renmevik.Model.Presenter
{
	/// <summary>PresenterItemScene</summary>
	public interface IPresenterItemScene
        : IPresenterItem
        , ICloneable
        , IPresenterItemState
        , System.ComponentModel.INotifyPropertyChanged
        , IPresenterItemSection
        , IMultiViewDrawingDocumentOwner
        , IPresenterItemPersist
	{

        #region Properties

        /// <summary>
        /// The reference Identifier, for global drawing data source reference
        /// </summary>
        int ReferenceId { get; }

        /// <summary>MediaRootDir</summary>
        string MediaRootDir { get; }

        /// <summary>Device track list in the scene</summary>
        DeviceTrackList DeviceTrackList { get; }

        /// <summary>Parent match</summary>
        IPresenterItemMatch ParentMatch { get; }

		/// <summary>SegmentList</summary>
		System.Collections.ObjectModel.ReadOnlyObservableCollection<
			IPresenterItemSegment
		> SegmentList { get; }

		/// <summary>Data source manager</summary>
		IDataSourceManager DataSourceManager { get; }

		/// <summary>Image resource manager</summary>
		IImageResourceManager ImageResourceManager { get; }

        /// <summary>The Segment count</summary>
        int NormalSegmentCount { get; }

        /// <summary>The annotation Segment count</summary>
        int AnnotationSegmentCount { get; }

        /// <summary>The segment media full Path</summary>
        string MediaPath { get; set; }
        
        /// <summary>The segment view max 1M resolution media full Path</summary>
        string PreviewPath { get; set; }

        /// <summary>The segment view 10 seconds max 1M resolution media full Path</summary>
        string PDPreviewPath { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Return the segment Insertion index from position, simulate the list was completed
        ///
        /// </summary>
        /// <param name="position">position</param>
        /// <returns>Segment Insertion index</returns>
        int GetSegmentInsertionIndexFromPosition(
            System.Collections.Generic.IList<IPresenterItemSegment> segmentList,
            long position
        );

		/// <summary>AddSegment</summary>
		/// <param name="piSegment">IPresenterItemSegment</param>
		void AddSegment( IPresenterItemSegment piSegment );

		/// <summary>RemoveSegment</summary>
		/// <param name="piSegment">IPresenterItemSegment</param>
		void RemoveSegment( IPresenterItemSegment piSegment );

        /// <summary>
        /// Adds a device track to the scene from the given video media and its properties.
        /// </summary>
        void AddDeviceTrack( Uri videoMedia, MediaProperties videoMediaProperties );

        /// <summary>
        /// Same as the other overload, but takes media information instead of a Uri.
        /// </summary>
        void AddDeviceTrack( IMediaInfo mediaInfo, MediaProperties videoMediaProperties );

        /// <summary>
        /// Removes the device track that uses this video media.
        /// </summary>
        void RemoveDeviceTrack( Uri videoMedia );

        /// <summary>
        /// Removes the device track that uses this media information.
        /// </summary>
        void RemoveDeviceTrack( IMediaInfo mediaInfo );

        /// <summary>
        /// Updates the duration of the track that uses this video media; sizeOffset is given along
        /// with the duration.
        /// </summary>
        void UpdateDeviceTrackDuration( Uri videoMedia, long duration, long sizeOffset );

		/// <summary>GetThumbnail</summary>
		/// <param name="viewIndex">ViewIndex</param>
		/// <returns>Path to image media</returns>
		string GetThumbnail( int viewIndex );

		/// <summary>Attach a media file to the Presenter item with a semantics
		/// that indicates how and when to use it. Different from the other version
		/// in the sense that here no shared media available, need to be more
		/// specific.
		/// </summary>
		/// <param name="viewIndex">Index of the view to set</param>
		/// <param name="imageMedia">Media source</param>
		void SetThumbnail( int viewIndex, Uri imageMedia );

		/// <summary>
		/// Resets the thumbnail so no media
		/// </summary>
		/// <param name="viewIndex">Index of the view to set</param>
		void ResetThumbnail( int viewIndex );

		/// <summary>
		/// Resets the all thumbnails so no media
		/// </summary>
		void ResetAllThumbnails( );

		/// <summary>
		/// Connects the drawing document's data source manager
		/// </summary>
		/// <param name="drawingDocument">Drawing document</param>
		void ConnectDataSourceManager( IDocument drawingDocument );

		/// <summary>
		/// Connects the drawing document's image resource manager
		/// </summary>
		/// <param name="drawingDocument">Drawing document</param>
		void ConnectImageResourceManager( IDocument drawingDocument );

		#endregion Methods

		/// <summary>TRUE if scene has its default name</summary>
		bool HasDefaultName { get; }
	}
}
