/*
 * Pulls query parameters and fragments out of shared URLs and turns them into a DCPReference, read
 * from the "CR" parameter, and an application context. In
 * GetApplicationContextFromUrlFragmentOrUrlParam, a reference with a positive pool id causes a
 * context to be deserialized from the URL fragment first, then from the "ctx" query parameter.
 * That context is accepted only if its channel matches the pool. Parsing failures are caught and
 * reported as null rather than thrown.
 */
using System;
using System.Collections.Specialized;

using Renmevik.Library.Base;
using Renmevik.Library.Common;

namespace Renmevik.Library.Web
{
    public class WebQueryStringParser
    {
        #region Constants

        protected const string QUERY_DELIMITER = "?";

        #endregion
        /// <summary>
        /// Null or empty input gives null, not an empty collection, so callers test for both. With
        /// unhashed true, everything from an escaped "#" onward is dropped before parsing.
        /// </summary>
        public static NameValueCollection GetQueryStringParams(string queryString, bool unhashed = true)
        {
            if (!string.IsNullOrEmpty(queryString))
            {
                string query = queryString;
                if (unhashed)
                    query = GetUnHashedQuery(queryString);

                return System.Web.HttpUtility.ParseQueryString(query);
            }
            return null;
        }

        public static string GetUnHashedQuery(string queryString)
        {
            if (!string.IsNullOrEmpty(queryString))
            {
                // This searches for the escaped form "%23", not a literal "#", so "a=1%23x"
                // becomes "a=1" while a raw "#" is left in place.
                var hashIndex = queryString.IndexOf(Uri.EscapeDataString("#"));
                if (hashIndex >= 0)
                {
                    return queryString.Substring(0, hashIndex);
                }
            }
            return queryString;
        }

        public static string GetUrlQueryString(string url)
        {
            try
            {
                var queryDelimiterIndex = url.IndexOf(QUERY_DELIMITER);
                if (queryDelimiterIndex >= 0)
                {
                    var queryString = url.Substring(queryDelimiterIndex + QUERY_DELIMITER.Length);
                    var fragmentIndex = queryString.IndexOf("#");
                    if (fragmentIndex >= 0)
                        queryString = queryString.Substring(0, fragmentIndex);
                    return queryString;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string GetUrlUnescapedFragment(string url)
        {
            try
            {
                var fragmentIndex = url.IndexOf("#");
                if (fragmentIndex >= 0)
                {
                    // The text after the first "#" is handed on for decoding; a "#!" prefix is
                    // dealt with in UnescapeFragment.
                    return UnescapeFragment(url.Substring(fragmentIndex + "#".Length));
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string UnescapeFragment(string fragment)
        {
            if (!string.IsNullOrEmpty(fragment))
            {
                // A leading "!" is removed before decoding, so "!a%20b" becomes "a b"; UrlDecode
                // also turns "+" into a space.
                if (fragment.StartsWith("!"))
                    fragment = fragment.Substring("!".Length, fragment.Length - "!".Length);
                return System.Web.HttpUtility.UrlDecode(fragment);
            }
            return string.Empty;
        }

        public static DCPReference GetDCPRefFromUrlParam(string url)
        {
            if (string.IsNullOrEmpty(url))
                return null;

            // A URL with no query gives "", which GetQueryStringParams maps to null, so the result
            // is null.
            return GetDCPRefParamFromQueryString(GetUrlQueryString(url));
        }

        public static DCPReference GetDCPRefParamFromQueryString(string queryString)
        {
            NameValueCollection parameters = GetQueryStringParams(queryString);

            // if any params were found
            if (parameters != null && parameters.Count > 0)
            {
                // extract the dcp ref param value
                var dcpRefParam = parameters["CR"];
                // A value the DCPReference constructor rejects by throwing is reported as null.
                if (!string.IsNullOrEmpty(dcpRefParam))
                {
                    try
                    {
                        return new DCPReference(dcpRefParam);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
            return null;
        }

        public static IApplicationContext GetApplicationContextFromUrlFragmentOrUrlParam(DCPReference dcpRef, string url)
        {
            // A null reference or a pool id of 0 or less gives null without looking at the URL.
            if (dcpRef != null && dcpRef.PoolId > 0)
            {
                // we are intested in context that apply to the DCCP pool being requested
                // these include context such as selected filters, search terms and playlist id
                var channelId = dcpRef.PoolId;
                // The collection id is passed on only if it is positive and the match id is 0 or
                // less: CollectionId 7 with MatchId 0 gives 7, but with MatchId 3 it gives null.
                var collectionId = dcpRef.CollectionId > 0 && dcpRef.MatchId <= 0 ? (long?)dcpRef.CollectionId : null;               

                // The fragment takes priority; the query parameter is tried only when the fragment
                // yields no context.
                var appCtx = GetApplicationContextFragment(channelId, collectionId, url);
                if (appCtx == null)
                    appCtx = GetApplicationContextParam(channelId, collectionId, GetUrlQueryString(url));

                // A context whose ChannelId differs from the requested pool is discarded.
                if (appCtx != null && appCtx.ChannelId == channelId)
                    return appCtx;
            }
            return null;
        }

        private static IApplicationContext GetApplicationContextFragment(long channelId, long? collectionId, string sharedUrl)
        {
            try
            {
                var appCtxFragment = GetUrlUnescapedFragment(sharedUrl);
                if (!string.IsNullOrEmpty(appCtxFragment))
                {
                    // The context is seeded with the channel id before Deserialize fills in the
                    // rest; a false return means the fragment was rejected.
                    var appCtx = new ApplicationContext(channelId);
                    // parameter lists in fragment are explicitly cleared out as these fragments are basically shortcuts
                    if (appCtx.Deserialize(appCtxFragment, collectionId))
                    {
                        return appCtx;
                    }
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static IApplicationContext GetApplicationContextParam(long channelId, long? collectionId, string queryString)
        {
            // "ctx" is read with the same escaped-"#" trimming used for the "CR" parameter.
            NameValueCollection parameters = GetQueryStringParams(queryString);

            // if any params were found
            if (parameters != null && parameters.Count > 0)
            {
                // extract the application ctx param value
                var appCtxParam = parameters["ctx"];
                if (!string.IsNullOrEmpty(appCtxParam))
                {
                    try
                    {
                        var appCtx = new ApplicationContext(channelId);
                        if (appCtx.Deserialize(appCtxParam, collectionId))
                        {
                            return appCtx;
                        }
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
            return null;
        }
    }
}
