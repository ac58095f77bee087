/*
 * Declares the view-model contracts a presenter item carries. A common base holds the wrapped
 * model item, its forwarded present commands, the layout and the display flags, and each derived
 * interface adds the typed model item for one item kind. Sectors add duration and annotatability,
 * segments extend sectors and can reach their parent match, and matches add their favorite,
 * download, edit and delete rights along with the favorite actions. The presenter's commands
 * accept either a model item or one of these view models as their parameter.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Presenter
{
    /// <summary>
    /// View model aggregated as the Extension of a presenter item (see PresenterItemViewModelFactory).
    /// </summary>
    public interface IPresenterItemViewModel : IAggregatedObject, INotifyPropertyChanged, ISystemUIHandlerClient
    {
        /// <summary>
        /// The wrapped model item. PresenterViewModel.ToPresenterItem unwraps command parameters
        /// through this property, so a command can be given either the item or its view model.
        /// </summary>
        IPresenterItem PresenterItem { get; }
        DCPReference PresentContentReference { get; }
        /// <summary>
        /// Forwarded commands. PresenterViewModel binds PresentCommand and PresentAndPlayCommand
        /// globally and accepts a view model as their parameter.
        /// </summary>
        ICommand PresentCommandForward { get; }
        ICommand PresentAndPlayCommandForward { get; }
        ObservableCollection<ICommand> CommandForwardList { get; }
        /// <summary>
        /// PresenterItemLayoutEnum is a flags enum whose only non-zero bit is
        /// NameRightThumbnailFlag.
        /// </summary>
        PresenterItemLayoutEnum PresenterItemLayout { get; set; }
        bool ShowNameRightThumbnail { get; }
        bool IsSelected { get; set; }
        bool IsEditable { get; set; }
        bool IsCurrent { get; set; }
        bool IsCurrent1 { get; set; }
        bool IsCurrent2 { get; set; }
        bool IsHighlighted { get; set; }
        bool IsAutoHighlighted { get; set; }
        bool IsExpanded { get; set; }
        bool ShowExtendedInfo { get; set; }
        bool HasAudioComment { get; }
        bool HasDescription { get; }
        int ExpandedChildrenCount { get; set; }
    }

    public interface IPresenterItemChannelViewModel : IPresenterItemViewModel
    {
        IPresenterItemChannel Channel { get; }
    }

    public interface IPresenterItemCollectionViewModel : IPresenterItemViewModel
    {
        IPresenterItemCollection Collection { get; }
    }

    public interface IPresenterItemMatchViewModel : IPresenterItemViewModel
    {
        IPresenterItemMatch Match { get; }
        bool CanAddMatchFavorite { get; }
        bool CanRemoveMatchFavorite { get; }
        bool CanDownloadMatch { get; }
        bool CanEditMatch { get; }
        bool CanDeleteMatch { get; }
        void AddMatchFavorite();
        void RemoveMatchFavorite();
    }

    public interface IPresenterItemSceneViewModel : IPresenterItemViewModel
    {
        IPresenterItemScene Scene { get; }
    }

    /// <summary>
    /// View model of a sector (a segment or a playlist sector).
    /// </summary>
    public interface IPresenterItemSectorViewModel : IPresenterItemViewModel
    {
        IPresenterItemSector Sector { get; }
        bool IsDurationNotZero { get; }
        bool IsAnnotatable { get; }
    }

    public interface IPresenterItemSegmentViewModel : IPresenterItemSectorViewModel
    {
        IPresenterItemSegment Segment { get; }
        /// <summary>
        /// On the model side, PresenterViewModel reaches the same match through the segment's
        /// ParentScene.ParentMatch.
        /// </summary>
        IPresenterItemMatch GetParentMatch();
    }

    public interface IPresenterItemSmartPlaylistViewModel : IPresenterItemViewModel
    {
        ISmartPlaylist SmartPlaylist { get; }
    }

    public interface IPresenterItemPlaylistSectionVievModel : IPresenterItemViewModel
    {
        IPlaylistSection PlaylistSection { get; }
    }

    public interface IPresenterItemPlaylistSectorVievModel : IPresenterItemSectorViewModel
    {
        IPlaylistSector PlaylistSector { get; }
    }
}
