using System;

using Renmevik.Library.Base;
using Renmevik.Library.Common;

namespace Renmevik.Library.Web
{
    /// <summary>
    /// Utilitary class used to build web links corresponding to our Presentation websites.
    /// </summary>
    public class WebLinkBuilder
    {
        /// <summary>
        /// Constants
        /// </summary>
        public const string URL_HASH_STRING = "#";
        public const string PATH_PREFIX = "/";
        public const string GOOGLE_CRAWLER_TAG = "!";
        
        /// <summary>
        /// Login messages are used in Web .NET to be displayed in a predefined message in the Login form.
        /// </summary>
        public enum LoginMessageType
        {
            NO_MESSAGE = 0,
            LOG_IN_FOR_ADDING_DOC_TO_FAVORITES = 1,
            LOG_IN_FOR_ADDING_CHANNEL_TO_FAVORITES = 2,
            LOG_IN_FOR_SUBSCRIPTION = 3,
            ACCESS_DENIED = 4,
            LOG_IN_FOR_ADDING_COMMENT = 5,
            TOKEN_EXPIRED = 6,
            CHANNEL_EXPIRED = 7,
            LOG_IN_FOR_FILTERING_EVENTS = 8,
            LOG_IN_FOR_MYRENMEVIK_TRIAL = 9,
            LOG_IN_TO_DELETE_ACCOUNT = 10
        };

        /// <summary>
        /// The value always ends with "/", so a page name can be appended directly.
        /// </summary>
        private string          m_serverRootPathAndPort     = string.Empty;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="serverRootPathAndPort">The server path and port to use as base link. Cannot be null or empty</param>
        public WebLinkBuilder(string serverRootPathAndPort)
        {
            if (string.IsNullOrEmpty(serverRootPathAndPort))
                throw new ArgumentException("WebLinkBuilder cannot be created with a null or empty server path.");
            
            m_serverRootPathAndPort = serverRootPathAndPort;
            if (!m_serverRootPathAndPort.EndsWith(PATH_PREFIX))
                m_serverRootPathAndPort += PATH_PREFIX;
        }

        /// <summary>
        /// Returns the URL of the given page on the server
        /// </summary>
        /// <param name="page">the page to open</param>
        /// <returns>The new URL</returns>
        public string BuildServerAndPageUrl(string page)
        {
            // There is no escaping or validation; page is appended as given.
            return m_serverRootPathAndPort + page;
        }

        /// <summary>
        /// Returns the built URL for the given web page (prefixing with server address in a .NET web impl.)
        /// </summary>
        /// <param name="webPage"></param>
        /// <returns></returns>
        protected string BuildServerAndPageUrl(WebPageEnum webPage)
        {
            return BuildServerAndPageUrl(BuildWebPageUrlFilename(webPage));
        }

        /// <summary>
        /// Builds the filename corresponding to the specified web page.
        /// </summary>
        /// <param name="webPage">web page to find name from.</param>
        /// <returns>the corresponding filename corresponding to the provided <paramref name="webPage" /></returns>
        protected string BuildWebPageUrlFilename(WebPageEnum webPage)
        {
            // The URL filename is the enum member name, so renaming a WebPageEnum member changes
            // the URL. WebLinkParser.IsPage matches on the same names.
            return webPage.ToString();
        }

        /// <summary>
        /// Appends the Content Reference Query to the provided page. All combinations (including null or empty arguments) are
        /// are allowed. It returns 
        /// the <paramref name="page" /> + QueryString ? "&amp;" : "?" + ContentRef query param.
        /// 
        /// No encoding is done. The provided param and the new return url is not uri encoded.
        /// </summary>
        /// <param name="page">the URL to append the new parameter to</param>
        /// <param name="contentRef">the <see cref="DCPReference" /> to append as URL parameter</param>
        /// <returns>A new URL string</returns>
        public string AppendContentRefQueryUrl(string page, DCPReference contentRef)
        {
            string url = page;
            if (contentRef != null)
            {
                url = AppendUrlQuery(url, BuildContentRefQueryParam(contentRef));
            }
            return url;
        }

        /// <summary>
        /// Appends a query param to an URL.
        /// </summary>
        /// <param name="queryParam">the param to append</param>
        /// <param name="url">the uri to append the new parameter to</param>
        /// <returns>A new URL string</returns>
        public string AppendUrlQuery(string url, string queryParam)
        {
            // A null or empty url or parameter returns the url unchanged. This lets callers pass
            // the empty result of BuildQueryParam without a check.
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(queryParam))
                return url;

            // Any "?" decides the separator. "p" becomes "p?a=1", then "p?a=1&b=2".
            if (url.Contains("?"))
            {
                return url + "&" + queryParam;
            }
            else
            {
                return url + "?" + queryParam;
            }
        }

