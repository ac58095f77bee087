using System;
using System.Windows.Browser;
using System.Windows.Controls;
using System.IO.IsolatedStorage;

using Renmevik.ViewModel;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Desktop counterpart: "cookies" are entries in the application's isolated storage settings,
    /// and every navigation opens an external browser window.
    /// </summary>
    public class OutOfBrowserBrowserManager : IBrowserManager
    {
        #region IBrowserManager Members

        /// <summary>
        /// Clears a cookie
        /// </summary>
        /// <param name="key">The key used to define the cookie</param>
        public void ClearCookie(string key)
        {
            var isolatedStorageSettings = IsolatedStorageSettings.ApplicationSettings;
            if (isolatedStorageSettings != null && isolatedStorageSettings.Contains(key))
                isolatedStorageSettings.Remove(key);
        }

        /// <summary>
        /// Sets a cookie
        /// </summary>
        /// <param name="key">The key used to define the cookie</param>
        /// <param name="value">The value that needs to be stored</param>
        /// <param name="expDays">The expiration date in days of the cookie</param>
        public void SetCookie(string key, string value, int expDays)
        {
            // expDays is ignored, so values stay until ClearCookie removes them; the escape flag
            // of the other overload is ignored too.
            var isolatedStorageSettings = IsolatedStorageSettings.ApplicationSettings;
            if (isolatedStorageSettings != null)
                isolatedStorageSettings[key] = value;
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
            SetCookie(key, value, expDays);
        }

        /// <summary>
        /// Gets the value stored by the cookie
        /// </summary>
        /// <param name="key">The key used to define the cookie</param>
        /// <returns>The value stored by the cookie</returns>
        public string GetCookie(string key)
        {
            var isolatedStorageSettings = IsolatedStorageSettings.ApplicationSettings;
            string value = null;
            // A missing key returns null, matching the in-browser GetCookie.
            if (isolatedStorageSettings != null && isolatedStorageSettings.TryGetValue(key, out value))
                return value;
            else
                return null;
        }

        /// <summary>
        /// Executes a javascript
        /// </summary>
        /// <param name="code">The javascript code to be executed</param>
        /// <returns>True when it is successful. False, otherwise</returns>
        public bool ExecuteScript(string code)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Navigates to the given url. Out of the browser this opens a new browser window
        /// </summary>
        /// <param name="navigateToUri">Url to navigate to</param>
        public void NavigateInSamePage(Uri navigateToUri)
        {
            // There is no hosting page to replace, so this also opens a new window.
            NavigateInNewPage(navigateToUri);
        }

        /// <summary>
        /// Opens a new browser window/tab
        /// </summary>
        /// <param name="navigateToUri">Url to navigate to</param>
        public void NavigateInNewPage(Uri navigateToUri)
        {
            InternalHyperlinkButton iHyperlink = new InternalHyperlinkButton();
            iHyperlink.OpenURL(navigateToUri);
        }

        /// <summary>
        /// Opens a new browser window/tab
        /// </summary>
        /// <param name="navigateToUri">Url to navigate to</param>
        /// <param name="target">Target to perform the navigation</param>
        public void Navigate(Uri navigateToUri, NavigateTarget target)
        {
            // target and the window options are ignored; every navigation opens a new window.
            NavigateInNewPage(navigateToUri);
        }

        public void Navigate(Uri navigateToUri, NavigateTarget target, int width, int height, bool showLocation, bool showScrollbars)
        {
            NavigateInNewPage(navigateToUri);
        }

        public string GetNavigateTargetString(NavigateTarget target)
        {
            // No HTML target applies out of the browser, so this returns null.
            return null;
        }

        /// <summary>
        /// Encodes the url
        /// </summary>
        public string UrlEncode(string url)
        {
            if (url == null)
                return null;

            return HttpUtility.UrlEncode(url);
        }

        /// <summary>
        /// Gets the window location.
        /// </summary>
        public string WindowLocation
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Gets a value indicating whether or not the browser blocks popups
        /// </summary>
        public bool BrowserBlocksPopup
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether or not the browser supports byte range requests
        /// </summary>
        public bool BrowserSupportsAdvancedProgressiveDownload
        {
            get { return true; }
        }

        #endregion
    }

    /// <summary>
    /// OnClick is protected on HyperlinkButton, so a subclass is needed to trigger navigation from
    /// code.
    /// </summary>
    internal class InternalHyperlinkButton : HyperlinkButton
    {
        public void OpenURL(string navigateToUri)
        {
            // A string that is not an absolute URI throws here, before the guarded overload runs.
            OpenURL(new Uri(navigateToUri, UriKind.Absolute));
        }

        public void OpenURL(Uri navigateToUri)
        {
            try
            {
                this.NavigateUri = navigateToUri;
                // The "_blank" target sends the link to the default browser; any navigation
                // failure is swallowed.
                this.TargetName = "_blank";
                this.OnClick();
            }
            catch (Exception)
            {
            }
        }
    }
}
