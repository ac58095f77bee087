/*
 * Fragment that shows the subscription offer and turns its buttons into events for a host.
 * OnCreateView inflates a small-screen or large-screen layout, and SetupUx finds the views, fills
 * the static texts, wires the buttons and applies the layout version. OnStart re-subscribes to the
 * button clicks and to the shared InAppSubscriptionViewModel, then loads the first product to fill
 * the title, price and subscribe button. OnStop drops those subscriptions, and OnDestroyView
 * unhooks, disposes and clears the three buttons. View-model notifications are handled through
 * dispatcher calls that show message or failure dialogs, or that disable the buttons while a
 * purchase is running.
 */
using System;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using ApplicationResources = Renmevik.Application.EasyCaptureBase;
using Renmevik.Common;
using Renmevik.Application.EasyCaptureBase;
using System.ComponentModel;
using Android.Content;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.BillingClient.Api;
using System.Xml;
using System.Collections.Generic;
using Java.Util;
using System.Windows;
using Java.IO;
using Renmevik.MonoX;

namespace Renmevik.Application.EasyCapture
{
	public class InAppPurchaseFragment: Fragment
	{
		public enum LayoutVersion
		{
			PreConfirmation = 0,
			Final = 1
		}

		/// <summary>
		/// PreConfirmation (0) is the default, because the field is never set before the Version
		/// setter runs.
		/// </summary>
		LayoutVersion m_version;

		Button m_subscribeButton = null;
		Button m_cancelButton = null;
		ProgressBar m_progressBar = null;
		TextView m_productTitle;
		LinearLayout m_productDescriptionSection;
		TextView m_toolDescription;
		TextView m_cloudDescription;
		TextView m_shareDescription;
		TextView m_priceTitle;
		TextView m_cancelAnyTimeTitle;
		TextView m_disclaimerTitle;
		TextView m_privacyTitle;
		Button m_useOtherAccountButton;
		/// <summary>
		/// First product returned by the view model, or null when there is none; set by
		/// DisplayProduct.
		/// </summary>
		SkuDetails m_productDetails;
		/// <summary>
		/// Starts at MinValue, so the first subscribe click always passes the 500 ms check.
		/// </summary>
		DateTime m_lastTimeClick = DateTime.MinValue;

		/// <summary>
		/// Raised with the first product description when the subscribe button gets a click that is
		/// not rejected.
		/// </summary>
		public event SubscribeClickedHandler SubscribeClicked;
		public event EventHandler CancelClicked;
		public event EventHandler UseOtherAccountClicked;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The two layouts must define the same view ids, because SetupUx looks up every
			// control by id whichever layout is chosen.
			int layoutId = Renmevik.MonoX.ScreenLayout.IsSmallOrNormal(Resources) ? Resource.Layout.InAppPurchaseFragment : Resource.Layout.InAppPurchaseFragmentLarge;
			View fragmentView = inflater.Inflate(layoutId, null);
			SetupUx(fragmentView);

			return fragmentView;
		}



		public override void OnDestroyView()
		{
			base.OnDestroyView();

			TeardownUx();
		}

		public override void OnStart()
		{
			base.OnStart();

			// Subscriptions are made here and dropped in OnStop, so the view model cannot reach
			// this fragment while it is stopped.
			RegisterToEvents();

			// Runs on every start, so the product details are fetched again after each return to
			// the foreground.
			DisplayProduct();
		}

		public override void OnStop()
		{
			base.OnStop();

			UnregisterFromEvents();
		}

		public override void OnPause()
		{
			base.OnPause();
		}

		public override void OnResume()
		{
			base.OnResume();
		}

		/// <summary>
		/// The setter can run before the views exist; VersionToLayout skips null views, and SetupUx
		/// applies the stored version once they are created.
		/// </summary>
		public LayoutVersion Version
		{
			get => m_version;

			set
			{
				// Setting the same version again does not touch the layout.
				if (value == m_version)
				{
					return;
				}

				m_version = value;
				VersionToLayout();
			}
		}

