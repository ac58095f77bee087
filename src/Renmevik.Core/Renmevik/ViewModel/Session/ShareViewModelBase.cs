/*
 * Gives sharing view models a common frame: six commands from PresenterCommands are bound at
 * construction to handlers that call public methods such as SendMail, and each method checks a
 * Can* property before calling a protected *Imp method. Each Can* is CanShare combined with a
 * Has*Support flag; here every support flag is false and every *Imp throws, so a subclass must
 * override a flag and its *Imp to enable an action, and must supply CanShare. Is* flags record
 * running actions, and IsSharing reports whether any is set.
 */
using System;
using System.Windows.Input;
namespace Renmevik.ViewModel.Session
{
    public abstract class ShareViewModelBase : Renmevik.ViewModel.ViewModelBase, Renmevik.ViewModel.Session.IShareViewModelBase
	{
		
		/// <summary>
		/// Binding happens in the base constructor, before any subclass constructor body runs; it
		/// only reads the command properties, and the handlers consult Can* later, when a command
		/// is queried.
		/// </summary>
		public ShareViewModelBase()
        {
            InitCommandBindings();
        }

        #region Public commands

        /// <summary>
        /// The command objects come from PresenterCommands; this class only attaches local handlers
        /// to them. CanShareViaMySpace has no matching command, method or *Imp here.
        /// </summary>
        public ICommand OpenLinkCodeCommand
        {
            get { return PresenterCommands.OpenLinkCodeCommand; }
        }

        public ICommand CopyLinkCodeCommand
        {
            get { return PresenterCommands.CopyLinkCodeCommand; }
        }

        public ICommand SendMailCommand
        {
            get { return PresenterCommands.SendMailCommand; }
        }
        
        public ICommand ShareViaTwitterCommand
        {
            get { return PresenterCommands.ShareViaTwitterCommand; }
        }
        
        public ICommand ShareViaFacebookCommand
        {
            get { return PresenterCommands.ShareViaFacebookCommand; }
        }
        
        public ICommand SendMessageCommand
        {
            get { return PresenterCommands.SendMessageCommand; }
        }

        #endregion
        
        #region Commands implementation
        
        public void OpenLinkCode()
        {
            // The guard throws only for the two causes it can name: CanShare false, or support
            // missing. If an override makes CanOpenLinkCode false for another reason while both
            // hold, the call still reaches OpenLinkCodeImp; the other five methods follow the same
            // pattern.
            if (!CanOpenLinkCode)
            {
                // CanShare is tested first, so when sharing is unavailable and support is also
                // missing, this state message is the one thrown.
                if(!CanShare)
                {
                    throw new InvalidOperationException("Cannot OpenLinkCode in current state");
                }
                else if (!HasOpenLinkSupport)
                {
                    throw new InvalidOperationException("Has no support for OpenLinkCode");
                }
            }
            // Reached when CanOpenLinkCode is true or in the fall-through case above; the default
            // implementation throws NotImplementedException.
            OpenLinkCodeImp();
        }

        public void CopyLinkCode()
        {
            if (!CanCopyLinkCode)
            {
                if(!CanShare)
                {
                    throw new InvalidOperationException("Cannot CopyLinkCode in current state");
                }
                else if (!HasCopyLinkSupport)
                {
                    throw new InvalidOperationException("Has no support for CopyLinkCode");
                }
            }
            CopyLinkCodeImp();
        }
        
        public void SendMail()
        {
            if (!CanSendMail)
            {
                if(!CanShare)
                {
                    throw new InvalidOperationException("Cannot SendMail in current state");
                }
                else if (!HasSendMailSupport)
                {
                    throw new InvalidOperationException("Has no support for SendMail");
                }
            }
            SendMailImp();
        }
        
        public void ShareViaTwitter()
        {
            if (!CanShareViaTwitter)
            {
                if(!CanShare)
                {
                    throw new InvalidOperationException("Cannot ShareViaTwitter in current state");
                }
                else if (!HasShareOnTwitterSupport)
                {
                    throw new InvalidOperationException("Has no support for ShareViaTwitter");
                }
            }
            ShareViaTwitterImp();
        }
        
        public void ShareViaFacebook()
        {
            if (!CanShareViaFacebook)
            {
                if(!CanShare)
                {
                    throw new InvalidOperationException("Cannot ShareViaFacebook in current state");
                }
                else if (!HasShareOnFacebookSupport)
                {
                    throw new InvalidOperationException("Has no support for ShareViaFacebook");
                }
            }
            ShareViaFacebookImp();
        }
        
