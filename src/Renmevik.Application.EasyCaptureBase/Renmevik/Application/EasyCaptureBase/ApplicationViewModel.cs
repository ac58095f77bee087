using System;
using System.Linq;
using System.ComponentModel;

using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Library.Synchronization;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.LocalPresenter;
using Renmevik.Model.Presenter;
using Renmevik.Model.RemotePresenter;
using Renmevik.Model.Session;
using Renmevik.Model.WebPresenter;
using Renmevik.Model.WebSession;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Publisher;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Tagger;
using PIMatch = Renmevik.Model.RemotePresenter.PIMatch;
using PIScene = Renmevik.Model.RemotePresenter.PIScene;
using PISegment = Renmevik.Model.RemotePresenter.PISegment;
using PresenterItemFactory = Renmevik.Model.RemotePresenter.PresenterItemFactory;
using MobilePresenterData = Renmevik.Model.RemotePresenter.MobilePresenterData;
using PresenterData = Renmevik.Model.LocalPresenter.PresenterData;

namespace Renmevik.Application.EasyCaptureBase
{
    #region Class ApplicationViewModel
    /// <summary>
    /// View model of the application. To be specialized into ApplicationViewModel to contain commands
    /// </summary>
    public class ApplicationViewModel : DisposableViewModelBase, IApplicationViewModel
    {
        #region Constructors

        /// <summary>
        /// Creates a ApplicationViewModel
        /// </summary>
        /// <param name="uiCulture">UI culture</param>
        /// <param name="logger">Logger (Telemetry)/</param>
        public ApplicationViewModel(string uiCulture, IComponentLogger logger)
        {
            // The constructor runs four steps in a fixed order: local context, remote context,
            // synchronization scheduler, then application configuration. The scheduler reads
            // PresenterContext, RemotePresenterContext and myRenmevikSubscription, which only exist
            // once both contexts are built.
            m_logger = logger;

            // One extension factory is shared by the local and the remote presenter item
            // factories.
            Model.Presenter.IPresenterItemExtensionFactory extensionFactory = new PresenterItemViewModelFactory();

            String[] supportedUICultures = { "en", "fr", "de", "es", "ja", "ko" };

            // Initilalize the presenter context for localh library operations
            InitLocalContext(extensionFactory, uiCulture, supportedUICultures);

            // Initilalize the presenter context for remote library operations
            InitRemoteContext(extensionFactory, uiCulture, supportedUICultures);

            // Initialize the synchronization scheduler
            InitSynchronizationScheduler();

            // Initialize the application configuration
            InitApplicationConfiguration();
        }
        #endregion

        #region Offline handling

        /// <summary>
        /// Make a match available for offline usage
        /// </summary>
        /// <param name="match"></param>
        public void MakeMediaAvailableOffline(IPresenterItemMatch match, bool available)
        {
            // A null match is ignored here instead of being passed to the synchronization manager.
            if (!CanMakeMediaAvailableOffline(match, available)) return;
            Renmevik.Library.Synchronization.SynchronizationScheduler.Instance.SynchronizationManager.SetAvailableOffLine(match, available);
        }

        /// <summary>
        /// Check whether or not a match can be made avaialble for offline usage
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        public bool CanMakeMediaAvailableOffline(IPresenterItemMatch match, bool available)
        {
            // Null is the only case rejected; the available flag does not affect the result.
            if (match == null) return false;
            return true;
        }
        #endregion

        #region Document deletion handling

        /// <summary>
        /// Delete the source document of a presenter item match. This could:
        /// - Delete a video: presenterItemMatch.DeleteMatch() would be used
        /// </summary>
        /// <param name="presenterItemMatch"></param>
        public virtual void DeleteDocument(IPresenterItemMatch presenterItemMatch)
        {
            // A null match is ignored, so deleting nothing does not throw.
            if (presenterItemMatch != null)
            {
                //If the item has been synchronized on the cloud before, it is recorded as such to allow
                // later creation of a 'delete' job
                if ((presenterItemMatch != null) && (presenterItemMatch is IPresenterItemSynchronization))
                {
                    IPresenterItemSynchronization presenterItemSynch = presenterItemMatch as IPresenterItemSynchronization;
                    if (presenterItemSynch != null)
                    {
                        // A delete job is recorded only for items that are in the sync collection
                        // and were synchronized before. A purely local item is deleted without any
                        // cloud job.
                        if (presenterItemSynch.IsInSyncCollection && (presenterItemSynch.HasBeenSynchronized))
                        {
                            // The deletion must be recorded before DeleteMatch runs, while the
                            // item still carries its sync state.
                            Renmevik.Library.Synchronization.SynchronizationScheduler.Instance.DocumentDeleted(presenterItemMatch);
                        }
                    }
                }
                presenterItemMatch.DeleteMatch();
            }
        }
        /// <summary>
        /// Check if a presenter item match can be deleted
        /// </summary>
        /// <param name="presenterItemMatch"></param>
        /// <returns></returns>
        public virtual bool CanDeleteDocument(IPresenterItemMatch presenterItemMatch)
        {
            return (presenterItemMatch != null);
        }
        #endregion

