/*
 * Runs the screen that lists the user's collections, with a toolbar carrying a sync-status item
 * and a left navigation drawer. OnCreate builds the toolbar, the drawer toggle and the drawer
 * contents, then either attaches a new list fragment or reuses the one the fragment manager
 * restored. OnStart and OnStop add and remove the fragment and drawer event handlers as a pair, so
 * they are active only while the screen is visible. Tapping the list's plus button checks the
 * user's subscription before offering the new-collection dialog. Leaving through Back or through
 * another drawer entry clears the collection filter on the shared local browsing view model.
 */
using Android.OS;
using Android.App;
using Android.Content;
using Android.Views;

using Android.Widget;

using AndroidX.DrawerLayout.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;



using Renmevik.Application.EasyCaptureBase;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common.Statistics;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Organizer;
using Renmevik.Library.Synchronization;



using Google.Android.Material.FloatingActionButton;
using Google.Android.Material.Navigation;

using ElementRes = Renmevik.Application.EasyCapture.Resource.Id;
using Resources = Renmevik.Application.EasyCaptureBase.Resources;

using AndroidX.Core.Content;

using AndroidX.Fragment.App;

using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

namespace Renmevik.Application.EasyCapture
{
    [Activity(Label = "@string/ApplicationName",
    Theme = "@style/RenmevikExpressTheme", WindowSoftInputMode = SoftInput.AdjustPan,
    ResizeableActivity = true)]
    public class CollectionActivity : AppCompatActivity, IActivityUpdateDrawer
    {
        /// <summary>
        /// Handler bound to the main looper; OnDestroy disposes it and sets it to null.
        /// </summary>
        private Handler m_handler = new Handler(Looper.MainLooper);

        /// <summary>
        /// Shared application view model, taken from the application controller in OnCreate; its
        /// login view model feeds the drawer header.
        /// </summary>
        private ApplicationViewModel m_appViewModel;