		private void RegisterToEvents()
		{
			// Unregistering first keeps a repeated OnStart from adding the view-model handlers
			// twice. For each button, removing the handler before adding it again leaves exactly
			// one click handler, even though SetupUx already attached one.
			UnregisterFromEvents();

			if (m_subscribeButton != null)
			{
				m_subscribeButton.Click -= OnSubscribeButtonClick;
				m_subscribeButton.Click += OnSubscribeButtonClick;
			}

			if (m_useOtherAccountButton != null)
			{
				m_useOtherAccountButton.Click -= OnUseOtherAccountButtonClick;
				m_useOtherAccountButton.Click += OnUseOtherAccountButtonClick;
			}

			if (m_cancelButton != null)
			{
				m_cancelButton.Click -= OnCancelButtonClick;
				m_cancelButton.Click += OnCancelButtonClick;
			}

			InAppSubscriptionViewModel.Instance.PurchaseCompleted += OnInAppSubscriptionViewModelPurchaseCompleted; ;
			InAppSubscriptionViewModel.Instance.PurchaseFailed += OnInAppSubscriptionViewModelPurchaseFailed;
			InAppSubscriptionViewModel.Instance.PropertyChanged += OnInAppSubscriptionViewModelPropertyChanged;
		}

		private void UnregisterFromEvents()
		{
			if (m_subscribeButton != null)
			{
				m_subscribeButton.Click -= OnSubscribeButtonClick;
			}

			if (m_useOtherAccountButton != null)
			{
				m_useOtherAccountButton.Click -= OnUseOtherAccountButtonClick;
			}

			if (m_cancelButton != null)
			{
				m_cancelButton.Click -= OnCancelButtonClick;
			}

			InAppSubscriptionViewModel.Instance.PurchaseCompleted -= OnInAppSubscriptionViewModelPurchaseCompleted;
			InAppSubscriptionViewModel.Instance.PurchaseFailed -= OnInAppSubscriptionViewModelPurchaseFailed;
			InAppSubscriptionViewModel.Instance.PropertyChanged -= OnInAppSubscriptionViewModelPropertyChanged;
		}

