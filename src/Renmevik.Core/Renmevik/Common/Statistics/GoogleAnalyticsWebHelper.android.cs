/*
 * Builds analytics JavaScript snippets and campaign-tagged URLs as plain strings. Custom
 * dimensions go into a single-quoted object literal through AppendGoogleCustomDimension, which
 * skips null or empty values and escapes the rest with EscapeScriptString; event scripts use the
 * same escaper. Enum values are sent by member name through Enum.GetName. The URL methods either
 * add utm_ parameters to a link or copy the utm_ parameters from one URL's query onto another. The
 * public builders catch exceptions and fall back to an empty object, the unchanged URL or the
 * destination URL.
 */
using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace Renmevik.Common.Statistics
{
	using System;
	using System.Linq;

	/// <summary>
	/// Builds analytics script text and campaign links as plain strings. Values are escaped
	/// before being put between single quotes in script text.
	/// </summary>
	public class GoogleAnalyticsWebHelper
	{
        private const string GOOGLE_ANALYTICS_TV_DOMAIN = "videoportal.example";
        private const string GOOGLE_ANALYTICS_DEV_DOMAIN = "corporate.example";

		/// <summary>
		/// Placeholder {0} takes the tracker ID, {1} follows a slash so page name "home" becomes
		/// '/home', and {2} takes a whole object literal such as {'dimension4':'WebPresenter'}.
		/// </summary>
		private const string GOOGLE_ANALYTICS_CUSTOM_STATS_TRACKER_SCRIPT =
			"ga('create', '{0}', 'auto', 'customStatsTracker');\n" +
			"ga('customStatsTracker.set', 'page', '/{1}');\n" +
			"ga('customStatsTracker.set', {2});\n" +
			"ga('customStatsTracker.send', 'pageview');";

		private const string GOOGLE_ANALYTICS_CUSTOMDIMEMSION_CHANNEL = "dimension1";
		private const string GOOGLE_ANALYTICS_CUSTOMDIMEMSION_COLLECTION = "dimension2";
		private const string GOOGLE_ANALYTICS_CUSTOMDIMEMSION_VIDEO = "dimension3";
        public const int GOOGLE_ANALYTICS_CUSTOMDIMEMSION_BRANDED_APP_NAME = 1;
        public const int GOOGLE_ANALYTICS_CUSTOMDIMEMSION_BRANDED_APP_CHANNEL = 2;
		private const string GOOGLE_ANALYTICS_CUSTOMDIMEMSION_APP = "dimension4";
		private const string GOOGLE_ANALYTICS_CUSTOMDIMEMSION_EMBED = "dimension5";
		private const string GOOGLE_ANALYTICS_CUSTOMDIMEMSION_MY_RENMEVIK_USER_TYPE = "dimension10";
		private const string GOOGLE_ANALYTICS_CUSTOMDIMEMSION_WEBAPP = "dimension7";
		private const string GOOGLE_ANALYTICS_CUSTOMDIMEMSION_EMBED_HOST = "dimension8";
		private const string GOOGLE_ANALYTICS_CUSTOMDIMEMSION_CHANNEL_TYPE = "dimension9";

        public const string GOOGLE_ANALYTICS_CAMPAIGN_SOURCE = "utm_source";
        public const string GOOGLE_ANALYTICS_CAMPAIGN_MEDIUM = "utm_medium";
        public const string GOOGLE_ANALYTICS_CAMPAIGN_NAME = "utm_campaign";
        public const string GOOGLE_ANALYTICS_EMAIL_MEDIUM = "email";

        /// <summary>
        /// True selects the TV ID and false the dev ID, matching the domain pair returned by
        /// GetGoogleAnalyticsTrackerDomain.
        /// </summary>
        public static string GetGoogleAnalyticsTrackerId(bool isProduction)
        {
			if (isProduction)
            {
                return GoogleAnalyticsID.GOOGLE_ANALYTICS_TV_ID;
            }
            return GoogleAnalyticsID.GOOGLE_ANALYTICS_DEV_ID;
        }

        public static string GetGoogleAnalyticsTrackerDomain(bool isProduction)
        {
			if (isProduction)
            {
                return GOOGLE_ANALYTICS_TV_DOMAIN;
            }
            return GOOGLE_ANALYTICS_DEV_DOMAIN;
        }

		/// <summary>
		/// Channel is always added, as "Platform" when ChannelId is 0 or less. Collection and video
		/// are added only when positive, and the embed host only when embedded. Example with
		/// defaults plus CollectionId 5:
		/// {'dimension1':'Platform','dimension2':'5','dimension4':'WebPresenter','dimension10':'NoAccount','dimension7':'Web','dimension9':'TVChannel','dimension5':'Hosted'}.
		/// </summary>
		public static string GetGoogleAnalyticsCustomDefinitionsForWeb(StatisticsWebCustomVar StatisticsWebCustomVar)
		{
			try
			{
				// Starting with just "{" lets AppendGoogleCustomDimension use Length > 1 to decide
				// whether a comma is needed.
				string customDimensions = "{";

				AppendGoogleCustomDimension(ref customDimensions, GOOGLE_ANALYTICS_CUSTOMDIMEMSION_CHANNEL, GetChannelIdentifier(StatisticsWebCustomVar.ChannelId));

				if (StatisticsWebCustomVar.CollectionId > 0)
				{
					AppendGoogleCustomDimension(ref customDimensions, GOOGLE_ANALYTICS_CUSTOMDIMEMSION_COLLECTION, StatisticsWebCustomVar.CollectionId.ToString());
				}

				if (StatisticsWebCustomVar.VideoId > 0)
				{
					AppendGoogleCustomDimension(ref customDimensions, GOOGLE_ANALYTICS_CUSTOMDIMEMSION_VIDEO, StatisticsWebCustomVar.VideoId.ToString());
				}

				AppendGoogleCustomDimension(ref customDimensions, GOOGLE_ANALYTICS_CUSTOMDIMEMSION_APP, GetCustomVarValue(StatisticsWebCustomVar.AppType));
				AppendGoogleCustomDimension(ref customDimensions, GOOGLE_ANALYTICS_CUSTOMDIMEMSION_MY_RENMEVIK_USER_TYPE, GetCustomVarValue(StatisticsWebCustomVar.MyRenmevikUserType));
				AppendGoogleCustomDimension(ref customDimensions, GOOGLE_ANALYTICS_CUSTOMDIMEMSION_WEBAPP, GetCustomVarValue(StatisticsWebCustomVar.WebAppType));

				AppendGoogleCustomDimension(ref customDimensions, GOOGLE_ANALYTICS_CUSTOMDIMEMSION_CHANNEL_TYPE, GetCustomVarValue(StatisticsWebCustomVar.ChannelType));

				AppendGoogleCustomDimension(ref customDimensions, GOOGLE_ANALYTICS_CUSTOMDIMEMSION_EMBED, GetCustomVarValue(StatisticsWebCustomVar.WebEmbedType));
				if (StatisticsWebCustomVar.WebEmbedType == StatisticsWebEmbedType.Embedded)
				{
					// A null or empty WebEmbedHost is skipped by AppendGoogleCustomDimension, so
					// no dimension8 key appears.
					AppendGoogleCustomDimension(ref customDimensions, GOOGLE_ANALYTICS_CUSTOMDIMEMSION_EMBED_HOST, StatisticsWebCustomVar.WebEmbedHost);
				}

				customDimensions += "}";
				return customDimensions;
			}
			catch (Exception ex)
			{
			}
			// Reached only after an exception, for example a null StatisticsWebCustomVar
			// dereferenced above.
			return "{}";
		}

        /// <summary>
        /// Returns an empty string when either the tracker ID or the page name is null or empty.
        /// Unlike the web definitions, this version carries only the collection, video and app type
        /// dimensions.
        /// </summary>
        public static string GetGoogleAnalyticsCustomStatsTrackerScript(string customStatsTrackerId, string pageName, StatisticsWebCustomVar StatisticsWebCustomVar)
        {
            if (string.IsNullOrEmpty(customStatsTrackerId))
            {
                return string.Empty;
            }
            if (string.IsNullOrEmpty(pageName))
            {
                return string.Empty;
            }

			string customDimensions = string.Empty;
			try
			{
				customDimensions = "{";

				if (StatisticsWebCustomVar.CollectionId > 0)
				{
					AppendGoogleCustomDimension(ref customDimensions, GOOGLE_ANALYTICS_CUSTOMDIMEMSION_COLLECTION, StatisticsWebCustomVar.CollectionId.ToString());
				}

				if (StatisticsWebCustomVar.VideoId > 0)
				{
					AppendGoogleCustomDimension(ref customDimensions, GOOGLE_ANALYTICS_CUSTOMDIMEMSION_VIDEO, StatisticsWebCustomVar.VideoId.ToString());
				}

				AppendGoogleCustomDimension(ref customDimensions, GOOGLE_ANALYTICS_CUSTOMDIMEMSION_APP, GetCustomVarValue(StatisticsWebCustomVar.AppType));

				customDimensions += "}";
			}
			catch (Exception ex)
			{
				// The script is still built on failure, with an empty dimensions object.
				customDimensions = "{}";
			}

			// Only the page name is escaped here, because the dimension values were escaped as
			// they were appended.
			return string.Format(GOOGLE_ANALYTICS_CUSTOM_STATS_TRACKER_SCRIPT, customStatsTrackerId, EscapeScriptString(pageName), customDimensions);
        }

		/// <summary>
		/// Returns whether a pair was added. Example: "{" plus key dimension2 and value 5 gives
		/// "{'dimension2':'5'", and a second call adds ",'dimension3':'7'".
		/// </summary>
		private static bool AppendGoogleCustomDimension(ref string customDimensions, string key, string value)
		{
			if (!string.IsNullOrEmpty(value))
			{
				if (customDimensions.Length > 1)
				{
					customDimensions += ",";
				}
				customDimensions += "\'" + key + "\'" + ":" + "\'" + EscapeScriptString(value) + "\'";
				return true;
			}
			return false;
		}

		private static string EscapeScriptString(string value)
		{
			if (value == null)
			{
				return value;
			}
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
				{
					sb.AppendFormat("\\u{0:x4}", (int)c);
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		private static string GetChannelIdentifier(long channelId)
		{
			return channelId > 0 ? channelId.ToString() : "Platform";
		}

		/// <summary>
		/// Enum.GetName returns null for a value that is not a defined member, so
		/// AppendGoogleCustomDimension then leaves that dimension out.
		/// </summary>
		private static string GetCustomVarValue(StatisticsMyRenmevikUserType myRenmevikUserType)
        {
			return Enum.GetName(typeof(StatisticsMyRenmevikUserType), myRenmevikUserType);
        }

		private static string GetCustomVarValue(StatisticsAppType appType)
		{
			return Enum.GetName(typeof(StatisticsAppType), appType);
		}

		private static string GetCustomVarValue(StatisticsChannelType channelType)
		{
			return Enum.GetName(typeof(StatisticsChannelType), channelType);
		}

		private static string GetCustomVarValue(StatisticsWebAppType webAppType)
		{
			return Enum.GetName(typeof(StatisticsWebAppType), webAppType);
		}

		private static string GetCustomVarValue(StatisticsWebEmbedType embedType)
		{
			return Enum.GetName(typeof(StatisticsWebEmbedType), embedType);
		}

		public static string BuildTackEventScript(StatisticsWebTrackingEventCategory category, string action, string label)
		{
			// A null action or label passes through EscapeScriptString as null and concatenates as
			// empty, which gives '' in the script.
			return "ga('send','event','" + EscapeScriptString(GetCategoryValue(category)) + "','" + EscapeScriptString(action) + "','" + EscapeScriptString(label) + "');";
		}

        public static string BuildTackEventScript(StatisticsWebTrackingEventCategory category, StatisticsWebTrackingEventAction action, string label)
        {
            return BuildTackEventScript(category, GetActionValue(action), label);
        }

		public static string BuildTackEventScript(StatisticsWebTrackingEventCategory category, StatisticsWebTrackingEventAction action, StatisticsWebTrackingEventLabel label)
		{
			// ToString gives the member name for a defined label, or the number for an undefined
			// one.
			return BuildTackEventScript(category, action, label.ToString());
		}
        
        public static string BuildViewTrackEventScript(StatisticsWebTrackingEventCategory category, string action, string label)
        {
            // For example, action "Share" becomes "Share-View".
            string viewAction = string.Format("{0}-View", action);
            return BuildTackEventScript(category, viewAction, label);
        }

		public static string GetCategoryValue(StatisticsWebTrackingEventCategory category)
		{
			return Enum.GetName(typeof(StatisticsWebTrackingEventCategory), category);
		}

		public static string GetActionValue(StatisticsWebTrackingEventAction action)
		{
			return Enum.GetName(typeof(StatisticsWebTrackingEventAction), action);
		}

        public static string GetNewCustomerActionValue(string actionValue, bool isTrial, bool isNewCustomer)
        {
			// The "-NC" suffix needs both flags, so "Trial" becomes "Trial-NC" only for a new
			// customer on a trial.
			if (isTrial && isNewCustomer)
            {
                return actionValue + "-NC";
            }

            return actionValue;
        }

        /// <summary>
        /// Uses &amp; when the URL already contains '?', and ? otherwise. An empty URL or parameter
        /// returns the URL unchanged, so an empty result from BuildQueryParam adds nothing.
        /// </summary>
        private static String AppendUrlQuery(String url, String queryParam)
        {
	        if (!String.IsNullOrEmpty(url) && !String.IsNullOrEmpty(queryParam)){
		        if (url.Contains("?")){
			        return url + "&" + queryParam;
			    }
		        else{
			        return url + "?" + queryParam;
			    }
			}

	        return url;
        }

        private static String BuildQueryParam(String param, String paramValue)
	    {
	        if (!String.IsNullOrEmpty(param) && !String.IsNullOrEmpty(paramValue))
	        {
	            // Only the value is percent-encoded, so "Spring Sale" becomes "Spring%20Sale"
	            // while the name is used as given.
	            return param + "=" + Uri.EscapeDataString(paramValue);
	        }
	
	        return string.Empty;
	    }

	    /// <summary>
	    /// Keeps the text after the first '?', then splits it on &amp; and =. A piece with exactly
	    /// one '=' keeps its value. Any other piece is stored under its text before the first '='
	    /// with an empty value, so "a=1&amp;b&amp;c=x=y" gives a=1, b="" and c="". Values stay
	    /// percent-encoded, and an empty query yields one empty key.
	    /// </summary>
	    private static NameValueCollection ParseQueryString(String s)
	    {
		    NameValueCollection nvc = new NameValueCollection();

		    // remove anything other than query string from url
		    if (s.Contains("?"))
		    {
			    s = s.Substring(s.IndexOf('?') + 1);
		    }
    		
		    foreach (string vp in Regex.Split(s, "&"))
		    {
			    string[] singlePair = Regex.Split(vp, "=");
			    if (singlePair.Length == 2)
			    {
				    nvc.Add(singlePair[0], singlePair[1]);
			    }
			    else
			    {
				    // only one key with no value specified in query string
				    nvc.Add(singlePair[0], string.Empty);
			    }
		    }
    		
		    return nvc;
	    }

	    /// <summary>
	    /// When a source or campaign is given, utm_medium=email comes first, then source, then
	    /// campaign. Example: "/watch" with source "newsletter" and no campaign gives
	    /// "/watch?utm_medium=email&amp;utm_source=newsletter".
	    /// </summary>
	    public static String AppendGoogleAnatyticsEmailSourceQueryParam(String url, String sourceName, String campaignName)
	    {
            try
            {
                String newUrl = url;
                if (!String.IsNullOrEmpty(newUrl))
                {
                    // Configure campaign source parameters
                    if (!String.IsNullOrEmpty(sourceName) || !String.IsNullOrEmpty(campaignName))
                    {
                        newUrl = AppendUrlQuery(newUrl, BuildQueryParam(GOOGLE_ANALYTICS_CAMPAIGN_MEDIUM, GOOGLE_ANALYTICS_EMAIL_MEDIUM));
                    }
                    if (!String.IsNullOrEmpty(sourceName))
                    {
                        newUrl = AppendUrlQuery(newUrl, BuildQueryParam(GOOGLE_ANALYTICS_CAMPAIGN_SOURCE, sourceName));
                    }
                    if (!String.IsNullOrEmpty(campaignName))
                    {
                        newUrl = AppendUrlQuery(newUrl, BuildQueryParam(GOOGLE_ANALYTICS_CAMPAIGN_NAME, campaignName));
                    }
                }
                
                return newUrl;
            }
            catch (Exception ex)
            {
            }
            return url;
	    }

        /// <summary>
        /// Copies utm_medium, utm_source and utm_campaign from the query of sourceUrl onto destUrl,
        /// matching keys without regard to case. Each key keeps its spelling and its value as it
        /// appears in the source, without re-encoding. Example: "/a?utm_source=mail&amp;x=1" onto
        /// "/b" gives "/b?utm_source=mail". If no keys match, the query string stays empty and
        /// destUrl is returned unchanged.
        /// </summary>
        public static String ForwardGoogleAnatyticsSourceQueryParam(String sourceUrl, String destUrl)
        {
            try
            {
                if (!String.IsNullOrEmpty(sourceUrl) && !String.IsNullOrEmpty(destUrl) && !String.IsNullOrEmpty(sourceUrl))
                {
                    NameValueCollection sourceQueryParams = ParseQueryString(sourceUrl);

                    // Forward the campaign query params
                    NameValueCollection forwardedQueryParams = new NameValueCollection();
                    if (sourceQueryParams != null)
                    {
                        foreach (string key in sourceQueryParams.Keys)
                        {
                            if (!String.IsNullOrEmpty(key))
                            {
                                if (key.ToLower() == GOOGLE_ANALYTICS_CAMPAIGN_MEDIUM.ToLower() ||
                                    key.ToLower() == GOOGLE_ANALYTICS_CAMPAIGN_SOURCE.ToLower() ||
                                        key.ToLower() == GOOGLE_ANALYTICS_CAMPAIGN_NAME.ToLower())
                                {
                                    // For a key repeated in the source, NameValueCollection.Get
                                    // returns all its values joined by commas.
                                    forwardedQueryParams.Add(key, sourceQueryParams.Get(key));
                                }
                            }
                        }
                    }

                    // Rebuild query string
                    string queryString = string.Empty;
                    foreach (string key in forwardedQueryParams.Keys)
                    {
                        if (!String.IsNullOrEmpty(key))
                        {
                            if (!String.IsNullOrEmpty(queryString))
                            {
                                queryString += "&";
                            }

                            queryString += key;
                            // A key with an empty value is written without '='.
                            if (!String.IsNullOrEmpty(forwardedQueryParams.Get(key)))
                            {
                                queryString += "=" + forwardedQueryParams.Get(key);
                            }
                        }
                    }

                    // Append query String to url
                    String formatedUrl = AppendUrlQuery(destUrl, queryString);
                    return formatedUrl;
                }
            }
            catch (Exception ex)
            {
            }

            return destUrl;
        }
	}
}
