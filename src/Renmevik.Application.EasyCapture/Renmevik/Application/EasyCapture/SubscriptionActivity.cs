/*
 * Hosts the subscription list fragment under a toolbar and a navigation drawer, and keeps the list
 * in step with the application's user subscriptions view model. OnCreate builds the toolbar, the
 * drawer toggle and the drawer menu, then adds or reuses the SubscriptionItemListFragment in
 * fragment_container. OnStart attaches the navigation handler and the view model handler,
 * activates the view model and pushes its current groups; OnStop detaches both handlers. A
 * navigation choice closes the drawer and goes to NavigationHelpers. UpdateDrawer rebuilds the
 * drawer for callers that go through IActivityUpdateDrawer.
 */
using Android.App;
using Android.OS;
using Android.Views;

using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.DrawerLayout.Widget;

using Google.Android.Material.Navigation;

using Renmevik.Application.EasyCaptureBase;
using Renmevik.Application.EasyCaptureBase.Resources;

using Fragment = AndroidX.Fragment.App.Fragment;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Screen listing the user's subscriptions, one group per channel, with the side drawer. The
    /// list follows the user subscriptions view model while the screen is visible.
    /// </summary>
    [Activity(Label = "@string/ApplicationName",
    Theme = "@style/RenmevikExpressTheme", WindowSoftInputMode = SoftInput.AdjustPan,
    ResizeableActivity = true)]
    public class SubscriptionActivity : AppCompatActivity, IActivityUpdateDrawer
    {
        /// <summary>
        /// Read once in OnCreate; all subscription state comes from its UserSubscriptionViewModel.
        /// </summary>
        private ApplicationViewModel m_appViewModel;

        /// <summary>
        /// The layout and its toggle are disposed in OnDestroy, before the base call.
        /// </summary>
        DrawerLayout m_drawerLayout;
        ActionBarDrawerToggle m_drawerToggle;

        /// <summary>
        /// Stays null when the container holds a fragment of another type, and
        /// UpdateSubscriptionList then does nothing.
        /// </summary>
        SubscriptionItemListFragment m_subListFragment;

        public SubscriptionActivity() { }
        protected SubscriptionActivity(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            m_appViewModel = ((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel;
            SetContentView(Resource.Layout.subscriptions_activity);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.SetTitleTextColor(ContextCompat.GetColor(this, Resource.Color.tb_color_toolbar_text));
            SetSupportActionBar(toolbar);
            // The title is always the subscriptions string, whatever label the manifest gives.
            SupportActionBar.Title = EasyCaptureStrings.IDS_SUBSCRIPTIONS;

            m_drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            m_drawerToggle = new ActionBarDrawerToggle(this, m_drawerLayout, Resource.String.drawer_open, Resource.String.drawer_open);
            // Registering the toggle as a drawer listener lets the home icon follow the drawer as
            // it opens and closes.
            m_drawerLayout.AddDrawerListener(m_drawerToggle);

            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // The drawer menu and header are filled before the fragment is set up; UpdateDrawer
            // repeats this later on demand.
            BuildDrawer(Resource.Id.nav_view);

            // After a configuration change the fragment manager restores the list fragment itself.
            Fragment fragListTest = SupportFragmentManager.FindFragmentById(Resource.Id.fragment_container);
            // A new fragment is added only when the container is empty, so a restored one is never
            // doubled.
            if (fragListTest == null)
            {
                m_subListFragment = new SubscriptionItemListFragment();
                var fragmentTransaction = SupportFragmentManager.BeginTransaction();
                fragmentTransaction.Add(Resource.Id.fragment_container, m_subListFragment);
                fragmentTransaction.Commit();
            }
            else if (fragListTest is SubscriptionItemListFragment)
            {
                m_subListFragment = (SubscriptionItemListFragment)fragListTest;
            }
            // Called after setup so the toggle icon matches the drawer's current open or closed
            // state.
            m_drawerToggle.SyncState();
        }

        /// <summary>
        /// Handlers are attached in OnStart and detached in OnStop; the list is filled at once from
        /// the groups already retrieved.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            RegisterLocalUIHandlers(true);
            // The handler is attached before activation, so a change raised while activating still
            // reaches it; UpdateSubscriptionList then shows the groups already held.
            m_appViewModel.UserSubscriptionViewModel.PropertyChanged += OnHandleUserSubscriptionsViewModel;
            m_appViewModel.UserSubscriptionViewModel.IsActivated = true;
            UpdateSubscriptionList();
        }

        protected override void OnStop()
        {
            base.OnStop();
            RegisterLocalUIHandlers(false);
            m_appViewModel.UserSubscriptionViewModel.PropertyChanged -= OnHandleUserSubscriptionsViewModel;
        }

        protected override void OnDestroy()
        {
            if (m_drawerLayout != null)
            {
                m_drawerLayout.Dispose();
                m_drawerLayout = null;
            }
            if (m_drawerToggle != null)
            {
                m_drawerToggle.Dispose();
                m_drawerToggle = null;
            }
            base.OnDestroy();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The home button only opens and closes the drawer.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // The result of the toggle is ignored; the home item always counts as handled.
                m_drawerToggle.OnOptionsItemSelected(item);
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public void OnNavigationItemSelected(object sender, NavigationView.NavigationItemSelectedEventArgs arg)
        {
            // The drawer closes first, then the chosen item is handed over together with the
            // subscription screen's menu id.
            m_drawerLayout.CloseDrawers();
            NavigationHelpers.ProcessNavigationItemSelected(this, arg.MenuItem, NavigationHelpers.SUBSCRIPTION_NAV_MENU_ID);
        }

        private void RegisterLocalUIHandlers(bool register)
        {
            // The navigation view is looked up on each call, and the using block releases only
            // this wrapper.
            using (var navView = FindViewById(Resource.Id.nav_view) as NavigationView)
            {
                if (navView != null)
                {
                    if (register)
                        navView.NavigationItemSelected += OnNavigationItemSelected;
                    else
                        navView.NavigationItemSelected -= OnNavigationItemSelected;
                }
            }
        }

        private void OnHandleUserSubscriptionsViewModel(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A change to either the groups or the retrieving flag pushes both values to the
            // fragment.
            if (e.PropertyName == "SubscriptionGroups" || e.PropertyName == "IsRetrieving")
                UpdateSubscriptionList();
        }

        private void UpdateSubscriptionList()
        {
            if (m_subListFragment != null)
                m_subListFragment.ChangeOrganizerDocItemViewModelList(m_appViewModel.UserSubscriptionViewModel.SubscriptionGroups, m_appViewModel.UserSubscriptionViewModel.IsRetrieving);
        }

        /// <summary>
        /// Rebuilds the drawer menu and header, with the branded channel list when ShowBrandedMenu
        /// is set.
        /// </summary>
        private void BuildDrawer(int navViewIdInLayout)
        {
            using (var navView = FindViewById(navViewIdInLayout) as NavigationView)
            {
                if (navView != null)
                {
                    // The menu and header are rebuilt from scratch on each call, using the current
                    // login view model.
                    NavigationHelpers.CreateLeftDrawerMenu(this, navView);
                    NavigationHelpers.UpdateNavigationDrawerHeader(navView, m_appViewModel.LoginViewModel);

                    // The branded channel list is added only when the application configuration
                    // enables it.
                    if (((RenmevikExpressApplication)this.Application).ApplicationConfiguration.ShowBrandedMenu)
                    {
                        NavigationHelpers.UpdateNavigationDrawerBrandedChannelListWithViewModel(
                            this,
                            navViewIdInLayout,
                            (BrandedNavigationController)((RenmevikExpressApplication)this.Application).ApplicationController.BrandedNavigationController);
                    }
                }
            }
        }

        public void UpdateDrawer()
        {
            // Rebuilds the whole drawer, not just the header.
            BuildDrawer(Resource.Id.nav_view);
        }
    }
}
