/*
 * Holds the shared services and startup state for the web presenter, and runs its startup
 * sequence. The constructor builds every manager in dependency order and shares the global cache
 * among the location manager, retriever factories and data updater. Init then fills in location,
 * search context, navigation, search target and culture, and seeds the cache from the content
 * reference. After that it takes either the hosted path or the embedded path. The hosted path
 * loads the match at once; the embedded path waits for a web service version check to finish and
 * then loads playlists or the match.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Session;
using Renmevik.Model.SessionCommon;
using Renmevik.Model.WebSession;
using Renmevik.DCPSecurity.Base;
using LocationManager = Renmevik.Model.PresenterCommon.LocationManager;
using EditionContextFactory = Renmevik.Model.PresenterCommon.EditionContextFactory;

namespace Renmevik.Model.WebPresenter
{
	public class PresenterData 
		: BindableObject
		, IPresenterContext
		, IInitManager
	{
	    /// <summary>
	    /// Both cultures stay null until InitUICulture runs inside Init.
	    /// </summary>
	    private CultureInfo m_uiCulture;
		private CultureInfo m_culture;

		/// <summary>
		/// Both flags are fixed in the constructor from InitParams.ApplicationType; a type that is
		/// neither Embedded nor OutOfBrowser leaves both false.
		/// </summary>
		private bool m_isEmbedded;
        private bool m_isOutOfBrowser;

		private InitParams m_initParams;

		private Presenter.IEditionContextFactory m_editionContextFactory;

		private SessionManager m_sessionManager;
		private AccountManager m_accountManager;
		private UserSubscriptions m_userSubscriptions;
		private IPlaylistManager m_playlistManager;
		private IErrorManager m_errorManager;
		private IFilterManager m_filterManager;
		private Presenter.ILocationManager m_locationManager;
		private INavigationManager m_navigationManager;
		private IWebUrlBuilder m_webUrlBuilder;
		private IFreezeManager m_freezeManager;
		/// <summary>
		/// Null until InitSearchContext runs; DocumentIsTarget checks it for null because it can be
		/// read before Init.
		/// </summary>
		private SearchContext m_searchContext;
		/// <summary>
		/// Starts as true in the constructor, is overwritten from InitParams by InitSearchTarget,
		/// and is overridden by active navigation in the DocumentIsTarget getter.
		/// </summary>
		private bool m_documentIsTarget;
		private IKeywordManagerHolder m_keywordManagerHolder;
		private ICommonGlobalCacheManager m_globalCacheManager; 
		private IServiceHost m_serviceHost;
		private ILibraryDataRetrieverFactory m_libraryDataRetrieverFactory;
		private IPresenterItemRetrieverFactory m_presenterItemRetrieverFactory;
		private IDataUpdaterFactory m_dataUpdaterFactory;
		private IPIHelperInternal m_piHelperInternal;

        public PresenterData(IPresenterItemExtensionFactory presenterItemExtensionFactory, InitParams initParams)
            : this(presenterItemExtensionFactory, initParams, null)
        {
        }

        public PresenterData(IPresenterItemExtensionFactory presenterItemExtensionFactory, InitParams initParams, PresenterItemFactoryConfiguration presenterItemFactoryConfiguration)
		{
            // The order of creation matters: each manager receives the managers built before it.
            // The freeze manager goes to the session and account managers, the error manager goes
            // to the service host, and the global cache goes to the location manager, retriever
            // factory and updater factory.
            m_initParams = initParams;
            m_piHelperInternal = new RemotePIHelper();
			m_isEmbedded = initParams.ApplicationType == ApplicationType.Embedded;
            m_isOutOfBrowser = initParams.ApplicationType == ApplicationType.OutOfBrowser;
			m_freezeManager = new FreezeManager();
			m_sessionManager = new SessionManager(m_freezeManager, initParams.SecurityToken, initParams.IsUserLoggedIn);
			m_accountManager = new AccountManager(m_sessionManager, m_freezeManager);
			m_userSubscriptions = new UserSubscriptions(m_sessionManager);
			m_errorManager = new ErrorManager();
			m_documentIsTarget = true;
            m_serviceHost = new ServiceHost(m_errorManager);
            if (presenterItemFactoryConfiguration == null)
            {
                // With no configuration given, match, scene and segment presenter items are all
                // created with their All configuration.
                presenterItemFactoryConfiguration = new PresenterItemFactoryConfiguration
                {
                    MatchConfiguration = PIMatch.Configuration.All,
                    SceneConfiguration = PIScene.Configuration.All,
                    SegmentConfiguration = PISegment.Configuration.All
                };
            }
            // The global cache, keyword holder, playlist manager and URL builder receive this
            // while the constructor is still running. Fields assigned later in the constructor,
            // and those set by Init, are still null at that point.
            m_globalCacheManager = new GlobalCacheManager(this, presenterItemExtensionFactory, presenterItemFactoryConfiguration);
            
			m_locationManager = new LocationManager(m_globalCacheManager.PresenterDataGlobalCache);
			m_libraryDataRetrieverFactory = new LibraryDataRetrieverFactory();
			m_presenterItemRetrieverFactory = new PresenterItemRetrieverFactory(m_globalCacheManager.CommonPresenterDataGlobalCache);
			m_dataUpdaterFactory = new DataUpdaterFactory(m_globalCacheManager.CommonPresenterDataGlobalCache);
			m_keywordManagerHolder = new KeywordManagerHolder(this);
			// A playlist list is handed over only for embedded startup; in every other case the
			// playlist manager starts with null.
			m_playlistManager = new PlaylistManager(this, initParams.IsEmbedded ? initParams.PlaylistList : null);
			m_filterManager = new FilterManager();
			m_webUrlBuilder = new WebUrlBuilder(this);

			m_editionContextFactory = new EditionContextFactory(m_sessionManager, m_locationManager);

			// The holder keeps a reference back to this object through the handler for as long as
			// the holder lives.
			m_keywordManagerHolder.KeywordUpdated += new KeywordUpdatedHandler(m_keywordManagerHolder_KeywordUpdated);
		}

        #region properties

		public CultureInfo UICulture
		{
			get { return m_uiCulture; }
		}

		public CultureInfo Culture
		{
			get { return m_culture; }
		}

		public bool IsWeb
		{
			get { return true; }
		}
		
		public bool IsEmbedded
		{
			get { return m_isEmbedded; }
		}

        public  bool IsOutOfBrowser
        {
            get { return m_isOutOfBrowser; }
        }

		public Session.ILocationManager SessionLocationManager
		{
			get { return LocationManager; }
		}

		public Presenter.ILocationManager LocationManager
		{
			get { return m_locationManager; }
		}

		public SearchContext SearchContext
		{
			get { return m_searchContext; }
		}

		/// <summary>
		/// Raises PropertyChanged only when the stored flag changes. Readers of DocumentIsTarget
		/// may still get a different value while navigation is active.
		/// </summary>
		public void ResetDocumentIsTarget(bool documentIsTarget)
		{
			this.DocumentIsTarget = documentIsTarget;
		}

		public bool DocumentIsTarget
		{
			get 
			{
				// Active navigation overrides the stored flag: a segment result makes the
				// document part of the search, any other result type makes it the target.
				if (this.SearchContext != null && this.NavigationManager != null && this.SearchContext.NavigationContext != null )
				{
					if (SearchContext.NavigationContext.HasNavigation == true)
					{
						if (NavigationManager.GetCurrentNavigationSearchResultType() == NavigationTreeDefinitionItem.SearchResultTypeEnum.ReturnSegment)
						{
							return false;
						}
						return true;
					}
				}
				return m_documentIsTarget; 
			}
			// The private setter and the change check stop PropertyChanged from being raised for
			// writes that leave the value unchanged.
			private set
			{
                if (m_documentIsTarget != value)
                {
                    m_documentIsTarget = value;
                    this.RaisePropertyChanged("DocumentIsTarget");
                }
			}
		}

		/// <summary>
		/// Follows DocumentIsTarget, so navigation can change which flag is returned without any
		/// change to the stored field.
		/// </summary>
		public IFilter.FilterSourceFlags DocumentFilterSourceFlag
		{
			get
			{
				if (this.DocumentIsTarget)
				{
					// Document is the target of the search
					return IFilter.FilterSourceFlags.SameAsTarget;
				}
				else
				{
					// Document is part of the search,
					// the filters apply to the documents
					return IFilter.FilterSourceFlags.Document;
				}
			}
		}

		public Session.IEditionContextFactory SessionEditionContextFactory
		{
			get { return this.EditionContextFactory; }
		}

		public Presenter.IEditionContextFactory EditionContextFactory
		{
			get { return m_editionContextFactory; }
		}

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
			get { return m_playlistManager; }
		}

		public IErrorManager ErrorManager
		{
			get { return m_errorManager; }
		}

		public INavigationManager NavigationManager
		{
			get { return m_navigationManager; }
		}

		public IFilterManager FilterManager
		{
			get { return m_filterManager; }
		}

		public IKeywordManagerHolder KeywordManagerHolder
		{
			get { return m_keywordManagerHolder; }
		}

		public ILibraryDataRetrieverFactory LibraryDataRetrieverFactory
		{
			get { return m_libraryDataRetrieverFactory; }
		}

		public IPresenterItemRetrieverFactory PresenterItemRetrieverFactory
		{
			get { return m_presenterItemRetrieverFactory; }
		}

		public IDataUpdaterFactory DataUpdaterFactory
		{
			get { return m_dataUpdaterFactory; }
		}

		public IServiceHost ServiceHost
		{
			get { return m_serviceHost; }
		}

		public Renmevik.Component.Media.IMediaPropertiesRetriever MediaPropertiesRetriever
		{
			// Both accessors always throw, so callers of IPresenterContext must not use this
			// member on the web side.
			get { throw new NotSupportedException("MediaPropertiesRetriever moved to MediaComponent"); }
			set { throw new NotSupportedException("MediaPropertiesRetriever moved to MediaComponent"); }
		}

		public IMediaManager MediaManager
		{
			get { return null; }
		}

		public ILibrarySession LibrarySession
		{
			get { return null; }
		}

		public IWebUrlBuilder WebUrlBuilder
		{
			get { return m_webUrlBuilder; }
		}

		public IFreezeManager FreezeManager
		{
			get { return m_freezeManager; }
		}

		public IPIHelperInternal PIHelperInternal
		{
			get { return m_piHelperInternal; }
		}

        #endregion
		
		#region Init & Specialized for remote or embedded

		/// <summary>
		/// Steps run in a fixed order: location, search context with navigation, search target and
		/// culture come before the content reference check. As a result, the cultures and
		/// navigation exist even when Init returns false. The result is true only when the
		/// reference points into a match, scene or segment. Any exception is reported rather than
		/// rethrown. If it happens before that check, false is returned; if it happens in the
		/// hosted or embedded step, true can still be returned.
		/// </summary>
		public bool Init()
        {
            bool isMatchOrSceneOrSegmentRef = false;
			try
			{
				InitParams initParms = m_initParams;
				InitLocationContext(initParms);
				InitSearchContext(initParms);
				InitSearchTarget(initParms);
				InitUICulture(initParms.UICulture, initParms.Culture);
				DCPReference contentReference = m_initParams.ContentReference;
				// A missing reference raises MissingContentReference through the error manager and
				// stops startup before any cache seeding or server setup.
				if (contentReference == null)
				{
                    ErrorManager.RaiseError(
                        this,
                        new PresenterDataErrorException(PresenterDataErrorExceptionDetail.MissingContentReference));
                    return false;
				}

				// A reference with PoolId 0 throws here. The catch below reports it, and Init
				// returns false because the flag has not been set yet.
				InitLocalPresenterItemCollectionOrChannel(contentReference);

                isMatchOrSceneOrSegmentRef = contentReference.IsMatch || contentReference.IsScene || contentReference.IsSegment;

				if (!m_isEmbedded)
				{
					InitHosted(initParms, isMatchOrSceneOrSegmentRef);
                }
				else
				{
					InitEmbedded(initParms);
				}
			}
			catch (Exception exception)
			{
				this.ReportException(exception, "Startup");
			}
            return isMatchOrSceneOrSegmentRef;
		}

        /// <summary>
        /// Loads the match that holds the content reference, passing the full reference as well so
        /// the match load can use the scene or segment inside it.
        /// </summary>
        public void LoadInitHostedMatch()
        {
            m_globalCacheManager.LoadMatch(m_initParams.ContentReference.MatchOf() , m_initParams.ContentReference);
        }

        /// <summary>
        /// Playlists take precedence over the content reference. Otherwise the reference must point
        /// into a match, scene or segment, or MissingContentReference is raised. The method expects
        /// m_initParams.ContentReference to be non-null, which Init checks before it reaches the
        /// embedded path.
        /// </summary>
        public void LoadInitEmbeddedMatchOrPlaylistContext()
        {
            if (m_playlistManager.HasPlaylists)
            {
                m_playlistManager.LoadPlaylistContext();
                return;
            }
            // use info from cds reference
            DCPReference contentReference = m_initParams.ContentReference;
            if (contentReference.IsMatch || contentReference.IsScene || contentReference.IsSegment)
            {
                m_globalCacheManager.LoadMatch(contentReference.MatchOf(), contentReference);
            }
            else
            {
                ErrorManager.RaiseError(
                    this,
                    new PresenterDataErrorException(PresenterDataErrorExceptionDetail.MissingContentReference));
            }
        }

		#endregion

		#region Methods

		protected void ReportException(Exception ex, string s)
		{
			ErrorHelper.ReportException(ex, s);
		}

        #endregion

        #region Private methods

		/// <summary>
		/// An empty or null Server is replaced with InitParams.RENMEVIK_TV and written back into
		/// initParams, so later readers of initParams see the same server.
		/// </summary>
		void InitEmbedded(InitParams initParams)
		{
			if( string.IsNullOrEmpty(initParams.Server) )
			{
				initParams.Server = InitParams.RENMEVIK_TV;
			} 
			SessionManager.Server = initParams.Server;
			// ServerBaseUrl is static and must be set before CheckWebServiceVersion creates its
			// client.
			WebServiceClient.ServerBaseUrl = initParams.Server;

		    // Loading is deferred: the match or playlist context is loaded only from the
		    // version-check completion handler.
		    this.CheckWebServiceVersion();
		}

		private void CheckWebServiceVersion()
		{
			WebServiceClient webServiceClient = WebServiceClient.Create();
			webServiceClient.GetWebServiceVersionCompleted += new EventHandler<AsyncCompletedEventArgs<string>>(
				this.service_GetWebServiceVersionCompleted);
			webServiceClient.GetWebServiceVersionAsync();
		}

		/// <summary>
		/// Runs when the asynchronous version call completes. A failed call is passed to the error
		/// manager as it is. If the comparer ranks the server's version string above this client's
		/// InterfaceVersion, WebRuntimeShouldBeUpdated is raised and nothing is loaded. Otherwise,
		/// when the server's version is equal or lower, the embedded content load starts.
		/// </summary>
		private void service_GetWebServiceVersionCompleted(object sender, AsyncCompletedEventArgs<string> e)
        {
            Exception ex = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (ex == null)
            {
				string serverWebServiceVersion = e.Result;
				string webServiceVersion = WebServiceClient.InterfaceVersion;

				if (DataComparer.CompareVersionStrings(serverWebServiceVersion, webServiceVersion) > 0)
				{
					ErrorManager.RaiseError(
						this,
						new PresenterDataErrorException(PresenterDataErrorExceptionDetail.WebRuntimeShouldBeUpdated));
					return;
				}

				this.LoadInitEmbeddedMatchOrPlaylistContext();
			}
			else
			{
				ErrorManager.RaiseError(this, ex);
			}
		}

		/// <summary>
		/// For Hosted the base URL comes from DomainHelper and replaces initParams.Server. Other
		/// non-embedded types, such as OutOfBrowser, use the Server value they were given. The
		/// session manager and the static web service client both get the same URL before any
		/// presenter item is seeded.
		/// </summary>
		protected void InitHosted(InitParams initParams, bool isMatchOrSceneOrSegmentRef)
		{
			string baseUrl = null;
			if (initParams.ApplicationType == ApplicationType.Hosted)
			{
				baseUrl = DomainHelper.GetBaseUrl();
				initParams.Server = baseUrl;
			}
			else
			{
				baseUrl = initParams.Server;
			}
			SessionManager.Server = baseUrl;

			WebServiceClient.ServerBaseUrl = baseUrl;

            if (SessionManager.IsUserLoggedIn)
            {
                UserInfo userInfo = SessionManager.UserInfo;
            }


            // The basic items are seeded into the cache before LoadMatch runs, so the match load
            // finds channel, collection and match entries already present.
            this.InitHostedPresenterItems(initParams, isMatchOrSceneOrSegmentRef);
            if (isMatchOrSceneOrSegmentRef)
            {
                m_globalCacheManager.LoadMatch(initParams.ContentReference.MatchOf(), initParams.ContentReference);
            }
		}

		/// <summary>
		/// Each basic object is cached only when its ids agree with the content reference. For
		/// example, a ChannelBasic with Id 7 is seeded for PoolId 7 and skipped for PoolId 8. A
		/// match also needs both CollectionId and MatchId to agree, and the reference must point
		/// into a match, scene or segment.
		/// </summary>
		private void InitHostedPresenterItems(InitParams initParams, bool isMatchOrSceneOrSegmentRef)
		{
            if (initParams.ChannelBasic != null &&
				initParams.ContentReference != null &&
				initParams.ChannelBasic.Id == initParams.ContentReference.PoolId)
			{
                this.m_globalCacheManager.CommonPresenterDataGlobalCache.UpdateOrCreatePresenterItem(initParams.ChannelBasic);
			}

            if (initParams.CollectionBasic != null &&
				initParams.ContentReference != null &&
				initParams.CollectionBasic.Id == initParams.ContentReference.CollectionId)
			{
                // The cached item is the one returned by the cache, not the basic object passed
                // in, so IsBrowsable is set on the instance that other code will see.
                IPresenterItem collectionPIFromGlobalCache = this.m_globalCacheManager.CommonPresenterDataGlobalCache.UpdateOrCreatePresenterItem(initParams.CollectionBasic);
                if (collectionPIFromGlobalCache is Model.Presenter.IPresenterItemCollection)
                {
                    (collectionPIFromGlobalCache as Model.Presenter.IPresenterItemCollection).IsBrowsable = true;
                }
			}

            if (isMatchOrSceneOrSegmentRef &&
                initParams.MatchBasic != null &&
				initParams.ContentReference != null &&
				initParams.MatchBasic.CollectionId == initParams.ContentReference.CollectionId &&
                initParams.MatchBasic.Id == initParams.ContentReference.MatchId)
			{
                this.m_globalCacheManager.CommonPresenterDataGlobalCache.UpdateOrCreatePresenterItem(initParams.MatchBasic);
			}
		}
	
		/// <summary>
		/// Makes sure the cache holds the item at the reference's collection level, or at the pool
		/// level when CollectionId is 0. For example, PoolId 3 with CollectionId 0 finds or creates
		/// the item for pool 3 alone.
		/// </summary>
		private void InitLocalPresenterItemCollectionOrChannel(DCPReference contentReference)
		{
			if (contentReference.PoolId == 0)
			{
				throw new PresenterModelException("CreatePresenterItemChannel: contentReference.PoolId == 0");
			}

            DCPReference scopeAndCollectionDCPRef = null;
		    if (contentReference.CollectionId != 0)
		    {
		        scopeAndCollectionDCPRef = new DCPReference(contentReference.PoolId, contentReference.CollectionId);
		    }
		    else 
		    {
                scopeAndCollectionDCPRef = new DCPReference(contentReference.PoolId);
            }

            IPresenterItem collectionLocalSearchContextItem = m_globalCacheManager.CommonPresenterDataGlobalCache.FindOrCreatePresenterItem(scopeAndCollectionDCPRef);

		}

		/// <summary>
		/// Initialize Location context from initParams
		/// </summary>
		private void InitLocationContext(InitParams initParams)
		{
            // A null reference gives LocationContext(0); Init reports the missing reference later,
            // after this context is set.
            LocationContext locationContext = null;
			if (initParams.ContentReference == null)
			{
                locationContext = new LocationContext(0);
			}
            else if (IsContentRelatedToCollection(initParams))
			{
                locationContext = new LocationContext(initParams.ContentReference.PoolId, initParams.ContentReference.CollectionId);
			}
			else  
			{
                locationContext = new LocationContext(initParams.ContentReference.PoolId);
			}

            this.LocationManager.Init(locationContext);
		}

		/// <summary>
		/// The search context is deep-cloned, so later changes to it do not touch the context held
		/// in InitParams. The navigation manager is built on the clone's NavigationContext, so both
		/// share that object.
		/// </summary>
		private void InitSearchContext(InitParams initParams)
		{
			if (initParams.MatchSearchContext != null)
			{
				SearchContext matchSearchContext = (SearchContext)initParams.MatchSearchContext.DeepClone();
				m_searchContext = matchSearchContext;
            }
            else
            {
                m_searchContext = new SearchContext(new SortingContextFactory().DefaultMatchSorting);
            }

			NavigationSettings navigationSettings = new NavigationSettings(this, initParams.NavigationTreeDefinitionList);
			m_navigationManager = new NavigationManager(m_searchContext.NavigationContext, navigationSettings);
        }

		private void InitSearchTarget(InitParams initParams)
		{
			// Assigns the field directly, so no PropertyChanged is raised during startup.
			m_documentIsTarget = initParams.DocumentIsTarget;
		}

        /// <summary>
        /// Set the UI culture based on UICulture and Culture, falling back to english for unsupported cultures,
        /// and use it as the default thread culture.
        /// </summary>
        /// <param name="uiCulture"></param>
        private void InitUICulture(string uiCulture, string culture)
        {
            // Worked cases: uiCulture "pt-BR" with culture "fr-FR" gives "fr-FR". "pt-BR" with an
            // empty culture gives "en". "de-AT" is kept as it is whatever culture says. The
            // culture argument is read only when uiCulture is set but not accepted.
            try
            {
                string resultCultureString = uiCulture;

                // initParams.UICulture is null, default it to english
                if (string.IsNullOrEmpty(uiCulture))
                {
                    resultCultureString = "en";
                }
                else if (!(resultCultureString.StartsWith("en") ||
                    resultCultureString.StartsWith("fr") ||
                    resultCultureString.StartsWith("de") ||
                    resultCultureString.StartsWith("es") ||
					resultCultureString.StartsWith("it") ||
					resultCultureString.StartsWith("ko") ||
					resultCultureString.StartsWith("ja") ||
					resultCultureString.StartsWith("zh")))
                {
					if (string.IsNullOrEmpty(culture))
					{
						resultCultureString = "en";
					}
					else
					{
						// in this case set culture to culture # uiculture
						resultCultureString = culture;
						if (!(resultCultureString.StartsWith("en") ||
							resultCultureString.StartsWith("fr") ||
							resultCultureString.StartsWith("de") ||
							resultCultureString.StartsWith("es") ||
							resultCultureString.StartsWith("it") ||
							resultCultureString.StartsWith("ko") ||
							resultCultureString.StartsWith("ja") ||
							resultCultureString.StartsWith("zh")))
						{
							resultCultureString = "en";
						}
					}
                }

                m_uiCulture = new System.Globalization.CultureInfo(resultCultureString);
                // Sets the process-wide default culture, then m_culture takes whatever
                // CurrentCulture reports after that assignment.
                CultureInfo.DefaultThreadCurrentCulture = m_uiCulture;

                m_culture = CultureInfo.CurrentCulture;
            }
            catch (Exception ex)
            {
                // If a culture name cannot be built, the error is reported and both cultures fall
                // back to English so startup can go on.
                this.ReportException(ex, "Startup culture");
                m_uiCulture = new CultureInfo("en");
                CultureInfo.DefaultThreadCurrentCulture = m_uiCulture;
                m_culture = CultureInfo.CurrentCulture;
            }
        }

		/// <summary>
		/// The &amp;&amp; binds tighter than the ||, so a match id only matters when
		/// RestrictContentToCollection is false. For example, CollectionId 5 with MatchId 9 gives
		/// false unless RestrictContentToCollection is true, and CollectionId 5 with MatchId 0
		/// gives true.
		/// </summary>
		private bool IsContentRelatedToCollection(InitParams initParams)
		{
            if (initParams.ContentReference == null ||
                initParams.ContentReference.CollectionId == 0 ||
                initParams.ContentReference.MatchId != 0 && !initParams.RestrictContentToCollection)
            {
                return false;
            }

            return true;
        }

		void m_keywordManagerHolder_KeywordUpdated(KeywordManagerType keywordManagerType
												, Keyword oldPrefix
												, Keyword newPrefix)
		{
			// Document keyword changes rename keywords on scenes; every other keyword manager
			// type updates segments.
			if (keywordManagerType == KeywordManagerType.Document)
			{
				// The visitor walks the whole common cache tree and changes only items of the
				// given type, replacing oldPrefix with newPrefix.
				IPresenterItemVisitor visitor = new UpdatePresenterItemKeywordVisitor(PresenterItemTypeEnum.Scene, oldPrefix, newPrefix);
				this.m_globalCacheManager.CommonPresenterDataGlobalCache.VisitTree(visitor);
			}
			else
			{
				IPresenterItemVisitor visitor = new UpdatePresenterItemKeywordVisitor(PresenterItemTypeEnum.Segment, oldPrefix, newPrefix);
				this.m_globalCacheManager.CommonPresenterDataGlobalCache.VisitTree(visitor);
			}
		}

        #endregion
    }
}
