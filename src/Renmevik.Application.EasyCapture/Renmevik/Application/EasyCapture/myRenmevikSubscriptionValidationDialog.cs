/*
 * Builds a non-cancelable alert explaining why the sync subscription cannot be used, choosing its
 * title, message and an optional neutral button from the scheduler's subscription state. The
 * checks run in order: no subscription, then expired, then quota exceeded, and any other state
 * falls to an unknown-state text. A neutral button is added only in the first two cases, and
 * OnResume repeats those two checks to attach the button's click action. That action opens a plans
 * page or a renewal permalink and sends an analytics event. Cancel closes the dialog, and it also
 * logs the user out when the configuration forces the subscription.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Renmevik.Application.EasyCaptureBase.Resources;
using System;

namespace Renmevik.Application.EasyCapture
{
	public class myRenmevikSubscriptionValidationDialog : AndroidX.AppCompat.App.AppCompatDialogFragment
	{
		public static myRenmevikSubscriptionValidationDialog CreateDialog()
		{
			var fragment = new myRenmevikSubscriptionValidationDialog();
			fragment.Cancelable = false;
			return fragment;
		}

		protected myRenmevikSubscriptionValidationDialog(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
			: base(handle, transfer)
		{
		}

		public myRenmevikSubscriptionValidationDialog()
		{
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			Dialog dialog = null;

			using (var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity, Resource.Style.AppCompatAlertDialogStyle))
			{
				string title, message;

				// The first true check wins: a missing subscription is reported before expiry, and
				// expiry before an exceeded quota.
				if (!Library.Synchronization.SynchronizationScheduler.Instance.myRenmevikSubscription.HasSubscription)
				{
					title = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_NOMYRENMEVIK2;
					message = EasyCaptureStrings.IDS_SYNCSTATUS_DESC_NOMYRENMEVIK2;
					builder.SetNeutralButton(EasyCaptureStrings.IDS_PROMO_TRYMYRENMEVIK2, delegate { });
				}
				else if (Library.Synchronization.SynchronizationScheduler.Instance.myRenmevikSubscription.HasExpired)
				{
					title = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_MYRENMEVIKEXPIRED;
					message = EasyCaptureStrings.IDS_SYNCSTATUS_DESC_MYRENMEVIKEXPIRED;
					builder.SetNeutralButton(EasyCaptureStrings.IDS_RENEW_MYRENMEVIK, delegate { });
				}
				else if (Library.Synchronization.SynchronizationScheduler.Instance.myRenmevikSubscription.IsQuotaExceeded)
				{
					title = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_INVALIDMYRENMEVIK;
					// No neutral button is added here, and neither of OnResume's branches matches
					// this state.
					message = EasyCaptureStrings.IDS_SYNCSTATUS_DESC_MYRENMEVIKEXCEEDED;
				}
				else
				{
					title = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_UNKNOWN;
					message = EasyCaptureStrings.IDS_SYNCSTATUS_DESC_UNKNOWN;
				}

				builder.SetTitle(title);
				builder.SetMessage(message);
				builder.SetCancelable(false);
				builder.SetNegativeButton(Renmevik.MonoDroidControl.Resources.MonoDroidStrings.IDS_CANCEL,
					delegate
					{
						// Besides closing the dialog, Cancel signs the user out when the
						// configuration sets ForceMyRenmevik.
						if (((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.ForceMyRenmevik)
							((RenmevikExpressApplication)Activity.Application).LoginViewModel.Logout();
					});

				dialog = builder.Create();
			}

			return dialog;
		}

		public override void OnResume()
		{
			base.OnResume();

			// Lets long titles wrap instead of being cut to one line; the lookup can return null
			// if the alert layout has no view with that id.
			using (var msgView = Dialog.FindViewById<TextView>(Resource.Id.alertTitle))
			{
				if (msgView != null)
					msgView.SetSingleLine(false);
			}

			// The click action is attached here because AlertDialog buttons are only reachable
			// after the dialog is shown; the conditions mirror the ones in OnCreateDialog.
			using (var neutralButton = ((AndroidX.AppCompat.App.AlertDialog)Dialog).GetButton((int)DialogButtonType.Neutral))
			{
				if (neutralButton != null)
				{
					if (!Library.Synchronization.SynchronizationScheduler.Instance.myRenmevikSubscription.HasSubscription)
					{
						neutralButton.Click += (object sender, EventArgs e) =>
						{
							Android.Net.Uri uri = Android.Net.Uri.Parse("http://www.videoplans.example/Plans?df_source=Android");
							Intent intent = new Intent(Intent.ActionView, uri);
							StartActivity(intent);
							// The analytics event is built from the License category, the
							// TryExpressPlan action and the FromSignIn label, each sent as its
							// enum name.
							string strActionString = Common.Statistics.StatisticsTrackingEventCategory.License.ToString();
							string strCategoryActionLabelString = Common.Statistics.StatisticsTrackingEventAction.TryExpressPlan.ToString();
							string strCurrentScreenName = Common.Statistics.StatisticsTrackingEventLabel.FromSignIn.ToString();
							((RenmevikExpressApplication)Activity.Application).SendGoogleAnalyticsEvent(strActionString, strCategoryActionLabelString, strCurrentScreenName);
						};
					}
					else if (Library.Synchronization.SynchronizationScheduler.Instance.myRenmevikSubscription.HasExpired)
					{
						neutralButton.Click += (object sender, EventArgs e) =>
						{
							var webSessionServiceContext = Model.WebSession.WebServiceClientMobileAdapter.ServerBaseUrl;
							// The builder receives false when the server base URL contains
							// "dcpdev", and true otherwise.
							var permaLinkBuilder = new Library.Web.PermaLinkBuilder(!webSessionServiceContext.Contains("dcpdev"));
							// The link carries the app type, the package name as the edition and
							// the installed version name.
							var permaLinkUri = permaLinkBuilder.BuildPermaLink(Library.Web.PermaLinkTarget.RenewMyRenmevikPremium, new Common.Statistics.AppTrackingInfoBase(Common.Statistics.StatisticsAppType.RenmevikExpress)
							{
								Edition = Activity.PackageName,
								AppVersion = Activity.PackageManager.GetPackageInfo(Activity.PackageName, 0).VersionName
							});
							Android.Net.Uri uri = Android.Net.Uri.Parse(permaLinkUri);
							Intent intent = new Intent(Intent.ActionView, uri);
							StartActivity(intent);
							string strActionString = Common.Statistics.StatisticsTrackingEventCategory.License.ToString();
							string strCategoryActionLabelString = Common.Statistics.StatisticsTrackingEventAction.RenewExpressPlan.ToString();
							string strCurrentScreenName = Common.Statistics.StatisticsTrackingEventLabel.FromSignIn.ToString();
							((RenmevikExpressApplication)Activity.Application).SendGoogleAnalyticsEvent(strActionString, strCategoryActionLabelString, strCurrentScreenName);
						};
					}
				}
			}
		}

	}

}
