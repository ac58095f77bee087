using Renmevik.Model.Drawing;

namespace Renmevik.Component.Media
{
    /// <summary>
    /// Defines contents for configuring a device to record data.
    /// </summary>
    public interface IDataCaptureTemplate
    {
        /// <summary>
        /// The device model
        /// </summary>
        DataDeviceModel DeviceModel { get; }

        /// <summary>
        /// The device model name for display
        /// </summary>
        string DeviceModelName { get; }

        /// <summary>
        /// Id of the template.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Title of the template.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Description of the template.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Version of the template.
        /// </summary>
        System.Version Version { get; }

        /// <summary>
        /// Says whether the template may be removed from storage.
        /// </summary>
        bool CanDelete { get; }

        /// <summary>
        /// Marks the default template for its device model.
        /// </summary>
        bool IsDefault { get; }

        IDataSourceDeviceProxyConfiguration DataSourceDeviceProxyConfiguration { get; }
    }
}
