using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;


using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Player;
using Renmevik.ViewModel.Session;


namespace Renmevik.ViewModel.Presenter
{
    /// <summary>
    /// The presenter modes
    /// </summary>
    public enum PresenterModeEnum { Organizer, Player,
        // The names the presenter application's KeyEventHandler gives the modes.
        Organizer_Mode = Organizer, Player_Mode = Player }

    /// <summary>
    /// Signature for the NoDefaultMatchLoaded event, which takes no arguments.
    /// </summary>
    public delegate void NoDefaultMatchLoadedHandler();

    /// <summary>
    /// Signature for the StartupFinished event, which takes no arguments.
    /// </summary>
    public delegate void StartupFinishedHandler();

    /// <summary>
    /// Restores navigation history from a presenter application context.
    /// </summary>
    public interface INavigationHistoryLoader
    {
        /// <summary>
        /// Operation for loading the navigation history
        /// </summary>
        /// <param name="applicationContext">A presenter application context</param>
        void LoadNavigationHistory(IApplicationContext applicationContext);
    }

    /// <summary>
    /// Counterpart of INavigationHistoryLoader; it writes the history into an application context.
    /// The member name is spelled PersitNavigationHistory and implementations must match that
    /// spelling.
    /// </summary>
    public interface INavigationHistoryPersister
    {
        /// <summary>
        /// Operation for persisting the navigation history
        /// </summary>
        /// <param name="applicationContext">A presenter application context</param>
        void PersitNavigationHistory(IApplicationContext applicationContext);
    }

