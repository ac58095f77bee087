/*
 * Holds a flag for server-side error logging and a reference to an error reporter. It keeps its
 * own handler subscribed to the current reporter's OnErrorOnServerReported event. The flag starts
 * false and the reporter null. The setter detaches from the old reporter before attaching to the
 * new one, so the handler is attached to at most one reporter, once.
 */
using System;
using Renmevik.Common;
using Renmevik.ViewModel;

namespace Renmevik.Control.MonoDroid.Presenter
{
    public class ServerErrorHandler : IServerErrorHandler
    {
        private Boolean m_logErrorOnServer;
		private IErrorServerReporter m_errorServerReporter;

        public ServerErrorHandler ()
        {
            this.m_logErrorOnServer = false;
			m_errorServerReporter = null;
        }
        
		public IErrorServerReporter ErrorServerReporter
		{
			get
			{
				return m_errorServerReporter;
			}
			set
			{
				// Detaching first means a replaced reporter no longer holds a delegate to this
				// object. Setting the same reporter again removes and re-adds the handler, leaving
				// a single subscription.
				if (m_errorServerReporter != null)
				{
					m_errorServerReporter.OnErrorOnServerReported -= OnErrorOnServerReported;
				}

				m_errorServerReporter = value;

				if (m_errorServerReporter != null)
				{
					m_errorServerReporter.OnErrorOnServerReported += OnErrorOnServerReported;
				}
			}
		}

        public Boolean LogErrorOnServer
        {
            get
            {
                return m_logErrorOnServer;
            }
            set
            {
                m_logErrorOnServer = value;
            }
        }

		private void OnErrorOnServerReported()
		{
		}
    }
}
