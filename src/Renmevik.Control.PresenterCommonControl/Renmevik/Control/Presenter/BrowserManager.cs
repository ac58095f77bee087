using System;
using System.Windows.Browser;
using System.Text.RegularExpressions;

using Renmevik.ViewModel;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// In-browser shell: cookies through document.cookie, navigation and pop-ups through the HTML
    /// bridge, and browser checks from the user agent string.
    /// </summary>
    public class BrowserManager : IBrowserManager
    {
        #region IBrowserManager Members

        #region Constants
        private const string BLANK_TARGET = "_blank";
        private const string SELF_TARGET = "_self";
        #endregion

        /// <summary>
        /// Clears a cookie
        /// </summary>
        /// <param name="key">The key used to define the cookie</param>
        public void ClearCookie(string key)
        {
            ClearCookieStatic(key);
        }

        /// <summary>
        /// Sets a cookie
        /// </summary>
        /// <param name="key">The key used to define the cookie</param>
        /// <param name="value">The value that needs to be stored</param>
        /// <param name="expDays">The expiration date in days of the cookie</param>
        public void SetCookie(string key, string value, int expDays)
        {
            SetCookieStatic(key, value, expDays);
        }

        /// <summary>
        /// Sets a cookie
        /// </summary>
        /// <param name="key">The key used to define the cookie</param>
        /// <param name="value">The value that needs to be stored</param>
        /// <param name="expDays">The expiration date in days of the cookie</param>
        /// <param name="escape">If the value parameter requires to be escaped or not</param>
        public void SetCookie(string key, string value, int expDays, bool escape)
        {
            SetCookieStatic(key, value, expDays, escape);
        }

        /// <summary>
        /// Gets the value stored by the cookie
        /// </summary>
        /// <param name="key">The key used to define the cookie</param>
        /// <returns>The value stored by the cookie</returns>
        public string GetCookie(string key)
        {
            return GetCookieStatic(key);
        }

        /// <summary>
        /// Executes a javascript
        /// </summary>
        /// <param name="code">The javascript code to be executed</param>
        /// <returns>True when it is successful. False, otherwise</returns>
        public bool ExecuteScript(string code)
        {
            return ExecuteScriptStatic(code);
        }

        /// <summary>
        /// Navigates within the same page. The new url does not have to be on the same domain
        /// </summary>
        /// <param name="navigateToUri">Url to navigate to</param>
        public void NavigateInSamePage(Uri navigateToUri)
        {
            if (navigateToUri != null)
                HtmlPage.Window.Navigate(navigateToUri);
        }

        /// <summary>
        /// Opens a new browser window/tab
        /// </summary>
        /// <param name="navigateToUri">Url to navigate to</param>
        public void NavigateInNewPage(Uri navigateToUri)
        {
            // Just want to open the url in a new tab
            this.NavigateInNewPage(navigateToUri, 0, 0, true, false);
        }

        // Opens a new browser window/tab
        private void NavigateInNewPage(Uri navigateToUri, int width, int height, bool showLocation, bool showScrollbars)
        {
            // Popup options apply only when both sizes are positive; otherwise the window opens
            // with browser defaults.
            if (width > 0 && height > 0)
            {
                // In this case we need to create an HtmlPopupWindowOptions
                var popupWindowOptions = new HtmlPopupWindowOptions();
                popupWindowOptions.Width = width;
                popupWindowOptions.Height = height;
                popupWindowOptions.Directories = false;
                popupWindowOptions.Location = showLocation;
                popupWindowOptions.Menubar = false;
                popupWindowOptions.Resizeable = true;
                popupWindowOptions.Scrollbars = showScrollbars;
                popupWindowOptions.Status = true;
                popupWindowOptions.Toolbar = false;

                HtmlPage.PopupWindow(navigateToUri, BLANK_TARGET, popupWindowOptions);
            }
            else
            {
                // Just want to open the url in a new tab
                HtmlPage.PopupWindow(navigateToUri, BLANK_TARGET, null);
            }
        }

        /// <summary>
        /// Opens a new browser window/tab
        /// </summary>
        /// <param name="navigateToUri">Url to navigate to</param>
        /// <param name="target">Target to perform the navigation</param>
        public void Navigate(Uri navigateToUri, NavigateTarget target)
        {
            // Any target other than NewWindow navigates the current page.
            if (target == NavigateTarget.NewWindow)
                this.NavigateInNewPage(navigateToUri);
            else
                this.NavigateInSamePage(navigateToUri);
        }

        public void Navigate(Uri navigateToUri, NavigateTarget target, int width, int height, bool showLocation, bool showScrollbars)
        {
            if (target == NavigateTarget.NewWindow)
                this.NavigateInNewPage(navigateToUri, width, height, showLocation, showScrollbars);
            else
                this.NavigateInSamePage(navigateToUri);
        }

        public string GetNavigateTargetString(NavigateTarget target)
        {
            // Anything other than NewWindow maps to "_self".
            if (target == NavigateTarget.NewWindow)
                return BLANK_TARGET;
            else
                return SELF_TARGET;
        }

        /// <summary>
        /// Encodes the url
        /// </summary>
        public string UrlEncode(string url)
        {
            // Null passes through instead of being encoded.
            if (url == null)
                return null;

            return HttpUtility.UrlEncode(url);
        }

        /// <summary>
        /// Gets the window location, i.e. the invocation URL.
        /// </summary>
        public string WindowLocation
        {
            get
            {
                try
                {
                    // A non-string result becomes null; a script failure becomes an empty string.
                    return HtmlPage.Window.Eval("window.location.href;") as string;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the browser blocks popups
        /// </summary>
        public bool BrowserBlocksPopup
        {
            get
            {
                try
                {
                    var userAgent = HtmlPage.BrowserInformation.UserAgent.ToLower();
                    // A Chrome user agent also contains "safari", so both match here; any other
                    // browser, or a failure reading the agent, reports false.
                    if (userAgent.Contains("chrome") || userAgent.Contains("safari"))
                        return true;
                    else
                        return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the browser supports byte range requests
        /// </summary>
        public bool BrowserSupportsAdvancedProgressiveDownload
        {
            get
            {
                try
                {
                    var userAgent = HtmlPage.BrowserInformation.UserAgent.ToLower();
                    // Only agents containing "msie" or "firefox" report true; a failure reading
                    // the agent reports false.
                    if (userAgent.Contains("msie") || userAgent.Contains("firefox"))
                        return true;
                    else
                        return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        #endregion

        #region Static

        /// <summary>
        /// Clears a cookie
        /// </summary>
        /// <param name="key">The key used to define the cookie</param>
        public static void ClearCookieStatic(string key)
        {
            // An expiry of -1 days puts the date in the past, which makes the browser drop the
            // cookie.
            BrowserManager.SetCookieStatic(key, string.Empty, -1);
        }

        /// <summary>
        /// Sets a cookie
        /// </summary>
        /// <param name="key">The key used to define the cookie</param>
        /// <param name="value">The value that needs to be stored</param>
        /// <param name="expDays">The expiration date in days of the cookie</param>
        public static void SetCookieStatic(string key, string value, int expDays)
        {
            SetCookieStatic(key, value, expDays, true);
        }

        /// <summary>
        /// Sets a cookie
        /// </summary>
        /// <param name="key">The key used to define the cookie</param>
        /// <param name="value">The value that needs to be stored</param>
        /// <param name="expDays">The expiration date in days of the cookie</param>
        /// <param name="escape">If the value parameter requires to be escaped or not</param>
        public static void SetCookieStatic(string key, string value, int expDays, bool escape)
        {
            try
            {
                // expDays may be negative; e.g. -1 gives yesterday and 30 gives a date 30 days
                // from now.
                DateTime expDate = DateTime.Now + TimeSpan.FromDays(expDays);
                // Escaping uses Regex.Escape, and GetCookieStatic always applies Regex.Unescape
                // whatever this flag was.
                string sCookie = key + "=" + (escape ? Escape(value) : value);
                // "R" formats the date in the RFC 1123 pattern used by the expires attribute. With
                // no path or domain given, the browser applies its defaults.
                sCookie = sCookie + "; expires=" + expDate.ToString("R");

                // Assigning to Cookies adds or replaces this one cookie; the others are left in
                // place.
                HtmlPage.Document.Cookies = sCookie;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gets the value stored by the cookie
        /// </summary>
        /// <param name="key">The key used to define the cookie</param>
        /// <returns>The value stored by the cookie</returns>
        public static string GetCookieStatic(string key)
        {
            try
            {
                // The cookie string looks like "a=1; b=2"; keys are trimmed so the space after
                // each ';' does not prevent a match.
                string[] sMyCookies = HtmlPage.Document.Cookies.Split(';');

                foreach (string sCrumble in sMyCookies)
                {
                    var sCurCrumbArray = sCrumble.Split('=');

                    // A value containing '=' splits into more than two parts and is skipped, so
                    // that cookie reads as null. The first matching key wins.
                    if (sCurCrumbArray.Length == 2 && (sCurCrumbArray[0].Trim() == key))
                    {
                        return Unescape(sCurCrumbArray[1]);
                    }
                }
            }
            catch (Exception)
            {
            }

            // A missing key or any read failure returns null.
            return null;
        }

        /// <summary>
        /// Executes a javascript
        /// </summary>
        /// <param name="code">The javascript code to be executed</param>
        /// <returns>True when it is successful. False, otherwise</returns>
        public static bool ExecuteScriptStatic(string code)
        {
            try
            {
                // The script's result is discarded; only whether it threw is reported.
                HtmlPage.Window.Eval(code);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Unescapes the given string
        /// </summary>
        protected static string Unescape(string s)
        {
            if (s == null)
                return null;

            return Regex.Unescape(s);
        }

        /// <summary>
        /// Escapes the given string
        /// </summary>
        protected static string Escape(string s)
        {
            if (s == null)
                return null;

            return Regex.Escape(s);
        }

        #endregion
    }
}
