using System;

namespace Renmevik.Model.Session
{
    /// <summary>
    /// Represents an error during a call to the web services.
    /// </summary>
    public class ServiceException : SessionModelException
    {
        /// <summary>
        /// Initializes a new instance of the ServiceException class with a specified 
        /// error message.
        /// </summary>
        /// <param name="message">Message that describes the exception</param>
        public ServiceException(
            string message
            )
            : base(
        message
            )
        {

        }

        /// <summary>
        /// Initializes a new instance of the ServiceException class with an inner
        /// exception causing the error.
        /// </summary>
        /// <param name="innerException">Inner exception indicating the 
        /// underlying cause of the error.</param>
        public ServiceException(
            Exception innerException
            )
            : base(
            null,
            innerException
            )
        {

        }

        /// <summary>
        /// Initializes a new instance of the ServiceException class with
        /// a specified error message and an inner exception causing the
        /// error.
        /// </summary>
        /// <param name="message">Message that describes the exception</param>
        /// <param name="innerException">Inner exception indicating the 
        /// underlying cause of the error.</param>
        public ServiceException(
            string message,
            Exception innerException
            )
            : base(
        message,
        innerException
            )
        {

        }
    }
}
