/*
 * Declares the app-link command choices, the app URI scheme constant and bit flags for whether
 * content exists and whether read access is held.
 */
using System;

using Renmevik.Library.Base;

namespace Renmevik.Library.Web
{

    public enum AppLinkCommand
    {
        Download,
        View
    }

    internal static class AppLinkConstants
    {
        public const string RENMEVIK_APP_SCHEME = "dcpl";
    }

    [Flags]
    public enum ContentAccessFlags
    {
        NONE = 0,
        CONTENT_EXISTS = 1,
        HAS_READ_ACCESS_RIGHT = 2
    }

}
