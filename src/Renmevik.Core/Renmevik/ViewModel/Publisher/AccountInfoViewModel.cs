/*
 * Holds the sign-up fields and keeps one IsValid flag current. Each field setter ignores an
 * unchanged value, stores the new one and raises its own change. Every setter but Username's then
 * runs Evaluate, which recomputes the flag from all fields and both validators. The email and
 * password validators are built once in the constructor and exposed read-only through
 * EmailValidator and PasswordValidator.
 */
using System.ComponentModel;

using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.ViewModel.Publisher.Resources;

namespace Renmevik.ViewModel.Publisher
{
    /// <summary>
    /// The sign-up form of AccountManagerViewModel. The email and the password are checked by
    /// their validators as they are typed; IsValid is raised whenever it flips.
    /// </summary>
    public class AccountInfoViewModel : BindableObject, IAccountInfoViewModel
    {
        private string m_username;
        private string m_email;
        private string m_confirmEmail;
        private string m_password;
        private string m_confirmPassword;
        private bool m_agreeToTerms;
        /// <summary>
        /// Starts false, so IsValid reads false and raises nothing until Evaluate first finds every
        /// condition met.
        /// </summary>
        private bool m_isValid;
        private SyntaxValidator m_emailValidator;
        private SyntaxValidator m_passwordValidator;

        /// <summary>
        /// Gives each validator a single rule and creates a fresh AccountOptionalInfo; no field is
        /// set yet, so the form starts invalid.
        /// </summary>
        public AccountInfoViewModel()
        {
            m_emailValidator = new SyntaxValidator();
            m_emailValidator.AddRule(new SyntaxRule(SyntaxRule.EMAIL_PATTERN_NAMEATSUBDOMAINDOTDOMAIN, PublisherViewModelStrings.IDS_ACCOUNT_EMAILBADSYNTAX));
            m_passwordValidator = new SyntaxValidator();
            m_passwordValidator.AddRule(new SyntaxRule(SyntaxRule.MINLENGTH_6, PublisherViewModelStrings.IDS_ACCOUNT_PWDBADSYNTAX));
            AccountOptionalInfo = new CreateAccountOptionalInfo();
        }

        /// <summary>
        /// Username takes part in no check: it feeds no validator and does not call Evaluate.
        /// </summary>
        public string Username
        {
            get { return m_username; }
            set
            {
                if (m_username == value)
                    return;
                m_username = value;
                RaisePropertyChanged("Username");
            }
        }

        public string Email
        {
            get { return m_email; }
            set
            {
                // An unchanged value returns early, so re-entering the same text raises nothing
                // and skips Evaluate.
                if (m_email == value)
                    return;
                m_email = value;
                // The validator's Input is set before Evaluate so that Evaluate reads the
                // validator's IsValid for the text just stored, not the previous text.
                m_emailValidator.Input = value;
                RaisePropertyChanged("Email");
                Evaluate();
            }
        }

        public string ConfirmEmail
        {
            get { return m_confirmEmail; }
            set
            {
                if (m_confirmEmail == value)
                    return;
                m_confirmEmail = value;
                // The confirmation has no validator of its own; it counts only through the exact
                // match in Evaluate.
                RaisePropertyChanged("ConfirmEmail");
                Evaluate();
            }
        }

        public string Password
        {
            get { return m_password; }
            set
            {
                if (m_password == value)
                    return;
                m_password = value;
                // Same order as Email: validator input first, then the change and Evaluate.
                m_passwordValidator.Input = value;
                RaisePropertyChanged("Password");
                Evaluate();
            }
        }

        public string ConfirmPassword
        {
            get { return m_confirmPassword; }
            set
            {
                if (m_confirmPassword == value)
                    return;
                m_confirmPassword = value;
                RaisePropertyChanged("ConfirmPassword");
                Evaluate();
            }
        }

        public bool AgreeToTerms
        {
            get { return m_agreeToTerms; }
            set
            {
                if (m_agreeToTerms == value)
                    return;
                m_agreeToTerms = value;
                RaisePropertyChanged("AgreeToTerms");
                // Unticking the box turns IsValid false even when every text field is correct.
                Evaluate();
            }
        }

        /// <summary>
        /// ClientAppInfo, AccountOptionalInfo and TermsAndConditionsUrl are plain auto-properties:
        /// setting them raises no change and does not affect IsValid.
        /// </summary>
        public ClientAppInfo ClientAppInfo { get; set; }

        public CreateAccountOptionalInfo AccountOptionalInfo { get; set; }

        public string TermsAndConditionsUrl { get; set; }

        public ISyntaxValidator EmailValidator
        {
            get { return m_emailValidator; }
        }

        public ISyntaxValidator PasswordValidator
        {
            get { return m_passwordValidator; }
        }

        public bool IsValid
        {
            get { return m_isValid; }
        }

        private void Evaluate()
        {
            var isValid = !string.IsNullOrEmpty(m_email) && m_emailValidator.IsValid && m_email == m_confirmEmail
                && !string.IsNullOrEmpty(m_password) && m_passwordValidator.IsValid && m_password == m_confirmPassword
                && m_agreeToTerms;
            // Only a flip raises IsValid. Example: with both texts and their confirmations filled,
            // matching and passing the validators, ticking AgreeToTerms raises IsValid once as
            // true. Then changing ConfirmPassword to other text raises it once as false, and
            // further edits that keep it false raise nothing.
            if (isValid == m_isValid)
                return;
            m_isValid = isValid;
            RaisePropertyChanged("IsValid");
        }
    }
}
