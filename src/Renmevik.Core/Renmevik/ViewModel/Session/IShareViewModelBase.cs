/*
 * Sharing contract: five actions each come as a command, a method, a Can* flag and an Is* state
 * flag, with CanShare and IsSharing as overall counterparts.
 */
using System.Windows.Input;

namespace Renmevik.ViewModel.Session
{
    /// <summary>
    /// Unlike its sibling contracts it does not extend INotifyPropertyChanged.
    /// </summary>
    public interface IShareViewModelBase
    {
        // Actions
		
        ICommand CopyLinkCodeCommand { get; }
        ICommand SendMailCommand { get; }
        ICommand ShareViaTwitterCommand { get; }
        ICommand ShareViaFacebookCommand { get; }
        ICommand SendMessageCommand { get; }

        void CopyLinkCode();
        void SendMail();
        void ShareViaTwitter();
        void ShareViaFacebook();
        void SendMessage();
		
		// Action State

        bool CanShare { get; }
        bool CanCopyLinkCode { get; }
        bool CanSendMail { get; }
        bool CanShareViaTwitter { get; }
        bool CanShareViaFacebook { get; }
        bool CanSendMessage { get; }
		
		// State
		
		bool IsSharing { get; }

		bool IsCopyingLinkCode { get; }
        bool IsSendingMail { get; }
        bool IsSharingViaFacebook { get; }
        bool IsSharingViaTwitter { get; }
        bool IsSendingMessage { get; }
	}
}
