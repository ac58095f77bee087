/*
 * Sets up the application's global services and routes every shell-level routed command to
 * mode-switch methods that derived controllers supply. The constructor runs a fixed order:
 * dispatcher, ApplicationViewModel, system UI handler, query retry policy, login subscriptions,
 * command bindings, default sorting and finally the network listener, each step relying on state
 * created by an earlier one. Each routed command gets an _Execute handler that unpacks e.Parameter
 * and calls the matching method, and a _CanExecute handler that checks the parameter type and
 * defers to a virtual Can* method, most of which return true by default. Login and
 * network-availability changes feed OnApplicationStateChange and then decide whether to resume,
 * retry automatic login or open the connection dialog.
 */
#region Using Directives
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Threading;

using Renmevik.ViewModel;
using ApplicationCommands = Renmevik.ViewModel.ApplicationCommands;
using Renmevik.Component.ReporterLib;

using Renmevik.Model.Presenter;
using Renmevik.Common;
using Renmevik.Model.WebSession;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Presenter;
using Renmevik.Library.Base;
using Renmevik.ViewModel.Organizer;
using Renmevik.DCPSecurity.Base;
#endregion

namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// Controls the application.
    /// </summary>
    public abstract partial class ApplicationControllerBase : ViewModelBase, IApplicationNavigation
    {
        /// <summary>
        /// Entry point for application specific functionality
        /// </summary>
        protected ApplicationViewModel m_applicationViewModel;

        /// <summary>
        /// UI manager
        /// </summary>
        protected ISystemUIHandler m_globalSystemUIHandler;

        /// <summary>
        /// Client application information
        /// </summary>
        protected ClientAppInfo m_clientAppInfo;

        /// <summary>
        /// Login settings
        /// </summary>
        protected ILoginSettings m_loginSettings;

        /// <summary>
        /// Easy Capture settings
        /// </summary>
        protected EasyCaptureSettings m_easyCaptureSettings;

        /// <summary>
        /// Navigation roots of the application
        /// </summary>
        public abstract List<NavigationRoot> NavigationRoots { get; }

        /// <summary>
        /// Index of the current navigation root
        /// </summary>
        public abstract int CurrentNavigationRoot { get; set; }

        /// <summary>
        /// Abstract, so each concrete controller supplies its own inner navigation object; this
        /// class never reads it.
        /// </summary>
        public abstract IInnerNavigation BrandedNavigationController { get; }

        /// <summary>
        /// Read by the base constructor to build the ApplicationViewModel, which happens before the
        /// derived constructor body runs, so an override must produce its value without relying on
        /// fields the derived constructor sets.
        /// </summary>
        public abstract string UICulture { get; }

        #region Construction/Destruction

        /// <summary>
        /// Constructor for the application controller.
        /// </summary>
        /// <param name="clientAppInfo">Client application information</param>
        /// <param name="systemUIHandler">The ui system handler</param>
        protected ApplicationControllerBase(ClientAppInfo clientAppInfo, ISystemUIHandler systemUIHandler)
        {
            // Assigned first because the ApplicationViewModel creation below and InitQueryStrategy
            // both read m_globalSystemUIHandler.
            m_globalSystemUIHandler = systemUIHandler;

            // Stored before InitLogin, which copies it onto the LoginViewModel.
            m_clientAppInfo = clientAppInfo;

            // Needed to use the Schedule method
            InitExtendedDispatcher();

            // Must exist before InitSystemUIHandler, InitLogin, InitDefaultSortingForLocalMatch
            // and the network handler, all of which dereference m_applicationViewModel or its
            // child view models.
            m_applicationViewModel = new ApplicationViewModel(
                this.UICulture,
                m_globalSystemUIHandler);

            // Runs after the view model is built because it gives the handler
            // m_applicationViewModel.PresenterContext as its context.
            InitSystemUIHandler(systemUIHandler);


            // This needs to be after ApplicationViewModel table initialization
            InitQueryStrategy();


            // InitLogin subscribes to LoginViewModel and myRenmevikSubscription changes, so it
            // needs the ApplicationViewModel built above. Any login state change raised before
            // this point is not seen by HandleLoginViewModelPropertyChanged.
            InitLogin();

            // Command Bindings
            InitCommandBindings();

            // Needs LocalOrganizerViewModel and its nested browsing, lister and sorting view
            // models to already exist on the ApplicationViewModel.
            InitDefaultSortingForLocalMatch();

            // Registered last, so availability changes raised during construction are not handled;
            // the handler still checks each link of the view model chain for null before using it.
            RegisterNetworkListener();
        }

        #endregion
        #region Events

        /// <summary>
        /// Raised only through NotifyTaggerModeEntered with the presenter item being opened;
        /// subscribers receive the item, not a sender.
        /// </summary>
        public event TaggerModeEnteredHandler TaggerModeEntered;

        /// <summary>
        /// Raises the TaggerModeEntered event.
        /// </summary>
        protected void NotifyTaggerModeEntered(IPresenterItem presenterItem)
        {
            // Checked first so that raising the event with no subscribers does nothing instead of
            // throwing a NullReferenceException.
            if (this.TaggerModeEntered != null)
            {
                this.TaggerModeEntered(presenterItem);
            }
        }

        #endregion
        #region Commands

        /// <summary>
        /// Switch the current <see cref="NavigationRoot"/>. The parameter
        /// may be either the index of the <see cref="NavigationRoot"/> in the
        /// <see cref="NavigationRoots"/> list or the <see cref="NavigationRoot"/>
        /// itself.
        /// </summary>
        public ICommand SwitchNavigationRootCommand
        {
            // Passes through the command held by EasyCaptureCommands.
            // SwitchNavigationRoot_CanExecute accepts an int only in the range 0 to
            // NavigationRoots.Count - 1, so with three roots the values 0, 1 and 2 are valid and 3
            // is rejected.
            get
            {
                return EasyCaptureCommands.SwitchNavigationRootCommand;
            }
        }
        /// <summary>
        /// Enters the Live Recorder mode. The optional parameter is a boolean and can be true to reference an IP camera video
        /// source, false to reference the default video source.
        /// </summary>
        public ICommand EnterLiveRecorderModeCommand
        {
            // Bound to EnterLiveRecorderMode_Execute, which treats a missing or non-bool parameter
            // as false; availability comes from CanEnterLiveRecorderMode, which ignores the
            // parameter.
            get
            {
                return EasyCaptureCommands.EnterLiveRecorderModeCommand;
            }
        }
        /// <summary>
        /// Leaves the Live Recorder mode
        /// </summary>
        public ICommand LeaveLiveRecorderModeCommand
        {
            get
            {
                return EasyCaptureCommands.LeaveLiveRecorderModeCommand;
            }
        }

        /// <summary>
        /// Enters the tagger mode.
        /// </summary>
        public ICommand EnterTaggerModeCommand
        {
            // Bound to EnterTaggerMode_Execute; CanEnterTaggerMode lets it run only for a non-null
            // match or segment item, so any other parameter type disables the command.
            get
            {
                return EasyCaptureCommands.EnterTaggerModeCommand;
            }
        }
        /// <summary>
        /// Leaves the tagger mode
        /// </summary>
        public ICommand LeaveTaggerModeCommand
        {
            get
            {
                return EasyCaptureCommands.LeaveTaggerModeCommand;
            }
        }

        /// <summary>
        /// Enters the tagger mode and show the playlist automatically.
        /// </summary>
        public ICommand EnterTaggerModeWithPlaylistCommand
        {
            // Stricter than EnterTaggerModeCommand: CanEnterTaggerModeWithPlaylist accepts a
            // segment item only, so a match item enables the plain tagger command but not this
            // one.
            get
            {
                return EasyCaptureCommands.EnterTaggerModeWithPlaylistCommand;
            }
        }


        /// <summary>
        /// Enters the match hub mode. The parameter specifies the selected presenter item and the results browser must implement the presenter item lister interface.
        /// </summary>
        public ICommand EnterMatchHubModeCommand
        {
            // The handler expects an EnterMatchHubCommandParameter carrying both the presenter
            // item and the lister view model; any other parameter disables the command, and
            // executing it anyway throws ArgumentException.
            get
            {
                return EasyCaptureCommands.EnterMatchHubModeCommand;
            }
        }
        /// <summary>
        /// Leaves the match hub mode
        /// </summary>
        public ICommand LeaveMatchHubModeCommand
        {
            get
            {
                return EasyCaptureCommands.LeaveMatchHubModeCommand;
            }
        }
        /// <summary>
        /// Enters the organizer mode.
        /// </summary>
        public ICommand EnterOrganizerModeCommand
        {
            get
            {
                return EasyCaptureCommands.EnterOrganizerModeCommand;
            }
        }

        /// <summary>
        /// Enters the publish mode. The parameter is either a presente item match or an array of it.
        /// </summary>
        public ICommand EnterPublishModeCommand
        {
            // EnterPublishMode_CanExecute picks the overload by runtime type: a single match needs
            // only to be non-null, while an array needs at least one entry and every entry must
            // have local media.
            get
            {
                return EasyCaptureCommands.EnterPublishModeCommand;
            }
        }
        /// <summary>
        /// Leaves the publishing mode. The parameter is a LeavePublishCommandParamter
        /// </summary>
        public ICommand LeavePublishModeCommand
        {
            // Its handlers require a LeavePublishCommandParameter; the AfterPublishing flag is
            // passed on to both LeavePublishMode and CanLeavePublishMode.
            get
            {
                return EasyCaptureCommands.LeavePublishModeCommand;
            }
        }

        /// <summary>
        /// Enters the share mode.
        /// </summary>
        public ICommand EnterShareModeCommand
        {
            // Expects a ShareCommandParameter whose Match and AfterPublishing values are passed on
            // to EnterShareMode; a parameter of any other type disables the command.
            get
            {
                return EasyCaptureCommands.EnterShareModeCommand;
            }
        }
        /// <summary>
        /// Leaves the share mode.
        /// </summary>
        public ICommand LeaveShareModeCommand
        {
            get
            {
                return EasyCaptureCommands.LeaveShareModeCommand;
            }
        }

        /// <summary>
        /// Enters the settings mode.
        /// </summary>
        public ICommand EnterSettingsModeCommand
        {
            get
            {
                return EasyCaptureCommands.EnterSettingsModeCommand;
            }
        }
        /// <summary>
        /// Leaves the settings mode.
        /// </summary>
        public ICommand LeaveSettingsModeCommand
        {
            get
            {
                return EasyCaptureCommands.LeaveSettingsModeCommand;
            }
        }

        /// <summary>
        /// Enters the Introduction mode.
        /// </summary>
        public ICommand EnterIntroductionModeCommand
        {
            get
            {
                return EasyCaptureCommands.EnterIntroductionModeCommand;
            }
        }

        /// <summary>
        /// Leaves the introduction mode without showing the login dialog.
        /// </summary>
        public ICommand LeaveIntroductionModeCommand
        {
            get
            {
                return EasyCaptureCommands.LeaveIntroductionModeCommand;
            }
        }

        /// <summary>
        /// Shows an access limited message. The <see cref="AccessLimitedOperation"/> parameter indicates which operation could not
        /// be performed.
        /// </summary>
        public ICommand ShowLimitedAccessCommand
        {
            get
            {
                // The handler takes a LimitedAccessCommandParameter and forwards its Operation and
                // CompletionHandler; any other parameter disables the command and leaves the
                // execute event unhandled so it keeps routing.
                return EasyCaptureCommands.ShowLimitedAccessCommand;
            }
        }

        /// <summary>
        /// Deletes one or several documents. The documents are passed by argument and can be a single PiDocument#
        /// or an array of PiDocument objects.
        /// </summary>
        public ICommand DeleteDocumentCommand
        {
            get
            {
                // Taken from PresenterCommands rather than EasyCaptureCommands;
                // InitCommandBindings registers no handler for it.
                return PresenterCommands.DeleteDocumentCommand;
            }
        }

        /// <summary>
        /// Shows an attachment. The attachment is passed by argument.
        /// </summary>
        public ICommand ShowAttachmentCommand
        {
            get
            {
                // ShowAttachment_Execute casts the parameter to DownloadFileInfo, so a parameter
                // of another type reaches ShowAttachment as null, and the default
                // CanShowAttachment does not block that.
                return EasyCaptureCommands.ShowAttachmentCommand;
            }
        }

        /// <summary>
        /// Shows the login dialog. A CompletionHandler can be passed an argument to specify an action to execute if the user clicks OK.
        /// </summary>
        public ICommand ShowLoginDialogCommand
        {
            get
            {
                // The execute handler passes the parameter on only if it is an Action, and always
                // allows cancelling, unlike the connection dialog shown after a failed or lost
                // login.
                return EasyCaptureCommands.ShowLoginDialogCommand;
            }
        }

        /// <summary>
        /// Makes media available offline. The match on which the command is based is passed by argument.
        /// </summary>
        public ICommand MakeMediaAvailableOfflineCommand
        {
            // Another PresenterCommands command; InitCommandBindings adds no binding for it.
            get { return PresenterCommands.MakeMediaAvailableOfflineCommand; }
        }
        #endregion

        /// <summary>
        /// Enters the split screen mode.
        /// </summary>
        public ICommand EnterSplitScreenModeCommand
        {
            get
            {
                // Its CanExecute handler requires an IPresenterItemScene array with at least two
                // entries; the first two are the scenes passed to EnterSplitScreenMode.
                return EasyCaptureCommands.EnterSplitScreenModeCommand;
            }
        }

        /// <summary>
        /// Leaves the split screen mode.
        /// </summary>
        public ICommand LeaveSplitScreenModeCommand
        {
            get
            {
                return EasyCaptureCommands.LeaveSplitScreenModeCommand;
            }
        }

        /// <summary>
        /// Enters the move to collection mode.
        /// Parameter: Match to move or array of matches to move.
        /// </summary>
        public ICommand EnterMoveToCollectionModeCommand
        {
            get
            {
                // Accepts one IPresenterItemMatch or an array of them; an array needs at least one
                // entry but, unlike publishing, its entries' media need not be local.
                return EasyCaptureCommands.EnterMoveToCollectionModeCommand;
            }
        }

        /// <summary>
        /// Leaves the move to collection mode.
        /// </summary>
        public ICommand LeaveMoveToCollectionModeCommand
        {
            get
            {
                return EasyCaptureCommands.LeaveMoveToCollectionModeCommand;
            }
        }

        /// <summary>
        /// Enters the manage cloud mode.
        /// </summary>
        public ICommand EnterManageCloudModeCommand
        {
            get
            {
                // Routed to EnterCloudManageMode and CanEnterCloudManageMode; the command name and
                // the method names order the words differently.
                return EasyCaptureCommands.EnterManageCloudModeCommand;
            }
        }

        /// <summary>
        /// Leaves the manage cloud mode.
        /// </summary>
        public ICommand LeaveManageCloudModeCommand
        {
            get
            {
                return EasyCaptureCommands.LeaveManageCloudModeCommand;
            }
        }

        /// <summary>
        /// Shows the flyout menu.
        /// </summary>
        public ICommand ShowFlyoutMenuCommand
        {
            get
            {
                // ApplicationCommands here is the alias declared in the using directives for
                // Renmevik.ViewModel.ApplicationCommands, not the WPF class of the same name in
                // System.Windows.Input.
                return ApplicationCommands.ShowFlyoutMenuCommand;
            }
        }
        /// <summary>
        /// Hides the flyout menu.
        /// </summary>
        public ICommand HideFlyoutMenuCommand
        {
            get
            {
                return ApplicationCommands.HideFlyoutMenuCommand;
            }
        }
        /// <summary>
        /// Toggles the flyout menu.
        /// </summary>
        public ICommand ToggleFlyoutMenuCommand
        {
            get
            {
                return ApplicationCommands.ToggleFlyoutMenuCommand;
            }
        }

        /// <summary>
        /// Shows the content of a given collection.
        /// </summary>
        public ICommand ShowCollectionContentCommand
        {
            get
            {
                // ShowCollectionContent_CanExecute requires a non-null IPresenterItemCollection;
                // the execute handler checks again and still marks the event handled when the
                // parameter is not a collection.
                return EasyCaptureCommands.ShowCollectionContentCommand;
            }
        }
        /// <summary>
        /// Leaves the collection contents and shows the previous screen.
        /// </summary>
        public ICommand LeaveCollectionContentCommand
        {
            get
            {
                return EasyCaptureCommands.LeaveCollectionContentCommand;
            }
        }

        /// <summary>
        /// Shows the content of a subscription channel or a sub collection. The parameter is a PIncoming Video or a PICOllection.
        /// </summary>
        public ICommand ShowSubscriptionContentCommand
        {
            get
            {
                // Any IPresenterItem is accepted, whether channel or collection, since
                // CanShowSubscriptionContent rejects only null.
                return EasyCaptureCommands.ShowSubscriptionContentCommand;
            }
        }
        /// <summary>
        /// Leaves the contents of a subscription channel and shows the tightly surrounding screen.
        /// </summary>
        public ICommand LeaveSubscriptionContentCommand
        {
            get
            {
                return EasyCaptureCommands.LeaveSubscriptionContentCommand;
            }
        }

        /// <summary>
        /// Edits the properties of a collection. 
        /// The parameter for this command must be an instance of PICollection.
        /// </summary>
        public ICommand EditCollectionCommand
        {
            get
            {
                // Enabled only for an IPresenterItemCollection parameter; CanEditCollection then
                // decides, and its default allows every collection.
                return EasyCaptureCommands.EditCollectionCommand;
            }
        }

        /// <summary>
        /// Same parameter rule as EditCollectionCommand: a non-collection parameter leaves
        /// CanExecute at its default false, and the default CanDeleteCollection allows every
        /// collection.
        /// </summary>
        public ICommand DeleteCollectionCommand
        {
            get
            {
                return EasyCaptureCommands.DeleteCollectionCommand;
            }
        }

        #region IApplicationNavigation Members

        /// <summary>
        /// Returns false when NavigationRoots is null or no root has the given id; List.Find stops
        /// at the first matching root, so duplicate ids still give true.
        /// </summary>
        public bool HasNavigationRoot(NavigationRootId navigationRootId)
        {
            if (NavigationRoots == null)
                return false;

            return NavigationRoots.Find(x => (x.NavigationRootId == navigationRootId)) != null;
        }

        /// <summary>
        /// The Can* methods in this region return permissive defaults; the _CanExecute handlers
        /// forward their results, so overriding one in a derived controller enables or disables the
        /// matching command everywhere it is bound.
        /// </summary>
        public virtual bool CanNavigateByAllVideos()
        {
            return true;
        }

        public virtual bool CanNavigateByCollections()
        {
            return true;
        }

        public virtual bool CanNavigateByFavorites()
        {
            return true;
        }

        public virtual bool CanNavigateBySubscriptions()
        {
            return true;
        }

        public virtual bool CanEnterLiveRecorderMode()
        {
            return true;
        }

        public virtual bool CanLeaveLiveRecorderMode()
        {
            return true;
        }

        public virtual bool CanEnterTaggerMode(IPresenterItem presenterItem)
        {
            // Both item kinds open the tagger; any other presenter item type yields false, as does
            // the null produced by a failed cast in the CanExecute handler.
            return presenterItem != null && (presenterItem is IPresenterItemMatch || presenterItem is IPresenterItemSegment);
        }

        /// <summary>
        /// Not virtual, unlike its neighbours, so derived controllers cannot restrict leaving the
        /// tagger through this method.
        /// </summary>
        public bool CanLeaveTaggerMode()
        {
            return true;
        }

        public virtual bool CanEnterTaggerModeWithPlaylist(IPresenterItem presenterItem)
        {
            return presenterItem != null && presenterItem is IPresenterItemSegment;
        }

        public virtual bool CanEnterMatchHubMode(IPresenterItem presenterItem)
        {
            return presenterItem != null;
        }

        public virtual bool CanLeaveMatchHubMode()
        {
            return true;
        }

        /// <summary>
        /// Pairs a guard delegate with the action it protects; both properties are plain settable
        /// slots and stay null until a caller assigns them.
        /// </summary>
        protected class DeferredAction
        {
            #region Delegates

            public Func<bool> CanExecuteAction { get; set; }

            public Action Action { get; set; }

            #endregion
        }

        public virtual bool CanEnterOrganizerMode()
        {
            return true;
        }

        /// <summary>
        /// A single match only has to be non-null; the local-media requirement applies to the array
        /// overload alone.
        /// </summary>
        public virtual bool CanEnterPublishMode(IPresenterItemMatch match)
        {
            return match != null;
        }

        /// <summary>
        /// Rejects null and empty arrays, then scans the matches and returns false at the first
        /// whose media are not local. For example, with [local, remote, local] the loop stops at
        /// the second entry and the result is false, while [local, local] returns true.
        /// </summary>
        public virtual bool CanEnterPublishMode(IPresenterItemMatch[] matches)
        {
            if (matches == null || matches.Length == 0)
                return false;

            foreach (IPresenterItemMatch match in matches)
            {
                if (!match.MediaAreLocal)
                    return false;
            }

            return true;
        }

        public virtual bool CanLeavePublishMode(bool allowPublishing)
        {
            return true;
        }

        /// <summary>
        /// allowPublishing does not affect the default result; only the match is checked for null.
        /// </summary>
        public virtual bool CanEnterShareMode(IPresenterItemMatch match, bool allowPublishing)
        {
            return match != null;
        }

        public virtual bool CanLeaveShareMode()
        {
            return true;
        }

        public virtual bool CanEnterSettingsMode()
        {
            return true;
        }

        public virtual bool CanLeaveSettingsMode()
        {
            return true;
        }

        public virtual bool CanEnterIntroductionMode()
        {
            return true;
        }

        public virtual bool CanLeaveIntroductionMode()
        {
            return true;
        }

        /// <summary>
        /// Returns true even when attachment is null, which happens when the command parameter is
        /// not a DownloadFileInfo.
        /// </summary>
        public virtual bool CanShowAttachment(DownloadFileInfo attachment)
        {
            return true;
        }

        /// <summary>
        /// Indicates whether the split screen mode can be entered.
        /// </summary>
        public virtual bool CanEnterSplitScreenMode()
        {
            return true;
        }

        /// <summary>
        /// Indicates whether the split screen mode can be left.
        /// </summary>
        public virtual bool CanLeaveSplitScreenMode()
        {
            return true;
        }

        /// <summary>
        /// Indicates whether the move to collection mode can be entered for one match.
        /// </summary>
        public virtual bool CanEnterMoveToCollectionMode(IPresenterItemMatch match)
        {
            return match != null;
        }

        /// <summary>
        /// Indicates whether the move to collection mode can be entered for an array of matches.
        /// </summary>
        public virtual bool CanEnterMoveToCollectionMode(IPresenterItemMatch[] matches)
        {
            // Entries are accepted as they are; only a null or empty array is refused.
            return matches != null && matches.Length > 0;
        }

        /// <summary>
        /// Indicates whether the move to collection mode can be left.
        /// </summary>
        public virtual bool CanLeaveMoveToCollectionMode()
        {
            return true;
        }

        /// <summary>
        /// Indicates whether the cloud manage mode can be entered.
        /// </summary>
        public virtual bool CanEnterCloudManageMode()
        {
            return true;
        }

        /// <summary>
        /// Indicates whether the cloud manage mode can be left.
        /// </summary>
        public virtual bool CanLeaveCloudManageMode()
        {
            return true;
        }

        /// <summary>
        /// No command in InitCommandBindings routes to it; the default allows the trim document
        /// mode to be left.
        /// </summary>
        public virtual bool CanLeaveTrimDocumentMode()
        {
            return true;
        }

        /// <summary>
        /// ForceMyRenmevik takes precedence over ForceLogin. When it is set, the license-required
        /// screen is shown instead of the login dialog. When ForceLogin is set, the login dialog
        /// cannot be cancelled.
        /// </summary>
        public virtual void ShowConnectionDialog(Action completionHandler = null)
        {
            // Checked first, so when both flags are set the license-required screen wins and the
            // login dialog is not shown at all. Example: ForceMyRenmevik false and ForceLogin true
            // gives ShowLoginDialog(false, completionHandler), a dialog that cannot be cancelled;
            // both false gives a cancellable one.
            if (m_applicationViewModel.ApplicationConfiguration.ForceMyRenmevik)
            {
                ShowLicenseRequired(AccessLimitedOperation.OpenApplication, completionHandler);
            }
            else
            {
                ShowLoginDialog(!m_applicationViewModel.ApplicationConfiguration.ForceLogin, completionHandler);
            }
        }

        /// <summary>
        /// Receives both values unpacked from the LimitedAccessCommandParameter; the default
        /// ignores them and always allows the message.
        /// </summary>
        public virtual bool CanShowLimitedAccess(AccessLimitedOperation operation, Action completionHandler)
        {
            return true;
        }

        public virtual bool CanShowFlyoutMenu()
        {
            return true;
        }

        public virtual bool CanHideFlyoutMenu()
        {
            return true;
        }

        public virtual bool CanToggleFlyoutMenu()
        {
            return true;
        }

        public virtual bool CanShowCollectionContent(IPresenterItemCollection piCollection)
        {
            // Also reached with null when the parameter is some other type, since the CanExecute
            // handler casts with as.
            return piCollection != null;
        }

        public virtual bool CanLeaveCollectionContent()
        {
            return true;
        }

        public virtual bool CanShowSubscriptionContent(IPresenterItem channelOrCollection)
        {
            return channelOrCollection != null;
        }

        public virtual bool CanLeaveSubscriptionContent()
        {
            return true;
        }

        /// <summary>
        /// Null never arrives here from the command, because EditCollection_CanExecute only calls
        /// it for a non-null collection.
        /// </summary>
        public virtual bool CanEditCollection(IPresenterItemCollection piCollection)
        {
            return true;
        }

        public virtual bool CanDeleteCollection(IPresenterItemCollection piCollection)
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Same instance that the constructor installed as ViewModelBase.SystemUIHandlerStatic and
        /// as the query retry reporter and logger.
        /// </summary>
        public ISystemUIHandler GlobalSystemUIHandler
        {
            get
            {
                return m_globalSystemUIHandler;
            }
        }

        /// <summary>
        /// Created in the constructor and not reassigned by this class, so the subscriptions made
        /// in InitLogin stay attached to the object this returns.
        /// </summary>
        public ApplicationViewModel ApplicationViewModel
        {
            get
            {
                return m_applicationViewModel;
            }
        }

        public ClientAppInfo ClientAppInfo
        {
            get
            {
                return m_clientAppInfo;
            }
        }

        /// <summary>
        /// Called with the login view model's UserName each time IsUserLoggedIn changes to true;
        /// the base version does nothing.
        /// </summary>
        public virtual void DisplayUsername(string username)
        {
        }

        /// <summary>
        /// Hook raised on every IsNetworkAvailable change and every IsUserLoggedIn change, before
        /// the base class reacts to either; the default does nothing.
        /// </summary>
        protected virtual void OnApplicationStateChange() { }

        private void RegisterNetworkListener()
        {
            // The handler is attached to the NetworkInformation singleton, so it receives every
            // property change there and filters for IsNetworkAvailable itself.
            NetworkInformation.Instance.PropertyChanged += new PropertyChangedEventHandler(NetworkInformation_PropertyChanged);
        }

        void NetworkInformation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "IsNetworkAvailable"))
            {
                // Called before the null checks below, so the hook runs even while the login or
                // session objects are not yet available.
                OnApplicationStateChange();
                // Any missing link in the chain from view model to session manager or login
                // settings stops the automatic login attempt without reporting anything.
                if (m_applicationViewModel == null || m_applicationViewModel.RemotePresenterContext == null || m_applicationViewModel.RemotePresenterContext.SessionManager == null || m_applicationViewModel.LoginViewModel == null || m_applicationViewModel.LoginViewModel.LoginSettings == null)
                    return;
                // Retries automatic login only when all four hold: the network is up, there is no
                // security token yet, an automatic login id is stored, and no token request is in
                // flight. For example, if the network returns while IsRetrievingToken is true,
                // nothing is started, so a second token request is not begun alongside the first.
                if (NetworkInformation.Instance.IsNetworkAvailable && string.IsNullOrEmpty(m_applicationViewModel.RemotePresenterContext.SessionManager.SecurityToken) && !string.IsNullOrEmpty(m_applicationViewModel.LoginViewModel.LoginSettings.AutomaticLoginId) && !m_applicationViewModel.LoginViewModel.IsRetrievingToken)
                {
                    m_applicationViewModel.LoginViewModel.TryAutomaticLogin();
                }
            }
        }

        #region System/Init
        /// <summary>
        /// Initialize the extended dispatcher
        /// </summary>
        private void InitExtendedDispatcher()
        {
            // needed to use the scheduled method
            ExtendedDispatcher.Dispatcher = new ExtendedDispatcher();
        }

        /// <summary>
        /// Initialize the system UI handler
        /// </summary>
        /// <param name="systemUIHandler"></param>
        private void InitSystemUIHandler(ISystemUIHandler systemUIHandler)
        {
            ISystemUIHandler handler = systemUIHandler;

            // Turns off server-side error logging and clears the reporter, so this handler sends
            // server errors to no error server reporter.
            handler.ServerErrorHandler.LogErrorOnServer = false;
            handler.ServerErrorHandler.ErrorServerReporter = null;
            // Requires the ApplicationViewModel to exist, which is why this method runs after it
            // is constructed.
            handler.Context = m_applicationViewModel.PresenterContext;

            // This is a static slot shared by all ViewModelBase instances; constructing another
            // controller replaces it for every view model.
            ViewModelBase.SystemUIHandlerStatic = handler;
        }

        private void InitQueryStrategy()
        {
            // The retry policy is a process-wide singleton, so these settings apply to every query
            // it governs, not just those started by this controller.
            QueryRetryStrategy.Instance.DoRetryOnTimeout = true;
            QueryRetryStrategy.Instance.DoRetryOnNetworkError = true;
            QueryRetryStrategy.Instance.DoRetryOnInvalidToken = true;
            QueryRetryStrategy.Instance.AskUserBeforeRetry = true;
            // The global UI handler serves as both error reporter and component logger, so it must
            // implement the types both properties take.
            QueryRetryStrategy.Instance.ErrorReporter = m_globalSystemUIHandler;
            QueryRetryStrategy.Instance.ComponentLogger = m_globalSystemUIHandler;
        }
        #endregion
        #region Login
        /// <summary>
        /// Relies on m_applicationViewModel and m_clientAppInfo being set, which the constructor
        /// does before calling it.
        /// </summary>
        private void InitLogin()
        {
            // Propagate the new login to the ApplicationViewModel
            m_applicationViewModel.LoginViewModel.PropertyChanged += new PropertyChangedEventHandler(HandleLoginViewModelPropertyChanged);

            // Subscription changes are handled by the abstract
            // OnMyRenmevikSubscriptionPropertyChanged, so every derived controller must implement
            // it.
            m_applicationViewModel.myRenmevikSubscription.PropertyChanged += OnMyRenmevikSubscriptionPropertyChanged;

            // Client Application Information
            m_applicationViewModel.LoginViewModel.ClientAppInfo = m_clientAppInfo;
        }

        /// <summary>
        /// Two paths: a logged-in user has the password cleared before LoginViewModel.Logout runs;
        /// otherwise the stored user name and automatic login id are cleared and LoginDialog opens
        /// with its defaults, which allow cancelling and pass no completion handler.
        /// </summary>
        public virtual void Logout()
        {
            if (m_applicationViewModel.LoginViewModel.IsUserLoggedIn)
            {
                // Cleared before calling Logout, so anything Logout triggers already sees an empty
                // password.
                m_applicationViewModel.LoginViewModel.Password = string.Empty;
                m_applicationViewModel.LoginViewModel.Logout();
            }
            else
            {
                // remove the user name
                m_applicationViewModel.LoginViewModel.UserName = null;
                // remove the AutoLoginID
                m_applicationViewModel.LoginViewModel.AutomaticLoginId = null;

                this.LoginDialog();
            }
        }

        /// <summary>
        /// Separate from ShowLoginDialog, which ShowConnectionDialog and the ShowLoginDialogCommand
        /// handler call; within this class only Logout calls this one.
        /// </summary>
        public abstract void LoginDialog(bool allowCancel = true, Action completionHandler = null);

        public abstract bool IsConnectionDialogOpen();

        public abstract void MyRenmevikValidationDialog(bool allowCancel, Action completionHandler = null);

        /// <summary>
        /// Called from HandleLoginViewModelPropertyChanged when a login with a stored user name
        /// completes, or when the session is anonymous.
        /// </summary>
        public abstract void Resume();

        public abstract IEasyCaptureSettings ReadEasyCaptureSettings();

        public abstract void ProcessLogin();

        /// <summary>
        /// Receives every property change of myRenmevikSubscription; the base class does no
        /// filtering before calling it.
        /// </summary>
        protected abstract void OnMyRenmevikSubscriptionPropertyChanged(object sender, PropertyChangedEventArgs e);

        /// <summary>
        /// Reacts to two properties only. When IsUserLoggedIn changes, OnApplicationStateChange
        /// runs first, then a logged-in user gets DisplayUsername and, if LoginSettings.Username is
        /// non-empty, Resume; an anonymous session gets Resume; otherwise the connection dialog is
        /// queued. When HasLoginFailed becomes true the connection dialog opens at once.
        /// </summary>
        protected virtual void HandleLoginViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "IsUserLoggedIn"))
            {
                OnApplicationStateChange();

                if (m_applicationViewModel.LoginViewModel.IsUserLoggedIn)
                {
                    DisplayUsername(m_applicationViewModel.LoginViewModel.UserName);
                    // A login with an empty user name in LoginSettings shows the name but does not
                    // call Resume.
                    if (!string.IsNullOrEmpty(m_applicationViewModel.LoginViewModel.LoginSettings.Username))
                    {
                        Resume();
                    }
                }
                else
                {
                    if (m_applicationViewModel.LoginViewModel.IsAnonymouslyLoggedIn)
                    {
                        Resume();
                    }
                    else
                    {
                        // BeginInvoke queues the dialog on the extended dispatcher instead of
                        // opening it inside the property change notification, so other listeners
                        // of IsUserLoggedIn finish first.
                        ExtendedDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                                                                                 {
                                                                                     ShowConnectionDialog();
                                                                                 }));
                    }

                }
            }
            else if (BindableObject.IsProperty(sender, e, "HasLoginFailed") && m_applicationViewModel.LoginViewModel.HasLoginFailed)
            {
                // Shown synchronously, unlike the logged-out case above; a HasLoginFailed change
                // to false is ignored.
                ShowConnectionDialog();
            }
        }
        #endregion
        #region Commands
        #region Command Handling
        /// <summary>
        /// Switches by index or by root object. An int is assigned without a range check, relying
        /// on SwitchNavigationRoot_CanExecute to refuse out-of-range values; a root is looked up
        /// with ==, so with roots [A, B, C] passing B selects index 1, and a root not in the list
        /// leaves the selection unchanged. The event is marked handled in every case.
        /// </summary>
        private void SwitchNavigationRoot_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is int)
            {
                this.CurrentNavigationRoot = (int)e.Parameter;
            }
            else if (e.Parameter is NavigationRoot)
            {
                NavigationRoot root = e.Parameter as NavigationRoot;
                int index = this.NavigationRoots.FindIndex(x => (x == root));

                if (index != -1)
                {
                    this.CurrentNavigationRoot = index;
                }
            }

            e.Handled = true;
        }
        private void SwitchNavigationRoot_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter is int)
            {
                // Example with three roots: -1 and 3 give false, 0 through 2 give true.
                e.CanExecute = (int)e.Parameter >= 0 && (int)e.Parameter < this.NavigationRoots.Count;
                return;
            }
            else if (e.Parameter is NavigationRoot)
            {
                NavigationRoot root = e.Parameter as NavigationRoot;
                int index = this.NavigationRoots.FindIndex(x => (x == root));

                e.CanExecute = (index != -1);
                return;
            }

            // Any other parameter type, including null, disables the command.
            e.CanExecute = false;
        }
        private void EnterLiveRecorderMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            bool useIPCam = false;

            // A missing or non-bool parameter keeps useIPCam false, selecting the default video
            // source.
            if (e.Parameter != null && e.Parameter is bool)
            {
                useIPCam = (bool)e.Parameter;
            }

            EnterLiveRecorderMode(useIPCam);
            e.Handled = true;
        }
        private void EnterLiveRecorderMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanEnterLiveRecorderMode();
        }
        private void LeaveLiveRecorderMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            LeaveLiveRecorderMode();
            e.Handled = true;
        }

        private void LeaveLiveRecorderMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanLeaveLiveRecorderMode();
        }
        private void EnterTaggerMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // A non-IPresenterItem parameter becomes null here; CanEnterTaggerMode refuses that
            // case.
            EnterTaggerMode(e.Parameter as IPresenterItem);

            e.Handled = true;
        }

        private void EnterTaggerMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanEnterTaggerMode(e.Parameter as IPresenterItem);
        }

        private void LeaveTaggerMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            LeaveTaggerMode();
            e.Handled = true;
        }

        private void LeaveTaggerMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanLeaveTaggerMode();
        }

        private void EnterTaggerModeWithPlaylist_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            EnterTaggerModeWithPlaylist(e.Parameter as IPresenterItem);
            e.Handled = true;
        }

        private void EnterTaggerModeWithPlaylist_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanEnterTaggerModeWithPlaylist(e.Parameter as IPresenterItem);
        }

        private void EnterMatchHubMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            EnterMatchHubCommandParameter parameter = e.Parameter as EnterMatchHubCommandParameter;
            if (parameter == null)
            {
                // Reached only when the command runs without its CanExecute check, since
                // CanExecute is false for a parameter of this kind.
                throw new ArgumentException("Command parameter must be of type EnterMatchHubCommandParameter");
            }
            EnterMatchHubMode(parameter.PresenterItem, parameter.PresenterItemListerViewModel);

            e.Handled = true;
        }


        private void EnterMatchHubMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            EnterMatchHubCommandParameter parameter = e.Parameter as EnterMatchHubCommandParameter;
            e.CanExecute = (parameter != null && CanEnterMatchHubMode(parameter.PresenterItem));
        }

        private void LeaveMatchHubMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            LeaveMatchHubMode();
            e.Handled = true;
        }

        private void LeaveMatchHubMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanLeaveMatchHubMode();
        }
        private void EnterOrganizerMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            EnterOrganizerMode();

            e.Handled = true;
        }

        private void EnterOrganizerMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanEnterOrganizerMode();
        }
        private void EnterPublishMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Dispatches by runtime type so the single-match and array overloads of
            // EnterPublishMode line up with those of CanEnterPublishMode.
            if (e.Parameter is IPresenterItemMatch)
            {
                EnterPublishMode(e.Parameter as IPresenterItemMatch);
                e.Handled = true;
            }
            else if (e.Parameter is IPresenterItemMatch[])
            {
                EnterPublishMode(e.Parameter as IPresenterItemMatch[]);
                e.Handled = true;
            }
            else
            {
                // Leaving Handled false lets the routed command continue to other bindings when
                // the parameter is neither a match nor an array.
                e.Handled = false;
            }
        }

        private void EnterPublishMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter is IPresenterItemMatch)
            {
                e.CanExecute = CanEnterPublishMode(e.Parameter as IPresenterItemMatch);
            }
            else if (e.Parameter is IPresenterItemMatch[])
            {
                e.CanExecute = CanEnterPublishMode(e.Parameter as IPresenterItemMatch[]);
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void LeavePublishMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            LeavePublishCommandParameter parameter = e.Parameter as LeavePublishCommandParameter;
            // Throws without a message; CanExecute already refuses such parameters.
            if (parameter == null)
                throw new ArgumentException();

            LeavePublishMode(parameter.AfterPublishing);
            e.Handled = true;
        }

        private void LeavePublishMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            LeavePublishCommandParameter parameter = e.Parameter as LeavePublishCommandParameter;

            // A wrong parameter type gives false before CanLeavePublishMode is consulted.
            e.CanExecute = (parameter != null && CanLeavePublishMode(parameter.AfterPublishing));
        }

        private void EnterShareMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ShareCommandParameter parameter = e.Parameter as ShareCommandParameter;

            if (parameter == null)
                throw new ArgumentException();

            EnterShareMode(parameter.Match, parameter.AfterPublishing);
            e.Handled = true;
        }

        private void EnterShareMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            ShareCommandParameter parameter = e.Parameter as ShareCommandParameter;

            e.CanExecute = (parameter != null && CanEnterShareMode(parameter.Match, parameter.AfterPublishing));
        }

        private void LeaveShareMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            LeaveShareMode();
            e.Handled = true;
        }

        private void LeaveShareMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanLeaveShareMode();
        }

        private void EnterSettingsMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            EnterSettingsMode();
            e.Handled = true;
        }

        private void EnterSettingsMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanEnterSettingsMode();
        }

        private void LeaveSettingsMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            LeaveSettingsMode();
            e.Handled = true;
        }

        private void LeaveSettingsMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanLeaveSettingsMode();
        }

        private void EnterIntroductionMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            EnterIntroductionMode();
            e.Handled = true;
        }

        private void EnterIntroductionMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanEnterIntroductionMode();
        }

        private void LeaveIntroductionMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            LeaveIntroductionMode(false);
            e.Handled = true;
        }

        private void LeaveIntroductionMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanLeaveIntroductionMode();
        }

        private void ShowLimitedAccess_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            LimitedAccessCommandParameter parameter = e.Parameter as LimitedAccessCommandParameter;
            if (parameter == null)
            {
                // A wrong parameter type leaves the event unhandled so it can keep routing, as in
                // the publish handler.
                e.Handled = false;
                return;
            }

            ShowLimitedAccess(parameter.Operation, parameter.CompletionHandler);
            e.Handled = true;
        }

        private void ShowLimitedAccess_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            LimitedAccessCommandParameter parameter = e.Parameter as LimitedAccessCommandParameter;
            if (parameter == null)
            {
                e.CanExecute = false;
                return;
            }
            e.CanExecute = CanShowLimitedAccess(parameter.Operation, parameter.CompletionHandler);
        }

        private void ShowAttachment_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Passes null on when the parameter is not a DownloadFileInfo; CanShowAttachment does
            // not stop that by default.
            ShowAttachment(e.Parameter as DownloadFileInfo);

            e.Handled = true;
        }

        private void ShowAttachment_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanShowAttachment(e.Parameter as DownloadFileInfo);
        }

        private void EnterSplitScreenMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter is expected to be an array whose first two entries are the two scenes
            // shown side by side. CanExecute reports false for anything else.
            IPresenterItemScene[] scenes = e.Parameter as IPresenterItemScene[];
            // Entries past the second are ignored; for a three-scene array only scenes[0] and
            // scenes[1] are shown.
            EnterSplitScreenMode(scenes[0], scenes[1]);

            e.Handled = true;
        }

        private void EnterSplitScreenMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            IPresenterItemScene[] scenes = e.Parameter as IPresenterItemScene[];
            // A length of at least two matches what the execute handler indexes; a null or wrongly
            // typed parameter yields false before CanEnterSplitScreenMode is asked.
            e.CanExecute = (scenes != null && scenes.Length >= 2 && CanEnterSplitScreenMode());
        }

        private void LeaveSplitScreenMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            LeaveSplitScreenMode();
            e.Handled = true;
        }

        private void LeaveSplitScreenMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanLeaveSplitScreenMode();
        }

        private void ShowLoginDialog_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // A parameter that is not an Action becomes a null completion handler; cancelling is
            // always allowed from this command.
            ShowLoginDialog(true, e != null ? e.Parameter as Action : null);
            e.Handled = true;
        }

        private void ShowLoginDialog_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, whatever the parameter or login state.
            e.CanExecute = true;
        }

        private void EnterMoveToCollectionMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is IPresenterItemMatch)
            {
                // Both overloads receive false as their second argument.
                EnterMoveToCollectionMode(e.Parameter as IPresenterItemMatch, false);
                e.Handled = true;
            }
            else if (e.Parameter is IPresenterItemMatch[])
            {
                EnterMoveToCollectionMode(e.Parameter as IPresenterItemMatch[], false);
                // For other parameter types Handled is left unset, so the event keeps routing.
                e.Handled = true;
            }
        }

        private void EnterMoveToCollectionMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter is IPresenterItemMatch)
            {
                e.CanExecute = CanEnterMoveToCollectionMode(e.Parameter as IPresenterItemMatch);
            }
            else if (e.Parameter is IPresenterItemMatch[])
            {
                e.CanExecute = CanEnterMoveToCollectionMode(e.Parameter as IPresenterItemMatch[]);
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void LeaveMoveToCollectionMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            LeaveMoveToCollectionMode();
            e.Handled = true;
        }

        private void LeaveMoveToCollectionMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanLeaveMoveToCollectionMode();
        }

        private void EnterManageCloudMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            EnterCloudManageMode();
            e.Handled = true;
        }

        private void EnterManageCloudMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanEnterCloudManageMode();
        }

        private void LeaveManageCloudMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            LeaveCloudManageMode();
            e.Handled = true;
        }

        private void LeaveManageCloudMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanLeaveCloudManageMode();
        }

        private void ShowFlyoutMenu_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ShowFlyoutMenu();
            e.Handled = true;
        }

        private void ShowFlyoutMenu_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanShowFlyoutMenu();
        }

        private void HideFlyoutMenu_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            HideFlyoutMenu();
            e.Handled = true;
        }

        private void HideFlyoutMenu_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanHideFlyoutMenu();
        }

        private void ToggleFlyoutMenu_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ToggleFlyoutMenu();
            e.Handled = true;
        }

        private void ToggleFlyoutMenu_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanToggleFlyoutMenu();
        }

        protected abstract void HandleActivationFinished(object sender, CreateActivationOperationStatusEnum status);

        /// <summary>
        /// A failed activation goes through Logout, which either logs out the current user or
        /// clears stored credentials and opens LoginDialog.
        /// </summary>
        protected virtual void HandleActivationFailed(object sender, EventArgs args)
        {
            Logout();
        }

        private void ShowCollectionContent_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            IPresenterItemCollection collection = e.Parameter as IPresenterItemCollection;
            if (collection != null)
            {
                ShowCollectionContent(collection);
            }

            // Handled is set even for a non-collection parameter, so the command stops routing
            // without doing anything.
            e.Handled = true;
        }

        private void ShowCollectionContent_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            IPresenterItemCollection collection = e.Parameter as IPresenterItemCollection;
            e.CanExecute = this.CanShowCollectionContent(collection);
        }

        private void LeaveCollectionContent_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            this.LeaveCollectionContent();
            e.Handled = true;
        }

        private void LeaveCollectionContent_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanLeaveCollectionContent();
        }
        private void ShowSubscriptionContent_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            IPresenterItem presenterItem = e.Parameter as IPresenterItem;
            if (presenterItem != null)
            {
                ShowSubscriptionContent(presenterItem);
            }

            e.Handled = true;
        }

        private void ShowSubscriptionContent_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            IPresenterItem presenterItem = e.Parameter as IPresenterItem;
            // Casts with as, so a non-IPresenterItem parameter reaches CanShowSubscriptionContent
            // as null and the default rejects it.
            e.CanExecute = this.CanShowSubscriptionContent(presenterItem);
        }

        private void LeaveSubscriptionContent_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            this.LeaveSubscriptionContent();
            e.Handled = true;
        }

        private void LeaveSubscriptionContent_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanLeaveSubscriptionContent();
        }
        #endregion

        private void EditCollection_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            IPresenterItemCollection collection = e.Parameter as IPresenterItemCollection;

            if (collection != null)
            {
                EditCollection(collection);
            }

            e.Handled = true;
        }

        private void EditCollection_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Starts from false so a non-collection parameter disables editing.
            e.CanExecute = false;

            IPresenterItemCollection collection = e.Parameter as IPresenterItemCollection;
            if (collection != null)
            {
                e.CanExecute = CanEditCollection(collection);
            }
        }

        private void DeleteCollection_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            IPresenterItemCollection collection = e.Parameter as IPresenterItemCollection;

            if (collection != null)
            {
                DeleteCollection(collection);
            }

            e.Handled = true;
        }

        private void DeleteCollection_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            IPresenterItemCollection collection = e.Parameter as IPresenterItemCollection;

            // Otherwise CanExecute keeps its initial value of false.
            if (collection != null)
            {
                e.CanExecute = CanDeleteCollection(collection);
            }
        }
        #endregion
        #region Command Bindings
        /// <summary>
        /// Registers each command this class handles, pairing it with its _Execute and _CanExecute
        /// handlers through AddGlobalCommandBinding; the constructor calls it once, after login
        /// setup. A new command needs both its property and an entry here before its handlers run.
        /// </summary>
        protected void InitCommandBindings()
        {
            // Live Recorder mode commands

            this.AddGlobalCommandBinding(
                EnterLiveRecorderModeCommand,
                EnterLiveRecorderMode_Execute,
                EnterLiveRecorderMode_CanExecute);

            this.AddGlobalCommandBinding(
                LeaveLiveRecorderModeCommand,
                LeaveLiveRecorderMode_Execute,
                LeaveLiveRecorderMode_CanExecute);

            // Tagger mode commands

            this.AddGlobalCommandBinding(
                EnterTaggerModeCommand,
                EnterTaggerMode_Execute,
                EnterTaggerMode_CanExecute);

            this.AddGlobalCommandBinding(
                LeaveTaggerModeCommand,
                LeaveTaggerMode_Execute,
                LeaveTaggerMode_CanExecute);

            this.AddGlobalCommandBinding(
                EnterTaggerModeWithPlaylistCommand,
                EnterTaggerModeWithPlaylist_Execute,
                EnterTaggerModeWithPlaylist_CanExecute);

            // Match hub mode commands

            this.AddGlobalCommandBinding(
                EnterMatchHubModeCommand,
                EnterMatchHubMode_Execute,
                EnterMatchHubMode_CanExecute);

            this.AddGlobalCommandBinding(
                LeaveMatchHubModeCommand,
                LeaveMatchHubMode_Execute,
                LeaveMatchHubMode_CanExecute);

            // Organizer commands

            this.AddGlobalCommandBinding(
                EnterOrganizerModeCommand,
                EnterOrganizerMode_Execute,
                EnterOrganizerMode_CanExecute);


            // Publishing commands
            this.AddGlobalCommandBinding(
                EnterPublishModeCommand,
                EnterPublishMode_Execute,
                EnterPublishMode_CanExecute);

            this.AddGlobalCommandBinding(
                LeavePublishModeCommand,
                LeavePublishMode_Execute,
                LeavePublishMode_CanExecute);

            // Share commands
            this.AddGlobalCommandBinding(
                EnterShareModeCommand,
                EnterShareMode_Execute,
                EnterShareMode_CanExecute);

            this.AddGlobalCommandBinding(
                LeaveShareModeCommand,
                LeaveShareMode_Execute,
                LeaveShareMode_CanExecute);

            // Login/Logout commands
            this.AddGlobalCommandBinding(
                ShowLoginDialogCommand,
                ShowLoginDialog_Execute,
                ShowLoginDialog_CanExecute);

            // Settings commands

            this.AddGlobalCommandBinding(
                EnterSettingsModeCommand,
                EnterSettingsMode_Execute,
                EnterSettingsMode_CanExecute);

            this.AddGlobalCommandBinding(
                LeaveSettingsModeCommand,
                LeaveSettingsMode_Execute,
                LeaveSettingsMode_CanExecute);

            // Introduction commands

            this.AddGlobalCommandBinding(
                EnterIntroductionModeCommand,
                EnterIntroductionMode_Execute,
                EnterIntroductionMode_CanExecute);

            this.AddGlobalCommandBinding(
                ShowLimitedAccessCommand,
                ShowLimitedAccess_Execute,
                ShowLimitedAccess_CanExecute);

            this.AddGlobalCommandBinding(
                LeaveIntroductionModeCommand,
                LeaveIntroductionMode_Execute,
                LeaveIntroductionMode_CanExecute);

            // Attachment commands
            this.AddGlobalCommandBinding(
                ShowAttachmentCommand,
                ShowAttachment_Execute,
                ShowAttachment_CanExecute);

            // Split Screen mode commands
            this.AddGlobalCommandBinding(
                EnterSplitScreenModeCommand,
                EnterSplitScreenMode_Execute,
                EnterSplitScreenMode_CanExecute);

            this.AddGlobalCommandBinding(
                LeaveSplitScreenModeCommand,
                LeaveSplitScreenMode_Execute,
                LeaveSplitScreenMode_CanExecute);

            // Move to collection mode commands
            this.AddGlobalCommandBinding(
                EnterMoveToCollectionModeCommand,
                EnterMoveToCollectionMode_Execute,
                EnterMoveToCollectionMode_CanExecute);

            this.AddGlobalCommandBinding(
                LeaveMoveToCollectionModeCommand,
                LeaveMoveToCollectionMode_Execute,
                LeaveMoveToCollectionMode_CanExecute);

            // Cloud manage mode commands
            this.AddGlobalCommandBinding(
                EnterManageCloudModeCommand,
                EnterManageCloudMode_Execute,
                EnterManageCloudMode_CanExecute);

            this.AddGlobalCommandBinding(
                LeaveManageCloudModeCommand,
                LeaveManageCloudMode_Execute,
                LeaveManageCloudMode_CanExecute);

            // Flyout menu commands
            this.AddGlobalCommandBinding(
                ShowFlyoutMenuCommand,
                ShowFlyoutMenu_Execute,
                ShowFlyoutMenu_CanExecute);
            this.AddGlobalCommandBinding(
                HideFlyoutMenuCommand,
                HideFlyoutMenu_Execute,
                HideFlyoutMenu_CanExecute);
            this.AddGlobalCommandBinding(
                ToggleFlyoutMenuCommand,
                ToggleFlyoutMenu_Execute,
                ToggleFlyoutMenu_CanExecute);

            this.AddGlobalCommandBinding(
                ShowCollectionContentCommand,
                ShowCollectionContent_Execute,
                ShowCollectionContent_CanExecute);

            this.AddGlobalCommandBinding(
                LeaveCollectionContentCommand,
                LeaveCollectionContent_Execute,
                LeaveCollectionContent_CanExecute);

            this.AddGlobalCommandBinding(
                ShowSubscriptionContentCommand,
                ShowSubscriptionContent_Execute,
                ShowSubscriptionContent_CanExecute);

            this.AddGlobalCommandBinding(
                LeaveSubscriptionContentCommand,
                LeaveSubscriptionContent_Execute,
                LeaveSubscriptionContent_CanExecute);

            this.AddGlobalCommandBinding(
                EditCollectionCommand,
                EditCollection_Execute,
                EditCollection_CanExecute);

            this.AddGlobalCommandBinding(
                DeleteCollectionCommand,
                DeleteCollection_Execute,
                DeleteCollection_CanExecute);
        }
        #endregion
        #region Initializors
        /// <summary>
        /// Gives local matches a date sort from the start; the context is built with OrderByDate
        /// and a false flag, which the variable name describes as later to earlier.
        /// </summary>
        private void InitDefaultSortingForLocalMatch()
        {
            SortingContextFactory sFactory = new SortingContextFactory();
            SortingContext laterToEarlierContextForLocalMatches = sFactory.CreateSortingContext(SortingContext.SortOrderEnum.OrderByDate, false);

            // Walks four nested view models, all of which must already exist on the
            // ApplicationViewModel when the constructor calls this.
            m_applicationViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.SortingViewModel.Sort(laterToEarlierContextForLocalMatches);

        }

        #endregion

    }


}
