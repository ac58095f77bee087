using System;
using System.ComponentModel;
using System.Windows.Input;

using Renmevik.Model.Session;
using Renmevik.Windows.Input;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.ViewModel.Session
{
    /// <summary>
    /// Combines activation with sign-in state, property notification, disposal and command bindings
    /// for one screen.
    /// </summary>
    public interface ISignInViewModel : IActivationViewModel, INotifyPropertyChanged, IDisposable, ICommandBinding
    {
        ISessionContext SessionContext { get; }

        bool IsUserLoggedIn { get; }
        bool IsSignedInAnonymously { get; }
        bool IsRetrievingToken { get; }
        bool IsLicenseValid { get; }

        /// <summary>
        /// Gets or sets the user login name.
        /// </summary>
        string Username { get; set; }

        /// <summary>
        /// Gets or sets the user password.
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// (Mobile) Gets or sets the request unique identifier
        /// </summary>
        string AutomaticLoginId { get; set; }	

        /// <summary>
        ///  Gets or sets the personal channel ID of the user
        /// </summary>
        long PersonalChannelId { get; set; }            
        
        /// <summary>
        /// (Mobile) Gets or sets the calling client application information
        /// </summary>
        ClientAppInfo ClientAppInfo { get; set; }

        /// <summary>
        /// The account of the signed-in user, which the implementation persists into the login
        /// settings.
        /// </summary>
        int AccountId { get; set; }

        /// <summary>
        /// Gets or sets the persistent login settings.
        /// </summary>
        ILoginSettings LoginSettings { get; set; }

        /// <summary>
        /// Contains a message that will be displayed above the login page
        /// </summary>
        string TopMessage { get; set; }

        /// <summary>
        /// Contains a message that will be displayed between the ForgotLogin and the Register label
        /// </summary>
        string BottomMessage { get; set; }

        bool HasTopMessage { get; }
        bool HasBottomMessage { get; }

        /// <summary>
        /// Address shown for recovering a forgotten login.
        /// </summary>
        string ForgotLoginUrl { get; }

        bool ShowRenmevikTVLink { get; set; }

        bool HasCancel { get; set; }

        /// <summary>
        /// Open and Close switch this flag and return false when it already has the requested
        /// value.
        /// </summary>
        bool IsVisible { get; set; }

        /// <summary>
        /// Gets whether login failed because of wrong user/pwd.
        /// </summary>
        bool HasLoginFailed { get; }

        /// <summary>
        /// Gets the Email address.
        /// </summary>
        string Email { get; }

        string AvatarUrl { get; }

        /// <summary>
        /// Enabled only with a user name, a password, no request in flight and no logged-in user.
        /// </summary>
        ICommand TrySignInCommand { get; }

        ICommand CancelSignInCommand { get; }

        ICommand SignOutCommand { get; }

        /// <summary>
        /// Shows the screen; returns false if it was already visible.
        /// </summary>
        bool Open();

        bool Close();

        /// <summary>
        /// Tries to signin to dcp system with the provided credentials
        /// </summary>
        void TrySignIn();

        /// <summary>
        /// Cancels the signin request to the DCP system
        /// </summary>
        void CancelSignIn();

        /// <summary>
        /// Starts logout through the session manager; completion is reported by its events, not by
        /// this call.
        /// </summary>
        void SignOut();

        /// <summary>
        /// Requires a non-empty access id and a logged-in user; otherwise nothing happens.
        /// </summary>
        void TryUpgradingSecurityToken(Guid accessId, long collectionId);

        void TryExternalSignIn(ExternalLoginInfo externalLoginInfo);

        /// <summary>
        /// Does nothing unless an automatic login id is set.
        /// </summary>
        void TryAutomaticSignIn();
    }
}
