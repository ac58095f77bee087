/*
 * Turns account, collection, personal access and channel failures into exceptions whose Message is
 * a localized resource string, and drives account creation through an IAccountManager.
 * CreateAccount marks the view model busy, clears Error and hands the data to the manager. The
 * result comes back through the manager's events. The handlers raise AccountCreated or
 * AccountCreationFailed, store any failure in Error and then clear the busy flag. CanCreateAccount
 * depends on both the account info's IsValid and the busy flag, so a change to either re-queries
 * the create command. Disposal unhooks the same handlers the constructor attached and disposes the
 * personal channel view model if it was ever created.
 */
namespace Renmevik.ViewModel.Publisher
{
    using System;
    using System.ComponentModel;
    using System.Windows.Input;

    using Renmevik.Common;
    using Renmevik.Component.ReporterLib;
    using Renmevik.DCPSecurity.Base;
    using Renmevik.Model.Session;
    using Renmevik.ViewModel.Publisher.Resources;

    /// <summary>
    /// Carries one of the account creation statuses as readable text, so callers can show Message
    /// without knowing the status enum.
    /// </summary>
    public class AccountCreationException : Exception
    {
        /// <summary>
        /// Holds the only text Message returns; the status constructor never passes a message to
        /// the base Exception.
        /// </summary>
        protected string m_message;

        /// <summary>
        /// Picks the resource string by status; for example EmailAlreadyInUse yields
        /// IDS_ACCOUNT_EMAIL_EXISTS. A status with no case here leaves m_message null, so Message
        /// returns null.
        /// </summary>
        internal AccountCreationException(CreateAccountOperationStatusEnum code)
        {
            switch (code) {
                case CreateAccountOperationStatusEnum.EmailAlreadyInUse:
                    m_message = PublisherViewModelStrings.IDS_ACCOUNT_EMAIL_EXISTS;
                    break;

                case CreateAccountOperationStatusEnum.EmailIncorrectSyntax:
                    m_message = PublisherViewModelStrings.IDS_ACCOUNT_EMAILBADSYNTAX;
                    break;

                case CreateAccountOperationStatusEnum.PasswordIncorrectSyntax:
                    m_message = PublisherViewModelStrings.IDS_ACCOUNT_PWDBADSYNTAX;
                    break;

                case CreateAccountOperationStatusEnum.UsernameAlreadyInUse:
                    m_message = PublisherViewModelStrings.IDS_ACCOUNT_USERNAME_EXISTS;
                    break;

                case CreateAccountOperationStatusEnum.UserNameIncorrectSyntax:
                    m_message = PublisherViewModelStrings.IDS_ACCOUNT_USERBADSYNTAX;
                    break;

                case CreateAccountOperationStatusEnum.AccountNotOk:
                    m_message = PublisherViewModelStrings.IDS_ACCOUNT_UNKNOWN;
                    break;

                case CreateAccountOperationStatusEnum.AccountQuotaFromAppReached:
                    m_message = PublisherViewModelStrings.IDS_ACCOUNT_APPQUOTA;
                    break;
            }
        }

        /// <summary>
        /// Overrides the base message so the resource text is shown instead of whatever the base
        /// constructor received.
        /// </summary>
        public override string Message
        {
            get { return m_message; }
        }
    }

    /// <summary>
    /// Built either from a collection creation status or from a caught exception whose message is
    /// folded into the text.
    /// </summary>
    public class CollectionCreationException : Exception
    {
        protected string m_message;

        internal CollectionCreationException(CreateCollectionOperationStatusEnum code)
        {
            switch (code) {
                case CreateCollectionOperationStatusEnum.CollectionNameAlreadyInUse:
                    m_message = PublisherViewModelStrings.IDS_COLLECTION_EXISTS;
                    break;

                case CreateCollectionOperationStatusEnum.CollectionNameSyntaxIncorrect:
                    m_message = PublisherViewModelStrings.IDS_COLLECTION_BADSYNTAX;
                    break;

                case CreateCollectionOperationStatusEnum.NotOk:
                    m_message = PublisherViewModelStrings.IDS_COLLECTION_UNKNOWN;
                    break;
            }
        }

