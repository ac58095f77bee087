/*
 * Runs the screen that asks the user for a license and moves them through promotion, sign-in,
 * sign-up and in-app purchase pages. A LicenseRequiredViewModel is created once per activity
 * instance, and its CurrentPage decides which fragment sits in the container. SwitchFragment
 * reacts to CurrentPage changes, swaps fragments and moves event handlers from the old fragment to
 * the new one. The fragments' click events call back into the view model, and each resulting page
 * change raises PropertyChanged, which comes back to SwitchFragment. Handlers on the view model
 * exist only between OnResume and OnPause, and the current page is saved and restored across
 * recreation.
 */
using System;
using Android.App;
using Android.BillingClient.Api;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Renmevik.Application.EasyCaptureBase;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.Common.Statistics;
using Renmevik.Model.Session;
using Renmevik.MonoDroidControl.Activities;
using Renmevik.MonoDroidControl.Fragments;
using Renmevik.MonoX;
using Android.Content.PM;
using Fragment = AndroidX.Fragment.App.Fragment;
using System.Diagnostics;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Dialog-like activity, resizable, with the soft keyboard hidden at start and the window
    /// resized when the keyboard shows.
    /// </summary>
    [Activity(Label = "@string/ApplicationName", Theme = "@style/DialogWhenLargeNoTitle",  ResizeableActivity = true, WindowSoftInputMode=SoftInput.StateHidden | SoftInput.AdjustResize)]
    public class LicenseRequiredActivity : FacebookSignInActivity 
    {
        #region Lifecycle
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Android.Content.Res.Configuration config = Resources.Configuration;
            Renmevik.Component.ReporterLib.IComponentLogger logger = Renmevik.ViewModel.ViewModelBase.SystemUIHandlerStatic;
            // The configuration text is only logged; a null configuration formats as an empty
            // value instead of throwing.
            string str = string.Format(">> LicenseRequiredActivity: device configuration is {0}", config != null ? config.ToString() : null);
            logger.LogInfo(str);

            SetContentView(Resource.Layout.LicenseRequired);

            // Portrait is locked only on small or normal screens and only when the SDK level is
            // above 27, so API 28 and later.
            if (ScreenLayout.IsSmallOrNormal(Resources))
                if ((int)Build.VERSION.SdkInt > 27)
                {

                    RequestedOrientation = ScreenOrientation.Portrait;
                }
            // Touches outside the dialog-styled window must not close it, because leaving the flow
            // only happens through the view model's pages or Exit.
            SetFinishOnTouchOutside(false);

            // Called after the layout is set; the view model is only created here, and its
            // handlers are attached later in OnResume.
            CreateViewModel();
        }
        /// <summary>
        /// Overwrites the configuration's DensityDpi with the screen's horizontal dpi, truncated to
        /// an int, then builds a configuration context from it.
        /// </summary>
        protected void DisableScale()
        {
            var config = Resources.Configuration;
            var displayMetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displayMetrics);

            var resMetrics = Resources.DisplayMetrics;

            config.DensityDpi = (int)Resources.DisplayMetrics.Xdpi;
            BaseContext.CreateConfigurationContext(config);
        }

        /// <summary>
        /// Sizes the window only on screens that are neither small nor normal; smaller screens keep
        /// the theme's size.
        /// </summary>
        protected void AdjustSize()
        {
            if (!(ScreenLayout.IsSmallOrNormal(Resources)))
            {
                DisplayMetrics dm = Resources.DisplayMetrics;
                var windowParams = Window.Attributes;
                // The shorter side is used so the size is the same in portrait and landscape; for
                // a 1600x2560 display the width is 1600*0.65 = 1040 and the height 1040*1.5 =
                // 1560.
                int screenWidth = dm.WidthPixels <= dm.HeightPixels ? dm.WidthPixels : dm.HeightPixels;
                windowParams.Width = (int)(screenWidth * 0.65);
                windowParams.Height = (int)(windowParams.Width * 1.5);

                Window.Attributes = windowParams;
            }
        }

        protected  override void OnStart()
        {
            base.OnStart();
            // Runs on every start, so the window size is set again after returning from other
            // activities or a configuration change.
            AdjustSize();
        }

        protected void ResetScale()
        {
        }
        protected override void OnResume()
        {
            // The fragment is synced to the current page before the handlers are attached, so this
            // first sync does not depend on a PropertyChanged event.
            base.OnResume();
            SwitchFragment();
            RegisterViewModel();
            
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Pairs with RegisterViewModel in OnResume; without it, each resume would add another
            // copy of every handler.
            UnregisterViewModel();
        }      
        
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            // Without a view model there is no page to save, and the bundle keeps only the base
            // state.
            if (m_licenseRequiredViewModel == null)
                return;

            // The page enum is stored as its int value under the "CurrentPage" key.
            outState.PutInt(RESTORE_PAGE_TAG, (int)m_licenseRequiredViewModel.CurrentPage);
        }

        /// <summary>
        /// Android calls this after OnStart and before OnResume, so the page requests below run
        /// before the handlers are attached, and the OnResume call to SwitchFragment then shows the
        /// restored page.
        /// </summary>
        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);

            if (m_licenseRequiredViewModel == null)
                return;

            // A bundle with no saved page leaves the view model on its initial page.
            if (!savedInstanceState.ContainsKey(RESTORE_PAGE_TAG))
                return;

            var pageToRestore = (LicenseRequiredViewModel.Page)savedInstanceState.GetInt(RESTORE_PAGE_TAG);

            // Both purchase pages restore through the same request, so the view model, not the
            // bundle, decides whether the read-only variant is shown again; Promotion and None are
            // never requested here.
            if (pageToRestore == LicenseRequiredViewModel.Page.InAppPurchase ||
                pageToRestore == LicenseRequiredViewModel.Page.InAppPurchaseReadOnly)
            {
                m_licenseRequiredViewModel.TryEnterIAPPage();
                return;
            }

            if (pageToRestore == LicenseRequiredViewModel.Page.SignIn)
            {
                m_licenseRequiredViewModel.TryEnterSignInPage();
                return;
            }
            
            if (pageToRestore == LicenseRequiredViewModel.Page.SignUp)
            {
                m_licenseRequiredViewModel.TryEnterSignUpPage();
                return;
            }
        }

        /// <summary>
        /// The base back handling is never called, so back never finishes the activity on its own:
        /// the carousel gets the key first, and any other page returns to the promotion page.
        /// </summary>
        public override void OnBackPressed()
        {
            if (m_currentFragment is PromoCarouselFragment)
            {
                var fragment = (PromoCarouselFragment)m_currentFragment;
                fragment.OnBackPressed();

                return;
            }

            if (m_licenseRequiredViewModel != null)
                m_licenseRequiredViewModel.EnterPromotionPage();
        }
        #endregion

        #region ViewModel/View relationship
        private void CreateViewModel()
        {
            // Guards against a second view model if this is called again on the same instance.
            if (m_licenseRequiredViewModel != null)
                return;

            m_licenseRequiredViewModel = new LicenseRequiredViewModel();
            // The view model gets the application-wide view model and client app info from the
            // application object, so the Application must be a RenmevikExpressApplication or this
            // cast throws.
            var applicationViewModel = ((RenmevikExpressApplication)Application).ApplicationController.ApplicationViewModel;
            var clientAppInfo = ((RenmevikExpressApplication)Application).ClientAppInfo;
            m_licenseRequiredViewModel.Initialize(applicationViewModel, clientAppInfo);
        }

        /// <summary>
        /// The subscription and login view models are read at registration time; if the view model
        /// later replaces them, the new objects get no handlers until the next resume.
        /// </summary>
        private void RegisterViewModel()
        {
            if (m_licenseRequiredViewModel != null)
            {
                m_licenseRequiredViewModel.PropertyChanged += OnLicenseRequiredViewModelPropertyChanged;
                if (m_licenseRequiredViewModel.myRenmevikSubscription != null)
                {
                    m_licenseRequiredViewModel.myRenmevikSubscription.PropertyChanged += OnmyRenmevikSubscriptionPropertyChanged;
                }
                if (m_licenseRequiredViewModel.LoginViewModel != null)
                {
                    m_licenseRequiredViewModel.LoginViewModel.PropertyChanged += OnLoginViewModelPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Null checks mirror RegisterViewModel, so a child view model that was null at resume and
        /// set before pause is unsubscribed without error.
        /// </summary>
        private void UnregisterViewModel()
        {
            if (m_licenseRequiredViewModel != null)
            {
                m_licenseRequiredViewModel.PropertyChanged -= OnLicenseRequiredViewModelPropertyChanged;
                if (m_licenseRequiredViewModel.myRenmevikSubscription != null)
                {
                    m_licenseRequiredViewModel.myRenmevikSubscription.PropertyChanged -= OnmyRenmevikSubscriptionPropertyChanged;
                }

                if (m_licenseRequiredViewModel.LoginViewModel != null)
                {
                    m_licenseRequiredViewModel.LoginViewModel.PropertyChanged -= OnLoginViewModelPropertyChanged;
                }
            }
        }

        private void ViewModelToView()
        {
        }

        /// <summary>
        /// Shows an informational dialog only for a connected account (AccountId above 0) whose
        /// subscription is not valid.
        /// </summary>
        protected void DisplaySubscriptionStatus()
        {

            var subscription = m_licenseRequiredViewModel.myRenmevikSubscription;
            if (subscription == null || subscription.AccountId <= 0 || subscription.IsValid == true)
                return;

            string title, message;
            // A missing subscription is reported only when the configuration forces the
            // subscription; otherwise no dialog is shown.
            if (subscription.HasSubscription == false)
            {
                if (m_licenseRequiredViewModel.ApplicationViewModel.ApplicationConfiguration.ForceMyRenmevik == false)
                    return;

                title = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_NOMYRENMEVIK2;
                message = EasyCaptureStrings.IDS_SYNCSTATUS_DESC_NOMYRENMEVIK2;
            }
            else if (subscription.HasExpired)
            {
                title = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_MYRENMEVIKEXPIRED;
                message = EasyCaptureStrings.IDS_SYNCSTATUS_DESC_MYRENMEVIKEXPIRED;
            }
            else
            {
                title = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_UNKNOWN;
                message = EasyCaptureStrings.IDS_SYNCSTATUS_DESC_UNKNOWN;
            }

            using (var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(this, Resource.Style.AlertDialogCustom))
            {
                builder.SetTitle(title);
                builder.SetMessage(message);
                builder.SetCancelable(true);
                // A null listener makes the OK button simply dismiss the dialog.
                builder.SetNegativeButton(EasyCaptureStrings.IDS_OK, (IDialogInterfaceOnClickListener)null);
                var dialog = builder.Create();
                dialog.Show();
            }
        }        
        
        private void OnLicenseRequiredViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The RESTORE_PAGE_TAG constant doubles as the property name, so a CurrentPage change
            // leads to a fragment switch, and any other property goes to ViewModelToView.
            if (BindableObject.IsProperty(sender, e, RESTORE_PAGE_TAG))
            {
                SwitchFragment();
                return;
            }

            ViewModelToView();
        }

        private void OnLoginViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }
        
        /// <summary>
        /// Reacts only to ChannelStatus changes, and only on the sign-in page or the read-only
        /// purchase page, where a newly connected account gets its status dialog.
        /// </summary>
        private void OnmyRenmevikSubscriptionPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "ChannelStatus"))
            {
                if ( m_licenseRequiredViewModel.CurrentPage == LicenseRequiredViewModel.Page.SignIn ||
                     m_licenseRequiredViewModel.CurrentPage == LicenseRequiredViewModel.Page.InAppPurchaseReadOnly)
                {
                    if (m_licenseRequiredViewModel.myRenmevikSubscription.IsConnectedTo)                   
                        DisplaySubscriptionStatus();
                }
            }
        }        
        #endregion

        #region Presentation

        /// <summary>
        /// Reuses the fragment already in the container when it matches the page, such as one the
        /// fragment manager brought back after recreation, so no duplicate is created and the
        /// handlers attach to the visible instance.
        /// </summary>
        private Fragment FindOrCreateFragmentFor(LicenseRequiredViewModel.Page page)
        {
            Fragment fragment =
                (Fragment) SupportFragmentManager.FindFragmentById(Resource.Id.container);
            if (fragment != null && IsFragmentFor(fragment, page))
                return fragment;

            return CreateFragmentFor(page);
        }

        /// <summary>
        /// The None page and any other value throw NotSupportedException; SwitchFragment handles
        /// None before it reaches here.
        /// </summary>
        private Fragment CreateFragmentFor(LicenseRequiredViewModel.Page page)
        {
            if (page == LicenseRequiredViewModel.Page.Promotion)
                return new PromoCarouselFragment();
            else if (page == LicenseRequiredViewModel.Page.SignIn)
                return new LoginDialogFragment();
            else if (page == LicenseRequiredViewModel.Page.SignUp)
                return new CreateAccountDialogFragment();
            else if (page == LicenseRequiredViewModel.Page.InAppPurchase ||
                page == LicenseRequiredViewModel.Page.InAppPurchaseReadOnly)
                return new InAppPurchaseFragment();
            
            throw new NotSupportedException();
        }

        /// <summary>
        /// A null fragment never matches, because the type tests fail. Both purchase pages map to
        /// InAppPurchaseFragment, so moving between them keeps the existing fragment and the
        /// Version set when it was registered.
        /// </summary>
        private bool IsFragmentFor(Fragment fragment, LicenseRequiredViewModel.Page page)
        {
            if ((page == LicenseRequiredViewModel.Page.Promotion && fragment is PromoCarouselFragment) ||
                (page == LicenseRequiredViewModel.Page.SignIn && fragment is LoginDialogFragment) ||
                (page == LicenseRequiredViewModel.Page.SignUp && fragment is CreateAccountDialogFragment) ||
                (page == LicenseRequiredViewModel.Page.InAppPurchase && fragment is InAppPurchaseFragment) ||
                (page == LicenseRequiredViewModel.Page.InAppPurchaseReadOnly && fragment is InAppPurchaseFragment))
                return true;

            return false;
        }

        private void SwitchFragment()
        {
            var page = m_licenseRequiredViewModel.CurrentPage;
            // The None page means the flow is done, so the application controller resumes and no
            // fragment is shown.
            if (page == LicenseRequiredViewModel.Page.None)
            {
                Exit();
                return;
            }    

            // We have the fragment already - nothing to do here
            if (IsFragmentFor(m_currentFragment, page))
                return;

            // Handlers move from the old fragment to the new one before the transaction, so the
            // old fragment can no longer call back into the view model.
            var fragmentNew = FindOrCreateFragmentFor(page);

            UnregisterFragment(m_currentFragment);
            RegisterFragment(fragmentNew);

            int animIn = Android.Resource.Animation.SlideInLeft;
            int animOut = Android.Resource.Animation.SlideOutRight;

            // This check must run before m_currentFragment is reassigned below: a switch between
            // sign-in and sign-up fades, and any other switch slides.
            if ((m_currentFragment is LoginDialogFragment && fragmentNew is CreateAccountDialogFragment) ||
                (m_currentFragment is CreateAccountDialogFragment && fragmentNew is LoginDialogFragment))
            {
                animIn = Android.Resource.Animation.FadeIn;
                animOut = Android.Resource.Animation.FadeOut;
            }

            AndroidX.Fragment.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
            transaction.SetCustomAnimations(animIn, animOut);
            transaction.Replace(Resource.Id.container, fragmentNew);
            // Commit is asynchronous; m_currentFragment is updated right away, so later calls
            // compare against the new fragment even before the transaction runs.
            transaction.Commit();

            m_currentFragment = fragmentNew;
        }

        private void Exit()
        {
            ((RenmevikExpressApplication)Application).ApplicationController.Resume();
        }

        private void RegisterFragment(Fragment fragment)
        {
            // Detaching first keeps handlers from doubling when the same fragment instance is
            // registered again.
            UnregisterFragment(fragment);

            if (fragment is PromoCarouselFragment)
                RegisterPromoCarouselFragment(fragment as PromoCarouselFragment);
            else if (fragment is LoginDialogFragment)
                RegisterLoginFragment(fragment as LoginDialogFragment);
            else if (fragment is CreateAccountDialogFragment)
                RegisterCreateAccountFragment(fragment as CreateAccountDialogFragment);
            else if (fragment is InAppPurchaseFragment)
                RegisterInAppPurchaseFragment(fragment as InAppPurchaseFragment);
        }

        /// <summary>
        /// A null fragment or one of another type matches no branch and is ignored, which makes the
        /// first switch, with no current fragment, a no-op here.
        /// </summary>
        private void UnregisterFragment(Fragment fragment)
        {
            if (fragment is PromoCarouselFragment)
                UnregisterPromoCarouselFragment(fragment as PromoCarouselFragment);
            else if (fragment is LoginDialogFragment)
                UnregisterLoginFragment(fragment as LoginDialogFragment);
            else if (fragment is CreateAccountDialogFragment)
                UnregisterCreateAccountFragment(fragment as CreateAccountDialogFragment);
            else if (fragment is InAppPurchaseFragment)
                UnregisterInAppPurchaseFragment(fragment as InAppPurchaseFragment);
        }

        private void RegisterInAppPurchaseFragment(InAppPurchaseFragment fragment)
        {
            if (fragment == null)
                return;
            // Removes any earlier subscriptions so each event is attached exactly once.
            UnregisterInAppPurchaseFragment(fragment);

            // The full purchase page uses the pre-confirmation layout; the read-only page uses the
            // final layout. The decision reads CurrentPage at registration time.
            fragment.Version = m_licenseRequiredViewModel.CurrentPage == LicenseRequiredViewModel.Page.InAppPurchase ?
                InAppPurchaseFragment.LayoutVersion.PreConfirmation :
                InAppPurchaseFragment.LayoutVersion.Final;

            fragment.SubscribeClicked += OnInAppPurchaseFragmentSubscribeClicked;
            fragment.CancelClicked += OnInAppPurchaseFragmentCancelClicked;
            fragment.UseOtherAccountClicked += OnInAppUseOtherAccountClicked;
        }

        /// <summary>
        /// Logs out first so the sign-in page starts without the account that was signed in.
        /// </summary>
        private void OnInAppUseOtherAccountClicked(object sender, EventArgs e)
        {
            m_licenseRequiredViewModel.LoginViewModel.Logout();
            m_licenseRequiredViewModel.TryEnterSignInPage();
        }

        private void UnregisterInAppPurchaseFragment(InAppPurchaseFragment fragment)
        {
            if (fragment == null)
                return;
            fragment.SubscribeClicked -= OnInAppPurchaseFragmentSubscribeClicked;
            fragment.CancelClicked -= OnInAppPurchaseFragmentCancelClicked;
            fragment.UseOtherAccountClicked -= OnInAppUseOtherAccountClicked;
        }

        private void OnInAppPurchaseFragmentCancelClicked(object sender, EventArgs e)
        {
            m_licenseRequiredViewModel.EnterPromotionPage();
        }

        /// <summary>
        /// Only a signed-in user can buy; otherwise the purchase is replaced by a request for the
        /// sign-up page, and the chosen product is not kept.
        /// </summary>
        private void OnInAppPurchaseFragmentSubscribeClicked(object sender, SkuDetails product)
        {
            if (m_licenseRequiredViewModel.IsSignedIn)
            {
                InAppSubscriptionViewModel.Instance.PurchaseProduct(this, product);
            }
            else
            {
                m_licenseRequiredViewModel.TryEnterSignUpPage();
            }
        }

        private void RegisterPromoCarouselFragment(PromoCarouselFragment fragment)
        {
            if (fragment == null)
                return;
            UnregisterPromoCarouselFragment(fragment);
            // The start button is shown only to users who are not signed in.
            fragment.DisplayStartButton = m_licenseRequiredViewModel.IsSignedIn == false;
            fragment.ShowOptionsImmediately = true;
            fragment.StartClicked += OnPromoCarouselFragmentStartClicked;
            fragment.TryLicenseClicked += OnPromoCarouselFragmentTryLicenseClicked;
        }

        private void UnregisterPromoCarouselFragment(PromoCarouselFragment fragment)
        {
            if (fragment == null)
                return;
            fragment.StartClicked -= OnPromoCarouselFragmentStartClicked;
            fragment.TryLicenseClicked -= OnPromoCarouselFragmentTryLicenseClicked;
        }

        private void OnPromoCarouselFragmentTryLicenseClicked(object sender, EventArgs e)
        {
            // Opens the plans page in whatever app handles a view intent for the link, then
            // records the action as an analytics event with license, try-plan and from-carousel
            // values.
            Android.Content.Intent viewIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://www.vendor.example/Plans?df_source=Android"));
            StartActivity(viewIntent);

            var category = StatisticsTrackingEventCategory.License.ToString();
            var action = StatisticsTrackingEventAction.TryExpressPlan.ToString();
            var label = StatisticsTrackingEventLabel.FromCarousel.ToString();
            ((RenmevikExpressApplication)Application).SendGoogleAnalyticsEvent(category, action, label);
        }

        /// <summary>
        /// Clearing ShowIntro before resuming the controller means the intro is not shown on the
        /// next start.
        /// </summary>
        private void OnPromoCarouselFragmentStartClicked(object sender, EventArgs e)
        {
            ((RenmevikExpressApplication)Application).SettingsManager.EasyCaptureSettings.ShowIntro = false;
            ((RenmevikExpressApplication)Application).ApplicationController.Resume();
        }

        private void RegisterLoginFragment(LoginDialogFragment fragment)
        {
            if (fragment == null)
                return;
            UnregisterLoginFragment(fragment);
           
            // The null-conditional assignment passes null when there is no view model; the
            // unregister method also resets this to null so a detached fragment holds no view
            // model.
            fragment.LoginViewModel = m_licenseRequiredViewModel?.LoginViewModel;
            fragment.SignUpClicked += OnLoginFragmentSignUpClicked;
            fragment.CancelSignInClicked += OnLoginFragmentCancelSignInClicked;
            fragment.FacebookLoginClicked += OnLoginFragmentFacebookLoginClicked;
        }

        private void UnregisterLoginFragment(LoginDialogFragment fragment)
        {
            if (fragment == null)
                return;
            fragment.LoginViewModel = null;
            fragment.SignUpClicked -= OnLoginFragmentSignUpClicked;
            fragment.CancelSignInClicked -= OnLoginFragmentCancelSignInClicked;
            fragment.FacebookLoginClicked -= OnLoginFragmentFacebookLoginClicked;
        }

        /// <summary>
        /// Both sign-in and sign-up through Facebook go to the base activity's FacebookSignIn.
        /// </summary>
        private void OnLoginFragmentFacebookLoginClicked(object sender, EventArgs e)
        {
            FacebookSignIn();
        }

        private void OnLoginFragmentCancelSignInClicked(object sender, EventArgs e)
        {
            m_licenseRequiredViewModel.EnterPromotionPage();
        }

        private void OnLoginFragmentSignUpClicked(object sender, EventArgs e)
        {
            m_licenseRequiredViewModel.TryEnterSignUpPage();
        }

        /// <summary>
        /// Follows the same order as the login fragment: detach, assign the shared login view
        /// model, then attach the four events.
        /// </summary>
        private void RegisterCreateAccountFragment(CreateAccountDialogFragment fragment)
        {
            if (fragment == null)
                return;
            UnregisterCreateAccountFragment(fragment);
            
            fragment.LoginViewModel = m_licenseRequiredViewModel?.LoginViewModel;

            fragment.AccountCreated += OnCreateAccountFragmentAccountCreated;
            fragment.CancelClicked += OnCreateAccountFragmentCancelClicked;
            fragment.SignInClicked += OnCreateAccountFragmentSignInClicked;
            fragment.SignUpWithFacebookClicked += OnCreateAccountFragmentSignUpWithFacebookClicked;
        }

        private void OnCreateAccountFragmentSignUpWithFacebookClicked(object sender, EventArgs e)
        {
            FacebookSignIn();
        }

        private void OnCreateAccountFragmentCancelClicked(object sender, EventArgs e)
        {
            m_licenseRequiredViewModel.EnterPromotionPage();
        }

        private void OnCreateAccountFragmentSignInClicked(object sender, EventArgs e)
        {
            m_licenseRequiredViewModel.TryEnterSignInPage();
        }

        private void OnCreateAccountFragmentAccountCreated(object sender, EventArgs e)
        {
        }

        private void UnregisterCreateAccountFragment(CreateAccountDialogFragment fragment)
        {
            if (fragment == null)
                return;
            // Clears the view model reference along with the handlers, so a replaced fragment no
            // longer holds the shared login view model.
            fragment.LoginViewModel = null;

            fragment.AccountCreated -= OnCreateAccountFragmentAccountCreated;
            fragment.CancelClicked -= OnCreateAccountFragmentCancelClicked;
            fragment.SignInClicked -= OnCreateAccountFragmentSignInClicked;
            fragment.SignUpWithFacebookClicked -= OnCreateAccountFragmentSignUpWithFacebookClicked;
        }
        #endregion

        /// <summary>
        /// The fragment this activity last placed in the container and attached handlers to; null
        /// until the first SwitchFragment.
        /// </summary>
        private Fragment m_currentFragment;
        private LicenseRequiredViewModel m_licenseRequiredViewModel;
        /// <summary>
        /// Key for the saved page in the instance-state bundle and also the property name checked
        /// in PropertyChanged events.
        /// </summary>
        const string RESTORE_PAGE_TAG = "CurrentPage";
    }
}
