using System;
using System.ComponentModel;
using Renmevik.DCPSecurity.Base;
using Renmevik.Common;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// Retrieve a token thanks to a security token.
    /// </summary>
    /// <param name="token"></param>
    public delegate void EmbeddedTokenRetrieverFinishedHandler(string token);

    /// <summary>
    /// Retrieve error delegate
    /// </summary>
    /// <param name="exception">Exception occurred</param>
    public delegate void EmbeddedTokenRetrieverErrorHandler(Exception exception);

    /// <summary>
    /// EmbeddedTokenRetriever
    /// </summary>
    public class EmbeddedTokenRetriever
    {
        /// <summary>
        /// Stored in plain form and encrypted only when the request is sent.
        /// </summary>
        private string m_clientDomain;
        private Int64 m_poolId;

        /// <summary>
        /// Event raise when the token is retrieve from security web service
        /// </summary>
        public event EmbeddedTokenRetrieverFinishedHandler TokenRetrieved;

        /// <summary>
        /// Event raise when there is an error while retrieving the token
        /// </summary>
        public event EmbeddedTokenRetrieverErrorHandler TokenRetrieveError;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="clientDomain"></param>
        /// <param name="poolId">Pool reference of the token to retreive</param>
        public EmbeddedTokenRetriever(string clientDomain, Int64 poolId)
        {
            m_clientDomain = clientDomain;
            m_poolId = poolId;
        }

        /// <summary>
        /// Start retrieving the token for the client domain
        /// </summary>
        public void RetrieveTokenForDomain()
        {
            // Each call creates its own client, so concurrent retrievals do not share a completion
            // handler.
            WebServiceClient webservice = WebServiceClient.Create();
            // The domain is sent encrypted, never in plain form.
            string encryptedClientDomain = Encryptor.Encrypt(m_clientDomain);
            // The handler is attached before the async call starts, so the completion cannot be
            // missed.
            webservice.CreateSecurityTokenForDomainCompleted += new EventHandler<AsyncCompletedEventArgs<CreateSecurityTokenResult>>(OnCreateSecurityTokenForDomainAndPlayListsCompleted);
            webservice.CreateSecurityTokenForDomainAsync(m_poolId, encryptedClientDomain);
        }

        private void OnCreateSecurityTokenForDomainAndPlayListsCompleted(object sender, AsyncCompletedEventArgs<CreateSecurityTokenResult> e)
        {
            Exception resultException = (ErrorHelper.ValidateDataServiceWCFClientResult<CreateSecurityTokenResult>(e));
            if (resultException != null)
            {
                NotifyTokenRetrieveError(resultException);
            }
            else
            {
                CreateSecurityTokenResult createTokenResult = e.Result;
                // A call that succeeds but reports a non-OK status is reported as a generic
                // unexpected error. The service status itself is not passed on.
                if (createTokenResult.OperationStatusFromInt != CreateSecurityTokenOperationStatusEnum.TokenOk)
                {
                    NotifyTokenRetrieveError(new PresenterDataErrorException(PresenterDataErrorExceptionDetail.UnexpectedError));
                }
                else if (TokenRetrieved != null)
                {
                    // With no subscriber, the retrieved token is dropped.
                    TokenRetrieved(createTokenResult.SecurityToken.ToString());
                }
            }
        }

        /// <summary>
        /// Notify an error occurred during the token retrieving
        /// </summary>
        /// <param name="exception"></param>
        private void NotifyTokenRetrieveError(Exception exception)
        {
            // With no subscriber, the error is silently discarded.
            if (TokenRetrieveError != null)
            {
                TokenRetrieveError(exception);
            }
        }
    }
}
