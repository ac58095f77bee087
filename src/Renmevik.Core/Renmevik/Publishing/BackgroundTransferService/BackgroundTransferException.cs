using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.ServiceModel;

namespace Renmevik.Publishing.BackgroundTransferService
{
	/// <summary>
	/// Class representing an exception during a background transfer operation.
	/// </summary>
	public class BackgroundTransferException : Exception
	{
		/// <summary>
		/// Error messages.
		/// </summary>
		private static Dictionary<BackgroundTransferExceptionCode, string> s_exceptionMessages = new Dictionary<BackgroundTransferExceptionCode, string>()
		{
			{ BackgroundTransferExceptionCode.UserCancelRequest, "User has cancelled operation." },
			{ BackgroundTransferExceptionCode.InvalidState, "Invalid state {0} for operation {1}." },
			{ BackgroundTransferExceptionCode.SourceFileError, "Unable to read local source file {0}" },
			{ BackgroundTransferExceptionCode.TargetFileError, "Unable to open local target file {0} for write" },
			{ BackgroundTransferExceptionCode.DownloadSourceFileError, "Unable to retrieve remote file {0}" },
			{ BackgroundTransferExceptionCode.InvalidCredentialsFormat, "The format of the credentials is invalid" },
			{ BackgroundTransferExceptionCode.CannotRemoveRunningJob, "Cannot remove a job from queue while it is running" },
			{ BackgroundTransferExceptionCode.EmptySourceFile, "The source file {0} is empty" },
			{ BackgroundTransferExceptionCode.NetworkProblem, "The web service cannot be contacted. Please verify your network connection." },
			{ BackgroundTransferExceptionCode.WebServiceProblem, "The web service cannot processed the request." }
		};

        /// <summary>
        /// Constructor to create an exception not originating from an internal exception
        /// </summary>
        internal BackgroundTransferException()
			: base()
		{
			// No failure kind is known here, so Code is Undefined.
			Code = BackgroundTransferExceptionCode.Undefined;
		}

		/// <summary>
		/// Constructor to create a background transfer exception embedding an inner exception.
		/// </summary>
		/// <param name="innerException">The inner exception.</param>
		/// <param name="code">The exception code.</param>
		internal BackgroundTransferException(Exception innerException, BackgroundTransferExceptionCode code)
			: this(s_exceptionMessages[code], innerException)
		{
			// The code must have an entry in the message table, otherwise the lookup throws
			// KeyNotFoundException; Undefined has no entry. The message is used as stored, without
			// filling its placeholders.
			Code = code;
		}

		/// <summary>
		/// Constructor to create a background transfer exception embedding an inner exception, with
		/// the arguments of the code's message.
		/// </summary>
		internal BackgroundTransferException(Exception innerException, BackgroundTransferExceptionCode code, params string[] args)
			: this(String.Format(s_exceptionMessages[code], args), innerException)
		{
			Code = code;
		}

		/// <summary>
		/// Constructor to create a background transfer exception from a code and the arguments of its
		/// message.
		/// </summary>
		internal BackgroundTransferException(BackgroundTransferExceptionCode code, params string[] args)
			: base(String.Format(s_exceptionMessages[code], args))
		{
			Code = code;
		}

		/// <summary>
		/// Constructor to create a background transfer exception based on a message.
		/// </summary>
		/// <param name="message">The message for the upload exception.</param>
		internal BackgroundTransferException(string message)
			: base(message)
		{
			// A caller-supplied message carries no failure kind, so Code is Undefined.
			Code = BackgroundTransferExceptionCode.Undefined;
		}

		/// <summary>
		/// Constructor to create a background transfer exception embedding an inner exception and a message.
		/// </summary>
		/// <param name="message">The message for the upload exception.</param>
		/// <param name="innerException">The inner exception.</param>
		internal BackgroundTransferException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// The exception description code
		/// </summary>
		public BackgroundTransferExceptionCode Code { get; private set; }

		/// <summary>
		/// Gets the web result status.
		/// </summary>
		/// <returns>The result status according to the web exception</returns>
		public static Exception GetWebResultException(AsyncCompletedEventArgs e)
		{
			// A null Error means the call completed without failure, so callers get null rather
			// than an exception.
			if (e.Error == null)
				return null;

			// Timeouts and WCF or HTTP transport failures count as network problems; any other
			// error counts as a service problem. FaultException derives from
			// CommunicationException, so SOAP faults returned by the service also map to
			// NetworkProblem.
			if (e.Error is TimeoutException || e.Error is CommunicationException || e.Error is WebException)
				return new BackgroundTransferException(e.Error, BackgroundTransferExceptionCode.NetworkProblem);
			else
				return new BackgroundTransferException(e.Error, BackgroundTransferExceptionCode.WebServiceProblem);
		}
	}
}
