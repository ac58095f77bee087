/*
 * Shows a title and a description for the state of the sync scheduler. The text is recomputed from
 * the scheduler, the signed-in account, the scheduler's subscription and network information each
 * time the scheduler raises PropertyChanged. Setting SynchronizationScheduler moves the handler
 * from the old scheduler to the new one and refreshes at once; Dispose sets it to null so the view
 * stops listening. UpdateView picks the first state that matches, in a fixed order of priority.
 */
using System;
using System.ComponentModel;

using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.Library.Synchronization;
using Renmevik.Model.LocalPresenter;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Shows the state of the synchronization scheduler as a title and a description: syncing,
	/// why it cannot synchronize (not signed in, no, expired or full myRenmevik, no network, no
	/// Wi-Fi), not up to date, or up to date. It follows the scheduler while one is set.
	/// </summary>
	public class SynchronizationStatusView : LinearLayout
	{
		public SynchronizationStatusView(Context context) : base(context)
		{
			// Every public constructor builds the two text views through Initialize.
			Initialize(context);
		}

		public SynchronizationStatusView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context);
		}

		public SynchronizationStatusView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(context);
		}

		/// <summary>
		/// This constructor creates no text views, so UpdateView returns early while
		/// m_titleTextView is null.
		/// </summary>
		protected SynchronizationStatusView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		private void Initialize(Context context)
		{
			// The title is stacked above the description.
			Orientation = Orientation.Vertical;
			m_titleTextView = new TextView(context);
			AddView(m_titleTextView);
			m_descriptionTextView = new TextView(context);
			AddView(m_descriptionTextView);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Going through the setter detaches the handler from the scheduler.
				SynchronizationScheduler = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Set to follow a scheduler, null to let it go.
		/// </summary>
		public SynchronizationScheduler SynchronizationScheduler
		{
			get
			{
				return m_synchronizationScheduler;
			}
			set
			{
				// At most one scheduler is followed; setting the same instance again detaches and
				// then reattaches, so the handler is never added twice.
				if (m_synchronizationScheduler != null)
				{
					m_synchronizationScheduler.PropertyChanged -= SynchronizationScheduler_PropertyChanged;
				}

				m_synchronizationScheduler = value;

				if (m_synchronizationScheduler != null)
				{
					m_synchronizationScheduler.PropertyChanged += SynchronizationScheduler_PropertyChanged;
					// Only a non-null scheduler triggers a refresh; setting null leaves the last
					// texts on screen.
					UpdateView();
				}
			}
		}

		private void UpdateView()
		{
			var scheduler = m_synchronizationScheduler;
			if (scheduler == null || m_titleTextView == null)
			{
				return;
			}

			var subscription = scheduler.myRenmevikSubscription;
			var network = NetworkInformation.Instance;
			string title;
			string description;
			// Order decides the message. Syncing beats everything, so a signed-out user who is
			// syncing sees the syncing text. An AccountId of 0 counts as not signed in.
			if (scheduler.IsSynchronizing)
			{
				title = EasyCaptureStrings.IDS_SYNCSTATUS_SYNCING;
				description = string.Empty;
			}
			else if (TxManager.Instance.AccountId == 0)
			{
				title = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_NOTSIGNEDIN;
				description = EasyCaptureStrings.IDS_SYNCSTATUS_DESC_NOTSIGNEDIN;
			}
			else if (subscription == null || !subscription.HasSubscription)
			{
				title = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_NOMYRENMEVIK;
				description = EasyCaptureStrings.IDS_SYNCSTATUS_DESC_NOMYRENMEVIK;
			}
			else if (subscription.HasExpired)
			{
				title = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_MYRENMEVIKEXPIRED;
				description = EasyCaptureStrings.IDS_SYNCSTATUS_DESC_MYRENMEVIKEXPIRED;
			}
			else if (subscription.IsQuotaExceeded)
			{
				title = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_INVALIDMYRENMEVIK;
				description = EasyCaptureStrings.IDS_SYNCSTATUS_DESC_MYRENMEVIKEXCEEDED;
			}
			else if (!subscription.IsValid)
			{
				title = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_INVALIDMYRENMEVIK;
				description = EasyCaptureStrings.IDS_SYNCSTATUS_DESC_UNKNOWN;
			}
			else if (!network.IsNetworkAvailable)
			{
				title = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_CONNECTIONERROR;
				description = EasyCaptureStrings.IDS_SYNCSTATUS_DESC_VERIFYNETWORK;
			}
			else if (!scheduler.AllowOnCellularData && !network.IsWifiNetworkAvailable)
			{
				title = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_CONNECTIONERROR;
				description = EasyCaptureStrings.IDS_SYNCSTATUS_DESC_CONNECTWIFI;
			}
			else if (scheduler.IsOutdated)
			{
				title = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_OUTDATED;
				description = EasyCaptureStrings.IDS_SYNCSTATUS_DESC_OUTDATED;
			}
			else
			{
				title = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_UPTODATE;
				description = string.Empty;
			}

			m_titleTextView.Text = title;
			m_descriptionTextView.Text = description;
		}

		/// <summary>
		/// The scheduler reports from its own threads; the view is then updated on the main looper.
		/// </summary>
		private void SynchronizationScheduler_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// With no SynchronizationContext the update is posted to the main looper; a thread
			// that has one updates in place.
			if (System.Threading.SynchronizationContext.Current == null)
			{
				m_handler.Post(UpdateView);
			}
			else
			{
				UpdateView();
			}
		}

		private SynchronizationScheduler m_synchronizationScheduler;
		private TextView m_titleTextView;
		private TextView m_descriptionTextView;
		/// <summary>
		/// Bound to the main looper when the view is created; it carries the posts from scheduler
		/// threads.
		/// </summary>
		private readonly Handler m_handler = new Handler(Looper.MainLooper);
	}
}
