using System;
using System.Linq;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using System.ServiceModel;
using Renmevik.VersionMgmt;
using Renmevik.Common.VersionMgmt;
using Renmevik.RemoteServices.SoftwareUpdateServices;

namespace Renmevik.VersionMgmt
{
    /// <summary>
    /// Responsible for verifying if the current running software is up to date.
    /// The current implementation is still minimalist as it does not check if the
    /// user need to upgrade to a major or a minor version available online.
    /// The current implementation check if there is a newer version precompiled and it doesn't
    /// even check if it is compatible to the media file opened by the user.
    /// </summary>
    public class SoftwareUpdateManager : BindableObject, ISoftwareUpdate
    {
        // Version number that indicates that the service is end of life
        private const string END_OF_LIFE_VERSION = "9999.99.99.99";

        #region Member variables

        /// <summary>
        /// Stays true while m_isRetrievingDataCount is above zero, so overlapping requests keep it
        /// set until the last one completes.
        /// </summary>
        bool m_isRetrievingData;	        // Indicates if we are currently checking for a new version online
		/// <summary>
		/// Number of requests sent but not yet completed; raised when a request is sent and lowered
		/// in the completion handler on the dispatcher.
		/// </summary>
		int m_isRetrievingDataCount;
        Version m_latestVersion;            // Represents the latest version available online
        InstallerInfo m_installerInfo;      // Contains the information about the latest installer
        ProductInfo m_productInfo;          // Represents the software that we are currently running
        event EventHandler<EventArgs<bool>> m_checkLifeEventHandler;    // Sent when the verification is completed
        Exception m_error;                  // Contains the last error that occurred while checking the latest version online

        string m_softwareUpdateServiceEndPoint;                
        SoftwareUpdateServiceClient m_softwareUpdateServiceClient;
        /// <summary>
        /// Records a CheckEndOfLife call made before the client existed, so the check can run once
        /// the endpoint arrives.
        /// </summary>
        bool m_shouldDoCheckEndOfLifeAgain;
        IComponentLogger m_componentLogger;		// Logger to collect the internal problems
        #endregion

        #region Singleton

        public static SoftwareUpdateManager Instance
        {
            get { return Nested.s_instance; }
        }

        // Private class to manage lazy loading
        private class Nested
        {
            /// <summary>
            /// Created on first access to Instance, since the nested class has an explicit static
            /// constructor and so is not marked beforefieldinit.
            /// </summary>
            internal static readonly SoftwareUpdateManager s_instance = new SoftwareUpdateManager();

            static Nested()
            {
            }
        }

