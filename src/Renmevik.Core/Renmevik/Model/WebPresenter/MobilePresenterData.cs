/*
 * Builds the managers, caches and factories that a web presenter uses, all in one constructor, and
 * hands them out through the properties of the presenter and session context interfaces. The order
 * of construction matters. The error and freeze managers come first because other managers take
 * them. The global cache manager must exist before the location manager, retriever factories and
 * data updater, which are built over its caches. Shared static objects are wired to each new
 * instance, and the UI culture is resolved last against a supported list, falling back to English.
 * Whether the document is the filter target is stored state that an applied navigation can
 * override.
 */
#region Using directives

using System;
using System.Linq;
using System.IO;

using System.Runtime.CompilerServices;
using System.Globalization;

using Renmevik.Library.Base;

using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.WebSession;
using Renmevik.Model.SessionCommon;

using Renmevik.Common;

using Renmevik.Model;
using ILocationManager = Renmevik.Model.Presenter.ILocationManager;
using IEditionContextFactory = Renmevik.Model.Presenter.IEditionContextFactory;
using LocationManager = Renmevik.Model.PresenterCommon.LocationManager;
using EditionContextFactory = Renmevik.Model.PresenterCommon.EditionContextFactory;

#endregion


namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// Serves as both the presenter context and the session context; where the two interfaces name
    /// the same service differently, the session-side property forwards to the presenter-side one,
    /// so both return the same object.
    /// </summary>
    public class MobilePresenterData : BindableObject, IPresenterContext, ISessionContext
    {
        /// <summary>
        /// Both are assigned only by InitUICulture, at the end of construction.
        /// </summary>
        CultureInfo m_uiCulture;
        CultureInfo m_culture;

        SessionManager m_sessionManager = null;
		AccountManager m_accountManager = null;
        UserSubscriptions m_userSubscriptions = null;

        IEditionContextFactory m_editionContextFactory = null;

        IErrorManager m_errorManager = null;
        ILocationManager m_locationManager = null;
        INavigationManager m_navigationManager = null;
        IWebUrlBuilder m_webUrlBuilder = null;
        IFreezeManager m_freezeManager = null;
        /// <summary>
        /// Stored target flag, true until ResetDocumentIsTarget changes it; DocumentIsTarget
        /// ignores it while a navigation is applied.
        /// </summary>
        bool m_documentIsTarget = true;

        SearchContext m_searchContext;

        IKeywordManagerHolder m_keywordManagerHolder;

        ICommonGlobalCacheManager m_globalCacheManager = null;
        IServiceHost m_serviceHost = null;
        ILibraryDataRetrieverFactory m_librarydataRetrieverFactory;
        IPresenterItemRetrieverFactory m_presenterItemRetrieverFactory;
        IDataUpdaterFactory m_dataUpdaterFactory;
        /// <summary>
        /// Created inline, so it exists before the constructor body runs, unlike the other
        /// services, which the constructor assigns.
        /// </summary>
        IPIHelperInternal m_piHelperInternal = new RemotePIHelper();

		protected MediaManager m_mediaManager;

        /// <summary>
        /// Passes null for both the configuration and the factory, so the full constructor builds
        /// defaults for both.
        /// </summary>
        public MobilePresenterData(IPresenterItemExtensionFactory presenterItemExtensionFactory, string uiCulture, string[] supportedUICultures)
            : this(presenterItemExtensionFactory, uiCulture, supportedUICultures, null, null)
        {
        }

        public MobilePresenterData(IPresenterItemExtensionFactory presenterItemExtensionFactory, string uiCulture, string[] supportedUICultures, PresenterItemFactoryConfiguration presenterItemFactoryConfiguration)
            : this(presenterItemExtensionFactory, uiCulture, supportedUICultures, presenterItemFactoryConfiguration, null)
        {
        }

        public MobilePresenterData(
            IPresenterItemExtensionFactory presenterItemExtensionFactory,
            string uiCulture,
            string[] supportedUICultures,
            PresenterItemFactoryConfiguration presenterItemFactoryConfiguration,
            ICommonPresenterItemFactory presenterItemFactory)
        {
            // The error and freeze managers are created first because the session manager, account
            // manager and service host below take them as arguments.
            m_errorManager = new ErrorManager();
            m_freezeManager = new FreezeManager();

            m_sessionManager = new SessionManager(m_freezeManager, null, false);
            m_accountManager = new AccountManager(m_sessionManager, m_freezeManager);
            m_userSubscriptions = new UserSubscriptions(m_sessionManager);
            m_serviceHost = new ServiceHost(m_errorManager);

            if (presenterItemFactoryConfiguration == null)
            {
                // The default configuration turns on every match, scene and segment option through
                // the All values.
                presenterItemFactoryConfiguration = new PresenterItemFactoryConfiguration
                {
                    MatchConfiguration = PIMatch.Configuration.All,
                    SceneConfiguration = PIScene.Configuration.All,
                    SegmentConfiguration = PISegment.Configuration.All
                };
            }
            // A factory supplied by the caller is used as is; in that case the configuration,
            // defaulted or not, is not used anywhere in this constructor.
            if (presenterItemFactory == null)
            {
                presenterItemFactory = new PresenterItemFactory(presenterItemExtensionFactory, this, presenterItemFactoryConfiguration);
            }
            // Both the item factory and the cache manager receive this while construction is still
            // running. Fields assigned after this point, such as the search context, navigation
            // manager and location manager, are still null if read during these calls.
            m_globalCacheManager =
                new GlobalCacheManager(
                this
                , presenterItemFactory
                );

            // Fixed server address on the session manager; every instance points at the same
            // server.
            m_sessionManager.Server = "https://www.videoportal.example";

            // QueryRetryStrategy.Instance is shared, so each new instance replaces the session
            // manager set by the previous one, and the last one constructed wins.
            QueryRetryStrategy.Instance.SessionManager = m_sessionManager;

            // The navigation manager is built over the search context's navigation context, so the
            // search context must come first; DocumentIsTarget later reads that same navigation
            // context through SearchContext.
            m_searchContext = new SearchContext(new SortingContextFactory().DefaultMatchSorting);
            m_navigationManager = new NavigationManager(m_searchContext.NavigationContext, new NavigationSettings(this, null));
            // These lines depend on the cache manager built above: the location manager uses its
            // presenter data cache, and the two retriever factories and the updater factory use
            // its common cache.
            m_locationManager = new LocationManager(m_globalCacheManager.PresenterDataGlobalCache);
            m_librarydataRetrieverFactory = new LibraryDataRetrieverFactory();
            m_presenterItemRetrieverFactory = new PresenterItemRetrieverFactory(m_globalCacheManager.CommonPresenterDataGlobalCache);
            m_dataUpdaterFactory = new DataUpdaterFactory(m_globalCacheManager.CommonPresenterDataGlobalCache);


            m_keywordManagerHolder = new KeywordManagerHolder(this);
            // Takes m_locationManager, so it must follow the location manager's creation.
            m_editionContextFactory = new EditionContextFactory(m_sessionManager, m_locationManager);
            m_webUrlBuilder = new WebUrlBuilder(this);

			// All four paths resolve to the same Renmevik/Remote folder under the current user's
			// My Videos folder, so documents, media roots, cached media and data capture templates
			// share one directory.
			m_mediaManager = new MediaManager()
			{
				DocumentDirBasePath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.MyVideos), "Renmevik", "Remote"),
				MediaRootDirBasePath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.MyVideos), "Renmevik", "Remote"),
				CachedMediaDirBasePath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.MyVideos), "Renmevik", "Remote"),
				DataCaptureTemplateDirPath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.MyVideos), "Renmevik", "Remote"),
			};

            // Runs after the media manager's paths are set, so the static factory is handed a
            // fully configured instance.
            DocumentElementFactory.Initialize(m_mediaManager);

            // Runs last and always passes null for the culture argument, so the result depends
            // only on uiCulture and supportedUICultures.
            this.InitUICulture(uiCulture, null, supportedUICultures);
        }

		public CultureInfo UICulture
		{
			get { return m_uiCulture; }
		}

		public CultureInfo Culture
		{
			get { return m_culture; }
		}

		/// <summary>
		/// Fixed answers that identify the hosting mode: a web presenter, never embedded and never
		/// out of browser.
		/// </summary>
		public bool IsWeb
        {
            get { return true; }
        }

        public bool IsEmbedded
        {
            get { return false; }
        }

        public bool IsOutOfBrowser
        {
            get { return false; }
        }
        public IPIHelperInternal PIHelperInternal
        {
            get { return m_piHelperInternal; }
        }
		public IMediaManager MediaManager
		{
			get { return m_mediaManager; }
		}

        // Local session

        public ILibrarySession LibrarySession
        {
            get { return null; }
        }

        /// <summary>
        /// Session-side alias that returns the same object as LocationManager.
        /// </summary>
        public Session.ILocationManager SessionLocationManager
        {
            get { return this.LocationManager; }
        }

        public ILocationManager LocationManager
        {
            get { return m_locationManager; }
        }

        // Filter

        public SearchContext SearchContext
        {
            get { return m_searchContext; }
        }

        public bool DocumentIsTarget
        {
            // While a navigation is applied, the stored flag is ignored. The document is the
            // target unless the current navigation node yields segments.
            get {

                //disable document filter when Navigation is applied
                if ((this.SearchContext != null) && (this.NavigationManager != null) && 
                    (this.SearchContext.NavigationContext != null) && this.SearchContext.NavigationContext.HasNavigation == true)
                {
                    // Example: with a navigation applied whose current node returns segments, this
                    // yields false even after ResetDocumentIsTarget(true); any other result type
                    // yields true.
                    if (NavigationManager.GetCurrentNavigationSearchResultType() != NavigationTreeDefinitionItem.SearchResultTypeEnum.ReturnSegment)
                        return true;
                    else
                        return false;
                }
                else
                    return this.m_documentIsTarget;
            }
            // Private so that callers go through ResetDocumentIsTarget. PropertyChanged is raised
            // only when the stored flag changes, so it can fire while a navigation is applied even
            // though the getter's result stays the same.
            private set
            {
                if (this.m_documentIsTarget != value)
                {
                    m_documentIsTarget = value;
                    RaisePropertyChanged("DocumentIsTarget");
                }
            }
        }

        /// <summary>
        /// Public entry point for the private setter, with the same change-only notification.
        /// </summary>
        public void ResetDocumentIsTarget(bool documentIsTarget)
        {
            this.DocumentIsTarget = documentIsTarget;
        }

        /// <summary>
        /// Reads DocumentIsTarget, so it follows the navigation override too, not just the stored
        /// flag.
        /// </summary>
        public IFilter.FilterSourceFlags DocumentFilterSourceFlag
        {
            get
            {
                // A targeted document filters on the same source as the target; otherwise the
                // filters apply to the documents.
                if (this.DocumentIsTarget)
                {
                    return IFilter.FilterSourceFlags.SameAsTarget;
                }
                else
                {
                    return IFilter.FilterSourceFlags.Document;
                }
            }
        }

        /// <summary>
        /// Same forwarding as SessionLocationManager: the session interface gets the presenter's
        /// edition context factory.
        /// </summary>
        public Session.IEditionContextFactory SessionEditionContextFactory
        {
            get { return this.EditionContextFactory; }
        }

        // Presenter

        public IEditionContextFactory EditionContextFactory
        {
            get { return m_editionContextFactory; }
        }

        // Session manager
        public ISessionManager SessionManager
        {
            get { return m_sessionManager; }
        }

        public IAccountManager AccountManager
        {
            get { return m_accountManager; }
        }

        public IUserSubscriptions UserSubscriptions
        {
            get { return m_userSubscriptions; }
        }

        public IGlobalCacheManager GlobalCacheManager
        {
            get { return m_globalCacheManager; }
        }


        public IPlaylistManager PlaylistManager
        {
            get { throw new NotSupportedException(); }
        }

        public IErrorManager ErrorManager
        {
            get { return m_errorManager; }
        }
        public INavigationManager NavigationManager
        {
            get { return m_navigationManager; }
        }

        public IInitManager InitManager
        {
            get { throw new NotSupportedException(); }
        }

        public IFilterManager FilterManager
        {
            get { throw new NotSupportedException(); }
        }

        public IKeywordManagerHolder KeywordManagerHolder
        {
            get { return m_keywordManagerHolder; }
        }

        public ILibraryDataRetrieverFactory LibraryDataRetrieverFactory
        {
            get { return m_librarydataRetrieverFactory; }
        }

        public IPresenterItemRetrieverFactory PresenterItemRetrieverFactory
        {
            get { return m_presenterItemRetrieverFactory; }
        }

        public IDataUpdaterFactory DataUpdaterFactory
        {
            get { return m_dataUpdaterFactory; }
        }

        // Service host

        public IServiceHost ServiceHost
        {
            get { return m_serviceHost; }
        }

        public Renmevik.Component.Media.IMediaPropertiesRetriever MediaPropertiesRetriever
        {
            get { throw new NotSupportedException("MediaPropertiesRetriever moved to MediaComponent"); }
            set { throw new NotSupportedException("MediaPropertiesRetriever moved to MediaComponent"); }
        }

        public IWebUrlBuilder WebUrlBuilder
        {
            get { return m_webUrlBuilder; }
        }

        /// <summary>
        /// Use this from the main thread to freeze and unfreeze the user interface
        /// during potentially long running operations (connection, large data download etc.)
        /// </summary>
        public IFreezeManager FreezeManager
        {
            get { return m_freezeManager; }
        }

        /// <summary>
        /// Reports through the static ErrorHelper, not through the m_errorManager instance this
        /// class exposes.
        /// </summary>
        protected void ReportException(Exception ex, string s)
        {
            ErrorHelper.ReportException(ex, s);
        }

        private void InitLocalPresenterItemCollectionOrChannel(DCPReference contentReference)
        {
            if (contentReference.PoolId == 0)
                throw new PresenterModelException("CreatePresenterItemChannel: contentReference.PoolId == 0");

            DCPReference dcpReference = contentReference.CollectionId != 0
                ? new DCPReference(contentReference.PoolId, contentReference.CollectionId)
                : new DCPReference(contentReference.PoolId);

            m_globalCacheManager.CommonPresenterDataGlobalCache.FindOrCreatePresenterItem(dcpReference);
        }


        /// <summary>
        /// Set up UICulture. Should fallback to en if the specified culture is not supported by the app.
        /// </summary>
        private void InitUICulture(string uiCulture, string culture, string[] supportedUICultures)
        {
            try
            {
                // Resolution order is the given uiCulture, then the culture argument, then "en". A
                // value is kept only if it starts with one of eight language prefixes and then
                // also appears in supportedUICultures.
                string resolvedUICulture = uiCulture;

                if (string.IsNullOrEmpty(uiCulture))
                {
                    // UI culture not defined. Fallback on Web default 'en'
                    resolvedUICulture = "en";
                }
                else
                {
                    // The prefix test accepts regional forms, so "fr-CA" passes here, but it still
                    // has to pass the exact membership check below.
                    if (!resolvedUICulture.StartsWith("en") &&
                        !resolvedUICulture.StartsWith("fr") &&
                        !resolvedUICulture.StartsWith("de") &&
                        !resolvedUICulture.StartsWith("es") &&
                        !resolvedUICulture.StartsWith("it") &&
                        !resolvedUICulture.StartsWith("ko") &&
                        !resolvedUICulture.StartsWith("ja") &&
                        !resolvedUICulture.StartsWith("zh")
                    )
                    {
                        // Reached only when uiCulture has no accepted prefix; the culture argument
                        // then gets the same prefix test, and "en" is used if it is empty or also
                        // fails.
                        if (string.IsNullOrEmpty(culture))
                        {
                            resolvedUICulture = "en";
                        }
                        else
                        {
                            resolvedUICulture = culture;
                            if (!resolvedUICulture.StartsWith("en") &&
                                !resolvedUICulture.StartsWith("fr") &&
                                !resolvedUICulture.StartsWith("de") &&
                                !resolvedUICulture.StartsWith("es") &&
                                !resolvedUICulture.StartsWith("it") &&
                                !resolvedUICulture.StartsWith("ko") &&
                                !resolvedUICulture.StartsWith("ja") &&
                                !resolvedUICulture.StartsWith("zh")
                            )
                            {
                                resolvedUICulture = "en";
                            }
                        }
                    }
                }

                // Membership is an exact string comparison. With supportedUICultures {"en","fr"},
                // "fr-CA" passes the prefix test but fails here and becomes "en". A null
                // supportedUICultures makes Contains throw, which lands in the catch block.
                if (!supportedUICultures.Contains(resolvedUICulture))
                {
                    resolvedUICulture = "en";
                }

                // If building the culture throws, the catch block falls back to English.
                m_uiCulture = new CultureInfo(resolvedUICulture);

                // Sets the default for threads created afterwards; m_culture is read back from
                // CultureInfo.CurrentCulture on the calling thread rather than copied from
                // m_uiCulture.
                CultureInfo.DefaultThreadCurrentCulture = this.m_uiCulture;
                this.m_culture = CultureInfo.CurrentCulture;
            }
            catch (Exception ex)
            {
                // Any failure during resolution is reported, and the UI culture falls back to "en"
                // through the same two assignments as the normal path.
                ReportException(ex, "Startup culture");
                m_uiCulture = new CultureInfo("en");
                CultureInfo.DefaultThreadCurrentCulture = this.m_uiCulture;
                this.m_culture = CultureInfo.CurrentCulture;
            }
        }
    }
}
