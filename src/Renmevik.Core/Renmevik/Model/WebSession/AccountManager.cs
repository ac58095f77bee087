/*
 * Creates accounts in one of two ways, a web service call or an external login routed through the
 * session manager, and hands out per-channel managers that are cached until the session's security
 * token changes. Both ways share one busy flag, so a request made while another is outstanding
 * returns at once without raising any event. Each way freezes the AccountCreation context before
 * it starts, then unfreezes it in its completion, failure or exception handler. Results come out
 * through AccountCreationCompleted for the web service way, ExternalAccountCreationCompleted for a
 * successful external login, and AccountCreationFailed for failures on either way.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

using Renmevik.Model.Session;
using Renmevik.Common;
using MCommon = Renmevik.DCPSecurity.Base;
using MCommonWCF = Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// Manages user accounts. One account manager is created per session and can be obtained via <see cref="IModule.Account"/>.
    /// The DCP account manager is obtained from the account manager through the <see cref="PersonalChannel"/> property
    /// and the <see cref="GetChannelManager"/> method.
    /// </summary>
    /// <seealso cref="ISession.Account"/>
    /// <seealso cref="IPersonalChannel"/>
    /// <seealso cref="IChannelManager"/>
    /// <seealso cref="IAccountManager"/>
    public class AccountManager : BindableObject, IAccountManager
    {
        private SessionManager m_sessionManager;
        private IFreezeManager m_freezeManager;
        private IPersonalChannel m_personalChannel;

        /// <summary>
        /// Set while a creation of either kind is in progress; it is cleared in every completion,
        /// login and catch handler, so the next request is accepted only after one of them has run.
        /// </summary>
        private bool m_isCreatingAccount;
        /// <summary>
        /// Username and password are kept only for the web service way and are reset to null when
        /// its reply arrives.
        /// </summary>
        private string m_username;
        private string m_password;

        /// <summary>
        /// Channel managers keyed by channel id; emptied when the session manager reports a
        /// SecurityToken change, so managers built under an earlier token are not handed out again.
        /// </summary>
        private Dictionary<long, IChannelManager> m_channelManagers;

        public AccountManager(SessionManager sessionmanager, IFreezeManager freezeManager)
        {
            m_sessionManager = sessionmanager;
            // This subscription drives the cache reset in OnSessionManagerPropertyChanged; it
            // stays attached for the life of this object.
            m_sessionManager.PropertyChanged += OnSessionManagerPropertyChanged;
            m_freezeManager = freezeManager;
            m_channelManagers = new Dictionary<long, IChannelManager>();
        }

        /// <summary>
        /// Occurs when account creation was successful.
        /// </summary>
        public event AccountCreationCompletedHandler AccountCreationCompleted;

        /// <summary>
        /// Asynchronously creates a Renmevik account. Subscribe to AccountCreationCompleted and/or 
        /// AccountCreationFailed to find out when the account creation has completed or failed.
        /// </summary>
        /// <param name="username">Login name for the account.</param>
        /// <param name="email">Email address for this account.</param>
        /// <param name="password">Password for the account.</param>
        public void CreateAccount(string username, string email, string password, MCommon.CreateAccountOptionalInfo accountInfo, MCommon.ClientAppInfo appInfo)
        {
            try
            {
                // A second call while one is outstanding is dropped silently, so only the first
                // request produces an event.
                if (m_isCreatingAccount)
                {
                    return;
                }
                if ( m_freezeManager != null)
                {
                    m_freezeManager.Freeze  (FreezeContext.AccountCreation);
                }

                m_isCreatingAccount = true;
                // Store the username and password since we need it for
                // authentication after the account has been created.
                m_username = username;
                m_password = password;

                // A new client is made for each call, and the completion handler is attached
                // before the asynchronous call starts.
                WebServiceClient client = WebServiceClient.Create();
                client.CreateAccountCompleted += OnCreateAccountCompleted;

                client.CreateAccountAsync(m_username, email, m_password, appInfo, accountInfo);
            }
            catch (Exception exception)
            {
                // Undoes the busy flag and the freeze so a later attempt can proceed; the
                // exception is reported as AccountNotOk instead of being rethrown.
                m_isCreatingAccount = false;
                if (m_freezeManager != null)
                {
                    m_freezeManager.Unfreeze(FreezeContext.AccountCreation);
                }
                NotifyAccountCreationFailed(MCommon.CreateAccountOperationStatusEnum.AccountNotOk, exception);
            }
        }

        public void CreateAccount(MCommon.ExternalLoginInfo externalLoginInfo)
        {
            try
            {
                if (m_isCreatingAccount)
                {
                    return;
                }
                if (m_freezeManager != null)
                {
                    m_freezeManager.Freeze(FreezeContext.AccountCreation);
                }

                m_isCreatingAccount = true;
                // Here the account comes from a login; these two handlers are attached for this
                // attempt only and are detached by whichever of them fires, or by the catch below.
                m_sessionManager.LoggedIn += sessionManager_LoggedIn;
                m_sessionManager.LoginFailed += sessionManager_LoginFailed;

                m_sessionManager.Login(externalLoginInfo);
            }
            catch (Exception exception)
            {
                m_isCreatingAccount = false;
                m_sessionManager.LoggedIn -= sessionManager_LoggedIn;
                m_sessionManager.LoginFailed -= sessionManager_LoginFailed;
                if (m_freezeManager != null)
                {
                    m_freezeManager.Unfreeze(FreezeContext.AccountCreation);
                }
                NotifyAccountCreationFailed(MCommon.CreateAccountOperationStatusEnum.AccountNotOk, exception);
            }
        }

        /// <summary>
        /// Occurs when account creation failed.
        /// </summary>
        public event AccountCreationFailedHandler AccountCreationFailed;

        /// <summary>
        /// Gets the personal channel associated with this user. <see cref="IPersonalChannel"/>
        /// </summary>
        public IPersonalChannel PersonalChannel
        {
            get
            {
                // Built on first access and reused after that; unlike the channel managers, it is
                // not reset when the token changes.
                if (m_personalChannel == null)
                {
                    m_personalChannel = new PersonalChannel(m_sessionManager);
                }
                return m_personalChannel;
            }
        }

        public IChannelManager GetChannelManager(long channelId)
        {
            // Example: two calls with channel id 5 return the same instance until a SecurityToken
            // change empties the cache, after which the next call builds a new ChannelManager.
            if (m_channelManagers.ContainsKey(channelId))
            {
                return m_channelManagers[channelId];
            }

            IChannelManager cm = new ChannelManager(channelId, m_sessionManager);
            m_channelManagers.Add(channelId, cm);

            return cm;
        }

        /// <summary>
        /// Method that invoked when we have created the account and we have received a response.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCreateAccountCompleted(object sender, AsyncCompletedEventArgs<MCommon.CreateAccountResult> e)
        {

            // The freeze is lifted first, so it ends whatever the reply contains.
            if (m_freezeManager != null)
            {
                m_freezeManager.Unfreeze(FreezeContext.AccountCreation);
            }

            // A transport or service fault found here is reported as AccountNotOk; without one,
            // the status returned by the service decides the outcome.
            Exception exceptionToReport = ErrorHelper.GetWCFClientResultException(e);

            if (exceptionToReport != null)
            {
                NotifyAccountCreationFailed(MCommon.CreateAccountOperationStatusEnum.AccountNotOk, exceptionToReport);
            }
            else
            {
                MCommon.CreateAccountResult result = e.Result as MCommon.CreateAccountResult;
                // Only AccountOk counts as success, and the session manager is told before
                // subscribers are. Any other status goes to the failure event unchanged, with no
                // exception.
                if (result.OperationStatus == MCommon.CreateAccountOperationStatusEnum.AccountOk)
                {
                    m_sessionManager.AccountCreated(result);
                    NotifyAccountCreationCompleted(result);
                }
                else NotifyAccountCreationFailed(result.OperationStatus, null);
            }

            // Reached after either branch, so the next CreateAccount call is accepted and the
            // stored credentials are dropped.
            m_isCreatingAccount = false;
            m_username = m_password = null;
        }

        private void sessionManager_LoggedIn(object sender, MCommon.CreateSecurityTokenResult loginResponse)
        {
            if (m_freezeManager != null)
            {
                m_freezeManager.Unfreeze(FreezeContext.AccountCreation);
            }

            // Only TokenOk raises ExternalAccountCreationCompleted; with any other status the
            // attempt ends here without raising an event.
            if (loginResponse.OperationStatusFromInt == MCommon.CreateSecurityTokenOperationStatusEnum.TokenOk)
            {
                NotifyAccountCreationCompleted(loginResponse);
            }
            m_isCreatingAccount = false;
            m_sessionManager.LoggedIn -= sessionManager_LoggedIn;
            m_sessionManager.LoginFailed -= sessionManager_LoginFailed;
        }

        private void sessionManager_LoginFailed(object sender, MCommon.CreateSecurityTokenResult loginResponse, Exception exception)
        {
            if (m_freezeManager != null)
            {
                m_freezeManager.Unfreeze(FreezeContext.AccountCreation);
            }

            // Always reports AccountNotOk whatever status the login response carries.
            NotifyAccountCreationFailed(MCommon.CreateAccountOperationStatusEnum.AccountNotOk, exception);

            m_isCreatingAccount = false;
            m_sessionManager.LoggedIn -= sessionManager_LoggedIn;
            m_sessionManager.LoginFailed -= sessionManager_LoginFailed;
        }

        private void NotifyAccountCreationFailed(MCommon.CreateAccountOperationStatusEnum status, Exception exception)
        {
            // With no subscribers attached, the notification is simply skipped.
            if (AccountCreationFailed != null)
            {
                AccountCreationFailed(this, status, exception);
            }
        }

        private void NotifyAccountCreationCompleted(MCommon.CreateAccountResult result)
        {
            if (AccountCreationCompleted != null)
            {
                AccountCreationCompleted(this, result);
            }
        }

        /// <summary>
        /// Overload for the external login way, passing the login result to
        /// ExternalAccountCreationCompleted.
        /// </summary>
        private void NotifyAccountCreationCompleted(MCommon.CreateSecurityTokenResult result)
        {
            if (ExternalAccountCreationCompleted != null)
            {
                ExternalAccountCreationCompleted(this, result);
            }
        }

        private void OnSessionManagerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a SecurityToken change clears the cache; other property changes of the session
            // manager are ignored.
            if (IsProperty(sender, e, "SecurityToken"))
            {
                m_channelManagers.Clear();
            }
        }



        public event ExternalAccountCreationCompletedHandler ExternalAccountCreationCompleted;

    }
}
