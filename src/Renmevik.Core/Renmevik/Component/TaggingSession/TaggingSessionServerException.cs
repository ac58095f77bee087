/*
 * Carries a ServerErrorCode alongside the usual exception data for failures to start, stop or
 * query the tagging session server. Constructors that take an inner exception derive the code from
 * it, and the third constructor sets the code directly. Dump turns an exception chain into
 * indented text for logs.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;


namespace Renmevik.Component.TaggingSession
{
    public enum ServerErrorCode
    {
        Unknown,
        AccessDenied,
        ServiceNotInstalled,
        ServiceDisabled,
        InvalidOperation,
        StartTimedOut,
        StopTimedOut,
    }

    [Serializable]
    public class TaggingSessionServerException : Exception
    {
        public TaggingSessionServerException(string message, Exception innerException) :
                   base(message, innerException)
        {
            ErrorCode = ErrorCodeForException(innerException);
        }

        /// <summary>
        /// The message is copied from the inner exception, so innerException must not be null.
        /// </summary>
        public TaggingSessionServerException(Exception innerException) :
                   base(innerException.Message, innerException)
        {
            ErrorCode = ErrorCodeForException(innerException);
        }

        public TaggingSessionServerException(string message,ServerErrorCode ServerErrorCode) :
                   base(message)
        {
            ErrorCode = ServerErrorCode;
        }

        public ServerErrorCode ErrorCode { get; private set; }


        /// <summary>
        /// ServiceController reports Win32 failures as InvalidOperationException wrapping a
        /// Win32Exception. Native code 5 maps to AccessDenied, 1060 to ServiceNotInstalled, and any
        /// other code or a missing Win32 inner to Unknown. A ServiceProcess TimeoutException maps
        /// to ServiceDisabled. A wrapped TaggingSessionServerException passes its own code through,
        /// so repeated wrapping keeps the first code. Null and every other type give Unknown.
        /// </summary>
        private ServerErrorCode ErrorCodeForException(Exception ex)
        {
            if (ex is System.InvalidOperationException)
            {
                Win32Exception we = ex.InnerException as Win32Exception;
                if (we != null)
                {
                    if (we.NativeErrorCode == 5)
                    {
                        return ServerErrorCode.AccessDenied;
                    }
                    else if(we.NativeErrorCode == 1060)
                    {
                        return ServerErrorCode.ServiceNotInstalled;
                    }
                    else
                    {
                        return ServerErrorCode.Unknown;
                    };
                }
                else
                {
                    return ServerErrorCode.Unknown;
                }
            }
            else if (ex is System.ServiceProcess.TimeoutException)
            {
                return ServerErrorCode.ServiceDisabled;
            }
            else if (ex is TaggingSessionServerException)
            {
                return (ex as TaggingSessionServerException).ErrorCode;
            }
            else
            {
                return ServerErrorCode.Unknown;
            }

        }


        /// <summary>
        /// Each level adds the exception text and message, plus the native code and HRESULT for a
        /// Win32Exception, and then recurses into the inner exception with four more spaces. An
        /// indent of four spaces puts the outer exception at 4 and its inner one at 8. Null returns
        /// an empty string.
        /// </summary>
        public static string Dump(Exception ex, string indent)
        {
            if (ex == null)
            {
                return string.Empty;
            }
            string msg = string.Format(@"{0}ex={1}\n{0}msg={2}", indent, ex, ex.Message);
            Win32Exception we = ex as Win32Exception;
            if (we != null)
            {
                msg = string.Format(@"{1}\n{0}NativeErrorCode={2} ErrorCode={3}", indent, msg, we.NativeErrorCode, we.ErrorCode);
            }

            if (ex.InnerException != null)
            {
                string m = Dump(ex.InnerException, indent + "    ");
                msg = string.Format(@"{0}\n{1}", msg, m);
            }

            return msg;
        }
    }
}
