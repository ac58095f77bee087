/*
 * Base exception for the media component, with the three usual constructors passing message and
 * inner exception to Exception.
 */
using System;
using Renmevik.Common;

namespace Renmevik.Component.Media
{
    public class MediaComponentException : Exception
    {
        public MediaComponentException()
        {
        }

        public MediaComponentException(string message)
            : base(message)
        {
        }

        public MediaComponentException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
