/*
 * Declares the organizer's session state as read-only properties that raise PropertyChanged. It
 * holds permission flags for managing content, deleting matches from the pool, defining keywords,
 * sharing context, browsing collections, and removing or promoting matches in a collection. It
 * also flags whether a collection context is active and whether the edition context is ready. The
 * current collection and channel each have a name and a web URL, with a flag telling whether that
 * name has been retrieved.
 */
using Renmevik.Model.Presenter;
using System.ComponentModel;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// ViewModel dedicated to hold the session related properties of the organizer.
    /// </summary>
    public interface IOrganizerSessionViewModel : INotifyPropertyChanged
    {
        // Properties
        bool CanManageContent { get; }
        bool CanDeleteMatchFromPool { get; }
        bool CanDefineKeywordInPool { get; }
        bool CanShareContentContext { get; }
        bool CanBrowseCollection { get; }
        bool CanRemoveMatchFromCollection { get; }
        bool CanPromoteMatchInCollection { get; }

        bool IsInCollectionContext { get; }

        bool IsCollectionNameRetrieved { get; }
        string CurrentCollectionName { get; }
        string CurrentCollectionWebUrl { get; }

        bool IsChannelNameRetrieved { get; }
        string CurrentChannelName { get; }
        string CurrentChannelWebUrl { get; }

        bool IsEditionContextReady { get; }

        // Methods
        void InitPresenterContext(IPresenterContext presenterContext);
    }
}
