/*
 * Wraps the generated upload context service client so that callers can create, abort and end an
 * upload context with encoded requests and get decoded acknowledgements through this class's
 * events. Every call builds a new client for the endpoint derived from Hostaddress, subscribes a
 * handler for that call, encodes the request with SecurityEncodingFull and sends it. The handler
 * decodes the reply and raises the matching event with the ack, with an UploadServiceException
 * when the ack's ErrorCode is not ERR_NOTHING, or with the transport error. Create uses the
 * adapter's own encoder; abort and end build one from the symmetric key the caller passes in.
 */
namespace Renmevik.Publishing.BackgroundTransferService
{
    using Renmevik.BackgroundTransferService.MonoDroid;
    using Renmevik.MediaServerUploadService.Core;
    using Renmevik.WebService.Client;
    using Renmevik.WebService.Client.Security;
    using System;


    public class UploadContextServiceClientAdapter
    {
        /// <summary>
        /// Host part of the endpoint. It is static, so setting Hostaddress changes it for every
        /// instance.
        /// </summary>
        private static string g_hostaddress = "www.uploads.example";
        /// <summary>
        /// This and g_serviceName are the path segments placed after the host in the endpoint.
        /// </summary>
        private static string g_hostname = "DFUploadService";
        private static string g_serviceName = "UploadContextService";
        /// <summary>
        /// Built once per adapter from the key text below. It supplies the encrypted credentials
        /// and the SymetricKey sent by CreateUploadContextAsync, and it decodes the create reply.
        /// </summary>
        private Renmevik.WebService.Client.Security.SecurityEncodingFull m_securityEncoding;
        private const string publicRSAKey = "<RSAKeyValue><Modulus>nNxGI/X4Nach+sZKv9AtQp/vbbcbrwRCnKDGJIjXrLcQXN/RABJyXr0Zpl8lBv71A1g08yqchn/ddntJbRcXUuA8gJbT82WuQMH/tpcvSvsjMXYiTBTWIjkAmvj2QztlKjx7MasBARYIV1DW4k8xt4Je6pLZJxCvXMit9Pwnc9DkPpyjZ4bvuqN2nepCzLZ7uj/At9mj7C5iVl0E+I0bXGd1gXulpgjwx4RF40pUGZY0eunzIYkQjxKmo5QAFcHm+p0RNeac6eBgtKSd4weWjV2Xxy1u9b0jysMlEqHEExZLQ9lTaISwIg8w11eevGeJ7zexEi3ZEeV5podvd7UISw==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";



        /// <summary>
        /// Raised when CreateUploadContextAsync method has successfully completed execution.
        /// </summary>
        public event EventHandler<UploadFileAsyncCompletedEventArgs<UploadContextAck>> CreateUploadContextCompleted;

        /// <summary>
        /// Raised when AbortUploadContextAsync method has successfully completed execution.
        /// </summary>
        public event EventHandler<UploadFileAsyncCompletedEventArgs<UploadContextEndOrAbortAck>> AbortUploadContextCompleted;

        /// <summary>
        /// Raised when EndUploadContextAsync method has successfully completed execution.
        /// </summary>
        public event EventHandler<UploadFileAsyncCompletedEventArgs<UploadContextEndOrAbortAck>> EndUploadContextCompleted;
        public UploadContextServiceClientAdapter()
        {
            this.m_securityEncoding = new Renmevik.WebService.Client.Security.SecurityEncodingFull(publicRSAKey, null);
        }

        /// <summary>
        /// CreateClient reads this on every call, so a change affects only requests started
        /// afterwards.
        /// </summary>
        public static string Hostaddress
        {
            get
            {
                return g_hostaddress;
            }

            set
            {
                g_hostaddress = value;
            }
        }

