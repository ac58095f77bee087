/*
 * Runs the sign-in flow as a dialog-styled activity that swaps two fragments inside
 * MainFragmentContainer. The login fragment is added on first creation. Its sign-up event detaches
 * it and attaches, or first adds, the account-creation fragment, whose sign-in event swaps back.
 * Every fragment is added and found by its type's full name as tag, so each lookup uses the key
 * the add used. Fragment events are wired in OnResume and unwired in OnPause, and the view model's
 * PropertyChanged is wired through the LoginViewModel setter. Cancel requests and login-state
 * changes all exit through BackToMainActivity, which notifies the application and then finishes.
 */
using System;
using System.ComponentModel;

namespace Renmevik.MonoDroidControl.Activities
{
    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;
    using Common;
    using MonoX;
    using ViewModel.Session;
    using Fragments;


    /// <summary>
    /// The soft keyboard starts hidden and the window resizes when it opens, so the form fields
    /// stay reachable above it.
    /// </summary>
    [Activity (Label = "SignInActivity", WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize, Theme = "@style/DialogWhenLargeNoTitle")]
    public class SignInActivity : FacebookSignInActivity
    {
        public SignInActivity()
        {
        }

        /// <summary>
        /// Constructor the Xamarin runtime uses to wrap an existing Java instance; it only passes
        /// the handle and ownership to the base.
        /// </summary>
        public SignInActivity(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }


        #region Properties

        /// <summary>
        /// The setter moves the PropertyChanged subscription from the old view model to the new
        /// one. Assigning null, as OnPause and OnDestroy do, leaves no handler of this activity on
        /// the old instance.
        /// </summary>
        public override ILoginViewModel LoginViewModel
        {
            get { return m_loginViewModel; }
            set
            {
                if (m_loginViewModel != null)
                {
                    m_loginViewModel.PropertyChanged -= LoginViewModel_PropertyChanged;
                }
                m_loginViewModel = value;
                if (m_loginViewModel != null)
                {
                    m_loginViewModel.PropertyChanged += LoginViewModel_PropertyChanged;
                }
            }
        }
        #endregion


        #region Methods

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);

            // Small and normal screens running API level 28 or higher are locked to portrait;
            // larger screens and older versions keep the default orientation.
            if (ScreenLayout.IsSmallOrNormal(Resources) && (int)global::Android.OS.Build.VERSION.SdkInt > 27)
                RequestedOrientation = ScreenOrientation.Portrait;

            // Stops a tap outside the dialog-themed window from finishing the activity, so it ends
            // through the cancel or login handlers instead.
            SetFinishOnTouchOutside (false);
            SetContentView (Resource.Layout.sign_inup_activity);

