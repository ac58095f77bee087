using System;

using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Publishing.BackgroundTransferService;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// Base of the publishing and synchronisation jobs: a background worker that writes its log to
	/// its Logger and retries its web-service calls on network faults.
	/// </summary>
	public abstract class PublishingJobImp : BackgroundWorker, IPublishingJob
	{
		/// <summary>
		/// Number of retries of a web-service call that failed on a network fault.
		/// </summary>
		protected const long NetworkCallAttempts = 3;

		public PublishingJobImp()
		{
		}

		#region IPublishingJob Members
		public virtual bool RequiresNetwork
		{
			get { return true; }
		}

		public virtual bool IsEndOfChain { get; set; }

		public virtual IComponentLogger Logger { get; set; }
		#endregion

		/// <summary>
		/// True for the transport faults that are worth another attempt (see
		/// BackgroundTransferJobManager.IsNetworkException) and for time-outs.
		/// </summary>
		protected bool IsNetworkException(Exception exception)
		{
			return BackgroundTransferJobManager.IsNetworkException(exception) || BackgroundTransferJobManager.IsTimeOutException(exception);
		}

		/// <summary>
		/// Calls the function again, at most NetworkCallAttempts times, while it fails on an
		/// exception of the retry set.
		/// </summary>
		protected T RetryOnExceptionType<T>(Func<T> action, Predicate<Exception> retryOnException, Predicate<Exception> waitBeforeRetryOnException)
		{
			return RetryOnExceptionType(action, retryOnException, waitBeforeRetryOnException, NetworkCallAttempts);
		}

		#region Logging
		protected override void LogError(Exception ex)
		{
			LogHelper.LogException(Logger, ex);
		}

		protected override void LogError(string msg, Exception ex)
		{
			LogHelper.LogException(Logger, msg, ex);
		}

		protected override void LogError(string msg)
		{
			LogHelper.LogError(Logger, msg);
		}

		protected override void LogWarning(string msg)
		{
			LogHelper.LogWarning(Logger, msg);
		}

		protected override void LogInfo(string msg)
		{
			LogHelper.LogInfo(Logger, msg);
		}

		protected override void LogVerbose(string msg)
		{
			LogHelper.LogVerbose(Logger, msg);
		}
		#endregion
	}
}
