using Renmevik.Library.Base;

namespace Renmevik.Library
{
    /// <summary>
    /// Factory interface for device track extensions
    /// </summary>
    public interface IDeviceTrackExtensionFactory
    {
        /// <summary>
        /// Create a new device track extension based on the kind parameter
        /// </summary>
        IDeviceTrackExtension CreateDeviceTrackExtension( System.Guid kind );
    };
}
