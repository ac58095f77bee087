/*
 * Implements the sign-in form as a dialog fragment bound to an ILoginViewModel that the
 * application's ISignInActivityCallback supplies. OnCreateView inflates a small-or-large layout
 * and sets texts and visibility. OnResume fetches the view model and attaches click and key
 * handlers; OnPause detaches them and drops the view model, so each resume starts a fresh binding.
 * Clicks either drive the view model directly (sign in, sign out, logout on cancel) or raise
 * events for the host activity. View-model changes flow back through
 * OnLoginViewModelPropertyChanged and ViewModelToView to the buttons, fields, progress bar and a
 * failure alert.
 */
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using System;
using System.ComponentModel;

namespace Renmevik.MonoDroidControl.Fragments
{
    using Android.Content.Res;
    using Common;
    using MonoX;
    using Control.Presenter;
    using Resources;
    using ViewModel.Session;
    using AlertDialog                   = AndroidX.AppCompat.App.AlertDialog;
    using DialogFragment                = AndroidX.AppCompat.App.AppCompatDialogFragment;

    /// <summary>
    /// DialogFragment is the AppCompat dialog fragment through the using alias, so OnCreateDialog
    /// builds an AndroidX AlertDialog.
    /// </summary>
    public class LoginDialogFragment : DialogFragment
    {
        #region Properties

        /// <summary>
        /// Moves both the PropertyChanged and TryLoginCommand.CanExecuteChanged subscriptions to
        /// the new instance, then queues ViewModelToView on the dispatcher. The queued refresh also
        /// runs after assigning null; it then finds no view model and changes nothing.
        /// </summary>
        public ILoginViewModel LoginViewModel
        {
            get { return m_loginViewModel; }
            set
            {
                if (m_loginViewModel != null)
                {
                    m_loginViewModel.PropertyChanged -= OnLoginViewModelPropertyChanged;
                    m_loginViewModel.TryLoginCommand.CanExecuteChanged -= TryLoginCommandCanExecuteChanged;
                }
                m_loginViewModel = value;
                if (m_loginViewModel != null)
                {
                    m_loginViewModel.PropertyChanged += OnLoginViewModelPropertyChanged;
                    m_loginViewModel.TryLoginCommand.CanExecuteChanged += TryLoginCommandCanExecuteChanged;
                }

                // Dispatch the ViewModel to View update because the Properties Setter is in the UI thread.
                ExtendedDispatcher.Dispatcher.BeginInvoke((Action)
                    (() => {
                            // Update ViewModel to View.
                            ViewModelToView();
                        }));
            }
        }
        #endregion


        #region Events
        // Events raised by this control.
        public event EventHandler LoginDialogFragmentViewCreated;
        /// <summary>
        /// Raised for the host activity. It swaps fragments on SignUpClicked, returns to the main
        /// activity on CancelSignInClicked and starts Facebook sign-in on FacebookLoginClicked.
        /// With no subscriber, the click is ignored.
        /// </summary>
        public event EventHandler SignUpClicked;
        public event EventHandler CancelSignInClicked;
        public event EventHandler FacebookLoginClicked;
        #endregion


        #region Methods

        /// <summary>
        /// Builds an alert dialog with the sign-in title and the normal-size layout. It is not
        /// cancelable, so neither the back key nor a tap outside dismisses it.
        /// </summary>
        public override Android.App.Dialog OnCreateDialog (Android.OS.Bundle savedInstanceState)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder (this.Activity);

            // Get the layout inflater
            Android.Views.LayoutInflater inflater = this.Activity.LayoutInflater;

            builder.SetTitle (MonoDroidStrings.IDS_SIGN_IN);

            // Inflate and set the layout for the dialog
            // Pass null as the parent view because its going in the dialog layout
            builder.SetView (inflater.Inflate (Resource.Layout.sign_in_fragment_normal, null));

            AlertDialog result = builder.Create();
            result.SetCancelable(false);
            result.SetCanceledOnTouchOutside(false);

            return result;
        }

