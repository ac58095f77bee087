using System;
using System.Linq;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using System.ServiceModel;

namespace Renmevik.VersionMgmt
{
    /// <summary>
    /// Endpoint getters return null and start a lookup until a value is cached; the arrival is
    /// signalled by PropertyChanged with the property name.
    /// </summary>
    public interface IServiceRepository : INotifyPropertyChanged 
    {
        /// <summary>
        /// Indicates if we are currently retrieving the data from the services repository
        /// </summary>
        bool IsRetrievingData
        {
            get;
        }
        /// <summary>
        /// Contains the last error that occurred while fetching the data from the service repository
        /// </summary>
        Exception Error
        {
            get;
        }
        /// <summary>
        /// Logger to collect the internal problems
        /// </summary>
        IComponentLogger ComponentLogger
        {
            get;
            set;
        }
        /// <summary>
        /// Gets the end point address for the service to send the mobile videos
        /// Use bi-directionnal to true on the end point to also be notified when 
        /// the device is done playing the video.
        /// </summary>
        string MobileDeviceServiceEndPoint
        {
            get;
        }

        string RenmevikSoftwareServiceEndPoint
        {
            get;
        }

        /// <summary>
        /// SoftwareUpdateManager watches PropertyChanged for this name, so its client is rebuilt
        /// whenever the value changes.
        /// </summary>
        string SoftwareUpdateServiceEndPoint
        {
            get;
        }

    }
}