        /// <summary>
        /// The base gets an empty message but keeps the caught exception as InnerException; the
        /// visible text comes from m_message instead.
        /// </summary>
        internal CollectionCreationException(Exception innerException) : base(string.Empty, innerException)
        {
            // The inner exception's message is inserted at the format placeholder of the resource
            // string.
            m_message = string.Format(PublisherViewModelStrings.IDS_COLLECTION_WEBEXCEPTION, innerException.Message);
        }

        public override string Message
        {
            get { return m_message; }
        }
    }

    public class PersonalAccessCreationException : Exception
    {
        protected string m_message;

        /// <summary>
        /// Only NotOk has a case; every other status leaves Message null.
        /// </summary>
        internal PersonalAccessCreationException(CreatePersonalAccessOperationStatusEnum code)
        {
            switch (code) {
                case CreatePersonalAccessOperationStatusEnum.NotOk:
                    m_message = PublisherViewModelStrings.IDS_PERSONALACCESS_UNKNOWN;
                    break;
            }
        }

        internal PersonalAccessCreationException(Exception innerException) : base(string.Empty, innerException)
        {
            m_message = string.Format(PublisherViewModelStrings.IDS_PERSONALACCESS_UNKNOWN, innerException.Message);
        }

        public override string Message
        {
            get { return m_message; }
        }
    }

    /// <summary>
    /// Same status-to-text mapping as the account case, covering four channel statuses; any other
    /// status leaves Message null.
    /// </summary>
    public class ChannelCreationException : Exception
    {
        protected string m_message;

        internal ChannelCreationException(CreateChannelOperationStatusEnum code)
        {
            switch (code) {
                case CreateChannelOperationStatusEnum.ChannelNameAlreadyInUse:
                    m_message = PublisherViewModelStrings.IDS_CHANNEL_EXISTS;
                    break;

                case CreateChannelOperationStatusEnum.ChannelNameSyntaxIncorrect:
                    m_message = PublisherViewModelStrings.IDS_CHANNEL_BADSYNTAX;
                    break;

                case CreateChannelOperationStatusEnum.NotOk:
                    m_message = PublisherViewModelStrings.IDS_CHANNEL_UNKNOWN;
                    break;

                case CreateChannelOperationStatusEnum.ChannelQuotaFromAppReached:
                    m_message = PublisherViewModelStrings.IDS_CHANNEL_APPQUOTA;
                    break;
            }
        }

        public override string Message
        {
            get { return m_message; }
        }
    }

    public class ChannelStatusException : Exception
    {
        protected string m_message;

        /// <summary>
        /// Wraps a caught exception and keeps it as InnerException, building Message from the
        /// resource format plus the inner message. The three classes below follow the same pattern
        /// for channel lists, collection lists and the personal channel.
        /// </summary>
        internal ChannelStatusException(Exception innerException) : base(string.Empty, innerException)
        {
            m_message = string.Format(PublisherViewModelStrings.IDS_CHANNELSTATUS_WEBEXCEPTION, innerException.Message);
        }

        public override string Message
        {
            get { return m_message; }
        }
    }

    public class UploadChannelListException : Exception
    {
        protected string m_message;

        internal UploadChannelListException(Exception innerException) : base(string.Empty, innerException)
        {
            m_message = string.Format(PublisherViewModelStrings.IDS_CANNOTRETRIEVE_CHANNELS, innerException.Message);
        }

        public override string Message
        {
            get { return m_message; }
        }
    }

    public class UploadCollectionListException : Exception
    {
        protected string m_message;

        internal UploadCollectionListException(Exception innerException) : base(string.Empty, innerException)
        {
            m_message = string.Format(PublisherViewModelStrings.IDS_CANNOTRETRIEVE_COLLECTIONS, innerException.Message);
        }

        public override string Message
        {
            get { return m_message; }
        }
    }

    public class PersonalChannelInfoException : Exception
    {
        protected string m_message;

        internal PersonalChannelInfoException(Exception innerException) : base(string.Empty, innerException)
        {
            m_message = string.Format(PublisherViewModelStrings.IDS_CANNOTRETRIEVE_PERSONALCHANNEL, innerException.Message);
        }

        public override string Message
        {
            get { return m_message; }
        }
    }

