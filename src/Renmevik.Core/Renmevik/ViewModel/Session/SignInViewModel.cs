/*
 * Drives the sign-in screen and device activation for one session context. It mirrors the session
 * manager's login state into bindable properties and routes the try-sign-in, cancel and sign-out
 * presenter commands. Credentials entered here are written through to the attached login settings.
 * A sign-in attempt passes a snapshot of them, together with the activation data, to a SignInFlow
 * that runs asynchronously. The session manager reports back through events subscribed in the
 * constructor and released in DisposeDerived; those handlers reset IsRetrievingToken, clear the
 * stored activation code on failure or logout, and refresh dependent properties. Activation checks
 * a locally stored activation code against ActivationProductPublicKey and reports that activation
 * is needed when the account changed or the refresh period has elapsed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Input;

using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;
using Renmevik.Windows.Input;

using MicroFlow;

namespace Renmevik.ViewModel.Session
{
    /// <summary>
    /// log in / out 
    /// </summary>
    public class SignInViewModel : DisposableViewModelBase, ISignInViewModel
    {    
        /// <summary>
        /// Marker that the constructor prepends to the user name when the session manager's server
        /// equals the development address compared there.
        /// </summary>
        public static string WEBSERVICE_SWITCH_DCPDEV = "#dcpdev#";
        
        // Private fields
        private bool m_isRetrievingToken;
        /// <summary>
        /// Backing fields for the credential properties. The LoginSettings setter loads them
        /// directly, which bypasses the property setters and their notifications.
        /// </summary>
        private string m_username;
        private string m_password;
        private string m_automaticLoginId;
        private long m_personalChannelId;
        private ClientAppInfo m_clientAppInfo;
        private int m_accountId;
        private ILoginSettings m_loginSettings;
        /// <summary>
        /// Receives the device id, the activation request time, the account id and the serialized
        /// activation code from the activation members below.
        /// </summary>
        private IActivationSettings m_activationSettings;
        private string m_deviceId;
        private Guid m_activationProductId;
        private string m_deviceName;
        
        public SignInViewModel(ISessionContext sessionContext)
        {
            // SessionContext takes the value returned by Guard.ArgumentNull, and every later
            // member reads through it.
            SessionContext = Guard.ArgumentNull("sessionContext", sessionContext);
            var sessionManager = SessionContext.SessionManager;            
            // When the context has no session manager, none of its events are subscribed. This
            // view model then gets no login, logout or activation callbacks.
            if (sessionManager != null)
            {
                sessionManager.LoggedOut += SessionManager_LoggedOut;
                sessionManager.LogoutFailed += SessionManager_LogoutFailed;
                sessionManager.SignInResponse += SessionManager_SignInResponse;
                sessionManager.UpgradeSecurityTokenSuccess += SessionManager_UpgradeSecurityTokenSuccess;
                sessionManager.UpgradeSecurityTokenFailed += SessionManager_UpgradeSecurityTokenFailed;
                sessionManager.PropertyChanged += SessionManager_PropertyChanged;

                // If a user is already logged in when the view model is built, the visible user
                // name is taken from the session so the screen shows the current account.
                if (sessionManager.IsUserLoggedIn)
                {
                    if (string.IsNullOrEmpty(Username))
                    {
                        // LoginSettings is still null during construction, so this assignment only
                        // sets the field and raises notifications; nothing is written to login
                        // settings.
                        Username = sessionManager.UserName;

                            // Against the development server the marker is prepended. For example,
                            // session name "user1" becomes the marker followed by "user1".
                            if(sessionManager.Server == "http://devserver.example")
                        {
                            Username = WEBSERVICE_SWITCH_DCPDEV + Username;
                        }

                    }
                    else if(string.IsNullOrEmpty(sessionManager.UserName) || !Username.Contains(sessionManager.UserName))
                    {
                        // A local name that already contains the session's user name, such as the
                        // marker-prefixed form, is kept; any other name is replaced.
                        Username = sessionManager.UserName;
                    }
                }
                // These two handlers forward activation outcomes to ActivateFinished and
                // ActivateFailed.
                sessionManager.CreateActivationResult += SessionManager_CreateActivationResult;
                sessionManager.CreateActivationFailed += SessionManager_CreateActivationFailed;
            }
           
            // The freeze manager is subscribed without a null check, unlike the session manager,
            // and its handler does nothing.
            SessionContext.FreezeManager.FreezeContextChanged += FreezeManager_FreezeContextChanged;
            // Registers local bindings so the shared presenter commands reach this instance's
            // Execute and CanExecute handlers.
            InitCommandBindings();
        }
       
        /// <summary>
        /// Detaches every handler attached in the constructor. Each one added there must also be
        /// removed here; otherwise the session manager keeps a reference to this instance through
        /// its events and keeps invoking its handlers after disposal.
        /// </summary>
        protected override void DisposeDerived()
        {
            if(SessionContext != null && SessionContext.FreezeManager != null)
            {
                SessionContext.FreezeManager.FreezeContextChanged -= FreezeManager_FreezeContextChanged;
            }

            if(SessionContext != null && SessionContext.SessionManager != null)
            {
                var sessionManager = SessionContext.SessionManager;
                sessionManager.LoggedOut -= SessionManager_LoggedOut;
                sessionManager.LogoutFailed -= SessionManager_LogoutFailed;
                sessionManager.SignInResponse -= SessionManager_SignInResponse;
                sessionManager.UpgradeSecurityTokenSuccess -= SessionManager_UpgradeSecurityTokenSuccess;
                sessionManager.UpgradeSecurityTokenFailed -= SessionManager_UpgradeSecurityTokenFailed;
                sessionManager.PropertyChanged -= SessionManager_PropertyChanged;
                sessionManager.CreateActivationResult -= SessionManager_CreateActivationResult;
                sessionManager.CreateActivationFailed -= SessionManager_CreateActivationFailed;
            }
            
            base.DisposeDerived();
        }

        #region ISignInViewModel

        public ISessionContext SessionContext { get; private set; }

        /// <summary>
        /// Read live from the session manager on every access. Change notifications for it come
        /// from SessionManager_PropertyChanged.
        /// </summary>
        public bool IsUserLoggedIn
        {
            get { return SessionContext.SessionManager.IsUserLoggedIn; }
        }

        /// <summary>
        /// A license counts as valid only if user info exists, HasLicense is set and
        /// HasLicenseExpired is not. With no user info the result is false.
        /// </summary>
        public bool IsLicenseValid
        {
            get
            {
                var isLicenseValid = false;

                if (SessionContext.SessionManager.UserInfo != null)
                {
                    isLicenseValid = SessionContext.SessionManager.UserInfo.HasLicense && !SessionContext.SessionManager.UserInfo.HasLicenseExpired;
                }

                return isLicenseValid;
            }
        }

        /// <summary>
        /// Busy flag for a sign-in or sign-out in progress.
        /// </summary>
        public bool IsRetrievingToken 
        { 
            get
            { 
                return m_isRetrievingToken;
            }

            set
            {
                // There is no equality check, so every assignment, even of the same value, raises
                // all the notifications below.
                m_isRetrievingToken = value;

                // CanTrySignIn, CanSignOut and CanCancelSignIn all test this flag, so the bound
                // commands must re-query CanExecute whenever it changes.
                RaisePropertyChanged("IsRetrievingToken");
                RaisePropertyChanged("CanTrySignIn");
                RaisePropertyChanged("CanSignOut");
                RaiseCanExecuteChanged(TrySignInCommand);
                RaiseCanExecuteChanged(CancelSignInCommand);
                RaiseCanExecuteChanged(SignOutCommand);
            }
        }        

        /// <summary>
        /// True when the session holds a non-empty SecurityToken but IsUserLoggedIn is false.
        /// </summary>
        public bool IsSignedInAnonymously
        {
            get { return 
                !SessionContext.SessionManager.IsUserLoggedIn &&
                !string.IsNullOrEmpty(SessionContext.SessionManager.SecurityToken); }
        }  
        
        /// <summary>
        /// A new name is written through to LoginSettings when settings are attached. The sign-in
        /// command is then re-evaluated, because CanTrySignIn requires a non-empty name.
        /// </summary>
        public string Username 
        {
            get
            {
                return m_username;
            }

            set
            {
                // An unchanged value returns early: no settings write and no notification.
                if (m_username == value)
                {
                    return;
                }

                m_username = value;
                if (LoginSettings != null)
                {
                    LoginSettings.Username = m_username;
                }

                RaisePropertyChanged("Username");                
                RaiseCanExecuteChanged(TrySignInCommand);
            }
        }
        
        /// <summary>
        /// Follows the same write-through pattern as Username. CanTrySignIn also needs a non-empty
        /// password, and logout sets it back to null.
        /// </summary>
        public string Password 
        {
            get
            {
                return m_password;
            }

            set
            {
                if (m_password == value)
                {
                    return;
                }

                m_password = value;
                if (LoginSettings != null)
                {
                    LoginSettings.Password = m_password;
                }

                RaisePropertyChanged("Password");
                RaiseCanExecuteChanged(TrySignInCommand);
            }
        }
        
        /// <summary>
        /// Written through to login settings. TryAutomaticSignIn starts a flow only when this is
        /// non-empty. It does not re-query the sign-in command.
        /// </summary>
        public string AutomaticLoginId 
        {
            get
            {
                return m_automaticLoginId;
            }

            set
            {
                if (m_automaticLoginId == value)
                {
                    return;
                }

                m_automaticLoginId = value;
                if (LoginSettings != null)
                {
                    LoginSettings.AutomaticLoginId = m_automaticLoginId;
                }

                RaisePropertyChanged("AutomaticLoginId");
            }
        }
        
        /// <summary>
        /// SessionManager_PropertyChanged fills this from the session's user info, or -1 when there
        /// is none, and the setter writes it through to login settings.
        /// </summary>
        public long PersonalChannelId 
        {
            get
            {
                return m_personalChannelId;
            }

            set
            {
                if (m_personalChannelId == value)
                {
                    return;
                }

                m_personalChannelId = value;
                if (LoginSettings != null)
                {
                    LoginSettings.PersonalChannelId = m_personalChannelId;
                }

                RaisePropertyChanged("PersonalChannelId");
            }
        }

        /// <summary>
        /// Not stored in login settings. It is passed to the sign-in flow and to
        /// SessionManager.Logout.
        /// </summary>
        public ClientAppInfo ClientAppInfo 
        {
            get
            {
                return m_clientAppInfo;
            }
            set
            {
                if (m_clientAppInfo == value)
                {
                    return;
                }

                m_clientAppInfo = value;
                RaisePropertyChanged("ClientAppInfo");
            }
        }
        
        /// <summary>
        /// Set from user info, or 0 when there is none, and written through to login settings.
        /// </summary>
        public int AccountId 
        { 
            get
            {
                return m_accountId;
            }

            set
            {
                if (m_accountId == value)
                {
                    return;
                }

                m_accountId = value;
                if (LoginSettings != null)
                {
                    LoginSettings.AccountId = m_accountId;
                }
                RaisePropertyChanged("AccountId");                
            }
        }

        /// <summary>
        /// Attaching settings loads the stored credentials straight into the backing fields. Only
        /// "LoginSettings" is raised, and the individual setters' write-back is skipped. Assigning
        /// null keeps the current values.
        /// </summary>
        public ILoginSettings LoginSettings
        {
            get
            {
                return m_loginSettings;
            }

            set
            {
                m_loginSettings = value;

                if (m_loginSettings != null)
                {
                    m_automaticLoginId = m_loginSettings.AutomaticLoginId;
                    m_accountId = m_loginSettings.AccountId;
                    m_username = m_loginSettings.Username;
                    m_password = m_loginSettings.Password;
                    m_accountId = m_loginSettings.AccountId;
                    m_personalChannelId = m_loginSettings.PersonalChannelId;
                }
                RaisePropertyChanged("LoginSettings");
            }
        }

        public bool ForceActivation
        {
            get;
            set;
        }

        /// <summary>
        /// Used by the activation members for the device id, request time, account id and
        /// activation code. It may be null, and the setters and handlers here check for that before
        /// writing.
        /// </summary>
        public IActivationSettings ActivationSettings
        {
            get
            {
                return m_activationSettings;
            }

            set
            {
                if (m_activationSettings == value)
                {
                    return;
                }

                m_activationSettings = value;
                RaisePropertyChanged("ActivationSettings");
            }
        }

        /// <summary>
        /// Key used to verify activation codes. IsFeatureActivated and DoIsActivationNeeded pass it
        /// through Guard.ArgumentNullOrEmpty before use.
        /// </summary>
        public string ActivationProductPublicKey
        {
            get;
            set;
        }

        /// <summary>
        /// Written through to ActivationSettings when present. IsFeatureActivated reads the device
        /// id back from ActivationSettings, not from this property.
        /// </summary>
        public string DeviceId 
        { 
            get
            {
                return m_deviceId;
            }

            set
            {
                if (m_deviceId == value)
                {
                    return;
                }

                m_deviceId = value;
                if (ActivationSettings != null)
                {
                    ActivationSettings.DeviceId = value;
                }

                RaisePropertyChanged("DeviceId");                
            }
        }
        
        /// <summary>
        /// Passed to CreateActivation, and to the sign-in flow as ProductId.
        /// </summary>
        public Guid ActivationProductId
        {
            get
            {
                return m_activationProductId;
            }

            set
            {
                if (m_activationProductId == value)
                {
                    return;
                }

                m_activationProductId = value;
                RaisePropertyChanged("ActivationProductId");
            }
        }
        
        public string DeviceName 
        { 
            get
            {
                return m_deviceName;
            }

            set
            {
                if (m_deviceName == value)
                {
                    return;
                }

                m_deviceName = value;
                RaisePropertyChanged("DeviceName");
            }
        }

        /// <summary>
        /// Plain auto-properties with no change notification.
        /// </summary>
        public string TopMessage
        {
            get;
            set;
        }

        public string BottomMessage
        {
            get;
            set;
        }

        public bool HasTopMessage
        {
            get;
        }

        public bool HasBottomMessage
        {
            get;
        }

        public string ForgotLoginUrl
        {
            get;
        }

        public bool ShowRenmevikTVLink
        {
            get;
            set;
        }

        public bool HasCancel
        {
            get;
            set;
        }

        /// <summary>
        /// Open and Close toggle this. It raises no change notification itself.
        /// </summary>
        public bool IsVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Derived only from IsUserLoggedIn. SessionManager_SignInResponse raises its notification
        /// after a failed attempt.
        /// </summary>
        public bool HasLoginFailed
        {
            get
            {
                return !SessionContext.SessionManager.IsUserLoggedIn;
            }
        }

        /// <summary>
        /// Null when the session has no user info. It is refreshed when UserInfo changes.
        /// </summary>
        public string Email 
        {
            get
            {
                return SessionContext.SessionManager.UserInfo?.UserEmail;
            }
        }

        public string AvatarUrl 
        {
            get
            {
                return SessionContext.SessionManager.UserInfo?.AvatarUrl;
            }
        }

        #region TrySignIn

        /// <summary>
        /// Returns the shared presenter command; this instance's behaviour comes from the local
        /// binding made in InitCommandBindings.
        /// </summary>
        public ICommand TrySignInCommand
        {
            get
            {
                return PresenterCommands.TryLoginCommand;
            }
        }

        private void TrySignIn_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            TrySignIn();
            // Marking the routed event handled stops it from routing on to other bindings.
            e.Handled = true;
        }

        private void TrySignIn_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanTrySignIn;
        }

        /// <summary>
        /// Tries to signin to dcp system with the provided credentials
        /// </summary>
        public void TrySignIn()
        {
            // The log entry includes the user name but never the password.
            LogHelper.LogInfo(SystemUIHandler, string.Format("Trying to log-in. Username is {0}", Username));

            // The condition is checked again here because TrySignIn can be called directly, not
            // only through the command.
            if (CanTrySignIn)
            {
                StartSignInFlow();
            }
        }

        /// <summary>
        /// Example: name and password set, nothing in progress and no user logged in gives true. As
        /// soon as IsRetrievingToken is true or a user logs in, it turns false.
        /// </summary>
        public bool CanTrySignIn
        {
            get
            {
                return
                    !string.IsNullOrEmpty(Username) &&
                    !string.IsNullOrEmpty(Password) &&
                    !IsRetrievingToken &&
                    !IsUserLoggedIn;
            }
        }

        /// <summary>
        /// Unlike TrySignIn, no precondition is checked. The provider info goes to the flow along
        /// with the current credential fields.
        /// </summary>
        public void TryExternalSignIn(ExternalLoginInfo externalLoginInfo)
        {
            LogHelper.LogInfo(SystemUIHandler, string.Format("Trying to log-in with an external authentication provider : {0}", externalLoginInfo));
 
            StartSignInFlow(externalLoginInfo);
        }

        /// <summary>
        /// Requires only a non-empty AutomaticLoginId; username, password and the busy flag are not
        /// checked.
        /// </summary>
        public void TryAutomaticSignIn()
        {
            LogHelper.LogInfo(SystemUIHandler, string.Format("Trying to log-in with automatic login id : {0}", AutomaticLoginId));

            if (!string.IsNullOrEmpty(AutomaticLoginId))
            {
                StartSignInFlow();
            }

        }

        /// <summary>
        /// A failed precondition returns silently and exceptions are logged and swallowed. Callers
        /// learn the outcome only through the session manager's upgrade events, whose handlers here
        /// are empty.
        /// </summary>
        public void TryUpgradingSecurityToken(Guid accessId, long collectionId)
        {
            LogHelper.LogInfo(SystemUIHandler, string.Format("Trying to upgrading security token. AccessId is {0}", accessId));

            try
            {
                if (!CanTryUpgradingSecurityToken(accessId))
                {
                    return;
                }

                SessionContext.SessionManager.UpgradeSecurityToken(accessId, collectionId);
            }
            catch (Exception e)
            {
                LogHelper.LogException(SystemUIHandler, "LoginViewModel.TryUpgradingSecurityToken has failed", e);
            }
        }

        private bool CanTryUpgradingSecurityToken(Guid accessId)
        {
            // Requires a non-empty access id and a logged-in user.
            return accessId != Guid.Empty && IsUserLoggedIn;
        }

        #endregion

        #region Logout

        public ICommand SignOutCommand
        {
            get
            {
                return PresenterCommands.LogoutCommand;
            }
        }

        private void SignOut_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            SignOut();
            e.Handled = true;
        }

        private void SignOut_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSignOut;
        }

        /// <summary>
        /// Sets the busy flag before calling Logout. SessionManager_LoggedOut clears it afterwards,
        /// or the catch below clears it if Logout throws.
        /// </summary>
        public void SignOut()
        {
            LogHelper.LogInfo(SystemUIHandler, string.Format("Trying to log-out. Strategy is {0}", SessionContext.SessionManager.LogoutStrategy));

            try
            {
                if (CanSignOut)
                {
                    IsRetrievingToken = true;
                    SessionContext.SessionManager.Logout(m_clientAppInfo);
                }
            }
            catch (Exception e)
            {
                LogHelper.LogException(SystemUIHandler, "SignInViewModel.SignOut has failed", e);
                IsRetrievingToken = false;
            }
        }

        /// <summary>
        /// With the REVOKE_TOKEN strategy, sign-out is allowed even when no user is logged in, for
        /// example to drop an anonymous token.
        /// </summary>
        public bool CanSignOut
        {
            get
            {
                return !IsRetrievingToken && (IsUserLoggedIn || SessionContext.SessionManager.LogoutStrategy == LogoutStrategy.REVOKE_TOKEN);
            }
        }

        #endregion

        #region CancelLogin

        public ICommand CancelSignInCommand
        {
            get
            {
                return PresenterCommands.CancelLoginCommand;
            }
        }

        private void CancelSignIn_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            CancelSignIn();
            e.Handled = true;
        }

        private void CancelSignIn_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanCancelSignIn;
        }


        /// <summary>
        /// Cancels the signin request to the DCP system
        /// </summary>
        public void CancelSignIn()
        {
            // CanCancelSignIn requires that nothing is in progress, so cancelling only hides the
            // screen through Close.
            if (CanCancelSignIn)
            {
               Close();
            }
        }

        /// <summary>
        /// Cancel is offered only when HasCancel is set and no request is in progress.
        /// </summary>
        public bool CanCancelSignIn
        {
            get
            {
                return HasCancel && !IsRetrievingToken;
            }
        }

        #endregion

        /// <summary>
        /// Pairs each presenter command with its handlers. The CanExecute handlers read the Can*
        /// properties, which is why IsRetrievingToken, Username and Password raise
        /// CanExecuteChanged.
        /// </summary>
        private void InitCommandBindings()
        {
            AddLocalCommandBinding(PresenterCommands.TryLoginCommand, TrySignIn_Execute, TrySignIn_CanExecute);
            AddLocalCommandBinding(PresenterCommands.CancelLoginCommand, CancelSignIn_Execute, CancelSignIn_CanExecute);
            AddLocalCommandBinding(PresenterCommands.LogoutCommand, SignOut_Execute, SignOut_CanExecute);
        }

        /// <summary>
        /// Stamps ActivationRequestTime with the current UTC time before requesting an activation;
        /// DoIsActivationNeeded measures the refresh period from this stamp. The result arrives in
        /// SessionManager_CreateActivationResult.
        /// </summary>
        public virtual void Activate()
        {
            LogHelper.LogInfo(
                SystemUIHandler, 
                string.Format(
                    "ActivationViewModel.Activate() called id:{0}, name:{1} product:{2}", 
                    DeviceId, 
                    DeviceName, 
                    ActivationProductId));

            if(ActivationSettings != null)
            {
                ActivationSettings.ActivationRequestTime = DateTime.UtcNow;
            }

            SessionContext.SessionManager.CreateActivation(DeviceId, DeviceName, ActivationProductId);
        }

        /// <summary>
        /// A user without a license never needs activation; otherwise DoIsActivationNeeded decides.
        /// </summary>
        public virtual bool IsActivationNeeded()
        {
            if (!SessionContext.SessionManager.UserInfo.HasLicense )
            {
                return false;
            }

            return DoIsActivationNeeded();
        }

        /// <summary>
        /// Returns Guid.Empty when no activation code is stored. Otherwise the code goes to
        /// VerifyActivationCode and then VerifyFeature on the same helper instance, using the
        /// stored device id and the given account; the helper's Guid is returned.
        /// </summary>
        public Guid IsFeatureActivated(Guid featureId, string featurePublicKey, int accountId)
        {
            if (m_activationSettings == null || string.IsNullOrEmpty(m_activationSettings.SerializedActivationCode))
            {
                return Guid.Empty;
            }

            ActivationHelpers helper = new ActivationHelpers();
            helper.VerifyActivationCode(m_activationSettings.SerializedActivationCode, Guard.ArgumentNullOrEmpty("ActivationProductPublicKey", ActivationProductPublicKey));

            return helper.VerifyFeature(featureId, featurePublicKey, ActivationSettings.DeviceId, accountId);
        }

        /// <summary>
        /// Not supported by this class; it throws unless a derived class overrides it.
        /// </summary>
        public virtual void Revoke()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Finished raises this with the operation status of a create-activation result.
        /// </summary>
        public event EventHandler<CreateActivationOperationStatusEnum> ActivateFinished;

        public event EventHandler ActivateFailed;

        public event EventHandler RevokeFinished;

        /// <summary>
        /// Returns false when already visible. Otherwise it resets the busy flag, shows the screen
        /// and asks the view to focus the user-name field.
        /// </summary>
        public bool Open()
        {
            if (IsVisible)
            {
                return false;
            }
            IsRetrievingToken = false;
            IsVisible = true;
            FocusProperty = "UserName";
            return true;
        }

        /// <summary>
        /// Returns false when already hidden. Otherwise it resets the busy flag and hides the
        /// screen.
        /// </summary>
        public bool Close()
        {
            if (!IsVisible)
            {
                return false;
            }

            IsRetrievingToken = false;
            IsVisible = false;
            return true;
        }

        private void StartSignInFlow(ExternalLoginInfo externalLoginInfo = null)
        {
            // Values are read once, when the flow is created. Later reassignment of Username,
            // Password or the other properties does not change what this flow was given.
            var signInFlow = new SignInFlow()
            {
                Username = Username,
                Password = Password,
                AutomaticLoginId = AutomaticLoginId,
                ClientAppInfo = ClientAppInfo,
                SessionContext = SessionContext,
                ExternalLoginInfo = externalLoginInfo,

                ActivationSettings = ActivationSettings,
                ActivationProductPublicKey = ActivationProductPublicKey,
                DeviceId = DeviceId,
                ProductId = ActivationProductId,
                DeviceName = DeviceName
            };

            // Set before RunAsync so the commands are disabled while the flow runs.
            IsRetrievingToken = true;

            // The continuation clears the busy flag however the task ends: faulted, cancelled or
            // completed. SessionManager_SignInResponse may clear it earlier when a response fails.
            signInFlow.RunAsync().ContinueWith(t =>
            {
                if (!t.IsFaulted && t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                {
                    var res = signInFlow.SignInResponse;
                }

                IsRetrievingToken = false;
            });
        }

        /// <summary>
        /// Returns true when no code is stored, when the account changed, or when verification is
        /// not OK. It returns false inside the refresh period, or after it when the network is
        /// unavailable.
        /// </summary>
        protected bool DoIsActivationNeeded()
        {
            var helper = new ActivationHelpers();
            if (!string.IsNullOrEmpty(ActivationSettings.SerializedActivationCode))
            {
                // if we switch account: call the server to check if we're active for this one
                if (SessionContext.SessionManager.UserInfo.AccountId != ActivationSettings.AccountId)
                {
                    return true;
                }

                // The stored code is verified against the product public key, which must be
                // non-empty.
                var result = helper.VerifyActivationCode(ActivationSettings.SerializedActivationCode, Guard.ArgumentNullOrEmpty("ActivationProductPublicKey", ActivationProductPublicKey));
                if (result.OperationStatus == VerifyActivationCodeOperationStatusEnum.VerifyActivationCodeOk)
                {
                    // Example: requested at 08:00 with a 12-hour refresh period. Checked at 18:00,
                    // 20:00 is at or after 18:00, so the result is false. Checked at 21:00, the
                    // period has passed: true if the network is available, false if not.
                    if (m_activationSettings.ActivationRequestTime + result.ActivationRefreshPeriod >= DateTime.UtcNow)
                    {
                        return false;
                    }

                    // Only check activation status when network is available, else rely on local cache.
                    if (!NetworkInformation.Instance.IsNetworkAvailable)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private void FreezeManager_FreezeContextChanged(object sender, FreezeContextChangedArgs e)
        {
        }

        private void SessionManager_LogoutFailed(object sender, CreateSecurityTokenResult loginResponse, Exception exception)
        {
        }

        /// <summary>
        /// this function is called when the result of a create activation code request has been received from the server.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="result"></param>
        protected virtual void SessionManager_CreateActivationResult(object sender, CreateActivationResult result)
        {
            // Only a successful result stores the new code along with the current account id,
            // which DoIsActivationNeeded later compares with the logged-in account. Every result,
            // successful or not, goes on to Finished.
            if (result != null && result.OperationStatus == CreateActivationOperationStatusEnum.CreateActivationOk)
            {
                if (ActivationSettings != null)
                {
                    ActivationSettings.AccountId = SessionContext.SessionManager.UserInfo.AccountId;
                    ActivationSettings.SerializedActivationCode = result.ActivationCode;
                }
            }

            Finished(result);
        }

        /// <summary>
        /// call back for Activation finished
        /// </summary>
        private void Finished(CreateActivationResult result)
        {
            // ActivateFinished receives only the operation status, not the activation code.
            if (ActivateFinished != null)
            {
                ActivateFinished(this, result.OperationStatus);
            }
        }

        private void SessionManager_SignInResponse(object sender, SignInResponse signInResponse, Exception exception)
        {
            // Any status other than SignInOk clears the busy flag and the stored activation code,
            // so the next activation check finds no code and reports that activation is needed. On
            // success the flag is left for the flow's continuation to clear.
            if (signInResponse.OperationStatus != SignInOperationStatusEnum.SignInOk)
            {
                IsRetrievingToken = false;

                RaisePropertyChanged("HasLoginFailed");

                if (ActivationSettings != null)
                {
                    ActivationSettings.SerializedActivationCode = string.Empty;
                }
            }
        }

        private void SessionManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Login-state changes re-query the sign-in and sign-out commands, because both Can*
            // checks read IsUserLoggedIn.
            if (BindableObject.IsProperty(sender, e, "IsUserLoggedIn"))
            {
                RaisePropertyChanged("IsUserLoggedIn");
                RaiseCanExecuteChanged(TrySignInCommand);
                RaiseCanExecuteChanged(SignOutCommand);
            }
            else if (BindableObject.IsProperty(sender, e, "UserName"))
            {
                // Example: with session name "user1", a local Username of the marker followed by
                // "user1" is kept; an empty or different local name is replaced.
                if (string.IsNullOrEmpty(SessionContext.SessionManager.UserName) || string.IsNullOrEmpty(Username) || !Username.Contains(SessionContext.SessionManager.UserName))
                {
                    Username = SessionContext.SessionManager.UserName;
                }

            }
            else if (BindableObject.IsProperty(sender, e, "AutomaticLoginId"))
            {
                AutomaticLoginId = SessionContext.SessionManager.AutomaticLoginId;
            }
            else if (BindableObject.IsProperty(sender, e, "UserInfo"))
            {
                // Without user info the account id falls back to 0 and the channel id to -1. Both
                // go through the setters, so they are also written to login settings.
                AccountId = SessionContext.SessionManager.UserInfo != null ? 
                    SessionContext.SessionManager.UserInfo.AccountId : 0;
                PersonalChannelId = SessionContext.SessionManager.UserInfo != null ? 
                    SessionContext.SessionManager.UserInfo.PersonalChannelId : -1L;

                RaisePropertyChanged("Email");
                RaisePropertyChanged("AvatarUrl");
            }
        }

        private void SessionManager_CreateActivationFailed(object sender, Exception exception)
        {
            // ActivateFailed carries no exception details.
            if(ActivateFailed != null)
            {
                ActivateFailed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clears the busy flag set by SignOut and drops the password. It also removes the
        /// activation code, so activation is reported as needed after the next login.
        /// </summary>
        private void SessionManager_LoggedOut(object sender)
        {
            IsRetrievingToken = false;
            // Going through the setter also writes null to LoginSettings.Password when settings
            // are attached.
            Password = null;

            if (ActivationSettings != null)
            {
                ActivationSettings.SerializedActivationCode = string.Empty;
            }

            RaisePropertyChanged("IsSignedInAnonymously");
        }

        private void SessionManager_LoginFailed(object sender, CreateSecurityTokenResult loginResponse, Exception exception)
        {
            IsRetrievingToken = false;
            Password = null;

            RaisePropertyChanged("HasLoginFailed");

            if (ActivationSettings != null) 
            {
                ActivationSettings.SerializedActivationCode = string.Empty;
            }
        }

        private void SessionManager_UpgradeSecurityTokenSuccess(object sender)
        {
        }

        private void SessionManager_UpgradeSecurityTokenFailed(object sender, Exception exception)
        {
        }        
        
        #endregion
    }
}
