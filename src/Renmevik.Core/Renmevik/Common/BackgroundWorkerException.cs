/*
 * Defines the exception that background workers throw, tagged with a code whose message template
 * comes from a static table. Code lets callers tell a user cancel apart from real failures without
 * comparing message text.
 */
using System;
using System.Collections.Generic;

namespace Renmevik.Common
{


    /// <summary>
    /// Exception thrown by BackgroundWorker class and derived classes
    /// </summary>
    public class BackgroundWorkerException : System.Exception
    {
        internal BackgroundWorkerException()
            : base()
        {
            this.Code = BackgroundWorkerExceptionCode.Undefined;
        }

        /// <summary>
        /// The chained constructor sets no code, so Code is assigned here afterwards.
        /// </summary>
        internal BackgroundWorkerException(System.Exception innerException, BackgroundWorkerExceptionCode code)
            : this(s_exceptionMessages[code], innerException)
        {
            this.Code = code;
        }

        /// <summary>
        /// The template for the code is filled from args; for example, InvalidState with "Running"
        /// and "X: Resume" gives "Invalid state Running for operation X: Resume."
        /// </summary>
        internal BackgroundWorkerException(BackgroundWorkerExceptionCode code, params string[] args)
            : base(String.Format(s_exceptionMessages[code], args))
        {
            this.Code = code;
        }

        internal BackgroundWorkerException(string message)
            : base(message)
        {
            this.Code = BackgroundWorkerExceptionCode.Undefined;
        }

        internal BackgroundWorkerException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public BackgroundWorkerExceptionCode Code { get; private set; }

        /// <summary>
        /// Returns false for null or any other exception type, and true only when the code is
        /// UserCancelRequest.
        /// </summary>
        public static bool IsUserCancelException(Exception ex)
        {
            BackgroundWorkerException bgEx = ex as BackgroundWorkerException;

            if (bgEx == null)
                return false;

            return bgEx.Code == BackgroundWorkerExceptionCode.UserCancelRequest;
        }

        /// <summary>
        /// The constructors that take a code look up its template here; a code without an entry
        /// makes the indexer throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<BackgroundWorkerExceptionCode, string> s_exceptionMessages = new Dictionary<BackgroundWorkerExceptionCode, string>()
        {
            { BackgroundWorkerExceptionCode.UserCancelRequest, "User has cancelled operation." },
            { BackgroundWorkerExceptionCode.InvalidState, "Invalid state {0} for operation {1}." },
            { BackgroundWorkerExceptionCode.Undefined, "Unknow error" }
        };
    }


}