        public override View OnCreateView (Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // Small and normal screens get the normal layout, larger ones the large layout. Every
            // view lookup below is null-checked, so a layout that lacks a view just skips its
            // setup.
            int screenLayout = Renmevik.MonoX.ScreenLayout.IsSmallOrNormal (Resources) ?
                Resource.Layout.sign_in_fragment_normal
                : Resource.Layout.sign_in_fragment_large;

            View result = inflater.Inflate (screenLayout, container, false);
            if (result != null)
            {
                // Cast once to read the SignUpAllowed and FacebookSignInAllowed flags; it throws
                // if the application does not implement ISignInActivityCallback.
                ISignInActivityCallback signInActivityCallback = (ISignInActivityCallback) Activity.Application;

                // FORGOT LOGIN Link.
                m_forgotLoginLink = result.FindViewById<TextView>(Resource.Id.ForgotLoginLinkTextView);
                if (m_forgotLoginLink != null)
                {
                    // LinkMovementMethod lets link spans inside the text respond to taps.
                    m_forgotLoginLink.MovementMethod = global::Android.Text.Method.LinkMovementMethod.Instance;
                    m_forgotLoginLink.Text = MonoDroidStrings.IDS_LOGIN_PROBLEM;
                    m_forgotLoginLink.PaintFlags = m_forgotLoginLink.PaintFlags;
                }

                // Create An Account Link TextView.
                m_createAccountLink = result.FindViewById<TextView>(Resource.Id.CreateAccountTextView);
                if (m_createAccountLink != null)
                {
                    m_createAccountLink.MovementMethod = global::Android.Text.Method.LinkMovementMethod.Instance;
                    m_createAccountLink.Text = MonoDroidStrings.IDS_SIGNUP_BUTTON;
                    m_createAccountLink.PaintFlags = m_forgotLoginLink.PaintFlags;
                    // Gone removes the sign-up link from the layout when sign-up is not allowed,
                    // so no empty space is left.
                    m_createAccountLink.Visibility = signInActivityCallback.SignUpAllowed ? ViewStates.Visible : ViewStates.Gone;
                }

                // SIGN UP Button.
                m_signUpButton = result.FindViewById<Button>(Resource.Id.SignUpButton);
                if (m_signUpButton != null)
                {
                    m_signUpButton.Text = MonoDroidStrings.IDS_SIGNUP_BUTTON;
                }

                // SIGN IN Button.
                m_signInButton = result.FindViewById<Button>(Resource.Id.SignInButton);
                if (m_signInButton != null)
                {
                    m_signInButton.Text = MonoDroidStrings.IDS_SIGN_IN;
                }

                // FACEBOOK SIGN IN Button.
                m_facebookSignInButton = result.FindViewById<Button> (Resource.Id.FacebookSignInButton);
                if (m_facebookSignInButton != null)
                {
                    // Invisible, unlike the Gone used for the sign-up views, keeps the Facebook
                    // button's space, so the layout does not shift when it is hidden. The
                    // separator below follows the same flag.
                    m_facebookSignInButton.Visibility = signInActivityCallback.FacebookSignInAllowed ? ViewStates.Visible : ViewStates.Invisible;
                }
                LinearLayout fbSeparatorSection = result.FindViewById<LinearLayout>(Resource.Id.FBSeparatorSection);
                if (fbSeparatorSection != null)
                {
                    fbSeparatorSection.Visibility = signInActivityCallback.FacebookSignInAllowed ? ViewStates.Visible : ViewStates.Invisible;
                }

                // USERNAME EditText Hint.
                m_usernameEditText = result.FindViewById<EditText>(Resource.Id.UsernameEditText);
                if (m_usernameEditText != null)
                {
                    m_usernameEditText.Hint = MonoDroidStrings.IDS_DEFAULT_EMAIL;
                }

                // PASSWORD EditText Hint.
                m_passwordEditText = result.FindViewById<EditText>(Resource.Id.PasswordEditText);
                if (m_passwordEditText != null)
                {
                    m_passwordEditText.Hint = MonoDroidStrings.IDS_PASSWORD;
                }

                // SIGN IN ProgressBar.
                m_signInProgressBar = result.FindViewById<ProgressBar>(Resource.Id.SignInProgressBar);

                // CANCEL Sign in section.
                m_cancelSignInSection = result.FindViewById<LinearLayout>(Resource.Id.CancelSignInButtonLinearLayout);

                // CANCEL SIGN IN Button.
                m_cancelSignInButton = result.FindViewById<Button>(Resource.Id.CancelSignInButton);
                if (m_cancelSignInButton != null)
                {
                    m_cancelSignInButton.Text = MonoDroidStrings.IDS_CANCEL;
                }

                // SIGN UP TextView.
                m_signupTextView = result.FindViewById<TextView>(Resource.Id.SignUpTextView);
                if (m_signupTextView != null)
                {
                    m_signupTextView.Text = MonoDroidStrings.IDS_NEW_TO_RENMEVIK_TV;
                    m_signupTextView.Visibility = signInActivityCallback.SignUpAllowed ? ViewStates.Visible : ViewStates.Gone;
                }

                // OR SEPARATOR TextView.
                m_separatorTextView = result.FindViewById<TextView>(Resource.Id.SeparatorTextView);
                if (m_separatorTextView != null)
                {
                    m_separatorTextView.Text = MonoDroidStrings.IDS_OR_SEPARATOR;
                }
            }

            return result;
        }
        
