namespace Renmevik.Application.EasyCapture
{
    using Android.App;
    using Android.Content.PM;
    using Renmevik.Common.Statistics;
    using Renmevik.Component.Media;
    using Renmevik.Component.ReporterLib;
    using Renmevik.Control.MonoDroid.Presenter;
    using Renmevik.DCPSecurity.Base;
    using Renmevik.ViewModel.Media;
    using Renmevik.ViewModel.Session;
    using Renmevik.ViewModel.Tagger;
    using Firebase.Analytics;
    using Microsoft.AppCenter;
    using Microsoft.AppCenter.Analytics;
    using Microsoft.AppCenter.Crashes;
    using System;
    using ApplicationLifeCycle = Renmevik.Common.ApplicationLifeCycle;

    /// <summary>
    /// The application core state.
    /// </summary>
    sealed class ApplicationCoreState : IGoogleAnalyticsSender
    {
        #region Private member variables

        /// <summary>
        /// The application controller
        /// </summary>
        private ApplicationController m_applicationController;

        /// <summary>
        /// Client App Info
        /// </summary>
        private ClientAppInfo m_clientAppInfo;

        /// <summary>
        /// The settings manager instance
        /// </summary>
        private SettingsManager m_settingsManager;

        /// <summary>
        /// The presenter UIHandler instance
        /// </summary>
        private PresenterUIHandler m_uiHandler;

        /// <summary>
        /// The Firebase Analytics instance.
        /// </summary>
        private FirebaseAnalytics m_firebaseAnalytics;

        #endregion

        /// <summary>
        /// Updates the fireBase token.
        /// </summary>
        /// <param name="token">The fireBase token.</param>
        public void UpdateFireBaseToken(string token)
        {
            // A null or empty token is ignored, so an earlier token stays in place rather than
            // being cleared.
            if (string.IsNullOrEmpty(token))
            {
                return;
            }

            // This can run before Initialize, so the info object is created here on demand;
            // Initialize then reuses it and keeps the token.
            if (m_clientAppInfo == null)
            {
                m_clientAppInfo = new ClientAppInfo();
            }

            m_clientAppInfo.FirebaseToken = token;
        }

        #region Public methods

        /// <summary>
        /// Initializes the specified context.
        /// </summary>
        /// <param name="application">The application.</param>
        public async void Initialize(Application application)
        {
            // The controller is only set at the end of a successful run, so this guard makes
            // repeated calls no-ops once startup has finished.
            if (m_applicationController != null)
            {
                return;
            }

            // Create the PresenterUIHandler.
            string initialText = application.Resources.GetString(Resource.String.InitializationMessage);
            // The UI handler is created first because the logger, analytics setup and controller
            // all log or report through it.
            m_uiHandler = new PresenterUIHandler(initialText);

            // Initialize the activity lifecycle callback to get the latest foreground activity in the PresenterUIHandler.
            application.RegisterActivityLifecycleCallbacks(new ActivityResumedCallback(m_uiHandler));

            // A token delivered earlier through UpdateFireBaseToken must survive, so an existing
            // info object is reused instead of replaced.
            if (m_clientAppInfo == null)
            {
                m_clientAppInfo = new ClientAppInfo();
            }

            // The Guid constructor throws if the resource string is not in Guid format, which
            // aborts the rest of startup.
            m_clientAppInfo.ProductCode = new Guid(application.Resources.GetString(Resource.String.ProductCode));
            // Android ID is used as the per-device identity; it is scoped to the signing key and
            // can change after a factory reset.
            m_clientAppInfo.ProductUniqueId = Android.Provider.Settings.Secure.GetString(application.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
            // Version name is read from the package manifest; flag 0 requests no extra package
            // details.
            m_clientAppInfo.ProductVersion = application.PackageManager.GetPackageInfo(application.PackageName, 0).VersionName;

            // Initialize component logger for the media component. 
            InitializeMediaComponentLogger(m_uiHandler);

            // Initialize settings
            InitializeSettings();

            //Initialize Google Analytics
            StartNewGoogleAnalyticsSession(application);

            // Initialize App Center
            string appCenterKey = application.Resources.GetString(Resource.String.appcenter_key);
            // App Center is started only when a key is configured, so builds without a key run
            // without crash reporting.
            if (!string.IsNullOrEmpty(appCenterKey))
            {
                AppCenter.Start(appCenterKey, typeof(Analytics), typeof(Crashes));
            }

            // The controller is created before the await so that other code sees a non-null
            // controller while the token is still being fetched.
            m_applicationController = new ApplicationController(m_clientAppInfo, m_uiHandler, application.ApplicationContext, m_settingsManager);
            // This async void method returns to the caller here; the token is written and login
            // runs only after messaging setup completes, and any exception from it is not caught
            // here.
            m_clientAppInfo.FirebaseToken = await RenmevikFBMessagingService.SetUp(application.ApplicationContext);
            // Login starts only after the push token is known, so the token can be sent with the
            // sign-in.
            m_applicationController.ProcessLogin();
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
                return m_applicationController;
            }
        }

        /// <summary>
        /// Gets the application configuration.
        /// </summary>
        public EasyCaptureBase.IApplicationConfiguration ApplicationConfiguration
        {
            get
            {
                // Returns null until Initialize has created the controller.
                return m_applicationController?.ApplicationViewModel.ApplicationConfiguration;
            }
        }

