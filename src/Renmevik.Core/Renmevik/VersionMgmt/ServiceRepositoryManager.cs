[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://www.vendor.example/2008/10/SoftwareUpdateServices", ConfigurationName="ISoftwareUpdateService")]
public interface ISoftwareUpdateService {
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/2008/10/SoftwareUpdateServices/ISoftwareUpdateService/GetServiceVersion", ReplyAction="http://www.vendor.example/2008/10/SoftwareUpdateServices/ISoftwareUpdateService/GetServiceVersionResponse")]
    System.IAsyncResult BeginGetServiceVersion(System.AsyncCallback callback, object asyncState);
    
    string EndGetServiceVersion(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/2008/10/SoftwareUpdateServices/ISoftwareUpdateService/GetLatestVersion", ReplyAction="http://www.vendor.example/2008/10/SoftwareUpdateServices/ISoftwareUpdateService/GetLatestVersionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.RemoteServices.SoftwareUpdateServices.SoftwareUpdateFault), Action="http://www.vendor.example/2008/10/SoftwareUpdateServices/ISoftwareUpdateService/GetLatestVersionSoftwareUpdateFaultFault", Name="SoftwareUpdateFault", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.RemoteServices.SoftwareUpdateServic" +
        "es")]
    System.IAsyncResult BeginGetLatestVersion(Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo, System.AsyncCallback callback, object asyncState);
    
    System.Version EndGetLatestVersion(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/2008/10/SoftwareUpdateServices/ISoftwareUpdateService/GetAvailableVersions", ReplyAction="http://www.vendor.example/2008/10/SoftwareUpdateServices/ISoftwareUpdateService/GetAvailableVersionsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.RemoteServices.SoftwareUpdateServices.SoftwareUpdateFault), Action="http://www.vendor.example/2008/10/SoftwareUpdateServices/ISoftwareUpdateService/GetAvailableVersionsSoftwareUpdateFaultFault", Name="SoftwareUpdateFault", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.RemoteServices.SoftwareUpdateServic" +
        "es")]
    System.IAsyncResult BeginGetAvailableVersions(Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo, System.AsyncCallback callback, object asyncState);
    
    System.Version[] EndGetAvailableVersions(System.IAsyncResult result);
    
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.RemoteServices.SoftwareUpdateServices.SoftwareUpdateFault), Action="http://www.vendor.example/2008/10/SoftwareUpdateServices/ISoftwareUpdateService/GetInstallerInfoSoftwareUpdateFaultFault", Name="SoftwareUpdateFault", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.RemoteServices.SoftwareUpdateServic" +
        "es")]
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/2008/10/SoftwareUpdateServices/ISoftwareUpdateService/GetInstallerInfo", ReplyAction="http://www.vendor.example/2008/10/SoftwareUpdateServices/ISoftwareUpdateService/GetInstallerInfoResponse")]
    System.IAsyncResult BeginGetInstallerInfo(Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo, System.AsyncCallback callback, object asyncState);
    
    Renmevik.RemoteServices.SoftwareUpdateServices.InstallerInfo EndGetInstallerInfo(System.IAsyncResult result);
}

namespace Renmevik.VersionMgmt
{
    using System;
    using System.ServiceModel;
    using Renmevik.Common;
    using Renmevik.Component.ReporterLib;
    using Renmevik.RemoteServices.SoftwareUpdateServices;

    /// <summary>
    /// Manage the proxy to the service repository service.
    /// </summary>
    public class ServiceRepositoryManager : BindableObject, IServiceRepository
    {
        #region Constants

        const string SERVICE_REPOSITORY_BINDING_NAME = @"http://www.media-vendor.example/ServiceRepository";
        const string MOBILE_DEVICE_SERVICE_NAME = @"DFMobileDeviceService";
        const string RENMEVIK_SOFTWARE_SERVICE_NAME = @"RenmevikLibraryServiceFull";
        const string SOFTWARE_UPDATE_SERVICE_NAME = @"SoftwareUpdateServices";

        #endregion

        #region Member Variables

        bool m_isRetrievingData;
		int m_isRetrievingDataCount;

        string m_mobileDeviceServiceEndPoint;
        string m_renmevikSoftwareServiceEndPoint;
        string m_softwareUpdateServiceEndPoint;

        ServiceRepositoryClient m_serviceRepositoryClient;

        ProductInfo m_productInfo;         
        IComponentLogger m_componentLogger;		// Logger to collect the internal problems
        static Guid g_productCode;          // Represents the software that we are currently running
        #endregion

        #region Singleton
        public static ServiceRepositoryManager Instance
        {
            get { return Nested.s_instance; }
        }

        public static Guid ProductCode
        {
            get { return g_productCode; }
            set { g_productCode = value; }
        }

        // Private class to manage lazy loading
        private class Nested
        {
            internal static readonly ServiceRepositoryManager s_instance = new ServiceRepositoryManager();

            static Nested()
            {
            }
         }

