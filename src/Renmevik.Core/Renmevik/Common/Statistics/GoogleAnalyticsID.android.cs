/*
 * Holds the tracking ID constants; GoogleAnalyticsWebHelper returns the TV ID for production and
 * the dev ID otherwise.
 */
namespace Renmevik.Common.Statistics
{
	public class GoogleAnalyticsID
	{
        /// <summary>
        /// Internal, so code outside this assembly reaches the TV and dev IDs only through
        /// GetGoogleAnalyticsTrackerId.
        /// </summary>
        internal const string GOOGLE_ANALYTICS_TV_ID = "<GA_TV_TRACKING_ID>";
		internal const string GOOGLE_ANALYTICS_DEV_ID = "<GA_DEV_TRACKING_ID>";
		public const string GOOGLE_ANALYTICS_BRANDED_APP_ID = "<GA_BRANDED_APP_TRACKING_ID>";
		public const string GOOGLE_ANALYTICS_EXPRESS_ID = "<GA_EXPRESS_TRACKING_ID>";
		public const string GOOGLE_ANALYTICS_CUSTOMER_CARE_ID = "<GA_CUSTOMER_CARE_TRACKING_ID>";

        public GoogleAnalyticsID()
		{
		}
	}
}
