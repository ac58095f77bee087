using System.Collections.Generic;
using System.ComponentModel;

namespace Renmevik.Component.Media
{
    /// <summary>
    /// Defines a manager that will retrieve templates on a repository from various sources.
    /// </summary>
    public interface IDataCaptureTemplateManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Default template repository.
        /// </summary>
        string Repository { get; set; }

        /// <summary>
        /// List of available DataDeviceModel devices
        /// </summary>
        IList<DataDeviceModel> SupportedDevices { get; }

        /// <summary>
        /// Returns all of the device templates for the supplied model type
        /// </summary>
        /// <param name="model">Device model type</param>
        /// <returns>List of the templates associated for this device</returns>
        IList<IDataCaptureTemplate> GetTemplatesForDevice(DataDeviceModel model);

        /// <summary>
        /// Get the default template for this device
        /// </summary>
        /// <param name="model">Device model type</param>
        /// <returns>The template</returns>
        IDataCaptureTemplate GetDefaultForDevice(DataDeviceModel model);

        /// <summary>
        /// Sets the default template for this device
        /// </summary>
        /// <param name="template">The template</param>
        /// <returns>True if success</returns>
        bool SetDefaultForDevice(IDataCaptureTemplate template);

        /// <summary>
        /// Data capture templates
        /// </summary>
        IEnumerable<IDataCaptureTemplate> DataCaptureTemplates { get; }

        /// <summary>
        /// Sets the settings used to store the current template pref info
        /// </summary>
        IDataCaptureTemplateSettings Settings { set; }

        /// <summary>
        /// Deletes the template from storage
        /// </summary>
        void DeleteTemplate(IDataCaptureTemplate dct);
    }
}
