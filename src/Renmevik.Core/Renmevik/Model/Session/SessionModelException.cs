/*
 * Base class of ClientException, DataRetrieverException, DataUpdaterException and
 * PresenterDataErrorException; it passes a message, and optionally an inner exception, on to
 * Exception.
 */
using System;
namespace Renmevik.Model.Session
{
    public class SessionModelException : Exception
    {
        public SessionModelException(string message)
      : base(message)
        {
        }


        public SessionModelException(string message, Exception innerException)
      : base(message, innerException)
        {
        }
    }

}
