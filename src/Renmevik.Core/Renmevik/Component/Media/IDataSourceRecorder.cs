using Renmevik.Model.Data;

namespace Renmevik.Component.Media
{
    /// <summary>
    /// An interface representing a data source that transforms values to xml and sends data to any data consumers.
    /// </summary>
    public interface IDataSourceRecorder
    {
        /// <summary>
        /// Gets or sets the data source manager object that is used to record data with.
        /// </summary>
        IDataSourceManager DataSourceManager { get; set; }

        /// <summary>
        /// Gets or sets IDataSourceDeviceProxy object that is recorded from
        /// </summary>
        IDataSourceDeviceProxy DataSourceDevice { get; set; }

        /// <summary>
        /// Starts the data source recording
        /// </summary>
        void Run();

        /// <summary>
        /// Stops the datat source recording
        /// </summary>
        void Stop();

        /// <summary>
        /// Gets a value representing whether the source is in a recording state.
        /// </summary>
        bool IsRunning { get; }
    }
}