        /// <summary>
        /// Appends a bookmark to an URL.
        /// </summary>
        /// <param name="bookmark">the bookmark to append</param>
        /// <param name="url">the uri to append the new bookmark to</param>
        /// <returns>A new URL string</returns>
        private string AppendUrlBookmark(string url, string bookmark, bool appendGoogleCrawlerTag)
        {
            if (url==null || string.IsNullOrEmpty(bookmark))
                return url;

            string urlBuild = url;

            // The result has the form url + "#" + "!" (when the tag is on) + escaped bookmark, for
            // example "p#!ctx%3D1".
            urlBuild += URL_HASH_STRING;

            if (appendGoogleCrawlerTag)
                urlBuild += GOOGLE_CRAWLER_TAG;

            // Bookmark part has same rules for escaping as query parts.
            urlBuild += Uri.EscapeDataString(bookmark);

            return urlBuild;
        }

        /// <summary>
        /// Based on .NET code (System.Web.WebUtility)
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        public Uri AppendUriQuery(Uri uri, string query)
        {
            // UriBuilder.Query includes the leading '?'. Length > 1 means there is at least one
            // real parameter, and Substring(1) drops the '?' before "&" + query is added.
            UriBuilder uriBuilder = new UriBuilder(uri);
            if (query != null && query.Length > 0)
            {
                if (uriBuilder.Query != null && uriBuilder.Query.Length > 1)
                    uriBuilder.Query = uriBuilder.Query.Substring(1) + '&' + query;
                else
                    uriBuilder.Query = query;
            }
            return uriBuilder.Uri;
        }
        