        /// <summary>
        /// The credentials and the request are encoded with m_securityEncoding, and userState is
        /// returned to the caller in the event args.
        /// </summary>
        public void CreateUploadContextAsync(string cbsAccount, string cbsPswd, UploadContextRequest uploadContextRequest, object userState)
        {
            UploadContextServiceClient client = CreateClient();

            // Because each call gets a new client, this handler handles only this one request.
            client.CreateUploadContextCompleted += (object sender, CreateUploadContextCompletedEventArgs e) =>
            {
                // When nobody subscribes, the reply is neither decoded nor reported.
                if (this.CreateUploadContextCompleted != null)
                {
                    if (e.Error == null)
                    {
                        UploadContextAck result = new UploadContextAck();
                        // The reply string is decoded with the same encoder that built the request
                        // and then parsed into the ack.
                        result.CreateFromSerializedStringForm(m_securityEncoding.Decode(e.Result,false));
                        if (result.ErrorCode == MediaServerUploadServiceCoreErrors.ErrorCodes.ERR_NOTHING)
                        {
                            this.CreateUploadContextCompleted(this, new UploadFileAsyncCompletedEventArgs<UploadContextAck>(result, e.Cancelled, e.UserState));
                        }
                        else
                        {
                            this.CreateUploadContextCompleted(this, new UploadFileAsyncCompletedEventArgs<UploadContextAck>(new UploadServiceException(result.ErrorCode, result.ErrorMsg), e.Cancelled, e.UserState));
                        }
                    }
                    else
                    {
                        UploadFileAsyncCompletedEventArgs<UploadContextAck> eventArgs = new UploadFileAsyncCompletedEventArgs<UploadContextAck>(e.Error, e.Cancelled, e.UserState);
                        this.CreateUploadContextCompleted(this, eventArgs);
                    }
                }
            };

            // The encoder's SymetricKey is sent with the encrypted credentials and the encoded
            // request.
            client.CreateUploadContextAsync(m_securityEncoding.BuildCryptedCredentials(cbsAccount, cbsPswd), m_securityEncoding.SymetricKey, m_securityEncoding.Encode(uploadContextRequest.GetSerializedStringForm(),false), userState);
        }

        /// <summary>
        /// Authenticates with the caller's securityToken instead of credentials. An encoder with no
        /// public key is built from symetricKey and used for both the request and the reply.
        /// </summary>
        public void AbortUploadContextAsync(Guid securityToken, byte[] symetricKey, UploadContextEndOrAbortRequest abortUploadContextRequest, object userState)
        {
            UploadContextServiceClient client = CreateClient();

            SecurityEncodingFull securityEncoding = new SecurityEncodingFull(null, symetricKey);
            
            client.AbortUploadContextCompleted += (object sender, AbortUploadContextCompletedEventArgs e) =>
            {
                if (this.AbortUploadContextCompleted != null)
                {
                    if (e.Error == null)
                    {
                        // A null result is reported as ERR_CONTEXTSESSION_EXPIRED instead of being
                        // decoded.
                        if (e.Result != null)
                        {
                            UploadContextEndOrAbortAck result = new UploadContextEndOrAbortAck();
                            result.CreateFromSerializedStringForm(securityEncoding.Decode(e.Result,false));
                            if (result.ErrorCode == MediaServerUploadServiceCoreErrors.ErrorCodes.ERR_NOTHING)
                            {
                                this.AbortUploadContextCompleted(this, new UploadFileAsyncCompletedEventArgs<UploadContextEndOrAbortAck>(result, e.Cancelled, e.UserState));
                            }
                            else
                            {
                                this.AbortUploadContextCompleted(this, new UploadFileAsyncCompletedEventArgs<UploadContextEndOrAbortAck>(new UploadServiceException(result.ErrorCode, result.ErrorMsg), e.Cancelled, e.UserState));
                            }
                        }
                        else
                        {
                            this.AbortUploadContextCompleted(this, new UploadFileAsyncCompletedEventArgs<UploadContextEndOrAbortAck>(new UploadServiceException(MediaServerUploadServiceCoreErrors.ErrorCodes.ERR_CONTEXTSESSION_EXPIRED, "Upload context session has expired"), e.Cancelled, e.UserState));
                        }
                    }
                    else
                    {
                        UploadFileAsyncCompletedEventArgs<UploadContextEndOrAbortAck> eventArgs = new UploadFileAsyncCompletedEventArgs<UploadContextEndOrAbortAck>(e.Error, e.Cancelled, e.UserState);
                        this.AbortUploadContextCompleted(this, eventArgs);
                    }
                }
            };

            string requestStringForm = securityEncoding.Encode(abortUploadContextRequest.GetSerializedStringForm(),false);

            client.AbortUploadContextAsync(securityToken, requestStringForm, userState);
        }

