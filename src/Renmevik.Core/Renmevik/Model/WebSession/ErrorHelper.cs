using System;
using Renmevik.Component.ReporterLib;
using Renmevik.Model.Session;
using Renmevik.ViewModel;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// Reads the outcome of a completed web-service call: null on success, else the exception
    /// classified by WebServiceClientResultException (connection, remote fault, cancellation).
    /// </summary>
    public static class ErrorHelper
    {
        public static Exception GetWCFClientResultException(System.ComponentModel.AsyncCompletedEventArgs e)
        {
            return WebServiceClientResultException.GetResultException(e);
        }

        public static Exception ValidateDataServiceWCFClientResult(System.ComponentModel.AsyncCompletedEventArgs e)
        {
            return WebServiceClientResultException.GetResultException(e);
        }

        /// <summary>
        /// As above; a call that succeeded without a result counts as failed too.
        /// </summary>
        public static Exception ValidateDataServiceWCFClientResult<T>(AsyncCompletedEventArgs<T> e)
        {
            Exception exception = WebServiceClientResultException.GetResultException(e);
            if (exception == null && e.Result == null)
            {
                return new ServiceException("The web service returned no result");
            }
            return exception;
        }

        private static ISystemUIHandler g_systemUIHandler;

        /// <summary>
        /// The handler that shows the reported exceptions (and logs them).
        /// </summary>
        public static void Init(ISystemUIHandler systemUIHandler)
        {
            g_systemUIHandler = systemUIHandler;
        }

        public static void ReportException(Exception exception)
        {
            ReportException(exception, null);
        }

        public static void ReportException(Exception exception, string context)
        {
            IComponentLogger logger = g_systemUIHandler ?? QueryRetryStrategy.Instance.ComponentLogger;
            if (logger != null)
            {
                LogHelper.LogException(logger, context, exception);
            }
            if (g_systemUIHandler != null)
            {
                g_systemUIHandler.ReportException(exception);
            }
        }
    }
}
