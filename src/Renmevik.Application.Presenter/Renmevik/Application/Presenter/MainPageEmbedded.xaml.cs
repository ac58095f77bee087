using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Renmevik.Control.Common;

namespace Renmevik.Application.Presenter
{
    public partial class MainPageEmbedded : DFUserControl
    {
        //Pointer to the presenter vm
        private ViewModel.Presenter.IPresenterViewModel m_presenterViewModel = null;
        
        /// <summary>
        /// Scale used outside fullscreen; it is restored when fullscreen ends.
        /// </summary>
        private double m_normalScreenZoomX = 1;
        private double m_normalScreenZoomY = 1;
        /// <summary>
        /// Layout size last asked for by ConfigureLayout; it is restored when fullscreen ends.
        /// </summary>
        private Size m_pageSize = new Size(0, 0);
        /// <summary>
        /// Size kept while the plugin has no actual width yet; zero width or height means nothing
        /// is pending.
        /// </summary>
        private Size m_pendingPageSize = new Size(0, 0);
        /// <summary>
        /// Only the first match loaded through a content reference reshapes the layout.
        /// </summary>
        private bool m_isFirstMatch = true;

        /// <summary>
        /// ctor
        /// </summary>
        public MainPageEmbedded()
        {
            Language = XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentUICulture.Name);

            InitializeComponent();

            // SystemUIHandler is used right after InitializeComponent, so it must already be
            // available when the constructor runs.
            this.SystemUIHandler.FullscreenHandler.FullscreenChanged += new ViewModel.FullscreenChangedHandler(SystemUIHandler_FullscreenChanged);
            MouseLeftButtonDown += new MouseButtonEventHandler(MainPageEmbedded_MouseLeftButtonDown);
            KeyDown += new System.Windows.Input.KeyEventHandler(MainPageEmbedded_KeyDown);
            SizeChanged += new SizeChangedEventHandler(MainPageEmbedded_SizeChanged);
            this.m_page.SizeChanged += new SizeChangedEventHandler(m_page_SizeChanged);
        }

