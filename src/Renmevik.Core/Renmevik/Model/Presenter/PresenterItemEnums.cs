using System;
using System.Collections.Generic;
using System.ComponentModel;

using Renmevik.Model.Session;
using Renmevik.Library.Base;
using Renmevik.Library.Web;

namespace Renmevik.Model.Presenter
{    
	/// <summary>
	/// This enum defines the bitwise properties that can be updating or are to be updated for a presenter item, i.e. 
	/// the properties are updated asynchronously or will require an update later, e.g. through an QueryPresenterItemUpdater object. 
	/// It is recommended to synchronize the update behavior of the IPresenterItem objects through the use of the UpdatingData state.
	/// </summary>
	[Flags]
	public enum PresenterItemPropertyEnum
	{
		None = 0,
		/// <summary>
		/// Each value takes its own bit so several properties can be marked as updating together,
		/// e.g. Name | CueIn = 9.
		/// </summary>
		Name = 1 << 0,
		Description = 1 << 1,
		KeywordList = 1 << 2,
		CueIn = 1 << 3,
		CueOut = 1 << 4,
		TotalViewCount = 1 << 5,
		DrawingDocument = 1 << 6,
		Color = 1 << 7,
		Thumbnail = 1 << 8,
		
		/// <summary>
		/// Bits 9 to 11 are unused; match-specific flags begin at bit 12.
		/// </summary>
		MatchCustomOrderIndex = 1 << 12,
		MatchIsPromoted = 1 << 13,
		MatchIsFavorite = 1 << 14,
		IsPromoted = MatchIsPromoted, IsFavorite = MatchIsFavorite,
		/// <summary>
		/// MatchAll is a bit of its own and not an OR of the match bits above, so testing for a
		/// single match bit does not match it.
		/// </summary>
		MatchAll = 1 << 15,     //< Convenient union of all properties defined for a match. For instance, the LoadPresenterItemMatchPropertiesCommand relies on it
		MatchAddScene = 1 << 16,
		MatchAddSegment = 1 << 17,
		TaggingTemplateAll = 1 << 18,		
		TagginPanel = 1 << 19,
		MatchInEditMode = 1 << 20,
		// The match's media (046), made local (041's multi-document importer).
		Media = 1 << 21, MediaLocal = Media,
		/// <summary>
		/// Every property an item has (the match-specific ones aside).
		/// </summary>
		All = Name | Description | KeywordList | CueIn | CueOut | TotalViewCount | DrawingDocument | Color | Thumbnail
	}

	/// <summary>
	/// Specifies the data of a presenter item that is to be invalidated
	/// </summary>
	[Flags]
	public enum PresenterItemInvalidateEnum
	{
		None = 0,
		/// <summary>
		/// Flags, so one call can invalidate several kinds of cached data together.
		/// </summary>
		UserDependentData = 1 << 0,
		MatchKeywordList = 1 << 1,
		SceneKeywordList = 1 << 2,
		SegmentKeywordList = 1 << 3,
		AudioCommentList = 1 << 4
	}

	/// <summary>
	/// The state of a presenter item job
	/// </summary>
	public enum PresenterItemJobState
	{
		Undefined,
		Pending,
		Running,
		Paused,
		Cancelled,
		Completed,
		Error
	}

	/// <summary>
	/// The type of a presenter item job
	/// </summary>
	public enum PresenterItemJobType
	{
		Undefined,
		SynchronizationMediaDownload,
		SynchronizationMediaDelete,
		SynchronizationLocalCreate,
		SynchronizationRemoteCreate,
		SynchronizationLocalUpdate,
		SynchronizationRemoteUpdate,
		SynchronizationLocalDelete,
		SynchronizationRemoteDelete,
		Export,
		Import
	}

	/// <summary>
	/// Removed and moved handlers pass positions because the item may no longer be in the list when
	/// the handler runs.
	/// </summary>
	public delegate void PresenterItemAddedHandler(IPresenterItem presenterItem);
	public delegate void PresenterItemRemovedHandler(IPresenterItem presenterItem, int index);
	public delegate void PresenterItemMovedHandler(IPresenterItem presenterItem, int oldIndex, int newIndex);

	public delegate void SectionViewPropertyChangedHandler(IPresenterItemSection sender, int viewIndex, string propertyName);
	public delegate void SectorViewPropertyChangedHandler(IPresenterItemSector sender, int viewIndex, string propertyName);

	/// <summary>
	/// Retrieval callbacks carry the QueryToken handed to the query so each reply can be matched to
	/// the request that caused it.
	/// </summary>
	public delegate void PresenterItemCollectionListRetrievedHandler(IEnumerable<IPresenterItemCollection> presenterItemCollectionList, QueryToken queryToken);
}