    /// <summary>
    /// Keeps its own busy state and last error, while the actual work and its completion are driven
    /// by the account manager's events.
    /// </summary>
    public class AccountManagerViewModel : DisposableViewModelBase, IAccountManagerViewModel
    {
        private AccountInfoViewModel m_accountInfoViewModel;
        private IAccountManager m_accountManager;
        private PersonalChannelViewModel m_personalChannelViewModel;
        private bool m_isCreatingAccount;
        private Exception m_error;

        /// <summary>
        /// Hooks the account info view model before the command binding is added. The manager comes
        /// from Guard.ArgumentNull, and its three creation events are subscribed; DisposeDerived
        /// removes exactly these.
        /// </summary>
        public AccountManagerViewModel(IAccountManager accountManager)
        {
            m_accountInfoViewModel = new AccountInfoViewModel();
            m_accountInfoViewModel.PropertyChanged += OnAccountInfoViewModelPropertyChanged;

            InitCommandBindings();

            m_accountManager = Guard.ArgumentNull("AccountManager", accountManager);
            m_accountManager.AccountCreationCompleted += OnAccountCreationCompleted;
            m_accountManager.ExternalAccountCreationCompleted += OnExternalAccountCreationCompleted;
            m_accountManager.AccountCreationFailed += OnAccountCreationFailed;
        }

        /// <summary>
        /// Unsubscribes from the account info and the manager so neither keeps this instance alive
        /// through its handlers. The personal channel view model is disposed only if the lazy
        /// getter created it.
        /// </summary>
        protected override void DisposeDerived()
        {
            LogHelper.LogVerbose(SystemUIHandler, "Disposing AccountManagerViewModel");

            m_accountInfoViewModel.PropertyChanged -= OnAccountInfoViewModelPropertyChanged;

            m_accountManager.AccountCreationCompleted -= OnAccountCreationCompleted;
            m_accountManager.AccountCreationFailed -= OnAccountCreationFailed;
            m_accountManager.ExternalAccountCreationCompleted -= OnExternalAccountCreationCompleted;

            if (m_personalChannelViewModel != null) {
                m_personalChannelViewModel.Dispose();
                m_personalChannelViewModel = null;
            }

            base.DisposeDerived();
        }

        public event AccountCreationSuccessEventHandler AccountCreated;
        public event AccountCreationFailEventHandler AccountCreationFailed;

        /// <summary>
        /// Setting an equal value, including null over null, raises no notification, so
        /// CreateAccount's reset is silent when there was no earlier error.
        /// </summary>
        public Exception Error
        {
            get { return m_error; }

            set
            {
                if (Object.Equals(m_error, value)) {
                    return;
                }

                m_error = value;
                RaisePropertyChanged("Error");
            }
        }

        /// <summary>
        /// Also raises CanCreateAccount and the command's can-execute change, because both are
        /// derived from this flag.
        /// </summary>
        public bool IsCreatingAccount
        {
            get { return m_isCreatingAccount; }

            private set
            {
                if (m_isCreatingAccount == value) {
                    return;
                }

                m_isCreatingAccount = value; 
                RaisePropertyChanged("IsCreatingAccount");
                RaisePropertyChanged("CanCreateAccount");
                RaiseCanExecuteChanged(CreateAccountCommand);
            }
        }

        /// <summary>
        /// False while a request is in flight, so the command cannot start a second creation before
        /// the manager reports back.
        /// </summary>
        public bool CanCreateAccount
        {
            get
            {
                return (AccountInfoViewModel.IsValid && !IsCreatingAccount);
            }
        }

        /// <summary>
        /// The busy flag is set before the call so the command disables at once. Error is cleared
        /// so a failure from an earlier attempt is not shown during the new one. CanCreateAccount
        /// is not checked here; the command path checks it through CreateAccount_CanExecute.
        /// </summary>
        public void CreateAccount()
        {
            IsCreatingAccount = true;
            Error = null;
            m_accountManager.CreateAccount(AccountInfoViewModel.Username,
                                           AccountInfoViewModel.Email,
                                           AccountInfoViewModel.Password,
                                           m_accountInfoViewModel.AccountOptionalInfo,
                                           m_accountInfoViewModel.ClientAppInfo);
        }

