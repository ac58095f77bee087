/*
 * Declares a global cache manager that exposes a presenter-data cache, together with that cache's
 * contract. The cache turns lists of basic records into typed presenter items, and it also has
 * notification methods for item adds, removals, updates, moves and property updates, and for a
 * match moving between collections.
 */
using System.Collections.Generic;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;

namespace Renmevik.Model.PresenterCommon
{
	public interface ICommonGlobalCacheManager : IGlobalCacheManager
	{		
		ICommonPresenterDataGlobalCache CommonPresenterDataGlobalCache { get; }
	}

	public interface ICommonPresenterDataGlobalCache : IPresenterDataGlobalCache
	{
		IPresenterItem UpdateOrCreatePresenterItem(ContentBase contentBase);
		
		IEnumerable<IPresenterItemMatch> UpdateOrCreatePresenterItemMatchList(IEnumerable<MatchBasic> matchBasicList);
		
		IEnumerable<IPresenterItemTaggingTemplate> UpdateOrCreatePresenterItemTaggingTemplateList(IEnumerable<TaggingTemplateBasic> templateBasicList);
		
		IEnumerable<IPresenterItemCollection> UpdateOrCreatePresenterItemCollectionList(IEnumerable<CollectionBasic> collectionBasicList);
		
		/// <summary>
		/// The channel, collection and match ids are passed once per call, so one set of ids
		/// applies to the whole scene list.
		/// </summary>
		IEnumerable<IPresenterItemScene> UpdateOrCreatePresenterItemSceneList(IEnumerable<SceneBasic> sceneBasicList, long channelId, long collectionId, long matchId);
		
		/// <summary>
		/// This overload takes search results and only a channel id; the next one takes basic
		/// segment records plus a collection id.
		/// </summary>
		IEnumerable<IPresenterItemSegment> UpdateOrCreatePresenterItemSegmentList(IEnumerable<SegmentSearchInfo> segmentSearchInfoList, long channelId);
		
		IEnumerable<IPresenterItemSegment> UpdateOrCreatePresenterItemSegmentList(IEnumerable<SegmentBasic> segmentBasicList, long channelId, long collectionId);
				
		void NotifyPresenterItemAdded(IPresenterItem presenterItem);
		
		/// <summary>
		/// Unlike the add and update notifications, removal carries the item's position as well as
		/// the item.
		/// </summary>
		void NotifyPresenterItemRemoved(IPresenterItem presenterItem, int index);
		
		void NotifyPresenterItemUpdated(IPresenterItem presenterItem);
		
		void NotifyPresenterItemMoved(IPresenterItem presenterItem, int oldIndex, int newIndex);
		
		/// <summary>
		/// Reports the names of the changed properties together with an exception argument in a
		/// single notification.
		/// </summary>
		void NotifyPresenterItemPropertiesUpdated(IPresenterItem presenterItem, System.Exception exception, string[] updatedPropeties);
		
		/// <summary>
		/// Names both the source and the target collection, so one notification describes the whole
		/// move.
		/// </summary>
		void NotifyPresenterItemMatchMovedTo(IPresenterItemMatch presenterItemMatch, IPresenterItemCollection fromCollection, IPresenterItemCollection toCollection);
	}
}
