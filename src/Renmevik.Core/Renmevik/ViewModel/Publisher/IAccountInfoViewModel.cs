using System.ComponentModel;

using Renmevik.Common;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.ViewModel.Publisher
{
    /// <summary>
    /// The sign-up form: what the user typed, its confirmations, and whether it may be sent.
    /// </summary>
    public interface IAccountInfoViewModel : INotifyPropertyChanged
    {
        string Username { get; set; }
        string Email { get; set; }
        string ConfirmEmail { get; set; }
        string Password { get; set; }
        string ConfirmPassword { get; set; }
        bool AgreeToTerms { get; set; }
        ClientAppInfo ClientAppInfo { get; set; }
        string TermsAndConditionsUrl { get; }

        ISyntaxValidator EmailValidator { get; }
        ISyntaxValidator PasswordValidator { get; }

        /// <summary>
        /// True when the email and password pass their validators, match their confirmations and
        /// the terms are agreed to.
        /// </summary>
        bool IsValid { get; }
    }
}
