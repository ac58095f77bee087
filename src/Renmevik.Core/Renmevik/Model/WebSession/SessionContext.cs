/*
 * Builds and holds the services for one web session. The constructor wires them in dependency
 * order: the freeze manager before the session manager, the session manager before the retry
 * strategy, account, subscription and edition objects, and the search context before the
 * navigation manager that reads its NavigationContext. It then picks the UI culture. Most
 * properties just return these objects. MediaManager and LibrarySession return null, and
 * PlaylistManager, FilterManager and MediaPropertiesRetriever throw NotSupportedException.
 * DocumentIsTarget is the only value that changes after construction, and DocumentFilterSourceFlag
 * is derived from it.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Model.SessionCommon;
using System;
using System.Globalization;
using System.Linq;

namespace Renmevik.Model.WebSession
{
    public class SessionContext
        : Renmevik.Common.BindableObject, ISessionContext
    {

        /// <summary>
        /// Culture selection runs last, so every service exists before InitUICulture can report an
        /// error. A null supportedUICultures makes Contains throw inside InitUICulture's try block,
        /// which ends in the English fallback rather than a failed constructor.
        /// </summary>
        public SessionContext(string uiCulture, string[] supportedUICultures)
        {
            m_documentIsTarget = true;
            // This must come before the navigation manager, which is built from
            // m_searchContext.NavigationContext.
            m_searchContext = new SearchContext(new SortingContextFactory().DefaultMatchSorting);

            m_locationManager = new LocationManager();
            m_errorManager = new ErrorManager();
            m_freezeManager = new FreezeManager();

            m_sessionManager = new SessionManager(m_freezeManager, null, false);
            m_sessionManager.Server = "https://www.sportvideo.example";

            // QueryRetryStrategy.Instance is shared, so every new SessionContext replaces the
            // session manager set by any earlier one.
            QueryRetryStrategy.Instance.SessionManager = m_sessionManager;
            m_serviceHost = new ServiceHost(m_errorManager);
            
            m_accountManager = new AccountManager(m_sessionManager, m_freezeManager);
            m_userSubscriptions = new UserSubscriptions(m_sessionManager);

            m_editionContextFactory = new EditionContextFactory(m_sessionManager, m_locationManager);
            m_librarydataRetrieverFactory = new LibraryDataRetrieverFactory();
            // The builder receives this before InitUICulture runs, so UICulture and Culture are
            // still null at this point.
            m_webUrlBuilder = new WebUrlBuilder(this);	
            INavigationSettings navigationSettings = new NavigationSettings(this, null);
            m_navigationManager = new NavigationManager(m_searchContext.NavigationContext,navigationSettings);       

            // The display culture is passed as null, so a UI culture outside the accepted prefixes
            // falls straight to "en".
            InitUICulture(uiCulture, null, supportedUICultures);
        }        

        #region ISessionContext Members

        public virtual CultureInfo UICulture
        {
            get { return m_uiCulture; }
        }
        public virtual CultureInfo Culture
        {
            get { return m_culture; }
        }
        public virtual bool IsWeb { get { return true; } }
        public virtual bool IsEmbedded { get { return false; } }
        public virtual bool IsOutOfBrowser { get { return false; } }
        public virtual IMediaManager MediaManager
        {
            // This is always null in the web session, so callers must check for it before use.
            get { return null; }
        }
        public virtual ILibrarySession LibrarySession
        {
            get { return null; }
        }
        public virtual SearchContext SearchContext
        {
            get { return m_searchContext; }
        }
        public virtual ILocationManager SessionLocationManager
        {
            get { return m_locationManager; }
        }
        public virtual LocationContext LocationContext
        {
            get { return m_locationManager.LocationContext; }
        }
        public virtual INavigationManager NavigationManager
        {
            get
            {
                return m_navigationManager;
            }
        }           

        public IEditionContextFactory SessionEditionContextFactory
        {
            get { return m_editionContextFactory; }
        }   
        
        public virtual bool DocumentIsTarget
        {
            get { return m_documentIsTarget; }
            // The setter is private; ResetDocumentIsTarget is the public way to change the value.
            private set
            {
                // Change notification is raised only on a real change; setting the same value is a
                // no-op.
                if (m_documentIsTarget != value)
                {
                    m_documentIsTarget = value;
                    RaisePropertyChanged("DocumentIsTarget");
                }
            }
        }

        public virtual void ResetDocumentIsTarget(bool documentIsTarget)
        {
            DocumentIsTarget = documentIsTarget;
        }

        public virtual Library.Base.IFilter.FilterSourceFlags DocumentFilterSourceFlag
        {
            get 
            {
                // True maps to SameAsTarget and false maps to Document.
                return DocumentIsTarget ? Library.Base.IFilter.FilterSourceFlags.SameAsTarget : Library.Base.IFilter.FilterSourceFlags.Document;
            }
        }        

        public virtual ISessionManager SessionManager
        {
            get { return m_sessionManager; }
        }
        public virtual IAccountManager AccountManager
        {
            get { return m_accountManager; }
        }
        public virtual IUserSubscriptions UserSubscriptions
        {
            get { return m_userSubscriptions; }
        }
        public virtual IPlaylistManager PlaylistManager
        {
            get
            {
                // The web session offers no playlist manager, so any access fails.
                throw new NotSupportedException();
            }
        }        
        public virtual IFilterManager FilterManager
        {
            get 
            {
                throw new NotSupportedException(); 
            }
        }
        public virtual ILibraryDataRetrieverFactory LibraryDataRetrieverFactory
        {
            get
            {
                return m_librarydataRetrieverFactory;
            }
        }
        public virtual Renmevik.Component.Media.IMediaPropertiesRetriever MediaPropertiesRetriever
        {
            get { throw new NotSupportedException("MediaPropertiesRetriever moved to MediaComponent"); }
            set { throw new NotSupportedException("MediaPropertiesRetriever moved to MediaComponent"); }
        }
        public virtual IErrorManager ErrorManager
        {
            get { return m_errorManager; }
        }
        public virtual IServiceHost ServiceHost
        {
            get { return m_serviceHost; }
        }
        
        public virtual IFreezeManager FreezeManager
        {
            get { return m_freezeManager; }
        }
        public virtual IWebUrlBuilder WebUrlBuilder
        {
            get { return m_webUrlBuilder; }
        }

        #endregion        

        #region Text Options

        /// <summary>
        /// Example: "de-CH" passes the prefix check, but then must appear exactly in
        /// supportedUICultures. A list holding only "de" turns it into "en". "pt-BR" fails the
        /// prefix check, and with a null culture it also becomes "en".
        /// </summary>
        protected virtual void InitUICulture(string uiCulture, string culture, string[] supportedUICultures)
        {
            try
            {
                //init UI culture
                string cul = uiCulture;
                if (string.IsNullOrEmpty(uiCulture))
                {
                    cul = "en";
                }
                else if (!cul.StartsWith("en") && !cul.StartsWith("fr") && !cul.StartsWith("de") && !cul.StartsWith("it") && !cul.StartsWith("ko") && !cul.StartsWith("ja") && !cul.StartsWith("zh"))
                {
                    //fall back to display culture
                    if (string.IsNullOrEmpty(culture))
                    {
                        cul = "en";
                    }
                    else
                    {
                        cul = culture;
                        if (!cul.StartsWith("en") && !cul.StartsWith("fr") && !cul.StartsWith("de") && !cul.StartsWith("it") && !cul.StartsWith("ko") && !cul.StartsWith("ja") && !cul.StartsWith("zh"))
                            cul = "en";
                    }
                }
                //ensure the supported cultures have been supplied, otherwise fallback to English
                if (!supportedUICultures.Contains(cul))
                    cul = "en";
                // An unknown culture name makes this constructor throw, which the catch below
                // handles.
                m_uiCulture = new CultureInfo(cul);

                //init culture
                m_culture = CultureInfo.CurrentCulture;
            }
            catch (Exception ex)
            {
                // After a failure both fields are still set: the UI culture is English and the
                // culture is the thread's current culture, so neither getter returns null
                // afterwards.
                ReportException(ex, "Startup culture");
                m_uiCulture = new CultureInfo("en");
                m_culture = CultureInfo.CurrentCulture;
            }
        }

        /// <summary>
        /// This is virtual so a subclass can redirect startup error reporting. It is called from
        /// within the constructor, before any subclass constructor body has run.
        /// </summary>
        protected virtual void ReportException(Exception ex, String s)
        {
            ErrorHelper.ReportException(ex, s);
        }

        #endregion

        private CultureInfo m_uiCulture;
        private CultureInfo m_culture;
        private SearchContext m_searchContext;
        /// <summary>
        /// This is held as the concrete type, not the interface, because the constructor sets
        /// Server on it.
        /// </summary>
        private SessionManager m_sessionManager;
        private AccountManager m_accountManager;
        private UserSubscriptions m_userSubscriptions;
        private IFreezeManager m_freezeManager;
        private IErrorManager m_errorManager;
        private ILocationManager m_locationManager;
        private IEditionContextFactory m_editionContextFactory;
        private INavigationManager m_navigationManager;
        private IWebUrlBuilder m_webUrlBuilder;
        /// <summary>
        /// Starts true, so DocumentFilterSourceFlag begins as SameAsTarget.
        /// </summary>
        private bool m_documentIsTarget;
        private IServiceHost m_serviceHost;
        private ILibraryDataRetrieverFactory m_librarydataRetrieverFactory;
    }
}
