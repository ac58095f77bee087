/*
 * Describes a playlist document built from sections that can be extended at its front or its end.
 * A caller checks IsGrowable or CanGrow before calling GrowAsync, then waits for either Grown with
 * the added sections or GrowFailed. ItemsPerPage is the only settable member. TotalItemsCount and
 * AllItemsRetrieved report how much of the result is loaded.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

using Renmevik.Library.Base;
using Renmevik.Model.Drawing;
using Renmevik.Model.Session;

namespace Renmevik.Model.Presenter
{		
	/// <summary>
	/// newSections holds only the sections that one grow added, and growPosition tells which end of
	/// the list they joined.
	/// </summary>
	public delegate void PlaylistGrownHandler(ISmartPlaylist playlist, List<IPlaylistSection> newSections, PlaylistGrowPosition growPosition);
	public delegate void PlaylistGrowFailedHandler(ISmartPlaylist playlist);
	
	/// <summary>
	/// Invalid is the zero value, so an unset position names neither end of the list.
	/// </summary>
	public enum PlaylistGrowPosition
	{
		Invalid,
		FrontOfList,
		EndOfList
	}
	
	/// <summary>
	/// Specifies a target for a playlist
	/// </summary>
	public interface ISmartPlaylist : IPresenterItemDocument, INotifyPropertyChanged
	{
		ReadOnlyObservableCollection<IPlaylistSection> PlaylistSectionList { get; }
		SearchContext SearchContext { get; }
		LocationContext LocationContext { get; }		
		bool DocumentIsTarget { get; }
		int TotalItemsCount { get; }
		long ItemsPerPage { get; set; }
		bool AllItemsRetrieved { get; }

		event PlaylistGrownHandler Grown;
		event PlaylistGrowFailedHandler GrowFailed;

		bool IsGrowable { get; }
		bool CanGrow(PlaylistGrowPosition growPosition);
		void GrowAsync(PlaylistGrowPosition growPosition);
		/// <summary>
		/// The flag decides whether missing scene info is fetched while the given items are added
		/// at the chosen end.
		/// </summary>
		void GrowAndRetrieveMissingSceneInfosAsync(List<IPresenterItem> presenterItems, PlaylistGrowPosition growPosition, bool retrieveMissingSceneInfos);
		void GrowAsyncForTesting(List<IPresenterItem> newSectors);

		/// <summary>
		/// These lookups map an item or a content reference back to the sector that holds it.
		/// </summary>
		IPlaylistSector FindPlaylistSectorFromPresenterItem(IPresenterItem presenterItem);
		IPlaylistSector FindPlaylistSectorFromContentReference(DCPReference contentReference);
		IPlaylistSector FindPlaylistSectorFromWrappedContentReference(DCPReference contentReference);
	}
}
