/*
 * An intro carousel activity that shows six promo pages in a ViewPager, with a row of bullet dots
 * marking the current page. While the activity is started, a 10-second timer advances the pager
 * and wraps from the last page to the first; any page change restarts that countdown. Back moves
 * one page left instead of leaving, the next button moves one page right, and reaching the last
 * page reveals the start button, which turns the intro off and resumes the application controller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using AndroidX.ViewPager.Widget;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;

using EasyCaptureStrings = Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings;


namespace Renmevik.Application.EasyCapture
{
	[Activity(Label = "@string/ApplicationName", ResizeableActivity = true)]
	public class PromoCarouselActivity : AppCompatActivity
	{
		private ViewPager m_viewPager;
		private PromoPagerAdapter m_promoPagerAdapter;
		/// <summary>
		/// Holds the values 1 to 6; the adapter's Count, and therefore the number of pages and
		/// dots, comes from this list.
		/// </summary>
		private List<int> m_items;

		private LinearLayout m_dotsLayout;
		private int m_dotsCount;
		private TextView[] m_dots;
		private Button m_startButton;
		private Button m_tryMyRenmevikButton;
		private ImageButton m_navigateNextButton;

		private DispatcherTimer m_fakeDragTimer;

		public PromoCarouselActivity()
		{
		}

		protected PromoCarouselActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		#region Lifetime management

		/// <summary>
		/// Called when the activity is first created.
		/// </summary>
		/// <param name="savedInstanceState"></param>
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Order matters: SetUIPageViewController reads m_promoPagerAdapter.Count, so the pager
			// must be set up first.
			SetContentView(Resource.Layout.promointroview);

			InitViewPagerStuff();
			InitRenmevikStuff();
			SetUIPageViewController();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			DestroyRenmevikStuff();
			DestroyViewPagerStuff();
		}

		protected override void OnStart()
		{
			base.OnStart();

			StartFakeDragTimer();
		}

		protected override void OnStop()
		{
			base.OnStop();

			// The timer runs only between OnStart and OnStop, so it does not advance pages while
			// the activity is stopped.
			StopFakeDragTimer();
		}

		public override void OnBackPressed()
		{
			if ((m_viewPager == null) || (m_viewPager.Adapter == null))
			{
				base.OnBackPressed();
			}
			else
			{
				int newPosition = m_viewPager.CurrentItem - 1;
				// On the first page the position is clamped to 0, so back never finishes the
				// activity while the pager has an adapter.
				if (newPosition == -1)
				{
					newPosition = 0;
				}

				m_viewPager.SetCurrentItem(newPosition, true);
			}
		}

		#endregion

		#region ViewPager

		private void InitViewPagerStuff()
		{
			m_viewPager = FindViewById<ViewPager>(Resource.Id.promointroview_viewpager);
			if (m_viewPager != null)
			{
				m_items = new List<int>();
				m_items.Add(1);
				m_items.Add(2);
				m_items.Add(3);
				m_items.Add(4);
				m_items.Add(5);
				m_items.Add(6);
				m_promoPagerAdapter = new PromoPagerAdapter(m_items, this);
				m_viewPager.Adapter = m_promoPagerAdapter;
				m_viewPager.CurrentItem = 0;
				m_viewPager.PageSelected += ViewPager_PageSelected;
			}
		}

		private void DestroyViewPagerStuff()
		{
			if (m_viewPager != null)
			{
				m_viewPager.Adapter = null;
				m_viewPager.PageSelected -= ViewPager_PageSelected;
				m_viewPager.Dispose();
				m_viewPager = null;
			}

			if (m_promoPagerAdapter != null)
			{
				m_promoPagerAdapter.Dispose();
				m_promoPagerAdapter = null;
			}
		}

		#endregion

		#region Renmevik stuff

		private void InitRenmevikStuff()
		{
			m_startButton = FindViewById<Button>(Resource.Id.promointroview_start);
			if (m_startButton != null)
			{
				m_startButton.Text = EasyCaptureStrings.IDS_START;
				m_startButton.Click += StartButton_Click;
			}

			m_tryMyRenmevikButton = FindViewById<Button>(Resource.Id.promointroview_trymyrenmevik);
			if (m_tryMyRenmevikButton != null)
			{
				m_tryMyRenmevikButton.Text = EasyCaptureStrings.IDS_PROMO_TRYMYRENMEVIK2;
				m_tryMyRenmevikButton.Click += TryMyRenmevikButton_Click;
			}

			m_navigateNextButton = FindViewById<ImageButton>(Resource.Id.promointroview_navigatenext);
			if (m_navigateNextButton != null)
			{
				m_navigateNextButton.Click += NavigateNextButton_Click;
			}
		}

		private void DestroyRenmevikStuff()
		{
			if (m_startButton != null)
			{
				m_startButton.Click -= StartButton_Click;
				m_startButton.Dispose();
				m_startButton = null;
			}

			if (m_tryMyRenmevikButton != null)
			{
				m_tryMyRenmevikButton.Click -= TryMyRenmevikButton_Click;
				m_tryMyRenmevikButton.Dispose();
				m_tryMyRenmevikButton = null;
			}

			if (m_navigateNextButton != null)
			{
				m_navigateNextButton.Click -= NavigateNextButton_Click;
				m_navigateNextButton.Dispose();
				m_navigateNextButton = null;
			}
		}

		private void SetUIPageViewController()
		{
			m_dotsLayout = (LinearLayout)FindViewById(Resource.Id.promointroview_pagedots);

			m_dotsCount = m_promoPagerAdapter.Count;
			m_dots = new TextView[m_dotsCount];

			for (int i = 0; i < m_dotsCount; i++)
			{
				m_dots[i] = new TextView(this);
				// Each dot is an HTML bullet entity at text size 30, grey by default; the count
				// matches the adapter, e.g. six dots for six pages.
				m_dots[i].TextFormatted = UIHelper.FromHtml("&#8226;");
				m_dots[i].TextSize = 30;
				m_dots[i].SetTextColor(UIHelper.GetColor(this, Resource.Color.grey_alt));
				m_dotsLayout.AddView(m_dots[i]);
			}

			// Highlights the first dot to match CurrentItem 0 set in InitViewPagerStuff; indexing
			// m_dots[0] requires at least one page.
			m_dots[0].SetTextColor(UIHelper.GetColor(this, Resource.Color.renmevik_primary));
		}

		#endregion

		#region FakeDragTimer

		/// <summary>
		/// Start FakeDrag timer
		/// </summary>
		private void StartFakeDragTimer()
		{
			// Stopping first discards any running timer, so the 10-second interval restarts from
			// now; the field is then null, so a new timer is always created.
			StopFakeDragTimer();
			if (m_fakeDragTimer == null)
			{
				m_fakeDragTimer = new DispatcherTimer();
				m_fakeDragTimer.Interval = TimeSpan.FromSeconds(10);
				m_fakeDragTimer.Tick += FakeDragTimer_Tick;
				m_fakeDragTimer.Start();
			}
		}

		/// <summary>
		/// Stop FakeDrag timer
		/// </summary>
		private void StopFakeDragTimer()
		{
			if (m_fakeDragTimer != null)
			{
				m_fakeDragTimer.Tick -= FakeDragTimer_Tick;
				m_fakeDragTimer.Stop();
				m_fakeDragTimer = null;
			}
		}

		private void FakeDragTimer_Tick(object sender, EventArgs e)
		{
			if (m_fakeDragTimer == null)
			{
				return;
			}

			if ((m_viewPager == null) || (m_viewPager.Adapter == null))
			{
				return;
			}

			int newPosition = m_viewPager.CurrentItem + 1;
			// Wraps around: with six pages, position 5 + 1 = 6 equals Count, so the pager returns
			// to page 0.
			if (newPosition == m_viewPager.Adapter.Count)
			{
				newPosition = 0;
			}

			// When the page changes, ViewPager raises PageSelected, and its handler restarts this
			// timer.
			m_viewPager.SetCurrentItem(newPosition, true);
		}

		#endregion

		#region UI event handling

		private void ViewPager_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
		{
			// Set unselected
			for (int i = 0; i < m_dotsCount; i++)
			{
				m_dots[i].SetTextColor(UIHelper.GetColor(this, Resource.Color.grey_alt));
			}

			// Set current selected
			m_dots[e.Position].SetTextColor(UIHelper.GetColor(this, Resource.Color.renmevik_primary));

			// Hide navigate next button if at the end
			if ((m_startButton != null) && (m_navigateNextButton != null) && (m_viewPager != null) && (m_viewPager.Adapter != null))
			{
				// Only the last page (Count - 1, i.e. position 5) shows the start button and hides
				// the next button.
				if ((m_viewPager.Adapter.Count - 1) == m_viewPager.CurrentItem)
				{
					m_startButton.Visibility = ViewStates.Visible;
					m_navigateNextButton.Visibility = ViewStates.Gone;
				}
			}

			// Restarting here means any page change, whether by swipe, button, back or the timer,
			// resets the 10-second auto-advance countdown.
			StartFakeDragTimer();
		}

		private void TryMyRenmevikButton_Click(object sender, EventArgs e)
		{
			var uri = Android.Net.Uri.Parse("http://www.vendor.example/Plans?df_source=Android");
			var intent = new Intent(Intent.ActionView, uri);
			// Opens a fixed web page through an ACTION_VIEW intent, then reports an external-link
			// statistics event through the application.
			StartActivity(intent);

			((RenmevikExpressApplication)(Application)).SendGoogleAnalyticsEvent(Renmevik.Common.Statistics.StatisticsTrackingEventCategory.License.ToString(),
																			Renmevik.Common.Statistics.StatisticsTrackingEventAction.ExternalLink.ToString(),
																			Renmevik.Common.Statistics.StatisticsTrackingEventLabel.FromPromoInDFExpress.ToString());
		}

		private void NavigateNextButton_Click(object sender, EventArgs e)
		{
			if ((m_viewPager == null) || (m_viewPager.Adapter == null))
			{
				return;
			}

			int newPosition = m_viewPager.CurrentItem + 1;
			// On the last page nothing happens; unlike the timer, this button does not wrap to the
			// first page.
			if (newPosition != m_viewPager.Adapter.Count)
			{
				m_viewPager.SetCurrentItem(newPosition, true);
			}
		}

		private void StartButton_Click(object sender, EventArgs e)
		{
			((RenmevikExpressApplication)Application).SettingsManager.EasyCaptureSettings.ShowIntro = false;
			((RenmevikExpressApplication)Application).ApplicationController.Resume();
		}

		#endregion
	}

}
