/*
 * Exposes a web service's version and whether this client is compatible with it, filling the
 * version lazily from a properties retriever. The first read of Version starts retrieval and sets
 * IsRetrievingVersion. The version comes either at once from the retriever's ServiceVersion or
 * later through its retrieved or error events. Each accepted version is checked against the
 * retriever's ClientVersion before the Version change is announced, so listeners see
 * IsClientCompatible updated first.
 */
using System;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Presenter
{
    public interface IWebServicePropertiesViewModel
    {
        System.Version	Version
        {
            get;
        }

        bool IsClientCompatible
        {
            get;
        }
    }

    public class WebServicePropertiesViewModel : ViewModelBase, IWebServicePropertiesViewModel
    {
        readonly IWebServicePropertiesRetriever m_servicePropertiesRetriever;
        
        System.Version								m_version;
        bool										m_isRetrievingVersion;
        bool										m_isClientCompatible;

        /// <summary>
        /// Marks a service that reports no version. The error handler also stores it, so a failed
        /// retrieval ends up counted as compatible.
        /// </summary>
        public readonly Version						s_undefinedVersion = new System.Version(0, 0);

        public WebServicePropertiesViewModel(IWebServicePropertiesRetriever	servicePropertiesRetriever)
        {
            if (servicePropertiesRetriever == null)
            	throw new System.ArgumentNullException();
            
            m_isClientCompatible = false;
            
            m_servicePropertiesRetriever = servicePropertiesRetriever;
            m_servicePropertiesRetriever.WebServicePropertiesRetrieveError += new WebServicePropertiesRetrieveErrorHandler(OnWebServicePropertiesRetrieveError);
            m_servicePropertiesRetriever.WebServicePropertiesRetrieved += new WebServicePropertiesRetrievedHandler(OnWebServicePropertiesRetrieved);
        }

        public bool IsClientCompatible
        {
            get{return m_isClientCompatible;}
            private set
            {
                // The notification is raised on every set, even when the value does not change.
                m_isClientCompatible = value;
                RaisePropertyChanged("IsClientCompatible");
            }
        }
        
        public System.Version Version
        {
            get
            {
                // While nothing is stored, this read returns null even if the retriever already
                // has a version. That stored value is then announced through PropertyChanged for
                // "Version".
                if (m_version == null)
                {
                    RetrieveWebServiceVersion();
                    return null;
                }
                return m_version;
            }
            private set
            {
                // System.Version's == compares values, so setting an equal version skips the
                // compatibility check and the notification.
                if (m_version == value)
                    return;
                m_version = value;
                
                CheckCompatibility();

                RaisePropertyChanged("Version");
            }
        }
        
        public bool IsRetrievingVersion
        {
            get{return m_isRetrievingVersion;}
            private set
            {
                if (value == m_isRetrievingVersion)
                    return;
                
                m_isRetrievingVersion = value;
                
                RaisePropertyChanged("IsRetrievingVersion");
            }
        }

        /* ===== WebServicePropertiesRetriever Event ===== */

        void OnWebServicePropertiesRetrieveError(System.Exception exception)
        {
            Version = s_undefinedVersion;
            IsRetrievingVersion = false;
        }

        void OnWebServicePropertiesRetrieved(System.Version version, QueryToken queryToken)
        {
            Version = version;
            IsRetrievingVersion = false;
        }
        
        /// <summary>
        /// If ServiceVersion is null, the retrieving flag stays true until one of the retriever
        /// event handlers clears it.
        /// </summary>
        void RetrieveWebServiceVersion()
        {
            IsRetrievingVersion = true;
            var version = m_servicePropertiesRetriever.ServiceVersion;
            if (version != null)
            {
                Version = version;
                IsRetrievingVersion = false;
            }
        }

        void CheckCompatibility()
        {
            if (Version == s_undefinedVersion)
            {
                // Old presenter service doesn't indicates its version. Assume it's compatible.
                IsClientCompatible = true;
                return;
            }

            // Only the major numbers matter: a 2.9 service with a 3.0 client is compatible, while
            // a 4.0 service with a 3.5 client is not.
            if (Version.Major <= m_servicePropertiesRetriever.ClientVersion.Major)
            {
                IsClientCompatible = true;
                return;
            }
            
            IsClientCompatible = false;
        }
    }
}
