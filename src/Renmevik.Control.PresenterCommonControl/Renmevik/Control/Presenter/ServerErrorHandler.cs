/*
 * Holds the settings that decide whether ReportException sends errors to a server: an optional
 * server reporter, and a flag, off by default, for logging errors there.
 */
using Renmevik.Common;
using Renmevik.ViewModel;
using System.Windows;

namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// This class provides a way for the client and server reporters to configure the 
	/// error reporter. 
	/// </summary>
	public class ServerErrorHandler : IServerErrorHandler
	{

		/// <summary>
		/// Constructor
		/// </summary>
		public ServerErrorHandler()
		{
			m_logErrorOnServer = false;
			m_errorServerReporter = null;
		}

		#region IServerErrorHandler Members

		public IErrorServerReporter ErrorServerReporter
		{
			get { return m_errorServerReporter; }
			set
			{
				// Detaches from the old reporter before swapping so it no longer calls back into
				// this handler. Assigning the same instance again leaves exactly one subscription,
				// and assigning null just detaches.
				if (m_errorServerReporter != null)
					m_errorServerReporter.OnErrorOnServerReported -= new ErrorOnServerReportedHandler(OnErrorOnServerReported);

				m_errorServerReporter = value;

				if (m_errorServerReporter != null)
					m_errorServerReporter.OnErrorOnServerReported += new ErrorOnServerReportedHandler(OnErrorOnServerReported);
			}
		}

		public bool LogErrorOnServer
		{
			get { return m_logErrorOnServer; }
			set { m_logErrorOnServer = value; }
		}
		#endregion

		private void OnErrorOnServerReported()
		{
		}

		private bool m_logErrorOnServer;
		private IErrorServerReporter m_errorServerReporter;
	}
}