    /// <summary>
    /// This interface describes the interaction patter with the presenter ViewModel
    /// It defines all commands and properties
    /// available for interaction from outside
    /// </summary>
    public interface IPresenterViewModel :
        IDisposable,
        INotifyPropertyChanged,
        IFreezableViewModel,
        IEditableViewModel,
        INavigationHistoryLoader,
        IPresenterContextProvider,
        IServiceViewModel
    {
        #region Events

        /// <summary>
        /// Raised when no default match is loaded.
        /// </summary>
        event NoDefaultMatchLoadedHandler NoDefaultMatchLoaded;

        /// <summary>
        /// Raised when startup has finished.
        /// </summary>
        event StartupFinishedHandler StartupFinished;

        #endregion

        #region Commands

        /// <summary>
        /// Command for opening the login view
        /// </summary>
        ICommand OpenLoginViewCommand { get; }

        /// <summary>
        /// Command for opening the share view
        /// </summary>
        ICommand OpenShareViewCommand { get; }

        /// <summary>
        /// A command for closing the share view
        /// </summary>
        ICommand CloseShareViewCommand { get; }


        /// <summary>
        /// Command for entering the organizer mode
        /// </summary>
        ICommand EnterOrganizerModeCommand { get; }

        /// <summary>
        /// Command for entering the player mode
        /// </summary>
        ICommand EnterPlayerModeCommand { get; }

        /// <summary>
        /// Presents the content accoring to it's type. If it's a Session it will be 
        /// presented in Player mode. if it's a media item or player item it will be 
        /// presented in the organizer mode
        /// </summary>
        ICommand PresentCommand { get; }

        /// <summary>
        /// Present and play the item if possible
        /// </summary>
        ICommand PresentAndPlayCommand { get; }

        /// <summary>
        /// Present and pause the item if possible
        /// </summary>
        ICommand PresentAndPauseCommand { get; }

        /// <summary>
        /// Delete command
        /// </summary>
        ICommand DeleteCommand { get; }

        /// <summary>
        /// Command for closing a presenter item
        /// </summary>
        ICommand ClosePresenterItemCommand { get; }

        /// <summary>
        /// Prints a match
        /// </summary>
        ICommand PrintMatchCommand { get; }

        /// <summary>
        /// A command for logging in
        /// </summary>
        ICommand LoginToAddMatchFavoriteCommand { get; }

        /// <summary>
        /// Command for toggling a favorite state of a match
        /// </summary>
        ICommand ToggleMatchFavoriteCommand { get; }

        /// <summary>
        /// Command for toggling the promote state of a match
        /// </summary>
        ICommand TogglePromoteMatchCommand { get; }

        /// <summary>
        /// Command for activating the match navigator
        /// </summary>
        ICommand ActivateMatchNavigatorCommand { get; }

        /// <summary>
        /// Command for deactivating the match navigator
        /// </summary>
        ICommand DeactivateMatchNavigatorCommand { get; }

        /// <summary>
        /// Command for toggling the match navigator
        /// </summary>
        ICommand ToggleMatchNavigatorCommand { get; }

        /// <summary>
        /// Command for activating the keyword manage tree
        /// </summary>
        ICommand ActivateKeywordManageTreeCommand { get; }

        /// <summary>
        /// Command for deactivating the keyword manage tree
        /// </summary>
        ICommand DeactivateKeywordManageTreeCommand { get; }

        /// <summary>
        /// Command for setting the match navigator and filter view model into SelectMode
        /// </summary>
        ICommand EnterMatchNavigatorAndFilterSelectModeCommand { get; }

        /// <summary>
        /// Command for setting the match navigator and filter view model into AssignMode
        /// </summary>
        ICommand EnterMatchNavigatorAndFilterAssignModeCommand { get; }


        /// <summary>
        /// A command for filtering for keywords
        /// </summary>
        ICommand FilterKeywordCommand { get; }

        /// <summary>
        /// A command for toggling edit mode
        /// </summary>
        ICommand ToggleEditingModeCommand { get; }

        /// <summary>
        /// A command for entering edit mode
        /// </summary>
        ICommand EnterEditingModeCommand { get; }


        /// <summary>
        /// A command for leaving edit mode
        /// </summary>
        ICommand LeaveEditingModeCommand { get; }

        /// <summary>
        /// A command for entering fullscreen mode
        /// </summary>
        ICommand EnterFullscreenCommand { get; }

        /// <summary>
        /// A command for leaving fullscreen mode
        /// </summary>
        ICommand LeaveFullscreenCommand { get; }

        /// <summary>
        /// A command for leaving single sector mode
        /// </summary>
        ICommand LeaveSingleSectorCommand { get; }
        #endregion


        #region Public properties

        /// <summary>
        /// The settings manager
        /// </summary>
        ISettingsManager SettingsManager { get; }

        /// <summary>
        /// The login view model
        /// </summary>
        ILoginViewModel LoginViewModel { get; }

        /// <summary>
        /// The error view model
        /// </summary>
        IErrorViewModel ErrorViewModel { get; }

        /// <summary>
        /// The orgnaizer view model
        /// </summary>
        IRemoteOrganizerViewModel OrganizerViewModel { get; }

        /// <summary>
        /// The player view model
        /// </summary>
        IPlayerViewModel PlayerViewModel { get; }

        /// <summary>
        /// The MatchNavigatorAndFilterViewModel
        /// </summary>
        IMatchNavigatorAndFilterViewModel MatchNavigatorAndFilterViewModel { get; }

        /// <summary>
        /// The view model of the share view that OpenShareView and CloseShareView control.
        /// </summary>
        IShareViewModel ShareViewModel { get; }

        /// <summary>
        /// The presenter mode
        /// </summary>
        PresenterModeEnum PresenterMode { get; }

        /// <summary>
        /// Indicates if the organizer is the presenter mode
        /// </summary>
        bool IsPresenterModeOrganizer { get; }


        /// <summary>
        /// Indicates if the player is the presenter mode
        /// </summary>
        bool IsPresenterModePlayer { get; }

        /// <summary>
        /// Indicates if the presenter header is visible
        /// </summary>
        bool IsPresenterHeaderVisible { get; }


        /// <summary>
        /// Indicates if the organizer is visible
        /// </summary>
        bool IsOrganizerVisible { get; }

        /// <summary>
        /// Indicates if the organizer or match navigator is visible
        /// </summary>
        bool IsOrganizerOrMatchNavigatorVisible { get; }

        /// <summary>
        /// Indicates if the match navigator is visible
        /// </summary>
        bool IsMatchNavigatorVisible { get; }

        /// <summary>
        /// Indicates if there is a MatchNavigatorViewModel or not
        /// </summary>
        bool HasMatchNavigator { get; }

        /// <summary>
        /// Indicates if the match navigator is activating or not
        /// </summary>
        bool IsActivatingMatchNavigator { get; }

        /// <summary>
        /// Activation delay for the match navigator
        /// Mostly used to give enough time to load a match before activing the match navigator
        /// </summary>
        long MatchNavigatorActivationDelay { get; set; }

        /// <summary>
        /// Indicates if the search panel is visible
        /// </summary>
        bool IsSearchVisible { get; }


        /// <summary>
        /// The search target
        /// </summary>
        SearchTargetEnum SearchTarget { get; set; }

        /// <summary>
        /// The search text
        /// </summary>
        string SearchText { get; set; }

        /// <summary>
        /// The list of search targets - bindable list
        /// </summary>
        ObservableCollection<SearchTargetEnum> SearchTargetList { get; }



        /// <summary>
        /// Indicates if opening the login view is possible
        /// </summary>
        bool CanOpenLoginView { get; }

        /// <summary>
        /// Indicates if opening the share view is possible
        /// </summary>
        bool CanOpenShareView { get; }

        /// <summary>
        /// Indicates if closing the share view is possible
        /// </summary>
        bool CanCloseShareView { get; }


        /// <summary>
        /// Indicates if entering the organizer mode is possible
        /// </summary>
        bool CanEnterOrganizerMode { get; }

        /// <summary>
        /// Indicates if entering the player mode is possible
        /// </summary>
        bool CanEnterPlayerMode { get; }


        /// <summary>
        /// Indicates if the match navigator can be activated
        /// </summary>
        bool CanActivateMatchNavigator { get; }

        /// <summary>
        /// Indicates if the match navigator can be deactivated
        /// </summary>
        bool CanDeactivateMatchNavigator { get; }

        /// <summary>
        ///  Indicates if the match navigator can be toggled
        /// </summary>
        bool CanToggleMatchNavigator { get; }

        /// <summary>
        /// Indicates if keyword manage tree can be activated
        /// </summary>
        bool CanActivateKeywordManageTree { get; }
        /// <summary>
        /// Indicates if keyword manage tree can be deactivated
        /// </summary>
        bool CanDeactivateKeywordManageTree { get; }
        /// <summary>
        /// Indicates if match navigator and filter can enter select mode
        /// </summary>
        bool CanEnterMatchNavigatorAndFilterSelectMode { get; }

        /// <summary>
        /// Indicates if match navigator and filter can enter assign mode
        /// </summary>
        bool CanEnterMatchNavigatorAndFilterAssignMode { get; }

        /// <summary>
        /// Indicates if toggling the editing mode
        /// </summary>
        bool CanToggleEditingModeCommand { get; }

        /// <summary>
        /// Indicates if the toggle editing mode command should be occurring in the presenter header
        /// </summary>
        bool ShowToggleEditingModeCommand { get; }

        /// <summary>
        /// Indicates if entering fullscreen mode is possible
        /// </summary>
        bool CanEnterFullscreen { get; }

        /// <summary>
        /// Indicates if leaving fullscreen mode is possible
        /// </summary>
        bool CanLeaveFullscreen { get; }

        /// <summary>
        /// Indicates if leaving single sector mode is possible
        /// </summary>
        bool CanLeaveSingleSector { get; }


        /// <summary>
        /// An object responsibe for persisting the navigation history
        /// </summary>
        INavigationHistoryPersister NavigationHistoryPersister { get; set; }

        #endregion


        #region Methods

        /// <summary>
        /// Operation to start the presenter
        /// </summary>
        void Startup();

        /// <summary>
        /// Operation to finish the startup and introduction mode
        /// </summary>
        void FinishStartup();

        /// <summary>
        /// Operation to open the login view
        /// </summary>
        /// <param name="topMessage">A message to show on top of the login view</param>
        /// <param name="hasCancel">If true a cancel button is shown</param>
        /// <param name="internalLogin">If true a internal login with filling out all needed fields is shown. Otherwise a direct login with a shared login is performed</param>
        /// <param name="loginMessageType">A hint what kind of login has failed and inducing the login attempt</param>
        void OpenLoginView(string topMessage, string bottomMessage, bool showRenmevikTVLink, bool hasCancel, bool internalLogin, LoginMessageTypeEnum loginMessageType);

        /// <summary>
        /// Opens the error view with the given message
        /// </summary>
        /// <param name="message">The message to show</param>
        void OpenErrorView(string message, bool showRenmevikTVLink);

        /// <summary>
        /// A command for opening the share view
        /// </summary>
        /// <param name="shareItem">A share item of any sort</param>
        void OpenShareView(IShareItem shareItem);

        /// <summary>
        /// Operation for closing the share view
        /// </summary>
        void CloseShareView();

        /// <summary>
        /// Operation to enter organizer mode
        /// </summary>
        void EnterOrganizerMode();

        /// <summary>
        /// Operation to enter player mode
        /// </summary>
        /// <param name="loadDefaultMatch">If true, the default match is loaded after entering player mode</param>
        void EnterPlayerMode(bool loadDefaultMatch);


        /// <summary>
        /// Presents a content reference and automatically derives the type of content reference
        /// and presents it accordingly
        /// </summary>
        /// <param name="contentReference">The content reference to be presented</param>
        /// <param name="playMode">The play mode</param>
        void Present(DCPReference contentReference, PlayModeEnum playMode);

        /// <summary>
        /// Present Method.
        /// </summary>
        /// <param name="presenterItem">A presenter item</param>
        /// <param name="playMode">The play mode</param>
        void Present(IPresenterItem presenterItem, PlayModeEnum playMode);

        /// <summary>
        /// Presents a match playlist
        /// </summary>
        /// <param name="matchPlaylistViewModel">A match playlist view model</param>
        void Present(IMatchPlaylistViewModel matchPlaylistViewModel);

        /// <summary>
        /// Operation that indicates if the content reference can be presented
        /// </summary>
        /// <param name="contentReference">The content reference to be presented</param>
        /// <returns>Returns true if the item can be presented</returns>
        bool CanPresent(DCPReference contentReference);

        /// <summary>
        /// Indicates if the presenter item can be presented
        /// </summary>
        /// <param name="presenterItem">A presenter item</param>
        /// <returns>Returns true if the presenter item can be presented</returns>
        bool CanPresent(IPresenterItem presenterItem);

        /// <summary>
        /// Indicates if the match playlist can be presented
        /// </summary>
        /// <param name="matchPlaylistViewModel">A match playlist view model</param>
        /// <returns>Returns true of the match playlist can be presented</returns>
        bool CanPresent(IMatchPlaylistViewModel matchPlaylistViewModel);


        /// <summary>
        /// Present Method.
        /// </summary>
        /// <param name="contentReference">The content reference to be presented</param>
        void PresentAndPlay(DCPReference contentReference);

        /// <summary>
        /// Present and play a presenter item
        /// </summary>
        /// <param name="presenterItem">A presenter item</param>
        void PresentAndPlay(IPresenterItem presenterItem);

        /// <summary>
        /// Indicates if the content reference can be presetned
        /// </summary>
        bool CanPresentAndPlay(DCPReference contentReference);

        /// <summary>
        /// Indicates if the presenter item can be presetned and played
        /// </summary>
        /// <param name="presenterItem">A presenter item</param>
        /// <returns>Returns true of the item can be presented and played</returns>
        bool CanPresentAndPlay(IPresenterItem presenterItem);


        /// <summary>
        /// Present Method.
        /// </summary>
        /// <param name="contentReference">The item to play</param>
        void PresentAndPause(DCPReference contentReference);

        /// <summary>
        /// Present a presenter item and pause it
        /// </summary>
        /// <param name="presenterItem">A presenter item</param>
        void PresentAndPause(IPresenterItem presenterItem);

        /// <summary>
        /// Indicates if the content reference can be presented and paused
        /// </summary>
        /// <param name="contentReference">The content referenc eto check</param>
        /// <returns>Returns true if the item can be presented and paused</returns>
        bool CanPresentAndPause(DCPReference contentReference);

        /// <summary>
        /// Indicats if a presenter item can be presented and paused
        /// </summary>
        /// <param name="presenterItem">A presenter item</param>
        /// <returns>Returns true if the item can be presented and passed</returns>
        bool CanPresentAndPause(IPresenterItem presenterItem);


        /// <summary>
        /// Delete Method.
        /// </summary>
        /// <param name="presenterItem">A presenter item</param>
        void Delete(IPresenterItem presenterItem);

        /// <summary>
        /// Operation that determines if a presenter item can be deleted
        /// </summary>
        /// <param name="presenterItem">A presenter item</param>
        /// <returns>Returns true if the item can be deleted</returns>
        bool CanDelete(IPresenterItem presenterItem);

        /// <summary>
        /// Command for closing a presenter item
        /// </summary>
        /// <param name="presenterItem">A presenter item</param>
        void ClosePresenterItem(IPresenterItem presenterItem);

        /// <summary>
        /// Indicates if a presenter item can be closed
        /// </summary>
        /// <param name="presenterItem">A presenter item</param>
        bool CanClosePresenterItem(IPresenterItem presenterItem);

        /// <summary>
        /// Operation to print a match
        /// </summary>
        /// <param name="match">A match</param>
        void PrintMatch(IPresenterItemMatch match);

        /// <summary>
        /// Indicates if a match can be print
        /// </summary>
        /// <param name="match">A match</param>
        /// <returns>Returns true if the match can be printed</returns>
        bool CanPrintMatch(IPresenterItemMatch match);

        /// <summary>
        /// Operation to login in order to add a match to the favoylite box
        /// </summary>
        void LoginToAddMatchFavorite(IPresenterItemMatch match);

        /// <summary>
        /// Indicates if this opertion can be performed
        /// </summary>
        /// <returns>Returns true if it is possible to login to add a match as favorite</returns>
        bool CanLoginToAddMatchFavorite(IPresenterItemMatch match);

        /// <summary>
        /// Operation to toggle the favorite state of a match
        /// </summary>
        /// <param name="match">A match to set</param>
        void ToggleMatchFavorite(IPresenterItemMatch match);

        /// <summary>
        /// Indicates if a favorite state can be toggled
        /// </summary>
        /// <param name="match">A match</param>
        /// <returns>Returns true if if it is possible to toggle the favorite state of a match</returns>
        bool CanToggleMatchFavorite(IPresenterItemMatch match);

        /// <summary>
        /// Operation to toggle the promote state of a match. Uses the current isJustPublished state
        /// </summary>
        /// <param name="match">A match to set</param>
        void TogglePromoteMatch(IPresenterItemMatch match);

        /// <summary>
        /// Indicates if the promote state can be toggled
        /// </summary>
        /// <param name="match">A match</param>
        /// <returns>Returns true if it is possible to toggle the promote state of a match</returns>
        bool CanTogglePromoteMatch(IPresenterItemMatch match);


        /// <summary>
        /// Operation for activating the match navigator
        /// </summary>
        void ActivateMatchNavigator();

        /// <summary>
        /// Operation for deactivating the match navigator
        /// </summary>
        void DeactivateMatchNavigator();

        /// <summary>
        /// Operation for toggling the match navigator
        /// </summary>
        void ToggleMatchNavigator();

        /// <summary>
        /// Opens the keyword manage tree; check CanActivateKeywordManageTree before calling.
        /// </summary>
        void ActivateKeywordManageTree();

        /// <summary>
        /// Closes the keyword manage tree; check CanDeactivateKeywordManageTree before calling.
        /// </summary>
        void DeactivateKeywordManageTree();

        /// <summary>
        /// Entering the select mode of match navigator and filter
        /// </summary>
        void EnterMatchNavigatorAndFilterSelectMode();

        /// <summary>
        /// Entering the assign mode of match navigator and filter
        /// </summary>
        void EnterMatchNavigatorAndFilterAssignMode();


        /// <summary>
        /// Fitlers for a keyword
        /// </summary>
        /// <param name="keywordFilter">Keyword filter to apply</param>
        void FilterKeyword(KeywordFilter keywordFilter);

        /// <summary>
        /// Indicates if keywords can be filtered
        /// </summary>
        /// <param name="keywordFilter">Keyword filter to apply</param>
        bool CanFilterKeyword(KeywordFilter keywordFilter);



        /// <summary>
        /// Operation for toggling a editing mode
        /// </summary>
        void ToggleEditingMode();

        /// <summary>
        /// Operation for entering fullscreen mode
        /// </summary>
        void EnterFullscreen();

        /// <summary>
        /// Operation for leaving fullscreen mode
        /// </summary>
        void LeaveFullscreen();

        /// <summary>
        /// Operation for leaving single sector mode
        /// </summary>
        void LeaveSingleSector();

        /// <summary>
        /// Creates an application context
        /// </summary>
        ApplicationContext CreateApplicationContext();


        /// <summary>
        /// Saves the current presenter context
        /// </summary>
        void SaveContext();

        /// <summary>
        /// Restores the presenter context
        /// </summary>
        void RestoreContext();
        #endregion
    }
}
