/*
 * Shows a paged promotional carousel with one dot per page, a next-page button, a start button and
 * a learn-more button, and raises StartClicked or TryLicenseClicked when those last two are
 * tapped. OnCreateView wires the pager first and the buttons second, and OnDestroyView detaches
 * their handlers and disposes them. While the fragment is started, a 10-second timer advances the
 * pages and wraps back to the first. Each page change restarts that timer and calls
 * UpdateNavigationState, which recolours the dots and decides which navigation buttons are
 * visible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using AndroidX.Fragment.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;

using Renmevik.Application.EasyCaptureBase.Resources;

using Fragment = AndroidX.Fragment.App.Fragment;

namespace Renmevik.Application.EasyCapture
{
    public class PromoCarouselFragment : Fragment
    {
        public event EventHandler StartClicked;
        public event EventHandler TryLicenseClicked;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.promo_carousel, null);

            SetupCarousel(view);
            SetupNavigation(view);

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
                
            TeardownNavigation();
            TeardownCarousel();
        }

        public override void OnStart()
        {
            base.OnStart();

            StartCarouselAnimation();
        }

        public override void OnStop()
        {
            base.OnStop();

            StopCarouselAnimation();
        }

        public void OnBackPressed() 
        {
            if (m_viewPager == null || m_viewPager.Adapter == null)
                return;

            // Steps one page back but stays on the first page: from page 3 it goes to 2, and from
            // page 0 the index -1 is clamped to 0.
            var nextPageIndex = m_viewPager.CurrentItem - 1;
            if (nextPageIndex == -1)
                nextPageIndex = 0;

            m_viewPager.SetCurrentItem(nextPageIndex, true);
        }

        /// <summary>
        /// The setter shows or hides the button directly, and the next UpdateNavigationState call
        /// applies the last-page rule again. A value set before the view exists is applied in
        /// SetupNavigation.
        /// </summary>
        public bool DisplayStartButton
        {
            get
            {
                return m_displayStartButton;
            }
            set
            {
                m_displayStartButton = value;

                if (m_startButton != null) {
                    m_startButton.Visibility = m_displayStartButton ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// A value set before the view exists takes effect only when setup calls
        /// UpdateNavigationState, because that method returns early while there is no adapter.
        /// </summary>
        public bool ShowOptionsImmediately
        {
            get
            {
                return m_showOptionsImmediately;
            }
            set
            {
                m_showOptionsImmediately = value;
                UpdateNavigationState();
            }
        }

        void SetupCarousel(View fragmentView)
        {
            m_viewPager = fragmentView.FindViewById<ViewPager>(Resource.Id.viewPager1);
            if (m_viewPager == null)
                return;

            // Six page identifiers go to the adapter, but the number of dots and pages comes from
            // the adapter's Count, not from this list.
            var images = new List<int>() { 1, 
                2, 
                3,
                4,
                5,
                6 
            };
            m_promoPagerAdapter = new PromoPagerAdapter(images, Activity);
            m_viewPager.Adapter = m_promoPagerAdapter;
            m_viewPager.CurrentItem = 0;
            m_viewPager.PageSelected += OnCarouselPageSelected;

            m_dotsLayout = fragmentView.FindViewById<LinearLayout>(Resource.Id.dotsLayout);
            var count = m_promoPagerAdapter.Count;
            // One bullet TextView is created per page and added to the dots layout.
            // UpdateNavigationState indexes this array for every page and for CurrentItem.
            m_dots = new TextView[count];
            for (int i = 0; i < count; i++)
            {
                m_dots[i] = new TextView(Activity);
                #pragma warning disable 618
                m_dots[i].TextFormatted = UIHelper.FromHtml("&#8226;");
                #pragma warning restore 618
                m_dots[i].TextSize = 30;
                m_dotsLayout.AddView(m_dots[i]);
            }

            m_nextCarouselPageButton = fragmentView.FindViewById<ImageButton>(Resource.Id.next_button);
            if (m_nextCarouselPageButton != null) {
                m_nextCarouselPageButton.Click += OnNextCarouselPageClick;
            }

            // The start button has not been looked up yet at this point, so this call updates only
            // the dots and the next button; SetupNavigation repeats it.
            UpdateNavigationState();
        }

        void TeardownCarousel()
        {
            // The page listener is removed and the wrappers are disposed, so the pager and buttons
            // no longer call into this fragment after its view is destroyed.
            if (m_viewPager != null)
            {
                m_viewPager.Adapter = null;
                m_viewPager.PageSelected -= OnCarouselPageSelected;
                m_viewPager.Dispose();
                m_viewPager = null;
            }

            if (m_promoPagerAdapter != null)
            {
                m_promoPagerAdapter.Dispose();
                m_promoPagerAdapter = null;
            }

            if (m_nextCarouselPageButton != null)
            {
                m_nextCarouselPageButton.Click -= OnNextCarouselPageClick;
                m_nextCarouselPageButton.Dispose();
                m_nextCarouselPageButton = null;
            }
        }

        void UpdateNavigationState()
        {
            // Returns early before the view is created and after it is torn down, so the property
            // setters can call this method without a view.
            if ((m_viewPager == null) || (m_viewPager.Adapter == null))
                return;

            var count = m_promoPagerAdapter.Count;
            for (int i = 0; i < count; i++)
            {
                #pragma warning disable 618
                m_dots[i].SetTextColor(UIHelper.GetColor(Activity, Resource.Color.DarkGrey));
                #pragma warning restore 618
            }

            #pragma warning disable 618
            // Every dot is first reset to dark grey, then only the current page's dot is set to
            // light grey.
            m_dots[m_viewPager.CurrentItem].SetTextColor(UIHelper.GetColor(Activity, Resource.Color.LightGrey));
            #pragma warning restore 618

            // This is true only on the last page; with six pages, that is CurrentItem 5.
            var hideNextButton = ((m_viewPager != null) && (m_viewPager.Adapter != null) && ((m_viewPager.Adapter.Count - 1) == m_viewPager.CurrentItem));
            
            // The next button is hidden on the last page or when options are shown immediately,
            // the same condition that reveals the start button.
            if (m_nextCarouselPageButton != null) {
                m_nextCarouselPageButton.Visibility = (hideNextButton || ShowOptionsImmediately) ? ViewStates.Gone : ViewStates.Visible;
            }

            // The start button is shown only on the last page, or on every page when options are
            // shown immediately, and is hidden again when the page moves back.
            if (m_startButton != null) {
                m_startButton.Visibility = ((hideNextButton || ShowOptionsImmediately) && m_displayStartButton) ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        void OnCarouselPageSelected(object sender, AndroidX.ViewPager.Widget.ViewPager.PageSelectedEventArgs e)
        {
            UpdateNavigationState();

            // Restarting the timer here means any page change, including a manual swipe, delays
            // the next automatic advance by a full 10 seconds.
            StartCarouselAnimation();
        }

        void OnNextCarouselPageClick(object sender, EventArgs e)
        {
            if ((m_viewPager == null) || (m_viewPager.Adapter == null))
                return;

            // Unlike the timer, the next button does not wrap: on the last page a click does
            // nothing.
            var nextPageIndex = m_viewPager.CurrentItem + 1;
            if (nextPageIndex == m_viewPager.Adapter.Count)
                return;

            m_viewPager.SetCurrentItem(nextPageIndex, true);
        }

        void StartCarouselAnimation()
        {
            // Stopping first discards any running timer, so this call restarts the countdown
            // instead of adding a second timer.
            StopCarouselAnimation();

            if (m_carouselAnimationTimer == null)
            {
                m_carouselAnimationTimer = new DispatcherTimer();
                m_carouselAnimationTimer.Interval = new TimeSpan(0, 0, 10);
                m_carouselAnimationTimer.Tick += OnCarouselAnimationTick;
                m_carouselAnimationTimer.Start();
            }
        }

        void StopCarouselAnimation()
        {
            if (m_carouselAnimationTimer != null)
            {
                m_carouselAnimationTimer.Tick -= OnCarouselAnimationTick;
                m_carouselAnimationTimer.Stop();
                m_carouselAnimationTimer = null;
            }
        }

        void OnCarouselAnimationTick(object sender, EventArgs e)
        {
            if (m_carouselAnimationTimer == null)
                return;

            if ((m_viewPager == null) || (m_viewPager.Adapter == null))
                return;

            var nextPageIndex = m_viewPager.CurrentItem + 1;
            // Wraps to the first page: with six pages, a tick on page 5 computes 6, which equals
            // Count, so the pager goes to page 0.
            if (nextPageIndex == m_viewPager.Adapter.Count)
                nextPageIndex = 0;

            m_viewPager.SetCurrentItem(nextPageIndex, true);
        }

        void SetupNavigation(View fragmentView)
        {
            m_startButton = fragmentView.FindViewById<Button>(Resource.Id.start_button);
            if (m_startButton != null) {
                // This first visibility follows only m_displayStartButton; the
                // UpdateNavigationState call at the end then applies the last-page rule.
                m_startButton.Visibility = m_displayStartButton ? ViewStates.Visible : ViewStates.Gone;
                m_startButton.Text = EasyCaptureStrings.IDS_START;
                m_startButton.Click += OnStartClick;
            }

            m_tryMyRenmevikButton = fragmentView.FindViewById<Button>(Resource.Id.try_myrenmevik_button);
            if (m_tryMyRenmevikButton != null) {
                m_tryMyRenmevikButton.Text = EasyCaptureStrings.IDS_PROMO_LEARNMORE;
                m_tryMyRenmevikButton.Click += OnTryMyRenmevikClick;
            }

            UpdateNavigationState();
        }

        void TeardownNavigation()
        {
            if (m_startButton != null)
            {
                m_startButton.Click -= OnStartClick;
                m_startButton.Dispose();
                m_startButton = null;
            }

            if (m_tryMyRenmevikButton != null)
            {
                m_tryMyRenmevikButton.Click -= OnTryMyRenmevikClick;
                m_tryMyRenmevikButton.Dispose();
                m_tryMyRenmevikButton = null;
            }
        }

        void OnTryMyRenmevikClick(object sender, EventArgs e)
        {
            TryLicenseClicked?.Invoke(this, e);
        }

        void OnStartClick(object sender, EventArgs e)
        {
            StartClicked?.Invoke(this, e);
        }

        /// <summary>
        /// When true, the next button is hidden on every page, and the start button is shown on
        /// every page if m_displayStartButton allows it.
        /// </summary>
        bool m_showOptionsImmediately;
        bool m_displayStartButton = true;
        
        ViewPager m_viewPager;
        PromoPagerAdapter m_promoPagerAdapter;
        DispatcherTimer m_carouselAnimationTimer;
        LinearLayout m_dotsLayout;
        TextView[] m_dots;
        Button m_startButton;
        Button m_tryMyRenmevikButton;
        ImageButton m_nextCarouselPageButton;
    }
}