        #region public Properties

        /// <summary>
        /// LoginViewModel
        /// </summary>
        public ILoginViewModel LoginViewModel
        {
            get { return m_loginViewModel; }
        }
        /// <summary>
        /// User subscription view model
        /// </summary>
        public IUserSubscriptionsViewModel UserSubscriptionViewModel
        {
            get { return m_userSubscriptionsViewModel; }
        }

        /// <summary>
        /// Organizer view model
        /// </summary>
        public IOrganizerViewModelBase LocalOrganizerViewModel
        {
            get { return m_localOrganizerViewModel; }
        }

        /// <summary>
        /// Document import manager 
        /// </summary>
        public IDocumentImporterViewModel DocumentImporterViewModel
        {
            get; set;
        }

        /// <summary>
        /// Tagger
        /// </summary>
        public ITaggerViewModel TaggerViewModel
        {
            get; set;
        }

        /// <summary>
        /// TaggerViewModel Configuration: to be passed back and forth with the Tagger application
        /// </summary>
        public TaggerViewModelConfiguration TaggerViewModelConfiguration
        {
            get;set;
        }

        /// <summary>
        /// The screen recorder, created with the first tagger and kept for the later ones
        /// </summary>
        public Renmevik.ViewModel.Media.IScreenRecorderViewModel ScreenRecorderViewModel
        {
            get; set;
        }

        /// <summary>
        /// PublisherWizard
        /// </summary>
        public IPublisherWizardViewModel PublisherWizardViewModel
        {
            get; set;
        }

        /// <summary>
        /// Video matchpoints to publish or modify
        /// </summary>
        public IPresenterItemMatch[] PIMatchesToPublish
        {
            get;set;
        }

        /// <summary>
        /// Document Importer 
        /// </summary>
        public MultiVideoImporterViewModelBase MultiVideoImporterViewModel
        {
            get; set;
        }

        /// <summary>
        /// ApplicationConfiguration - Keep track of the application state (logged in, sync activated, etc. )
        /// </summary>
        public IApplicationConfiguration ApplicationConfiguration
        {
            get
            {
                return m_applicationConfiguration;
            }
        }

        /// <summary>
        /// The remote organizer view model 
        /// </summary>
        public IRemoteOrganizerViewModel RemoteOrganizerViewModel
        {
            get
            {
                return m_remoteOrganizerViewModel;
            }
        }


        /// <summary>
        /// The context for presenter operations
        /// </summary>
        public IPresenterContext PresenterContext
        {
            get
            {
                return m_localPresenterData;
            }
        }

        /// <summary>
        /// Remote context for operation from the cloud. Can be null
        /// </summary>
        public IPresenterContext RemotePresenterContext
        {
            get
            {
                return m_remotePresenterData;
            }
        }


        /// <summary>
        /// The subscription for myRenmevik operations
        /// </summary>
        public ImyRenmevikSubscription myRenmevikSubscription
        {
            get
            {
                return m_myRenmevikSubscription;
            }
        }

        /// <summary>
        /// The synchronization scheduler
        /// </summary>
        public ISynchronizationScheduler SynchronizationScheduler
        {
            get
            {
                // This returns the process-wide singleton, not a per-instance scheduler.
                return Renmevik.Library.Synchronization.SynchronizationScheduler.Instance;
            }
        }

        /// <summary>
        /// Activation view model
        /// </summary>
        public IActivationViewModel ActivationViewModel
        {
            get
            {
                return m_activationViewModel;
            }
        }

        #endregion

