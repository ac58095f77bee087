using System;
using System.Linq;

using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.DCPSecurity.Base;


namespace Renmevik.Library.Web
{
    /// <summary>
    /// Utilitary class used to parse URL and create fully-aware renmevik.tv <see cref="ApplicationContext" />,
    /// as well as <see cref="LimitedAccessRequest" /> object.
    /// </summary>
    public class WebLinkParser
    {
        private Uri m_uri;
        
        /// <summary>
        /// constructor.
        /// Throws <exception name="ArgumentException">An exception if the given string is not parseable at all, ie not a valid URI.</exception>
        /// </summary>
        /// <param name="url">the URL to open</param>
        public WebLinkParser(String url)
        {
            try
            {
                // Construct the URI
                m_uri = new Uri(url, UriKind.Absolute);
                // Only absolute http or https URLs are accepted. Any failure, including this
                // check, surfaces as ArgumentException.
                if (m_uri.Scheme.ToLower() != "http" && m_uri.Scheme.ToLower() != "https")
                {
                    throw new ArgumentException("provided URI is not a http(s) scheme URI");
                }
            }
            catch (Exception e)
            {
                throw new ArgumentException("Invalid url to parse", e);
            }
        }

        //
        // First series of properties - make it easier to know which kind of URLs are parsed
        //
        
        
        /// <summary>
        /// Returns the host name of current URL
        /// </summary>
        public string HostName
        {
            get
            {
                return m_uri.Host;
            }
        }

        /// <summary>
        /// Returns true if current URL seems to be a development URL (192.168.168...., localhost or what we assume as being dev URLs)
        /// note that EXCEPTION MAY BE THROWN if the current hostname is null or empty string
        /// </summary>
        public bool IsDevelopmentUrl
        {
            get
            {
                try
                {
                    // An address is a development URL if it contains "192.168.168" or "localhost",
                    // or if it contains "dev." and ends with ".com", compared case-insensitively.
                    // This list differs from the markers in AppLinkBuilder.
                    return !string.IsNullOrEmpty(HostName) &&
                           (HostName.Contains("192.168.168") ||
                            HostName.Contains("localhost") ||
                            (HostName.ToLower().Contains("dev.") && HostName.ToLower().EndsWith(".com")));
                }
                catch (Exception)
                {
                }

                return false;
            }
        }

        /// <summary>
        /// Returns true if current URL seems to be a PRODUCTION URL (not dev)
        /// note that EXCEPTION MAY BE THROWN if the current hostname is null or empty string
        /// </summary>
        public bool IsProductionUrl
        {
            get
            {
                return !IsDevelopmentUrl;
            }
        }

