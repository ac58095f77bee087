using System;
using System.Collections.Generic;
using Renmevik.Library.Web;
using Renmevik.Model.Session;

namespace Renmevik.Model.Presenter
{	
	/// <summary>
	/// Specifies the type of a segment
	/// </summary>
	public enum SegmentTypeEnum
	{
		/// <summary>
		/// The type is not set yet
		/// </summary>
		None = -1,

		/// <summary>
		/// Type Normal
		/// </summary>
		Normal,

		/// <summary>
		/// Type annotation
		/// </summary>
		Annotation,
	}

	/// <summary>
	/// List and total count arrive separately and may be handled in either order.
	/// </summary>
	public delegate void PresenterItemSegmentListRetrievedHandler(IEnumerable<IPresenterItemSegment> presenterItemSegmentList, QueryToken queryToken);
	public delegate void PresenterItemSegmentTotalCountRetrievedHandler(long presenterItemSegmentTotalCount, QueryToken queryToken);

	/// <summary>
	/// The sender lets a listener tell which retriever the keyword results came from.
	/// </summary>
	public delegate void SegmentsKeywordListRetrievedHandler(IPresenterItemSegmentListDataRetriever sender, KeywordListWithId[] segmentKeywordsWithIds);
	public delegate void SegmentsKeywordListRetrieverErrorHandler(IPresenterItemSegmentListDataRetriever sender, Exception ex);
}
