/*
 * A help carousel activity built on a ViewPager of promo pages: four pages normally, or two when
 * the application is branded. A row of dots marks the current page. A 10-second timer advances the
 * pages and wraps from the last to the first, and any page change restarts the countdown. The next
 * button steps forward, and the start button appears on the last page. Pressing start, or pressing
 * back on the first page, sets the ShowHelp setting to false and leaves the activity. OnCreate
 * builds everything, OnStart and OnStop run the timer, and OnDestroy detaches and disposes the
 * buttons, pager and adapter.
 */
using System;
using System.Windows.Threading;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Component;
using System.Collections.Generic;
using Android.Views;
using AndroidX.ViewPager.Widget;
using AndroidX.AppCompat.App;
using Android.Text;

namespace Renmevik.Application.EasyCapture
{
    [Activity(Label = "@string/ApplicationName", NoHistory = true, ResizeableActivity = true)]
    public class TaggerPromoCarouselActivity : AppCompatActivity
    {
        #region Variables
        ViewPager m_viewPager;
        TaggerPromoPagerAdapter m_promoPagerAdapter;
        /// <summary>
        /// Page numbers shown on each page; the same list instance is handed to the adapter.
        /// </summary>
        List<int> m_items;
        LinearLayout m_dotsLayout;
        int m_dotsCount;
	    TextView[] m_dots;
        Button m_startButton;
        ImageButton m_navigateNextButton;
        /// <summary>
        /// Null whenever the timer is not running; StopFakeDragTimer always clears it.
        /// </summary>
        DispatcherTimer m_fakeDragTimer;
        #endregion

        #region Constructors
        public TaggerPromoCarouselActivity ()
        {
        }

        protected TaggerPromoCarouselActivity (IntPtr javaReference, JniHandleOwnership transfer)
            : base (javaReference, transfer)
        {
        }
        #endregion

        #region Methods
        protected override void OnCreate (Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);

            SetContentView (Resource.Layout.TaggerPromoCarouselActivity);

            // The pager must be set up before SetUIPageViewController, which reads the adapter's
            // Count.
            InitViewPagerStuff ();
            InitRenmevikStuff ();
            SetUIPageViewController ();
        }

        protected override void OnDestroy ()
        {
            base.OnDestroy ();

            // Button handlers are removed before the pager and adapter are disposed.
            DestroyRenmevikStuff ();
            DestroyViewPagerStuff ();
        }

        protected override void OnStart ()
        {
            base.OnStart ();

            // The timer runs only while the activity is started and is stopped again in OnStop.
            StartFakeDragTimer ();
        }

        protected override void OnStop ()
        {
            base.OnStop ();

            StopFakeDragTimer ();
        }

        public override void OnBackPressed ()
        {
            // With no pager or adapter, back leaves at once after switching the help off.
            if (m_viewPager == null || m_viewPager.Adapter == null)
            {
                ((RenmevikExpressApplication)Application).SettingsManager.EasyCaptureSettings.ShowHelp = false;
                base.OnBackPressed ();
                return;
            }

            // Back moves one page left. On page 0 the target becomes -1, which means leaving the
            // activity and switching the help off.
            var currentItem = m_viewPager.CurrentItem - 1;
            if (currentItem == -1)
            {
                ((RenmevikExpressApplication)Application).SettingsManager.EasyCaptureSettings.ShowHelp = false;
                base.OnBackPressed ();
                return;
            }
            m_viewPager.SetCurrentItem (currentItem, true);
        }

        void InitViewPagerStuff ()
        {
            m_viewPager = FindViewById <ViewPager> (Resource.Id.TaggerPromoCarouselActivity_ViewPager);
            if (m_viewPager != null)
            {
                m_items = new List<int> ();
                m_items.Add (1);
                // The list holds 1, 2, 3, 4 when unbranded and 1, 4 when branded, so there are at
                // least two pages.
                if (!((RenmevikExpressApplication)Application).ApplicationConfiguration.IsBranded)
                {
                    m_items.Add (2);
                    m_items.Add (3);
                }
                m_items.Add (4);
                m_promoPagerAdapter = new TaggerPromoPagerAdapter (m_items);
                m_viewPager.Adapter = m_promoPagerAdapter;
                // Starts on the first page; the dot setup below colours dot 0 to match.
                m_viewPager.CurrentItem = 0;
                m_viewPager.PageSelected += ViewPager_PageSelected;

            }
        }

        void InitRenmevikStuff ()
        {
            m_startButton = FindViewById<Button> (Resource.Id.TaggerPromoCarouselActivity_StartButton);
            if (m_startButton != null)
            {
                m_startButton.Text = EasyCaptureStrings.IDS_TAGGER_PROMO_START;
                m_startButton.Click += StartButton_Click;

            }

            m_navigateNextButton = FindViewById<ImageButton> (Resource.Id.TaggerPromoCarouselActivity_NavigateNextButton);
            if (m_navigateNextButton != null)
            {
                m_navigateNextButton.Click += NavigateNextButton_Click;
            }
        }