            // Runs only on first creation. After a recreation the fragment manager restores the
            // fragments it had, and adding the login fragment again would put a second copy in the
            // container.
            if (bundle == null)
            {
                InstallLoginFragment ();
            }
        }


        /// <summary>
        /// Left empty and without a base call, so the back key does nothing; the user leaves
        /// through the cancel buttons or a login-state change.
        /// </summary>
        public override void OnBackPressed ()
        {
        }


        protected override void OnResume ()
        {
            base.OnResume ();

            // LOGIN FRAGMENT.
            LoginDialogFragment loginDialogFragment = null;
            // Fragments restored or added earlier are found by tag and re-wired here, matching the
            // removals in OnPause. A fragment not yet present is skipped;
            // SwitchToAccountCreationFragment wires it when it creates it.
            loginDialogFragment = (LoginDialogFragment) SupportFragmentManager.FindFragmentByTag(typeof(LoginDialogFragment).FullName);

            if (loginDialogFragment != null)
            {
                // LOGIN FRAGMENT.
                loginDialogFragment.SignUpClicked += this.LoginFragment_SignUpClicked;
                loginDialogFragment.CancelSignInClicked += LoginFragment_CancelSignInClicked;
                loginDialogFragment.FacebookLoginClicked += LoginFragment_FacebookLoginClicked;
            }

            // CREATE ACCOUNT FRAGMENT.
            CreateAccountDialogFragment createAccountDialogFragment = null;
            createAccountDialogFragment = (CreateAccountDialogFragment)(SupportFragmentManager.FindFragmentByTag(typeof(CreateAccountDialogFragment).FullName));

            if (createAccountDialogFragment != null)
            {
                // CREATE ACCOUNT FRAGMENT.
                createAccountDialogFragment.SignInClicked += CreateAccountFragment_SignInClicked;
                createAccountDialogFragment.CancelClicked += CreateAccountFragment_CancelClicked;
                createAccountDialogFragment.AccountCreated += CreateAccountFragment_AccountCreated;
                createAccountDialogFragment.SignUpWithFacebookClicked += CreateAccountFragment_SignUpWithFacebookClicked;
            }
        }

        /// <summary>
        /// Undoes what OnResume and the LoginViewModel setter attached, so a paused activity
        /// receives no fragment or view-model events and the fragments hold no delegates to it.
        /// </summary>
        protected override void OnPause ()
        {
            base.OnPause ();

            // Remove eventual strong referneces on instances.
            if (LoginViewModel != null)
            {
                LoginViewModel = null;
            }

            // Remove eventual strong referneces on instances.
            LoginDialogFragment loginFragment = null;
            loginFragment = (LoginDialogFragment) SupportFragmentManager.FindFragmentByTag(typeof(LoginDialogFragment).FullName);

            if (loginFragment != null)
            {
                // LOGIN FRAGMENT.
                loginFragment.SignUpClicked -= this.LoginFragment_SignUpClicked;
                loginFragment.CancelSignInClicked -= LoginFragment_CancelSignInClicked;
                loginFragment.FacebookLoginClicked -= LoginFragment_FacebookLoginClicked;
            }

            // Remove eventual strong referneces on instances.
            CreateAccountDialogFragment createAccountFragment = null;
            createAccountFragment = (CreateAccountDialogFragment)(SupportFragmentManager.FindFragmentByTag(typeof(CreateAccountDialogFragment).FullName));

            if (createAccountFragment != null)
            {
                // CREATE ACCOUNT FRAGMENT.
                createAccountFragment.SignInClicked -= CreateAccountFragment_SignInClicked;
                createAccountFragment.CancelClicked -= CreateAccountFragment_CancelClicked;
                createAccountFragment.AccountCreated -= CreateAccountFragment_AccountCreated;
                createAccountFragment.SignUpWithFacebookClicked -= CreateAccountFragment_SignUpWithFacebookClicked;
            }
        }

        protected override void OnDestroy ()
        {
            base.OnDestroy ();

            // Remove eventual strong referneces on instances.
            if (LoginViewModel != null)
            {
                // Clearing a second time is harmless, because the setter skips the unsubscribe
                // when the field is already null.
                LoginViewModel = null;
            }
        }


        /// <summary>
        /// Reuses a login fragment already registered under the tag, otherwise creates one, then
        /// adds it under the type-name tag that OnResume, OnPause and both switch methods look up.
        /// </summary>
        private void InstallLoginFragment ()
        {
            // Find or create the login fragment.
            LoginDialogFragment loginFragment = null;
            loginFragment = (LoginDialogFragment) SupportFragmentManager.FindFragmentByTag(typeof (LoginDialogFragment).FullName);
            if (loginFragment == null)
            {
                // Create the login fragment.
                loginFragment = new LoginDialogFragment ();
            }

            var fragmentTransaction = SupportFragmentManager.BeginTransaction ();

            // Add the login fragment.
            fragmentTransaction.Add (Resource.Id.MainFragmentContainer, loginFragment, typeof (LoginDialogFragment).FullName);
            fragmentTransaction.Commit ();
        }


        /// <summary>
        /// Raised by both the create-account link and the sign-up button of the login fragment.
        /// </summary>
        private void LoginFragment_SignUpClicked (object sender, EventArgs e)
        {
            // Switch for account creation fragment.
            SwitchToAccountCreationFragment ();
        }


        /// <summary>
        /// Virtual so a subclass can change what cancelling does; by default it returns to the main
        /// activity.
        /// </summary>
        protected virtual void LoginFragment_CancelSignInClicked (object sender, EventArgs e)
        {
            BackToMainActivity ();
        }


        /// <summary>
        /// Hands off to the base class's FacebookSignIn; the account-creation fragment's Facebook
        /// button ends in the same call.
        /// </summary>
        private void LoginFragment_FacebookLoginClicked(object sender, EventArgs e)
        {
            FacebookSignIn();
        }


        private void CreateAccountFragment_AccountCreated(object sender, EventArgs e)
        {
        }


        void CreateAccountFragment_SignUpWithFacebookClicked (object sender, EventArgs e)
        {
            FacebookSignIn();
        }


        /// <summary>
        /// Detaches rather than removes the login fragment, so it stays in the manager with its tag
        /// and state and SwitchBackToLoginFragment can attach it again. The account-creation
        /// fragment is added and wired only the first time; later switches just reattach it.
        /// </summary>
        private void SwitchToAccountCreationFragment()
        {
            LoginDialogFragment loginDialogFragment = null;
            CreateAccountDialogFragment createNewAccountDialogFragment = null;
            loginDialogFragment = (LoginDialogFragment)(SupportFragmentManager.FindFragmentByTag(typeof(LoginDialogFragment).FullName));
            createNewAccountDialogFragment = (CreateAccountDialogFragment)(SupportFragmentManager.FindFragmentByTag(typeof(CreateAccountDialogFragment).FullName));

            var fragmentTransaction = SupportFragmentManager.BeginTransaction();

			if (loginDialogFragment != null)
			{
				fragmentTransaction.Detach(loginDialogFragment);
			}

            if (createNewAccountDialogFragment == null)
            {
                // Create the account creation fragment.
                createNewAccountDialogFragment = new CreateAccountDialogFragment();

                // Add the account creation fragment.
                fragmentTransaction.Add(Resource.Id.MainFragmentContainer, createNewAccountDialogFragment, typeof(CreateAccountDialogFragment).FullName);
                // Wired here because OnResume ran before this fragment existed; without it, the
                // first visit's buttons would raise events with no listener.
                createNewAccountDialogFragment.SignInClicked += CreateAccountFragment_SignInClicked;
                createNewAccountDialogFragment.CancelClicked += CreateAccountFragment_CancelClicked;
                createNewAccountDialogFragment.AccountCreated += CreateAccountFragment_AccountCreated;
                createNewAccountDialogFragment.SignUpWithFacebookClicked += CreateAccountFragment_SignUpWithFacebookClicked;
            }
            else
            {
				// Attach the account creation fragment.
				fragmentTransaction.Attach(createNewAccountDialogFragment);
            }
			fragmentTransaction.Commit();
        }


        private void CreateAccountFragment_SignInClicked(object sender, EventArgs e)
        {
            // Switch back to login fragment.
            SwitchBackToLoginFragment();
        }


        private void CreateAccountFragment_CancelClicked(object sender, EventArgs e)
        {
            BackToMainActivity();
        }


        private void SwitchBackToLoginFragment ()
        {
            LoginDialogFragment loginDialogFragment = null;
            CreateAccountDialogFragment createNewAccountDialogFragment = null;
            loginDialogFragment = (LoginDialogFragment) SupportFragmentManager.FindFragmentByTag(typeof(LoginDialogFragment).FullName);
            createNewAccountDialogFragment = (CreateAccountDialogFragment)(SupportFragmentManager.FindFragmentByTag(typeof(CreateAccountDialogFragment).FullName));

            var fragmentTransaction = SupportFragmentManager.BeginTransaction();

            // The swap needs both fragments; if either is missing, the transaction is committed
            // empty and the current screen stays.
            if (createNewAccountDialogFragment != null && loginDialogFragment != null)
			{
                fragmentTransaction.Detach(createNewAccountDialogFragment);
                fragmentTransaction.Attach(loginDialogFragment);
			}
			fragmentTransaction.Commit();
        }


        /// <summary>
        /// Fires on any change of IsUserLoggedIn or IsAnonymouslyLoggedIn, whatever the new value,
        /// so a change either way ends the activity.
        /// </summary>
        protected virtual void LoginViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (LoginViewModel != null)
            {
                if (sender.IsProperty(e, "IsUserLoggedIn"))
                {
                    BackToMainActivity();
                }
                else if (sender.IsProperty(e, "IsAnonymouslyLoggedIn"))
                {
                    BackToMainActivity();
                }
            }
        }

        /// <summary>
        /// Casts the Application to ISignInActivityCallback, so the application class must
        /// implement it or the cast throws InvalidCastException. It is protected so the virtual
        /// handlers and subclasses share the same exit.
        /// </summary>
        protected void BackToMainActivity()
        {
            // Give callback (to change chain activity and , start another activity...).
            ((ISignInActivityCallback)Application).BackToMainActivity ();

            // Then finish the current activity.
            Finish();
        }
        #endregion


        #region Fields
        /// <summary>
        /// Backing field for LoginViewModel; it is assigned only in the setter, so subscriptions
        /// stay paired with the stored instance.
        /// </summary>
        ILoginViewModel m_loginViewModel;
        #endregion
    }
}
