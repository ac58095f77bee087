/*
 * The launcher activity, also opened by view intents for the listed video and short-link hosts,
 * initializes the application core state on first creation and then routes the launch in OnResume.
 * A push-notification intent is tried first, then a shared-link intent, and otherwise the
 * application controller is resumed if it is initialized. When a notification or link needs the
 * network and none is available, an alert is shown whose OK button resumes the controller. A
 * recreated instance skips both initialization and routing.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using Renmevik.MonoDroidControl.Resources;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.LibraryCore.WebServices;
using Intent = Android.Content.Intent;
using Renmevik.Library.Base;

namespace Renmevik.Application.EasyCapture
{
	[Activity(
		Label = "@string/ApplicationName", 
		Theme = "@style/BrandedApp.Splash",
		NoHistory = true,
		MainLauncher = true,
		ResizeableActivity = true)]

	[IntentFilter(
		new[] { Intent.ActionView },
		Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
		DataSchemes = new[] { "https", "http" },
		DataHosts = new[] { "www.videoportal.example", "videoportal.example" },
		DataPathPatterns = new[] { "/Player.*", "/Videos.*", "/PlayerPlaylist.*", "/Dispatch.*" },
		AutoVerify = true)]

	[IntentFilter(
		new[] { Intent.ActionView },
		Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
		DataSchemes = new[] { "https", "http" },
		DataHosts = new[] { "shortlink.example" },
		DataPathPattern = "/.*",
		AutoVerify = true)]

	public class SplashScreenActivity : AppCompatActivity
	{
		bool m_isRecreated = false;

		public SplashScreenActivity()
		{
		}

		public SplashScreenActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// This test must stay here in the code
			// Android rebuild its state and go directly with onResume
			// We don't want to process link or notification again
			// m_isRecreated becomes false when we create instanciate a new Activity
			// On Android 8 the activity is directly recreated so savedInstanceState becomes not null
			m_isRecreated = (savedInstanceState != null);
			if (m_isRecreated)
			{
				return;
			}

			// take the opportunity to initialize the app !!!
			ApplicationCoreState.Instance.Initialize(Application);
		}

		protected override void OnResume()
		{
			base.OnResume();

			if (m_isRecreated)
			{
				return;
			}

			if (HonorIntentAsPushNotification())
			{
				return;
			}

			if (HonorIntentAsSharedLink())
			{
				return;
			}

			// Reached when neither handler claimed the intent, including a notification whose
			// payload failed to convert, which returns false and falls through the shared-link
			// check to here.
			if (ApplicationCoreState.Instance.ApplicationController.ApplicationIsInitialized)
			{
				// Launch normal operation
				ApplicationCoreState.Instance.ApplicationController.Resume();
			}
		}

		protected bool CheckNetworkAvailability()
		{
			if (!Renmevik.Common.NetworkInformation.Instance.IsNetworkAvailable)
			{
				using (var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this, Resource.Style.AppCompatAlertDialogStyle))
				{
					alert.SetMessage(EasyCaptureStrings.IDS_NO_INTERNET_FOR_REMOTE_ACCESS);
					// The OK button resumes the controller anyway, so the app continues to its
					// normal start without the notification or link.
					alert.SetPositiveButton(MonoDroidStrings.IDS_OK, (x, y) => { ApplicationCoreState.Instance.ApplicationController.Resume(); });
					alert.SetCancelable(false);
					alert.Create().Show();
					return false;
				}
			}

			return true;
		}

		protected bool HonorIntentAsPushNotification()
		{
			if (!PushNotificationHelpers.IsIntentPushNoticationContent(this.Intent))
			{
				return false;
			}

            if (!CheckNetworkAvailability())
            {
                // Returning true marks the intent as handled, so OnResume does not try the
                // shared-link path or resume while the alert is up.
                return true;
            }

			ContentPushNotification contentNotification = PushNotificationHelpers.IntentToContentPushNotication(this.Intent);
			if (contentNotification == null)
			{
				ApplicationCoreState.Instance.ApplicationController.SystemUIHandler.LogError(string.Format("Notification payload could not be unmarshalled into a ContentPushNotification instance - Giving-up"));
				return false;
			}

			Renmevik.Library.Common.IApplicationContext applicationContext = Renmevik.Library.Common.PushNotificationToApplicationContext.CreateApplicationContext(contentNotification, SortingContext.SortOrderEnum.OrderByDate, false);
			if (applicationContext == null)
			{
				ApplicationCoreState.Instance.ApplicationController.SystemUIHandler.LogError(string.Format("Unable to retrieve application context from ContentPushNotification - Giving-up"));
				return false;
			}

			// The return value is ignored here; Resume runs only when the controller is already
			// initialized.
			ApplicationCoreState.Instance.ApplicationController.TryOrScheduleOpenTVContext(applicationContext);
			if (ApplicationCoreState.Instance.ApplicationController.ApplicationIsInitialized)
			{
				ApplicationCoreState.Instance.ApplicationController.Resume();
			}

			return true;
		}

		protected bool HonorIntentAsSharedLink()
		{
			// Non-link intents, such as a plain launcher start, return false and fall through to
			// the normal resume.
			if (!SharedLinkHelpers.IsIntentOpenRenmevikTVLink(this.Intent))
                return false;

			if (!CheckNetworkAvailability())
			{
			    return true;
            }

			// Resume is called only when TryOrScheduleOpenTVContext returns false and the
			// controller is initialized; the method returns true either way, so OnResume does
			// nothing more.
			if ((!ApplicationCoreState.Instance.ApplicationController.TryOrScheduleOpenTVContext(SharedLinkHelpers.IntentToLink(this.Intent))) &&
				(ApplicationCoreState.Instance.ApplicationController.ApplicationIsInitialized))
			{
				ApplicationCoreState.Instance.ApplicationController.Resume();
			}

			return true;
		}
	}
}
