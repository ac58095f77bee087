/*
 * Shows a sign-up dialog in which the user types an email and password and creates an account
 * through an account view model. In OnResume, the fragment takes the login view model from the
 * application if none was assigned. It then builds an account view model from that login view
 * model's session, attaches click, key and validator handlers, and sizes the dialog. OnPause
 * detaches each of those handlers and releases both view models, so every resume starts from a
 * fresh account view model. Cancel, sign-in and Facebook clicks are passed on to the host as
 * events. Account-creation progress and results come back from the view model to drive the
 * progress bar, the error alert and the AccountCreated event.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Renmevik.Common;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Publisher;
using Renmevik.MonoDroidControl.Resources;
using Android.Text;
using Android.Text.Style;
using Android.Text.Method;
using Android.Graphics;
using Renmevik.Model.Session;
using Android.Net;
using Renmevik.MonoX;
using System.ComponentModel;

namespace Renmevik.MonoDroidControl.Fragments
{
	/// <summary>
	/// Host code listens to the four public events to react to cancelling, switching to sign-in,
	/// Facebook sign-up and a successfully created account.
	/// </summary>
	public class CreateAccountDialogFragment : AndroidX.AppCompat.App.AppCompatDialogFragment
	{
		#region Membres
		/// <summary>
		/// Always assigned through the AccountManagerViewModel property so that event subscriptions
		/// follow the instance; it is created in OnResume and cleared in OnPause.
		/// </summary>
		private IAccountManagerViewModel m_accountManagerViewModel = null;
		/// <summary>
		/// Taken from the application in OnResume when the host has not assigned one, and cleared
		/// again in OnPause.
		/// </summary>
		private ILoginViewModel m_loginViewModel = null;

		private EditText m_emailEditText = null;
		private EditText m_passwordEditText = null;
		private Button m_signUpButton = null;
		private Button m_cancelSignUpButton = null;
		private Button m_facebookSignUpButton = null;
		private ProgressBar m_signUpProgressBar = null;
		private TextView m_termsAndConditions = null;
		private TextView m_signInLink = null;
		private TextView m_separatorTextView = null;
		private LinearLayout m_cancelSignUpSection = null;
		/// <summary>
		/// Rebuilt on each resume around the current account view model's validators and dropped on
		/// pause.
		/// </summary>
		private EditTextSyntaxValidator m_emailValidator = null;
		private EditTextPasswordValidator m_passwordValidator = null;
		#endregion

		#region Constructors
		public CreateAccountDialogFragment()
		{
		}
		#endregion

		#region Properties
		public IAccountManagerViewModel AccountManagerViewModel
		{
			get { return m_accountManagerViewModel; }
			// Unsubscribes from the old instance before swapping, so a replaced or cleared view
			// model no longer calls into this fragment; assigning null, as DisposeViewModel does,
			// only detaches.
			set
			{
				if (m_accountManagerViewModel != null)
				{
					// A newly constructed delegate still removes the earlier subscription because
					// delegates compare equal by target and method.
					m_accountManagerViewModel.PropertyChanged -= new PropertyChangedEventHandler(AccountManagerViewModel_PropertyChanged);
					m_accountManagerViewModel.AccountCreated -= AccountManagerViewModel_AccountCreated;
					m_accountManagerViewModel.AccountCreationFailed -= AccountManagerViewModel_AccountCreationFailed;
				}

				m_accountManagerViewModel = value;

				if (m_accountManagerViewModel != null)
				{
					m_accountManagerViewModel.PropertyChanged += new PropertyChangedEventHandler(AccountManagerViewModel_PropertyChanged);
					m_accountManagerViewModel.AccountCreated += this.AccountManagerViewModel_AccountCreated;
					m_accountManagerViewModel.AccountCreationFailed += this.AccountManagerViewModel_AccountCreationFailed;
				}
			}
		}

		public ILoginViewModel LoginViewModel
		{
			get { return m_loginViewModel; }
			// Same detach-then-attach pattern as AccountManagerViewModel, so that re-assignment
			// never leaves a stale subscription behind.
			set
			{
				if (m_loginViewModel != null)
				{
					m_loginViewModel.PropertyChanged -= new PropertyChangedEventHandler(OnLoginViewModelPropertyChanged);
				}

				m_loginViewModel = value;

				if (m_loginViewModel != null)
				{
					m_loginViewModel.PropertyChanged += new PropertyChangedEventHandler(OnLoginViewModelPropertyChanged);
				}
			}
		}

		public bool FacebookMakeMeRequestPending { get; set; } = false;
		#endregion

		#region Events
		/// <summary>
		/// Raised synchronously from the account view model's AccountCreated notification.
		/// </summary>
		public event EventHandler AccountCreated;
		/// <summary>
		/// Raised by both the dialog's negative button and the in-layout cancel button.
		/// </summary>
		public event EventHandler CancelClicked;
		public event EventHandler SignUpWithFacebookClicked;
		public event EventHandler SignInClicked;
		#endregion


		#region Public Methods
		/// <summary>
		/// Wraps the content in an AlertDialog with a title, the inflated sign-up layout and a
		/// negative button that leads to CancelClicked; touching outside the dialog does not
		/// dismiss it.
		/// </summary>
		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity);
			var inflater = Activity.LayoutInflater;

			builder.SetTitle(MonoDroidStrings.IDS_SIGN_IN);

			builder.SetView(inflater.Inflate(Resource.Layout.sign_up_fragment_normal, null));
			builder.SetNegativeButton(MonoDroidStrings.IDS_CANCEL, DialogCancel_Clicked);

			var dlg = builder.Create();
			dlg.SetCanceledOnTouchOutside(false);

			return dlg;
		}

		/// <summary>
		/// Chooses the normal or large layout by screen size, looks up each control and sets its
		/// localized text. Controls absent from the chosen layout stay null, which is why later
		/// code null-checks them; event handlers are attached in OnResume, not here.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			int layout = ScreenLayout.IsSmallOrNormal(Resources) ? Resource.Layout.sign_up_fragment_normal : Resource.Layout.sign_up_fragment_large;

			var view = inflater.Inflate(layout, container, false);
			if (view != null)
			{
				// The hosting application must implement ISignInActivityCallback, otherwise this
				// cast throws InvalidCastException.
				ISignInActivityCallback appCallback = (ISignInActivityCallback)Activity.Application;

				//Terms and conditions
				m_termsAndConditions = view.FindViewById<TextView>(Resource.Id.TermsAndConditionsTextView);
				m_termsAndConditions.TextFormatted = GetFormattedTermsAndConditions();
				m_termsAndConditions.MovementMethod = LinkMovementMethod.Instance;

				//Signup buttons
				m_signUpButton = view.FindViewById<Button>(Resource.Id.SignUpButton);
				if (m_signUpButton != null)
					m_signUpButton.Text = MonoDroidStrings.IDS_SIGN_UP;

				m_facebookSignUpButton = view.FindViewById<Button>(Resource.Id.FacebookSignUpButton);
				// The Facebook button and its separator become Invisible rather than Gone, so they
				// keep their layout space when Facebook sign-in is off.
				if (m_facebookSignUpButton != null)
					m_facebookSignUpButton.Visibility = appCallback.FacebookSignInAllowed ? ViewStates.Visible : ViewStates.Invisible;

				//F ( - OR - ) B Separator
				var fbSeparatorLayout = view.FindViewById<LinearLayout>(Resource.Id.FBSeparatorSection);
				if (fbSeparatorLayout != null)
					fbSeparatorLayout.Visibility = appCallback.FacebookSignInAllowed ? ViewStates.Visible : ViewStates.Invisible;

				//Controls
				m_emailEditText = view.FindViewById<EditText>(Resource.Id.EmailEditText);
				if (m_emailEditText != null)
					m_emailEditText.Hint = MonoDroidStrings.IDS_DEFAULT_EMAIL;

				m_passwordEditText = view.FindViewById<EditText>(Resource.Id.PasswordEditText);
				if (m_passwordEditText != null)
					m_passwordEditText.Hint = MonoDroidStrings.IDS_PASSWORD;

				m_signUpProgressBar = view.FindViewById<ProgressBar>(Resource.Id.SignUpProgressBar);

				//Cancel
				m_cancelSignUpButton = view.FindViewById<Button>(Resource.Id.CancelSignUpButton);
				if (m_cancelSignUpButton != null)
					m_cancelSignUpButton.Text = MonoDroidStrings.IDS_CANCEL;

				m_separatorTextView = view.FindViewById<TextView>(Resource.Id.SeparatorTextView);
				if (m_separatorTextView != null)
					m_separatorTextView.Text = MonoDroidStrings.IDS_ORSIGNUP_SEPARATOR;

				var alreadyAccountTextView = view.FindViewById<TextView>(Resource.Id.AlreadyAccountTextView);
				if (alreadyAccountTextView != null)
					alreadyAccountTextView.Text = MonoDroidStrings.IDS_SIGNUP_ALREADYACCOUNT;

				//SignIn link
				m_signInLink = view.FindViewById<TextView>(Resource.Id.AlreadyAccountLink);
				if (m_signInLink != null)
				{
					m_signInLink.MovementMethod = LinkMovementMethod.Instance;
					m_signInLink.Text = MonoDroidStrings.IDS_SIGN_IN;
					m_signInLink.PaintFlags = m_signInLink.PaintFlags;
				}

				m_cancelSignUpSection = view.FindViewById<LinearLayout>(Resource.Id.CancelSignUpButtonLinearLayout);
			}

			return view;
		}

		/// <summary>
		/// Joins the acceptance sentence, with a trailing space, to the terms text; only the terms
		/// text carries the link span, so only those words are clickable.
		/// </summary>
		private ISpannable GetFormattedTermsAndConditions()
		{
			SpannableString contractText = new SpannableString(string.Format("{0} ", MonoDroidStrings.IDS_ACCEPT_TERMS));
			SpannableString termsText = new SpannableString(MonoDroidStrings.IDS_TERMS);

			CustomURLSpan linkSpan = new CustomURLSpan("http://www.coaching-portal.example/Links/TermsAndConditions");
			// ExclusiveExclusive keeps text inserted at either edge outside the link.
			termsText.SetSpan(linkSpan, 0, termsText.Length(), SpanTypes.ExclusiveExclusive);

			return new SpannableString(TextUtils.ConcatFormatted(contractText, termsText));
		}

		/// <summary>
		/// Wires everything up in order: view models first, because the validators below read
		/// AccountManagerViewModel.AccountInfoViewModel and would throw if it were still null.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();

			this.Activity.Title = MonoDroidStrings.IDS_SIGN_UP;

			if (LoginViewModel == null)
			{
				ISignInActivityCallback appCallback = (ISignInActivityCallback)Activity.Application;
				LoginViewModel = appCallback.LoginViewModel;
			}

			// CreateViewModel builds an account view model only when LoginViewModel is set and
			// none exists yet, so one assigned by the host is kept.
			CreateViewModel();
			SetClientAppInfo();

			if (m_signInLink != null)
				m_signInLink.Click += SignInLink_Click;

			if (m_cancelSignUpSection != null)
			{
				ISignInActivityCallback appCallback = (ISignInActivityCallback)Activity.Application;
				// Gone removes the cancel section from the layout entirely when cancelling is not
				// allowed.
				m_cancelSignUpSection.Visibility = appCallback.CancelSignInAllowed ? ViewStates.Visible : ViewStates.Gone;
			}

			if (m_signUpButton != null)
				m_signUpButton.Click += SignUpButton_Click;
			if (m_facebookSignUpButton != null)
				m_facebookSignUpButton.Click += FacebookSignUpButton_Click;

			if (m_emailEditText != null)
			{
				m_emailValidator = new EditTextSyntaxValidator(m_emailEditText, AccountManagerViewModel.AccountInfoViewModel.EmailValidator);
				m_emailEditText.KeyPress += new EventHandler<View.KeyEventArgs>(EmailEditText_KeyPress);
			}

			if (m_passwordEditText != null)
			{
				m_passwordValidator = new EditTextPasswordValidator(m_passwordEditText, AccountManagerViewModel.AccountInfoViewModel.PasswordValidator);
				m_passwordEditText.KeyPress += new EventHandler<View.KeyEventArgs>(PasswordEditText_KeyPress);
			}

			if (m_cancelSignUpButton != null)
				m_cancelSignUpButton.Click += CancelSignUpButton_Click;

			// Sets a fixed dialog size of 320 by 540 dp, converted to pixels with the screen
			// density.
			if (Dialog != null && Dialog.Window != null)
			{
				float density = this.Activity.Resources.DisplayMetrics.Density;
				int width = PixelConversion.DPToPixel(320, density);
				int height = PixelConversion.DPToPixel(540, density);
				Dialog.Window.SetLayout(width, height);
			}
		}

		/// <summary>
		/// Mirrors OnResume: each handler attached there is detached here, so repeated resume and
		/// pause cycles never stack duplicate handlers; both view models are then released.
		/// </summary>
		public override void OnPause()
		{
			base.OnPause();

			if (m_signInLink != null)
				m_signInLink.Click -= SignInLink_Click;
			if (m_signUpButton != null)
				m_signUpButton.Click -= SignUpButton_Click;
			if (m_cancelSignUpButton != null)
				m_cancelSignUpButton.Click -= CancelSignUpButton_Click;
			if (m_facebookSignUpButton != null)
				m_facebookSignUpButton.Click -= FacebookSignUpButton_Click;

			if (m_emailEditText != null)
			{
				m_emailValidator = null;
				m_emailEditText.KeyPress -= new EventHandler<View.KeyEventArgs>(EmailEditText_KeyPress);
			}

			if (m_passwordEditText != null)
			{
				m_passwordValidator = null;
				m_passwordEditText.KeyPress -= new EventHandler<View.KeyEventArgs>(PasswordEditText_KeyPress);
			}

			// Setting both properties to null runs their setters, which unsubscribe this fragment
			// from the view-model events.
			DisposeViewModel();
		}
		#endregion

		#region LifeCycle
		/// <summary>
		/// Queued with the dispatcher's BeginInvoke instead of being raised inline inside the click
		/// callback.
		/// </summary>
		void DialogCancel_Clicked(object sender, Android.Content.DialogClickEventArgs e)
		{
			//This gets called when the user clicks CANCEL on the dialog
			if (CancelClicked != null)
				ExtendedDispatcher.Dispatcher.BeginInvoke((Action)(() => { CancelClicked(this, EventArgs.Empty); }));
		}

		void CancelSignUpButton_Click(object sender, EventArgs e)
		{
			//This gets called when the user clicks CANCEL button on the fragment control
			if (CancelClicked != null)
				ExtendedDispatcher.Dispatcher.BeginInvoke((Action)(() => { CancelClicked(this, EventArgs.Empty); }));
		}


		void TermsAndConditionsLink_Click(object sender, EventArgs e)
		{
			if ((AccountManagerViewModel != null) && (AccountManagerViewModel.AccountInfoViewModel != null))
			{
				Intent intentUrl = new Intent(Android.Content.Intent.ActionView);
				intentUrl.SetData(Android.Net.Uri.Parse(this.AccountManagerViewModel.AccountInfoViewModel.TermsAndConditionsUrl));
				Activity.StartActivity(intentUrl);
			}
		}

		void SignInLink_Click(object sender, EventArgs e)
		{
			if (SignInClicked != null)
				SignInClicked(this, e);
		}

		/// <summary>
		/// Enter or Next on key-down moves focus to the sign-up button without clicking it; other
		/// keys and non-down actions set Handled to false so the field processes them normally.
		/// </summary>
		void PasswordEditText_KeyPress(object sender, Android.Views.View.KeyEventArgs e)
		{
			if (e.Event.Action == KeyEventActions.Down)
			{
				if (((e.KeyCode == Keycode.Enter) || (e.KeyCode == Keycode.NavigateNext)))
				{
					this.m_signUpButton.RequestFocus();
				}
				else
				{
					e.Handled = false;
				}
			}
			else
			{
				e.Handled = false;
			}
		}

		/// <summary>
		/// The email field reacts only to Enter on key-down, moving focus to the password field;
		/// everything else passes through.
		/// </summary>
		void EmailEditText_KeyPress(object sender, Android.Views.View.KeyEventArgs e)
		{
			if (e.Event.Action == KeyEventActions.Down)
			{
				if (((e.KeyCode == Keycode.Enter)))
				{
					this.m_passwordEditText.RequestFocus();
				}
				else
				{
					e.Handled = false;
				}
			}
			else
			{
				e.Handled = false;
			}
		}

		void SignUpButton_Click(object sender, System.EventArgs e)
		{
			SignUp();
		}

		/// <summary>
		/// Builds the account view model from the login session's account manager; assigning it
		/// through the property subscribes to its events.
		/// </summary>
		private void CreateViewModel()
		{
			if (LoginViewModel != null && AccountManagerViewModel == null)
			{
				ISessionContext sessionContext = LoginViewModel.SessionContext;
				AccountManagerViewModel = new AccountManagerViewModel(sessionContext.AccountManager);
			}
		}

		private void DisposeViewModel()
		{
			if (AccountManagerViewModel != null)
			{
				AccountManagerViewModel = null;
			}

			if (LoginViewModel != null)
			{
				LoginViewModel = null;
			}
		}

		void OnLoginViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}
		#endregion

		#region Alert Messages
		/// <summary>
		/// Shows a non-cancelable alert with the exception's full ToString text; a null error shows
		/// nothing.
		/// </summary>
		private void AccountManagerViewModel_AccountCreationFailed(object sender, Exception error)
		{
			if (error != null)
			{
				var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity);
				builder.SetTitle(MonoDroidStrings.IDS_ACCOUNT_CREATION_FAILED);
				builder.SetMessage(error.ToString());
				builder.SetCancelable(false);
				builder.SetPositiveButton(MonoDroidStrings.IDS_OK, AlertDissmissed);
				builder.Create().Show();
			}
		}

		private void AlertDissmissed(object sender, Android.Content.DialogClickEventArgs e)
		{
		}
		#endregion

		#region AccountCreated Workflow

		private void AccountManagerViewModel_AccountCreated(object sender, AccountCreationSuccessEventArgs e)
		{
			if (AccountCreated != null)
				AccountCreated(this, EventArgs.Empty);
		}
		#endregion

		#region SignUp Workflow
		/// <summary>
		/// While IsCreatingAccount is true, the progress bar shows and the cancel button and
		/// sign-in link are disabled; both revert when it clears. The update is skipped if the
		/// progress bar or cancel button is missing from the layout.
		/// </summary>
		private void AccountManagerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "IsCreatingAccount"))
			{
				if (m_signUpProgressBar == null || m_cancelSignUpButton == null)
					return;

				if (AccountManagerViewModel.IsCreatingAccount)
				{
					m_signUpProgressBar.Visibility = ViewStates.Visible;
					m_cancelSignUpButton.Enabled = false;
					m_signInLink.Enabled = false;
				}
				else
				{
					m_signUpProgressBar.Visibility = ViewStates.Gone;
					m_cancelSignUpButton.Enabled = true;
					m_signInLink.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Runs only when both view models exist and email and password are non-empty. The
		/// single-entry form copies each value into both its field and its confirmation field,
		/// marks the terms as agreed and clears Username. CreateAccount is called only if
		/// CanCreateAccount then allows it; otherwise nothing happens.
		/// </summary>
		private void SignUp()
		{
			if (AccountManagerViewModel != null &&
				AccountManagerViewModel.AccountInfoViewModel != null &&
				m_emailEditText != null && !string.IsNullOrEmpty(m_emailEditText.Text) &&
				m_passwordEditText != null && !string.IsNullOrEmpty(m_passwordEditText.Text))
			{
				AccountManagerViewModel.AccountInfoViewModel.Username = null;
				AccountManagerViewModel.AccountInfoViewModel.Email = m_emailEditText.Text;
				AccountManagerViewModel.AccountInfoViewModel.ConfirmEmail = m_emailEditText.Text;
				AccountManagerViewModel.AccountInfoViewModel.Password = m_passwordEditText.Text;
				AccountManagerViewModel.AccountInfoViewModel.ConfirmPassword = m_passwordEditText.Text;
				AccountManagerViewModel.AccountInfoViewModel.AgreeToTerms = true;

				if (AccountManagerViewModel.CanCreateAccount)
				{
					AccountManagerViewModel.CreateAccount();
				}
			}
		}

		/// <summary>
		/// Copies the app's client info into the account form; OnResume calls this after
		/// CreateViewModel, so the view model normally exists.
		/// </summary>
		void SetClientAppInfo()
		{
			if ((AccountManagerViewModel != null) && (AccountManagerViewModel.AccountInfoViewModel != null))
			{
				ISignInActivityCallback appCallback = (ISignInActivityCallback)Activity.Application;
				AccountManagerViewModel.AccountInfoViewModel.ClientAppInfo = appCallback.ClientAppInfo;
			}
		}
		#endregion SignUp Workflow

		#region Facebook SignUp
		/// <summary>
		/// Only posts SignUpWithFacebookClicked through the dispatcher; the Facebook flow itself is
		/// left to the listener.
		/// </summary>
		private void FacebookSignUpButton_Click(object sender, EventArgs e)
		{
			//Give the controlling class the chance to take over
			if (SignUpWithFacebookClicked != null)
				ExtendedDispatcher.Dispatcher.BeginInvoke((Action)(() => { SignUpWithFacebookClicked(this, EventArgs.Empty); }));
		}
		#endregion Facebook SignUp
	}
}
