/*
 * Builds permalink URLs from a host name, the Links/PermaLinkRedirect page and a permaLinkTarget
 * query parameter, optionally followed by a permaLinkSource parameter holding serialized tracking
 * info. The host is fixed at construction. Each build call creates a fresh WebLinkBuilder rooted
 * at the server root, which joins the page path and the query parameters.
 */
using System;

using Renmevik.Common.Statistics;

namespace Renmevik.Library.Web
{
	public static class PermaLinkConstants
    {
		public const string URL_TARGET_PARAM = "permaLinkTarget";
        public const string URL_APPTRACKINGINFO_PARAM = "permaLinkSource";
    }
	
    public enum PermaLinkTarget
    {
        Login,
        ForgotLogin,
        CreateAccount,
        ManageAccount,
        ManageDevices,
        NotificationsSettings,
		ManageChannelSubscriptions,
        myRenmevikPremiumTrial,
        RenewMyRenmevikPremium,
        UpgradeMyRenmevikPremium
    }

    public class PermaLinkBuilder
    {
        private const string PERMA_SCHEME = "http";
        private const string PERMA_HOST = "www.videoportal.example";
        private const string PERMA_HOST_DEV = "dcpdev.productsite.example";

        /// <summary>
        /// The bool constructor picks the production or development host and delegates, so both
        /// routes share the same empty-host check.
        /// </summary>
        public PermaLinkBuilder(bool isProduction): this(isProduction ? PermaLinkBuilder.PERMA_HOST : PermaLinkBuilder.PERMA_HOST_DEV)        
        { }

        public PermaLinkBuilder(string hostName)
        {
            // A null or empty host falls back to the production host, never the development one.
            if (string.IsNullOrEmpty(hostName))
            {
                HostName = PERMA_HOST;
            }
            else
            {
                HostName = hostName;
            }
        }

        #region Properties

        public string HostName { get; private set; }

        private string ServerRootPath
        {
            get
            {
                var uri = new UriBuilder(PERMA_SCHEME, HostName, -1);
                return uri.ToString();
            }
        }

        #endregion

        public string BuildPermaLink(PermaLinkTarget target)
        {
            var uriBuilder = new WebLinkBuilder(ServerRootPath);
            var rootUrl = uriBuilder.BuildServerAndPageUrl("Links/PermaLinkRedirect");
            // The enum name of the target, e.g. "ManageDevices", becomes the value of
            // permaLinkTarget.
            return uriBuilder.AppendUrlQuery(rootUrl, uriBuilder.BuildQueryParam(PermaLinkConstants.URL_TARGET_PARAM, target.ToString()));
        }

        public string BuildPermaLink(PermaLinkTarget target, AppTrackingInfoBase appTrackingInfo)
        {
            var permaLink = BuildPermaLink(target);            

            // append the optional apptrackinginfo query param if it exists               
            if (appTrackingInfo != null)
            {
                // A new WebLinkBuilder is needed here because the one in the other overload is
                // local to it; the tracking parameter is appended after the target parameter.
                var uriBuilder = new WebLinkBuilder(ServerRootPath);
                permaLink = uriBuilder.AppendUrlQuery(permaLink, uriBuilder.BuildQueryParam(PermaLinkConstants.URL_APPTRACKINGINFO_PARAM, appTrackingInfo.Serialize()));
            }

            return permaLink;
        }
    }
}
