using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;

using Renmevik.Library.Base;

namespace Renmevik.Library.Web
{
    /// <summary>
    /// A utilitary class used to parse a Renmevik-us-specific application link.
    /// </summary>
    public class AppLinkParser
    {
        /// <summary>
        /// This is the login cut out of the link before it is parsed, still in escaped form. It is
        /// null when the link carries no userinfo.
        /// </summary>
        private string m_email;
        private UriBuilder m_uriBuilder;

        /// <summary>
        /// constructor.
        /// Throws <exception name="ArgumentException">An exception if the given string is not parseable at all, ie not a valid URI.</exception>
        /// </summary>
        /// <param name="fullAppLink"></param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public AppLinkParser(string fullAppLink)
        {
            //
            // Pre-process the given link to handle email with "/" inside

            int hostStartIndex = -1;
            {
                // This finds the first '/' after the scheme. The next '/' marks where the
                // authority starts.
                int schemeEndIndex = fullAppLink.IndexOf('/');
                if (schemeEndIndex != -1)
                {
                    hostStartIndex = fullAppLink.IndexOf('/', schemeEndIndex + 1);
                }
            }

            // The last '@' is used, so the login may itself hold '/' or '@' characters that
            // UriBuilder could not parse.
            int userInfoEndIndex = fullAppLink.LastIndexOf('@');
            if (hostStartIndex != -1 && userInfoEndIndex != -1 && hostStartIndex < userInfoEndIndex)
            {
                m_email = fullAppLink.Substring(hostStartIndex + 1, userInfoEndIndex - hostStartIndex - 1);
                fullAppLink = fullAppLink.Remove(hostStartIndex + 1,
                                                userInfoEndIndex - hostStartIndex);

            }

            //
            // Parsing of application URI

            try
            {
                // UriBuilder throws on strings it cannot parse, including null. The exception is
                // rethrown as ArgumentException with the original as inner exception.
                m_uriBuilder = new UriBuilder(fullAppLink);
            }
            catch (Exception e)
            {
                throw new ArgumentException("Invalid application link to parse", e);
            }
            if (m_uriBuilder.Scheme != "dcpl")
            {
                throw new ArgumentException("Invalid application link to parse. The scheme in not valid.");
            }
        }

        /// <summary>
        /// Retrieves the host name
        /// </summary>
        public string HostName
        {
            get
            {
                return m_uriBuilder.Host;
            }
        }


        /// <summary>
        /// Retrieves the command (from URL path)
        /// Note that an empty path does not raise any error in the URI parsing. In that case, the method will return a null value.
        /// </summary>
        public AppLinkCommand? Command
        {
            get
            {
                string commandString = m_uriBuilder.Path;
                if (!string.IsNullOrEmpty(commandString))
                {
                    // Remove leading / if present
                    if (commandString.StartsWith("/"))
                    {
                        // UriBuilder.Path normally starts with '/'. The '/' must be removed before
                        // the text is parsed as an enum name.
                        commandString = commandString.Substring(1);
                    }

                    // Get enum value
                    AppLinkCommand command = AppLinkCommand.Download;
                    // Case is ignored. An unknown name, or one followed by more path segments,
                    // gives null.
                    if (Enum.TryParse<AppLinkCommand>(commandString, true, out command))
                    {
                        return command;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Retrieves the DCP reference if it can be parsed from the URI query string part.
        /// Note that a null value may also be returned if it is not possible to parse the value as DCP reference (meaning an invalid DCP reference was passed as parameter)
        /// </summary>
        public DCPReference DCPReferenceCommandArg
        {
            get
            {
                DCPReference dcpr;
                // The value is read as it appears in the query, without unescaping.
                string dcprStr = ParsedQueryString[UrlParamConstants.CONTENTREF_PARAM];
                if (!string.IsNullOrEmpty(dcprStr))
                {
                    try
                    {
                        // A malformed reference throws. The exception is swallowed here, so
                        // callers see only null.
                        dcpr = new DCPReference(dcprStr);
                    }
                    catch (Exception)
                    {
                        dcpr = null;
                    }
                }
                else
                {
                    dcpr = null;
                }
                return dcpr;
            }
        }

        /// <summary>
        /// Retrieves the user email/login or an empty string if not original login was encoded in the URI
        /// </summary>
        public string UserEmail
        {
            get
            {
                string email = m_email;
                if (string.IsNullOrEmpty(email))
                {
                    return string.Empty;
                }
                // This reverses the escaping applied by AppLinkBuilder.
                return Uri.UnescapeDataString(email);
            }
        }

        /// <summary>
        /// Note that a null value may also be returned if no user access id can be parsed from the query string (or if it was not a valid GUID string value)
        /// </summary>
        public Guid? AccessId
        {
            get
            {
                string aId = ParsedQueryString[UrlParamConstants.ACCESSID_PARAM];
                if (!string.IsNullOrEmpty(aId))
                {
                    Guid result = Guid.Empty;
                    if (Guid.TryParse(aId, out result))
                    {
                        return result;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The collection is rebuilt from the query on every access, so callers should not call
        /// this in a loop.
        /// </summary>
        private NameValueCollection ParsedQueryString
        {
            get
            {
                NameValueCollection parsedQueryString = new NameValueCollection();
                if (!string.IsNullOrEmpty(m_uriBuilder.Query))
                {
                    // UriBuilder.Query keeps its leading '?'. The Trim on the key removes it from
                    // the first pair.
                    string[] pairs = m_uriBuilder.Query.Split('&');
                    foreach (string pair in pairs)
                    {
                        // Only the text between the first and second '=' becomes the value. A key
                        // with no '=' gets an empty value.
                        string[] keyValue = pair.Split('=');
                        if (keyValue.Length > 0)
                        {
                            string key = keyValue[0].Trim('?',' ');
                            string value = keyValue.Length > 1 ? keyValue[1].Trim() : string.Empty;
                            // Add keeps repeated keys. The indexer then returns their values
                            // joined with commas.
                            parsedQueryString.Add(key, value);
                        }
                    }
                }
                return parsedQueryString;
            }
        }
    }
}