        /// <summary>
        /// Returns the URL parameter name and value for the content reference contained in the provided
        /// <paramref name="contentRef" />
        /// </summary>
        /// <param name="contentRef">the dcp reference to build the reference from</param>
        /// <returns>a new URL parameter consisting of the DCP reference name and its value</returns>
        public string BuildContentRefQueryParam(DCPReference contentRef)
        {
            if (contentRef != null)
            {
                // The reference uses its path form. The value is escaped by BuildQueryParam.
                return BuildQueryParam(UrlParamConstants.CONTENTREF_PARAM, contentRef.ToPathStringForm());
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the url of provided page with old content ref query replaced by new one. If the provided <paramref name="page" />
        /// does not contain any content ref, the content ref will be added as URL parameter.
        /// </summary>
        /// <remarks>
        /// This method does resolve the whole URL to know is has a content ref part inside. It uses the provided
        /// old content ref and compare the ref as string.
        /// </remarks>
        /// <param name="page">The URL to replace the content ref query in</param>
        /// <param name="oldCcontentRef">Old content ref</param>
        /// <param name="newContentRef">New content ref</param>
        /// <returns>The new URL</returns>
        public string ReplaceContentRefQueryUrl(string page, DCPReference oldCcontentRef, DCPReference newContentRef)
        {
            string oldQuery = BuildContentRefQueryParam(oldCcontentRef);
            string newQuery = BuildContentRefQueryParam(newContentRef);
            // This is a plain string replace, so every occurrence of the old "CR=..." text is
            // replaced. When the old reference is null or absent, the new one is appended instead.
            if (!string.IsNullOrEmpty(oldQuery) && page.LastIndexOf(oldQuery) >= 0)
            {
                return page.Replace(oldQuery, newQuery);
            }
            else
            {
                return AppendUrlQuery(page, newQuery);
            }
        }

        /// <summary>
        /// Returns an URL parameter consisting of combining and encoding the provided <paramref name="param" /> and
        /// <paramref name="paramValue" />
        /// </summary>
        /// <param name="param">the parameter name</param>
        /// <param name="paramValue">the parameter value</param>
        /// <returns>the parameter name and its value</returns>
        public string BuildQueryParam(string param, string paramValue)
        {
            // An empty value drops the whole parameter, so no bare "name=" is ever produced.
            if (string.IsNullOrEmpty(param) || string.IsNullOrEmpty(paramValue))
            {
                return string.Empty;
            }
            else
            {
                // Only the value is escaped. The name is expected to be one of the short constants
                // in UrlParamConstants.
                return param + "=" + EscapeDataString(paramValue);
            }
        }

        #region Protected fun
        public string HomeUrl { get { return BuildServerAndPageUrl(WebPageEnum.Home); } }
        public string SignUpUrl { get { return BuildServerAndPageUrl(WebPageEnum.SignUp); } }
        protected string ChannelHomeUrl { get { return BuildServerAndPageUrl(WebPageEnum.ChannelHome); } }
        public string VideosUrl { get { return BuildServerAndPageUrl(WebPageEnum.Videos); } }
        protected string PlayerUrl { get { return BuildServerAndPageUrl(WebPageEnum.Player); } }
        protected string LoginUrl { get { return BuildServerAndPageUrl(WebPageEnum.Login); } }
        public string EmbedPreviewUrl { get { return BuildServerAndPageUrl(WebPageEnum.EmbedPreview); } }
        #endregion

        /// <summary>
        /// Build a URL for the Login page in .NET Web.
        /// </summary>
        /// <param name="redirectUrl">The URL the client should be redirected to after login in successfully. Set to null or empty if not applicable.</param>
        /// <returns></returns>
        public string BuildLoginUrl(String redirectUrl)
        {
            return BuildLoginUrl(LoginMessageType.NO_MESSAGE, redirectUrl);
        }

        /// <summary>
        /// Build a URL for the Login page in .NET Web.
        /// </summary>
        /// <param name="messageType">Optional message type to display in the login page.</param>
        /// <param name="redirectAfterLoginUrl">The URL the client should be redirected to after login in successfully. Set to null or empty if not applicable.</param>
        /// <returns></returns>
        public string BuildLoginUrl(LoginMessageType messageType, String redirectAfterLoginUrl)
        {
            string resultUrl = this.LoginUrl;

            // Message
            if (messageType != LoginMessageType.NO_MESSAGE)
            {
                // The message travels as its int value, for example TOKEN_EXPIRED becomes
                // "LMsg=6". Renumbering LoginMessageType changes what the login page shows.
                resultUrl = this.AppendUrlQuery(resultUrl, BuildQueryParam(UrlParamConstants.LOGIN_MESSAGE_PARAM, ((int)messageType).ToString()));
            }

            // Redirect.
            resultUrl = this.AppendRedirectUrl(resultUrl, redirectAfterLoginUrl);

            return resultUrl;
        }

        /// <summary>
        /// Appends the redirect URL query to the given URL string.
        /// </summary>
        /// <remarks>
        /// Note that the given Url will be uri escaped in the result.
        /// </remarks>
        /// <param name="url"></param>
        /// <param name="redirectUrl"></param>
        /// <returns></returns>
        public string AppendRedirectUrl(string url, String redirectUrl)
        {
            string resultUrl = url;
            if (!string.IsNullOrEmpty(redirectUrl))
            {
                string builtUrl = redirectUrl;
                // The redirect URL is escaped here, and BuildQueryParam escapes it again.
                builtUrl = EscapeDataString(builtUrl);
                resultUrl = this.AppendUrlQuery(resultUrl, BuildQueryParam(UrlParamConstants.LOGIN_REDIRECT_PARAM, builtUrl));
            }

            return resultUrl;
        }

        /// <summary>
        /// Build a URL for the Print page, with the content reference when it is complete.
        /// </summary>
        /// <param name="contentRef"></param>
        /// <returns></returns>
        public string BuildPrintUrl(DCPReference contentRef)
        {
            // Build the url with the AppId (pool id) in the query parameters (using the content ref wrapper function)
            string printUrl = BuildServerAndPageUrl(WebPageEnum.Print);
            // The reference is added only when pool, collection and match ids are all non-zero.
            // Otherwise the bare Print page is returned.
            if (contentRef != null && contentRef.PoolId != 0 && contentRef.CollectionId != 0 && contentRef.MatchId != 0)
            {
                printUrl = AppendContentRefQueryUrl(printUrl, contentRef);
            }

            return printUrl;
        }
        
        /// <summary>
        /// Append the dcp reference to the page prefix specified
        /// </summary>
        /// <param name="fullPageUrl"></param>
        /// <param name="dcpReference"></param>
        /// <returns></returns>
        protected virtual string BuildPageUrl(string fullPageUrl, DCPReference dcpReference)
        {
            if (dcpReference != null)
            {
                return AppendUrlQuery(fullPageUrl, BuildContentRefQueryParam(dcpReference));
            }
            else
            {
                return fullPageUrl;
            }
        }

        /// <summary>
        /// Build an url corresponding to the provided dcp reference arguement. Depending on the dcp reference, we construct
        /// a page url (Home, Channel home, Player, Videos,..)
        /// </summary>
        /// <remarks>
        /// This method DOES produce a valid URL even for incomplete dcp references (for example, containg only a channel name), 
        /// which in fact builds an URL pointing to the Channel Home page for the corresponding channel.
        /// 
        /// Note that possible null value or partial dcpReference values are checked, and valid URL are built anyway.
        /// </remarks>
        /// <param name="dcpReference"></param>
        /// <returns></returns>
        public string BuildUrl(DCPReference dcpReference)
        {
            if (dcpReference != null)
            {
                // A match or collection goes to the presenter URL. A reference with neither goes
                // to the channel home page with the reference attached.
                if (dcpReference.MatchId != 0 || dcpReference.CollectionId != 0)
                {
                    return BuildPresenterUrl(dcpReference);
                }
                else
                {
                    return BuildPageUrl(this.ChannelHomeUrl, dcpReference);
                }
            }
            else  
            {
                return this.HomeUrl;
            }
        }

        /// <summary>
        /// Returns the application URL to use for given DCP Reference. In .NET Web impl., this is called to open a new browser url page for the given DCP reference.
        /// </summary>
        /// <param name="dcpReference">the DCP reference to build an URL for. Note that this method is returning an invalid (empty) URL for null or invalid areguments.</param>
        /// <returns>The built URL or an empty string in invalid input (null value or partial dcpReference)</returns>
        public string BuildPresenterUrl(DCPReference dcpReference)
        {
            return BuildPresenterUrl(dcpReference, false);

        }

        /// <summary>
        /// Returns the application URL to use for given DCP Reference. In .NET Web impl., this is called to open a new browser url page for the given DCP reference.
        /// </summary>
        /// <param name="collectionContext">Indicate if the url is called from the collection context. If true: a url parameter is added to the url to indicate that the reference model must contain a collection context</param>
        /// <param name="dcpReference">the DCP reference to build an URL for. Note that this method is returning an invalid (empty) URL for null or invalid areguments.</param>
        /// <returns>The built URL or an empty string in invalid input (null value or partial dcpReference)</returns>
        public string BuildPresenterUrl(DCPReference dcpReference, bool collectionContext)
        {
            // A reference without a pool id gives the Home URL, not an empty string.
            if (dcpReference != null && dcpReference.PoolId != 0)
            {
                // For a complete match URL, the url includes the dcp reference to the match in the player url.
                // For a collection or a channel, we open the videos page with the dcp reference in the url
                String pageUrl = dcpReference.MatchId != 0 ? this.PlayerUrl : this.VideosUrl;
                String result = BuildPageUrl(pageUrl, dcpReference);

                // Add collection context if specified.
                if (collectionContext && dcpReference.MatchId != 0)
                {
                    // The collection flag is added only for match links, giving
                    // "...Player?CR=...&CL=1".
                    result = AppendUrlQuery(result, BuildQueryParam(UrlParamConstants.COLLECTION_CONTEXT_PARAM, UrlParamConstants.COLLECTION_CONTEXT_ENABLER.ToString()));
                }

                return result;
            }
            else
            {
                return this.HomeUrl;
            }
        }

        
        /// <summary>
        /// Appends the given AppliationContext to the given url as a bookmark.
        /// 
        /// This has been developped to append application context to a deep link url.
        /// </summary>
        /// <param name="url"></param>
        /// <param name="applicationContext"></param>
        /// <returns></returns>
        public string AppendApplicationContextBookmark(string url, IApplicationContext applicationContext)
        {
            if (applicationContext != null)
            {
                // The serialized context goes into the fragment, prefixed with "#!" while the
                // crawler tag is enabled.
                return AppendUrlBookmark(url, applicationContext.Serialize(), UrlParamConstants.ENABLE_GOOGLE_CRAWLER_TAG);
            }
            return url;
        }

        /// <summary>
        /// Build the URL of the Embed Code preview page which will be displayed in an iframe.
        /// </summary>
        /// <param name="embedCodeIdentifier">The unique identifier of the embed code</param>
        /// <param name="width">The width of the embed code iframe</param>
        /// <param name="height">The height of the embed code iframe</param>
        /// <returns></returns>
        public string BuildEmbedPreviewUrl(string embedCodeIdentifier, int width, int height)
        {
            string resultUrl = EmbedPreviewUrl;
            resultUrl = AppendUrlQuery(resultUrl, BuildQueryParam(UrlParamConstants.EMBED_CODE_ID, embedCodeIdentifier));
            // Width and height are always appended, even when 0, because their string forms are
            // never empty. An empty identifier is skipped.
            resultUrl = AppendUrlQuery(resultUrl, BuildQueryParam(UrlParamConstants.EMBED_CODE_WIDTH, width.ToString()));
            resultUrl = AppendUrlQuery(resultUrl, BuildQueryParam(UrlParamConstants.EMBED_CODE_HEIGHT, height.ToString()));
            return resultUrl;
        }

        /// <summary>
        /// Utilitary method that escape the given string as it should when used in URI (including URL)
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string EscapeDataString(string s)
        {
            // Uri.EscapeDataString throws on null, so callers must check for null first.
            // BuildQueryParam already does.
            return Uri.EscapeDataString(s);
        }
        
    }
}
