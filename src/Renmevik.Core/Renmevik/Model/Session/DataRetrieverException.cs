/*
 * A SessionModelException built from a message alone, or from a message plus the exception that
 * caused it.
 */
using System;

namespace Renmevik.Model.Session
{
    public class DataRetrieverException : SessionModelException
    {
        public DataRetrieverException(string message)
          : base(message)
        {
        }


        public DataRetrieverException(string message, Exception innerException)
          : base(message, innerException)
        {
        }
    }

}