        /// <summary>
        /// Same busy and error handling as the other overload; its success arrives through
        /// ExternalAccountCreationCompleted.
        /// </summary>
        public void CreateAccount(ExternalLoginInfo externalLoginInfo)
        {
            IsCreatingAccount = true;
            Error = null;
            m_accountManager.CreateAccount(externalLoginInfo);
        }

        public ICommand CreateAccountCommand
        {
            get { return PublisherCommands.CreateAccountCommand; }
        }

        public IAccountInfoViewModel AccountInfoViewModel
        {
            get { return m_accountInfoViewModel; }
        }

        /// <summary>
        /// Created on first read from the manager's PersonalChannel at that moment and then cached,
        /// so later reads return the same instance.
        /// </summary>
        public IPersonalChannelViewModel PersonalChannelViewModel
        {
            get
            {
                if (m_personalChannelViewModel == null) {
                    m_personalChannelViewModel = new PersonalChannelViewModel(m_accountManager.PersonalChannel);
                }

                return m_personalChannelViewModel;
            }
        }

        /// <summary>
        /// Binds the shared PublisherCommands command to this instance's handlers, which is the
        /// same command the CreateAccountCommand property returns and RaiseCanExecuteChanged
        /// targets.
        /// </summary>
        private void InitCommandBindings()
        {
            AddLocalCommandBinding(PublisherCommands.CreateAccountCommand,
                                    CreateAccount_Execute,
                                    CreateAccount_CanExecute);
        }

        private void CreateAccount_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            CreateAccount();
        }
        
        private void CreateAccount_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanCreateAccount;
        }

        /// <summary>
        /// With an exception, that exception is logged, raised and stored as is, and creationStatus
        /// is ignored. Without one, the status is turned into an AccountCreationException first.
        /// </summary>
        private void OnAccountCreationFailed(object sender,CreateAccountOperationStatusEnum creationStatus, Exception exception)
        {
            if (exception != null) {
                LogHelper.LogException(SystemUIHandler,
                                        "AccountManagerViewModel. Failed to create acount",
                                        exception);

                if (AccountCreationFailed != null) {
                    AccountCreationFailed(this, exception);
                }

                Error = exception;
            }
            else {
                // For example UsernameAlreadyInUse with a null exception gives an exception whose
                // Message is IDS_ACCOUNT_USERNAME_EXISTS.
                AccountCreationException publisherException =
                    new AccountCreationException(creationStatus);

                LogHelper.LogException(SystemUIHandler,
                                        "AccountManagerViewModel. Failed to create account",
                                        publisherException);
                if (AccountCreationFailed != null) {
                    AccountCreationFailed(this, publisherException);
                }

                Error = publisherException;
            }
            // Cleared last, so AccountCreationFailed subscribers still see IsCreatingAccount true
            // and CanCreateAccount false while they run.
            IsCreatingAccount = false;
        }

        /// <summary>
        /// Forwards the user name and automatic login id from the result. Error is left as
        /// CreateAccount cleared it, and the busy flag is reset after subscribers run.
        /// </summary>
        private void OnAccountCreationCompleted(object sender, CreateAccountResult accountCreationResult)
        {
            LogHelper.LogVerbose(SystemUIHandler,
                                 "AccountManagerViewModel. Account successfully created");

            if (AccountCreated != null) {
                AccountCreated(this, new AccountCreationSuccessEventArgs(accountCreationResult.UserName,accountCreationResult.AutomaticLoginId));
            }

            IsCreatingAccount = false;
        }

        /// <summary>
        /// Same as the standard completion but reads the fields from the security token result
        /// produced by the external login path.
        /// </summary>
        private void OnExternalAccountCreationCompleted(object sender, CreateSecurityTokenResult result)
        {
            LogHelper.LogVerbose(SystemUIHandler,
                                 "AccountManagerViewModel. Account successfully created");

            if (AccountCreated != null) {
                AccountCreated(this, new AccountCreationSuccessEventArgs(result.UserName, result.AutomaticLoginId));
            }

            IsCreatingAccount = false;
        }

        /// <summary>
        /// Reacts only to IsValid, the one account info property CanCreateAccount reads, and
        /// refreshes the command's enabled state with it.
        /// </summary>
        private void OnAccountInfoViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "IsValid")) {
                RaisePropertyChanged("CanCreateAccount");
                RaiseCanExecuteChanged(CreateAccountCommand);
            }
        }
    }
}