        /// <summary>
        /// Gets the login view model.
        /// </summary>
        public ILoginViewModel LoginViewModel
        {
            get
            {
                return m_applicationController?.ApplicationViewModel.LoginViewModel;
            }
        }

        /// <summary>
        /// Gets Client App Info
        /// </summary>
        public ClientAppInfo ClientAppInfo
        {
            get { return m_clientAppInfo; }
        }

        /// <summary>
        /// Gets the settings manager.
        /// </summary>
        public ISettingsManager SettingsManager
        {
            get
            {
                return m_settingsManager;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether remote content activity is the task's root.
        /// </summary>
        public bool RemoteContentActivityIsTaskRoot { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether remote content activity is used temporary for navigation.
        /// </summary>
        public bool RemoteContentActivityForNavigation { get; set; }

        #endregion

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static ApplicationCoreState Instance
        {
            get
            {
                // The nested class defers creating the instance until Instance is first read, and
                // the runtime's type initializer makes that creation happen once.
                return Nested.m_instance;
            }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="ApplicationCoreState"/> class from being created.
        /// </summary>
        private ApplicationCoreState()
        {
        }

        #region Google Analytics

        /// <summary>
        /// Sends Analytics page view.
        /// </summary>
        /// <param name="url">The screen url, for example: "/settings/display" </param>
        public void SendGoogleAnalyticsPageView(string url)
        {
            try
            {
                // Analytics may have failed to start, in which case page views are dropped
                // silently.
                if (m_firebaseAnalytics == null)
                {
                    return;
                }

                Android.OS.Bundle bundle = new Android.OS.Bundle();
                // The screen path goes under the "view_item" key, for example "/settings/display".
                bundle.PutString("view_item", url);

                m_firebaseAnalytics.LogEvent(StatisticsTrackingKey.Screen, bundle);
            }
            catch (Exception e)
            {
                // Failures are only logged so that analytics never breaks the screen that reported
                // it.
                m_uiHandler.LogError(string.Format("A Firebase Analytics logging of a screen has failed"), e);
            }
        }

        /// <summary>
        /// Sends Analytics event.
        /// </summary>
        /// <param name="category">Event category</param>
        /// <param name="action">Event action</param>
        /// <param name="label">Event label</param>
        public void SendGoogleAnalyticsEvent(string category, string action, string label)
        {
            SendGoogleAnalyticsEvent(category, action, label, 0);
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
            try
            {
                //The same Bundle doesn't work when passing to both setValue and send.
                //Don't reuse the same Bundle, and always create a new one.
                var bundle = new Android.OS.Bundle();
                bundle.PutString(StatisticsTrackingEventKey.Category, category);
                bundle.PutString(StatisticsTrackingEventKey.Action, action);
                bundle.PutString(StatisticsTrackingEventKey.Label, label);
                // The size is floored and sent as text, for example 1536.9 KB becomes "1536";
                // events without a size send "0".
                bundle.PutString(StatisticsTrackingEventKey.Value, Math.Floor(sizeInKB).ToString());

                // Unlike the page view path there is no null check here; if analytics failed to
                // start, the resulting exception is caught and logged below.
                m_firebaseAnalytics.LogEvent(StatisticsTrackingKey.TrackingEvent, bundle);
            }
            catch (Exception e)
            {
                m_uiHandler.LogError(string.Format("A Firebase Analytics logging of an event has failed"), e);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Initializes the media component loggers.
        /// </summary>
        /// <param name="componentLogger">Component logger instance.</param>
        private void InitializeMediaComponentLogger(IComponentLogger componentLogger)
        {
            // The media component logs through this static logger, so this must run before any
            // media code writes a log.
            Logger.ComponentLogger = componentLogger;
        }

        /// <summary>
        /// Initializes application settings.
        /// </summary>
        private void InitializeSettings()
        {
            m_settingsManager = new SettingsManager();

            // Other setting
            TaggerSettings taggerSettings = new TaggerSettings();
            // This version's playback settings have no default speed; the preview source keeps InitParams' default.
            IPlaybackSettings playbackSettings = new PlaybackSettings(playListPlayAll: false, autoPlay: false, previewVideoSource: 0);

            m_settingsManager.TaggerSettings = taggerSettings;
            m_settingsManager.PlaybackSettings = playbackSettings;
        }

        /// <summary>
        /// Initializes Google Analytics session
        /// </summary>
        private void StartNewGoogleAnalyticsSession(Application application)
        {
            try
            {
                // A failure leaves the field null; sending methods then skip or log instead of
                // stopping startup.
                m_firebaseAnalytics = FirebaseAnalytics.GetInstance(application);
            }
            catch (Exception ex)
            {
                m_uiHandler.LogError(string.Format("The initialization of Firebase Analytics failed"), ex);
            }
        }

        #endregion

        /// <summary>
        /// Nested class for static initialzation.
        /// </summary>
        private class Nested
        {
            /// <summary>
            /// The singleton instance.
            /// </summary>
            internal static readonly ApplicationCoreState m_instance = new ApplicationCoreState();

            /// <summary>
            /// Prevents a default instance of the <see cref="Nested"/> class from being created.
            /// </summary>
            public Nested()
            {
            }
        }
    }
}
