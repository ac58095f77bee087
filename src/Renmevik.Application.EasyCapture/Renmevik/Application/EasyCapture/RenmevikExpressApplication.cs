namespace Renmevik.Application.EasyCapture
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using Renmevik.Application.EasyCaptureBase;
    using Renmevik.Common;
    using Renmevik.Common.Statistics;
    using Renmevik.Component.ReporterLib;
    using Renmevik.DCPSecurity.Base;
    using Renmevik.Library.Synchronization;
    using Renmevik.MonoDroidControl;
    using Renmevik.ViewModel;
    using Renmevik.ViewModel.Session;
    using Microsoft.AppCenter;
    using Microsoft.AppCenter.Analytics;
    using Microsoft.AppCenter.Crashes;
    using System;

    /// <summary>
    /// The Renmevik Express Application.
    /// </summary>
    /// <seealso cref="Android.App.Application" />
    /// <seealso cref="Renmevik.MonoDroidControl.ISignInActivityCallback" />
    /// <seealso cref="Renmevik.ViewModel.Session.ISettingsManagerProvider" />
    /// <seealso cref="Renmevik.ViewModel.IServiceViewModel" />
    /// <seealso cref="Renmevik.Common.Statistics.IGoogleAnalyticsSender" />
    [Application(Label = "@string/ApplicationName", Icon = "@drawable/ba_icon")]
    public class RenmevikExpressApplication : Application, ISignInActivityCallback, ISettingsManagerProvider, IServiceViewModel, IGoogleAnalyticsSender
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RenmevikExpressApplication"/> class.
        /// </summary>
        /// <param name="handle">The handle.</param>
        /// <param name="transfer">The transfer.</param>
        public RenmevikExpressApplication(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the application controller.
        /// </summary>
        public ApplicationController ApplicationController
        {
            get
            {
                // Null until ApplicationCoreState.Initialize has finished creating the controller.
                return ApplicationCoreState.Instance.ApplicationController;
            }
        }

        /// <summary>
        /// Gets the application configuration.
        /// </summary>
        public IApplicationConfiguration ApplicationConfiguration
        {
            get
            {
                var controller = ApplicationCoreState.Instance.ApplicationController;

                // Each step is null-checked, so this returns null before startup completes.
                return controller?.ApplicationViewModel?.ApplicationConfiguration;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether remote content activity is the task's root.
        /// </summary>
        public bool RemoteContentActivityIsTaskRoot
        {
            get
            {
                return ApplicationCoreState.Instance.RemoteContentActivityIsTaskRoot;
            }

            set
            {
                ApplicationCoreState.Instance.RemoteContentActivityIsTaskRoot = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether remote content activity is used temporary for navigation.
        /// </summary>
        public bool RemoteContentActivityForNavigation
        {
            get
            {
                return ApplicationCoreState.Instance.RemoteContentActivityForNavigation;
            }

            set
            {
                ApplicationCoreState.Instance.RemoteContentActivityForNavigation = value;
            }
        }

        #endregion

        #region Google Analytics

        /// <summary>
        /// Sends Analytics page view.
        /// </summary>
        /// <param name="url">The screen url, for example: "/settings/display"</param>
        public void SendGoogleAnalyticsPageView(string url)
        {
            ApplicationCoreState.Instance.SendGoogleAnalyticsPageView(url);
        }

        /// <summary>
        /// Sends Analytics event.
        /// </summary>
        /// <param name="category">Event category.</param>
        /// <param name="action">Event action.</param>
        /// <param name="label">Event label.</param>
        /// <param name="sizeInKB">Video size in Kilobyte. The unit should be consistent with iOS.</param>
        public void SendGoogleAnalyticsEvent(string category, string action, string label, float sizeInKB)
        {
            ApplicationCoreState.Instance.SendGoogleAnalyticsEvent(category, action, label, sizeInKB);
        }

        /// <summary>
        /// Sends Analytics event.
        /// </summary>
        /// <param name="category">Event category.</param>
        /// <param name="action">Event action.</param>
        /// <param name="url">Event label.</param>
        public void SendGoogleAnalyticsEvent(string category, string action, string url)
        {
            ApplicationCoreState.Instance.SendGoogleAnalyticsEvent(category, action, url);
        }

        #endregion

        /// <summary>
        /// Called when the application is starting, before any other application objects have been created.
        /// Overriders should call up to this method first. Derived classes can be created to perform
        /// initialization at the process level, such as the creation and initialization of persistent
        /// objects.
        /// </summary>
        public override void OnCreate()
        {
            // The base call comes first, as Android requires for this override.
            base.OnCreate();

            // This must be called here to let the application code enough time to initialize 
            // and get the context for sure from the foreground log.
            RegisterActivityLifecycleCallbacks(new ActivityResumedFromBackground());

            // Initialize App Center
            string appCenterKey = this.Resources.GetString(Resource.String.appcenter_key);
            if (!string.IsNullOrEmpty(appCenterKey))
            {
                // ApplicationCoreState.Initialize starts App Center with the same key, so this
                // start may run twice in one process.
                AppCenter.Start(appCenterKey, typeof(Analytics), typeof(Crashes));
            }
        }

        /// <summary>
        /// This method is for use in emulated process environments. It will never
        /// be called on a production Android device, where processes are removed by
        /// simply killing them; no user code (including this callback) is executed
        /// when doing so.
        /// </summary>
        public override void OnTerminate()
        {
            base.OnTerminate();
        }

        /// <summary>
        /// Android calls this when the app is being closed in a certain way (e.g in background, from the taskbar menu...).
        /// </summary>
        /// <param name="level">Level.</param>
        public override void OnTrimMemory([global::Android.Runtime.GeneratedEnum] TrimMemory level)
        {
            // UiHidden is sent when every UI of the app leaves the screen, which is used here as
            // the signal that the app went to the background.
            if (level == global::Android.Content.TrimMemory.UiHidden)
            {
                // Before startup completes the controller is null and the log line is skipped, but
                // the background flag is still set.
                this.ApplicationController?.ApplicationViewModel.SystemUIHandler.LogInfo("ApplicationLifeCycle --- App goes in background");
                ApplicationLifeCycle.Instance.IsInBackground = true;
            }
        }

        /// <summary>
        /// Backs to main activity.
        /// </summary>
        public void BackToMainActivity()
        {
        }

        /// <summary>
        /// Backs to promo activity.
        /// </summary>
        public void BackToPromoActivity()
        {
        }

        /// <summary>
        /// Gets the login view model.
        /// </summary>
        public ILoginViewModel LoginViewModel
        {
            get
            {
                return ApplicationCoreState.Instance.ApplicationController?.ApplicationViewModel.LoginViewModel;
            }
        }

        /// <summary>
        /// Gets Client App Info
        /// </summary>
        public ClientAppInfo ClientAppInfo
        {
            get { return ApplicationCoreState.Instance.ClientAppInfo; }
        }

        /// <summary>
        /// Gets the facebook application id.
        /// </summary>
        public string FacebookAppId
        {
            get
            {
                return this.Resources.GetString(Resource.String.FacebookAppId);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the cancel sign in is allowed.
        /// </summary>
        public bool CancelSignInAllowed
        {
            get
            {
                // This reads the current foreground activity context and is null when none has
                // been recorded.
                var uiHandler = (Context)((Renmevik.Control.MonoDroid.Presenter.PresenterUIHandler)ViewModelBase.SystemUIHandlerStatic).ActivityContext;

                // Cancel is allowed when login is not forced, or when it is forced but the
                // license-required screen is in front. Throws if called before the controller
                // exists.
                return !ApplicationCoreState.Instance.ApplicationController.ApplicationViewModel.ApplicationConfiguration.ForceLogin
                       || (ApplicationCoreState.Instance.ApplicationController.ApplicationViewModel.ApplicationConfiguration.ForceLogin
                       && uiHandler != null && uiHandler.GetType() == typeof(LicenseRequiredActivity));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the anonymous login is allowed.
        /// </summary>
        public bool AllowAnonymousLogin
        {
            get
            {
                // Like the other sign-in flags, this reads through the controller without a null
                // check, so it is valid only after startup.
                return ApplicationCoreState.Instance.ApplicationController.ApplicationViewModel.ApplicationConfiguration.AllowAnonymousLogin;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the sign up is allowed.
        /// </summary>
        public bool SignUpAllowed
        {
            get
            {
                return ApplicationCoreState.Instance.ApplicationController.ApplicationViewModel.ApplicationConfiguration.AllowSignUp;
            }
        }

        /// <summary>
        /// Gets a value indicating whether facebook sign in is allowed.
        /// </summary>
        public bool FacebookSignInAllowed
        {
            get
            {
                return ApplicationCoreState.Instance.ApplicationController.ApplicationViewModel.ApplicationConfiguration.AllowFacebookSignIn;
            }
        }

        /// <summary>
        /// Gets the settings manager.
        /// </summary>
        public ISettingsManager SettingsManager
        {
            get
            {
                return ApplicationCoreState.Instance.SettingsManager;
            }
        }

        /// <summary>
        /// Activity resumed callback.
        /// </summary>
        private class ActivityResumedFromBackground : Java.Lang.Object, Android.App.Application.IActivityLifecycleCallbacks
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ActivityResumedFromBackground"/> class.
            /// </summary>
            public ActivityResumedFromBackground()
            {
            }

            /// <summary>
            /// Called when activity is created.
            /// </summary>
            /// <param name="activity">Activity.</param>
            /// <param name="savedInstanceState">Saved instance state.</param>
            public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
            {
            }

            /// <summary>
            /// Called when activity is destroyed.
            /// </summary>
            /// <param name="activity">Activity.</param>
            public void OnActivityDestroyed(Activity activity)
            {
            }

            /// <summary>
            /// Called when the activity is paused.
            /// </summary>
            /// <param name="activity">Activity.</param>
            public void OnActivityPaused(Activity activity)
            {
            }

            /// <summary>
            /// Called when the states of activity is saved.
            /// </summary>
            /// <param name="activity">Activity.</param>
            /// <param name="outState">Out state.</param>
            public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
            {
            }

            /// <summary>
            /// Called when the activity is started.
            /// </summary>
            /// <param name="activity">Activity.</param>
            public void OnActivityStarted(Activity activity)
            {
            }

            /// <summary>
            /// Called when the activity is stopped.
            /// </summary>
            /// <param name="activity">Activity.</param>
            public void OnActivityStopped(Activity activity)
            {
            }

            /// <summary>
            /// Called when the activity is resumed.
            /// </summary>
            /// <param name="activity">Activity.</param>
            public void OnActivityResumed(Activity activity)
            {
                // Get back from background
                if (ApplicationCoreState.Instance.ApplicationController != null && ApplicationLifeCycle.Instance.IsInBackground)
                {
                    ApplicationCoreState.Instance.ApplicationController.ApplicationViewModel.SystemUIHandler.LogInfo("ApplicationLifeCycle --- App comes back from the background");
                    // Retry based on last error feedback
                    SynchronizationScheduler.Instance.ScheduleSynchronization();

                    // Change the current state
                    ApplicationLifeCycle.Instance.IsInBackground = false;
                }
            }
        }
    }
}