        internal ServiceRepositoryManager()
        {
            m_productInfo = new ProductInfo();
            m_productInfo.ProductCode = g_productCode;

            BasicHttpBinding binding = new BasicHttpBinding();
            EndpointAddress endPoint = new EndpointAddress(SERVICE_REPOSITORY_BINDING_NAME);
            m_serviceRepositoryClient = new ServiceRepositoryClient(binding, endPoint);
            m_serviceRepositoryClient.GetServiceEndPointAddressesCompleted += new EventHandler<GetServiceEndPointAddressesCompletedEventArgs>(HandleGetServiceEndPointAddressesCompleted);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Indicates if we are currently retrieving the data from the services repository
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
        /// Contains the last error that occurred while fetching the data from the service repository
        /// </summary>
        Exception m_error;
        public Exception Error
        {
            get { return m_error; }
            private set { m_error = value; }
        }
        
        /// <summary>
        /// Logger to collect the internal problems
        /// </summary>
        public IComponentLogger ComponentLogger
        {
            get { return m_componentLogger; }
            set { m_componentLogger = value; }
        }

        /// <summary>
        /// Gets the end point address for the service to send the mobile videos
        /// Use bi-directionnal to true on the end point to also be notified when 
        /// the device is done playing the video.
        /// </summary>
        public string MobileDeviceServiceEndPoint
        {
            get 
            {
                if (GetMobileDeviceServiceEndPoint())
                {
                    return m_mobileDeviceServiceEndPoint;
                } 

                return null;
            }
            private set 
            { 
                m_mobileDeviceServiceEndPoint = value;
                RaisePropertyChanged("MobileDeviceServiceEndPoint");
            }
        }

        public string RenmevikSoftwareServiceEndPoint
        {
            get
            {
                if (GetRenmevikSoftwareServiceEndPoint())
                {
                    return m_renmevikSoftwareServiceEndPoint;
                }

                return null;
            }
            private set
            {
                m_renmevikSoftwareServiceEndPoint = value;
                RaisePropertyChanged("RenmevikSoftwareServiceEndPoint");
            }

        }

        public string SoftwareUpdateServiceEndPoint
        {
            get
            {
                if (GetSoftwareUpdateServiceEndPoint())
                {
                    return m_softwareUpdateServiceEndPoint;
                }

                return null;
            }
            private set
            {
                m_softwareUpdateServiceEndPoint = value;
                RaisePropertyChanged("SoftwareUpdateServiceEndPoint");
            }

        }
        #endregion

        #region Method

        // Check if the mobile device service end point is cached. If not, we raise a request to the
        // server to retrieve the information.
        private bool GetMobileDeviceServiceEndPoint()
        {
            // Verify if the data was already retrieved from the server
            if (!String.IsNullOrEmpty(m_mobileDeviceServiceEndPoint))
            {
                return true;
            }

            IsRetrievingData = (++m_isRetrievingDataCount) > 0;
            m_serviceRepositoryClient.GetServiceEndPointAddressesAsync(MOBILE_DEVICE_SERVICE_NAME, m_productInfo, MOBILE_DEVICE_SERVICE_NAME);

            return false;
        }

        private bool GetRenmevikSoftwareServiceEndPoint()
        {
            // Verify if the data was already retrieved from the server
            if (!String.IsNullOrEmpty(m_renmevikSoftwareServiceEndPoint))
            {
                return true;
            }

            IsRetrievingData = (++m_isRetrievingDataCount) > 0;
            m_serviceRepositoryClient.GetServiceEndPointAddressesAsync(RENMEVIK_SOFTWARE_SERVICE_NAME, m_productInfo, RENMEVIK_SOFTWARE_SERVICE_NAME);

            return false;
        }

        private bool GetSoftwareUpdateServiceEndPoint()
        {
            // Verify if the data was already retrieved from the server
            if (!String.IsNullOrEmpty(m_softwareUpdateServiceEndPoint))
            {
                return true;
            }

            IsRetrievingData = (++m_isRetrievingDataCount) > 0;
            m_serviceRepositoryClient.GetServiceEndPointAddressesAsync(SOFTWARE_UPDATE_SERVICE_NAME, m_productInfo, SOFTWARE_UPDATE_SERVICE_NAME);

            return false;
        }

        // Called when a request to GetServiceEndPointAddress is completed
        void HandleGetServiceEndPointAddressesCompleted(object sender, GetServiceEndPointAddressesCompletedEventArgs e)
        {
            // Process the result on the dispatcher thread so that the notifications
            // reach all objects that depend on it
            ExtendedDispatcher.Dispatcher.BeginInvoke(
                () =>
                {
                    Error = null;

                    if (e.Error == null)
                    {
                        string[] returnedEndPoints = e.Result;
                        if (returnedEndPoints != null)
                        {
                            string targetedService = e.UserState.ToString();
                            if (targetedService == MOBILE_DEVICE_SERVICE_NAME)
                            {
                                if (returnedEndPoints.Length >= 1)
                                {
                                    MobileDeviceServiceEndPoint = returnedEndPoints[0];
                                }
                            }
                            else if (targetedService == RENMEVIK_SOFTWARE_SERVICE_NAME)
                            {
                                if (returnedEndPoints.Length >= 1)
                                {
                                    RenmevikSoftwareServiceEndPoint = returnedEndPoints[0];
                                }
                            }
                            else if (targetedService == SOFTWARE_UPDATE_SERVICE_NAME)
                            {
                                if (returnedEndPoints.Length >= 1)
                                {
                                    SoftwareUpdateServiceEndPoint = returnedEndPoints[0];
                                }
                            }
                        }
                        else
                        {
                            Error = new NotSupportedException();
                        }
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
