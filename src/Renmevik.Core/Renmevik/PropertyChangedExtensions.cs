using System.ComponentModel;

using Renmevik.Common;

namespace Renmevik
{
    /// <summary>
    /// sender.IsProperty(e, name), as the startup view model and the Android views write it.
    /// </summary>
    public static class PropertyChangedExtensions
    {
        /// <summary>
        /// Tells whether a property change is about the named property (an empty name means all).
        /// </summary>
        public static bool IsProperty(this object sender, PropertyChangedEventArgs e, string name)
        {
            return BindableObject.IsProperty(sender, e, name);
        }
    }
}
