/*
 * Reports the remote service version from an injected retriever and derives compatibility with the
 * client version. Reading ServiceVersion while the retriever has no version marks retrieval in
 * progress and subscribes to its success and error events; each handler unsubscribes both events,
 * clears the progress flag, and then either records the error or clears it, announces the new
 * version and compatibility, and sets IsDataRetrieved.
 */
using System;

using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Model.Session;
using Renmevik.ViewModel;

namespace Renmevik.ViewModel.Session
{
	public class ServicePropertiesViewModel : ViewModelBase, IServicePropertiesViewModel
	{
		/// <summary>
		/// The retriever is passed through Guard.ArgumentNull before being stored; later members
		/// read it without null checks.
		/// </summary>
		public ServicePropertiesViewModel(IWebServicePropertiesRetriever servicePropertiesRetriever)
		{
			m_servicePropertiesRetriever = Guard.ArgumentNull("servicePropertiesRetriever", servicePropertiesRetriever);
		}

		// IServicePropertiesViewModel

		public Version ServiceVersion
		{
			get
			{
				try
				{
					// A null version means nothing has arrived yet; this getter only subscribes to
					// the events and does not itself request data.
					if (m_servicePropertiesRetriever.ServiceVersion == null)
					{
						// current state: not retrieved yet

						// start retrieving
						IsRetrievingData = true;
						m_servicePropertiesRetriever.WebServicePropertiesRetrieved += OnWebServicePropertiesRetrieved;
						m_servicePropertiesRetriever.WebServicePropertiesRetrieveError += OnWebServicePropertiesRetrieveError;
					}
						

					return m_servicePropertiesRetriever.ServiceVersion;
				}
				catch (Exception exception)
				{
					// Any exception from the retriever is logged and stored in Error, and the
					// getter returns null, which IsClientCompatible treats as incompatible.
					LogHelper.LogException(SystemUIHandler, "Failed retrieving remote service version", exception);
					Error = exception;
					return null;
				}
			}
		}

		public Version ClientVersion
		{
			get { return m_servicePropertiesRetriever.ClientVersion; }
		}

		public bool IsRetrievingData
		{
			get { return m_isRetrievingData; }
			private set
			{
				if(value == m_isRetrievingData)
					return;
				
				m_isRetrievingData = value;
				RaisePropertyChanged("IsRetrievingData");
			}
		}
		private bool m_isRetrievingData;

		public bool IsDataRetrieved
		{
			get { return m_isDataRetrieved; }
			private set
			{
				if(value == m_isDataRetrieved)
					return;
				
				m_isDataRetrieved = value;
				RaisePropertyChanged("IsDataRetrieved");
			}
		}
		private bool m_isDataRetrieved;

		public Exception Error
		{
			get { return m_error; }
			set
			{
				// Exception has no == overload, so this compares references and only a different
				// instance raises a change.
				if(value == m_error)
					return;
				
				m_error = value;
				RaisePropertyChanged("Error");
			}
		}
		private Exception m_error;

		public bool IsClientCompatible
		{
			// Example: service 3.5 with client 3.0 is compatible; service 4.0 with client 3.9 is
			// not, since only Major numbers are compared.
			get
			{
				// incompatible in case version is not yet available
				if (ServiceVersion == null)
					return false;
				
				// check compatibility: service major version not newer than client major version
				return ServiceVersion.Major <= ClientVersion.Major;
			}
		}

		// event handling

        private void OnWebServicePropertiesRetrieveError(Exception exception)
		{
			// log error
			LogHelper.LogException(SystemUIHandler, "Failed retrieving remote service version", exception);
			
			// stop receiving events
			m_servicePropertiesRetriever.WebServicePropertiesRetrieved -= OnWebServicePropertiesRetrieved;
			m_servicePropertiesRetriever.WebServicePropertiesRetrieveError -= OnWebServicePropertiesRetrieveError;
			
			// done retrieving
			IsRetrievingData = false;
			
			// store error
			Error = exception;
		}

		private void OnWebServicePropertiesRetrieved(Version version, QueryToken queryToken)
		{
			// stop receiving events
			m_servicePropertiesRetriever.WebServicePropertiesRetrieved -= OnWebServicePropertiesRetrieved;
			m_servicePropertiesRetriever.WebServicePropertiesRetrieveError -= OnWebServicePropertiesRetrieveError;
         
			// clear any previous error
			Error = null;
			
			// notify property changes
			RaisePropertyChanged("ServiceVersion");
         
			// notify property changes
			RaisePropertyChanged("IsClientCompatible");

			// done retrieving
			IsRetrievingData = false;

			// store state
			IsDataRetrieved = true;
		}

		private IWebServicePropertiesRetriever m_servicePropertiesRetriever;
    }
}