        /// <summary>
        /// ServiceRepositoryManager.ProductCode must be set before first access to Instance,
        /// because it is copied here only once.
        /// </summary>
        internal SoftwareUpdateManager()
        {
            m_productInfo = new ProductInfo();
            m_productInfo.ProductCode = ServiceRepositoryManager.ProductCode ;

            // Can build the client at once if the repository already holds the endpoint; otherwise
            // the client is built when the repository reports the endpoint later.
            GetSoftwareUpdateServiceEndPoint();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Indicates if we are currently checking for a new version online
        /// </summary>
        public bool IsRetrievingData
        {
            get { return m_isRetrievingData; }
            private set
            {
                m_isRetrievingData = value;
                RaisePropertyChanged("IsRetrievingData");
            }
        }

        /// <summary>
        /// Contains the last error that occurred while checking the latest version online
        /// </summary>
        public Exception Error
        {
            get { return m_error; }
            private set { m_error = value; }
        }

        public IComponentLogger ComponentLogger
        {
            get {return m_componentLogger;}
            set {m_componentLogger = value;}
        }

        /// <summary>
        /// Verifies if the end of life version of the softare has reached the time limit.
        /// The only time it will be true is when the server return the END_OF_LIFE_VERSION 
        /// as the latest version number.
        /// </summary>
        public bool? IsEndOfLife
        {
            // Reading this property can send a request. It returns null until a version is cached,
            // then true only for the exact end-of-life version.
            get
            {
                // Have we received the new version from the server? 
                if (GetLatestVersion())
                {
                    return m_latestVersion == new Version(END_OF_LIFE_VERSION);
                }
                return null;
            }
        }

        /// <summary>
        /// Represents the latest version available online. A field must be queried
        /// and the mechanism will retrieve from the server if it is not cached and
        /// the data will be available later.
        /// </summary>
        public Version LatestVersion
        {
            get 
            {
                // Each read made before the answer arrives sends one more request, because nothing
                // here tracks a request that is still pending.
                if (GetLatestVersion())
                {
                    return m_latestVersion;
                }
                return null;
            }
            private set 
            { 
                m_latestVersion = value;
                RaisePropertyChanged("LatestVersion");
            }
        }

        /// <summary>
        /// Contains the information about the latest installer
        /// </summary>
        public InstallerInfo InstallerInfo
        {
            get 
            {
                // A pending request is not tracked, so repeated reads before the reply each send a
                // new GetInstallerInfo request.
                if (GetInstallerInfo())
                {
                    return m_installerInfo;
                }
                return null;
            }
            private set 
            { 
                m_installerInfo = value;
                RaisePropertyChanged("InstallerInfo");
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Sent when the verification is completed
        /// </summary>
        public event EventHandler<EventArgs<bool>> CheckEndOfLifeCompleted 
        {
            add { m_checkLifeEventHandler += value; }
            remove { m_checkLifeEventHandler -= value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// To call each time you want to check if the product is end of life. When the process 
        /// is completed you will receive the result via an event handler. 
        /// </summary>
        public void CheckEndOfLife()
        {
            // Without a client the request is deferred. InitSoftwareUpdateService runs the check
            // again when an endpoint arrives.
            if (m_softwareUpdateServiceClient != null)
            {
                // When no version is cached, the event is raised later by
                // HandleGetLatestVersionCompleted, not here.
                if (GetLatestVersion())
                {
                    RaiseCheckEndOfLifeCompleted();
                }
            }
            else
            {
                m_shouldDoCheckEndOfLifeAgain = true;
            }
        }

        // Raise the event only if the version was sucessfully acquired
        private void RaiseCheckEndOfLifeCompleted()
        {
            // A failed or empty reply raises no event, so listeners are notified only when a
            // version is known.
            if (m_latestVersion != null)
            {
                // Version equality compares every component, so only 9999.99.99.99 exactly marks
                // end of life. Something like 9999.99.99.98 does not.
                bool isEndOfLife = m_latestVersion == new Version(END_OF_LIFE_VERSION);

                if (m_checkLifeEventHandler != null)
                {
                    m_checkLifeEventHandler(this, new EventArgs<bool>(isEndOfLife));
                }
            }
        }

        // Check if the latest version of the product is cached. If not, we raise a request to the
        // server to retrieve the information.
        private bool GetLatestVersion()
        {
            // Verify if the data was already retrieved from the server
            if (m_latestVersion != null)
            {
                return true;
            }

            if (m_softwareUpdateServiceClient != null)
            {
				// The count goes up before the call, so the matching decrement in the completion
				// handler brings it back to zero.
				IsRetrievingData = (++m_isRetrievingDataCount)>0;
                m_softwareUpdateServiceClient.GetLatestVersionAsync(m_productInfo);
            }
            return false;
        }

        // Check if the installer info of the product is cached. If not, we raise a request to the
        // server to retrieve the information.
        private bool GetInstallerInfo()
        {
            // Verify if the data was already retrieved from the server
            if (m_installerInfo != null)
            {
                return true;
            }

            if (m_softwareUpdateServiceClient != null)
            {
                IsRetrievingData = (++m_isRetrievingDataCount)>0;
                m_softwareUpdateServiceClient.GetInstallerInfoAsync(m_productInfo);
            }
            return false;
        }

        private void GetSoftwareUpdateServiceEndPoint()
        {
            IServiceRepository serviceRepository = ServiceRepositoryManager.Instance;
            // Subscribes to the repository before reading the endpoint, so a value that arrives
            // after this read still reaches HandleServiceRepositoryPropertyChanged.
            serviceRepository.PropertyChanged += new PropertyChangedEventHandler(HandleServiceRepositoryPropertyChanged);
            // The repository getter returns null and starts its own lookup when the endpoint is
            // not cached yet.
            m_softwareUpdateServiceEndPoint = serviceRepository.SoftwareUpdateServiceEndPoint;
            InitSoftwareUpdateService();
        }

        private void HandleServiceRepositoryPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty(sender, e, "SoftwareUpdateServiceEndPoint"))
            {
                m_softwareUpdateServiceEndPoint = ((IServiceRepository)sender).SoftwareUpdateServiceEndPoint;
                InitSoftwareUpdateService();
            }
        }

        private void InitSoftwareUpdateService()
        {
            // A null or empty endpoint leaves any existing client as it is.
            if (!String.IsNullOrEmpty(m_softwareUpdateServiceEndPoint))
            {
                BasicHttpBinding binding = new BasicHttpBinding();
                EndpointAddress endPoint =
                    new EndpointAddress(m_softwareUpdateServiceEndPoint);
                // Every endpoint change builds a new client; completion handlers stay attached to
                // the clients built earlier.
                m_softwareUpdateServiceClient = new SoftwareUpdateServiceClient(binding, endPoint);

                m_softwareUpdateServiceClient.GetInstallerInfoCompleted += new EventHandler<GetInstallerInfoCompletedEventArgs>(HandleGetInstallerInfoCompleted);
                m_softwareUpdateServiceClient.GetLatestVersionCompleted += new EventHandler<GetLatestVersionCompletedEventArgs>(HandleGetLatestVersionCompleted);

                // If the service repository process reached its end we may still be asked
                // to do a check for end of life. If it is the case we do it here.
                if (m_shouldDoCheckEndOfLifeAgain)
                {
                    // The flag is cleared before the call, so CheckEndOfLife cannot set it again
                    // and loop here.
                    m_shouldDoCheckEndOfLifeAgain = false;
                    CheckEndOfLife();
                }
            }
        }

        // Called when a request to GetLatestVersion is completed
        private void HandleGetLatestVersionCompleted(object sender, GetLatestVersionCompletedEventArgs e)
        {
            // Make sure we have a managed time to check for the end of life
            // and that we sent the notification to all objects that depend on it
            ExtendedDispatcher.Dispatcher.BeginInvoke(
                () =>
                {
                    // Error is cleared on every completion, so it holds only the outcome of the
                    // most recent reply, whichever request that was.
                    Error = null;

                    if (e.Error == null)
                    {
                        // A null result leaves the version uncached, so the next read sends the
                        // request again.
                        LatestVersion = e.Result;
                        RaiseCheckEndOfLifeCompleted();
                    }
                    else
                    {
                        TraceError(e.Error);
                        Error = e.Error;
                    }
                    // Runs on both the success and the failure path, so IsRetrievingData becomes
                    // false only after every request has finished.
                    IsRetrievingData = !(--m_isRetrievingDataCount == 0);
                }
            );
        }

        // Called when a request to GetInstallerInfo is completed
        private void HandleGetInstallerInfoCompleted(object sender, GetInstallerInfoCompletedEventArgs e)
        {
            ExtendedDispatcher.Dispatcher.BeginInvoke(
                () =>
                {
                    Error = null;
                    if (e.Error == null)
                    {
                        InstallerInfo = e.Result;
                    }
                    else
                    {
                        TraceError(e.Error);
                        Error = e.Error;
                    }
                    IsRetrievingData = !(--m_isRetrievingDataCount == 0);
                }
            );
        }

        private void TraceError(Exception exp)
        {
            FaultException<SoftwareUpdateFault> servException = exp as FaultException<SoftwareUpdateFault>;
            if (servException != null)
            {
                // Faults with other error codes are not logged.
                if (servException.Detail.ErrorCode == SoftwareUpdateErrorCode.InvalidProductCode)
                {
                    if (ComponentLogger != null)
                    {
                        ComponentLogger.LogError(String.Format("Software update manager error: Invalid product code => {0}", exp)); 
                    }
                }
                else if (servException.Detail.ErrorCode == SoftwareUpdateErrorCode.ServiceNotAvailable)
                {
                    if (ComponentLogger != null)
                    {
                        ComponentLogger.LogError(String.Format("Software update manager error: Service not available => {0}", exp)); 
                    }
                }
            }
            else
            {
                if (ComponentLogger != null)
                {
                    ComponentLogger.LogError(exp); 
                }
            }
        }
        #endregion

    }
}
