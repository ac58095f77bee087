/*
 * Another SessionModelException subtype, taking a message and, optionally, the inner exception
 * that caused it.
 */
using System;

namespace Renmevik.Model.Session
{
    public class DataUpdaterException : SessionModelException
    {
        public DataUpdaterException(string message) : base(message)
        {
        }


        public DataUpdaterException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
