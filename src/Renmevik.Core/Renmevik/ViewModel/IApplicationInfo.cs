/*
 * Read-only application size and zoom factor, plus a settable plugin size.
 */
using System.Windows;

namespace Renmevik.ViewModel
{
    public interface IApplicationInfo
    {
        Size ApplicationSize { get; }
        Size PluginSize { get; set; }
        double ZoomFactor { get; }
    }
}
