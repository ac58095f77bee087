using Android.Content;

using System;
using System.Collections.Generic;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Android utilities to work with shared links
    /// </summary>
    public static class SharedLinkHelpers
    {
        /// <summary>
        /// List of long Universal Link domains.
        /// </summary>
        private static List<string> m_longDFUriAuthorities =
            new List<string>
            {
                "videoportal.example",
                "www.videoportal.example",
                "dev.videoportal.example"
            };


        /// <summary>
        /// List of short Universal Link domains.
        /// </summary>
        private static List<string> m_shortDFUriAuthorities =
            new List<string>
            {
                "shortlink.example",
                "dev.shortlink.example"
            };


        /// <summary>
        /// A given intent including an action VIEW that includes a video platform URL 
        /// that is sent from the native Android app directly
        /// </summary>
        /// <param name="intent"></param>
        /// <returns></returns>
        public static bool IsIntentOpenRenmevikTVLink(Intent intent)
        {
            // Only VIEW intents are considered; a null action or any other action such as SEND
            // returns false before the data is read.
            if (intent.Action != null && intent.Action.Equals(Intent.ActionView))
            {
                if (intent.Data != null)
                {
                    Uri url;

                    // Try parsing intent comps as a URI, may not be enough due to urlencoding
                    if (!Uri.TryCreate(intent.DataString, UriKind.Absolute, out url))
                    {
                        // A relative or malformed data string fails absolute parsing, so the link
                        // is treated as not ours rather than throwing.
                        return false;
                    }
                    else if (!string.Equals(url.Scheme, "http", StringComparison.OrdinalIgnoreCase) &&
                              !string.Equals(url.Scheme, "https", StringComparison.OrdinalIgnoreCase)) // Always check for HTTP/HTTPS
                    {
                        // The scheme test is case-insensitive, so HTTPS and https both pass;
                        // custom schemes and file links are refused.
                        return false;
                    }
                    else
                    {
                        // Authority is host plus any non-default port, so a link with an explicit
                        // port such as videoportal.example:8443 matches neither list and is
                        // rejected.
                        var isLongDfUri = m_longDFUriAuthorities.Find(x => string.Equals(url.Authority, x, StringComparison.OrdinalIgnoreCase)) != null;
                        // Both lists are checked in full and either match is enough; matching is
                        // exact per host, so subdomains not listed are refused.
                        var isShortDfUri = m_shortDFUriAuthorities.Find(x => string.Equals(url.Authority, x, StringComparison.OrdinalIgnoreCase)) != null;
                        return isLongDfUri || isShortDfUri;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// This function takes the given intent and derives a URL if possible
        /// </summary>
        /// <param name="intent"></param>
        /// <returns></returns>
        public static string IntentToLink(Intent intent)
        {
            // A null intent yields null rather than an exception; callers must handle a null
            // result, which DataString can also return.
            if (intent == null)
            {
                return null;
            }
            else
            {
                return intent.DataString; // Android DataString is the full string URI data component
            }
        }
    }
}
