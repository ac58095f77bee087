/*
 * Loads an embedded match through a chain of asynchronous service calls, each started by one
 * method and continued in its completion handler. The chain checks that the content exists,
 * obtains a security token for the client domain if none was given, and checks read access. It
 * then hands the loading to a MatchDataRetriever and relays its outcome. Service failures go to
 * the Error event, while content-not-found, token and access-right refusals go to the context's
 * ErrorManager. Finished is raised only when the whole chain succeeds.
 */
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using System;

namespace Renmevik.Model.WebPresenter
{
    public class EmbeddedMatchDataRetriever
    {
        #region Constructors

        /// <summary>
        /// The constructor only stores its arguments and checks none of them. A null securityToken
        /// makes the chain request a token for clientDomain first.
        /// </summary>
        public EmbeddedMatchDataRetriever(PIMatch piMatch, string securityToken, string clientDomain, ICommonPresenterDataGlobalCache presenterDataGlobalCache, IPresenterContext presenterContext, object userState)
        {
            m_piMatch = piMatch;
            m_securityToken = securityToken;
            m_clientDomain = clientDomain;
            m_presenterDataGlobalCache = presenterDataGlobalCache;
            m_presenterContext = presenterContext;

            m_userState = userState;
        }

        #endregion

        #region Events

        public event MatchDataRetrieverFinishedHandler Finished;

        public event MatchDataRetrieverErrorHandler Error;

        #endregion

        #region Public Methods
        
        public void RetrieveData(bool bCheckAccessNotYetImplemented)
        {  
            // These checks throw synchronously to the caller instead of going through Error,
            // because no service call has started yet.
            if (m_piMatch == null)
            {
                throw new DataRetrieverException("EmbeddedMatchDataRetriever.RetrieveData(): m_piMatch == null");
            }
            if (m_piMatch.ContentReference == null)
            {
                throw new DataRetrieverException("EmbeddedMatchDataRetriever.RetrieveData(): m_piMatch.ContentReference == null");
            }
            
            // The flag is cleared before the chain starts and set again only in DoFinish, so it
            // stays false whenever any step fails.
            m_piMatch.IsRetrieved = false;
            CheckContentExistence();
        }
        #endregion
        #region Private Methods

        private void CheckContentExistence()
        {
            // Each step creates its own client and subscribes once, so a handler never fires for
            // another step's call.
            WebServiceClient service = WebServiceClient.Create();

            service.ContentExistsInDatabaseCompleted +=service_ContentExistsInDatabaseCompleted;//asynchronous service

            // The context is frozen right after the call starts and unfrozen first thing in the
            // matching completion handler, so each pending call holds exactly one freeze.
            service.ContentExistsInDatabaseAsync(m_piMatch.ContentReference);

            // Freeze all the session contexts.
            m_presenterContext.FreezeManager.Freeze(FreezeContext.PresenterDataBrowser);
            return;
        }

        void service_ContentExistsInDatabaseCompleted(object sender, AsyncCompletedEventArgs<bool> e)
        {
            // Unfreeze all the session contexts.
            m_presenterContext.FreezeManager.Unfreeze(FreezeContext.PresenterDataBrowser);

            // The freeze is released before the result is checked, so it is also released on the
            // error paths.
            Exception exception = Renmevik.Model.WebSession.ErrorHelper.ValidateDataServiceWCFClientResult<bool>(e);

            if (exception == null)//No Errors
            {
                // When the content exists and no token is held, the chain goes through token
                // creation; when a token is held, it goes straight to the access check.
                if (e.Result)//Content Exists
                {
                    if (m_securityToken == null)
                    {
                        RetrieveTokenForDomain();
                        return;
                    }
                    else
                    {
                        CheckReadAccessRights();
                        return;
                    }
                }
                else
                {
                    // This refusal goes to the ErrorManager rather than the Error event, and
                    // Finished is not raised.
                    NotifyPresenterDataError(new PresenterDataErrorException(PresenterDataErrorExceptionDetail.LinkedContentNotFound));
                    return;
                }
            }
            else
            {
                NotifyError(exception);
                return;
            }
        }

        private void RetrieveTokenForDomain()
        {
            WebServiceClient service = WebServiceClient.Create();

            // The domain is encrypted before it is sent, and the token is requested for the pool
            // that holds the content.
            String encryptedDomain = Encryptor.Encrypt(m_clientDomain);

            service.CreateSecurityTokenForDomainCompleted += service_CreateSecurityTokenForDomainCompleted;//asynchronous service

            service.CreateSecurityTokenForDomainAsync(m_piMatch.ContentReference.PoolId, encryptedDomain);

            // Freeze all the session contexts.
            m_presenterContext.FreezeManager.Freeze(FreezeContext.PresenterDataBrowser);

            return;
        }

