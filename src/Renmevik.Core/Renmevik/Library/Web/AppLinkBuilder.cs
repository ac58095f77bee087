using System;
using System.Linq;

using Renmevik.Library.Base;

namespace Renmevik.Library.Web
{
    /// <summary>
    /// Symmetric class of the <see cref="AppLinkParser" />, used to create application link.
    /// </summary>
    public class AppLinkBuilder
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="hostName">The host name that will be used in the resulting application link</param>
        public AppLinkBuilder(string hostName)
        {
            // Any non-empty host that matches none of the development markers is replaced by the
            // fixed production host, so a development URL passed in never reaches generated links.
            // Null, empty and development hosts are kept as given.
            if (!string.IsNullOrEmpty(hostName) &&
                !hostName.Contains("192.168.168") && !hostName.Contains("localhost") && !hostName.Contains("dcpdev"))
            {
                HostName = "www.presenter.example";            // Use default server in production (in case the host name given through the constructor is a dev url,
                // to avoid leak of dev url in production here, in embed code, etc...)
            }
            else
            {
                HostName = hostName;
            }
        }

        /// <summary>
        /// The host name that will be used in the resulting application link
        /// </summary>
        public string HostName { get; private set; }

        /// <summary>
        /// The login of the user that will be used in the resulting application link.
        /// Reminder: user and password in an URI are both optional, so we are using only the login part.
        /// </summary>
        public string UserEmail { get; set; }

        /// <summary>
        /// The user access id to use in the resulting application link.
        /// 
        /// This access id is appended to the URL only if set and if different from <see cref="Guid.Empty" />
        /// </summary>
        public Guid? AccessId { get; set; }

        /// <summary>
        /// Construct and return a URI string corresponding to the specified <paramref name="command" /> and DCP reference <paramref name="dcpReference" /> and
        /// the properties of this <see cref="AppLinkBuilder" /> object.
        /// Note that <paramref name="dcpReference" /> is optional. If null, it wont be appended in resulting combined URI.
        /// Note that the user login if specified to this <see cref="AppLinkBuilder" /> object, will be embedded in the resulting URI
        /// as the userinfo part (login only, not including password)
        /// Note that the <see cref="AccessId" /> if specified to this <see cref="AppLinkBuilder" /> object, will be embedded in query string as |aid| parameter
        /// </summary>
        /// <param name="command"></param>
        /// <param name="dcpReference"></param>
        /// <returns></returns>
        public string BuildCommandLink(AppLinkCommand command, DCPReference dcpReference)
        {
            // The custom "dcpl" scheme marks the link for the companion app. AppLinkParser rejects
            // any other scheme.
            UriBuilder customUriBuilder = new UriBuilder {Scheme = "dcpl", Host = HostName};

            // Set the optional UserEmail
            if (!string.IsNullOrEmpty(UserEmail))
            {
                // The login is escaped before it goes into the userinfo part. AppLinkParser reads
                // it back with UnescapeDataString.
                customUriBuilder.UserName = Uri.EscapeDataString(UserEmail);
            }

            // Re-use WebLinkBuilder functionality functionalities to add path, query and fragment part to the created Uri if arguments were provided
            WebLinkBuilder webLinkBuilder = new WebLinkBuilder(customUriBuilder.ToString());
            // Set the path with command
            string commandName = Enum.GetName(typeof(AppLinkCommand), command);
            string result = webLinkBuilder.BuildServerAndPageUrl(commandName);

            // Append the content reference in the path
            if (dcpReference != null)
            {
                result = webLinkBuilder.AppendContentRefQueryUrl(result, dcpReference);
            }

            // Append the access id as query string parameter
            if (AccessId.HasValue && AccessId.Value != Guid.Empty)
            {
                // A null or Guid.Empty access id adds no "aid" parameter. AppLinkParser.AccessId
                // returns null in that case.
                result = webLinkBuilder.AppendUrlQuery(result, webLinkBuilder.BuildQueryParam(UrlParamConstants.ACCESSID_PARAM, AccessId.ToString()));
            }

            return result;
        }
    }
}
