/*
 * An exception that carries an ErrorCode for clients. Constructors that wrap an inner exception
 * derive the code from it, mapping gRPC status codes or copying a nested TaggingSessionException's
 * code. The third constructor takes the code directly.
 */
using System;
using Grpc.Core;

namespace Renmevik.Component.TaggingSession
{
	//Public exception class. When we want a specific error code to be returned to the client this will be the public interface.
	public class TaggingSessionException : Exception
	{
		public TaggingSessionException(string message, Exception innerException) : base(message, innerException)
		{
			ErrorCode = ErrorCodeForException(innerException);
		}

		/// <summary>
		/// innerException must not be null, because its Message is read before the body runs.
		/// </summary>
		public TaggingSessionException(Exception innerException) : base(innerException.Message, innerException)
		{
			ErrorCode = ErrorCodeForException(innerException);
		}

		public TaggingSessionException(string message, ErrorCode errorCode) : base(message)
		{
			ErrorCode = errorCode;
		}

		public ErrorCode ErrorCode {
			get;
			private set;
		}

		/// <summary>
		/// For example, an RpcException with StatusCode.Unavailable yields ServiceUnreachable. Any
		/// other status, a null or any other exception type falls through to Unknown.
		/// </summary>
		ErrorCode ErrorCodeForException(Exception ex)
		{
			if (ex is RpcException)
			{
				var rpcException = ex as RpcException;
				if (rpcException.StatusCode == StatusCode.Unavailable)
				{
					return ErrorCode.ServiceUnreachable;
				}
				if (rpcException.StatusCode == StatusCode.Cancelled)
				{
					return ErrorCode.UserCancelled;
				}
				if (rpcException.StatusCode == StatusCode.InvalidArgument)
				{
					return ErrorCode.InvalidArgument;
				}
				if (rpcException.StatusCode == StatusCode.FailedPrecondition)
				{
					return ErrorCode.IncompatibleVersion;
				}
			}
			else if (ex is TaggingSessionException)
			{
				return (ex as TaggingSessionException).ErrorCode;
			}
			return ErrorCode.Unknown;
		}
	}
}
