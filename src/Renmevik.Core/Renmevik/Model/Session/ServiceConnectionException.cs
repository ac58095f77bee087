using System;

namespace Renmevik.Model.Session
{
        /// <summary>
        /// This exception will be thrown upon communication trouble with
        /// the web service.
        /// </summary>
    public class ServiceConnectionException : ServiceException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="innerException">exception containing detailed info
        /// for the error</param>
        public ServiceConnectionException(
            Exception innerException
            )
            : base(
            "Cannot connect to web service.",
            innerException
            )
        {

        }
    }
}