        /// <summary>
        /// Retries a resize that was deferred while the plugin content had zero width.
        /// </summary>
        void m_page_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            System.Windows.Interop.Content content = System.Windows.Application.Current.Host.Content;
            // Only acts when a size is pending and the host now reports a width, otherwise
            // ResizePlugin would defer again.
            if (m_pendingPageSize.Width > 0 && m_pendingPageSize.Height > 0 && content.ActualWidth > 0)
            {
                // Copied to a local so the queued call uses this size even if m_pendingPageSize
                // changes before it runs.
                Size pageSize = m_pendingPageSize;
                // Deferred to the dispatcher so the resize does not set m_page's size from inside
                // its own SizeChanged event.
                this.Dispatcher.BeginInvoke(new Action(() => ResizePlugin(pageSize)));
            }
        }

        private void MainPageEmbedded_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Size prevSize = e.PreviousSize;
            Size newSize = e.NewSize;
        }

        /// <summary>
        /// The influence of both handlers is to make sure that
        /// this WPF control always has the focus, for the keystrokes 
        /// defined to navigate in the presenter to be always taken into account.
        /// </summary>
        void MainPageEmbedded_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Focus();
        }
        void MainPageEmbedded_KeyDown(object sender, KeyEventArgs e)
        {
            KeyEventHandler.DoKeyDown(sender, e, m_presenterViewModel);
        }

        /// <summary>
        /// Initialize the presenter with the viewmodel
        /// </summary>
        public void Init(ViewModel.Presenter.IPresenterViewModel presenterViewModel)
        {
            m_presenterViewModel = presenterViewModel;
            this.m_presenterControl.Init(presenterViewModel, this.CommandBindings);

            // Sizing to the layout is only done when the presenter is embedded; otherwise the page
            // keeps its default layout.
            if (presenterViewModel.PresenterContext.IsEmbedded)
            {
                m_presenterViewModel.PresenterContext.GlobalCacheManager.MatchLoaded += GlobalCacheManager_MatchLoaded;
                this.m_presenterViewModel.NoDefaultMatchLoaded += new ViewModel.Presenter.NoDefaultMatchLoadedHandler(m_presenterViewModel_NoDefaultMatchLoaded);
                // Sizes once with no match right away, so the page has a layout before any match
                // arrives.
                this.ConfigureLayout(null);
            }
        }

        public bool IsFirstMatch
        {
            get { return m_isFirstMatch; }
        }

        private void GlobalCacheManager_MatchLoaded(Model.Presenter.IPresenterItemMatch piMatch, object userState)
        {
            // Only loads requested by content reference count; loads with other user states never
            // change the layout.
            if ((userState is ViewModel.Media.DCPReferenceAndPlayMode) ||
                (userState is Library.Base.DCPReference))
            {
                if (m_isFirstMatch)
                {
                    ConfigureLayout(piMatch);
                    // Cleared after ConfigureLayout, so later matches keep the layout made for the
                    // first one.
                    m_isFirstMatch = false;
                }
            }
        }

        /// <summary>
        /// With no default match, the layout falls back to the size used when no match is loaded.
        /// </summary>
        private void m_presenterViewModel_NoDefaultMatchLoaded()
        {
            this.ConfigureLayout(null);
        }

        internal void ConfigureLayout(Model.Presenter.IPresenterItemMatch piMatch)
        {
            ViewModel.Session.IPresenterViewSettings settings = m_presenterViewModel.SettingsManager.PresenterViewSettings;
            // This is the ideal size the layout would like to have.  We need to fit this size within the application area
            // provided by the browser.
            Size size = m_presenterControl.ConfigureLayout(settings, piMatch);
            this.ResizePlugin(size);
        }

        private void ResizePlugin(Size pageSize)
        {
            System.Windows.Interop.Content content = System.Windows.Application.Current.Host.Content;

            // A zero width means the host content is not laid out yet, so any zoom worked out now
            // would be meaningless.
            if (content.ActualWidth == 0)
            {
                // if Silverlight is not fully initialized yet we cannot calculate anything, so save the size for later
                m_pendingPageSize = pageSize;
                return;
            }

            // Correctly determine and set the size of the Layout Page, receive the ApplicationSize from the Browser via HTML/JS
            Size appAreaAvailable = this.SystemUIHandler.ApplicationInfo.PluginSize;
            // The PluginSize reported by the page is preferred; the host size divided by the zoom
            // factor is only a fallback.
            double zoomFactor = this.SystemUIHandler.ApplicationInfo.ZoomFactor;
            // If both the reported size and the zoom factor are unusable, appAreaAvailable stays
            // non-positive and the scale below follows from it.
            if (appAreaAvailable.Width <= 0 || appAreaAvailable.Height <= 0)
            {
                // figure out layout size based on Content.ActualWidth, height and zoom factor
                if (zoomFactor > 0)
                {
                    appAreaAvailable.Width = content.ActualWidth / zoomFactor;
                    appAreaAvailable.Height = content.ActualHeight / zoomFactor;
                }
            }
            // we are initialized so we never try this again
            m_pendingPageSize = new Size(0, 0);
            
            // Kept apart from m_page's size because fullscreen overwrites m_page.Width and
            // m_page.Height.
            m_pageSize.Width = pageSize.Width;
            m_pageSize.Height = pageSize.Height;
            m_page.Width = pageSize.Width;
            m_page.Height = pageSize.Height;

            // define the size of the application area that we need
            double areaNeededWidth = appAreaAvailable.Width;
            // The height follows the page's aspect ratio at the full available width. For example,
            // a 1000x600 page in a 1200-wide area needs 1200*0.6 = 720.
            double areaNeededHeight = (pageSize.Width > 0 ? (areaNeededWidth * (pageSize.Height / pageSize.Width))
                                                            : appAreaAvailable.Height);

            // Calculate the ZoomFactors
            // Zoom to fit into the width available
            double ZoomFactorX = (pageSize.Width > 0 ? (areaNeededWidth / pageSize.Width) : 1);
            // Zoom to fit into the height available
            double ZoomFactorY = (pageSize.Height > 0 ? (areaNeededHeight / pageSize.Height) : 1);

            // Take the smaller one so that we definitely fit both width and height
            ZoomTransform.ScaleX = System.Math.Min(ZoomFactorX, ZoomFactorY);
            // Both axes use one factor so that the page keeps its aspect ratio.
            ZoomTransform.ScaleY = System.Math.Min(ZoomFactorX, ZoomFactorY);

            // Saved so that leaving fullscreen can return to this scale.
            m_normalScreenZoomX = ZoomTransform.ScaleX;
            m_normalScreenZoomY = ZoomTransform.ScaleY;

            // Writes back the area actually needed, so the hosting page can size the plugin to the
            // page's aspect ratio.
            this.SystemUIHandler.ApplicationInfo.PluginSize = new Size(areaNeededWidth, areaNeededHeight);
        }

        private void SystemUIHandler_FullscreenChanged(bool newStateIsFullscreen)
        {
            if (newStateIsFullscreen)
            {
                // In fullscreen the page is laid out at the screen size and not scaled.
                ZoomTransform.ScaleX = 1;
                ZoomTransform.ScaleY = 1;

                Rect rect = this.SystemUIHandler.FullscreenHandler.FullscreenRect;
                m_page.Width = rect.Width;
                m_page.Height = rect.Height;
            }
            else
            {
                // Restores the scale and size from the last ResizePlugin; before the first resize
                // these are 1 and 0x0.
                ZoomTransform.ScaleX = m_normalScreenZoomX;
                ZoomTransform.ScaleY = m_normalScreenZoomY;
                m_page.Width = m_pageSize.Width;
                m_page.Height = m_pageSize.Height;
            }
        }
    }
}
