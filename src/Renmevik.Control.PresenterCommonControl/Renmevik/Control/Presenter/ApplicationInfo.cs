using System;
using System.Windows;
using System.Windows.Browser;

using Renmevik.Common;
using Renmevik.ViewModel;

namespace Renmevik.Control.Presenter
{
    using Application = System.Windows.Application;
    /// <summary>
    /// In-browser size and zoom, read from the hosting page and the root visual.
    /// </summary>
    public class ApplicationInfo : BindableObject, IApplicationInfo
    {
        /// <summary>
        /// Gets/Sets the plugin size. Tries to retrieve the height and width parameters defined in the html page.
        /// </summary>
        public Size PluginSize
        {
            get
            {
                double width = 0, height = 0;
                var plugin = HtmlPage.Plugin;

                // Try to get the width specified on the html page.
                try
                {
                    // A missing or non-numeric attribute, such as "100%", leaves that dimension at
                    // 0.
                    width = Double.Parse(plugin.GetAttribute("width"));
                }
                catch (Exception)
                {
                }

                // Try to get the height specified on the html page.
                try
                {
                    height = Double.Parse(plugin.GetAttribute("height"));
                }
                catch (Exception)
                {
                }

                return new Size(width, height);
            }
            set
            {
                // Try to set the width specified on the html page.
                try
                {
                    // Width is written first; if that throws, height is skipped and the error is
                    // swallowed.
                    var plugin = HtmlPage.Plugin;
                    plugin.SetAttribute("width", value.Width.ToString());
                    plugin.SetAttribute("height", value.Height.ToString());
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Gets the application size.
        /// </summary>
        public Size ApplicationSize
        {
            get
            {
                var screenSize = new Size(0,0);
                // Returns 0 x 0 until the root visual is set, or when it is not a
                // FrameworkElement.
                var root = Application.Current.RootVisual as FrameworkElement;

                if (root != null)
                {
                    screenSize.Width = root.ActualWidth;
                    screenSize.Height = root.ActualHeight;
                }

                return screenSize;
            }
        }

        public double ZoomFactor
        {
            // Browser zoom of the host content, e.g. 1.25 at 125%.
            get { return Application.Current.Host.Content.ZoomFactor; }
        }
    }
}
