using System;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// The server the application was served from. The host of the application sets it through
    /// BaseUrlOverride (the out-of-browser application sets its fixed server).
    /// </summary>
    public static class DomainHelper
    {
        public static string BaseUrlOverride { get; set; }

        /// <summary>
        /// Scheme, host and port of the server, without a trailing slash.
        /// </summary>
        public static string GetBaseUrl()
        {
            if (string.IsNullOrEmpty(BaseUrlOverride))
                throw new InvalidOperationException("DomainHelper.GetBaseUrl: the server the application runs from is not set");

            return new Uri(BaseUrlOverride).GetLeftPart(UriPartial.Authority);
        }

        public static string GetHost()
        {
            return new Uri(GetBaseUrl()).Host;
        }
    }
}