        /// <summary>
        /// Follows the same steps as AbortUploadContextAsync against the end operation, with the
        /// same handling of a null result.
        /// </summary>
        public void EndUploadContextAsync(Guid securityToken, byte[] symetricKey, UploadContextEndOrAbortRequest endUploadContextRequest, object userState)
        {
            UploadContextServiceClient client = CreateClient();
            SecurityEncodingFull securityEncoding = new SecurityEncodingFull(null, symetricKey);

            client.EndUploadContextCompleted += (object sender, EndUploadContextCompletedEventArgs e) =>
            {
                if (this.EndUploadContextCompleted != null)
                {
                    if (e.Error == null)
                    {
                        if (e.Result != null)
                        {
                            UploadContextEndOrAbortAck result = new UploadContextEndOrAbortAck();
                            result.CreateFromSerializedStringForm(securityEncoding.Decode(e.Result, false));
                            if (result.ErrorCode == MediaServerUploadServiceCoreErrors.ErrorCodes.ERR_NOTHING)
                            {
                                this.EndUploadContextCompleted(this, new UploadFileAsyncCompletedEventArgs<UploadContextEndOrAbortAck>(result, e.Cancelled, e.UserState));
                            }
                            else
                            {
                                this.EndUploadContextCompleted(this, new UploadFileAsyncCompletedEventArgs<UploadContextEndOrAbortAck>(new UploadServiceException(result.ErrorCode, result.ErrorMsg), e.Cancelled, e.UserState));
                            }
                        }
                        else
                        {
                            this.EndUploadContextCompleted(this, new UploadFileAsyncCompletedEventArgs<UploadContextEndOrAbortAck>(new UploadServiceException(MediaServerUploadServiceCoreErrors.ErrorCodes.ERR_CONTEXTSESSION_EXPIRED, "Upload context session has expired"), e.Cancelled, e.UserState));
                        }
                    }
                    else
                    {
                        UploadFileAsyncCompletedEventArgs<UploadContextEndOrAbortAck> eventArgs = new UploadFileAsyncCompletedEventArgs<UploadContextEndOrAbortAck>(e.Error, e.Cancelled, e.UserState);
                        this.EndUploadContextCompleted(this, eventArgs);
                    }
                }
            };

            string requestStringForm = securityEncoding.Encode(endUploadContextRequest.GetSerializedStringForm(),false);

            client.EndUploadContextAsync(securityToken, requestStringForm, userState);
        }

        private static UploadContextServiceClient CreateClient()
        {
            const int maxBinding = int.MaxValue;

            System.ServiceModel.EndpointAddress remoteAddress = new System.ServiceModel.EndpointAddress("http://" + Hostaddress + "/" + g_hostname + "/" + g_serviceName);
            System.ServiceModel.BasicHttpBinding httpBinding = new System.ServiceModel.BasicHttpBinding();
            httpBinding.MaxBufferSize = maxBinding;
            httpBinding.MaxReceivedMessageSize = maxBinding;

            httpBinding.SendTimeout = new TimeSpan(0, 5, 0); 
            httpBinding.ReceiveTimeout = new TimeSpan(0, 5, 0);

            return new UploadContextServiceClient(httpBinding, remoteAddress);
        }
    }
}
