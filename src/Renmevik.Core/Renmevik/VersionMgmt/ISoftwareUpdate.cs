using System;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.RemoteServices.SoftwareUpdateServices;

namespace Renmevik.VersionMgmt
{
    /// <summary>
    /// All data members may return null or send a request on read; results arrive later through
    /// PropertyChanged or CheckEndOfLifeCompleted.
    /// </summary>
    public interface ISoftwareUpdate : INotifyPropertyChanged 
    {
        /// <summary>
        /// Indicates if we are currently checking for a new version online
        /// </summary>
        bool IsRetrievingData
        {
            get;
        }
        /// <summary>
        /// Contains the last error that occurred while checking the latest version online
        /// </summary>
        Exception Error
        {
            get;
        }

        IComponentLogger ComponentLogger
        {
            get;
            set;
        }

        /// <summary>
        /// Represents the latest version available online. A field must be queried
        /// and the mechanism will retrieve from the server if it is not cached and
        /// the data will be available later.
        /// </summary>
        Version LatestVersion
        {
            // Null until the server reply is cached. Reading the property starts the request.
            get;
        }
        /// <summary>
        /// Verifies if the end of life version of the softare has reached the time limit.
        /// The only time it will be true is when the server return the END_OF_LIFE_VERSION 
        /// as the latest version number.
        /// </summary>
        bool? IsEndOfLife
        {
           // Null while the latest version is still unknown.
           get;
        }
        /// <summary>
        /// Contains the information about the latest installer
        /// </summary>
        InstallerInfo InstallerInfo
        {
            get;
        }

        /// <summary>
        /// Raised on the dispatcher with true when the product is end of life. It is not raised
        /// when the request fails.
        /// </summary>
        event EventHandler<EventArgs<bool>> CheckEndOfLifeCompleted;

        /// <summary>
        /// To call each time you want to check if the product is end of life. When the process 
        /// is completed you will receive the result via an event handler. 
        /// </summary>
        void CheckEndOfLife();
    }
}
