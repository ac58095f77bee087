namespace Renmevik.Model.Session
{
        /// <summary>
        /// This exception will be thrown upon cancellation of the web service
        /// query.
        /// </summary>
    public class ServiceCancelledException : ServiceException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ServiceCancelledException()
            : base("Web service request has been cancelled.")
        {

        }
    }
}
