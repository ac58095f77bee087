/*
 * Exception for media failures, carrying a MediaFailedErrorType from every constructor and an
 * optional Url.
 */
using System;

namespace Renmevik.Component.Media
{
    public class MediaFailedException : MediaComponentException
    {
        // Constructor
        public MediaFailedException(MediaFailedErrorType errorType)
        { m_errorType = errorType; }
        public MediaFailedException(MediaFailedErrorType errorType, string message)
            : base(message)
        { m_errorType = errorType; }
        public MediaFailedException(MediaFailedErrorType errorType, string message, Exception innerException)
            : base(message, innerException)
        { m_errorType = errorType; }

        // ErrorType
        private MediaFailedErrorType m_errorType;
        /// <summary>
        /// ErrorType and Url are settable, so a catch block can change them before rethrowing.
        /// </summary>
        public MediaFailedErrorType ErrorType { get { return m_errorType; } set { m_errorType = value; } }

        // Url
        private string m_url;
        /// <summary>
        /// No constructor sets Url; a thrower must assign it after construction, and it stays null
        /// otherwise.
        /// </summary>
        public string Url { get { return m_url; } set { m_url = value; } }
    }
}
