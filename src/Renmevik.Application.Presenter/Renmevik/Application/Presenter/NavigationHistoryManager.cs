using System;
using System.Linq;
using System.Windows.Browser;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;
using Renmevik.Library.Common;
using Renmevik.Library.Base;
using Renmevik.Application.Presenter.Resources;
using Renmevik.ViewModel;
using Renmevik.Model.Session;
using System.Windows;
using System.Windows.Interop;

namespace Renmevik.Application.Presenter
{
    /// <summary>
    /// Keeps the browser URL bookmark and page title in step with the presenter state so that back
    /// and forward work.
    /// </summary>
    public class NavigationHistoryManager : INavigationHistoryPersister
    {
        // Pointer to the vm of the presenter
        private IPresenterViewModel m_presenterViewModel;

        //Creation parameters
        private InitParams m_applicationInitParams = null;

        //Avoid registering next change when we register the change
        private static bool m_ignoreNextBookmarkChange = false;
        
        //System UI Handler
        private Renmevik.ViewModel.ISystemUIHandler m_systemUIHandler;


        public NavigationHistoryManager()
        {
        }
        /// <summary>
        /// Initialize the navigation history manager on demand
        /// </summary>
        /// <param name="presenterViewModel"></param>
        /// <param name="applicationInitParams"></param>
        public void Init(IPresenterViewModel presenterViewModel, 
                         Renmevik.Library.Common.InitParams applicationInitParams)
        {
            this.m_presenterViewModel = presenterViewModel;
            if (this.m_presenterViewModel is ISystemUIHandlerClient)
            {
                m_systemUIHandler = (this.m_presenterViewModel as ISystemUIHandlerClient).SystemUIHandler;
            }

            this.m_applicationInitParams = applicationInitParams;
            // Must run after m_presenterViewModel is set, because it reads the organizer view
            // model and the navigation manager.
            this.BuildInitMatchSearchContext();

            // Subscribes last, so that no browser event is handled before the init params are
            // complete.
            this.RegisterToBrowserUrlBookmarkChange();
        }

        /// <summary>
        /// Use the bookmark at system startup to determine the application context to starts everything
        /// Update the m_applicationInitParams accordingly if it is possible (bookmark exists)
        /// </summary>
        /// <param name="initParams"></param>
        /// <returns></returns>
        public static void UpdateInitParamsBasedOnUrlBookmark(ref Renmevik.Library.Common.InitParams initParams)
        {
            try
            {
                string serializedString = GetBrowserUrlBookmark();
                if (!string.IsNullOrEmpty(serializedString))
                {
                    // Both the bookmark's context and the player reference are checked against the
                    // pool from the launch parameters.
                    long poolId = initParams.ContentReference.PoolId;

                    ApplicationContext applicationContext = new ApplicationContext(poolId);
                    if (!applicationContext.Deserialize(serializedString))
                    {
                        // An unreadable bookmark is cleared, without the "!" prefix, and the init
                        // params are left unchanged.
                        SetBrowserUrlBookmark(string.Empty, false);
                    }
                    else
                    {
                        if (applicationContext.ApplicationMode.ViewMode == ApplicationMode.ViewModeEnum.Player &&
                            applicationContext.PlayerContext != null &&
                            applicationContext.PlayerContext.PlayerContentReference != null &&
                            applicationContext.PlayerContext.PlayerContentReference.MatchId != 0)
                        {
                            // A player bookmark from another pool is dropped and the launch
                            // parameters are kept.
                            if (initParams.ContentReference.PoolId != applicationContext.PlayerContext.PlayerContentReference.PoolId)
                            {
                                SetBrowserUrlBookmark(string.Empty, false);
                                return;
                            }

                            initParams.ContentReference = applicationContext.PlayerContext.PlayerContentReference;
                            initParams.PlayerContext = applicationContext.PlayerContext;
                            // Restricted only when the bookmark's nonzero collection is the same
                            // collection as the player's match.
                            initParams.RestrictContentToCollection =
                                applicationContext.ContentContext != null && applicationContext.ContentContext.ContentCollectionId.HasValue &&
                                applicationContext.ContentContext.ContentCollectionId.Value != 0 &&
                                applicationContext.PlayerContext.PlayerContentReference.CollectionId == applicationContext.ContentContext.ContentCollectionId.Value;
                        }
                        else if (applicationContext.ContentContext != null && applicationContext.ContentContext.ContentCollectionId.HasValue &&
                                        applicationContext.ContentContext.ContentCollectionId.Value != 0)
                        {
                            initParams.ContentReference = new DCPReference(poolId, applicationContext.ContentContext.ContentCollectionId.Value);
                        }
                        else
                        {
                            initParams.ContentReference = new DCPReference(poolId);
                        }

                        if (applicationContext.ContentContext != null && applicationContext.ContentContext.SearchContext != null)
                            initParams.MatchSearchContext = applicationContext.ContentContext.SearchContext;

                        if (applicationContext.ContentContext != null)
                            initParams.DocumentIsTarget = applicationContext.ContentContext.DocumentIsTarget;

                        // Marks that the launch state came from the bookmark; this is not set when
                        // the bookmark is empty, unreadable or from another pool.
                        initParams.UpdatedByApplicationContext = true;
                    }
                }
            }
            catch (System.Exception e)
            {
                //NOP
            }
        }

