/*
 * Declares the callback signatures for loading and retrieving matches and for bulk operations on
 * match lists. Load and retrieval callbacks pass the caller's userState back with the match, and
 * their error variants add the exception. Query callbacks carry a QueryToken, so a handler can tie
 * each result to the query that produced it.
 */
using System;
using Renmevik.Library.Web;
using System.Collections.Generic;
using Renmevik.Model.Session;

namespace Renmevik.Model.Presenter
{
	/// <summary>
	/// Retrieval and load each have their own pair of finished and error signatures, so a handler
	/// for one cannot be wired to the other by mistake.
	/// </summary>
	public delegate void MatchDataRetrieverErrorHandler(IPresenterItemMatch piMatch, object userState, Exception exception);
	public delegate void MatchDataRetrieverFinishedHandler(IPresenterItemMatch piMatch, object userState);
	public delegate void MatchLoadErrorHandler(IPresenterItemMatch piMatch, object userState, Exception exception);
	public delegate void MatchLoadedHandler(IPresenterItemMatch piMatch, object userState);

	/// <summary>
	/// The scene-list pair reports a whole batch of scenes at once instead of one scene per call.
	/// </summary>
	public delegate void SceneListLoadErrorHandler(List<IPresenterItemScene> piSceneList, object userState, Exception exception);
	public delegate void SceneListLoadedHandler(List<IPresenterItemScene> piSceneList, object userState);

	public delegate void PresenterItemMatchAddedHandler(IPresenterItemMatch presenterItemMatch);
	public delegate void PresenterItemMatchRemovedHandler(IPresenterItemMatch presenterItemMatch, int index);
	public delegate void PresenterItemMatchMovedToHandler(IPresenterItemMatch presenterItemMatch, IPresenterItemCollection fromCollection, IPresenterItemCollection toCollection);
	public delegate void PresenterItemMatchRetrievedHandler(IPresenterItemMatch presenterItemMatch, QueryToken queryToken);
	/// <summary>
	/// The total count is a long, separate from the list, so paging can size itself before the
	/// items arrive.
	/// </summary>
	public delegate void PresenterItemMatchTotalCountRetrievedHandler(long presenterItemMatchTotalCount, QueryToken queryToken);
	public delegate void PresenterItemMatchListRetrievedHandler(IEnumerable<IPresenterItemMatch> presenterItemMatchList, QueryToken queryToken);
	/// <summary>
	/// Two lists let a single callback report a partial bulk delete: the matches removed and the
	/// ones left in place.
	/// </summary>
	public delegate void PresenterItemMatchListDeletedHandler(IEnumerable<IPresenterItemMatch> deletedMatchlist, IEnumerable<IPresenterItemMatch> notDeletedMatchlist, QueryToken queryToken);
	public delegate void PresenterItemMatchListRemovedHandler(IEnumerable<IPresenterItemMatch> removedMatchlist, IEnumerable<IPresenterItemMatch> orphanMatchlist, QueryToken queryToken);
	/// <summary>
	/// One bool covers both outcomes: movedNotCopied tells whether the matches were moved or
	/// copied.
	/// </summary>
	public delegate void PresenterItemMatchListMovedHandler(IEnumerable<IPresenterItemMatch> movedMatchlist, bool movedNotCopied, QueryToken queryToken);
	/// <summary>
	/// The promoted flag gives the direction that was applied to every match in the list.
	/// </summary>
	public delegate void PresenterItemMatchListPromotedHandler(IEnumerable<IPresenterItemMatch> promotedMatchlist, bool promoted, QueryToken queryToken);
	/// <summary>
	/// Only the number of modified matches is returned, not the matches themselves.
	/// </summary>
	public delegate void PresenterItemMatchListKeywordUpdatedHandler(int numberOfMatchModified, QueryToken queryToken);
}