        void SetUIPageViewController ()
        {
	        m_dotsLayout = FindViewById<LinearLayout> (Resource.Id.TaggerPromoCarouselActivity_DotLayout);
	        // One dot per adapter page, which assumes InitViewPagerStuff found the pager and
	        // created the adapter.
	        m_dotsCount = m_promoPagerAdapter.Count;
	        m_dots = new TextView[m_dotsCount];

	        for (var i = 0; i < m_dotsCount; i++)
	        {
		        m_dots[i] = new TextView (this);
                // Each dot's text comes from the HTML entity parsed by UIHelper.FromHtml.
                m_dots[i].TextFormatted = UIHelper.FromHtml ("&#8226;"); 
		        m_dots[i].TextSize = 30;
		        m_dots[i].SetTextColor (UIHelper.GetColor (this, Resource.Color.darkgray));
		        m_dotsLayout.AddView (m_dots[i]);
	        }

	        // The list always has at least two entries, so dot 0 exists and is highlighted for the
	        // starting page.
	        m_dots[0].SetTextColor (UIHelper.GetColor (this, Resource.Color.lightblue));
        }

        void DestroyRenmevikStuff ()
        {
            if (m_startButton != null)
            {
                m_startButton.Click -= StartButton_Click;
                m_startButton.Dispose ();
                m_startButton = null;
            }
            if (m_navigateNextButton != null)
            {
                m_navigateNextButton.Click -= NavigateNextButton_Click;
                m_navigateNextButton.Dispose ();
                m_navigateNextButton = null;
            }
        }


        void DestroyViewPagerStuff ()
        {
            if (m_viewPager != null)
            {
                // The adapter is detached from the pager before it is disposed further down.
                m_viewPager.Adapter = null;
                m_viewPager.PageSelected -= ViewPager_PageSelected;

                m_viewPager.Dispose ();
                m_viewPager = null;
            }
            if (m_promoPagerAdapter != null)
            {
                m_promoPagerAdapter.Dispose ();
                m_promoPagerAdapter = null;
            }
        }

        void StartFakeDragTimer ()
        {
            // Stopping first leaves the field null, so a fresh timer is created each time; calling
            // this again restarts the 10-second countdown.
            StopFakeDragTimer ();

            if (m_fakeDragTimer == null)
            {
                m_fakeDragTimer = new DispatcherTimer ();
                // Fires every 10 seconds on the dispatcher.
                m_fakeDragTimer.Interval = new TimeSpan (0, 0, 10);
                m_fakeDragTimer.Tick += FakeDragTimer_Tick;
                m_fakeDragTimer.Start ();
            }
        }

        void StopFakeDragTimer ()
        {
            if (m_fakeDragTimer != null)
            {
                m_fakeDragTimer.Tick -= FakeDragTimer_Tick;
                m_fakeDragTimer.Stop ();
                m_fakeDragTimer = null;
            }
        }

        void FakeDragTimer_Tick (object sender, EventArgs e)
        {
            // Ignores a tick that arrives after the timer has been stopped and cleared.
            if (m_fakeDragTimer == null)
                return;

            if (m_viewPager == null || m_viewPager.Adapter == null)
                return;

            var nextItem = m_viewPager.CurrentItem + 1;
            // Wraps around from the last page; with 4 pages, the page after index 3 is index 0.
            if (nextItem == m_viewPager.Adapter.Count)
                nextItem = 0;

            m_viewPager.SetCurrentItem (nextItem, true);
        }
        #endregion

        #region Event handlers
        void ViewPager_PageSelected (object sender, ViewPager.PageSelectedEventArgs e)
        {
            // All dots are reset to grey and only the selected position is made blue.
            for (var i = 0; i < m_dotsCount; i++)
			     m_dots[i].SetTextColor (UIHelper.GetColor (this, Resource.Color.darkgray));

            m_dots[e.Position].SetTextColor (UIHelper.GetColor (this, Resource.Color.lightblue));


            // On the last page the start button is shown in place of the next button.
            if (m_startButton != null && m_navigateNextButton != null && m_viewPager != null 
                && m_viewPager.Adapter != null && m_viewPager.Adapter.Count - 1 == m_viewPager.CurrentItem)
            {
                m_startButton.Visibility = ViewStates.Visible;
                m_navigateNextButton.Visibility = ViewStates.Gone;
            }

            // Manual and automatic page changes both restart the countdown, so a page is always
            // shown for a full 10 seconds.
            StartFakeDragTimer ();
        }

        void NavigateNextButton_Click (object sender, EventArgs e)
        {
            if (m_viewPager == null || m_viewPager.Adapter == null)
                return;

            var nextItem = m_viewPager.CurrentItem + 1;
            // On the last page the next button does nothing; it does not wrap around.
            if (nextItem != m_viewPager.Adapter.Count)
                m_viewPager.SetCurrentItem (nextItem, true);
        }

        void StartButton_Click (object sender, EventArgs e)
        {
            ((RenmevikExpressApplication)Application).SettingsManager.EasyCaptureSettings.ShowHelp = false;
            // Closes the carousel after the help flag is cleared, so it is not shown again.
            Finish ();
        }
        #endregion
    }
}