        /// <summary>
        /// The only virtual action method, so a subclass can replace the whole SendMessage flow,
        /// guard included.
        /// </summary>
        public virtual void SendMessage()
        {
            if (!CanSendMessage)
            {
                if(!CanShare)
                {
                    throw new InvalidOperationException("Cannot SendMessage in current state");
                }
                else if (!HasSendMessageSupport)
                {
                    throw new InvalidOperationException("Implementation has no support for SendMessage");
                }
            }
            SendMessageImp();
        }
        
        #endregion
        
        #region Command can execute properties
        
        /// <summary>
        /// Evaluated on every CanExecute query, so changes in CanShare or support take effect the
        /// next time command state is requeried.
        /// </summary>
        public virtual bool CanOpenLinkCode {get {return CanShare && HasOpenLinkSupport;}}
        public virtual bool CanCopyLinkCode {get {return CanShare && HasCopyLinkSupport;}}
        public virtual bool CanSendMail {get {return CanShare && HasSendMailSupport;}}
        public virtual bool CanShareViaTwitter {get {return CanShare && HasShareOnTwitterSupport;}}
        public virtual bool CanShareViaFacebook {get {return CanShare && HasShareOnFacebookSupport;}}
        public virtual bool CanShareViaMySpace {get {return CanShare && HasShareOnMySpaceSupport;}}
        public virtual bool CanSendMessage {get {return CanShare && HasSendMessageSupport;}}
        
        #endregion

        #region Sharing status properties

        /// <summary>
        /// Has no field of its own; each Is* setter also raises IsSharing, which is how bindings to
        /// this aggregate learn of changes.
        /// </summary>
        public virtual bool IsSharing
        {
            get
            {
                return (IsSendingMail
                    || IsSharingViaFacebook
                    || IsSharingViaTwitter
                    || IsSharingViaMySpace
                    || IsSendingMessage
                    || IsCopyingLinkCode);
            }
        }
        
        public virtual bool IsCopyingLinkCode
        {
            get
            {
                return m_isCopyingLinkCode;
            }
            set
            {
                // An equal value returns early and fires no notifications; otherwise the field is
                // written before both notifications, so handlers read the new state.
                if (value == m_isCopyingLinkCode) return;
                m_isCopyingLinkCode = value;
                RaisePropertyChanged("IsCopyingLinkCode");
                RaisePropertyChanged("IsSharing");
            }
        }

        public virtual bool IsSendingMail
        {
            get
            {
                return m_isSendingMail;
            }
            set
            {
                if (value == m_isSendingMail) return;
                m_isSendingMail = value;
                RaisePropertyChanged("IsSendingMail");
                RaisePropertyChanged("IsSharing");
            }
        }
        public virtual bool IsSharingViaFacebook
        {
            get
            {
                return m_isSharingViaFacebook;
            }
            set
            {
                if(value == m_isSharingViaFacebook) return;
                m_isSharingViaFacebook = value;
                RaisePropertyChanged("IsSharingViaFacebook");
                RaisePropertyChanged("IsSharing");
            }
        }
        public virtual bool IsSharingViaTwitter
        {
            get
            {
                return m_isSharingViaTwitter;
            }
            set
            {
                if(value == m_isSharingViaTwitter) return;
                m_isSharingViaTwitter = value;
                RaisePropertyChanged("IsSharingViaTwitter");
                RaisePropertyChanged("IsSharing");
            }
        }
        public virtual bool IsSharingViaMySpace
        {
            get
            {
                return m_isSharingViaMySpace;
            }
            set
            {
                if(value == m_isSharingViaMySpace) return;
                m_isSharingViaMySpace = value;
                RaisePropertyChanged("IsSharingViaMySpace");
                RaisePropertyChanged("IsSharing");
            }
        }
        public virtual bool IsSendingMessage
        {
            get
            {
                return m_isSendingMessage;
            }
            set
            {
                if(value == m_isSendingMessage) return;
                m_isSendingMessage = value;
                RaisePropertyChanged("IsSendingMessage");
                RaisePropertyChanged("IsSharing");
            }
        }
        
        #endregion

        #region Privates

