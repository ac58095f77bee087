/*
 * An Android activity that serves as the app's root navigation screen. It lists navigation tree
 * roots and navigation groups and, on larger screens, also shows a document list and a document
 * hub beside them, moving between the organizer's navigation and browsing modes. OnCreate builds
 * the views and either creates the fragments or picks up ones the fragment manager restored.
 * OnStart brings the UI in line with the shared branded navigation controller and subscribes to
 * view-model PropertyChanged events, and OnStop removes those subscriptions. Each handler matches
 * property names to UI refresh methods. The screen size decides the behaviour: phones use a root
 * list fragment and hand off to other activities, while larger screens use tabs and show or hide
 * fragments in place. The activity also handles search intents, back presses, action modes, TV
 * context recreation and loading the channel logo through Picasso.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Android.Runtime;
using Renmevik.Application.EasyCaptureBase;
using Resource = global::Renmevik.Application.EasyCapture.Resource;

namespace Renmevik.Application.EasyCapture
{
/// <summary>
/// SingleTop launch mode sends a new search intent to an already running instance through
/// OnNewIntent instead of creating a second activity. Exported=false keeps other apps from starting
/// this activity. AdjustPan pans the window when the soft keyboard opens instead of resizing it.
/// </summary>
[global::Android.App.ActivityAttribute (Label = "@string/ApplicationName", Theme="@style/RenmevikExpressTheme", LaunchMode=global::Android.Content.PM.LaunchMode.SingleTop, WindowSoftInputMode=global::Android.Views.SoftInput.AdjustPan, Exported=(false)) ]
[global::Android.App.IntentFilterAttribute (new string[] { "android.intent.action.SEARCH" })]
[global::Android.App.MetaDataAttribute ("android.app.searchable", Resource="@xml/searchable")]
[global::Android.App.MetaDataAttribute ("android.app.default_searchable", Value="com.myapp.android.control.NavigationTreeRootActivity")]
public class NavigationTreeRootActivity : global::Renmevik.Application.EasyCapture.RemoteContentActivityBase, global::Square.Picasso.ITarget, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Renmevik.Application.EasyCapture.IDocHubCurrentItem, global::Renmevik.Application.EasyCapture.IActivityUpdateDrawer
{
	// The app-wide branded navigation controller, fetched from the ApplicationCoreState singleton
	// in OnCreate. Most methods use it with the null-forgiving operator, so they assume OnCreate
	// has already run.
	private BrandedNavigationController? m_brandedNavCtrlModel;
	// The presenter item lister that currently has OnHandlerPresenterItemListerViewModel attached.
	// It is kept so that the handler can be detached from that same instance after
	// BrowsingViewModel replaces it with a new one.
	private global::Renmevik.ViewModel.Organizer.IPresenterItemListerViewModel? m_oldPresenterItemListerViewModel;
	private global::AndroidX.DrawerLayout.Widget.DrawerLayout? m_drawerLayout;
	private global::AndroidX.AppCompat.App.ActionBarDrawerToggle? m_drawerToggle;
	// The views for the fragmentContainer, docListContainer and docHubContainer.
	// SwitchUINavigationMode toggles their visibility on large screens.
	private global::Android.Views.View? m_mainBodyLayout;
	private global::Android.Views.View? m_alternateBodyLayout;
	private global::Android.Views.View? m_docHubLayout;
	// This field is null when the inflated layout has no remoteUITabLayout. Several methods treat
	// null as the phone path (list fragment plus separate activities) and non-null as the tab
	// path.
	private global::Google.Android.Material.Tabs.TabLayout? m_tabLayout;
	// OnCreate sets at most one of these two fields. Phones get the root list fragment and larger
	// screens get the group list fragment.
	private NavigationTreeRootListFragment? m_rootListFragment;
	private NavigationGroupListFragment? m_navGroupListFragment;

	// Used when Android creates the activity from its manifest entry.
	public NavigationTreeRootActivity ()
	{
	}

	// The JNI constructor, which the Xamarin runtime calls when it needs a managed peer for an
	// existing Java instance.
	protected NavigationTreeRootActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

	protected override void OnCreate (global::Android.OS.Bundle? savedInstanceState)
	{
		// Turns on StrictMode detection of leaked Activity instances for the whole VM. Detected
		// leaks are only written to the log.
		global::Android.OS.StrictMode.SetVmPolicy (new global::Android.OS.StrictMode.VmPolicy.Builder ().DetectActivityLeaks ().PenaltyLog ().Build ());
		base.OnCreate (savedInstanceState);

		// Must be assigned before BuildDrawer, because BuildDrawer passes it to the branded
		// channel list update.
		m_brandedNavCtrlModel = global::Renmevik.Application.EasyCapture.ApplicationCoreState.Instance.ApplicationController.FullBrandedNavigationController;
		this.SetContentView (global::Renmevik.Application.EasyCapture.Resource.Layout.activity_main);
		// These lookups need SetContentView to have run. Until then, FindViewById returns null.
		m_mainBodyLayout = FindViewById (global::Renmevik.Application.EasyCapture.Resource.Id.fragmentContainer);
		m_alternateBodyLayout = FindViewById (global::Renmevik.Application.EasyCapture.Resource.Id.docListContainer);
		m_docHubLayout = FindViewById (global::Renmevik.Application.EasyCapture.Resource.Id.docHubContainer);
		var toolbar = FindViewById<global::AndroidX.AppCompat.Widget.Toolbar> (global::Renmevik.Application.EasyCapture.Resource.Id.toolbar);
		toolbar.SetTitleTextColor (global::AndroidX.Core.Content.ContextCompat.GetColor (this, global::Renmevik.Application.EasyCapture.Resource.Color.White));
		SetSupportActionBar (toolbar);
		m_tabLayout = FindViewById<global::Google.Android.Material.Tabs.TabLayout> (global::Renmevik.Application.EasyCapture.Resource.Id.remoteUITabLayout);
		m_drawerLayout = FindViewById<global::AndroidX.DrawerLayout.Widget.DrawerLayout> (global::Renmevik.Application.EasyCapture.Resource.Id.drawer_layout);
		// The toggle is registered as a drawer listener so that the home icon follows the drawer's
		// open and closed state.
		m_drawerToggle = new global::AndroidX.AppCompat.App.ActionBarDrawerToggle (this, m_drawerLayout, global::Renmevik.Application.EasyCapture.Resource.String.CloseDrawer, global::Renmevik.Application.EasyCapture.Resource.String.CloseDrawer);
		m_drawerLayout.AddDrawerListener (m_drawerToggle);
		SupportActionBar.SetHomeButtonEnabled (true);
		SupportActionBar.SetDisplayHomeAsUpEnabled (true);
		// Fills the navigation drawer menu and header, and adds the branded channels when the
		// configuration enables them.
		this.BuildDrawer (global::Renmevik.Application.EasyCapture.Resource.Id.nav_view_drawer);
		// After a configuration change or process restore, the fragment manager may already have
		// put a fragment in this container. It is reused so that duplicates are not stacked.
		global::AndroidX.Fragment.App.Fragment navGroupListFragment = SupportFragmentManager.FindFragmentById (global::Renmevik.Application.EasyCapture.Resource.Id.fragmentContainer);

		if (navGroupListFragment is null) {
			// Small or normal screens get the root list. Larger screens get the group list in the
			// same container.
			if (global::Renmevik.MonoX.ScreenLayout.IsSmallOrNormal (Resources)) {
				m_rootListFragment = new global::Renmevik.Application.EasyCapture.NavigationTreeRootListFragment ();
				var fragmentTransaction = SupportFragmentManager.BeginTransaction ();
				fragmentTransaction.Add (global::Renmevik.Application.EasyCapture.Resource.Id.fragmentContainer, m_rootListFragment);
				fragmentTransaction.Commit ();
			} else {
				m_navGroupListFragment = new global::Renmevik.Application.EasyCapture.NavigationGroupListFragment ();
				var fragmentTransaction = SupportFragmentManager.BeginTransaction ();
				fragmentTransaction.Add (global::Renmevik.Application.EasyCapture.Resource.Id.fragmentContainer, m_navGroupListFragment);
				fragmentTransaction.Commit ();
			}
		} else {
			// Only the field that matches the restored fragment's type is set. Any other fragment
			// type leaves both fields null.
			if (navGroupListFragment is global::Renmevik.Application.EasyCapture.NavigationTreeRootListFragment) {
				m_rootListFragment = (NavigationTreeRootListFragment)navGroupListFragment;
			} else if (navGroupListFragment is global::Renmevik.Application.EasyCapture.NavigationGroupListFragment) {
				m_navGroupListFragment = (NavigationGroupListFragment)navGroupListFragment;
			}
		}

		// The doc list and the doc hub are only created on larger screens. On phones, if nothing
		// was restored, m_docListFragment and m_docHubFragment stay unset.
		global::AndroidX.Fragment.App.Fragment docListFragment = SupportFragmentManager.FindFragmentById (global::Renmevik.Application.EasyCapture.Resource.Id.docListContainer);

		if (docListFragment is null) {
			if (!global::Renmevik.MonoX.ScreenLayout.IsSmallOrNormal (Resources)) {
				m_docListFragment = new global::Renmevik.Application.EasyCapture.RemoteContentDocListFragment ();
				var fragmentTransaction = SupportFragmentManager.BeginTransaction ();
				fragmentTransaction.Add (global::Renmevik.Application.EasyCapture.Resource.Id.docListContainer, m_docListFragment);
				fragmentTransaction.Commit ();
			}
		} else {
			if (docListFragment is global::Renmevik.Application.EasyCapture.RemoteContentDocListFragment) {
				m_docListFragment = (RemoteContentDocListFragment)docListFragment;
			}
		}

		global::AndroidX.Fragment.App.Fragment docHubFragment = SupportFragmentManager.FindFragmentById (global::Renmevik.Application.EasyCapture.Resource.Id.docHubContainer);

		if (docHubFragment is null) {
			if (!global::Renmevik.MonoX.ScreenLayout.IsSmallOrNormal (Resources)) {
				m_docHubFragment = new global::Renmevik.Application.EasyCapture.RemoteContentDocHubFragment ();
				var fragmentTransaction = SupportFragmentManager.BeginTransaction ();
				fragmentTransaction.Add (global::Renmevik.Application.EasyCapture.Resource.Id.docHubContainer, m_docHubFragment);
				fragmentTransaction.Commit ();
			}
		} else {
			if (docHubFragment is global::Renmevik.Application.EasyCapture.RemoteContentDocHubFragment) {
				m_docHubFragment = (RemoteContentDocHubFragment)docHubFragment;
			}
		}

		// Syncs the hamburger or arrow indicator with the drawer's current state after the views
		// are set up.
		if (m_drawerToggle is not null) {
			m_drawerToggle.SyncState ();
		}
	}

	protected override void OnStart ()
	{
		base.OnStart ();
		// Refreshes the title, the logo and the list of tree roots before the selected tab is
		// restored, because the tabs must exist first.
		UpdateActionBarTitleAccordingToState ();
		UpdateActionBarLogoWithCurrentChannel ();
		UpdateUIWithNavigationTreeRootList ();

		if (m_brandedNavCtrlModel!.NavigationViewModel.CurrentNavigationTree is not null) {
			// Returns the position of the current tree in NavigationTreeIndexList, or -1 if that
			// tree is not in the list. On -1, no tab is selected.
			var indexOfSelectedTreeRoot = FindIndexOfCurrentlySelectedNavigationTree ();

			if (indexOfSelectedTreeRoot != -1) {
				UpdateUIWithSelectedNavigationTreeRoot (indexOfSelectedTreeRoot);
			}
		}

		var organizerMode = m_brandedNavCtrlModel.OrganizerViewModel.OrganizerMode;
		// Shows the navigation panes when the organizer is in Navigation mode and the browsing
		// panes otherwise. This only has an effect on larger screens.
		SwitchUINavigationMode (organizerMode == global::Renmevik.ViewModel.Organizer.OrganizerModeEnum.Navigation);
		// Handlers are attached on every start and detached in OnStop. The two sets of calls must
		// stay in matching pairs, or handlers will pile up on the shared view models.
		RegisterLocalUIHandlers (true);
		RegisterLoginViewModelHandlers (true);
		RegisterBrandedNavigationControllerChangedHandlers (true);
		RegisterApplicationConfigurationHandlers (true);
		RegisterListenersOnEmbeddedFragments (true);

		// Pulls the current state into the UI because changes made while the activity was stopped
		// raised no events here.
		if (organizerMode == global::Renmevik.ViewModel.Organizer.OrganizerModeEnum.Navigation) {
			UpdateUIWithNavigationGroupList ();
			UpdateUIWithWithLoadingIndicator ();
		} else {
			DoChangeDocList ();
			DoChangeSelectedItemOnDocHub ();
		}

		// On phones, in Tree navigation mode, once navigation is ready and channels exist, this
		// screen is replaced by RemoteContentActivity. Otherwise the page view is recorded.
		if (global::Renmevik.MonoX.ScreenLayout.IsSmallOrNormal (Resources)) {
			if (m_brandedNavCtrlModel.NavigationMode == global::Renmevik.Application.EasyCaptureBase.NavigationMode.Tree &&
				m_brandedNavCtrlModel.IsNavigationReady &&
				global::System.Linq.Enumerable.Any (m_brandedNavCtrlModel.ChannelList) &&
				m_brandedNavCtrlModel.ChannelList.Count > 0) {
				this.EmptyNavigationTreeOnPhone ();
			} else {
				((RenmevikExpressApplication)Application).SendGoogleAnalyticsPageView (global::Renmevik.Common.Statistics.StatisticsTrackingEventPage.NavigationTreeRoot.ToString ());
			}
		}
	}

	protected override void OnStop ()
	{
		base.OnStop ();
		// Detaches every handler that OnStart attached, in the same groups.
		RegisterLocalUIHandlers (false);
		RegisterLoginViewModelHandlers (false);
		RegisterBrandedNavigationControllerChangedHandlers (false);
		RegisterApplicationConfigurationHandlers (false);
		RegisterListenersOnEmbeddedFragments (false);

		if (m_docListFragment is not null) {
			// Clears the current item mark in the doc list, which DoChangeSelectedItemOnDocHub
			// sets with true.
			m_docListFragment.MarkCurrentItem (m_appViewModel.RemoteOrganizerViewModel!.BrowsingViewModel.PresenterItemListerViewModel!.CurrentItemIndex, false);
		}
	}

	protected override void OnDestroy ()
	{
		// Clears the references to the fragments so that the activity no longer holds them. The
		// fragment manager owns the fragments themselves.
		m_rootListFragment = null;
		m_navGroupListFragment = null;

		// Disposes the managed wrappers of the views and the drawer toggle, and nulls each field
		// so later null checks skip them.
		if (m_drawerLayout is not null) {
			m_drawerLayout.Dispose ();
			m_drawerLayout = null;
		}

		if (m_drawerToggle is not null) {
			m_drawerToggle.Dispose ();
			m_drawerToggle = null;
		}

		if (m_tabLayout is not null) {
			m_tabLayout.Dispose ();
			m_tabLayout = null;
		}

		if (m_mainBodyLayout is not null) {
			m_mainBodyLayout.Dispose ();
			m_mainBodyLayout = null;
		}

		if (m_alternateBodyLayout is not null) {
			m_alternateBodyLayout.Dispose ();
			m_alternateBodyLayout = null;
		}

		if (m_docHubLayout is not null) {
			m_docHubLayout.Dispose ();
			m_docHubLayout = null;
		}

		base.OnDestroy ();
		// The activity disposes itself after the base teardown, which goes through the
		// Dispose(bool) override below.
		this.Dispose ();
	}

	protected override void OnResume ()
	{
		base.OnResume ();
		// Checked on each resume, so a TV context recreation intent can be handled once the
		// activity is in the foreground.
		TryHonorIntentAsTvContextRecreation ();
	}

	protected override void Dispose (bool disposing)
	{
		base.Dispose (disposing);
		// Forces a blocking collection of every generation after the base class has released its
		// resources.
		GC.Collect (GC.MaxGeneration);
	}

	// Back undoes one step at a time. First it clears an active search, then it navigates back
	// within the branded navigation, and only after that does it leave the activity.
	public override void OnBackPressed ()
	{
		if (!string.IsNullOrEmpty (m_appViewModel.RemoteOrganizerViewModel!.SearchViewModel.StringToSearch)) {
			// Keeps the search text in HetakusoNaVM.LastSearchString before it is cleared, because
			// the clear removes it from the search view model.
			global::Renmevik.Application.EasyCapture.HetakusoNaVM.LastSearchString = m_appViewModel.RemoteOrganizerViewModel.SearchViewModel.StringToSearch!;
			m_appViewModel.RemoteOrganizerViewModel.SearchViewModel.ClearSearch ();
			// The title changes from the search result text back to the channel path.
			UpdateActionBarTitleAccordingToState ();
		} else if (m_brandedNavCtrlModel is not null && m_brandedNavCtrlModel.CanNavigateBack ()) {
			m_brandedNavCtrlModel.NavigateBack ();
		}  else {
			base.OnBackPressed ();
		}
	}

	public override bool OnOptionsItemSelected (global::Android.Views.IMenuItem item)
	{
		// The home button only toggles the drawer. It returns true even without a toggle, so the
		// base class never treats it as up navigation.
		if (item.ItemId == global::Android.Resource.Id.Home) {
			if (m_drawerToggle is not null) {
				m_drawerToggle.OnOptionsItemSelected (item);
			}

			return true;
		}

		return base.OnOptionsItemSelected (item);
	}

	protected override void OnNewIntent (global::Android.Content.Intent? intent)
	{
		// Because of SingleTop, search submissions arrive here. The query text comes from the
		// intent's "query" extra.
		if ("android.intent.action.SEARCH".Equals (intent!.Action)) {
			var queryValue = intent.GetStringExtra ("query");

			if (m_docListFragment is not null) {
				// The refresh animation starts before the search so the list shows progress while
				// results load.
				m_docListFragment.DisplayRefreshAnimation ();
			}

			m_appViewModel.RemoteOrganizerViewModel!.SearchViewModel.Search (queryValue!);
			UpdateActionBarTitleAccordingToState ();
		}

		base.OnNewIntent (intent);
	}

	// While a contextual action mode is active, the drawer is locked closed and input to the doc
	// hub is frozen. The finished handlers undo both steps.
	public override void OnSupportActionModeStarted (global::AndroidX.AppCompat.View.ActionMode? mode)
	{

		if (m_drawerLayout is not null) {
			m_drawerLayout.SetDrawerLockMode (global::AndroidX.DrawerLayout.Widget.DrawerLayout.LockModeLockedClosed);
		}

		if (m_docHubFragment is not null) {
			m_docHubFragment.FreezeUIInputForForeignActionMode (true);
		}

		base.OnSupportActionModeStarted (mode);
	}

	public override void OnSupportActionModeFinished (global::AndroidX.AppCompat.View.ActionMode? mode)
	{

		if (m_drawerLayout is not null) {
			m_drawerLayout.SetDrawerLockMode (global::AndroidX.DrawerLayout.Widget.DrawerLayout.LockModeUnlocked);
		}

		if (m_docHubFragment is not null) {
			m_docHubFragment.FreezeUIInputForForeignActionMode (false);
		}

		base.OnSupportActionModeFinished (mode);
	}

	// The same locking as above, for the framework action mode rather than the support one.
	public override void OnActionModeStarted (global::Android.Views.ActionMode? mode)
	{

		if (m_drawerLayout is not null) {
			m_drawerLayout.SetDrawerLockMode (global::AndroidX.DrawerLayout.Widget.DrawerLayout.LockModeLockedClosed);
		}

		if (m_docHubFragment is not null) {
			m_docHubFragment.FreezeUIInputForForeignActionMode (true);
		}

		base.OnActionModeStarted (mode);
	}

	public override void OnActionModeFinished (global::Android.Views.ActionMode? mode)
	{
		if (m_drawerLayout is not null) {
			m_drawerLayout.SetDrawerLockMode (global::AndroidX.DrawerLayout.Widget.DrawerLayout.LockModeUnlocked);
		}

		if (m_docHubFragment is not null) {
			m_docHubFragment.FreezeUIInputForForeignActionMode (false);
		}

		base.OnActionModeFinished (mode);
	}

	// Implements IActivityUpdateDrawer, so other code can ask this activity to rebuild its drawer.
	public void UpdateDrawer ()
	{
		BuildDrawer (Resource.Id.nav_view_drawer);
	}

	// Implements IDocHubCurrentItem by returning the current item of the remote organizer's
	// presenter item lister.
	public global::Renmevik.Model.Presenter.IPresenterItem GetCurrentItem ()
	{
		return m_appViewModel.RemoteOrganizerViewModel!.BrowsingViewModel!.PresenterItemListerViewModel!.CurrentItem;
	}

	// Attaches or detaches the login handler, which refreshes the drawer header when the login
	// state or email changes.
	private void RegisterLoginViewModelHandlers (bool register)
	{
		var loginViewModel = m_appViewModel.LocalOrganizerViewModel;

		if (register) {
			m_appViewModel.LoginViewModel!.PropertyChanged += OnHandleLoginViewModel;
		} else {
			m_appViewModel.LoginViewModel!.PropertyChanged -= OnHandleLoginViewModel;
		}
	}

	// Rebuilds the drawer and the options menu when AvailableSpaces changes in the application
	// configuration.
	private void RegisterApplicationConfigurationHandlers (bool register)
	{
		if (register) {
			((RenmevikExpressApplication)Application).ApplicationConfiguration.PropertyChanged += this.OnHandleApplicationConfiguration;
		} else {
			((RenmevikExpressApplication)Application).ApplicationConfiguration.PropertyChanged -= this.OnHandleApplicationConfiguration;
		}
	}

	private void RegisterBrandedNavigationControllerChangedHandlers (bool register)
	{
		// Nothing is attached unless the branded menu is shown, so every handler below depends on
		// ShowBrandedMenu.
		if (((RenmevikExpressApplication)Application).ApplicationConfiguration.ShowBrandedMenu && m_brandedNavCtrlModel is not null) {
			if (register) {
				m_brandedNavCtrlModel.PropertyChanged += this.OnHandleBrandedNavigationControllerChanged;
			} else {
				m_brandedNavCtrlModel.PropertyChanged -= this.OnHandleBrandedNavigationControllerChanged;
			}

			if (m_brandedNavCtrlModel.NavigationViewModel is not null) {
				if (register) {
					m_brandedNavCtrlModel.NavigationViewModel.PropertyChanged += this.OnHandleNavigationViewModel;
					// NavigationViewModel and its group lister get separate handlers: one for
					// changes to the tree root list, the other for group list and loading changes.
					m_brandedNavCtrlModel.NavigationViewModel.NavigationGroupListerViewModel!.PropertyChanged += this.OnHandleNavigationGroupListChanged;
				} else {
					m_brandedNavCtrlModel.NavigationViewModel.PropertyChanged -= this.OnHandleNavigationViewModel;
					m_brandedNavCtrlModel.NavigationViewModel.NavigationGroupListerViewModel!.PropertyChanged -= this.OnHandleNavigationGroupListChanged;
				}
			}

			if (m_brandedNavCtrlModel.OrganizerViewModel is not null) {
				if (register) {
					m_brandedNavCtrlModel.OrganizerViewModel.PropertyChanged += this.OnHandlerOrganizerViewModel;
					((global::System.ComponentModel.INotifyPropertyChanged)m_brandedNavCtrlModel.OrganizerViewModel.BrowsingViewModel!).PropertyChanged += this.OnHandlerBrowsingViewModel;
					// Records the exact lister instance it subscribed to, so the later unsubscribe
					// hits the same object.
					m_oldPresenterItemListerViewModel = m_brandedNavCtrlModel.OrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel;
					m_oldPresenterItemListerViewModel!.PropertyChanged += OnHandlerPresenterItemListerViewModel;
				} else {
					m_brandedNavCtrlModel.OrganizerViewModel.PropertyChanged -= this.OnHandlerOrganizerViewModel;
					((global::System.ComponentModel.INotifyPropertyChanged)m_brandedNavCtrlModel.OrganizerViewModel.BrowsingViewModel!).PropertyChanged -= this.OnHandlerBrowsingViewModel;

					// A null check is needed because OnHandlerBrowsingViewModel may have replaced
					// the lister, and a stop that comes without a matching start leaves the field
					// empty.
					if (m_oldPresenterItemListerViewModel is not null) {
						m_oldPresenterItemListerViewModel!.PropertyChanged -= OnHandlerPresenterItemListerViewModel;
						m_oldPresenterItemListerViewModel = null;
					}
				}
			}
		}
	}

	// The base class handles its own embedded fragments first. Then the click events of whichever
	// list fragment OnCreate set are wired up.
	protected override void RegisterListenersOnEmbeddedFragments (bool register)
	{
		base.RegisterListenersOnEmbeddedFragments (register);

		if (m_rootListFragment is not null) {
			if (register) {
				m_rootListFragment.ItemClicked += this.HandleNavigationTreeRootSelectedOnFragment;
			} else {
				m_rootListFragment.ItemClicked -= this.HandleNavigationTreeRootSelectedOnFragment;
			}
		}

		if (m_navGroupListFragment is not null) {
			if (register) {
				m_navGroupListFragment.NavigationGroupClicked += this.HandleNavigationGroupClick;
			} else {
				m_navGroupListFragment.NavigationGroupClicked -= this.HandleNavigationGroupClick;
			}
		}
	}

	// Closes the drawer before the selected menu item is handed to NavigationHelpers, with 0 as
	// the extra argument.
	public void OnNavigationItemSelected (object? sender, global::Google.Android.Material.Navigation.NavigationView.NavigationItemSelectedEventArgs arg)
	{
		m_drawerLayout!.CloseDrawers ();
		global::Renmevik.Application.EasyCapture.NavigationHelpers.ProcessNavigationItemSelected (this, arg.MenuItem!, 0);
	}

	private void OnHandleNavigatioHeaderClick (object? sender, EventArgs a)
	{
		if (m_drawerLayout is not null) {
			m_drawerLayout.CloseDrawers ();
		}

		global::Renmevik.Application.EasyCapture.NavigationHelpers.ProcessNavigationHeaderClick (this, m_appViewModel.LoginViewModel!);
	}

	// The NavigationView is looked up again on each call. Its wrapper is disposed once the
	// handlers change, so the activity holds no reference to it.
	private void RegisterLocalUIHandlers (bool register)
	{
		using (var navigationView = FindViewById (Resource.Id.nav_view_drawer) as global::Google.Android.Material.Navigation.NavigationView) {
			if (navigationView is not null) {
				if (register) {
					navigationView.NavigationItemSelected += this.OnNavigationItemSelected;
				} else {
					navigationView.NavigationItemSelected -= this.OnNavigationItemSelected;
				}

				// Only the first header view is used, and only its navheader_Principal child
				// receives the click handler.
				var navigationViewHeaderView = navigationView.GetHeaderView (0);

				if (navigationViewHeaderView is not null) {
					var navigationViewHeaderItem = navigationViewHeaderView.FindViewById (Resource.Id.navheader_Principal);

					if (navigationViewHeaderItem is not null) {
						if (register) {
							navigationViewHeaderItem.Click += OnHandleNavigatioHeaderClick;
						} else {
							navigationViewHeaderItem.Click -= OnHandleNavigatioHeaderClick;
						}
					}
				}
			}
		}

		// Tab selection is only wired when the layout has a tab strip, which is the large-screen
		// path.
		if (m_tabLayout is not null) {
			if (register) {
				m_tabLayout.TabSelected += OnHandleTabLayoutClick;
			} else {
				m_tabLayout.TabSelected -= OnHandleTabLayoutClick;
			}
		}
	}

	// Runs on the dispatcher instead of inline, so this activity finishes after the current
	// callback returns. ClearTop together with NewTask starts RemoteContentActivity as a new task
	// root, and this activity finishes.
	private void EmptyNavigationTreeOnPhone ()
	{
		global::Renmevik.Common.ExtendedDispatcher.Dispatcher.BeginInvoke (new Action (() => {
			var leanIntent = new global::Android.Content.Intent (this, typeof (global::Renmevik.Application.EasyCapture.RemoteContentActivity));
			// These flags in ApplicationCoreState tell RemoteContentActivity that it is the task
			// root and was not opened for navigation.
			global::Renmevik.Application.EasyCapture.ApplicationCoreState.Instance.RemoteContentActivityIsTaskRoot = true;
			global::Renmevik.Application.EasyCapture.ApplicationCoreState.Instance.RemoteContentActivityForNavigation = false;
			leanIntent.AddFlags (global::Android.Content.ActivityFlags.ClearTop | global::Android.Content.ActivityFlags.NewTask);
			Finish ();
			StartActivity (leanIntent);
		}));
	}

	private void OnHandleNavigationViewModel (object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
	{
		// A new list of tree roots rebuilds the tabs on large screens or the root list fragment on
		// phones.
		if (e.PropertyName == "NavigationTreeIndexList") {
			UpdateUIWithNavigationTreeRootList ();
		}
	}

	private void OnHandleLoginViewModel (object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
	{
		if (e.PropertyName == "IsUserLoggedIn" || e.PropertyName == "Email") {
			// The NavigationView wrapper is disposed once the header is refreshed.
			using (var navigationView = FindViewById (Resource.Id.nav_view_drawer) as global::Google.Android.Material.Navigation.NavigationView) {
				global::Renmevik.Application.EasyCapture.NavigationHelpers.UpdateNavigationDrawerHeader (navigationView, m_appViewModel.LoginViewModel);
			}
		}
	}

	private void OnHandleBrandedNavigationControllerChanged (object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
	{
		// A non-empty channel list refreshes the drawer's branded channel entries. An empty one
		// shows, after a timed delay, a dialog that can't be cancelled and offers only a cancel
		// button.
		if (e.PropertyName == "ChannelList") {
			if (global::System.Linq.Enumerable.Any (m_brandedNavCtrlModel!.ChannelList) &&
				m_brandedNavCtrlModel.ChannelList.Count > 0) {
				global::Renmevik.Application.EasyCapture.NavigationHelpers.UpdateNavigationDrawerBrandedChannelListWithViewModel (this, Resource.Id.nav_view_drawer, m_brandedNavCtrlModel);
			} else {
				Renmevik.Common.ExtendedDispatcher.Dispatcher.TimedInvoke (250, () => {

					using (var noChannelDialog = new AndroidX.AppCompat.App.AlertDialog.Builder (this, global::Renmevik.Application.EasyCapture.Resource.Style.EasyCaptureDialogStyle)) {
						noChannelDialog.SetMessage (global::Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_NO_BRANDED_CHANNEL);
						noChannelDialog.SetNegativeButton (global::Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_CANCEL, (global::Android.Content.IDialogInterfaceOnClickListener?)null);
						noChannelDialog.SetCancelable (false);
						noChannelDialog.Show ();
					}
				});
			}
		} else if (e.PropertyName == "CurrentChannelInfo") {
			// A channel change updates both the title and the logo, because both come from
			// CurrentChannelInfo.
			UpdateActionBarTitleAccordingToState ();
			UpdateActionBarLogoWithCurrentChannel ();
		} else if (e.PropertyName == "IsNavigationReady") {
			// When navigation becomes ready, the loading indicator is recomputed, because not
			// ready counts as loading.
			UpdateUIWithWithLoadingIndicator ();

			// On phones, this uses the same replacement check as OnStart, so the hand-off can also
			// happen after the start, once readiness arrives. On larger screens, the tab strip is
			// hidden in Tree mode.
			if (global::Renmevik.MonoX.ScreenLayout.IsSmallOrNormal (Resources)) {
				if (m_brandedNavCtrlModel!.NavigationMode == global::Renmevik.Application.EasyCaptureBase.NavigationMode.Tree &&
					m_brandedNavCtrlModel.IsNavigationReady &&
					global::System.Linq.Enumerable.Any (m_brandedNavCtrlModel.ChannelList) &&
					m_brandedNavCtrlModel.ChannelList.Count > 0) {
					this.EmptyNavigationTreeOnPhone ();
				}
			} else {
				if (m_tabLayout != null) {
					m_tabLayout.Visibility = (m_brandedNavCtrlModel!.NavigationMode == global::Renmevik.Application.EasyCaptureBase.NavigationMode.Tree) ? global::Android.Views.ViewStates.Gone : global::Android.Views.ViewStates.Visible;
				}
			}
		}
	}

	// Group list changes refresh the group fragment. Changes to IsRetrievingData only refresh the
	// loading indicator.
	private void OnHandleNavigationGroupListChanged (object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
	{
		if (e.PropertyName == "NavigationGroupList") {
			UpdateUIWithNavigationGroupList ();
		}

		if (e.PropertyName == "IsRetrievingData") {
			UpdateUIWithWithLoadingIndicator ();
		}
	}

	private void OnHandleApplicationConfiguration (object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
	{
		if (e.PropertyName == "AvailableSpaces") {
			BuildDrawer (Resource.Id.nav_view_drawer);
			this.InvalidateOptionsMenu ();
		}
	}

	private void OnHandlerOrganizerViewModel (object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
	{
		// The layout switch only runs when a tab strip exists. The page view for navigation groups
		// is sent whenever the mode becomes Navigation.
		if (e.PropertyName == "OrganizerMode") {
			if (m_tabLayout is not null && m_brandedNavCtrlModel is not null) {
				SwitchUINavigationMode (m_brandedNavCtrlModel.OrganizerViewModel!.OrganizerMode == global::Renmevik.ViewModel.Organizer.OrganizerModeEnum.Navigation);
			}

			if (m_brandedNavCtrlModel!.OrganizerViewModel!.IsOrganizerModeNavigation) {
				((RenmevikExpressApplication)Application).SendGoogleAnalyticsPageView (global::Renmevik.Common.Statistics.StatisticsTrackingEventPage.NavigationGroups.ToString ());
			}
		}
	}

	private void OnHandlerPresenterItemListerViewModel (object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
	{
		// A new item list is pushed to the doc list. On large screens in browsing mode, once
		// refreshing has stopped, a page view is sent: AllVideosSearch while a search is active,
		// or AllVideos when the list is not empty.
		if (e.PropertyName == "PresenterItemList") {
			DoChangeDocList ();

			if (!global::Renmevik.MonoX.ScreenLayout.IsSmallOrNormal (Resources) &&
				m_brandedNavCtrlModel!.OrganizerViewModel!.IsOrganizerModeBrowsing && !m_brandedNavCtrlModel.OrganizerViewModel.BrowsingViewModel!.PresenterItemListerViewModel!.IsRefreshing) {
				if (!string.IsNullOrEmpty (m_brandedNavCtrlModel.OrganizerViewModel!.SearchViewModel!.StringToSearch)) {
					((RenmevikExpressApplication)Application).SendGoogleAnalyticsPageView (global::Renmevik.Common.Statistics.StatisticsTrackingEventPage.AllVideosSearch.ToString ());
				} else if (m_brandedNavCtrlModel.OrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.ContentCount != 0) {
					((RenmevikExpressApplication)Application).SendGoogleAnalyticsPageView (global::Renmevik.Common.Statistics.StatisticsTrackingEventPage.AllVideos.ToString ());
				}
			}
		} else if (e.PropertyName == "CurrentItem") {
			// A new current item updates the marked row and the doc hub.
			DoChangeSelectedItemOnDocHub ();
		}

		if (e.PropertyName == "IsRetrievingData") {
			UpdateUIWithWithLoadingIndicator ();
		}
	}

	private void OnHandlerBrowsingViewModel (object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
	{
		// When BrowsingViewModel swaps its presenter item lister, the handler moves from the old
		// instance to the new one, so no events come from a stale list.
		if (e.PropertyName == "PresenterItemListerViewModel") {
			if (m_oldPresenterItemListerViewModel is not null) {
				m_oldPresenterItemListerViewModel!.PropertyChanged -= OnHandlerPresenterItemListerViewModel;
			}

			m_oldPresenterItemListerViewModel = m_brandedNavCtrlModel!.OrganizerViewModel!.BrowsingViewModel!.PresenterItemListerViewModel;
			m_oldPresenterItemListerViewModel!.PropertyChanged += OnHandlerPresenterItemListerViewModel;
		}
	}

	// The tab path rebuilds the tabs. The phone path pushes NavigationTreeIndexList to the root
	// list fragment.
	private void UpdateUIWithNavigationTreeRootList ()
	{
		if (m_tabLayout is not null) {
			UpdateTabsInTabLayout ();
		} else if (m_rootListFragment is not null && m_brandedNavCtrlModel is not null) {
			m_rootListFragment.ChangeNavigationRootList (m_brandedNavCtrlModel.NavigationViewModel!.NavigationTreeIndexList);
		}
	}

	// Tab positions match NavigationTreeIndexList indexes, because UpdateTabsInTabLayout adds one
	// tab per entry in order. If the index has no tab, nothing is selected.
	private void UpdateUIWithSelectedNavigationTreeRoot (int indexOfSelectedTreeRoot)
	{
		if (m_tabLayout is not null) {
			m_tabLayout!.GetTabAt (indexOfSelectedTreeRoot)?.Select ();
		}
	}

	// Only used on the phone path. Index 0 stands for "All videos": it navigates to the root with
	// no tree and opens RemoteContentActivity. Any other index navigates to that entry's tree
	// definition and opens NavigationTreeActivity.
	private void HandleNavigationTreeRootSelectedOnFragment (int index)
	{
		if (m_tabLayout is null) {
			// The title is cleared first, so a later non-zero selection does not show the "All
			// videos" title.
			global::Renmevik.Application.EasyCapture.HetakusoNaVM.RemoteContentTitle = string.Empty;

			if (index == 0) {
				global::Renmevik.Application.EasyCapture.HetakusoNaVM.RemoteContentTitle = global::Renmevik.ViewModel.Organizer.Resources.OrganizerViewModelStrings.IDS_NAVIGATION_ALL_VIDEOS;

				if (m_brandedNavCtrlModel is not null) {
					m_brandedNavCtrlModel.NavigateRoot (null);
				}

				var loanIntent = new global::Android.Content.Intent (this, typeof (Renmevik.Application.EasyCapture.RemoteContentActivity));
				((RenmevikExpressApplication)Application).RemoteContentActivityIsTaskRoot = false;
				((RenmevikExpressApplication)Application).RemoteContentActivityForNavigation = true;
				StartActivity (loanIntent);
			} else {
				if (m_brandedNavCtrlModel is not null) {
					m_brandedNavCtrlModel.NavigateRoot (m_brandedNavCtrlModel.NavigationViewModel!.NavigationTreeIndexList [index].NavigationTreeDefinition);
				}

				var loanIntent = new global::Android.Content.Intent (this, typeof (Renmevik.Application.EasyCapture.NavigationTreeActivity));
				StartActivity (loanIntent);
			}
		}
	}

	// An index below the group count opens that group. An index at or past the count is treated as
	// a request for the next page. For example, with 20 groups, index 20 increments the page index
	// when paging is shown.
	private void HandleNavigationGroupClick (int index)
	{
		if (index < m_brandedNavCtrlModel!.NavigationViewModel!.NavigationGroupListerViewModel!.NavigationGroupList!.Count) {
			// Entries that are not NavigationGroupViewModel instances are ignored.
			var viewModelAsNavigationGroupViewModel = m_brandedNavCtrlModel!.NavigationViewModel.NavigationGroupListerViewModel.NavigationGroupList [index] as global::Renmevik.ViewModel.Organizer.NavigationGroupViewModel;

			if (viewModelAsNavigationGroupViewModel is not null) {
				m_brandedNavCtrlModel.NavigateForward (viewModelAsNavigationGroupViewModel);
			}
		} else {
			if (m_brandedNavCtrlModel!.NavigationViewModel!.NavigationGroupListerViewModel!.ShowPaging && (m_brandedNavCtrlModel!.NavigationViewModel!.NavigationGroupListerViewModel!.PagingViewModel is not null)) {
				m_brandedNavCtrlModel!.NavigationViewModel!.NavigationGroupListerViewModel!.PagingViewModel!.IncrementPageIndex ();
			}
		}
	}

	private void UpdateUIWithNavigationGroupList ()
	{
		if (m_navGroupListFragment is not null && m_brandedNavCtrlModel is not null) {
			m_navGroupListFragment.ChangeNavigationGroupList (m_brandedNavCtrlModel.NavigationViewModel!.NavigationGroupListerViewModel!.NavigationGroupList);
			// The title is refreshed too, because a new group list means the navigation context
			// has changed.
			UpdateActionBarTitleAccordingToState ();
		}
	}

	// The group fragment's spinner stays visible while groups are loading, while navigation is not
	// ready, or while browsing items are loading. For example, ready navigation with browsing
	// items still loading shows the spinner.
	private void UpdateUIWithWithLoadingIndicator (bool forced = false)
	{
		if (m_navGroupListFragment is not null && m_brandedNavCtrlModel is not null) {
			var loadingVideos = m_brandedNavCtrlModel!.NavigationViewModel!.NavigationGroupListerViewModel!.IsRetrievingData;
			var isNavigationReady = m_brandedNavCtrlModel.IsNavigationReady;
			var loadingBrowsingItems = m_brandedNavCtrlModel.OrganizerViewModel!.IsOrganizerModeBrowsing && m_brandedNavCtrlModel.OrganizerViewModel.BrowsingViewModel!.PresenterItemListerViewModel is not null && m_brandedNavCtrlModel.OrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.IsRetrievingData;

			m_navGroupListFragment.ChangeNavigationGroupLoadingIndicator (loadingVideos || !isNavigationReady || loadingBrowsingItems);
		}

		if (m_docListFragment is not null && m_brandedNavCtrlModel is not null) {
			// The doc list only starts its refresh animation here and never stops it.
			if (m_brandedNavCtrlModel!.OrganizerViewModel!.IsOrganizerModeBrowsing && m_brandedNavCtrlModel!.OrganizerViewModel!.BrowsingViewModel!.PresenterItemListerViewModel is not null && m_brandedNavCtrlModel!.OrganizerViewModel!.BrowsingViewModel!.PresenterItemListerViewModel!.IsRetrievingData) {
				m_docListFragment.DisplayRefreshAnimation ();
			}
		}
	}

	// If the organizer is already active, the current list goes straight to the doc list.
	// Otherwise the organizer is activated, the lister is set to always keep a current item, and a
	// refresh is started, with the animation shown meanwhile.
	private void DoChangeDocList ()
	{
		if (m_brandedNavCtrlModel!.OrganizerViewModel!.IsActive) {
			if (m_docListFragment is not null) {
				m_docListFragment!.UpdateRemoteOrganizerViewModelDocListChanged (m_brandedNavCtrlModel.OrganizerViewModel!);
			}
		} else {
			if (m_docListFragment is not null) {
				m_docListFragment.DisplayRefreshAnimation ();
			}

			m_brandedNavCtrlModel.OrganizerViewModel!.Activate (true);

			if (!m_appViewModel.RemoteOrganizerViewModel!.BrowsingViewModel!.PresenterItemListerViewModel!.HasAlwaysCurrentItem) {
				m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.HasAlwaysCurrentItem = true;
			}

			m_appViewModel.RemoteOrganizerViewModel!.Refresh ();
		}
	}

	// A current index of -1 means there is no current item, so no row is marked. The doc hub is
	// still updated with whatever CurrentItem holds.
	private void DoChangeSelectedItemOnDocHub ()
	{
		if (m_docListFragment is not null) {

			var currentPositionIndex = m_appViewModel.RemoteOrganizerViewModel!.BrowsingViewModel!.PresenterItemListerViewModel!.CurrentItemIndex;

			if (currentPositionIndex != -1) {
				m_docListFragment.MarkCurrentItem(currentPositionIndex, true);
			}
		}

		if (m_docHubFragment is not null) {
			m_docHubFragment.UpdateViewWithViewModelCurrentItem (m_appViewModel.RemoteOrganizerViewModel!, m_appViewModel.RemoteOrganizerViewModel!.BrowsingViewModel!.PresenterItemListerViewModel!.CurrentItem);
		}
	}

	// Tab 0 goes to "All videos" in place and recomputes the title and the loading indicator. Any
	// other tab navigates to the tree root at the same index in NavigationTreeIndexList.
	private void OnHandleTabLayoutClick (object? sender, global::Google.Android.Material.Tabs.TabLayout.TabSelectedEventArgs e)
	{
		if (e.Tab!.Position == 0) {
			if (m_brandedNavCtrlModel is not null) {
				m_brandedNavCtrlModel.NavigationViewModel!.NavigateToAllVideos ();
				this.UpdateActionBarTitleAccordingToState ();
				this.UpdateUIWithWithLoadingIndicator (forced: true);
			}
		} else {
			m_brandedNavCtrlModel!.NavigateRoot (m_brandedNavCtrlModel.NavigationViewModel!.NavigationTreeIndexList [e.Tab!.Position].NavigationTreeDefinition);
		}
	}

	// All tabs are rebuilt from NavigationTreeIndexList, one per entry and labelled with its
	// Label, so tab positions stay in line with the list indexes. The whole strip is hidden in
	// Tree mode.
	private void UpdateTabsInTabLayout ()
	{
		if (m_tabLayout is not null) {
			m_tabLayout.RemoveAllTabs ();

			foreach (var viewModel in m_brandedNavCtrlModel!.NavigationViewModel!.NavigationTreeIndexList!) {
				m_tabLayout.AddTab (m_tabLayout.NewTab ().SetText (viewModel.Label));
			}

			m_tabLayout.Visibility = (m_brandedNavCtrlModel!.NavigationMode == global::Renmevik.Application.EasyCaptureBase.NavigationMode.Tree) ? global::Android.Views.ViewStates.Gone : global::Android.Views.ViewStates.Visible;
		}
	}

	// These three methods implement Picasso's ITarget for the logo request in
	// UpdateActionBarLogoWithCurrentChannel. If the load fails, the logo is turned off.
	public void OnBitmapFailed (global::Android.Graphics.Drawables.Drawable? p0)
	{
		SupportActionBar!.SetDisplayUseLogoEnabled (false);
	}

	public void OnBitmapLoaded (global::Android.Graphics.Bitmap? p0, global::Square.Picasso.Picasso.LoadedFrom? p1)
	{
		// Wraps the downloaded bitmap for the action bar and turns on the logo display.
		global::Android.Graphics.Drawables.Drawable customLogo = new global::Android.Graphics.Drawables.BitmapDrawable (Resources, p0);
		SupportActionBar!.SetLogo (customLogo);
		SupportActionBar!.SetDisplayUseLogoEnabled (true);
	}

	public void OnPrepareLoad (global::Android.Graphics.Drawables.Drawable? p0)
	{
	}

	// Runs only when the intent asks for recreation. It is marked as consumed and the drawer is
	// rebuilt. If the item list is still loading, the launch is deferred until the loading ends.
	// Otherwise it happens at once.
	protected override void TryHonorIntentAsTvContextRecreation ()
	{
		if (ShouldHonorTVContextRecreationIntent ()) {
			IsRecreationIntentConsumed = true;
			UpdateDrawer ();
			var applicationContext = global::Renmevik.Application.EasyCapture.TvContextRecreationHelper.IntentToTvContext (Intent);
			var organizerViewModel = global::Renmevik.Application.EasyCapture.ApplicationCoreState.Instance.ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel!;

			if (organizerViewModel.BrowsingViewModel!.PresenterItemListerViewModel!.IsRetrievingData) {
				// This subscription removes itself in
				// OnPresenterItemListerViewModelPropertyChanged once loading is over, and
				// DeferredRecreationContext holds the context until then.
				organizerViewModel.BrowsingViewModel!.PresenterItemListerViewModel!.PropertyChanged += OnPresenterItemListerViewModelPropertyChanged;
				DeferredRecreationContext = applicationContext;
			} else {
				TryLaunchRemoteContentActivity (applicationContext);
			}
		}
	}

	// On phones this opens RemoteContentActivity the way an "All videos" tap does, but with the TV
	// context copied from this activity's intent. On larger screens it selects tab 0, and
	// TabSelected sends that to OnHandleTabLayoutClick if tab 0 is not already selected. In both
	// cases it then navigates forward to the channel and content context.
	private void TryLaunchRemoteContentActivity (global::Renmevik.Library.Common.IApplicationContext applicationContext)
	{
		// Emulating what we'd do if the user had actually clicked the "All Videos" button
		if (m_tabLayout is null) {
			global::Renmevik.Application.EasyCapture.HetakusoNaVM.RemoteContentTitle = global::Renmevik.ViewModel.Organizer.Resources.OrganizerViewModelStrings.IDS_NAVIGATION_ALL_VIDEOS;

			var loanIntent = new global::Android.Content.Intent (this, typeof (global::Renmevik.Application.EasyCapture.RemoteContentActivity));
			global::Renmevik.Application.EasyCapture.TvContextRecreationHelper.CopyTvContextToFrom (loanIntent, Intent);

			((global::Renmevik.Application.EasyCapture.RenmevikExpressApplication)Application).RemoteContentActivityIsTaskRoot = false;
			((global::Renmevik.Application.EasyCapture.RenmevikExpressApplication)Application).RemoteContentActivityForNavigation = true;
			StartActivity (loanIntent);
		} else {
			m_tabLayout.GetTabAt (0)?.Select ();
		}

		m_brandedNavCtrlModel!.NavigateForward (applicationContext.ChannelId, applicationContext.ContentContext);
	}

	private void BuildDrawer (int navViewIdInLayout)
	{
		// The pattern match skips the drawer set-up when the view is missing or is not a
		// NavigationView.
		if (FindViewById (navViewIdInLayout) is global::Google.Android.Material.Navigation.NavigationView navigationView) {
			global::Renmevik.Application.EasyCapture.NavigationHelpers.CreateLeftDrawerMenu (this, navigationView);
			global::Renmevik.Application.EasyCapture.NavigationHelpers.UpdateNavigationDrawerHeader (navigationView, m_appViewModel.LoginViewModel);
			
			if (((RenmevikExpressApplication)Application).ApplicationConfiguration.ShowBrandedMenu) {
				global::Renmevik.Application.EasyCapture.NavigationHelpers.UpdateNavigationDrawerBrandedChannelListWithViewModel (this, navViewIdInLayout, m_brandedNavCtrlModel);
			}
		}
	}

	// Phones show only the channel name. Larger screens show the search result label during a
	// search, or else a breadcrumb. With channel "News", path keywords "Sports" and "Tennis" and
	// header "Players", the title reads "News > Sports > Tennis > Players".
	void UpdateActionBarTitleAccordingToState ()
	{
		if (global::Renmevik.MonoX.ScreenLayout.IsSmallOrNormal (Resources)) {
			UpdateActionBarTitleWithCurrentChannel ();
			return;
		}

		if (!string.IsNullOrEmpty (m_brandedNavCtrlModel!.OrganizerViewModel!.SearchViewModel.StringToSearch)) {
			SupportActionBar!.Title = global::Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_SEARCHRESULT;
		} else {
			var sb = new global::System.Text.StringBuilder ();

			if (m_brandedNavCtrlModel.CurrentChannelInfo is not null) {
				sb.Append (m_brandedNavCtrlModel.CurrentChannelInfo.Name);
			}

			var context = m_brandedNavCtrlModel.NavigationViewModel!.NavigationContext;

			// Without a path, the title is only the channel name. With a path and an empty
			// KeywordHeader, the title ends with " > ".
			if (context.NavigationPath is not null && context.NavigationPath.Count > 0) {
				foreach (global::Renmevik.Library.Base.NavigationPathItem item in context.NavigationPath) {
					sb.Append (" > ");
					// Only the first keyword value of each path item is shown.
					sb.Append (item.KeywordValue! [0]);
				}

				sb.Append (" > ");

				if (context.NavigationHeader.KeywordHeader!.Count > 0) {
					sb.Append (context.NavigationHeader.KeywordHeader [0]);
				}
			}

			SupportActionBar!.Title = sb.ToString ();
		}
	}

	void UpdateActionBarTitleWithCurrentChannel ()
	{
		if (m_brandedNavCtrlModel is not null) {
			if (m_brandedNavCtrlModel.CurrentChannelInfo is not null) {
				// The channel name gets two leading spaces. With no channel, the title is empty.
				SupportActionBar!.Title = "  " + m_brandedNavCtrlModel.CurrentChannelInfo.Name;
			} else {
				SupportActionBar!.Title = string.Empty;
			}
		}
	}

	void UpdateActionBarLogoWithCurrentChannel ()
	{
		if (m_brandedNavCtrlModel is not null) {
			// A new OkHttp client limited to HTTP/1.1 and a new Picasso instance are built on each
			// call. The logo is resized to 36 by 36 dp, converted with the display density,
			// centred inside that box, and delivered to this activity as the ITarget.
			if (m_brandedNavCtrlModel.CurrentChannelInfo is not null && !string.IsNullOrEmpty (m_brandedNavCtrlModel.CurrentChannelInfo.LogoUrl)) {
				global::Square.OkHttp.OkHttpClient client = new global::Square.OkHttp.OkHttpClient ();
				client.SetProtocols (new List<global::Square.OkHttp.Protocol>() { global::Square.OkHttp.Protocol.Http11 });
				var picassoBuilder = new global::Square.Picasso.Picasso.Builder (this);
				picassoBuilder.Downloader (new global::Square.Picasso.OkHttpDownloader (client));
				picassoBuilder.Build ().Load (m_brandedNavCtrlModel.CurrentChannelInfo.LogoUrl).CenterInside ().Resize (global::Renmevik.MonoX.PixelConversion.DPToPixel (36, Resources.DisplayMetrics.Density), global::Renmevik.MonoX.PixelConversion.DPToPixel (36, Resources.DisplayMetrics.Density)).Into (this);
			}
		}
	}

	// Only used on larger screens. It returns false there, doing nothing, when the tab strip
	// exists and the panes already match the requested mode. Otherwise it commits a show/hide
	// transaction and sets the container visibility, then returns true. true shows the navigation
	// group pane, and false shows the doc list and the doc hub.
	private bool SwitchUINavigationMode (bool enabled)
	{
		if (!global::Renmevik.MonoX.ScreenLayout.IsSmallOrNormal (Resources)) {
			if (m_tabLayout is not null) {
				if (enabled) {
					if (m_mainBodyLayout is not null &&
						m_mainBodyLayout.Visibility == global::Android.Views.ViewStates.Visible &&
						m_navGroupListFragment is not null && !m_navGroupListFragment.IsHidden &&
						m_alternateBodyLayout is not null && m_alternateBodyLayout.Visibility != global::Android.Views.ViewStates.Visible &&
						m_docListFragment is not null && m_docListFragment.IsHidden) {		
						return false;
					}
				} else {
					if (m_mainBodyLayout is not null &&
						m_mainBodyLayout.Visibility != global::Android.Views.ViewStates.Visible &&
						m_navGroupListFragment is not null && m_navGroupListFragment.IsHidden &&
						m_alternateBodyLayout is not null && m_alternateBodyLayout.Visibility == global::Android.Views.ViewStates.Visible &&
						m_docListFragment is not null && !m_docListFragment.IsHidden) {
						return false;
					}
				}
			}

			// Fragments and containers are toggled together. Hiding only the fragment would leave
			// an empty container that still takes up space.
			global::AndroidX.Fragment.App.FragmentTransaction fragmentTransaction = SupportFragmentManager.BeginTransaction ();

			if (m_navGroupListFragment is not null) {
				if (enabled) {
					fragmentTransaction.Show (m_navGroupListFragment);
				} else {
					fragmentTransaction.Hide (m_navGroupListFragment);
				}
			}

			if (m_docListFragment is not null) {
				if (enabled) {
					fragmentTransaction.Hide (m_docListFragment);
				} else {
					fragmentTransaction.Show (m_docListFragment);
				}
			}

			if (m_docHubFragment is not null) {
				if (enabled) {
					fragmentTransaction.Hide (m_docHubFragment);
				} else {
					fragmentTransaction.Show (m_docHubFragment);
				}
			}

			fragmentTransaction.Commit ();

			if (m_mainBodyLayout is not null) {
				m_mainBodyLayout.Visibility = enabled ? global::Android.Views.ViewStates.Visible : global::Android.Views.ViewStates.Gone;
			}

			if (m_alternateBodyLayout is not null) {
				m_alternateBodyLayout.Visibility = enabled ? global::Android.Views.ViewStates.Gone : global::Android.Views.ViewStates.Visible;
			}

			if (m_docHubLayout is not null) {
				m_docHubLayout.Visibility = enabled ? global::Android.Views.ViewStates.Gone : global::Android.Views.ViewStates.Visible;
			}

			return true;
		}

		return false;
	}

	// Finds the current tree by reference identity among the entries' NavigationTreeDefinition
	// values. With entries A, B and C and current tree B, it returns 1. It returns -1 when the
	// tree is not in the list and 0 when there is no current tree.
	private int FindIndexOfCurrentlySelectedNavigationTree ()
	{
		if (m_brandedNavCtrlModel!.NavigationViewModel!.CurrentNavigationTree is null) {
			return 0;
		}

		var index = 0;

		foreach (var viewModel in m_brandedNavCtrlModel.NavigationViewModel.NavigationTreeIndexList!) {
			if (ReferenceEquals (m_brandedNavCtrlModel.NavigationViewModel.CurrentNavigationTree, viewModel.NavigationTreeDefinition)) {
				return index;
			}

			index++;
		}

		return -1;
	}

	// Waits for IsRetrievingData to become false. The deferred context is cleared before the
	// launch, so a repeated event can't launch twice. The handler then detaches itself, whether or
	// not a context was waiting.
	private void OnPresenterItemListerViewModelPropertyChanged (object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
	{
		if (global::Renmevik.Common.BindableObject.IsProperty (sender, e, "IsRetrievingData")) {
			var organizerViewModel = global::Renmevik.Application.EasyCapture.ApplicationCoreState.Instance.ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel!;

			if (!organizerViewModel.BrowsingViewModel!.PresenterItemListerViewModel!.IsRetrievingData) {
				if (DeferredRecreationContext is not null) {
					var applicationContext = DeferredRecreationContext;
					DeferredRecreationContext = null;
					TryLaunchRemoteContentActivity (applicationContext);
				}

				organizerViewModel.BrowsingViewModel!.PresenterItemListerViewModel!.PropertyChanged -= OnPresenterItemListerViewModelPropertyChanged;
			}
		}
	}
}
}
