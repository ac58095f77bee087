/*
 * Declares the remote's main view model. It extends the organizer base with navigation, playlist,
 * favorite and session view models. OrganizerMode selects the browsing, navigation, playlist or
 * favorite mode, and there is one boolean per mode. Modes are changed through EnterOrganizerMode
 * and its Can check, or through the default and init entries. Layouts switch between large and
 * small, and one method also enters editing mode first. Contexts can be reset, created and loaded
 * back.
 */
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using System.Windows.Input;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Main ViewModel of the remote.
    /// </summary>
    public interface IRemoteOrganizerViewModel : IOrganizerViewModelBase, IMainViewModel
    {
        // Commands
        ICommand LeaveCollectionContextCommand { get; }
        ICommand EnterOrganizerModeCommand { get; }

        // Properties
        bool SearchInContext { get; set; }
        INavigationViewModel NavigationViewModel { get; }
        IPlaylistListViewModel PlaylistListViewModel { get; }
        IPresenterItemMatchListerViewModel FavoritePresenterItemMatchViewModel { get; }
        IOrganizerSessionViewModel OrganizerSessionViewModel { get; }

        IShareItem NavigationContextShareItem { get; }

        OrganizerModeEnum OrganizerMode { get; }
        bool IsOrganizerModeBrowsing { get; }
        bool IsOrganizerModeNavigation { get; }
        bool IsOrganizerModePlaylist { get; }
        bool IsOrganizerModeFavorite { get; }

        bool IsOrganizerModuleLayoutSmall { get; }
        bool IsOrganizerModuleLayoutLarge { get; }

        bool CanLeaveCollectionContext { get; }
        bool CanEnterEditingMode { get; }
        bool IsFrozen { get; }

        // Header management
        bool ShowOrganizerHeader { get; }
        string OrganizerHeaderTitle { get; }

        // Organizer mode
        OrganizerModeEnum GetInitOrganizerMode();
        void EnterOrganizerMode(OrganizerModeEnum organizerMode);
        bool CanEnterOrganizerMode(OrganizerModeEnum organizerMode);
        void EnterDefaultOrganizerMode();
        void EnterInitOrganizerMode();

        // Layout
        void DisplayOrganizerModuleLayoutLarge();
        void EnterEditingModeAndDisplayOrganizerModuleLayoutLarge();
        /// <summary>
        /// Unlike the large-layout method, this one takes the DCPReference of an item to show.
        /// </summary>
        void DisplayOrganizerModuleLayoutSmall(DCPReference dcpReferenceToShow);

        // Leaving context
        void LeaveCollectionContext();

        // Context management
        void ResetBrowsingAndNavigationContexts();
        /// <summary>
        /// The returned IContentContext is the type that LoadContentContext and LoadBrowsingContext
        /// accept.
        /// </summary>
        IContentContext CreateContentContext();
        void LoadContentContext(IContentContext contentContext, bool organizerModuleLayoutLarge);
        /// <summary>
        /// This differs from LoadContentContext only by taking a channel id in addition.
        /// </summary>
        void LoadBrowsingContext(long channelId, IContentContext contentContext, bool organizerModuleLayoutLarge);        
    }
}