        /// <summary>
        /// Raised after the view hierarchy exists, so subscribers can reach the views; it is raised
        /// only when there is a subscriber.
        /// </summary>
        public override void OnViewCreated(View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Raise event.
            if (LoginDialogFragmentViewCreated != null)
            {
                LoginDialogFragmentViewCreated(this, EventArgs.Empty);
            }
        }

        public override void OnResume ()
        {
            base.OnResume ();

            Activity.Title = MonoDroidStrings.IDS_SIGN_IN;

            // OnPause clears the view model, so every resume fetches it again from the
            // application, and the setter re-subscribes and queues a view refresh.
            if (LoginViewModel == null)
            {
                // Get the LoginViewModel and expose it to external controller.
                ISignInActivityCallback signInActivityCallback = (ISignInActivityCallback) Activity.Application;
                LoginViewModel = signInActivityCallback.LoginViewModel;
            }

            // FORGOT LOGIN Link.
            if (m_forgotLoginLink != null)
            {
                // Handlers attached here are removed one for one in OnPause. A new EventHandler
                // wrapping the same method compares equal, so those removals match.
                m_forgotLoginLink.Click += new EventHandler (ForgotLoginLink_Click);
            }

            // Create An Account Link TextView.
            if (m_createAccountLink != null)
            {
                m_createAccountLink.Click += new EventHandler (SignUpButton_Click);
            }

            // SIGN UP Button.
            if (m_signUpButton != null)
            {
                m_signUpButton.Click += new EventHandler (SignUpButton_Click);
            }

            // SIGN IN Button.
            if (m_signInButton != null)
            {
                m_signInButton.Click += SignInButton_Click;
            }

            // FACEBOOK SIGN IN Button.
            if (m_facebookSignInButton != null)
            {
                m_facebookSignInButton.Click += FacebookSignInButton_Click;
            }

            // CANCEL Sign in section.
            if (m_cancelSignInSection != null)
            {
                ISignInActivityCallback signInActivityCallback = (ISignInActivityCallback)Activity.Application;
                // Unlike the other flags, the cancel section's visibility is decided on each
                // resume from CancelSignInAllowed, not at view creation.
                m_cancelSignInSection.Visibility = signInActivityCallback.CancelSignInAllowed ? ViewStates.Visible : ViewStates.Gone;
            }

            // CANCEL SIGN IN Button.
            if (m_cancelSignInButton != null)
            {
                m_cancelSignInButton.Click += CancelSignInButton_Click;
            }

            // USERNAME EditText.
            if (m_usernameEditText != null)
            {
                // Both fields are emptied on every resume, so text typed before a pause is lost.
                // The ViewModelToView queued by the setter runs afterwards and refills the
                // username when the user is logged in.
                m_usernameEditText.Text = string.Empty;
                m_usernameEditText.KeyPress += UsernameEditText_KeyPress;
            }

            // PASSWORD EditText.
            if (m_passwordEditText != null)
            {
                m_passwordEditText.Text = string.Empty;
                m_passwordEditText.KeyPress += PasswordEditText_KeyPress;
            }

            // Sizing applies only when a dialog window exists; 320 by 540 dp go through
            // PixelConversion.DPToPixel with the display density before SetLayout.
            if (this.Dialog != null && this.Dialog.Window != null)
            {
                float density = this.Activity.Resources.DisplayMetrics.Density;
                int width = PixelConversion.DPToPixel(320, density);
                int height = PixelConversion.DPToPixel(540, density);
                this.Dialog.Window.SetLayout(width, height);
            }

            // A failure alert that OnPause hid and that is not yet acknowledged is shown again.
            if (m_alertDialog != null)
            {
                m_alertDialog.Show ();
            }

        }