        /// <summary>
        /// Returns true if current URL seems to be a PRODUCTION URL that Renmevik monitors (ie RENMEVIK-controlled production URL
        /// and RENMEVIK short URLs)
        /// note that EXCEPTION MAY BE THROWN if the current hostname is null or empty string
        /// </summary>
        public bool IsOfficialRenmevikProductionUrl
        {
            get
            {
                // Production hosts must also contain "renmevik", or be the short-URL host, to count
                // as official.
                if (IsProductionUrl)
                {
                    // Production url could be any host with the flag "renmevik"
                    if (HostName.ToLower().Contains("renmevik"))
                    {
                        return true;
                    }

                    // Or a shorturl
                    if (IsRenmevikShortUrl)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Returns true if current URL is a shorturl
        /// </summary>
        public bool IsRenmevikShortUrl
        {
            get
            {
                // For a development host, any name containing "short" counts as a short URL. For
                // production, only an exact ordinal match on the short-URL host counts.
                if (IsDevelopmentUrl)
                {
                    // Assume a dev url is a shorturl if it contains the term "short"
                    return HostName.ToLower().Contains("short");
                }
                return string.CompareOrdinal(m_uri.Host.ToLower(), "shorturl.example") == 0;
            }
        }

        /// <summary>
        /// Returns the short name of the current URL
        /// </summary>
        public string ShortName
        {
            get
            {
                if (!IsRenmevikShortUrl)
                {
                    throw new InvalidOperationException("Cannot get short name from non-short urls.");
                }
                return m_uri.AbsolutePath.Trim('/');
            }
        }

        //
        // Second series of property/function - make it easier to manipulate real renmevik.tv URLs, extract context, etc...
        //

        /// <summary>
        /// Get the application context inside the URL.
        /// Throws an invalid operation exception if it is attemped to be called for a short URL (the context cannot be get but a web service norammy has to be called before)
        /// </summary>
        /// <returns>The Application context encoded in the URL, or null if no any was found</returns>
        public IApplicationContext GetApplicationContext()
        {
            // A short URL holds no reference of its own, so it must be expanded through the web
            // service before parsing.
            if (IsRenmevikShortUrl)
            {
                throw new InvalidOperationException("Cannot get context from short urls. Must call LookupShortURL on web service before.");
            }

            DCPReference dcpReference = WebQueryStringParser.GetDCPRefFromUrlParam(m_uri.AbsoluteUri);
            // Without a positive pool id, the URL gives no context and the method returns null.
            if (dcpReference != null && dcpReference.PoolId > 0)
            {
                IApplicationContext appContext = WebQueryStringParser.GetApplicationContextFromUrlFragmentOrUrlParam(dcpReference, m_uri.AbsoluteUri);
                ApplicationMode.ViewModeEnum appModeEnum = GetApplicationMode(dcpReference, appContext);
                
                // For player, it is a PlayerContext... look for Player context
                if (appModeEnum == ApplicationMode.ViewModeEnum.Player)
                {
                    IContentContext cContext = appContext != null ? appContext.ContentContext : null;
                    IPlayerContext pContext = appContext != null ? appContext.PlayerContext : null;

                    // Create default player context if not found
                    if (pContext == null && dcpReference.MatchId > 0)
                    {
                        // A default player context is built only when the reference names a match.
                        // Otherwise the player context stays null.
                        pContext = new PlayerContext(dcpReference);
                    }
                    return new ApplicationContext(dcpReference.PoolId, appModeEnum, cContext, pContext);
                }
                else
                {
                    IContentContext cContext = appContext != null ? appContext.ContentContext : null;

                    // Create default content context if not found
                    if (cContext == null)
                    {
                        bool autoSubscribe = true;
                        // Without a context in the URL, this builds a default context that
                        // subscribes automatically and carries the collection id only when it is
                        // positive.
                        cContext = new ContentContext(new SearchContext(), autoSubscribe, dcpReference.CollectionId > 0 ? dcpReference.CollectionId : (long?)null);
                    }

                    return new ApplicationContext(dcpReference.PoolId, appModeEnum, cContext, null);
                }
            }

            return null;
        }

        /// <summary>
        /// internal needs for seriazing url
        /// </summary>
        /// <param name="dcpReference"></param>
        /// <param name="appContext"></param>
        /// <returns></returns>
        private ApplicationMode.ViewModeEnum GetApplicationMode(DCPReference dcpReference, IApplicationContext appContext)
        {
            // Determine if is Collection or Match View in case it is not specified in the query string
            if (dcpReference != null && dcpReference.PoolId > 0)
            {
                // return the application mode from the application context if specified
                if (appContext != null)
                {
                    // When a context is present, only its Player view mode is honoured. Any other
                    // mode gives Organizer, even if the reference has a match id.
                    if (appContext.ApplicationMode.ViewMode == ApplicationMode.ViewModeEnum.Player)
                        return ApplicationMode.ViewModeEnum.Player;
                }
                    // ... otherwise, get the app mode from the provided dcp reference
                // Is match view when has match id in dcpid
                else if (dcpReference.MatchId > 0)
                {
                    return ApplicationMode.ViewModeEnum.Player;
                }
            }

            // Default to the organizer's grid list
            return ApplicationMode.ViewModeEnum.Organizer;
        }

        /// <summary>
        /// Return the limited access request object from the current query string if it is found, valid, and appliable (ID + CollectionId), or null.
        /// Throws an invalid operation exception if it is attemped to be called for a short URL (the context cannot be get but a web service norammy has to be called before)
        /// </summary>
        /// <returns></returns>
        public LimitedAccessRequest GetLimitedAccessRequest()
        {
            if (IsRenmevikShortUrl)
            {
                throw new InvalidOperationException("Cannot get limited access from short urls. Must call LookupShortURL on web service before.");
            }

            // write code equivalent to  WebQueryStringParser.GetApplicationContextFromUrlQuery but do not build the app mode and the app context
            // we dont need to the AppMode and the app context for limited access request
            string urlQueryString = WebQueryStringParser.GetUrlQueryString(m_uri.AbsoluteUri);

            // A limited access request needs all three: "sh=li" (case-insensitive), a parseable
            // "aid" GUID, and a content reference with a positive collection id.
            System.Collections.Specialized.NameValueCollection queryStringParams = WebQueryStringParser.GetQueryStringParams(urlQueryString, true);
            if (queryStringParams != null && queryStringParams.Count > 0 )
            {
                // Exit if not a LAS - sharingType parameter must be set
                string shareType = queryStringParams[UrlParamConstants.SHARINGTYPE_PARAM];
                // Any other sharing type, or none, means this is not a limited-access link.
                if (string.IsNullOrEmpty(shareType) || String.Compare(shareType, UrlParamConstants.SHARINGTYPE_LIMITED, true) != 0)
                {
                    return null;
                }

                // Get the accessID (valid GUID required)
                string accessId = queryStringParams[UrlParamConstants.ACCESSID_PARAM];
                Guid accessIdValue = Guid.Empty;
                // A missing or malformed access id gives null instead of an exception.
                if (!Guid.TryParse(accessId, out accessIdValue))
                {
                    return null;
                }

                // The content ref must be "partial", ie at least contain a collectionId in current cases
                DCPReference dcpReference = WebQueryStringParser.GetDCPRefParamFromQueryString(urlQueryString);
                // Only the access id and collection id are carried over. The pool and match ids in
                // the reference are ignored.
                if (dcpReference != null && dcpReference.CollectionId > 0)
                {
                    LimitedAccessRequest las = new LimitedAccessRequest();
                    las.AccessId = accessIdValue;
                    las.CollectionId = dcpReference.CollectionId;
                    return las;
                }
            }
            return null;
        }

        #region compatibilitylayer
        /// <summary>
        /// dedazgnage application layer from where url was clicked compatibility mode:
        /// if a renmevik.tv url clicked with a non-deeplink application, redirect to
        /// webbrowser at now
        /// </summary>
        public bool MustBeHandledByApps
        {
            get
            {
                if (IsRenmevikShortUrl)
                {
                    throw new InvalidOperationException("Cannot check if MustHandledByApps. Must call LookupShortURL on web service before.");
                }
                // Videos and player pages always go to the apps. Dispatch pages go only when they
                // carry a valid limited-access request.
                if ((IsVideosPage || IsPlayerPage))
                {
                    return true;
                }
                if (IsDispatchPage && GetLimitedAccessRequest() != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// internal readings of page classes
        /// </summary>
        /// <param name="webPage"></param>
        /// <returns></returns>
        private bool IsPage(WebPageEnum webPage)
        {
            // This is a substring match, case-insensitive, anywhere in the path. "/Player"
            // therefore also matches "/PlayerPlaylist" and "/x/Player".
            return !string.IsNullOrEmpty(m_uri.AbsolutePath) && m_uri.AbsolutePath.IndexOf("/" + webPage.ToString(), StringComparison.OrdinalIgnoreCase) >= 0;
        }
        private bool IsVideosPage { get { return IsPage(WebPageEnum.Videos); } }
        private bool IsPlayerPage { get { return IsPage(WebPageEnum.Player) || IsPlayerPlaylistPage; } }
        private bool IsPlayerPlaylistPage { get { return IsPage(WebPageEnum.PlayerPlaylist); } }
        private bool IsDispatchPage { get { return IsPage(WebPageEnum.Dispatch); } }

        #endregion
    }
}
