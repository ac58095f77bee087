using System.Windows;

namespace Renmevik.ViewModel
{
    public interface IApplicationInfo
    {
        /// <summary>
        /// Size in WPF device-independent units.
        /// </summary>
        Size ApplicationSize { get; }
    }
}