        public override void OnPause ()
        {
            base.OnPause ();

            // FORGOT LOGIN Link.
            if (m_forgotLoginLink != null)
            {
                m_forgotLoginLink.Click -= new EventHandler (ForgotLoginLink_Click);
            }

            // Create An Account Link TextView.
            if (m_createAccountLink != null)
            {
                m_createAccountLink.Click -= new EventHandler (SignUpButton_Click);
            }

            // SIGN UP Button.
            if (m_signUpButton != null)
            {
                m_signUpButton.Click -= new EventHandler (SignUpButton_Click);
            }

            // SIGN IN Button.
            if (m_signInButton != null)
            {
                m_signInButton.Click -= SignInButton_Click;
            }

            // FACEBOOK SIGN IN Button.
            if (m_facebookSignInButton != null)
            {
                m_facebookSignInButton.Click -= FacebookSignInButton_Click;
            }

            // CANCEL SIGN IN Button.
            if (m_cancelSignInButton != null)
            {
                m_cancelSignInButton.Click -= CancelSignInButton_Click;
            }

            // USERNAME EditText.
            if (m_usernameEditText != null)
            {
                m_usernameEditText.KeyPress -= UsernameEditText_KeyPress;
            }

            // PASSWORD EditText.
            if (m_passwordEditText != null)
            {
                m_passwordEditText.KeyPress -= PasswordEditText_KeyPress;
            }

            // Remove the LoginViewModel reference from the fragment.
            if (LoginViewModel != null)
            {
                // Assigning null through the setter unsubscribes both view-model events and queues
                // a refresh that finds no view model.
                LoginViewModel = null;
            }

            if (m_alertDialog != null)
            {
                // Hide keeps the alert and the m_alertDialog reference, so OnResume can show the
                // same alert again.
                m_alertDialog.Hide ();
            }
        }


        /// <summary>
        /// When logged in, the button becomes sign-out, both fields are disabled and the username
        /// is copied from the view model. When logged out, the button reads sign-in and both fields
        /// are enabled, but only when the sign-in button was found. Without a view model nothing
        /// changes.
        /// </summary>
        private void ViewModelToView()
        {
            if (LoginViewModel != null)
            {
                if (LoginViewModel.IsUserLoggedIn)
                {
                    if (m_signInButton != null)
                    {
                        m_signInButton.Text = MonoDroidStrings.IDS_SIGN_OUT;
                    }
                    if (m_usernameEditText != null)
                    {
                        m_usernameEditText.Enabled = false;
                        m_usernameEditText.Text = LoginViewModel.UserName;
                    }
                    if (m_passwordEditText != null)
                    {
                        m_passwordEditText.Enabled = false;
                    }
                }
                else
                {
                    if (m_signInButton != null)
                    {
                        m_signInButton.Text = MonoDroidStrings.IDS_SIGN_IN;
                        if (m_usernameEditText != null)
                        {
                            m_usernameEditText.Enabled = true;
                        }
                        if (m_passwordEditText != null)
                        {
                            m_passwordEditText.Enabled = true;
                        }
                    }
                }
            }
        }


