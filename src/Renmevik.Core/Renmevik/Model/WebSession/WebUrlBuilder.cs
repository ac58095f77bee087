/*
 * Builds the session's web links by handing each request to a WebLinkBuilder for the session
 * manager's server. Content-context links also get an application-context bookmark, built from the
 * player context and from the session's search context and target flag.
 */
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Library.Web;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// The web links of the session's content, on the session's server, built by WebLinkBuilder;
    /// the content context (search, target, player) travels as the link's bookmark.
    /// </summary>
    public class WebUrlBuilder : IWebUrlBuilder
    {
        private readonly ISessionContext m_sessionContext;

        public WebUrlBuilder(ISessionContext sessionContext)
        {
            m_sessionContext = sessionContext;
        }

        /// <summary>
        /// A new builder is made on every access, so each link uses the server the session manager
        /// holds at that moment.
        /// </summary>
        private WebLinkBuilder LinkBuilder
        {
            get { return new WebLinkBuilder(m_sessionContext.SessionManager.Server); }
        }

        public string BuildContentReferenceWebUrl(DCPReference contentReference)
        {
            return LinkBuilder.BuildUrl(contentReference);
        }

        public string BuildContentContextWebUrl(IPlayerContext playerContext)
        {
            // A null player context passes null to BuildUrl and yields an Organizer-mode bookmark.
            return AppendContentContextUrlBookmark(LinkBuilder.BuildUrl(playerContext == null ? null : playerContext.PlayerContentReference), playerContext);
        }

        public string AppendContentContextUrlBookmark(string url, IPlayerContext playerContext)
        {
            // The pool id of the played content, or 0 when there is no player context or no
            // content reference.
            long channelId = playerContext != null && playerContext.PlayerContentReference != null ? playerContext.PlayerContentReference.PoolId : 0;
            IContentContext contentContext = new ContentContext(m_sessionContext.SearchContext, m_sessionContext.DocumentIsTarget, null);
            // Any player context selects Player mode, even one without content; only null selects
            // Organizer.
            ApplicationMode.ViewModeEnum viewMode = playerContext != null ? ApplicationMode.ViewModeEnum.Player : ApplicationMode.ViewModeEnum.Organizer;
            return LinkBuilder.AppendApplicationContextBookmark(url, new ApplicationContext(channelId, viewMode, contentContext, playerContext));
        }

        public string ReplaceContentRefUrlQueryParam(string url, DCPReference oldCcontentRef, DCPReference newContentRef)
        {
            return LinkBuilder.ReplaceContentRefQueryUrl(url, oldCcontentRef, newContentRef);
        }

        public string BuildEmbedPreviewUrl(string embedCodeIdentifier, int width, int height)
        {
            return LinkBuilder.BuildEmbedPreviewUrl(embedCodeIdentifier, width, height);
        }
    }
}
