namespace Renmevik.Component.Media
{
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Scans for data devices. Check Support before scanning, and IsScanning stays true until
    /// StopScanning is called or msec elapses.
    /// </summary>
    public interface IDataCaptureDeviceEnumerator : ICaptureDeviceEnumerator, INotifyPropertyChanged
    {
        List<IDataSourceDeviceProxy> DataCaptureDevices { get; }
        
		/// <summary>
		/// Check the platform for communication support
		/// </summary>
		CommunicationSupport Support { get; }

		/// <summary>
		/// This call will start without interruption the scanning on the platform till StopScan is called.
		/// To get all the valid devices found without interruption check the collection AvailableDevices.
		/// </summary>
		/// <param name="msec">Time out in ms</param>
		void ScanForDevices(int msec);

		/// <summary>
		/// Stop the scan started by the ScanForDevices method
		/// </summary>
		void StopScanning();

		/// <summary>
		/// True if currently scanning for devices
		/// </summary>
		bool IsScanning { get; }
    }
}
