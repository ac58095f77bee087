/*
 * Describes a playlist sector that points to its parent section and to the presenter item it
 * wraps. IndexInParentPlaylist is the only member here with a setter, so the sector stores its own
 * position and code outside it can rewrite that position.
 */
using System;
using Renmevik.Library.Base;
using Renmevik.Model.Drawing;

namespace Renmevik.Model.Presenter
{
    public interface IPlaylistSector
        : IPresenterItem
        , ICloneable
        , IPresenterItemState
        , System.ComponentModel.INotifyPropertyChanged
        , IPresenterItemSector
        , IMultiViewDrawingDocumentOwner
    {
        /// <summary>
        /// Parent playlist section
        /// </summary>
        IPlaylistSection ParentPlaylistSection { get; }

        /// <summary>
        /// PresenterItem
        /// </summary>
        IPresenterItem PresenterItem { get; }

        /// <summary>
        /// IndexInParentPlaylist
        /// </summary>
        int IndexInParentPlaylist { get; set; }
    }
}