        /// <summary>
        /// Protected so subclasses can write them, but a direct write skips the setters and raises
        /// neither the flag's own notification nor IsSharing.
        /// </summary>
        protected bool m_isSharingViaFacebook;
        protected bool m_isSharingViaTwitter;
        protected bool m_isSharingViaMySpace;
        protected bool m_isSendingMessage;
        protected bool m_isSendingMail;
        protected bool m_isCopyingLinkCode;

        #endregion

        #region Support properties

        /// <summary>
        /// All default to false, so with no overrides every Can* is false and every command is
        /// disabled; calling an action method directly then throws the state or support message.
        /// </summary>
        protected virtual bool HasOpenLinkSupport { get { return false; } }
        protected virtual bool HasCopyLinkSupport { get { return false; } }
        protected virtual bool HasSendMailSupport { get { return false; } }
        protected virtual bool HasShareOnTwitterSupport { get { return false; } }
        protected virtual bool HasShareOnFacebookSupport { get { return false; } }
        protected virtual bool HasShareOnMySpaceSupport { get { return false; } }
        protected virtual bool HasSendMessageSupport { get { return false; } }

        #endregion

        /// <summary>
        /// Every Can* property and every action guard depends on this; a false value disables all
        /// six commands regardless of support flags.
        /// </summary>
        public abstract bool CanShare{get;}

        #region Command Implementation (should be overriden)

        protected virtual void OpenLinkCodeImp()
        {
            // Called from OpenLinkCode after its guard, so an override need not repeat the
            // CanShare and support checks.
            throw new NotImplementedException("OpenLinkCodeImp");
        }

        protected virtual void CopyLinkCodeImp()
        {
            throw new NotImplementedException("CopyLinkCodeImp");
        }

        protected virtual void SendMailImp()
        {
            throw new NotImplementedException("SendMailImp");
        }

        protected virtual void ShareViaTwitterImp()
        {
            throw new NotImplementedException("ShareViaTwitterImp");
        }

        protected virtual void ShareViaFacebookImp()
        {
            throw new NotImplementedException("ShareViaFacebookImp");
        }

        protected virtual void SendMessageImp()
        {
            throw new NotImplementedException("SendMessageImp");
        }

        #endregion

        #region Command handling
        
        /// <summary>
        /// Each command gets an execute handler that calls the public action method and a
        /// can-execute handler that reports the matching Can* property; AddLocalCommandBinding is
        /// inherited from the base view model.
        /// </summary>
        private void InitCommandBindings()
        {
            AddLocalCommandBinding(OpenLinkCodeCommand, OpenLinkCode_Execute, OpenLinkCode_CanExecute);
            AddLocalCommandBinding(CopyLinkCodeCommand, CopyLinkCode_Execute, CopyLinkCode_CanExecute);
            AddLocalCommandBinding(SendMailCommand, SendMail_Execute, SendMail_CanExecute);
            AddLocalCommandBinding(ShareViaTwitterCommand, ShareViaTwitter_Execute, ShareViaTwitter_CanExecute);
            AddLocalCommandBinding(ShareViaFacebookCommand, ShareViaFacebook_Execute, ShareViaFacebook_CanExecute);
            AddLocalCommandBinding(SendMessageCommand, SendMessage_Execute, SendMessage_CanExecute);
        }

        private void OpenLinkCode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Calls the guarded public method, so an exception from the guard or from
            // OpenLinkCodeImp propagates out of the command execution.
            OpenLinkCode();
        }
        
        private void OpenLinkCode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Reports the same condition the guard checks, so a bound control is disabled whenever
            // the guard would throw or fall through.
            e.CanExecute = CanOpenLinkCode;
        }

        private void CopyLinkCode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            CopyLinkCode();
        }
        
        private void CopyLinkCode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanCopyLinkCode;
        }
        
        private void ShareViaTwitter_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ShareViaTwitter();
        }
        
        private void ShareViaTwitter_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanShareViaTwitter;
        }
        
        private void ShareViaFacebook_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ShareViaFacebook();
        }
        
        private void ShareViaFacebook_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanShareViaFacebook;
        }
        
        private void SendMail_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            SendMail();
        }
        
        private void SendMail_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSendMail;
        }
        
        private void SendMessage_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // SendMessage is virtual, so an overriding subclass's version runs here.
            SendMessage();
        }
        
        private void SendMessage_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSendMessage;
        }
        #endregion
	}
}
