using System;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Organizer;

namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// The navigation actions of the application. Those that only change the screen shown have no
    /// screen here: the platform's controller overrides them. The base keeps what is common to the
    /// platforms: the navigation roots, the view models and settings the actions hand over, the
    /// login and licence dialogs, and the messages.
    /// </summary>
    public abstract partial class ApplicationControllerBase
    {
        private bool m_isFlyoutMenuVisible;

        #region Settings

        /// <summary>
        /// Reads the login settings. The base keeps them in memory only; the platform's controller
        /// loads and saves them.
        /// </summary>
        public virtual ILoginSettings ReadLoginSettings()
        {
            if (m_loginSettings == null)
            {
                m_loginSettings = new LoginSettings();
            }
            return m_loginSettings;
        }

        /// <summary>
        /// Third phase of the settings initialisation, once the derived controller has loaded the
        /// settings and set up the local library: the login view model gets the login settings,
        /// hence the stored user name, password and automatic login id that ProcessLogin and the
        /// network listener use.
        /// </summary>
        protected void InitializeSettingsPhase3()
        {
            m_loginSettings = ReadLoginSettings();
            m_applicationViewModel.LoginViewModel.LoginSettings = m_loginSettings;
        }

        #endregion

        #region Navigation roots

        /// <summary>
        /// Id of the current navigation root; NotInitialized while there is none. Setting an id the
        /// application has no root for changes nothing.
        /// </summary>
        public NavigationRootId CurrentNavigationRootId
        {
            get
            {
                if (NavigationRoots == null || CurrentNavigationRoot < 0 || CurrentNavigationRoot >= NavigationRoots.Count)
                {
                    return NavigationRootId.NotInitialized;
                }
                return NavigationRoots[CurrentNavigationRoot].NavigationRootId;
            }
            set
            {
                if (NavigationRoots == null || value == CurrentNavigationRootId)
                    return;

                int index = NavigationRoots.FindIndex(x => x.NavigationRootId == value);
                if (index != -1)
                {
                    CurrentNavigationRoot = index;
                    RaisePropertyChanged("CurrentNavigationRoot");
                    RaisePropertyChanged("CurrentNavigationRootId");
                }
            }
        }

        public virtual void NavigateByAllVideos()
        {
            CurrentNavigationRootId = NavigationRootId.AllVideos;
        }

        public virtual void NavigateByCollections()
        {
            CurrentNavigationRootId = NavigationRootId.Collections;
        }

        public virtual void NavigateByFavorites()
        {
            CurrentNavigationRootId = NavigationRootId.Favorites;
        }

        public virtual void NavigateBySubscriptions()
        {
            CurrentNavigationRootId = NavigationRootId.Subscriptions;
        }

        #endregion

        #region Collections and subscriptions

        /// <summary>
        /// Browses the videos of a collection of the local library.
        /// </summary>
        public virtual void ShowCollectionContent(IPresenterItemCollection piCollection)
        {
            LocalBrowsingViewModel browsingViewModel = m_applicationViewModel.LocalOrganizerViewModel.BrowsingViewModel as LocalBrowsingViewModel;
            if (browsingViewModel != null)
            {
                browsingViewModel.PresenterItemCollection = piCollection;
            }
        }

        /// <summary>
        /// Back to every video of the local library.
        /// </summary>
        public virtual void LeaveCollectionContent()
        {
            LocalBrowsingViewModel browsingViewModel = m_applicationViewModel.LocalOrganizerViewModel.BrowsingViewModel as LocalBrowsingViewModel;
            if (browsingViewModel != null)
            {
                browsingViewModel.PresenterItemCollection = null;
            }
        }

        /// <summary>
        /// Browses the videos of a subscribed channel, or of a subscribed collection in its channel,
        /// in the remote organizer, from a new search.
        /// </summary>
        public virtual void ShowSubscriptionContent(IPresenterItem channelOrCollection)
        {
            long? collectionId = (channelOrCollection is IPresenterItemCollection) ? (long?)channelOrCollection.Id : null;
            long channelId = (channelOrCollection is IPresenterItemCollection) ? channelOrCollection.ContentReference.PoolId : channelOrCollection.Id;

            m_applicationViewModel.RemoteOrganizerViewModel.LoadBrowsingContext(
                channelId,
                new ContentContext(new SearchContext(new SortingContextFactory().DefaultMatchSorting), true, collectionId),
                false);
        }

        public virtual void LeaveSubscriptionContent()
        {
            m_applicationViewModel.RemoteOrganizerViewModel.ResetBrowsingAndNavigationContexts();
        }

        /// <summary>
        /// The platform's controller shows the editor of the collection's properties.
        /// </summary>
        public virtual void EditCollection(IPresenterItemCollection piCollection)
        {
        }

        public virtual void DeleteCollection(IPresenterItemCollection piCollection)
        {
            piCollection.DeleteCollection();
        }

        #endregion

        #region Live recorder, tagger, match hub, organizer, split screen, trimming

        /// <summary>
        /// Records into no collection (-1, the catchall inbox).
        /// </summary>
        public virtual void EnterLiveRecorderMode(bool useIPCamera)
        {
            EnterLiveRecorderMode(-1, useIPCamera);
        }

        /// <summary>
        /// The platform's controller opens the live recorder on the default video source or an IP
        /// camera, recording into the destination collection.
        /// </summary>
        public virtual void EnterLiveRecorderMode(long destination, bool useIPCamera)
        {
        }

        public virtual void LeaveLiveRecorderMode()
        {
        }

        /// <summary>
        /// The platform's controller builds the tagger view model for the item (with its media
        /// component factories), publishes it as ApplicationViewModel.TaggerViewModel and then
        /// calls NotifyTaggerModeEntered.
        /// </summary>
        public virtual void EnterTaggerMode(IPresenterItem presenterItem)
        {
        }

        /// <summary>
        /// The tagger is entered on the item; for a segment the tagger shows the playlist of the
        /// listed segments.
        /// </summary>
        public virtual void EnterTaggerModeWithPlaylist(IPresenterItem presenterItem)
        {
            EnterTaggerMode(presenterItem);
        }

        public virtual void LeaveTaggerMode()
        {
            m_applicationViewModel.TaggerViewModel = null;
        }

        /// <summary>
        /// The item becomes the current one of its lister; the platform's controller shows the hub.
        /// </summary>
        public virtual void EnterMatchHubMode(IPresenterItem presenterItem, IPresenterItemListerViewModel presenterItemLister)
        {
            if (presenterItemLister != null)
            {
                presenterItemLister.CurrentItem = presenterItem;
            }
        }

        public virtual void LeaveMatchHubMode()
        {
        }

        /// <summary>
        /// The platform's controller shows the library organizer.
        /// </summary>
        public virtual void EnterOrganizerMode()
        {
        }

        /// <summary>
        /// The platform's controller shows a local document (just recorded or imported) in the
        /// library.
        /// </summary>
        public virtual void ReviewLocalDocument(IPresenterItemMatch match)
        {
        }

        public virtual void EnterSplitScreenMode(IPresenterItemScene scene0, IPresenterItemScene scene1)
        {
        }

        /// <summary>
        /// A match to open (the comparison just saved, for instance) is opened in the tagger.
        /// </summary>
        public virtual void LeaveSplitScreenMode(IPresenterItemMatch matchToOpen = null)
        {
            if (matchToOpen != null && CanEnterTaggerMode(matchToOpen))
            {
                EnterTaggerMode(matchToOpen);
            }
        }

        /// <summary>
        /// Trimming converts the match's media, which must be on the device.
        /// </summary>
        public virtual bool CanEnterTrimDocumentMode(IPresenterItemMatch match)
        {
            return match != null && match.MediaAreLocal;
        }

        public virtual void EnterTrimDocumentMode(IPresenterItemMatch match)
        {
        }

        public virtual void LeaveTrimDocumentMode()
        {
        }

        #endregion

        #region Publishing, sharing, downloading, moving, cloud

        public virtual void EnterPublishMode(IPresenterItemMatch match)
        {
            EnterPublishMode(new IPresenterItemMatch[] { match });
        }

        /// <summary>
        /// The matches are handed to the publisher wizard through ApplicationViewModel.PIMatchesToPublish;
        /// the platform's controller shows the wizard.
        /// </summary>
        public virtual void EnterPublishMode(IPresenterItemMatch[] matches)
        {
            m_applicationViewModel.PIMatchesToPublish = matches;
        }

        /// <summary>
        /// The wizard of the publication is released.
        /// </summary>
        public virtual void LeavePublishMode(bool allowPublishing)
        {
            IPublisherWizardViewModel wizard = m_applicationViewModel.PublisherWizardViewModel;
            if (wizard != null)
            {
                m_applicationViewModel.PublisherWizardViewModel = null;
                wizard.Dispose();
            }
        }

        public virtual void EnterShareMode(IPresenterItemMatch match, bool allowPublishing)
        {
        }

        public virtual void LeaveShareMode()
        {
        }

        /// <summary>
        /// The platform's controller downloads the documents of a shared link, or the documents
        /// referenced, into the local library.
        /// </summary>
        public virtual void EnterDownloadMode(string url)
        {
        }

        public virtual void EnterDownloadMode(DCPReference documentReference)
        {
            EnterDownloadMode(new DCPReference[] { documentReference });
        }

        public virtual void EnterDownloadMode(DCPReference[] documentReferences)
        {
        }

        public virtual void EnterMoveToCollectionMode(IPresenterItemMatch match, bool scheduleSynchronization)
        {
            EnterMoveToCollectionMode(new IPresenterItemMatch[] { match }, scheduleSynchronization);
        }

        /// <summary>
        /// The platform's controller lets the user choose the collection the matches move to.
        /// </summary>
        public virtual void EnterMoveToCollectionMode(IPresenterItemMatch[] matches, bool scheduleSynchronization)
        {
        }

        public virtual void LeaveMoveToCollectionMode()
        {
        }

        public virtual void EnterCloudManageMode()
        {
        }

        public virtual void LeaveCloudManageMode()
        {
        }

        #endregion

        #region Settings and introduction

        public virtual void EnterSettingsMode()
        {
        }

        public virtual void LeaveSettingsMode()
        {
        }

        public virtual void EnterIntroductionMode()
        {
        }

        /// <summary>
        /// Leaving the introduction can go on with the connection dialog (login or licence).
        /// </summary>
        public virtual void LeaveIntroductionMode(bool showLoginDialog)
        {
            if (showLoginDialog)
            {
                ShowConnectionDialog();
            }
        }

        #endregion

        #region Dialogs and messages

        public virtual void ShowLoginDialog(bool allowCancel = true, Action completionHandler = null)
        {
            LoginDialog(allowCancel, completionHandler);
        }

        public virtual void ShowMyRenmevikValidationDialog(bool allowCancel, Action completionHandler = null)
        {
            MyRenmevikValidationDialog(allowCancel, completionHandler);
        }

        /// <summary>
        /// A myRenmevik licence is required: the validation dialog, which cannot be cancelled when
        /// the application itself cannot open without it.
        /// </summary>
        public virtual void ShowLicenseRequired(AccessLimitedOperation operation, Action completionHandler)
        {
            ShowMyRenmevikValidationDialog(operation != AccessLimitedOperation.OpenApplication, completionHandler);
        }

        /// <summary>
        /// Tells the user why the operation needs a myRenmevik subscription, and offers to
        /// validate one; completionHandler runs once validated. Opening the application goes
        /// straight to the licence.
        /// </summary>
        public virtual void ShowLimitedAccess(AccessLimitedOperation operation, Action completionHandler)
        {
            string title;
            string message;
            switch (operation)
            {
                case AccessLimitedOperation.ShowFavorites:
                case AccessLimitedOperation.ShowSubscription:
                    title = EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_SUBSCRIPTIONSANDFAVORITES_TITLE;
                    message = EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_SUBSCRIPTIONSANDFAVORITES_MSG;
                    break;
                case AccessLimitedOperation.Share:
                    title = EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_SHARE_TITLE;
                    message = EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_SHARE_MSG;
                    break;
                case AccessLimitedOperation.Download:
                    title = EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_DOWNLOAD_TITLE;
                    message = EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_DOWNLOAD_MSG;
                    break;
                case AccessLimitedOperation.Publish:
                    title = EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_PUBLISH_TITLE;
                    message = EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_PUBLISH_MSG;
                    break;
                case AccessLimitedOperation.CreateCloudCollection:
                    title = EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_NEWCLOUDCOLLECTION_TITLE;
                    message = EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_NEWCLOUDCOLLECTION_MSG;
                    break;
                case AccessLimitedOperation.AccessCloud:
                    title = EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_MOVETOCLOUDCOLLECTION_TITLE;
                    message = EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_MOVETOCLOUDCOLLECTION_MSG;
                    break;
                default:
                    ShowLicenseRequired(operation, completionHandler);
                    return;
            }

            m_globalSystemUIHandler.LocalShellHandler.Confirm(title, message, EasyCaptureStrings.IDS_PROMO_TRYMYRENMEVIK, EasyCaptureStrings.IDS_CANCEL,
                (bool ok) =>
                {
                    if (ok)
                    {
                        ShowMyRenmevikValidationDialog(true, completionHandler);
                    }
                });
        }

        public virtual void AlertUser(string title, string message, string buttonText)
        {
            m_globalSystemUIHandler.LocalShellHandler.Confirm(title, message, buttonText, null, (bool ok) => { });
        }

        /// <summary>
        /// Opens the attachment at its URL, when the system can.
        /// </summary>
        public virtual void ShowAttachment(DownloadFileInfo attachment)
        {
            if (attachment == null || !attachment.IsValid)
                return;

            if (m_globalSystemUIHandler.LocalShellHandler.CanOpenUrl(attachment.DirectUrl))
            {
                m_globalSystemUIHandler.LocalShellHandler.OpenUrl(attachment.DirectUrl);
            }
        }

        #endregion

        #region Flyout menu

        /// <summary>
        /// Whether the flyout menu is shown; the platform's view follows it.
        /// </summary>
        public bool IsFlyoutMenuVisible
        {
            get { return m_isFlyoutMenuVisible; }
            private set
            {
                if (m_isFlyoutMenuVisible == value)
                    return;
                m_isFlyoutMenuVisible = value;
                RaisePropertyChanged("IsFlyoutMenuVisible");
            }
        }

        public virtual void ShowFlyoutMenu()
        {
            IsFlyoutMenuVisible = true;
        }

        public virtual void HideFlyoutMenu()
        {
            IsFlyoutMenuVisible = false;
        }

        public virtual void ToggleFlyoutMenu()
        {
            IsFlyoutMenuVisible = !IsFlyoutMenuVisible;
        }

        #endregion
    }
}
