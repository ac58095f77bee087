using System;

namespace Renmevik.ViewModel
{
    /// <summary>
    /// Defines the possible NavigateTargets
    /// </summary>
    public enum NavigateTarget
    {
        Self,
        Blank,
        Inner,
        Outer,
        NewWindow,
        ParentWindow,
        External
    }

    /// <summary>
    /// Contract for browser host operations: cookies, script execution and navigation.
    /// </summary>
    public interface IBrowserManager
    {
        void ClearCookie(string key);
        /// <summary>
        /// expDays gives the cookie lifetime in days from now; 28 when not given.
        /// </summary>
        void SetCookie(string key, string value, int expDays = 28);
        void SetCookie(string key, string value, int expDays, bool escape);
        string GetCookie(string key);

        /// <summary>
        /// Returns whether the script was executed.
        /// </summary>
        bool ExecuteScript(string code);

        void NavigateInSamePage(Uri navigateToUri);
        void NavigateInNewPage(Uri navigateToUri);

        /// <summary>
        /// Calls <see cref="Navigate(System.Uri,NavigateTarget,int,int,bool,bool)"/> with a predefined set of arguments.
        /// If this functions is called with a custom width and height setting the window can't be resized after it
        /// has been opened. 
        /// </summary>
        /// <param name="navigateToUri"></param>
        /// <param name="target"></param>
        void Navigate(Uri navigateToUri, NavigateTarget target);

        /// <summary>
        /// Navigates to the Uri specified with the given target. If the NavigateTarget is not supported
        /// an exception will be thrown. See <see cref="IBrowserManager.GetNavigateTargetString"/> for
        /// a list of NavigateTargets. Usually you use this function .
        /// Following the resize rules of a non resizeable window can't be used to open a window
        /// in this way, while a resizeable window can. 
        /// Width and height are only used when opening a new window. Width and Height 
        /// are ignored when opening a same page target (where they should be <=0).
        /// </summary>
        /// <param name="navigateToUri"></param>
        /// <param name="target"></param>
        /// <param name="width">Width of the new window. Zero and negative values default to a browser default value.
        /// This parameter is ignored for <see cref="NavigateTarget.Self"/> targets.</param>
        /// <param name="height">Height of the new window. Zero and negative values default to a browser default value.
        /// This parameter is ignored for <see cref="NavigateTarget.Self"/> targets.</param>
        /// <param name="showLocation">Determines whether the window has a title and location bar.</param>
        /// <param name="showScrollbars">Determines whether the window has scroll bars.</param>
        void Navigate(Uri navigateToUri, NavigateTarget target, int width, int height, bool showLocation,
                      bool showScrollbars);

        /// <summary>
        /// Converts the enum into the target name string the host browser expects.
        /// </summary>
        string GetNavigateTargetString(NavigateTarget target);

        string UrlEncode(string url);



        string WindowLocation { get; }
        /// <summary>
        /// Callers can check this before opening a new page to detect popup blocking.
        /// </summary>
        bool BrowserBlocksPopup { get; }
        bool BrowserSupportsAdvancedProgressiveDownload { get; }
    }
}