        void service_CreateSecurityTokenForDomainCompleted(object sender, AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.CreateSecurityTokenResult> e)
        {
            // Unfreeze all the session contexts.
            m_presenterContext.FreezeManager.Unfreeze(FreezeContext.PresenterDataBrowser);

            Exception exception = Renmevik.Model.WebSession.ErrorHelper.ValidateDataServiceWCFClientResult<Renmevik.DCPSecurity.Base.CreateSecurityTokenResult>(e);

            if (exception == null)//No Errors
            {
                Renmevik.DCPSecurity.Base.CreateSecurityTokenResult remoteResult = e.Result;

                // Any status other than TokenOk is reported as CannotCreateTokenForClientDomain,
                // and the token field stays null.
                if (remoteResult.OperationStatus != Renmevik.DCPSecurity.Base.CreateSecurityTokenOperationStatusEnum.TokenOk)
                {
                    NotifyPresenterDataError(new PresenterDataErrorException(PresenterDataErrorExceptionDetail.CannotCreateTokenForClientDomain));
                    return;
                }

                // The token is kept here for the next steps and also written to the session
                // manager for other users of the session. A later RetrieveData on this instance
                // then skips token creation, because the field is no longer null.
                m_securityToken = remoteResult.SecurityToken.ToString();

                m_presenterContext.SessionManager.SecurityToken = m_securityToken;
                
                CheckReadAccessRights();
                return;
            }
            else
            {
                NotifyError(exception);
                return;
            }
        }

        private void CheckReadAccessRights()
        {
            WebServiceClient service = WebServiceClient.Create();

            service.HasReadAccessRightsCompleted += service_HasReadAccessRightsCompleted;//asynchronous service

            service.HasReadAccessRightsAsync(m_piMatch.ContentReference, m_securityToken);

            // Freeze all the session contexts.
            m_presenterContext.FreezeManager.Freeze(FreezeContext.PresenterDataBrowser);

            return;
        }

        void service_HasReadAccessRightsCompleted(object sender, AsyncCompletedEventArgs<bool> e)
        {
            // Unfreeze all the session contexts.
            m_presenterContext.FreezeManager.Unfreeze(FreezeContext.PresenterDataBrowser);

            Exception exception = Renmevik.Model.WebSession.ErrorHelper.ValidateDataServiceWCFClientResult<bool>(e);

            if (exception == null)//No Errors
            {
                if (e.Result)//User has read access rights
                {
                    // The actual loading is handed to MatchDataRetriever with the same match,
                    // token, cache, context and user state, and its two events are relayed below.
                    MatchDataRetriever matchRetriever = new MatchDataRetriever(m_piMatch, m_securityToken, m_presenterDataGlobalCache, m_presenterContext, m_userState);

                    matchRetriever.Finished += matchDataRetriever_Finished;//Asynchronous Event Handler

                    matchRetriever.Error += matchDataRetriever_Error;//Asynchronous Event Handler

                    matchRetriever.RetrieveData(false, false);

                    return;
                }
                else
                {
                    NotifyPresenterDataError(new PresenterDataErrorException(PresenterDataErrorExceptionDetail.InsufficientReadAccessRights));
                    return;
                }
            }
            else
            {
                NotifyError(exception);
                return;
            }
        }

        /// <summary>
        /// The arguments from the inner retriever are ignored, and DoFinish raises Finished with
        /// this instance's own match and user state.
        /// </summary>
        void matchDataRetriever_Finished(IPresenterItemMatch piMatch, object userState)
        {
            DoFinish();
        }

        /// <summary>
        /// Failures of the inner load go to the Error event, unlike the access refusals, which go
        /// to the ErrorManager.
        /// </summary>
        void matchDataRetriever_Error(IPresenterItemMatch piMatch, object userState, Exception exception)
        {
            NotifyError(exception);
        }

        private void DoFinish()
        {
            // Do whatever needed before firing the event
            m_piMatch.IsRetrieved = true;

            // Fire the event
            if (this.Finished != null)
            {
                this.Finished(m_piMatch, m_userState);
            }
        }

        private void NotifyPresenterDataError(Exception exception)
        {
            // Without a context or an ErrorManager the error is silently dropped.
            if (m_presenterContext != null && m_presenterContext.ErrorManager != null)
            {
                m_presenterContext.ErrorManager.RaiseError(this, exception);
            }
        }

        private void NotifyError(Exception exception)
        {
            // With no subscriber the exception is dropped.
            if (this.Error != null)
            {
                this.Error(m_piMatch, m_userState, exception);
            }
        }
        #endregion

        #region member variables

        PIMatch m_piMatch;
        object m_userState;
        string m_securityToken;
        string m_clientDomain;
        ICommonPresenterDataGlobalCache m_presenterDataGlobalCache; //Presenter Data Factory to use to link additional data to presenter items.
        IPresenterContext m_presenterContext;

        #endregion
    }
}
