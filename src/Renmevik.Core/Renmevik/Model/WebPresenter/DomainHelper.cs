using System;
using System.Windows.Browser;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// The server the application was served from: the address of its page, unless the host of the
    /// application sets another through BaseUrlOverride (the out-of-browser application sets its
    /// fixed server).
    /// </summary>
    public static class DomainHelper
    {
        public static string BaseUrlOverride { get; set; }

        /// <summary>
        /// Scheme, host and port of the server, without a trailing slash.
        /// </summary>
        public static string GetBaseUrl()
        {
            Uri uri = string.IsNullOrEmpty(BaseUrlOverride) ? HtmlPage.Document.DocumentUri : new Uri(BaseUrlOverride);
            return uri.GetLeftPart(UriPartial.Authority);
        }

        public static string GetHost()
        {
            return new Uri(GetBaseUrl()).Host;
        }
    }
}
