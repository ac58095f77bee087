/*
 * Wraps another exception as a SessionModelException, either with no message of its own or with a
 * given message.
 */
using System;

namespace Renmevik.Model.Session
{
    public class ClientException : SessionModelException
    {
        public ClientException(Exception innerException) : base(null, innerException)
        {
        }


        public ClientException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