        /// <summary>
        ///  Callback when the CanExecuteChanged event has been raised in the ViewModel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TryLoginCommandCanExecuteChanged(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Callback when the ViewModel is changed, that update the View.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoginViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each branch handles one property name matched by IsProperty. Other names are
            // ignored, and nothing runs once the view model has been cleared.
            if (LoginViewModel != null)
            {
                if (sender.IsProperty(e, "IsUserLoggedIn"))
                {
                    ViewModelToView();
                }
                else if (sender.IsProperty(e, "UserName"))
                {
                    if (m_usernameEditText != null)
                    {
                        m_usernameEditText.Text = LoginViewModel.UserName;
                    }
                }
                else if (sender.IsProperty(e, "Password"))
                {
                    if (m_passwordEditText != null)
                    {
                        m_passwordEditText.Text = LoginViewModel.Password;
                    }
                }
                else if (sender.IsProperty(e, "HasLoginFailed"))
                {
                    // Only one failure alert exists at a time. While m_alertDialog is set, a
                    // further failure shows nothing, until the OK button runs AlertDissmissed.
                    if (LoginViewModel.HasLoginFailed)
                    {
                        if (m_alertDialog == null)
                        {
                            // The message combines the LoginResponse and the LoginFailedException
                            // through LoginResponseConverter.
                            string message = LoginResponseConverter.FormatLoginResponse(LoginViewModel.LoginResponse , LoginViewModel.LoginFailedException);
                            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                            builder.SetTitle(MonoDroidStrings.IDS_SIGNIN_FAILED);
                            builder.SetMessage(message);
                            // Not cancelable, so OK is the way to close it, which keeps the reset
                            // in AlertDissmissed reachable.
                            builder.SetCancelable(false);
                            builder.SetPositiveButton(MonoDroidStrings.IDS_OK, AlertDissmissed);
                            m_alertDialog = builder.Create ();
                            m_alertDialog.Show ();
                        }
                    }
                }
                else if (sender.IsProperty(e , "HasLogoutFailed"))
                {
                    if (m_passwordEditText != null)
                    {
                        // The password is cleared after a successful logout; a failed logout
                        // leaves it in place.
                        if (!LoginViewModel.HasLogoutFailed)
                        {
                            m_passwordEditText.Text = string.Empty;
                        }
                    }
                }
                else if (sender.IsProperty(e , "IsRetrievingToken"))
                {
                    if (m_signInProgressBar != null)
                    {
                        // Shown while a token is being retrieved and removed from the layout
                        // otherwise.
                        if (LoginViewModel.IsRetrievingToken)
                        {
                            m_signInProgressBar.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            m_signInProgressBar.Visibility = ViewStates.Gone;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clearing the reference lets the next login failure create a new alert and stops OnResume
        /// from re-showing this one.
        /// </summary>
        private void AlertDissmissed(object sender, global::Android.Content.DialogClickEventArgs e )
        {
            m_alertDialog = null;
        }


        private void ForgotLoginLink_Click(object sender, EventArgs e)
        {
            const string url = "http://www.vendor.example/ForgotLogin";
            // Opens a fixed web address with a view intent, leaving the page to whatever app
            // handles it; the host activity stays open.
            global::Android.Content.Intent i = new global::Android.Content.Intent(global::Android.Content.Intent.ActionView);
            i.SetData(global::Android.Net.Uri.Parse(url));
            Activity.StartActivity(i);
        }
        

        /// <summary>
        /// Shared by the create-account link and the sign-up button.
        /// </summary>
        private void SignUpButton_Click(object sender, EventArgs e)
        {
            // Raise event.
            if (SignUpClicked != null)
            {
                SignUpClicked(this, EventArgs.Empty);
            }
        }
        

        /// <summary>
        /// Acts as a toggle. When logged in, it logs out if CanLogout allows it; otherwise it signs
        /// in with the typed credentials. With no view model it does nothing.
        /// </summary>
        private void SignInButton_Click(object sender, EventArgs e)
        {
            if (LoginViewModel != null)
            {
                if (LoginViewModel.IsUserLoggedIn)
                {
                    if (LoginViewModel.CanLogout)
                    {
                        // Clear the password field because the user may login with another credentials.
                        LoginViewModel.Password = null;
                        LoginViewModel.Logout();
                    }
                }
                else
                {
                    SignIn();
                }
            }
        }


        private void CancelSignInButton_Click (object sender, EventArgs e)
        {
            // Only the else branch reaches the host activity, which then returns to the main
            // activity. The logout branch raises no event and keeps the fragment showing.
            ISignInActivityCallback signInActivityCallback = (ISignInActivityCallback) Activity.Application;

            // If the user is not logged anonymously while anonymous login is allowed then logout, otherwise raise the event.
            if (!LoginViewModel.IsAnonymouslyLoggedIn && signInActivityCallback.AllowAnonymousLogin)
            {
                LoginViewModel.Logout();
            }
            else
            {
               // Raise event.
                if (CancelSignInClicked != null)
                {
                    CancelSignInClicked (this, EventArgs.Empty);
                }
            }
        }


        private void SignIn()
        {
            // Both fields must exist and be non-empty, or the attempt is dropped with no message;
            // for example, a filled username with an empty password does nothing. The text is
            // copied into UserName and Password before TryLogin, so the view model uses what is on
            // screen.
            if (m_usernameEditText != null && !string.IsNullOrEmpty(m_usernameEditText.Text) && m_passwordEditText != null && !string.IsNullOrEmpty(m_passwordEditText.Text))
            {
                LoginViewModel.UserName = m_usernameEditText.Text;
                LoginViewModel.Password = m_passwordEditText.Text;

                LoginViewModel.TryLogin();
            }
        }


        void PasswordEditText_KeyPress (object sender, View.KeyEventArgs e)
        {
            // Only an Enter key-down starts sign-in. All other key events, including the Enter
            // key-up, are marked unhandled, so the EditText processes them as usual.
            if (e.Event.Action == KeyEventActions.Down && e.KeyCode == Keycode.Enter)
            {
                // try to sign in.
                SignIn();
            }
            else
            {
                // return false if we didn't process an event.
                e.Handled = false;
            }
        }


        void UsernameEditText_KeyPress (object sender, View.KeyEventArgs e)
        {
            // Enter key-down moves focus to the password field instead of signing in.
            if (e.Event.Action == KeyEventActions.Down && e.KeyCode == Keycode.Enter)
            {
                // move on to password field.
                m_passwordEditText.RequestFocus();
            }
            else
            {
                // return false if we didn't process an event.
                e.Handled = false;
            }
        }


        private void FacebookSignInButton_Click(object sender, EventArgs e)
        {
            // Raise event.
            if (FacebookLoginClicked != null)
            {
                // Only raises the event; the host activity performs the Facebook sign-in.
                FacebookLoginClicked(this, EventArgs.Empty);
            }
        }

        #endregion


        #region Fields

        /// <summary>
        /// View references found in OnCreateView. Any of them may be null when the chosen layout
        /// lacks that view, which is why most uses are checked.
        /// </summary>
        private EditText m_usernameEditText;
        private EditText m_passwordEditText;
        private Button m_signUpButton;
        private Button m_signInButton;
        private Button m_facebookSignInButton;
        private ProgressBar m_signInProgressBar;
        private TextView m_forgotLoginLink;
        private TextView m_createAccountLink;
        private TextView m_signupTextView;
        private TextView m_separatorTextView;
        LinearLayout m_cancelSignInSection;
        Button m_cancelSignInButton;
        /// <summary>
        /// The login-failure alert that is open or was hidden by a pause; while non-null, it blocks
        /// a second alert.
        /// </summary>
        private AlertDialog m_alertDialog;
        /// <summary>
        /// Backing field for LoginViewModel, assigned only in the setter, so event subscriptions
        /// stay paired with the stored instance.
        /// </summary>
        ILoginViewModel m_loginViewModel;

        #endregion

    }
}