        /// <summary>
        /// Takes care of handling the events raised by the browser when we click on the undo and redo buttons
        /// </summary>
        private void RegisterToBrowserUrlBookmarkChange()
        {
            try
            {
                System.Windows.Application.Current.Host.NavigationStateChanged += new EventHandler<NavigationStateChangedEventArgs>(OnBrowserUrlBookmarkChanged);
            }
            catch (System.Exception e)
            {
                //NOP
            }
        }

        /// <summary>
        /// Make sure the match search context of the init param contains a valid navigation context
        /// </summary>
        private void BuildInitMatchSearchContext()
        {
            if (m_applicationInitParams != null)
            {
                if (m_applicationInitParams.MatchSearchContext == null)
                {
                    m_applicationInitParams.MatchSearchContext = new SearchContext();
                }

                // In tree mode, an init search with no navigation gets the user's default
                // navigation copied into it.
                ViewModel.Organizer.OrganizerModeEnum initialMode = m_presenterViewModel.OrganizerViewModel.GetInitOrganizerMode();

                if (initialMode == ViewModel.Organizer.OrganizerModeEnum.Tree && !m_applicationInitParams.MatchSearchContext.NavigationContext.HasNavigation)
                {
                    NavigationContext userDefinedDefaultNavigationContext = m_presenterViewModel.PresenterContext.NavigationManager.CreateDefaultNavigationContext();
                    userDefinedDefaultNavigationContext.DeepCopyTo(m_applicationInitParams.MatchSearchContext.NavigationContext);
                }
            }
        }
        /// <summary>
        /// Regenerate the application context based on the url bookmark and update the screen accordingly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBrowserUrlBookmarkChanged(object sender, NavigationStateChangedEventArgs e)
        {
            // The flag is reset after every event, so each programmatic bookmark write skips
            // exactly one event.
            if (!m_ignoreNextBookmarkChange)
            {
                // Skipped while the browser is going to another page, such as the login page, so
                // that no context is loaded during the switch.
                if (m_presenterViewModel != null && !IsLeavingApplication())
                {
                    try
                    {
                        string serializedString = GetBrowserUrlBookmark();
                        if (!string.IsNullOrEmpty(serializedString))
                        {
                            ApplicationContext applicationContext = new ApplicationContext(this.CurrentChannelId);
                            if (applicationContext.Deserialize(serializedString))
                            {
                                this.m_presenterViewModel.LoadNavigationHistory(applicationContext);
                                this.SetBrowserPageTitle(applicationContext);
                            }
                        }
                        else
                        {
                            // An empty bookmark, as after going back to the first entry, returns
                            // to the state built from the launch parameters.
                            ApplicationContext applicationContext = this.CreateApplicationContext(this.CurrentChannelId, this.m_applicationInitParams);
                            this.m_presenterViewModel.LoadNavigationHistory(applicationContext);
                            this.SetBrowserPageTitle(applicationContext);
                        }

                        // Keyboard focus is given back to the root control so that navigation keys
                        // keep working after going back or forward.
                        if (System.Windows.Application.Current.RootVisual is System.Windows.Controls.Control)
                        {
                            (System.Windows.Application.Current.RootVisual as System.Windows.Controls.Control).Focus();
                        }

                    }
                    catch (System.Exception ex)
                    {
                        // NOP
                    }
                }
            }
            // Cleared even when the event was skipped or loading failed.
            m_ignoreNextBookmarkChange = false;
        }
        /// <summary>
        /// Return the current channel id from the location manager
        /// </summary>
        private long CurrentChannelId
        {
            get { return m_presenterViewModel.PresenterContext.LocationManager.LocationContext.ChannelId; }
        }
        /// <summary>
        /// Create a default application context based on the initial parameters
        /// </summary>
        /// <param name="channelId"></param>
        /// <param name="initParams"></param>
        /// <returns></returns>
        private ApplicationContext CreateApplicationContext(long channelId, InitParams initParams)
        {
            DCPReference contentReference = initParams.ContentReference;
            // a matching pool id means we have a temporary initial search context getting applied
            if (contentReference != null && channelId == contentReference.PoolId)
            {
                // A nonzero match id opens the player; otherwise the library or organizer is
                // shown.
                ApplicationMode.ViewModeEnum viewMode = contentReference != null && contentReference.MatchId != 0 ? ApplicationMode.ViewModeEnum.Player : ApplicationMode.ViewModeEnum.Organizer;

                long? contentCollectionId = null;
                // A collection applies to a library view that has one, or to a player launched
                // with a restriction to its collection.
                if ((contentReference.CollectionId != 0 && contentReference.MatchId == 0) ||
                    (contentReference.MatchId != 0 && initParams.RestrictContentToCollection))
                {
                    contentCollectionId = contentReference.CollectionId;
                }

                ContentContext contentContext = new ContentContext(m_applicationInitParams.MatchSearchContext, initParams.DocumentIsTarget, contentCollectionId);

                PlayerContext playerContext = null;
                if (viewMode == ApplicationMode.ViewModeEnum.Player)
                {
                    playerContext = new PlayerContext(contentReference);
                }

                return new ApplicationContext(channelId, viewMode, contentContext, playerContext);
            }
            // When the channel is not the launch pool, the launch search context does not apply
            // and an empty context for that channel is used.
            return new ApplicationContext(channelId);
        }
        /// <summary>
        /// Check to see if the location has changed to another than the presenter
        /// e.g. Login/logout
        /// </summary>
        /// <returns></returns>
        private bool IsLeavingApplication()
        {
            if (m_systemUIHandler != null && m_presenterViewModel != null && m_presenterViewModel.PresenterContext != null)
            {
                string windowLocation = m_systemUIHandler.BrowserManager.WindowLocation;
                // Leaving means the URL has a different server, is no longer Presenter.aspx, or is
                // the login page.
                return (!windowLocation.Contains(this.m_presenterViewModel.PresenterContext.SessionManager.Server) || !windowLocation.Contains("Presenter.aspx") || windowLocation.Contains("Login.aspx"));
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Retrieve the serialized bookmark from the browser, null or empty if no bookmark exists
        /// </summary>
        /// <returns></returns>
        private static string GetBrowserUrlBookmark()
        {
            try
            {
                string serializedString = HtmlPage.Window.CurrentBookmark;
                // Strips the "!" prefix written by SetBrowserUrlBookmark before URL decoding. For
                // example, "!abc" becomes "abc".
                if (serializedString.StartsWith("!"))
                {
                    serializedString = serializedString.Substring("!".Length, serializedString.Length - "!".Length);
                }
                return HttpUtility.UrlDecode(serializedString);
            }
            catch (System.Exception e)
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Change the browser URL bookmark to the passed value
        /// required for registering it in the navigation history
        /// Return whether the operation was successful
        /// </summary>
        /// <param name="bookmark"></param>
        private static bool SetBrowserUrlBookmark(string bookmark, bool addGoogleCrawlerTag)
        {
            try
            {
                if (addGoogleCrawlerTag)
                {
                    bookmark = "!" + bookmark;
                }

                // Compares the prefixed value with the current bookmark, which is stored encoded,
                // so text that changes when encoded is always written again.
                if (bookmark != HtmlPage.Window.CurrentBookmark)
                {
                    // Detect IE 6 users and disable url bookmarking
                    string userAgent = HtmlPage.BrowserInformation.UserAgent.ToLower();
                    if (!userAgent.Contains("msie 6"))
                    {
                        HtmlPage.Window.CurrentBookmark = HttpUtility.UrlEncode(bookmark);
                        // Set only when a write actually happens, so an unchanged bookmark raises
                        // no event and skips nothing.
                        m_ignoreNextBookmarkChange = true;
                    }
                }

                return true;
            }
            catch (System.Exception e)
            {
                return false;
            }
        }

        #region IPresenterNavigationHistoryPersister

        /// <summary>
        /// Change the browser title to the passed value
        /// Required for the bookmark to work within the history
        /// </summary>
        /// <param name="title"></param>
        public void SetBrowserPageTitle(string title)
        {
            try
            {
                // The title is IDS_TITLE, then the separator, then the given text; an empty text
                // leaves only the prefix and the separator.
                string pageTitle = PresenterAppStrings.IDS_TITLE + PresenterAppStrings.IDS_TITLE_SEPARATOR + title;
                (HtmlPage.Document as ScriptObject).SetProperty("title", pageTitle);
            }
            catch (System.Exception)
            {
                //Nop
            }
        }

        // Add Navigation context only if it contains good information
        // This will make sure all the advanced search will be properly updated when user is hitting undo
        public void SetBrowserPageTitle(IApplicationContext applicationContext)
        {
            string title = string.Empty;

            if (applicationContext != null)
            {
                if (applicationContext.ApplicationMode.ViewMode == ApplicationMode.ViewModeEnum.Player &&
                    applicationContext.PlayerContext != null &&
                    applicationContext.PlayerContext.PlayerContentReference != null &&
                    applicationContext.PlayerContext.PlayerContentReference.MatchId != 0)
                {
                    // The match title is only available if the item is already in the global
                    // cache; otherwise the title part is empty.
                    Model.Presenter.IPresenterItem piMatch = m_presenterViewModel.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(applicationContext.PlayerContext.PlayerContentReference);
                    if (piMatch != null && piMatch.Name != null)
                    {
                        title = piMatch.Name;
                    }
                }
                else
                {
                    string channelName = this.m_presenterViewModel.OrganizerViewModel.OrganizerSessionViewModel.CurrentChannelName;
                    title = string.Format(PresenterAppStrings.IDS_TITLE_LIBRARY, channelName);

                    string navigationAndFiltering = string.Empty;
                    if (applicationContext.ContentContext != null && applicationContext.ContentContext.SearchContext != null)
                    {
                        if (applicationContext.ContentContext.SearchContext.NavigationContext.HasNavigation)
                        {
                            // The navigation part comes first, after " - ". The filter then
                            // follows after ", ", or after " - " if there is no navigation.
                            navigationAndFiltering += " - " + applicationContext.ContentContext.SearchContext.NavigationContext.ToString();
                        }
                        if (applicationContext.ContentContext.SearchContext.FilterContext.HasFilter)
                        {
                            if (string.IsNullOrEmpty(navigationAndFiltering))
                            {
                                navigationAndFiltering += " - ";
                            }
                            else
                            {
                                navigationAndFiltering += ", ";
                            }

                            navigationAndFiltering += PresenterAppStrings.IDS_FILTERED_BY + " " + applicationContext.ContentContext.SearchContext.FilterContext.FormattedFilter;
                        }
                    }
                    title += navigationAndFiltering;
                }
            }
            this.SetBrowserPageTitle(title);
        }

        /// <summary>
        /// Generate an application context based on the init params and compare it with the passed one
        /// Return whether both refer to the same context
        /// </summary>
        /// <param name="applicationContext"></param>
        private bool IsSameApplicationContextAsInInitParams(IApplicationContext applicationContext)
        {
            if (applicationContext != null)
            {
                ApplicationContext initApplicationContext = CreateApplicationContext(this.CurrentChannelId, this.m_applicationInitParams);
                return applicationContext.ReferToSameContext(initApplicationContext);
            }
            return false;
        }

        /// <summary>
        /// Update the URL bookmark based on the current application context
        /// Should only be used by player and library views not organizer view
        /// </summary>
        /// <param name="applicationContext"></param>
        public void PersitNavigationHistory(IApplicationContext applicationContext)
        {
            if (applicationContext != null)
            {
                this.SetBrowserPageTitle(applicationContext);
                // An empty bookmark means the page still shows the launch state.
                bool initModifiedWithAppContext = string.IsNullOrEmpty(NavigationHistoryManager.GetBrowserUrlBookmark());
                // No bookmark is written when the page is still at its launch state and the
                // context has not changed, so the first history entry stays clean.
                if (!(initModifiedWithAppContext && this.IsSameApplicationContextAsInInitParams(applicationContext)))
                {
                    SetBrowserUrlBookmark(applicationContext.Serialize(), true);
                }
            }
        }

        /// <summary>
        /// If IE 8 is in In Private Browsing mode and the user hits the back button then we won't get any notice from the browser because it is 
        /// not in the browser history. This will cause the apllication to not respond at all to the back button. To resolve this, when we send 
        /// the Logout command, we recookie the server and send them to the login page, but first we 
        /// disable the IgnoreNextBookmarkChange. That way if IE 8 is not in In Private Browsing mode, it's not in the browser history and we 
        /// get no notice and the browser goes to the login page and then the login notice that nobody has timed out takes them right back to 
        /// the MainPage which is what would happen anyway. If IE 8 is in In Private Browsing mode, and the user hits back, it will take them 
        /// to our login page. We get no notice and the application won't respond. The IgnoreNextBookmarkChange is true, however, and that 
        /// lets us detect it and redirect them to the main page.
        /// </summary>
        public void HandleServerLogout()
        {
            // Arms the skip flag so that an unexpected bookmark event after logout is ignored and
            // not loaded as a context.
            m_ignoreNextBookmarkChange = true;
        }

        #endregion IPresenterNavigationHistoryPersister

    }
}