        // Menu Bar : Synchro
        private const int SYNCHRO_MENU_ID = 11;
        /// <summary>
        /// OnDestroy disposes this and sets it to null, which is why the header click handler
        /// checks it for null.
        /// </summary>
        DrawerLayout m_drawerLayout;
        /// <summary>
        /// Connects the toolbar home button to the drawer; it is added as a drawer listener so its
        /// indicator follows the drawer's open and closed state.
        /// </summary>
        ActionBarDrawerToggle m_drawerToggle;

        
        /// <summary>
        /// Either created in OnCreate or taken back from the fragment manager after recreation; it
        /// stays null if the restored fragment has another type, so the registration code checks
        /// for null.
        /// </summary>
        CollectionCollListFragment m_collListFragment;
        #region Overriden Activity Methods
        public CollectionActivity() { }
        /// <summary>
        /// Constructor the Android runtime uses to wrap an existing Java instance of this activity.
        /// </summary>
        protected CollectionActivity(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            // The cast requires the process's Application object to be a
            // RenmevikExpressApplication.
            m_appViewModel = ((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel;
            SetContentView(Resource.Layout.collection_Activity);
            // Initialize UI
            var toolbar = FindViewById<Toolbar>(ElementRes.collection_Toolbar);
            toolbar.SetTitleTextColor(ContextCompat.GetColor(this, Resource.Color.tb_color_toolbar_text));
            // SupportActionBar is null until this call, so the title and home-button settings
            // below must come after it.
            SetSupportActionBar(toolbar);

            SupportActionBar.Title = EasyCaptureStrings.IDS_MYCOLLECTIONS;




            m_drawerLayout = FindViewById<DrawerLayout>(ElementRes.collection_DrawerLayout);

            m_drawerToggle = new ActionBarDrawerToggle(this, m_drawerLayout, Resource.String.drawer_open, Resource.String.drawer_open);

            m_drawerLayout.AddDrawerListener(m_drawerToggle);

            // Together with the next line, shows the toggle icon in the toolbar; its clicks arrive
            // in OnOptionsItemSelected as the Home item.
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            BuildDrawer(
                ElementRes.collection_Navigation
            );


            // After a configuration change the fragment manager restores the fragment into its
            // container, so the container is checked first to avoid adding a second copy.
            Fragment fragListTest = SupportFragmentManager.FindFragmentById(ElementRes.collectionFragmentCollectionList);
            if (fragListTest == null)
            {
                m_collListFragment = new CollectionCollListFragment();
                // Fragment does not exist, create a new one now
                FragmentTransaction fragmentTransaction = SupportFragmentManager.BeginTransaction();
                fragmentTransaction.Add(ElementRes.collectionFragmentCollectionList,
                    m_collListFragment);
                // Commit is asynchronous, but the reference is kept at once so OnStart can
                // subscribe to the fragment's plus-button event.
                fragmentTransaction.Commit();
            }
            else
            {
                if (fragListTest is CollectionCollListFragment)
                    m_collListFragment = (CollectionCollListFragment)fragListTest;
            }
            // Called once the toggle is attached so that the indicator matches the drawer's
            // current state.
            m_drawerToggle.SyncState();

        }

        protected override void OnStart()
        {
            base.OnStart();

            // Subscriptions made here are removed in OnStop, so events reach this screen only
            // while it is visible and handlers do not pile up over repeated start/stop cycles.
            RegisterCollListFragmentHandlers(true);
            RegisterLocalUIHandlers(true);

            ((RenmevikExpressApplication)this.Application).SendGoogleAnalyticsPageView(StatisticsTrackingEventPage.Collections.ToString());
        }

        protected override void OnStop()
        {
            base.OnStop();
            RegisterCollListFragmentHandlers(false);
            RegisterLocalUIHandlers(false);
        }
        /// <summary>
        /// Disposes the managed wrappers of the drawer, the toggle and the handler, setting each
        /// field to null, then disposes this activity after base.OnDestroy.
        /// </summary>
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

            if (m_handler != null)
            {
                m_handler.Dispose();
                m_handler = null;
            }
            base.OnDestroy();

            Dispose();
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            base.OnCreateOptionsMenu(menu);

            // Builds the toolbar from TOOL_BAR_MENU, then enables the sync item and tints it with
            // the toolbar text color.
            MenuBuilder.Build(this.ApplicationContext, menu, TOOL_BAR_MENU);
            MenuBuilder.EnableAndGreyMenuItem(menu, SYNCHRO_MENU_ID, true, UIHelper.GetColor(this, Resource.Color.tb_color_toolbar_text));
            return true;
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        /// <summary>
        /// Clears the collection filter without refreshing, because the screen is being left.
        /// </summary>
        public override void OnBackPressed()
        {
            ClearDocViewModelCollectionFilter(false);
            base.OnBackPressed();
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Menu Bar
                case SYNCHRO_MENU_ID:
                    var synchroStatutsDialog = SynchronizationStatusDialog.CreateDialog();
                    synchroStatutsDialog.Show(this.SupportFragmentManager, "SynchronizationStatusDialog");
                    return true;
                // The home button only opens or closes the drawer through the toggle.
                case Android.Resource.Id.Home:  // Left Drawer
                    m_drawerToggle.OnOptionsItemSelected(item);
                    return true;
            }
            // Any item not handled above goes to the base class.
            return base.OnOptionsItemSelected(item);
        }
        #endregion

        #region Navigation
        public void OnNavigationItemSelected(object sender, NavigationView.NavigationItemSelectedEventArgs arg)
        {
            // The drawer is closed before the selection is processed.
            m_drawerLayout.CloseDrawers();
            // 31 : collection entry of the navigation menu
            NavigationHelpers.ProcessNavigationItemSelected(
               this,
               arg.MenuItem,
               31

            );
            // 31 identifies the collection entry. Picking any other entry clears the filter and
            // refreshes the browsing view model, while picking this screen's own entry keeps the
            // filter.
            if (arg.MenuItem.ItemId != 31)
                ClearDocViewModelCollectionFilter(true);
        }
        #endregion

        #region EasyDkitApplicationViewModel | EasyDkitApplication | ...
        /// <summary>
        /// Finds the navigation view on each call and adds or removes the item-selected handler and
        /// the click handler on the header container. The using block disposes the lookup result
        /// afterward, and a missing view or header is skipped.
        /// </summary>
        private void RegisterLocalUIHandlers(bool register)
        {
            using (var navView = FindViewById(ElementRes.collection_Navigation) as NavigationView)
            {
                if (navView != null)
                {
                    if (register)
                        navView.NavigationItemSelected += OnNavigationItemSelected;
                    else
                        navView.NavigationItemSelected -= OnNavigationItemSelected;
                    // Only header 0 is checked for the clickable container.
                    var headerView = navView.GetHeaderView(0);
                    if (headerView != null)
                    {
                        var view = headerView.FindViewById(ElementRes.nav_header_container);
                        if (view != null)
                        {
                            if (register)
                                view.Click += OnHandleNavigatioHeaderClick;
                            else
                                view.Click -= OnHandleNavigatioHeaderClick;
                        }


                    }
                }


            }

        }
        /// <summary>
        /// Adds or removes the handler for the list fragment's plus button; nothing happens while
        /// no fragment reference is held.
        /// </summary>
        private void RegisterCollListFragmentHandlers(bool register)
        {
            if (m_collListFragment != null)
            {
                if (register)
                    m_collListFragment.ActionButtonPlusClicked += OnHandlePlusButtonInItemList;
                else
                    m_collListFragment.ActionButtonPlusClicked -= OnHandlePlusButtonInItemList;


            }
        }
        /// <summary>
        /// Adds or removes handlers for login state and application configuration changes. It takes
        /// the same flag convention as the other Register methods, so each add should be paired
        /// with a remove.
        /// </summary>
        private void RegisterGeneralViewModelOrModelHandlers(bool register)
        {
            if (register)
            {
                m_appViewModel.LoginViewModel.PropertyChanged += OnHandleLoginViewModel;
                ((RenmevikExpressApplication)this.Application).ApplicationConfiguration.PropertyChanged += OnHandleApplicationConfiguration;
            }
            else
            {
                m_appViewModel.LoginViewModel.PropertyChanged -= OnHandleLoginViewModel;
                ((RenmevikExpressApplication)this.Application).ApplicationConfiguration.PropertyChanged -= OnHandleApplicationConfiguration;
            }
        }
        private void OnHandleLoginViewModel(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only these two property names cause the drawer header to be rebuilt; other login
            // changes are ignored.
            if (e.PropertyName == "IsUserLoggedIn" || e.PropertyName == "Email")
            {
                using (var navView = FindViewById(ElementRes.collection_Navigation) as NavigationView)
                {
                    NavigationHelpers.UpdateNavigationDrawerHeader(navView, this.m_appViewModel.LoginViewModel);

                }
            }
        }
        /// <summary>
        /// Closes the drawer before passing the header tap to the shared navigation helper.
        /// </summary>
        private void OnHandleNavigatioHeaderClick(object sender, System.EventArgs a)
        {
            if (m_drawerLayout != null)
                m_drawerLayout.CloseDrawers();
            NavigationHelpers.ProcessNavigationHeaderClick(
              this, m_appViewModel.LoginViewModel
            );
        }
        /// <summary>
        /// Opens the new-collection dialog only for a valid subscription. For example, when the
        /// scheduler holds no subscription (null), the promo activity starts with the
        /// missing-subscription title, message and image, and the early return keeps the dialog
        /// from opening.
        /// </summary>
        private void OnHandlePlusButtonInItemList()
        {
            var mysub = SynchronizationScheduler.Instance.myRenmevikSubscription;
            if (mysub == null || !mysub.IsValid)
            {
                var intent = new Intent(this, typeof(PromoMyRenmevikActivity));
                intent.PutExtra(PromoMyRenmevikActivity.PromoTitle, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_NEWCLOUDCOLLECTION_TITLE);
                intent.PutExtra(PromoMyRenmevikActivity.PromoText, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_NEWCLOUDCOLLECTION_MSG);
                intent.PutExtra(PromoMyRenmevikActivity.PromoImageId, Resource.Drawable.ic_sad);
                StartActivity(intent);
                return;
            }
            var dialog = OrganizerCollListCreateNewCollectionDialog.CreateDialog();
            dialog.Show(this.SupportFragmentManager, "OrganizerCollListCreateNewCollectionDialog");
        }
        private void OnHandleApplicationConfiguration(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // When the available spaces change, the drawer is rebuilt and the options menu is
            // invalidated so that OnCreateOptionsMenu runs again.
            if (e.PropertyName == "AvailableSpaces")
            {
                BuildDrawer(ElementRes.collection_Navigation);
                InvalidateOptionsMenu();
            }
        }
        #endregion
        #region private UI Methods
        /// <summary>
        /// Removes the collection filter by setting PresenterItemCollection to null on the local
        /// browsing view model; it refreshes only when asked, as on a drawer switch but not on
        /// Back.
        /// </summary>
        private void ClearDocViewModelCollectionFilter(bool alsoRefresh = false)
        {
            var localBVM = (((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel as LocalBrowsingViewModel);
            localBVM.PresenterItemCollection = null;
            if (alsoRefresh)
                localBVM.Refresh(); // refresh with new filters :

        }
        #endregion

        #region IUpdatableView 
        /// <summary>
        /// Fills the navigation view's menu and user header, and adds the branded channel list only
        /// when the application configuration enables the branded menu. A missing view is skipped.
        /// </summary>
        private void BuildDrawer(int navViewIdInLayout)
        {
            using (var navView = FindViewById(navViewIdInLayout) as NavigationView)
            {
                if (navView != null)
                {
                    // User Profile
                    NavigationHelpers.CreateLeftDrawerMenu(this, navView);
                    NavigationHelpers.UpdateNavigationDrawerHeader(navView, this.m_appViewModel.LoginViewModel);

                    if (((RenmevikExpressApplication)this.Application).ApplicationConfiguration.ShowBrandedMenu)
                    {
                        NavigationHelpers.UpdateNavigationDrawerBrandedChannelListWithViewModel(
                            this,
                            navViewIdInLayout,
                           (BrandedNavigationController)((RenmevikExpressApplication)this.Application).ApplicationController.BrandedNavigationController
                           );
                    }

                }
            }
        }
        /// <summary>
        /// IActivityUpdateDrawer entry point, which rebuilds this screen's drawer.
        /// </summary>
        public void UpdateDrawer()
        {
            BuildDrawer(ElementRes.collection_Navigation);
        }
        #endregion
        /// <summary>
        /// Single toolbar entry, the sync icon, shown if there is room; its id matches the
        /// SYNCHRO_MENU_ID case in OnOptionsItemSelected.
        /// </summary>
        private static readonly MenuBuilder.MenuDesc[] TOOL_BAR_MENU = {
            new MenuBuilder.MenuDesc(
                SYNCHRO_MENU_ID,
                EasyCaptureStrings.IDS_SYNCSTATUS_TITLE,
                Resource.Drawable.collection_tb_icon_sync,
                ShowAsAction.IfRoom),
        };
    }
}