        #region Protected methods
        /// <summary>
        /// Initilize the remote context;
        /// </summary>
        protected void InitRemoteContext(IPresenterItemExtensionFactory presenterItemExtensionFactory, string uiCulture, string[] supportedUICultures)
        {
            // Create the presenter item factory
            PresenterItemFactoryConfiguration presenterItemFactoryConfiguration = new PresenterItemFactoryConfiguration()
            {
                SceneConfiguration = PIScene.Configuration.All,
                SegmentConfiguration = PISegment.Configuration.All,
                MatchConfiguration = PIMatch.Configuration.All
            };

            PresenterItemFactory presenterItemFactory = new PresenterItemFactory(presenterItemExtensionFactory, presenterItemFactoryConfiguration);
            // The factory and the context refer to each other, so the context has to be assigned
            // back to the factory right after it is built.
            m_remotePresenterData = new MobilePresenterData(uiCulture, supportedUICultures, presenterItemFactory);
            presenterItemFactory.PresenterContext = m_remotePresenterData;

            // The local session follows the remote session's login state, token and user info
            m_remotePresenterData.SessionManager.PropertyChanged += new PropertyChangedEventHandler(RemoteSessionManager_PropertyChanged);

            // Globals operations (image retrieval, etc.)
            DataUpdaterScheduler.Instance.Initialize(m_remotePresenterData, Renmevik.Common.ApplicationLifeCycle.Instance, m_logger);

            // Allow anonymous login
            m_remotePresenterData.SessionManager.LogoutStrategy = (m_applicationConfiguration != null && m_applicationConfiguration.AllowAnonymousLogin) ? LogoutStrategy.ANONYMOUS_LOGIN : LogoutStrategy.REVOKE_TOKEN;

            // Create & initialize the document importer scheduler
            DocumentPublisherScheduler.Instance.Initialize(m_localPresenterData, m_remotePresenterData, Renmevik.Common.ApplicationLifeCycle.Instance);

            // Create the subscription
            m_myRenmevikSubscription = new myRenmevikSubscription(m_remotePresenterData.SessionManager);
            m_myRenmevikSubscription.Logger = m_logger;
            m_myRenmevikSubscription.Settings = new myRenmevikSubscriptionSettings();
            // The account id is read from TxManager once, at construction.
            m_myRenmevikSubscription.AccountId = TxManager.Instance.AccountId;

            // Other view models
            m_loginViewModel = new LoginViewModel(m_remotePresenterData);
            m_loginViewModel.PropertyChanged += new PropertyChangedEventHandler(OnLoginViewModelPropertyChanged);
            m_activationViewModel = new ActivationViewModel(m_remotePresenterData);
            m_userSubscriptionsViewModel = new UserSubscriptionsViewModel(m_remotePresenterData, new UserSubscriptionsDataRetriever());

            // The remote organizer view model.
            OrganizerInitParams organizerParamsRemote = new OrganizerInitParams()
            {
                PresenterContext = m_remotePresenterData,
            };
            // The factory result is cast with "as", so a factory that returns a non-remote
            // organizer leaves this null and the Init call below throws.
            m_remoteOrganizerViewModel = OrganizerViewModelFactory.CreateOrganizerViewModel(organizerParamsRemote) as IRemoteOrganizerViewModel;
            m_remoteOrganizerViewModel.Init(organizerParamsRemote);
            // SearchInContext is set only on the remote organizer; the local organizer keeps its
            // default.
            m_remoteOrganizerViewModel.SearchInContext = true;
        }

        /// <summary>
        /// Initialize the local context
        /// </summary>
        protected void InitLocalContext(IPresenterItemExtensionFactory presenterItemExtensionFactory, string uiCulture, string[] supportedUICultures)
        {
            // These extensions are checked without a leading dot, in lower case.
            string[] unsupportedExtensions = new[]
                {
					// To avoid Beta customers to import these video extensions since they're not compatible with DRM
					"wmv", // file type rejected by DRM
                    "mts",
                    "mpg", // unknown codec error
                    "avi" // unknown codec error
                };

            m_localPresenterData = new PresenterData(uiCulture, supportedUICultures, new Renmevik.Model.LocalSession.LibraryCoreHeimdallSession());
            m_localPresenterData.GlobalCacheManager.PresenterItemFactory.PresenterItemExtensionFactory = presenterItemExtensionFactory;

            // Unsupported extension for the local organizer
            m_localPresenterData.MediaManager.UnsupportedExtensions = unsupportedExtensions;

            // The local organzier viewmodel
            OrganizerInitParams organizerParamsLocal = new OrganizerInitParams()
            {
                PresenterContext = m_localPresenterData,
            };
            m_localOrganizerViewModel = OrganizerViewModelFactory.CreateOrganizerViewModel(organizerParamsLocal);
            m_localOrganizerViewModel.Init(organizerParamsLocal);
        }

