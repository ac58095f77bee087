/*
 * Describes a playlist section that is also a presenter item section and owns multi-view drawing
 * documents. It points back to its smart playlist and its scene, and exposes its sectors as a
 * read-only observable collection, so listeners see changes but cannot edit the list through it.
 */
using System;
using Renmevik.Library.Base;
using Renmevik.Model.Drawing;

namespace Renmevik.Model.Presenter
{
    public interface IPlaylistSection
        : IPresenterItem
        , ICloneable
        , IPresenterItemState
        , System.ComponentModel.INotifyPropertyChanged
        , IPresenterItemSection
        , IMultiViewDrawingDocumentOwner
    {
        /// <summary>
        /// Parent Playlist
        /// </summary>
        ISmartPlaylist ParentPlaylist { get; }

        /// <summary>
        /// PlaylistSectorList
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyObservableCollection<
            IPlaylistSector
        > PlaylistSectorList { get; }


        /// <summary>
        /// Scene
        /// </summary>
        IPresenterItemScene Scene { get; }
    }
}
