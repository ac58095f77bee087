/*
 * Shows a promotion screen whose title, message and image come from intent extras keyed by the
 * three public constants. It offers one button to try or renew a subscription and one to log in.
 * On resume, a logged-in user does not see the login button, and the screen closes at once if the
 * subscription is valid. Otherwise it listens for subscription changes and closes as soon as the
 * subscription becomes valid. That listener is added on resume and removed on each pause, while
 * the button handlers are removed and the buttons disposed in OnDestroy.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat;
using AndroidX.AppCompat.App;
using Android.Views;
using Android.Widget;
using Renmevik.Application.EasyCaptureBase;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Model.Session;
using Renmevik.Library.Synchronization;

namespace Renmevik.Application.EasyCapture
{
    [Activity (Label = "@string/ApplicationName", Theme = "@style/RenmevikExpressTheme", ResizeableActivity = true)]
    public class PromoMyRenmevikActivity : AppCompatActivity
    {
        /// <summary>
        /// Extra keys shared with the code that starts this activity; a missing key leaves the
        /// layout's own content in place.
        /// </summary>
        public static string PromoTitle = "PromoTitle";
        public static string PromoText = "PromoText";
        public static string PromoImageId = "PromoImageId";

        Android.Widget.Button m_tryOrRenewMyRenmevikButton;
        Android.Widget.Button m_start;

        public PromoMyRenmevikActivity ()
		{
		}

		protected PromoMyRenmevikActivity (System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			this.SetContentView (Resource.Layout.promo_my_renmevik);

			var receivingIntent = this.Intent;
			// Each view is filled only when the intent carries its key, and the using block
			// disposes just the managed wrapper after setup.
			using (var title = FindViewById<TextView> (Resource.Id.promo_title)) {
				if ((title != null) && (receivingIntent.Extras.ContainsKey (PromoTitle))) {
					title.Text = receivingIntent.Extras.GetString (PromoTitle);
				}
			}
			using (var message = FindViewById<TextView> (Resource.Id.promo_message)) {
				if ((message != null) && (receivingIntent.Extras.ContainsKey (PromoText))) {
					message.Text = receivingIntent.Extras.GetString (PromoText);
				}
			}
			using (var imageView = FindViewById<ImageView> (Resource.Id.promo_image)) {
				if ((imageView != null) && (receivingIntent.Extras.ContainsKey (PromoImageId))) {
					// The extra holds a drawable resource id, so it is read with GetInt.
					imageView.SetImageDrawable (UIHelper.GetDrawable (this, receivingIntent.Extras.GetInt (PromoImageId)));
				}
			}
			m_tryOrRenewMyRenmevikButton = FindViewById<Button> (Resource.Id.promo_try_myrenmevik_button);
			if (m_tryOrRenewMyRenmevikButton != null) {
				m_tryOrRenewMyRenmevikButton.Text = EasyCaptureStrings.IDS_PROMO_TRYMYRENMEVIK2;
				m_tryOrRenewMyRenmevikButton.Click += TryOrRenewMyRenmevikButton_Click;
			}
			m_start = FindViewById<Button> (Resource.Id.promo_start_button);
			if (m_start != null) {
				m_start.Text = EasyCaptureStrings.IDS_LOGIN;
				m_start.Click += Start_Click;
			}
		}

		protected override void OnDestroy ()
		{
			if (m_tryOrRenewMyRenmevikButton != null) {
				m_tryOrRenewMyRenmevikButton.Click -= TryOrRenewMyRenmevikButton_Click;
				m_tryOrRenewMyRenmevikButton.Dispose ();
				m_tryOrRenewMyRenmevikButton = null;
			}
			if (m_start != null) {
				m_start.Click -= Start_Click;
				m_start.Dispose ();
				m_start = null;
			}
			base.OnDestroy ();
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			// Nothing changes for a user who is not logged in: the login button stays visible and
			// no listener is added.
			var isUserLoggedIn = (this.Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel.LoginViewModel.IsUserLoggedIn;
			if (isUserLoggedIn) {
				if (m_start != null) {
					m_start.Visibility = ViewStates.Invisible;
				}
				var myRenmevikSubscription = SynchronizationScheduler.Instance.myRenmevikSubscription;
				if (myRenmevikSubscription != null) {
					if (myRenmevikSubscription.IsValid) {
						this.Finish ();
					} else {
						// Added only while the subscription is not valid; OnPause removes it, and
						// removing a handler that was never added has no effect.
						myRenmevikSubscription.PropertyChanged += MyRenmevikSubscription_PropertyChanged;
						// An expired subscription relabels the button as renew, matching the
						// branch its click handler takes for the same state.
						if ((myRenmevikSubscription.HasExpired) && (m_tryOrRenewMyRenmevikButton != null)) {
							m_tryOrRenewMyRenmevikButton.Text = EasyCaptureStrings.IDS_RENEW_MYRENMEVIK;
						}
					}
				}
			}
		}

		protected override void OnPause ()
		{
			var myRenmevikSubscription = SynchronizationScheduler.Instance.myRenmevikSubscription;
			if (myRenmevikSubscription != null) {
				myRenmevikSubscription.PropertyChanged -= MyRenmevikSubscription_PropertyChanged;
			}
			base.OnPause ();
		}

		/// <summary>
		/// Ignores which property changed and rechecks the validity of the scheduler's current
		/// subscription on every notification.
		/// </summary>
		private void MyRenmevikSubscription_PropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			var myRenmevikSubscription = SynchronizationScheduler.Instance.myRenmevikSubscription;
			if ((myRenmevikSubscription != null) && (myRenmevikSubscription.IsValid)) {
				this.Finish ();
			}
		}

		private void TryOrRenewMyRenmevikButton_Click(object sender, System.EventArgs e)
		{
			var myRenmevikSubscription = SynchronizationScheduler.Instance.myRenmevikSubscription;
			// With no subscription object, the button does nothing.
			if (myRenmevikSubscription != null) {
				if (myRenmevikSubscription.HasExpired) {
					// The builder gets false when the server base URL contains dcpdev and true
					// otherwise, and the tracking info carries the package name and its version
					// name.
					var uriBuilder = new Renmevik.Library.Web.PermaLinkBuilder(!Renmevik.Model.WebSession.WebServiceClientMobileAdapter.ServerBaseUrl.Contains ("dcpdev"));
					var permaLink = uriBuilder.BuildPermaLink (Renmevik.Library.Web.PermaLinkTarget.RenewMyRenmevikPremium, new Renmevik.Common.Statistics.AppTrackingInfoBase (Common.Statistics.StatisticsAppType.RenmevikExpress)
															  {
						Edition = this.PackageName,
															  AppVersion = this.PackageManager.GetPackageInfo (this.PackageName, 0).VersionName
					});
					var uri = Android.Net.Uri.Parse (permaLink);
					var intent = new Android.Content.Intent (Intent.ActionView,  uri);
					StartActivity (intent);
					// Each branch logs a License event with the same label, and its action tells a
					// renewal apart from a trial.
					var category = Common.Statistics.StatisticsTrackingEventCategory.License.ToString();
					var action = Common.Statistics.StatisticsTrackingEventAction.RenewExpressPlan.ToString();
					var label = Common.Statistics.StatisticsTrackingEventLabel.FromPromoInDFExpress.ToString();
					(Application as RenmevikExpressApplication).SendGoogleAnalyticsEvent(category, action, label);
					
				} else {
					// For a subscription that has not expired, this opens the fixed plans page and
					// records a try-plan event instead.
					var intent = new Android.Content.Intent(Intent.ActionView, Android.Net.Uri.Parse ("http://www.plans.example/Plans?df_source=Android"));
					StartActivity (intent);
					var category = Common.Statistics.StatisticsTrackingEventCategory.License.ToString();
					var action = Common.Statistics.StatisticsTrackingEventAction.TryExpressPlan.ToString();
					var label = Common.Statistics.StatisticsTrackingEventLabel.FromPromoInDFExpress.ToString();
					(Application as RenmevikExpressApplication).SendGoogleAnalyticsEvent(category, action, label);
				}
			}
		}

		/// <summary>
		/// Opens the login dialog through the application controller; a later OnResume hides this
		/// button once the user is logged in.
		/// </summary>
		private void Start_Click(object sender, System.EventArgs e)
		{
			(this.Application as RenmevikExpressApplication).ApplicationController.LoginDialog (false);
		}
	}
}