		private void OnInAppSubscriptionViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The dialog is built inside a queued dispatcher call, and Message is read again at
			// that point, so a value that is null by then shows nothing.
			if (sender.IsProperty(e, nameof(InAppSubscriptionViewModel.Message)))
			{
				ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
					{
						if (InAppSubscriptionViewModel.Instance.Message != null)
						{
							using (var builder = new AlertDialog.Builder(Activity, Resource.Style.Widget_AppCompat_AlertDialog))
							{
								builder.SetTitle(string.Empty);
								builder.SetMessage(InAppSubscriptionViewModel.Instance.Message);
								builder.SetCancelable(true);
								// The OK button only closes the dialog; its handler does nothing.
								builder.SetNegativeButton(ApplicationResources.Resources.EasyCaptureStrings.IDS_OK, (calle, args) => { });
								builder.Create().Show();
							}
						}
					});
			}
			else if (sender.IsProperty(e, nameof(InAppSubscriptionViewModel.IsPurchasing)))
			{
				ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
				{
					ApplyPurchasingState();
				});
			}
		}

		/// <summary>
		/// IsPurchasing true disables subscribe and cancel and shows the progress bar; false
		/// re-enables both and removes the bar from layout (Gone). The progress bar is optional,
		/// but both buttons must exist.
		/// </summary>
		void ApplyPurchasingState()
		{
			if (InAppSubscriptionViewModel.Instance.IsPurchasing)
			{
				m_subscribeButton.Enabled = false;
				m_cancelButton.Enabled = false;

				if (m_progressBar != null)
				{
					m_progressBar.Visibility = ViewStates.Visible;
				}
			}
			else
			{
				m_subscribeButton.Enabled = true;
				m_cancelButton.Enabled = true;
				if (m_progressBar != null)
				{
					m_progressBar.Visibility = ViewStates.Gone;
				}
			}
		}

		/// <summary>
		/// Shows the exception message in a dialog through the dispatcher; the product id and
		/// transaction phase are not used.
		/// </summary>
		private void OnInAppSubscriptionViewModelPurchaseFailed(string productId, Exception ex, InAppSubscriptionViewModel.TransactionPhase transactionPhase)
		{
			ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
			{
				using (var builder = new AlertDialog.Builder(Activity, Resource.Style.Widget_AppCompat_AlertDialog))
				{
					builder.SetTitle(string.Empty);
					builder.SetMessage(ex.Message);
					builder.SetCancelable(true);
					builder.SetNegativeButton(ApplicationResources.Resources.EasyCaptureStrings.IDS_OK, (calle, args) => { });
					builder.Create().Show();
				}
			});
		}

		private void OnInAppSubscriptionViewModelPurchaseCompleted(string productId)
		{

		}

		void OnUseOtherAccountButtonClick(object sender, EventArgs e)
		{
			UseOtherAccountClicked?.Invoke(this, e);
		}

		/// <summary>
		/// The timestamp is updated on every click, including rejected ones, so rapid tapping stays
		/// blocked until there is a 500 ms pause. For example, clicks at 0, 300 and 700 ms: the
		/// first passes, 300 is rejected (300 ms gap), and 700 is rejected too (400 ms since 300).
		/// After the check, the product list is fetched again and only its first entry is passed
		/// on; a null or empty list raises nothing.
		/// </summary>
		async void OnSubscribeButtonClick(object sender, EventArgs e)
		{
			// Protect against two many clicks
			var diff = DateTime.Now - m_lastTimeClick;
			m_lastTimeClick = DateTime.Now;
			if (diff.TotalMilliseconds < 500)
				return;

			// Make sure there is at least 1 product to buy
			var skus = await InAppSubscriptionViewModel.Instance.GetProductDescriptions();
			if (skus == null || skus.Count == 0)
				return;

			SubscribeClicked?.Invoke(this, skus[0]);
		}

		void OnCancelButtonClick(object sender, EventArgs e)
		{
			CancelClicked?.Invoke(this, e);
		}

		/// <summary>
		/// Every FindViewById result except the progress bar is used without a null check, so both
		/// layouts must contain these ids. The subscribe, use-other-account and cancel handlers
		/// attached here are replaced by RegisterToEvents in OnStart.
		/// </summary>
		private void SetupUx(View fragmentView)
		{
			m_productTitle = fragmentView.FindViewById<TextView>(Resource.Id.productTitle);
			m_productDescriptionSection = fragmentView.FindViewById<LinearLayout>(Resource.Id.productDescriptionSection);

			m_toolDescription = fragmentView.FindViewById<TextView>(Resource.Id.toolDescriptionText);
			m_toolDescription.Text = ApplicationResources.Resources.EasyCaptureStrings.IDS_PROMOTITLE_TOOLS;

			m_cloudDescription = fragmentView.FindViewById<TextView>(Resource.Id.cloudDescriptionText);
			m_cloudDescription.Text = ApplicationResources.Resources.EasyCaptureStrings.IDS_PROMOTITLE_CLOUD;

			m_shareDescription = fragmentView.FindViewById<TextView>(Resource.Id.shareDescriptionText);
			m_shareDescription.Text = ApplicationResources.Resources.EasyCaptureStrings.IDS_PROMOTITLE_SHARE;

			m_priceTitle = fragmentView.FindViewById<TextView>(Resource.Id.priceTitle);

			m_subscribeButton = fragmentView.FindViewById<Button>(Resource.Id.subscribe);
			m_subscribeButton.Click += OnSubscribeButtonClick;

			m_cancelAnyTimeTitle = fragmentView.FindViewById<TextView>(Resource.Id.cancelAnyTimeTitle);
			m_cancelAnyTimeTitle.Text = ApplicationResources.Resources.EasyCaptureStrings.IDS_CANCELWHENTRIAL;

			m_disclaimerTitle = fragmentView.FindViewById<TextView>(Resource.Id.disclaimerTitle);
			m_disclaimerTitle.Text = ApplicationResources.Resources.EasyCaptureStrings.IDS_IAP_DISCLAIMER;

			m_privacyTitle = fragmentView.FindViewById<TextView>(Resource.Id.privacyTitle);
			m_privacyTitle.TextFormatted = GetFormattedPrivacyText();
			// Without a link movement method, the URL spans in the privacy text would not react to
			// taps.
			m_privacyTitle.MovementMethod = LinkMovementMethod.Instance;

			m_useOtherAccountButton = fragmentView.FindViewById<Button>(Resource.Id.useOtherAccount);
			m_useOtherAccountButton.Text = ApplicationResources.Resources.EasyCaptureStrings.IDS_SIGNIN_OTHERACCOUNT;
			m_useOtherAccountButton.Click += OnUseOtherAccountButtonClick;

			m_cancelButton = fragmentView.FindViewById<Button>(Resource.Id.cancel);
			m_cancelButton.Click += OnCancelButtonClick;

			m_progressBar = fragmentView.FindViewById<ProgressBar>(Resource.Id.progressBar);

			VersionToLayout();
		}

		private void VersionToLayout()
		{
			if (m_useOtherAccountButton != null)
				m_useOtherAccountButton.Visibility =
					Version == LayoutVersion.Final ? ViewStates.Visible : ViewStates.Gone;

			if (m_cancelAnyTimeTitle != null)
				m_cancelAnyTimeTitle.Visibility = Version == LayoutVersion.Final ? ViewStates.Gone : ViewStates.Visible;

			if (m_productDescriptionSection != null)
				m_productDescriptionSection.Visibility = Version == LayoutVersion.Final ? ViewStates.Gone : ViewStates.Visible;
		}
		
		/// <summary>
		/// Awaits the product list and uses its first entry, or null. With null, the button shows
		/// only the bold title, the price is empty and the title falls back to a fixed name.
		/// </summary>
		private async void DisplayProduct()
		{
			var skus = await InAppSubscriptionViewModel.Instance.GetProductDescriptions();
			m_productDetails = (skus != null && skus.Count != 0) ? skus[0] : null;
			m_subscribeButton.TextFormatted = GetSubscribeButtonText(m_productDetails);
			m_priceTitle.Text = GetPriceForPeriod(m_productDetails);
			m_productTitle.Text = GetProductTitle(m_productDetails);
		}

		/// <summary>
		/// Only the three buttons are unhooked and disposed. Clearing them makes later null checks
		/// in UnregisterFromEvents and VersionToLayout skip them.
		/// </summary>
		void TeardownUx()
		{
			if (m_subscribeButton != null)
			{
				m_subscribeButton.Click -= OnSubscribeButtonClick;
				m_subscribeButton.Dispose();
				m_subscribeButton = null;
			}

			if (m_cancelButton != null)
			{
				m_cancelButton.Click -= OnCancelButtonClick;
				m_cancelButton.Dispose();
				m_cancelButton = null;
			}

			if (m_useOtherAccountButton != null)
			{
				m_useOtherAccountButton.Click -= OnUseOtherAccountButtonClick;
				m_useOtherAccountButton.Dispose();
				m_useOtherAccountButton = null;
			}

		}

		/// <summary>
		/// The string must contain two bracketed parts; the first [ and ] mark the terms link and
		/// the last [ and ] mark the policy link. Example "See [Terms] and [Policy].": [ at 4 is
		/// removed, ] is then at 9, [ at 14 and ] at 20. The result "See Terms and Policy." gets
		/// spans 4 to 9 and 14 to 20.
		/// </summary>
		ISpannable GetFormattedPrivacyText()
		{
			string s = ApplicationResources.Resources.EasyCaptureStrings.IDS_IAP_PRIVACY;

			CustomURLSpan spanTerms = new CustomURLSpan("http://www.vendor.example/Links/TermsAndConditions");
			CustomURLSpan spanPolicy = new CustomURLSpan("http://www.vendor.example/Links/PrivacyPolicy");

			int startTerms = s.IndexOf('[');
			string removeBracket = s.Remove(startTerms, 1);

			// Each removal only shifts characters after it, and the terms indices lie before the
			// later removals, so all four indices stay valid in the final string.
			int endTerms = removeBracket.IndexOf(']');
			string removeBracket2 = removeBracket.Remove(endTerms, 1);

			int startPolicy = removeBracket2.LastIndexOf('[');
			string removeBracket3 = removeBracket2.Remove(startPolicy, 1);

			int endPolicy = removeBracket3.LastIndexOf(']');
			string finalString = removeBracket3.Remove(endPolicy, 1);

			SpannableString completeString = new SpannableString(finalString);
			completeString.SetSpan(spanTerms, startTerms, endTerms, SpanTypes.ExclusiveExclusive);
			completeString.SetSpan(spanPolicy, startPolicy, endPolicy, SpanTypes.ExclusiveExclusive);
			return completeString;
		}

		/// <summary>
		/// With product details the text is three lines: bold subscribe title, bold price with
		/// period, and the free-trial note in normal style. Without details only the bold title is
		/// returned.
		/// </summary>
		ISpannable GetSubscribeButtonText(SkuDetails skudetails)
		{
			SpannableString lineBreak = new SpannableString("\n");
			SpannableString subscribeTitle = new SpannableString(ApplicationResources.Resources.EasyCaptureStrings.IDS_SUBSCRIBENOW);
			subscribeTitle.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, subscribeTitle.Length(), SpanTypes.ExclusiveExclusive);

			if (skudetails == null)
			{
				return subscribeTitle;
			}
			SpannableString price = new SpannableString(GetPriceForPeriod(skudetails));
			price.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Bold), 0, price.Length(), SpanTypes.ExclusiveExclusive);
			SpannableString freeTrialLabel = new SpannableString(ApplicationResources.Resources.EasyCaptureStrings.IDS_FREETRIALINCL);
			freeTrialLabel.SetSpan(new StyleSpan(Android.Graphics.TypefaceStyle.Normal), 0, freeTrialLabel.Length(), SpanTypes.ExclusiveExclusive);

			return new SpannableString(TextUtils.ConcatFormatted(subscribeTitle, lineBreak, price, lineBreak, freeTrialLabel));
		}

		/// <summary>
		/// Same bracket search as GetFormattedPrivacyText, but each bracket is replaced with an
		/// HTML anchor tag instead of a span. Each Insert happens at the index just found, and
		/// later searches run on the grown string.
		/// </summary>
		string GetHtmlPrivacyText()
		{
			string s = ApplicationResources.Resources.EasyCaptureStrings.IDS_IAP_PRIVACY;

			string termsLink = string.Format("<a href='{0}'>", "http://www.vendor.example/Links/TermsAndConditions");
			string policyLink = string.Format("<a href='{0}'>", "http://www.vendor.example/Links/PrivacyPolicy");
			string finalLink = string.Format("</a>");

			int startTerms = s.IndexOf('[');
			string removeBracket = s.Remove(startTerms, 1).Insert(startTerms, termsLink);

			int endTerms = removeBracket.IndexOf(']');
			string removeBracket2 = removeBracket.Remove(endTerms, 1).Insert(endTerms, finalLink);
			
			int startPolicy = removeBracket2.LastIndexOf('[');
			string removeBracket3 = removeBracket2.Remove(startPolicy, 1).Insert(startPolicy, policyLink);

			int endPolicy = removeBracket3.LastIndexOf(']');
			string finalString = removeBracket3.Remove(endPolicy, 1).Insert(endPolicy, finalLink);
			return finalString;
		}

		/// <summary>
		/// Cuts the title from the character before its first '(' onward. Example "Pro (App)": '('
		/// is at 4, so Remove(3) leaves "Pro".
		/// </summary>
		private string GetProductTitle(SkuDetails skuDetails)
		{
			if (skuDetails == null || skuDetails.Title == null)
				return "myRenmevik Mobile";

			string title = skuDetails.Title;
			int startIndex = title.IndexOf('(');
			return title.Remove(startIndex - 1);
		}

		private string GetPriceForPeriod(SkuDetails skuDetails)
		{
			if (skuDetails == null)
				return string.Empty;

			// Price and localized period are joined by one space; an unknown period leaves a
			// trailing space after the price.
			return $"{skuDetails.Price} {ISO8601ToPeriod(skuDetails.SubscriptionPeriod)}";
		}

		/// <summary>
		/// Parses the ISO 8601 duration with XmlConvert.ToTimeSpan and builds a DateTime from one
		/// tick less than the span. It then tests the year, month and day parts in that order and
		/// formats the first matching count into a localized per-period phrase. Null input, any
		/// exception, or no matching branch all return an empty string.
		/// </summary>
		private string ISO8601ToPeriod(string periodIso)
		{
			if (periodIso == null)
				return string.Empty;

			try
			{
				var timespanPeriod = XmlConvert.ToTimeSpan(periodIso);
				DateTime dt = new DateTime(timespanPeriod.Ticks - 1);

				if (dt.Year != 0)
				{
					return dt.Year > 1 ? string.Format(ApplicationResources.Resources.EasyCaptureStrings.IDS_IAP_PERYEARS, dt.Year) : string.Format(ApplicationResources.Resources.EasyCaptureStrings.IDS_IAP_PERYEAR, dt.Year);
				}
				else if (dt.Month != 0)
				{
					return dt.Month > 1 ? string.Format(ApplicationResources.Resources.EasyCaptureStrings.IDS_IAP_PERMONTHS, dt.Month) : string.Format(ApplicationResources.Resources.EasyCaptureStrings.IDS_IAP_PERMONTH, dt.Month);
				}
				else if (dt.Day > 7)
				{
					return dt.Day >= 14 ? string.Format(ApplicationResources.Resources.EasyCaptureStrings.IDS_IAP_PERWEEKS, dt.Day / 7) : string.Format(ApplicationResources.Resources.EasyCaptureStrings.IDS_IAP_PERWEEK, dt.Day / 7);
				}
				else if (dt.Day > 1)
				{
					return dt.Day > 1 ? string.Format(ApplicationResources.Resources.EasyCaptureStrings.IDS_IAP_PERMONTHS, dt.Day) : string.Format(ApplicationResources.Resources.EasyCaptureStrings.IDS_IAP_PERMONTH, dt.Day);
				}
			}
			catch
			{

			}

			return string.Empty;
		}

	}
}
