using System;
using Renmevik.Component.ReporterLib;
using Renmevik.Model.Session;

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

        public static void ReportException(Exception exception)
        {
            ReportException(exception, null);
        }

        public static void ReportException(Exception exception, string context)
        {
            IComponentLogger logger = QueryRetryStrategy.Instance.ComponentLogger;
            if (logger != null)
            {
                LogHelper.LogException(logger, context, exception);
            }
        }
    }
}
