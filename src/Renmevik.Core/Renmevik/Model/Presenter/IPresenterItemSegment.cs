using System;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.Model.Drawing;

namespace Renmevik.Model.Presenter
{
	/// <summary>PresenterItemSegment</summary>
	public interface IPresenterItemSegment
		: IPresenterItem
		, ICloneable
		, IPresenterItemState
		, System.ComponentModel.INotifyPropertyChanged
		, IPresenterItemKeyword
		, IPresenterItemSector
		, IMultiViewDrawingDocumentOwner
		, IPresenterItemPersist
	{
        #region Properties

        /// <summary>
        /// The reference Identifier, for global drawing data source reference
        /// </summary>
        int ReferenceId { get; }

        /// <summary>
        /// Reference to the parent scene
        /// </summary>
        IPresenterItemScene ParentScene { get; }

        /// <summary>
        /// Type
        /// </summary>
        SegmentTypeEnum SegmentType { get; set; }

        /// <summary>
        /// True if NormalSegment
        /// </summary>
        bool IsNormalSegment { get; }

        /// <summary>
        /// True if AnnotationSegment
        /// </summary>
        bool IsAnnotationSegment { get; }

        /// <summary>Total ViewCount</summary>
        int TotalViewCount { get; }

        #endregion

        #region Methods

        /// <summary>Increment view count</summary>
        void IncrementTotalViewCount( bool updateDB );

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

		/// <summary>SetDrawingImage</summary>
		/// <param name="viewIndex">ViewIndex</param>
		/// <param name="imageMedia">Media source</param>
		void SetDrawingImage( int viewIndex, Uri imageMedia );

		/// <summary>
		/// Resets the thumbnail so no media
		/// </summary>
		/// <param name="viewIndex">Index of the view to set</param>
		void ResetThumbnail( int viewIndex );

		/// <summary>ResetAllThumbnails</summary>
		void ResetAllThumbnails( );

		/// <summary>ResetDrawingImage</summary>
		/// <param name="viewIndex">Index of the view to set</param>
		void ResetDrawingImage( int viewIndex );

		/// <summary>ResetAllDrawingImages</summary>
		void ResetAllDrawingImages( );

		/// <summary>GetDrawingImage</summary>
		/// <param name="viewIndex">ViewIndex</param>
		/// <returns>Path to image media</returns>
		string GetDrawingImage( int viewIndex );
		#endregion Methods

		#region Interface properties

		/// <summary>TRUE if segment has default name</summary>
		bool HasDefaultName { get; }

		#endregion Interface properties

		#region Colored tag

		/// <summary>
		/// Color of segment. Set to ColorTag.None to remove the color.
		/// </summary>
		ColorTag Color { get; set; }

		/// <summary>
		/// Resets the color.
		/// </summary>
		void ResetColor( );

		/// <summary>
		/// Checks if the color is set.
		/// </summary>
		/// <value><c>True</c> if has color; otherwise, <c>False</c>.</value>
		bool HasColor { get; }
		#endregion Colored tag
	}
}