        protected void InitSynchronizationScheduler()
        {
            // Remove the automatic parsing
            Renmevik.Library.Synchronization.SynchronizationScheduler.Instance.Enabled = false;

            // Note that the myRenmevikSubscription assigned here won't be used for synchronization for libraries (they check the synchronization status of each item)
            // but will be passed to the DocumentImporter that will use it to upload the media and create the document proxy
            Renmevik.Library.Synchronization.SynchronizationScheduler.Instance.Initialize(PresenterContext, RemotePresenterContext, myRenmevikSubscription, Renmevik.Common.ApplicationLifeCycle.Instance, new SynchronizationJobViewModelFactory(), m_logger);

            // Library sync is either event or cloud-changed events driven, but never time.
            Renmevik.Library.Synchronization.SynchronizationScheduler.Instance.AutoCloudChangeDetection = true;
        }

        /// <summary>
        /// Initialize the application configurtion
        /// </summary>
        protected void InitApplicationConfiguration()
        {
            // The configuration wraps the subscription, so it must be created after
            // InitRemoteContext.
            m_applicationConfiguration = new ApplicationConfiguration(m_myRenmevikSubscription);

            if (RemotePresenterContext != null && RemotePresenterContext.SessionManager != null)
            {
                // This replaces the placeholder strategy set in InitRemoteContext now that the
                // configuration exists.
                m_remotePresenterData.SessionManager.LogoutStrategy = (m_applicationConfiguration.AllowAnonymousLogin) ? LogoutStrategy.ANONYMOUS_LOGIN : LogoutStrategy.REVOKE_TOKEN;
            }

            // The handler keeps LogoutStrategy in step with AllowAnonymousLogin for the rest of
            // the object's life.
            m_applicationConfiguration.PropertyChanged += new PropertyChangedEventHandler(OnApplicationConfigurationPropertyChanged);
        }
        #endregion

        #region Private members


        /// <summary>
        /// This mirrors the remote session's login state, token and user info into the local
        /// session. It casts to the local SessionManager, so any other local session type throws
        /// here.
        /// </summary>
        void RemoteSessionManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "IsUserLoggedIn"))
            {
                m_localPresenterData.SessionManager.IsUserLoggedIn = m_remotePresenterData.SessionManager.IsUserLoggedIn;
            }
            if (BindableObject.IsProperty(sender, e, "SecurityToken"))
            {
                m_localPresenterData.SessionManager.SecurityToken = m_remotePresenterData.SessionManager.SecurityToken;
            }
            if (BindableObject.IsProperty(sender, e, "UserInfo"))
            {
                ((Renmevik.Model.LocalSession.SessionManager)m_localPresenterData.SessionManager).UserInfo = m_remotePresenterData.SessionManager.UserInfo;
            }
        }

        void OnApplicationConfigurationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "AllowAnonymousLogin"))
            {
                m_remotePresenterData.SessionManager.LogoutStrategy = (m_applicationConfiguration.AllowAnonymousLogin) ? LogoutStrategy.ANONYMOUS_LOGIN : LogoutStrategy.REVOKE_TOKEN;
            }
        }

        void OnLoginViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }
        #endregion

        #region Destructor and disposal
        /// <summary>
        /// Overload for derived types to clean themselves
        /// </summary>
        protected override void DisposeDerived()
        {
            // These fields are released in reverse order of use. The activation and subscription
            // view models are not disposed here.
            m_loginViewModel.Dispose();
            m_loginViewModel = null;

            m_remoteOrganizerViewModel.Dispose();
            m_remoteOrganizerViewModel = null;

            m_localOrganizerViewModel.Dispose();
            m_localOrganizerViewModel = null;

            base.DisposeDerived();
        }
        #endregion

        #region Private member variable
        IApplicationConfiguration m_applicationConfiguration;

        PresenterData m_localPresenterData;
        MobilePresenterData m_remotePresenterData;

        myRenmevikSubscription m_myRenmevikSubscription;

        IComponentLogger m_logger;

        IOrganizerViewModelBase m_localOrganizerViewModel;
        IRemoteOrganizerViewModel m_remoteOrganizerViewModel;
        LoginViewModel m_loginViewModel;
        Renmevik.ViewModel.Session.ActivationViewModel m_activationViewModel;
        Renmevik.ViewModel.Organizer.UserSubscriptionsViewModel m_userSubscriptionsViewModel;

        Renmevik.ViewModel.Tagger.TaggerViewModelConfiguration m_taggerViewModelConfiguration;

        #endregion
    }
    #endregion
}
