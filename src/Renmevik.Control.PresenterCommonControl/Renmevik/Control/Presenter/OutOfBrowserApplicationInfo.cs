/*
 * Supplies fixed values when the application runs outside the browser: both the application size
 * and the plugin size are 960 by 540, and the zoom factor is 1.
 */
using System.Windows;
using System.Windows.Browser;

using Renmevik.Common;
using Renmevik.ViewModel;

namespace Renmevik.Control.Presenter
{
    public class OutOfBrowserApplicationInfo : BindableObject, IApplicationInfo
    {
        /// <summary>
        /// Gets the application size.
        /// </summary>
        public Size ApplicationSize
        {
            get
            {
                return new Size(960, 540);
            }
        }

        public double ZoomFactor
        {
            get { return 1.0; }
        }

        public Size PluginSize
        {
            get
            {
                return new Size(960, 540);
            }
            // Any value set is ignored, so the getter keeps returning 960 by 540.
            set
            {
                // No need to set anything in this case
            }
        }
    }
}
