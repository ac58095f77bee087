/*
 * Implements IBrowserManager for Android with fixed results: the cookie, script and navigation
 * methods do nothing or return null, an empty string or false, WindowLocation is null, popups are
 * reported as not blocked and advanced progressive download as supported.
 */
using System;
using Renmevik.ViewModel;
using Android.Content.PM;
using Android.Content;
using Java.Net;
using Android.App;

namespace Renmevik.Control.MonoDroid.Presenter
{
    /// <summary>
    /// PresenterUIHandler creates one instance and exposes it as its BrowserManager; the class
    /// keeps no state, so callers get the same answer from every call.
    /// </summary>
    internal class BrowserManager : IBrowserManager
    {
        public void ClearCookie(string key)
        {
        }

        public void SetCookie(string key, string value, int expDays)
        {
        }

        public void SetCookie(string key, string value, int expDays, bool escape)
        {
        }

        public string GetCookie(string key)
        {
            return null;
        }

        public bool ExecuteScript(string code)
        {
            return false;
        }

        public void NavigateInSamePage(Uri navigateToUri)
        {
        }

        public void NavigateInNewPage(Uri navigateToUri)
        {
        }

        public void Navigate(Uri navigateToUri, NavigateTarget target)
        {
        }

        public void Navigate(Uri navigateToUri, NavigateTarget target, int width, int height, bool showLocation, bool showScrollbars)
        {
        }

        public string GetNavigateTargetString(NavigateTarget target)
        {
            return string.Empty;
        }

        public string UrlEncode(string url)
        {
            return null;
        }

        public string WindowLocation
        {
            get { return null; }
        }

        public bool BrowserBlocksPopup
        {
            get { return false; }
        }

        public bool BrowserSupportsAdvancedProgressiveDownload
        {
            get { return true; }
        }
    }
}
