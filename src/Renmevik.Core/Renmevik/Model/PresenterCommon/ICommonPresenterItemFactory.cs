/*
 * Declares a presenter-item factory whose methods build a typed item from a content reference, a
 * content record or a typed basic record, or build an empty item with no source. Every method
 * takes the bCreateExtension flag.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;

namespace Renmevik.Model.PresenterCommon
{
	public interface ICommonPresenterItemFactory : IPresenterItemFactory
	{
		IPresenterItem CreatePresenterItem(DCPReference contentReference, bool bCreateExtension);

		/// <summary>
		/// Same as the previous overload, with an extra untyped itemContext object passed through.
		/// </summary>
		IPresenterItem CreatePresenterItem(DCPReference contentReference, bool bCreateExtension, object itemContext);

		IPresenterItem CreatePresenterItem(ContentBase contentBase, bool bCreateExtension);

		IPresenterItemChannel CreateChannel(ChannelBasic channelBasic, bool bCreateExtension);

		IPresenterItemCollection CreateCollection(CollectionBasic collectionBasic, bool bCreateExtension);

		IPresenterItemMatch CreateMatch(MatchBasic matchBasic, bool bCreateExtension);

		/// <summary>
		/// Takes an extended match record in addition to the basic one.
		/// </summary>
		IPresenterItemMatch CreateMatch(MatchBasic matchBasic, MatchExtended matchExtended, bool bCreateExtension);
		
		/// <summary>
		/// Scenes and segments take a poolId here, where the cache interface's matching methods
		/// take a channelId.
		/// </summary>
		IPresenterItemScene CreateScene(SceneBasic sceneBasic, long poolId, long collectionId, long matchId, bool bCreateExtension);

		IPresenterItemSegment CreateSegment(SegmentBasic segmentBasic, long poolId, long collectionId, bool bCreateExtension);
		
		/// <summary>
		/// These parameterless overloads create items with no source record, one for each item
		/// type.
		/// </summary>
		IPresenterItemChannel CreateChannel(bool bCreateExtension);
		
		IPresenterItemCollection CreateCollection(bool bCreateExtension);
		
		IPresenterItemMatch CreateMatch(bool bCreateExtension);
		
		IPresenterItemScene CreateScene(bool bCreateExtension);
		
		IPresenterItemSegment CreateSegment(bool bCreateExtension);
	}
}
