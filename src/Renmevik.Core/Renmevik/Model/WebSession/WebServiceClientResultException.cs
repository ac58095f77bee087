using System;
using System.ComponentModel;
using System.ServiceModel;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// This class contains all helper methods to classify/handle WCF client exceptions.
    /// </summary>
    public class WebServiceClientResultException
    {
        /// <summary>
        /// For synchronous WCF calls, this method retrieve the error object received when an asynchronous WCF call was completed. 
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static Exception GetResultException(AsyncCompletedEventArgs e)
        {
            // Checks run in this order: a null argument becomes a ServiceException, then Error
            // wins over Cancelled. Null is returned only when the call neither failed nor was
            // cancelled, meaning success.
            return (e == null) ? new ServiceException("Error in IWebServiceClientResultException.GetResultException : AsyncCompletedEventArgs e is null") : ((e.Error != null) ? GetResultException(e.Error) : (e.Cancelled ? new ServiceCancelledException() : null));
        }

        /// <summary>
        /// retrieve the exception with message if exception is both of type FaultException{RenmevikLibraryServiceFault} and Library.Core.Exceptions.Exceptions
        /// 
        /// rq: this methods get in top of exception stack
        /// calling e.message does not work in this case, and this method is a help to get right
        /// exception message.
        /// </summary>
        /// <param name="exception">child exception</param>
        /// <returns></returns>
        public static Exception EnsureExceptionWithMessage(Exception exception)
        {
            // A null input gives null, so callers can pass a result straight through.
            if (exception == null)
            {
                return null;
            }
            // Anything other than a library service fault is returned unchanged.
            FaultException<RenmevikLibraryServiceFault> faultException = exception as FaultException<RenmevikLibraryServiceFault>;
            if (faultException == null)
            {
                return exception;
            }
            // Without a detail object there is no code or message to surface, so the original is
            // kept.
            RenmevikLibraryServiceFault detail = faultException.Detail;
            if (detail == null)
            {
                return exception;
            }
            // Builds a new fault around the same detail so that its Message shows the code and the
            // text. The new object does not carry the original stack trace.
            return new FaultException<RenmevikLibraryServiceFault>(detail, string.Format("WebServiceClientResultException Error Code = {0} Message = {1}", detail.ErrorCode, detail.Message));
        }

        /// <summary>
        /// Classifies the exception during a WCF call. 
        /// It generates an exception to notify the web service UI it must display a disconnection notification.
        /// If the exception doesn't trigger a disconnection, the given exception is merely propagated.
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static Exception GetResultException(Exception ex)
        {
            // A null input gives null, which callers read as "no error".
            if (ex == null)
            {
                return null;
            }
            // This test must come before the plain FaultException test, because FaultException<T>
            // derives from FaultException.
            if (ex is FaultException<RenmevikLibraryServiceFault>)
            {
                FaultException<RenmevikLibraryServiceFault> faultException = ex as FaultException<RenmevikLibraryServiceFault>;
                if (faultException == null)
                {
                    return new Exception("Error in IWebServiceClientResultException.GetResultException : faultException is null");
                }
                // The raw integer is cast without a range check. A code the enum does not declare
                // prints as its number in ToString.
                WebService_ErrorCodes errorCode = (WebService_ErrorCodes)faultException.Detail.ErrorCode;
                // Example: code 30 with message "expired" gives "Propagated service fault:
                // SecurityErrInvalidToken (30) - expired".
                string message = string.Format("Propagated service fault: {1} ({0})", faultException.Detail.ErrorCode, errorCode.ToString());
                if (!string.IsNullOrEmpty(faultException.Detail.Message))
                {
                    message = message + " - " + faultException.Detail.Message;
                }
                // An invalid token or code 4106 is mapped to the identification-failed type so the UI
                // can show a disconnection notification. Every other code becomes a generic remote fault.
                if (errorCode == WebService_ErrorCodes.SecurityErrInvalidToken || faultException.Detail.ErrorCode == 4106)
                {
                    return new ServiceRemoteException(message, faultException, ServiceRemoteException.RemoteExceptionTypeEnum.FaultException_SecurityIndentificationFailedFault, faultException.StackTrace);
                }
                return new ServiceRemoteException(message, faultException, ServiceRemoteException.RemoteExceptionTypeEnum.RemoteFaultException, faultException.StackTrace);
            }
            if (ex is FaultException<RenmevikLibraryServiceFault>)
            {
                FaultException<RenmevikLibraryServiceFault> librayException = ex as FaultException<RenmevikLibraryServiceFault>;
                if (librayException == null)
                {
                    return new Exception("Error in IWebServiceClientResultException.GetResultException : RenmevikLibraryServiceFault is null");
                }
                if (librayException.Detail.ErrorCode == 4106)
                {
                    return new ServiceRemoteException(librayException, ServiceRemoteException.RemoteExceptionTypeEnum.FaultException_SecurityIndentificationFailedFault, librayException.StackTrace);
                }
                return new ServiceRemoteException(librayException, ServiceRemoteException.RemoteExceptionTypeEnum.RemoteFaultException, librayException.StackTrace);
            }
            // This must come before the connection test below, because FaultException derives from
            // CommunicationException and would otherwise be reported as a connection loss.
            if (ex is FaultException)
            {
                return new ServiceRemoteException(ex, ServiceRemoteException.RemoteExceptionTypeEnum.RemoteFaultException, ex.StackTrace);
            }
            // Timeouts, channel errors and web errors count as connectivity problems and become
            // ServiceConnectionException.
            if (ex is TimeoutException || ex is CommunicationException || ex is System.Net.WebException)
            {
                return new ServiceConnectionException(ex);
            }
            // Anything else is wrapped as a generic service error.
            return new ServiceException(ex);
        }

        /// <summary>
        /// Errors that can be received from the live presenter web service
        /// </summary>
        public enum WebService_ErrorCodes
        {
            /// <summary>
            /// No error
            /// </summary>
            NothingNoError = 0,
            /// <summary>
            /// Pool is invalid
            /// </summary>
            PoolDoesNotExist = 1,
            /// <summary>
            /// Cannot rerecord security token, it already exist
            /// </summary>
            CannotRerecordSecurityToken = 2,
            /// <summary>
            /// Collection id is invalid
            /// </summary>
            CollectionIdDoesNotExist = 3,
            /// <summary>
            /// Collection name is invalid
            /// </summary>
            CollectionNameDoesNotExist = 4,
            /// <summary>
            /// Collection name already exist
            /// </summary>
            CollectionNameAlreadyExist = 5,
            /// <summary>
            /// Collection name is duplicated
            /// </summary>
            CollectionNameDuplicated = 6,
            /// <summary>
            /// Segment id is invalid
            /// </summary>
            SegmentIdDoesNotExist = 7,
            /// <summary>
            /// Match id is invalid
            /// </summary>
            MatchIdDoesNotExist = 8,
            /// <summary>
            /// Channel pool id is invalid
            /// </summary>
            ContentPoolIdDoesNotExist = 9,
            /// <summary>
            /// Match is invalid
            /// </summary>
            MatchDoesNotExist = 10,
            /// <summary>
            /// Scene is invalid
            /// </summary>
            SceneDoesNotExist = 11,
            /// <summary>
            /// Marker id is invalid
            /// </summary>
            MarkerIdDoesNotExist = 12,
            /// <summary>
            /// TextualComment id is invalid
            /// </summary>
            TextualCommentIdDoesNotExist = 13,
            /// <summary>
            /// TextualComment id is invalid because it already exist
            /// </summary>
            TextualCommentIdExist = 14,
            /// <summary>
            /// Cannot target segment, no scene id specified
            /// </summary>
            CannotAddSegmentWithNoSceneId = 15,
            /// <summary>
            /// Document root dir not set
            /// </summary>
            NoMediaRootDir = 16,
            /// <summary>
            /// Preview path not set
            /// </summary>
            NoPreviewPathSet = 17,
            /// <summary>
            /// Server id is invalid
            /// </summary>
            MediaServerIdDoesNotExist = 18,
            /// <summary>
            /// Document has no media root dir
            /// </summary>
            DocumentHasNoMediaRootDir = 19,
            /// <summary>
            /// Channel does not exist or no BITS service configured
            /// </summary>
            NoPoolOrNoBitsService = 20,
            /// <summary>
            /// No webservice was found using the User-Agent
            /// </summary>
            NoWebServiceAvailable = 21,
            /// <summary>
            /// Collection is not hosted on aws, returned by GetDownloadUrlsFromCollectionId
            /// </summary>
            CollectionIsNotOnAWS = 22,
            /// <summary>
            /// The media root directory is bad
            /// </summary>
            InvalidOrBadMediaRootDir = 23,
            InconsistencyInMediaLocation = 24,
            DocumentHasNoScene = 25,
            TaggingTemplateHasNoMediaRootDir = 26,
            DCPReferenceIsNotATaggingTemplate = 27,

            #region Security web service
            /// <summary>
            /// Security token not valid
            /// </summary>
            SecurityErrInvalidToken = 30,
            /// <summary>
            /// No rights
            /// </summary>
            SecurityErrNoRights = 31,
            #endregion

            #region library web service's Ids range starts from 40
            /// <summary>
            /// Media deletion failed
            /// </summary>
            ErrorWhenDeletingMedia = 40,
            /// <summary>
            /// Bad document root dir
            /// </summary>
            BadUriSyntaxForMediaRootDir = 41,
            /// <summary>
            /// Match deletion failed
            /// </summary>
            ErrorWhenDeletingMatchInDBUnk = 42,
            /// <summary>
            /// Match deletion failed
            /// </summary>
            ErrorWhenDeletingMatchInDBSQL = 43,
            /// <summary>
            /// bulk deletion failed
            /// </summary>
            ErrorWhenBulkDeletingInDBUnk = 44,
            /// <summary>
            /// bulk deletion failed
            /// </summary>
            ErrorWhenBulkDeletingInDBSQL = 45,
            /// <summary>
            /// No media was specified for the playlist creation
            /// </summary>
            NoMediaSpecifiedForPlayListCreation = 60,
            #endregion
            #region WS Error
            /// <summary>
            /// Unknown error
            /// </summary>
            UnknownInternalError = 100,
            /// <summary>
            /// WS not supported
            /// </summary>
            NotImplemented = 101,
            /// <summary>
            /// Argument out of range
            /// </summary>
            ArgumentsAreOutOfRange = 102,
            /// <summary>
            /// Media server WS invocation failed
            /// </summary>
            ErrorInvokingMediaServerWS = 103,
            #endregion

            /// <summary>
            /// The numbers are exchanged as integers, so existing values must not be renumbered.
            /// </summary>
            ErrBadPolyObjectDeserialize = 200,
            #region Web Service Error Handling API
            /// <summary>
            /// Timeout occur during WS call
            /// </summary>
            TimeOutOnWSCall = 300,
            /// <summary>
            /// Communication error occur during WS
            /// </summary>
            CommErrorOnWSCall = 301,
            /// <summary>
            /// Fault error occur during WS
            /// </summary>
            FaultErrorOnWSCall = 302,
            /// <summary>
            /// Error occur during Thumbnail WS call
            /// </summary>
            PropagatedFaultOnThmbWSCall = 303,
            PropagatedFaultOnMdDelCall = 304,
            /// <summary>
            /// Missing WS Definition
            /// </summary>
            MissingWSDefinition = 305,
            #endregion

            /// <summary>
            /// Name is null or empty
            /// </summary>
            NameIsNullOrEmpty = 400,
        }
    }
}
