using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Input;

using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Organizer;
using Renmevik.Library.Synchronization;
using Renmevik.Library.Base;

namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// Describes a delegate that accepts a presenter item as parameter
    /// </summary>
    /// <param name="presenterItem"></param>
    public delegate void TaggerModeEnteredHandler(IPresenterItem presenterItem);

    /// <summary>
    /// Provides navigation for an application. Supports setting navigation roots (different branches in the tree)
    /// and high-level commands for entering/leaving certain modes
    /// </summary>
    public interface IApplicationNavigation : INotifyPropertyChanged
    {
        /// <summary>
        /// Switches the active navigation root
        /// </summary>
        ICommand SwitchNavigationRootCommand { get; }


        /// <summary>
        /// Triggers the launch of the live recorder. Examines the action context for a problem, automatically. 
        /// </summary>
        ICommand EnterLiveRecorderModeCommand { get; }

        /// <summary>
        /// Triggers leaving the live recorder
        /// </summary>
        ICommand LeaveLiveRecorderModeCommand { get; }

        /// <summary>
        /// Triggers launching the match player / tagger for the current match (must be home or collection)
        /// </summary>
        ICommand EnterTaggerModeCommand { get; }

        /// <summary>
        /// Triggers leaving the tagger mode and go back to the caller
        /// </summary>
        ICommand LeaveTaggerModeCommand { get; }

        /// <summary>
        /// Trigger a opening tagger mode with a playlist
        /// explained/simple version
        /// </summary>
        ICommand EnterTaggerModeWithPlaylistCommand { get; }

        /// <summary>
        /// Triggers the entering of the match Hub
        /// The content depends on whether we came from tagger or from organizer
        /// </summary>
        ICommand EnterMatchHubModeCommand { get; }

        /// <summary>
        /// Triggers the leaving of the match hub
        /// Navigates to the caller, called on canceling the match hub
        /// </summary>
        ICommand LeaveMatchHubModeCommand { get; }

        /// <summary>
        /// Triggers the entering of the organizer
        /// </summary>
        ICommand EnterOrganizerModeCommand { get; }
        
        /// <summary>
        /// Triggers entering publish mode
        /// </summary>
        ICommand EnterPublishModeCommand { get; }

        /// <summary>
        /// Triggers leaving publish mode
        /// </summary>
        ICommand LeavePublishModeCommand { get; }

        /// <summary>
        /// Triggers entering share mode on the current target document
        /// </summary>
        ICommand EnterShareModeCommand { get; } 

        /// <summary>
        /// Triggers leaving share mode
        /// </summary>
        ICommand LeaveShareModeCommand { get; }

        /// <summary>
        /// Triggers entering settings / edit mode
        /// </summary>
        ICommand EnterSettingsModeCommand { get; }

        /// <summary>
        /// Triggers leaving settings / edit mode
        /// </summary>
        ICommand LeaveSettingsModeCommand { get; }

        /// <summary>
        /// Shows the app introduction for unlogged users
        /// </summary>
        ICommand EnterIntroductionModeCommand { get; }

        /// <summary>
        /// Leave the application introduction
        /// </summary>
        ICommand LeaveIntroductionModeCommand { get; }

        /// <summary>
        /// Enters preview mode on the split screen navigation, setting the procedure as root
        /// </summary>
        ICommand EnterSplitScreenModeCommand { get; }
        /// <summary>
        /// Counterpart of EnterSplitScreenModeCommand. The matching LeaveSplitScreenMode method can
        /// take a match to open in the tagger once preview mode is left.
        /// </summary>
        ICommand LeaveSplitScreenModeCommand { get; }

        /// <summary>
        /// Goes to the MoveToCollection page
        /// </summary>
        ICommand EnterMoveToCollectionModeCommand { get; }

        /// <summary>
        /// Leaves the MoveToCollection and come back to the caller (i.e. all video page)
        /// </summary>
        ICommand LeaveMoveToCollectionModeCommand { get; }

        /// <summary>
        /// Go to cloud collection manage mode to edit the contents in a cloud collection
        /// </summary>
        ICommand EnterManageCloudModeCommand { get; }

        /// <summary>
        /// Leave the collection manage mode and go back to the collection browsing mode
        /// </summary>
        ICommand LeaveManageCloudModeCommand { get; }

        /// <summary>
        /// Shows the flyout menu
        /// </summary>
        ICommand ShowFlyoutMenuCommand { get; }

        /// <summary>
        /// Hides the flyout menu
        /// </summary>
        ICommand HideFlyoutMenuCommand { get; }

        /// <summary>
        /// Toggle's the flyout menu's visibility
        /// </summary>
        ICommand ToggleFlyoutMenuCommand { get; }

        /// <summary>
        /// Enter the collection browsing mode and display the contents inside the collection
        /// commands
        /// </summary>
        ICommand ShowCollectionContentCommand { get; }

        /// <summary>
        /// Leave the collection content and go back to the caller (i.e. on all video or Favorites
        /// </summary>
        ICommand LeaveCollectionContentCommand { get; }

        /// <summary>
        /// Modes subscription commands
        /// </summary>
        ICommand ShowSubscriptionContentCommand { get; }
        /// <summary>
        /// Leaves the subscription content and returns to the caller. It pairs with
        /// LeaveSubscriptionContent and its CanLeaveSubscriptionContent check.
        /// </summary>
        ICommand LeaveSubscriptionContentCommand { get; }

        /// <summary>
        /// Modes local collection management commands
        /// </summary>
        ICommand EditCollectionCommand { get; }
        /// <summary>
        /// Deletes a collection together with its contents. The matching DeleteCollection and
        /// CanDeleteCollection methods are documented for local collections only.
        /// </summary>
        ICommand DeleteCollectionCommand { get; }

        /// <summary>
        /// Triggers the display of a login dialog
        /// </summary>
        ICommand ShowLoginDialogCommand { get; }

        /// <summary>
        /// Raised when entering tagger mode
        /// </summary>
        event TaggerModeEnteredHandler TaggerModeEntered;

        /// <summary>
        /// Provides the list of navigation roots
        /// </summary>
        List<NavigationRoot> NavigationRoots { get; }

        /// <summary>
        /// Accesses / sets the current navigation root identified by its index
        /// </summary>
        int CurrentNavigationRoot { get; set; }

        /// <summary>
        /// Accesses / sets the current navigaton root identified by its ID enumeration
        /// </summary>
        NavigationRootId CurrentNavigationRootId { get; set; }

        /// <summary>
        /// Provides access to the application view model, holding sub-models for the libraries, search etc.
        /// </summary>
        ApplicationViewModel ApplicationViewModel { get; }

        /// <summary>
        /// Provides access to the inner navigation of the branded channels
        /// </summary>
        IInnerNavigation BrandedNavigationController { get; }

        /// <summary>
        /// Shows a message dialog to the user
        /// </summary>
        /// <param name="title">message title</param>
        /// <param name="message">message text</param>
        /// <param name="buttonText">text of the default button</param>
        void AlertUser(string title, string message, string buttonText);

        /// <summary>
        /// Enters the organizer mode
        /// </summary>
        void EnterOrganizerMode();

        /// <summary>
        /// Determines whether the organizer can be entered or not
        /// </summary>
        /// <returns></returns>
        bool CanEnterOrganizerMode();

        /// <summary>
        /// Determines whether a particular navigation root is used in this application or not
        /// </summary>
        /// <param name="navigationRootId"></param>
        /// <returns></returns>
        bool HasNavigationRoot(NavigationRootId navigationRootId);

        /// <summary>
        /// Navigates to the "All videos" root
        /// </summary>
        void NavigateByAllVideos();

        /// <summary>
        /// Checks whether navigation to the All Videos root is currently allowed or not
        /// </summary>
        /// <returns></returns>
        bool CanNavigateByAllVideos();

        /// <summary>
        /// Navigates to the "My Collections" root
        /// </summary>
        void NavigateByCollections();

        /// <summary>
        /// Checks whether navigation to the Collections root is currently allowed or not
        /// </summary>
        /// <returns></returns>
        bool CanNavigateByCollections();

        /// <summary>
        /// Navigates to the "My Favortites" root
        /// </summary>
        void NavigateByFavorites();

        /// <summary>
        /// Checks whether navigation to the Favorites root is currently allowed or not
        /// </summary>
        /// <returns></returns>
        bool CanNavigateByFavorites();

        /// <summary>
        /// Navigates to the "My Subscriptions" root
        /// </summary>
        void NavigateBySubscriptions();

        /// <summary>
        /// Checks whether navigation to the subscriptions root is currently allowed or not
        /// </summary>
        /// <returns></returns>
        bool CanNavigateBySubscriptions();

        /// <summary>
        /// Enters the collection browsing mode
        /// Navigates to the selected collection, passed as argument
        /// </summary>
        /// <param name="piCollection"></param>
        void ShowCollectionContent(IPresenterItemCollection piCollection);

        /// <summary>
        /// Determines if the passed in Collection can be visit in collection browsing mode or not
        /// </summary>
        /// <param name="piCollection"></param>
        /// <returns></returns>
        bool CanShowCollectionContent(IPresenterItemCollection piCollection);

        /// <summary>
        /// Leaves the collection content mode 
        /// </summary>
        void LeaveCollectionContent();

        /// <summary>
        /// Determines whether we can leave the collection mode or not
        /// </summary>
        /// <returns></returns>
        bool CanLeaveCollectionContent();

        /// <summary>
        /// Enter the subscription content, displaying the contents of the 
        /// subscription (i.e. the collections/matches from the subscribed channel)
        /// Sets the uncontext of the inner presenter to the passed in channelOrCollection
        /// </summary>
        /// <param name="channelOrCollection"></param>
        void ShowSubscriptionContent(IPresenterItem channelOrCollection);

        /// <summary>
        /// Checks whether we can set the presenter context of the remote presenter to the passed
        /// in channel or collection for navigation in the subscription mode
        /// </summary>
        /// <param name="channelOrCollection"></param>
        /// <returns></returns>
        bool CanShowSubscriptionContent(IPresenterItem channelOrCollection);

        /// <summary>
        /// Leaves the subscription content and goes back to the caller 
        /// </summary>
        void LeaveSubscriptionContent();

        /// <summary>
        /// Checks whether we can leave the subscription mode or not
        /// </summary>
        /// <returns></returns>
        bool CanLeaveSubscriptionContent();

        /// <summary>
        /// Entry point to pass the user the live recorder for recording new video content
        /// </summary>
        /// <param name="useIPCamera">True to use IP camera</param>
        void EnterLiveRecorderMode(bool useIPCamera);

        /// <summary>
        /// Entry point to pass the user the live recorder for recording new video content
        /// </summary>
        /// <param name="destination">Collection</param>
        /// <param name="useIPCamera">True to use IP camera</param>
        void EnterLiveRecorderMode(long destination, bool useIPCamera);

        /// <summary>
        /// Determines whether the user can enter the recorder mode
        /// </summary>
        /// <returns></returns>
        bool CanEnterLiveRecorderMode();

        /// <summary>
        /// Leaves the live recorder and returns to the caller
        /// </summary>
        void LeaveLiveRecorderMode();

        /// <summary>
        /// Determines whether we can leave the live recorder mode
        /// </summary>
        /// <returns></returns>
        bool CanLeaveLiveRecorderMode();

        /// <summary>
        /// Enter the tagger mode with a leave button
        /// </summary>
        void EnterTaggerMode(IPresenterItem presenterItem);

        /// <summary>
        /// Determines if we can enter the tagger mode with the leave button
        /// </summary>
        /// <returns></returns>
        bool CanEnterTaggerMode(IPresenterItem presenterItem);

        /// <summary>
        /// Leave the tagger mode
        /// </summary>
        void LeaveTaggerMode();

        /// <summary>
        /// Determines if we can leave the tagger / player mode
        /// </summary>
        /// <returns></returns>
        bool CanLeaveTaggerMode();

        /// <summary>
        /// Enter the publish mode to upload a match to the cloud
        /// </summary>
        void EnterPublishMode(IPresenterItemMatch match);

        /// <summary>
        /// Determine whether 'EnterHighlightUploadMode' can be called
        /// </summary>
        bool CanEnterPublishMode(IPresenterItemMatch match);

        /// <summary>
        /// Enter the publish mode to upload a match to the cloud
        /// </summary>
        void EnterPublishMode(IPresenterItemMatch[] matches);

        /// <summary>
        /// Determine whether 'EnterHighlightUploadMode' can be called
        /// </summary>
        bool CanEnterPublishMode(IPresenterItemMatch[] matches);

        /// <summary>
        /// Leave the publish mode
        /// </summary>
        void LeavePublishMode(bool allowPublishing);

        /// <summary>
        /// Determine whether 'LeaveHighlightUploadMode' can be called
        /// </summary>
        bool CanLeavePublishMode(bool allowPublishing);

        /// <summary>
        /// Enters the present match for sharing
        /// </summary>
        /// 
        void EnterShareMode(IPresenterItemMatch match, bool allowPublishing);

        /// <summary>
        /// Determines whether we can enter share mode or not
        /// </summary>
        /// <returns></returns>
        bool CanEnterShareMode(IPresenterItemMatch match, bool allowPublishing);

        /// <summary>
        /// Leaves the share mode
        /// </summary>
        void LeaveShareMode();

        /// <summary>
        /// Determines whether we can leave share mode or not
        /// </summary>
        /// <returns></returns>
        bool CanLeaveShareMode();

        /// <summary>
        /// Enter the review match mode
        /// </summary>
        void EnterSettingsMode();

        /// <summary>
        /// Determine whether 'EnterSettingsMode' can be called
        /// </summary>
        bool CanEnterSettingsMode();

        /// <summary>
        /// Leaves the review match mode
        /// </summary>
        void LeaveSettingsMode();

        /// <summary>
        /// Determines whether we can leave the review match mode
        /// </summary>
        /// <returns></returns>
        bool CanLeaveSettingsMode();

        /// <summary>
        /// Enters the introduction mode, aka the app is shown for the first t to new users
        /// </summary>
        void EnterIntroductionMode();

        /// <summary>
        /// Determines whether the introduction mode can be entered or not
        /// </summary>
        /// <returns></returns>
        bool CanEnterIntroductionMode();

        /// <summary>
        /// Leaves the introduction mode und uses the present mode for continue / login
        /// </summary>
        void LeaveIntroductionMode(bool showLoginDialog);

        /// <summary>
        /// Determines whether the introduction mode can be left, aka having alegit present mode or not
        /// </summary>
        /// <returns></returns>
        bool CanLeaveIntroductionMode();

        /// <summary>
        /// Shows the passed attachment
        /// Note: This was added to deal with attachments, table metadata and scratchpad files
        /// that should not simply be added to the user files and uploaded automatically without the
        /// user specifically requesting the upload
        /// </summary>
        /// <param name="attachment">The attachment to show</param>
        void ShowAttachment(DownloadFileInfo attachment);

        /// <summary>
        /// Determines whether the attachment can be shown or not - i.e
        /// wether the passed attachment object as a site/partition/repertoire and URL which constitue a valid URL argument
        /// </summary>
        /// <param name="attachment">The attachment to show</param>
        /// <returns><c>true</c> if the attachment is valid and can be shown, <c>false</c> otherwise</returns>
        bool CanShowAttachment(DownloadFileInfo attachment);

        /// <summary>
        /// Enters preview mode in the split screen experience
        /// </summary>
        /// <param name="scene0"></param>
        /// <param name="scene1"></param>
        void EnterSplitScreenMode(IPresenterItemScene scene0, IPresenterItemScene scene1);


        /// <summary>
        /// Determines whether the split screen mode can be entered or not
        /// </summary>
        /// <returns></returns>
        bool CanEnterSplitScreenMode();

        /// <summary>
        /// Leaves preview mode in the split screen experience
        /// </summary>
        /// <param name="matchToOpen">Match to open in the tagger</param>
        void LeaveSplitScreenMode(IPresenterItemMatch matchToOpen = null);

        /// <summary>
        /// Determines whether preview mode can be entered in the split screen experience
        /// </summary>
        /// <returns></returns>
        bool CanLeaveSplitScreenMode();

        /// <summary>
        /// Enters the match hub
        /// The content of the match hub is defined by the bachtTarget (tagger, organizer) and the password protection
        /// status of the document (free, password-protected)
        /// </summary>
        /// <param name="presenterItem"></param>
        /// <param name="presenterItemLister"></param>
        void EnterMatchHubMode(IPresenterItem presenterItem, IPresenterItemListerViewModel presenterItemLister);

        /// <summary>
        /// Determines whether the match hub can be entered or not
        /// </summary>
        /// <param name="presenterItem"></param>
        /// <returns></returns>
        bool CanEnterMatchHubMode(IPresenterItem presenterItem);

        /// <summary>
        /// Leaves the match hub
        /// Returns to the target before entering the mode
        /// </summary>
        void LeaveMatchHubMode();

        /// <summary>
        /// Determines whether one can leave the match hub or not
        /// </summary>
        /// <returns></returns>
        bool CanLeaveMatchHubMode();

        /// <summary>
        /// Enters the download view for the specified url (authentication required)
        /// </summary>
        /// <param name="url"></param>
        void EnterDownloadMode(string url);

        /// <summary>
        /// Enters the download view for the specified document reference
        /// </summary>
        /// <param name="documentReference"></param>
        void EnterDownloadMode(DCPReference documentReference);

        /// <summary>
        /// Enters the download view for the specified document references
        /// </summary>
        /// <param name="documentReferences"></param>
        void EnterDownloadMode(DCPReference[] documentReferences);

        /// <summary>
        /// Enter the move to collection mode
        /// Note that the scheduleSynchronization flag can be used to automatically
        /// add the document to the synchronization queue for uploading online
        /// </summary>
        /// <param name="match"></param>
        void EnterMoveToCollectionMode(IPresenterItemMatch match,
                                       bool scheduleSynchronization);

        /// <summary>
        /// Determine whether 'EnterMoveToCollectionMode' can be called
        /// </summary>
        bool CanEnterMoveToCollectionMode(IPresenterItemMatch match);

        /// <summary>
        /// Enter the move to collection mode
        /// Note that the scheduleSynchronization flag can be used to automatically
        /// add the document to the synchronization queue for uploading online
        /// </summary>
        /// <param name="matches"></param>
        void EnterMoveToCollectionMode(IPresenterItemMatch[] matches,
                                       bool scheduleSynchronization);

        /// <summary>
        /// Determine whether 'EnterMoveToCollectionMode' can be called
        /// </summary>
        bool CanEnterMoveToCollectionMode(IPresenterItemMatch[] matches);

        /// <summary>
        /// Leaves the move to collection and returns to the navigation before
        /// </summary>
        void LeaveMoveToCollectionMode();

        /// <summary>
        /// Determine whether 'LeaveMoveToCollectionMode' can be called
        /// </summary>
        bool CanLeaveMoveToCollectionMode();

        /// <summary>
        /// Enter the cloud manage mode to manage the contents within this cloud collection
        /// </summary>
        void EnterCloudManageMode();

        /// <summary>
        /// Determine whether 'EnterCloudManageMode' can be called or not
        /// </summary>
        /// <returns></returns>
        bool CanEnterCloudManageMode();

        /// <summary>
        /// Determine whether 'LeaveCloudManageMode' can be called or not
        /// </summary>
        /// <returns></returns>
        bool CanLeaveCloudManageMode();

        /// <summary>
        /// Let the user out of edit cloud collection mode
        /// </summary>
        void LeaveCloudManageMode();

        /// <summary>
        /// Enters the document chopping mode for the specified match document
        /// We need to come back to our original mode
        /// </summary>
        /// <param name="match"></param>
        void EnterTrimDocumentMode(IPresenterItemMatch match);

        /// <summary>
        /// Determines whether trim document mode can be entered or not
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        bool CanEnterTrimDocumentMode(IPresenterItemMatch match);

        /// <summary>
        /// Leaves the trim document mode and returns to the last presenter item context
        /// or tagger mode if reached from the tagger
        /// </summary>
        void LeaveTrimDocumentMode();

        /// <summary>
        /// Determines whether the trim document mode can be left or not
        /// </summary>
        /// <returns></returns>
        bool CanLeaveTrimDocumentMode();

        /// <summary>
        /// Displays the MyRenmevik connection dialog
        /// </summary>
        void ShowConnectionDialog(Action completionHandler = null);

        /// <summary>
        /// Shows the MyRenmevik login / subscription binding dialog
        /// </summary>
        void ShowLoginDialog(bool allowCancel = true, Action completionHandler = null);

        /// <summary>
        /// Shows the MyRenmevik login / subscription validation dialog
        /// </summary>
        void ShowMyRenmevikValidationDialog(bool allowCancel, Action completionHandler);

        /// <summary>
        /// Shows the flyout menu
        /// </summary>
        void ShowFlyoutMenu();

        /// <summary>
        /// Determines whether the flyout menu can be shown or not
        /// </summary>
        /// <returns></returns>
        bool CanShowFlyoutMenu();

        /// <summary>
        /// Hides the flyout menu
        /// </summary>
        void HideFlyoutMenu();

        /// <summary>
        /// Determines whether the flyout menu can be hidden or not
        /// </summary>
        /// <returns></returns>
        bool CanHideFlyoutMenu();

        /// <summary>
        /// Toggles the flyout manu
        /// </summary>
        void ToggleFlyoutMenu();

        /// <summary>
        /// Determines whether the flyout menu can be toggled or not
        /// </summary>
        /// <returns></returns>
        bool CanToggleFlyoutMenu();

        /// <summary>
        /// Shows the user a login screen or tell the user that this feature requires a MyRenmevik subscription 
        /// </summary>
        /// <param name="operation">which function is being used so that we know what the UI should look like</param>
        /// <param name="completionHandler">the actual action to be done after login</param>
        void ShowLimitedAccess(AccessLimitedOperation operation, Action completionHandler);

        #region Additional Local collection management commands

        /// <summary>
        /// Edit the collection, the name and description can be changed
        /// (Only for Local collection)
        /// </summary>
        void EditCollection(IPresenterItemCollection piCollection);

        /// <summary>
        /// IDetermines whether the collection can be edited or not
        /// (Only for Local collection)
        /// </summary>
        /// <param name="piCollection"></param>
        /// <returns></returns>
        bool CanEditCollection(IPresenterItemCollection piCollection);


        /// <summary>
        /// Delete the collection, the collection and the contents within it will be deleted
        /// (Only for Local collection)
        /// </summary>
        void DeleteCollection(IPresenterItemCollection piCollection);

        /// <summary>
        /// Determines whether the collection can be deleted or not
        /// (Only for Local collection)
        /// </summary>
        /// <param name="piCollection"></param>
        /// <returns></returns>
        bool CanDeleteCollection(IPresenterItemCollection piCollection);

        #endregion
    }
}
