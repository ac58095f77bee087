/*
 * Login session contract: credentials and avatar data are bound as properties, the login, logout,
 * automatic, external and token-upgrade actions return void and report through state flags,
 * exception properties and events, and Open and Close return bool. LoginChanged passes listeners
 * the new security token.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;
using Renmevik.ViewModel;
using Renmevik.Windows.Input;

namespace Renmevik.ViewModel.Session
{
	public interface ILoginViewModel : IDisposable, INotifyPropertyChanged, ICommandBinding
	{
		// Actions
		
		ICommand TryLoginCommand { get; }
		ICommand CancelLoginCommand { get; }
		ICommand LogoutCommand { get; }

		// Properties
		
		string UserName { get; set; }
		string Password { get; set; }
		/// <summary>
		/// Email and the avatar values are read-only, unlike UserName and Password.
		/// </summary>
		string Email { get; }
		bool HasDefaultAvatar { get; }
		string AvatarInitial { get; }
		string AvatarBgdColor { get; }
        string AvatarUrl { get; }
		string AutomaticLoginId { get; set; }
		int AccountId { get; set; }
		ClientAppInfo ClientAppInfo { get; set; }
		string TopMessage { get; set; }
		string BottomMessage { get; set; }
		/// <summary>
		/// HasTopMessage and HasBottomMessage are read-only companions of the settable message
		/// strings.
		/// </summary>
		bool HasTopMessage { get; }
		bool HasBottomMessage { get; }
		bool StaySignedIn { get; set; }
		string ForgotLoginUrl { get; }

		bool ShowRenmevikTVLink { get; set; }
		bool HasCancel { get; set; }
		bool HasRememberLogin { get; set; }

		bool MustRememberLogin { get; set; }
		bool IsVisible { get; set; }

		// Login retrieval state
		bool IsRetrievingToken { get; }
		bool HasLoginFailed { get; }
		Exception LoginFailedException { get;}
		bool HasLogoutFailed { get; }
		Exception LogoutFailedException { get;}

		/// <summary>
		/// Marked Obsolete without the error flag, so callers still build; the attribute points
		/// readers to LoginResponse.
		/// </summary>
		[Obsolete("Replaced by LoginResponse")]
		CreateSecurityTokenOperationStatusEnum OperationStatus { get; }
		
		CreateSecurityTokenResult LoginResponse { get; }

		// upgrade security token state

		bool UpgradeSecurityTokenHasFailed { get; }
		/// <summary>
		/// Upgrade failures are read from this flag and exception pair; success has its own event
		/// instead of a state property.
		/// </summary>
		Exception UpgradeSecurityTokenFailedException { get;}
		
		// Button enabled/disabled states

		bool CanLogout { get; }
		bool CanTryLogin { get; }
		bool CanCancelLogin { get; }
		
		// State
		
		bool IsUserLoggedIn { get; }
		bool IsAnonymouslyLoggedIn { get; }

		ILoginSettings LoginSettings { get; set; }

		ISessionContext SessionContext { get; }

		// Management

		bool Open();
		bool Close();

		// Login / Logout

		void TryLogin();
		void CancelLogin();
		void Logout();

		// Upgrade anonymous security token

		void TryUpgradingSecurityToken(Guid accessId, long collectionId);

		// External login

		void TryExternalLogin(ExternalLoginInfo externalLoginInfo);

		// Automatic login
		
		void TryAutomaticLogin();
		
		// Events
		event LoginEventHandler LoginChanged;
		
		event EventHandler UpgradeSecurityTokenSuccess;
	}

	/// <summary>
	/// Handlers receive the sender and the new token string.
	/// </summary>
	public delegate void LoginEventHandler(object sender, string newSecurityToken);
}
