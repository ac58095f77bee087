/*
 * Builds, for the local library, the services that the presenter layer asks for through
 * IPresenterContext and ISessionContext, and keeps them for its lifetime. The constructor wires
 * them in an order that each step relies on: the library session goes to the TxManager singleton
 * first, then come the session manager and the global cache with its item factory. The location
 * manager is built over that cache, the edition context factory over both managers, and the
 * retriever factory and search context last. After construction only DocumentIsTarget can change,
 * and a change raises a property notification.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.Model.SessionCommon;
using ILocationManager = Renmevik.Model.Presenter.ILocationManager;
using IEditionContextFactory = Renmevik.Model.Presenter.IEditionContextFactory;
using LocationManager = Renmevik.Model.PresenterCommon.LocationManager;
using EditionContextFactory = Renmevik.Model.PresenterCommon.EditionContextFactory;

namespace Renmevik.Model.LocalPresenter
{
    /// <summary>
    /// The presenter context of the local library (the web one is 030's PresenterData): it opens
    /// the given library session for TxManager, makes the local items (PresenterItemFactory) and
    /// lists the local matches (PresenterItemRetrieverFactory). Its session only mirrors the
    /// remote one (LocalSession.SessionManager). Accounts, subscriptions, navigation and keyword
    /// management, playlists, filters and the web services belong to the remote
    /// context: they are null here.
    /// </summary>
    public class PresenterData : BindableObject, IPresenterContext, ISessionContext
    {
        CultureInfo m_uiCulture;
        CultureInfo m_culture;
        /// <summary>
        /// Starts true, so DocumentFilterSourceFlag gives SameAsTarget until
        /// ResetDocumentIsTarget(false) is called.
        /// </summary>
        bool m_documentIsTarget = true;

        readonly ILibrarySession m_librarySession;
        readonly Renmevik.Model.LocalSession.SessionManager m_sessionManager;
        readonly GlobalCacheManager m_globalCacheManager;
        readonly ILocationManager m_locationManager;
        readonly IEditionContextFactory m_editionContextFactory;
        readonly IPresenterItemRetrieverFactory m_presenterItemRetrieverFactory;
        /// <summary>
        /// These three are created by field initialisers, which run before the constructor body, so
        /// they do not depend on the library session.
        /// </summary>
        readonly IPIHelperInternal m_piHelperInternal = new LocalPIHelper();
        readonly SearchContext m_searchContext;
        readonly MediaManager m_mediaManager;
        readonly IErrorManager m_errorManager = new ErrorManager();
        readonly IFreezeManager m_freezeManager = new FreezeManager();

        public PresenterData(string uiCulture, string[] supportedUICultures, ILibrarySession librarySession)
        {
            m_librarySession = librarySession;
            // This is set before anything below is built, because the local global cache and item
            // factory reach the library through TxManager.Instance (its LibrarySession, AccountId
            // and GetCollectionInfo) rather than through m_librarySession.
            TxManager.Instance.LibrarySession = librarySession;

            m_sessionManager = new Renmevik.Model.LocalSession.SessionManager();
            // The item factory gets no extension factory, so the items it makes carry no Extension
            // until one is assigned through its PresenterItemExtensionFactory property.
            m_globalCacheManager = new GlobalCacheManager(this, new PresenterItemFactory(null, this));
            // This needs the cache's PresenterDataGlobalCache, so the global cache must already
            // exist.
            m_locationManager = new LocationManager(m_globalCacheManager.PresenterDataGlobalCache);
            // This uses both the session manager and the location manager, so it must come after
            // both.
            m_editionContextFactory = new EditionContextFactory(m_sessionManager, m_locationManager);
            m_presenterItemRetrieverFactory = new PresenterItemRetrieverFactory(this);
            // Searches start with the default match sorting.
            m_searchContext = new SearchContext(new SortingContextFactory().DefaultMatchSorting);

            // The four paths are read from the library session once, here; a path that the session
            // reports later is not seen by this media manager.
            m_mediaManager = new MediaManager()
            {
                DocumentDirBasePath = librarySession.DocumentBasePath,
                MediaRootDirBasePath = librarySession.MediaBasePath,
                CachedMediaDirBasePath = librarySession.CachedMediaBasePath,
                DataCaptureTemplateDirPath = librarySession.DataCaptureTemplateBasePath,
            };

            // The library builds the drawings and device tracks of its documents as the local
            // presenter's wrappers.
            librarySession.InitializeFactoryForDrawingDocument(new Renmevik.Model.LibraryExtension.DrawingDocumentWrapperFactory());
            // The device track factory is given this context's media manager, so the media manager
            // must be built before this call.
            librarySession.InitializeFactoryForDeviceTrackExtension(new Renmevik.Model.LibraryExtension.DeviceTrackExtensionFactory(m_mediaManager));

            // A culture the application does not support falls back to English.
            string resolvedUICulture = (!string.IsNullOrEmpty(uiCulture) && supportedUICultures != null && supportedUICultures.Contains(uiCulture)) ? uiCulture : "en";
            m_uiCulture = new CultureInfo(resolvedUICulture);
            // This is the thread's current culture captured once at construction. It is not the
            // resolved UI culture.
            m_culture = CultureInfo.CurrentCulture;
        }

        public CultureInfo UICulture { get { return m_uiCulture; } }

        public CultureInfo Culture { get { return m_culture; } }

        /// <summary>
        /// The local context is never web, embedded or out-of-browser; these three flags are fixed.
        /// </summary>
        public bool IsWeb { get { return false; } }

        public bool IsEmbedded { get { return false; } }

        public bool IsOutOfBrowser { get { return false; } }

        public IPIHelperInternal PIHelperInternal { get { return m_piHelperInternal; } }

        public IMediaManager MediaManager { get { return m_mediaManager; } }

        public ILibrarySession LibrarySession { get { return m_librarySession; } }

        /// <summary>
        /// This is the same object as LocationManager, exposed under the session-layer interface.
        /// SessionEditionContextFactory does the same for EditionContextFactory.
        /// </summary>
        public Session.ILocationManager SessionLocationManager { get { return LocationManager; } }

        public ILocationManager LocationManager { get { return m_locationManager; } }

        public SearchContext SearchContext { get { return m_searchContext; } }

        public bool DocumentIsTarget
        {
            get { return m_documentIsTarget; }
            // The setter is private, so ResetDocumentIsTarget is the only way in from outside.
            // PropertyChanged is raised only when the value actually differs.
            private set
            {
                if (m_documentIsTarget != value)
                {
                    m_documentIsTarget = value;
                    RaisePropertyChanged("DocumentIsTarget");
                }
            }
        }

        public void ResetDocumentIsTarget(bool documentIsTarget)
        {
            DocumentIsTarget = documentIsTarget;
        }

        /// <summary>
        /// true gives SameAsTarget, false gives Document.
        /// </summary>
        public IFilter.FilterSourceFlags DocumentFilterSourceFlag
        {
            get { return DocumentIsTarget ? IFilter.FilterSourceFlags.SameAsTarget : IFilter.FilterSourceFlags.Document; }
        }

        public Session.IEditionContextFactory SessionEditionContextFactory { get { return EditionContextFactory; } }

        public IEditionContextFactory EditionContextFactory { get { return m_editionContextFactory; } }

        public ISessionManager SessionManager { get { return m_sessionManager; } }

        /// <summary>
        /// Like the other remote-only services below, this returns null every time, so a caller of
        /// the local context must handle null.
        /// </summary>
        public IAccountManager AccountManager { get { return null; } }

        public IUserSubscriptions UserSubscriptions { get { return null; } }

        public INavigationManager NavigationManager { get { return null; } }

        public IGlobalCacheManager GlobalCacheManager { get { return m_globalCacheManager; } }

        public IKeywordManagerHolder KeywordManagerHolder { get { return null; } }

        public IPresenterItemRetrieverFactory PresenterItemRetrieverFactory { get { return m_presenterItemRetrieverFactory; } }

        public IDataUpdaterFactory DataUpdaterFactory { get { return null; } }

        public IErrorManager ErrorManager { get { return m_errorManager; } }

        public IFreezeManager FreezeManager { get { return m_freezeManager; } }

        public IFilterManager FilterManager { get { return null; } }

        public IPlaylistManager PlaylistManager { get { return null; } }

        public ILibraryDataRetrieverFactory LibraryDataRetrieverFactory { get { return null; } }

        public IServiceHost ServiceHost { get { return null; } }

        public IWebUrlBuilder WebUrlBuilder { get { return null; } }

        /// <summary>
        /// Both accessors always throw NotSupportedException.
        /// </summary>
        public Renmevik.Component.Media.IMediaPropertiesRetriever MediaPropertiesRetriever
        {
            get { throw new NotSupportedException("MediaPropertiesRetriever moved to MediaComponent"); }
            set { throw new NotSupportedException("MediaPropertiesRetriever moved to MediaComponent"); }
        }
    }
}
