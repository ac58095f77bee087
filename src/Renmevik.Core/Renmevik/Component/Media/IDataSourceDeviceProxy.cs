namespace Renmevik.Component.Media
{
    using Renmevik.Model.Data;
    using System.Collections.Generic;
    using System.ComponentModel;

    public interface IDataSourceDeviceProxy : INotifyPropertyChanged, IDataCaptureDevice
    {
        /// <summary>
        /// Streams tagged values with timestamps from the selected device.
        /// </summary>
        event DataChangedHandler DataChanged;
        DataSourceInfo DataSourceInfo { get; }
        /// <summary>
        /// Write-only. It sets the clock the proxy uses.
        /// </summary>
        IClock Clock { set; }
        IControlInterfaceDispatcher ControlDispatcher { set; get; }

        /// <summary>
        /// Check the platform for communication support
        /// </summary>
        CommunicationSupport Support { get; }

        /// <summary>
        /// Get/Set Error state
        /// </summary>
        CommunicationError Error { get; }

        /// <summary>
        /// Collection of available devices.
        /// These are all of the found available valid devices since the last Scan.
        /// NOTE: This collection can change at any time.
        /// </summary>
        List<IDataSourceDevice> AvailableDevices { get; }

        /// <summary>
        /// Selected device from the available list.
        /// </summary>
        IDataSourceDevice SelectedDevice { get; set; }

        /// <summary>
        /// This is a blocking call that will return all the devices that can be found on the platform.
        /// </summary>
        /// <param name="timeout"></param>
        void ScanForDevices(long timeout);

        /// <summary>
        /// Ends a scan started by ScanForDevices.
        /// </summary>
        void StopScan();

        bool IsScanningForDevices { get; }
        /// <summary>
        /// Stream and drawing setup for this device.
        /// </summary>
        IDataSourceDeviceProxyConfiguration Configuration { get; }

        /// <summary>
        /// Gets or sets the value of the stop data record delay
        /// </summary>
        long StopRecordDelay { get; set; }

        /// <summary>
        /// Gets or sets a value representing a preroll value to be used when recording
        /// </summary>
        long RecordPreroll { get; set; }
    }
}
