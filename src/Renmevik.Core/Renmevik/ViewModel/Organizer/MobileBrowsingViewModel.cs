/*
 * Declares two view model contracts for the mobile organizer. IMobileBrowsingViewModel is a
 * browsing module with commands for entering managing and defining modes, item lister and counter
 * view models, and filter and navigation contexts. IMobileOrganizerViewModel holds the browsing,
 * navigation, playlist, search and session view models, and switches between organizer modes and
 * between small and large module layouts. Both extend INotifyPropertyChanged, so their bindable
 * state can signal changes.
 */
using System.ComponentModel;
using System.Windows.Input;
using Renmevik.Model.Presenter;
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    // ReSharper disable InconsistentNaming
    public interface IMobileBrowsingViewModel : IOrganizerModuleViewModel, IActivatableViewModel, IRefreshableViewModel, IServiceViewModel, IEditableViewModel, IManageDefineViewModel, INotifyPropertyChanged
    {
        #region Public properties
        ICommand EnterManagingModeCommand { get; }
        ICommand EnterDefiningModeCommand { get; }

        IPresenterItemListerViewModel PresenterItemListerViewModel { get; }
        IPresenterItemCounterViewModel PresenterItemCounterViewModel { get; }

        // Filtering properties
        FilterContext FilterContext { get; }
        
        // Navigation properties
        NavigationContext NavigationContext { get; }

        bool HasFilter { get; }

        bool CanEnterManagingModeCommand { get; }
        bool CanEnterDefiningModeCommand { get; }
        #endregion Public properties
    }

    /// <summary>
    /// Interface for the MobileOrganizerViewModel
    /// </summary>
    public interface IMobileOrganizerViewModel : IRefreshableViewModel, IServiceViewModel, IEditableViewModel, INotifyPropertyChanged
    {
        #region Public methods
        void Init(OrganizerInitParams organizerInitParams);

        /// <summary>
        /// The second overload also takes the organizer mode to use as default, besides the init
        /// parameters of the first.
        /// </summary>
        void Init(OrganizerInitParams organizerInitParams, OrganizerModeEnum defaultOrganizerMode);

        OrganizerModeEnum GetInitOrganizerMode();

        void EnterOrganizerMode(OrganizerModeEnum organizerMode);

        bool CanEnterOrganizerMode(OrganizerModeEnum organizerMode);

        void EnterDefaultOrganizerMode();

        void EnterInitOrganizerMode();

        void DisplayOrganizerModuleLayoutLarge();

        void EnterEditingModeAndDisplayOrganizerModuleLayoutLarge();

        /// <summary>
        /// The small layout is shown for the given DCPReference.
        /// </summary>
        void DisplayOrganizerModuleLayoutSmall(DCPReference dcpReferenceToShow);

        void LeaveCollectionContext();

        void ResetBrowsingAndNavigationContexts();

        /// <summary>
        /// Both CreateContentContext and LoadContentContext work with IContentContext, so a context
        /// created by one can be handed back to the other.
        /// </summary>
        IContentContext CreateContentContext();

        void LoadContentContext(IContentContext contentContext, bool organizerModuleLayoutLarge);
        #endregion Public methods

        #region Public properties
        ICommand LeaveCollectionContextCommand { get; }

        ICommand EnterOrganizerModeCommand { get; }

        IMobileBrowsingViewModel BrowsingViewModel { get; }

        INavigationViewModel NavigationViewModel { get; }

        IPlaylistListViewModel PlaylistListViewModel { get; }

        ISearchViewModel SearchViewModel { get; }

        IOrganizerSessionViewModel OrganizerSessionViewModel { get; }

        IShareItem NavigationContextShareItem { get; }

        /// <summary>
        /// The mode is exposed as one enum value and also as one boolean each for Browsing,
        /// Navigation and Playlist.
        /// </summary>
        OrganizerModeEnum OrganizerMode { get; }
        bool IsOrganizerModeBrowsing { get; }
        bool IsOrganizerModeNavigation { get; }
        bool IsOrganizerModePlaylist { get; }

        /// <summary>
        /// The small and large layouts are exposed as two separate flags, not as one value.
        /// </summary>
        bool IsOrganizerModuleLayoutSmall { get; }
        bool IsOrganizerModuleLayoutLarge { get; }

        IPresenterContext PresenterContext { get; }

        // Used to know if next organizer mode (after Browsing) is: Navigation
        bool MustBeInitWithNavigationByDefault { get; }
        bool CanLeaveCollectionContext { get; }

        bool CanEnterEditingMode { get; }
        bool IsFrozen { get; }

        bool ShowOrganizerHeader { get; }
        string OrganizerHeaderTitle { get; }
        #endregion Public properties
    }
    // ReSharper restore InconsistentNaming
}
