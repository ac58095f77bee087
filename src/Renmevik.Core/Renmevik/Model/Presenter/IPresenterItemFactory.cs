/*
 * Declares the factory for temporary matches, scenes, segments and collections, for smart
 * playlists built over search results, and for storyboards and single-scene documents. Most
 * creators take bCreateExtension, which decides whether an extension is created for the new item;
 * PresenterItemExtensionFactory is the settable source of those extensions. The factory also loads
 * and saves matches through serialization files and clones a match.
 */
using System;
using System.Collections.Generic;
using Renmevik.Library.Base;

namespace Renmevik.Model.Presenter
{
	/// <summary>PresenterItem Factory interface</summary>
    public interface IPresenterItemFactory
    {
        #region Creation accessors

        /// <summary>
        /// Each item kind gets a pair of settable delegates. One maps an item to a default name
        /// string, and the other maps an item to a bool test of its name. Because they are
        /// properties, callers can swap the naming rules at run time.
        /// </summary>
        System.Func<IPresenterItemMatch, string> DefaultNameSetterForPIMatch { get; set; }
        System.Func<IPresenterItemMatch, bool> DefaultNameCheckerForPIMatch { get; set; }
        System.Func<IPresenterItemScene, string> DefaultNameSetterForPIScene { get; set; }
        System.Func<IPresenterItemScene, bool> DefaultNameCheckerForPIScene { get; set; }
        System.Func<IPresenterItemSegment, string> DefaultNameSetterForPISegment { get; set; }
        System.Func<IPresenterItemSegment, bool> DefaultNameCheckerForPISegment { get; set; }
		/// <summary>
		/// The overloads add detail step by step: first a creation date, then one collection id,
		/// then several collection ids as an IEnumerable. DateTimeOffset keeps the UTC offset
		/// together with the time.
		/// </summary>
		IPresenterItemMatch CreateTempMatch( bool bCreateExtension );
		IPresenterItemMatch CreateTempMatch( bool bCreateExtension, DateTimeOffset createdDate );
        IPresenterItemMatch CreateTempMatch(
            bool bCreateExtension,
			DateTimeOffset createdDate,
			long collectionId
		);
		IPresenterItemMatch CreateTempMatch(
			bool bCreateExtension,
			DateTimeOffset createdDate,
			IEnumerable<long> collectionIds
		);

		/// <summary>
		/// Scene and segment creation take only the extension flag; a collection also needs its
		/// name.
		/// </summary>
		IPresenterItemScene CreateTempScene( bool bCreateExtension );
		IPresenterItemSegment CreateTempSegment( bool bCreateExtension );
		IPresenterItemCollection CreateTempCollection(
			bool bCreateExtension,
			string collectionName
		);

		/// <summary>
		/// This page-based form describes the result set by its total item count, a start index and
		/// the number of items per page. The overloads further down take an already fetched first
		/// page instead.
		/// </summary>
		ISmartPlaylist CreateSegmentSmartPlaylist(
			SearchContext searchContext,
			int totalItemsCount,
			int contentStartIndex,
			int itemsPerpage,
			bool bCreateExtension
		);

		ISmartPlaylist CreateMatchSmartPlaylist(
			SearchContext searchContext,
			int totalItemsCount,
			int contentStartIndex,
			int itemsPerpage,
			bool bCreateExtension
		);

		/// <summary>
		/// This form takes the segment search results already fetched for the first page together
		/// with the total count, so it needs no paging arguments.
		/// </summary>
		ISmartPlaylist CreateSegmentSmartPlaylist(
			SearchContext searchContext,
			int totalItemsCount,
			SegmentSearchInfo[] firstPageSegmentList,
			bool bCreateExtension
		);

		ISmartPlaylist CreateMatchSmartPlaylist(
			SearchContext searchContext,
			int totalItemsCount,
            MatchBasic[] firstPageVideoList,
			bool bCreateExtension
		);

		/// <summary>
		/// The storyboard is built around a given match passed as container, which fits the
		/// IsContainerForStoryboard flag on IPresenterItemMatch. CreateDirectStoryboard below takes
		/// no container.
		/// </summary>
		IStoryboard CreateStoryboard(
			IPresenterItemMatch container,
			bool bCreateExtension
		);

		IDirectStoryboard CreateDirectStoryboard( bool bCreateExtension );

		#endregion Creation accessors

		#region PresenterItem extension factory

		/// <summary>Set the PresenterItemExtension Factory</summary>
		IPresenterItemExtensionFactory PresenterItemExtensionFactory { get; set; }

		#endregion PresenterItem extension factory

		#region Serialization / Unserialization

		/// <summary>
		/// LoadMatch
		/// </summary>
		/// <param name="serializationFile">The path to open the serialized match</param>
		/// <param name="bCreateExtension">If an extension shuld be created</param>
		/// <returns></returns>
        IPresenterItemMatch LoadMatch( string serializationFile, bool bCreateExtension );

		/// <summary>
		/// SaveMatch
		/// </summary>
		/// <param name="document">The Document</param>
		/// <param name="serializationFile">The path to save the serialized match</param>
		void SaveMatch( IPresenterItemMatch document,string serializationFile);

		#endregion Serialization / Unserialization

		#region Cloning

        /// <summary>
        /// Returns a typed IPresenterItemMatch. The suffix separates it from ICloneable.Clone,
        /// which every presenter item also has.
        /// </summary>
        IPresenterItemMatch CloneMatch_NoGlobalCache( IPresenterItemMatch presenterItemMatch );

		#endregion Cloning

		#region Logic helpers

        /// <summary>Create a valid segment</summary>
        IPresenterItemSegment CreateSegment(
            IPresenterItemScene scene,
            long cueIn,
            long cueOut,
            string name
        );

        /// <summary>
        /// Create a single scene document. Convenient for easier manipulation
        /// </summary>
        IPresenterItemMatch CreateSingleSceneDocument( );

        /// <summary>
        /// Create a single scene document with a collection Id
        /// </summary>
        IPresenterItemMatch CreateSingleSceneDocument( long collectionId );

        /// <summary>
        /// Create a single scene document with a collection Id
        /// </summary>
        IPresenterItemMatch CreateSingleSceneDocument(
            DateTimeOffset createdDate, long collectionId
        );

		#endregion Logic helpers
	}
}
