/*
 * Wraps the generated upload service proxy so that each upload step (start, send one data packet,
 * end, abort) runs on a fresh proxy and reports back through its own event. Each request object
 * except the raw packet data is serialized to a string and passed through an encoder built from
 * the caller's symmetric key. The reply string is decoded with that same encoder and parsed into
 * an acknowledgement object. Each completion handler turns the outcome into an
 * UploadFileAsyncCompletedEventArgs that carries either the acknowledgement or an exception. The
 * static Hostaddress must be set before any call, and m_mutex serializes both the setup of calls
 * and the raising of their completion events.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Renmevik.MediaServerUploadService.Core;
using Renmevik.BackgroundTransferService.MonoDroid;

namespace Renmevik.MediaServerUploadService.Client
{
    public class UploadFileServiceClientAdapter
    {
        /// <summary>
        /// Shared by all instances and null until Hostaddress is set; CreateClient refuses to build
        /// a proxy while it is null or empty.
        /// </summary>
        private static string g_hostaddress = null;
        /// <summary>
        /// This and g_serviceName are the two path segments placed after the host address when
        /// CreateClient builds the endpoint URL, giving the path /DFUploadService/UploadFileService
        /// on that host.
        /// </summary>
        private static String g_hostname = "DFUploadService";

        private static String g_serviceName = "UploadFileService";

        /// <summary>
        /// Locked both while a call is being set up and while its completion handler raises an
        /// event, so on one instance a completion event is never raised in the middle of another
        /// call's setup or another completion.
        /// </summary>
        object m_mutex = new object();
        /// <summary>
        /// Filled only by StartFileUploadAsync, which stores the key under the fresh Guid that it
        /// also passes to the proxy call.
        /// </summary>
        Dictionary<Guid, byte[]> m_symetricKeys;
        public UploadFileServiceClientAdapter()
        {
            m_symetricKeys = new Dictionary<Guid, byte[]>();
        }

        /// <summary>
        /// Static, so a new value changes the endpoint for later calls on every instance; proxies
        /// already created keep the address they were built with.
        /// </summary>
        public static string Hostaddress
        {
            get { return UploadFileServiceClientAdapter.g_hostaddress; }
            set { UploadFileServiceClientAdapter.g_hostaddress = value; }
        }

        #region MediaServerUploadService.ServiceClient WCF service proxy methods implementation (asynchronous + event callback)

        /// <summary>
        /// Starts an upload by sending the serialized request, encoded with symetricKey, together
        /// with uploadSecurityToken; the outcome arrives through StartFileUploadCompleted. If
        /// Hostaddress is unset, CreateClient throws before any handler is attached or any key is
        /// stored.
        /// </summary>
        public void StartFileUploadAsync(Guid uploadSecurityToken, byte[] symetricKey, FileUploadRequest fileUploadRequest)
        {
            lock ( m_mutex ) {
                // A new proxy per call, so the handler attached below only ever sees this call's
                // completion.
                UploadFileServiceClient client = CreateClient();

                // The handler captures this encoder, so the reply is decoded with the same key
                // that encoded the request.
                var securityEncoding = new Renmevik.WebService.Client.Security.SecurityEncodingFull(null, symetricKey);
                // Does nothing when StartFileUploadCompleted has no subscribers at the moment the
                // proxy completes, so the reply is then neither decoded nor reported.
                client.StartFileUploadCompleted += delegate( object sender, StartFileUploadCompletedEventArgs e ) {
                    lock ( m_mutex ) {
                        if ( StartFileUploadCompleted != null ) {
                            UploadFileAsyncCompletedEventArgs<FileUploadAck> args;
                            // Outcome mapping: a transport error is passed on as e.Error. A
                            // non-null reply is decoded and parsed, then passed on as the result
                            // only if its ErrorCode is ERR_NOTHING; otherwise it becomes an
                            // UploadServiceException carrying the server's code and message. A
                            // null reply is reported as an expired session.
                            if ( e.Error == null ) {
                                if ( e.Result != null ) {
                                    FileUploadAck final = new FileUploadAck();
                                    // Decoding or parsing can throw (a malformed reply raises
                                    // BadXMLFormatException); such an exception leaves the handler
                                    // before the event is raised.
                                    final.CreateFromSerializedStringForm(securityEncoding.Decode(e.Result, false));
                                    if ( final.ErrorCode == MediaServerUploadServiceCoreErrors.ErrorCodes.ERR_NOTHING ) {
                                        args = new UploadFileAsyncCompletedEventArgs<FileUploadAck>(final, e.Cancelled, e.UserState);
                                    }
                                    else {
                                        args = new UploadFileAsyncCompletedEventArgs<FileUploadAck>(new UploadServiceException(final.ErrorCode, final.ErrorMsg), e.Cancelled, e.UserState);
                                    }

                                }
                                else {
                                    // A null result with no transport error is treated as
                                    // ERR_CONTEXTSESSION_EXPIRED.
                                    args = new UploadFileAsyncCompletedEventArgs<FileUploadAck>(new UploadServiceException(MediaServerUploadServiceCoreErrors.ErrorCodes.ERR_CONTEXTSESSION_EXPIRED, "Upload context session has expired"), e.Cancelled, e.UserState);
                                }

                                StartFileUploadCompleted(this, args);

                            }
                            else {
                                args = new UploadFileAsyncCompletedEventArgs<FileUploadAck>(e.Error, e.Cancelled, e.UserState);
                                StartFileUploadCompleted(this, args);
                            }
                        }
                    }
                };

                // The Guid goes to the proxy as the last argument of the call and also keys the
                // stored symetricKey.
                Guid guid = Guid.NewGuid();
                m_symetricKeys.Add(guid, symetricKey);
                // The request goes out as the encoded form of its serialized string, not as an
                // object.
                var base64FileUploadRequest = securityEncoding.Encode(fileUploadRequest.GetSerializedStringForm(), false);

                client.StartFileUploadAsync(uploadSecurityToken, base64FileUploadRequest, guid);
            }
        }

        /// <summary>
        /// Raised under m_mutex. The args hold either the acknowledgement or an exception, as
        /// chosen by the mapping in the handler above.
        /// </summary>
        public event EventHandler<UploadFileAsyncCompletedEventArgs<FileUploadAck>> StartFileUploadCompleted;

        /// <summary>
        /// Sends one packet of the upload identified by fileUploadDescId. The data bytes go to the
        /// proxy unencoded, and symetricKey is used only to decode the UploadFileDataPacketAck
        /// reply.
        /// </summary>
        public void UploadFileDataPacketAsync(Guid fileUploadDescId, byte[] symetricKey, byte[] data, int packetNbr)
        {
            lock ( m_mutex ) {

                UploadFileServiceClient client = CreateClient();

                var securityEncoding = new Renmevik.WebService.Client.Security.SecurityEncodingFull(null, symetricKey);

                // Same outcome mapping as in StartFileUploadAsync, with an UploadFileDataPacketAck
                // as the result type.
                client.UploadFileDataPacketCompleted += delegate( object sender, UploadFileDataPacketCompletedEventArgs e ) {
                    lock ( m_mutex ) {
                        if ( UploadFileDataPacketCompleted != null ) {
                            UploadFileAsyncCompletedEventArgs<UploadFileDataPacketAck> args;
                            if ( e.Error == null ) {
                                if ( e.Result != null ) {
                                    UploadFileDataPacketAck final = new UploadFileDataPacketAck();
                                    final.CreateFromSerializedStringForm(securityEncoding.Decode(e.Result, false));
                                    if ( final.ErrorCode == MediaServerUploadServiceCoreErrors.ErrorCodes.ERR_NOTHING ) {
                                        args = new UploadFileAsyncCompletedEventArgs<UploadFileDataPacketAck>(final, e.Cancelled, e.UserState);
                                    }
                                    else {
                                        args = new UploadFileAsyncCompletedEventArgs<UploadFileDataPacketAck>(new UploadServiceException(final.ErrorCode, final.ErrorMsg), e.Cancelled, e.UserState);
                                    }

                                }
                                else {
                                    args = new UploadFileAsyncCompletedEventArgs<UploadFileDataPacketAck>(new UploadServiceException(MediaServerUploadServiceCoreErrors.ErrorCodes.ERR_CONTEXTSESSION_EXPIRED, "Upload context session has expired"), e.Cancelled, e.UserState);
                                }
                                UploadFileDataPacketCompleted(this, args);

                            }
                            else {
                                args = new UploadFileAsyncCompletedEventArgs<UploadFileDataPacketAck>(e.Error, e.Cancelled, e.UserState);
                                UploadFileDataPacketCompleted(this, args);
                            }
                        }
                    }
                };

                // packetNbr fills two argument positions; the last one is where
                // StartFileUploadAsync passes its Guid.
                client.UploadFileDataPacketAsync(fileUploadDescId, data, packetNbr, packetNbr);
            }
        }

        public event EventHandler<UploadFileAsyncCompletedEventArgs<UploadFileDataPacketAck>> UploadFileDataPacketCompleted;

        /// <summary>
        /// Finishes an upload by sending the encoded request (file size and optional MD5 hash); the
        /// FileUploadEndOrAbortAck outcome arrives through EndFileUploadCompleted. No extra last
        /// argument is passed to the proxy here.
        /// </summary>
        public void EndFileUploadAsync(Guid fileUploadDescId, byte[] symetricKey, FileUploadEndOrAbortRequest uploadEndOrAbortRequest)
        {
            lock ( m_mutex ) {

                UploadFileServiceClient client = CreateClient();

                var securityEncoding = new Renmevik.WebService.Client.Security.SecurityEncodingFull(null, symetricKey);

                // Same outcome mapping as in StartFileUploadAsync, with a FileUploadEndOrAbortAck
                // as the result type.
                client.EndFileUploadCompleted += delegate( object sender, EndFileUploadCompletedEventArgs e ) {
                    lock ( m_mutex ) {
                        if ( EndFileUploadCompleted != null ) {
                            UploadFileAsyncCompletedEventArgs<FileUploadEndOrAbortAck> args;
                            if ( e.Error == null ) {

                                if ( e.Result != null ) {
                                    FileUploadEndOrAbortAck final = new FileUploadEndOrAbortAck();
                                    final.CreateFromSerializedStringForm(securityEncoding.Decode(e.Result, false));
                                    if ( final.ErrorCode == MediaServerUploadServiceCoreErrors.ErrorCodes.ERR_NOTHING ) {
                                        args = new UploadFileAsyncCompletedEventArgs<FileUploadEndOrAbortAck>(final, e.Cancelled, e.UserState);
                                    }
                                    else {
                                        args = new UploadFileAsyncCompletedEventArgs<FileUploadEndOrAbortAck>(new UploadServiceException(final.ErrorCode, final.ErrorMsg), e.Cancelled, e.UserState);
                                    }

                                }
                                else {
                                    args = new UploadFileAsyncCompletedEventArgs<FileUploadEndOrAbortAck>(new UploadServiceException(MediaServerUploadServiceCoreErrors.ErrorCodes.ERR_CONTEXTSESSION_EXPIRED, "Upload context session has expired"), e.Cancelled, e.UserState);
                                }
                                EndFileUploadCompleted(this, args);

                            }
                            else {
                                args = new UploadFileAsyncCompletedEventArgs<FileUploadEndOrAbortAck>(e.Error, e.Cancelled, e.UserState);
                                EndFileUploadCompleted(this, args);
                            }
                        }
                    }
                };

                var base64FileUploadEndOrAbortRequest = securityEncoding.Encode(uploadEndOrAbortRequest.GetSerializedStringForm(), false);

                client.EndFileUploadAsync(fileUploadDescId, base64FileUploadEndOrAbortRequest);
            }
        }

        public event EventHandler<UploadFileAsyncCompletedEventArgs<FileUploadEndOrAbortAck>> EndFileUploadCompleted;

        /// <summary>
        /// Identical to EndFileUploadAsync except that it calls the proxy's abort operation and
        /// raises AbortFileUploadCompleted; both share the same request and acknowledgement types.
        /// </summary>
        public void AbortFileUploadAsync(Guid fileUploadDescId, byte[] symetricKey, FileUploadEndOrAbortRequest uploadEndOrAbortRequest)
        {
            lock ( m_mutex ) {

                UploadFileServiceClient client = CreateClient();

                var securityEncoding = new Renmevik.WebService.Client.Security.SecurityEncodingFull(null, symetricKey);

                // Same outcome mapping as in StartFileUploadAsync, including the null reply
                // reported as an expired session.
                client.AbortFileUploadCompleted += delegate( object sender, AbortFileUploadCompletedEventArgs e ) {

                    lock ( m_mutex ) {
                        if ( AbortFileUploadCompleted != null ) {
                            UploadFileAsyncCompletedEventArgs<FileUploadEndOrAbortAck> args;
                            if ( e.Error == null ) {

                                if ( e.Result != null ) {
                                    FileUploadEndOrAbortAck final = new FileUploadEndOrAbortAck();
                                    final.CreateFromSerializedStringForm(securityEncoding.Decode(e.Result, false));
                                    if ( final.ErrorCode == MediaServerUploadServiceCoreErrors.ErrorCodes.ERR_NOTHING ) {
                                        args = new UploadFileAsyncCompletedEventArgs<FileUploadEndOrAbortAck>(final, e.Cancelled, e.UserState);
                                    }
                                    else {
                                        args = new UploadFileAsyncCompletedEventArgs<FileUploadEndOrAbortAck>(new UploadServiceException(final.ErrorCode, final.ErrorMsg), e.Cancelled, e.UserState);
                                    }

                                }
                                else {
                                    args = new UploadFileAsyncCompletedEventArgs<FileUploadEndOrAbortAck>(new UploadServiceException(MediaServerUploadServiceCoreErrors.ErrorCodes.ERR_CONTEXTSESSION_EXPIRED, "Upload context session has expired"), e.Cancelled, e.UserState);
                                }
                                AbortFileUploadCompleted(this, args);

                            }
                            else {
                                args = new UploadFileAsyncCompletedEventArgs<FileUploadEndOrAbortAck>(e.Error, e.Cancelled, e.UserState);
                                AbortFileUploadCompleted(this, args);
                            }
                        }
                    }
                };

                var base64FileUploadEndOrAbortRequest = securityEncoding.Encode(uploadEndOrAbortRequest.GetSerializedStringForm(), false);

                client.AbortFileUploadAsync(fileUploadDescId, base64FileUploadEndOrAbortRequest);
            }
        }

        public event EventHandler<UploadFileAsyncCompletedEventArgs<FileUploadEndOrAbortAck>> AbortFileUploadCompleted;

        #endregion

        /// <summary>
        /// Builds a new proxy from the current static Hostaddress on each call and throws
        /// UploadServiceException with ERR_INTERNAL_ERROR when it is null or empty.
        /// </summary>
        private static UploadFileServiceClient CreateClient()
        {
            if ( string.IsNullOrEmpty(Hostaddress) ) {
                throw new UploadServiceException(MediaServerUploadServiceCoreErrors.ErrorCodes.ERR_INTERNAL_ERROR, "The host address of file upload service has not been properly initialized");
            }
            EndpointAddress address = new EndpointAddress("http://" + Hostaddress + "/" + g_hostname + "/" + g_serviceName);
            BasicHttpBinding binding = new BasicHttpBinding();
            // Both message size limits are raised to int.MaxValue so that large messages are not
            // rejected by the binding's default limits; send and receive timeouts are five minutes
            // each.
            const int MAX_BUFFER_SIZE = int.MaxValue;
            binding.MaxBufferSize = MAX_BUFFER_SIZE;
            binding.MaxReceivedMessageSize = MAX_BUFFER_SIZE;
            binding.SendTimeout = new TimeSpan(0, 5, 0);
            binding.ReceiveTimeout = new TimeSpan(0, 5, 0);
            return new UploadFileServiceClient(binding, address);
        }
    }
}
