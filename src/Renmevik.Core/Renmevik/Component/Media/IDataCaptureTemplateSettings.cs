namespace Renmevik.Component.Media
{
    /// <summary>
    /// Defines a contract between the info storage of an app and the template object
    /// </summary>
    public interface IDataCaptureTemplateSettings
    {
        /// <summary>
        /// Gets templateId, the default template for this device model
        /// </summary>
        /// <param name="model">The device model</param>
        /// <returns>template id</returns>
        string GetDefaultTemplateForDevice(DataDeviceModel model);

        /// <summary>
        /// Sets templateId to the settings for this device model
        /// </summary>
        /// <param name="model">The device model</param>
        /// <param name="id">template id</param>
        void SetDefaultTemplateForDevice(DataDeviceModel model, string id);
    }
}
