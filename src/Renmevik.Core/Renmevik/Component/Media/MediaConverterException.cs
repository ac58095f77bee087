/*
 * Exception for conversion failures that carries a MediaConverterErrorType and a ClientShouldRetry
 * flag, letting the catcher decide whether to try again. Each constructor sets both values; the
 * overloads differ only in the message and inner exception handed to MediaComponentException.
 */
using System;

namespace Renmevik.Component.Media
{
    public class MediaConverterException : MediaComponentException
    {
        // Constructor
        public MediaConverterException(MediaConverterErrorType errorType, bool clientShouldRetry)
        {
            // With no message passed, the base parameterless constructor runs and Message falls
            // back to the default text of Exception.
            m_errorType = errorType;
            m_clientShouldRetry = clientShouldRetry;
        }

        public MediaConverterException(MediaConverterErrorType errorType, bool clientShouldRetry, string message)
            :
            base(message)
        {
            m_errorType = errorType;
            m_clientShouldRetry = clientShouldRetry;
        }

        public MediaConverterException(MediaConverterErrorType errorType, bool clientShouldRetry, string message, Exception innerException)
            :
            base(message, innerException)
        {
            m_errorType = errorType;
            m_clientShouldRetry = clientShouldRetry;
        }

        // ErrorType
        MediaConverterErrorType m_errorType;
        public MediaConverterErrorType ErrorType { get { return m_errorType; } set { m_errorType = value; } }

        // ClientShouldRetry
        private bool m_clientShouldRetry;
        public bool ClientShouldRetry { get { return m_clientShouldRetry; } set { m_clientShouldRetry = value; } }
    }
}
