using System;

namespace Renmevik.Model.Session
{
        /// <summary>
        /// This exception will be thrown upon processing error caused by
        /// the web service.
        /// </summary>
    public class ServiceRemoteException : ServiceException
    {
        private RemoteExceptionTypeEnum m_remoteExceptionTypeEnum;
        private string m_remoteStackTrace;

        /// <summary>
        /// FaultException_SecurityIndentificationFailedFault lets callers tell a rejected token apart from other remote failures.
        /// UNSPECIFIED is used by the two-argument constructor.
        /// </summary>
        public enum RemoteExceptionTypeEnum
        {
            UNSPECIFIED,
            // The names the callers (033, 009) use.
            FaultException_SecurityIndentificationFailedFault,
            RemoteFaultException,
            RemoteAccessRightsException
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="innerException">exception containing detailed info
        /// for the error</param>
        /// <param name="remoteStackTrace">the stack trace from the remote
        /// service</param>
        public ServiceRemoteException(
            Exception innerException,
            string remoteStackTrace
            )
            :
            this(
            innerException,
            RemoteExceptionTypeEnum.UNSPECIFIED,
            remoteStackTrace
            )
        { }

        /// <summary>
        /// This overload uses the fixed message "Web service cannot process query."
        /// </summary>
        public ServiceRemoteException(
            Exception innerException,
            RemoteExceptionTypeEnum remoteExceptionTypeEnum,
            string remoteStackTrace
            )
            :
            this(
            "Web service cannot process query.",
            innerException,
            remoteExceptionTypeEnum,
            remoteStackTrace
            )
        { }

        /// <summary>
        /// The remote stack trace is kept apart from the local one and exposed through
        /// RemoteStackTrace. It may be null.
        /// </summary>
        public ServiceRemoteException(
            string message,
            Exception innerException,
            RemoteExceptionTypeEnum remoteExceptionTypeEnum,
            string remoteStackTrace
            )
            : base(
            message,
            innerException
            )
        {
            m_remoteExceptionTypeEnum = remoteExceptionTypeEnum;
            m_remoteStackTrace = remoteStackTrace;
        }

        public RemoteExceptionTypeEnum RemoteExceptionType
        {
            get
            {
                return m_remoteExceptionTypeEnum;
            }
        }

        public string RemoteStackTrace
        {
            get
            {
                return m_remoteStackTrace;
            }
        }
    }

    /// <summary>
    /// This exception carries only the caller's message and has no inner exception.
    /// </summary>
    public class ServiceResultNullException : ServiceException
    {
        public ServiceResultNullException(string message)
            : base(message)
        {
        }
    }
}
