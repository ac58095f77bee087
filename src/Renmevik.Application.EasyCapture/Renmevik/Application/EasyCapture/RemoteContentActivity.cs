using System;
using System.Collections.Generic;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Fragment.App;
using AndroidX.Core.Content;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Library.Common;
using Renmevik.Application.EasyCaptureBase;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Publisher;
using Renmevik.ViewModel.Presenter;
using Renmevik.Component.ReporterLib;
using Renmevik.ViewModel.Session;
using Renmevik.Model.Session;
using Google.Android.Material.Navigation;
using NavigationView = Google.Android.Material.Navigation.NavigationView;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using System.Threading;
using Android.Graphics;
using Renmevik.ViewModel;

namespace Renmevik.Application.EasyCapture
{
	[Activity(Label = "@string/ApplicationName", Theme = "@style/RenmevikExpressTheme", WindowSoftInputMode = SoftInput.AdjustPan, ResizeableActivity = true, Exported = false)]
	[IntentFilter(new[]{"android.intent.action.SEARCH"})]
	[MetaData("android.app.searchable", Resource = "@xml/searchable")]
	[MetaData("android.app.default_searchable", Value="com.myapp.android.control.RemoteContentActivity")]
	public class RemoteContentActivity : TVContextRecreationActivityBase, IDocHubCurrentItem, IActivityUpdateDrawer
	{
		ApplicationViewModel m_appViewModel;

		DrawerLayout m_drawerLayout;
		ActionBarDrawerToggle m_drawerToggle;

		// UI used when in a regular presenter context
		RemoteContentDocListFragment m_docListFragment;
		// UI used in a fragment for versions using Fragments.
		RemoteContentDocHubFragment m_docHubFragment;

		// Intent extra that requests a one-time refresh on start. It is added by
		// AddForceRefreshExtras and read by HasForceRefreshExtra.
		private const string DF_FORCE_REFRESH_EXTRA_TAG = "df_force_refresh";

		// The force refresh should only happen once.  If it happened once (initially, onCreate), forcing it more than once forces unneccesary round trips.
		bool m_forceRefreshIsConsumed = false;

		private const string FORCE_REFRESH_CONSUMED_BUNDLE_KEY = "df_force_refresh_key";   // This is the saved bundle key name to identify forcing a reresh only once.

		// Handler to guarantee UI Thread operations
		Handler m_handler = new Handler(Looper.MainLooper);

		/// <summary>
		/// A hack for getting the name of the cllection context when in a collection.  Used to show the name of the specific collection instead of the generic "Videos" used elsewhere.
		/// </summary>
		IPresenterItem m_locationNameFetcher = null;

		private const int VIDEOS_NAV_MENU_ID = 30;
		private const int COLLECTION_NAV_MENU_ID = 31;
		private const int FAVORITE_NAV_MENU_ID = 32;
		private const int SUBSCRIPTION_NAV_MENU_ID = 33;
		private const int GROUP_TOP_NAV_MENU_ID = 1;
		private const int SETTINGS_NAV_MENU_ID = 34;
		private const int GROUP_SETTINGS_MENU_ID = 2;

		// Blocks repeated execution within the window given in the constructor.
		DoubleClickKiller m_doubleClickKiller = new DoubleClickKiller(2000);

		public RemoteContentActivity()
		{
		}

		protected RemoteContentActivity(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		// A null intent is ignored.
		public static void AddForceRefreshExtras(Intent intent)
		{
			if (intent != null)
				intent.PutExtra(DF_FORCE_REFRESH_EXTRA_TAG, true);
		}

		protected override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			// StrictMode logs leaked activity instances for this VM. It only logs and does not
			// crash.
			StrictMode.SetVmPolicy(new StrictMode.VmPolicy.Builder()
			   .DetectActivityLeaks()
			   .PenaltyLog()
			   .Build());

			base.OnCreate(savedInstanceState);

			// Restores whether the one-time force refresh already ran, so a configuration change
			// does not repeat it.
			if (savedInstanceState != null)
			{
				m_forceRefreshIsConsumed = savedInstanceState.GetBoolean(FORCE_REFRESH_CONSUMED_BUNDLE_KEY);
			}

			m_appViewModel = ((RenmevikExpressApplication) Application).ApplicationController.ApplicationViewModel;

			SetContentView(Resource.Layout.eacp_remote_content);

			// Set the toolbar that will act as the action bar (we have enabled the "NoActionBarWithActionBar" parent theme)
			// This will enable some api23 functionalities (overflow menu) on api21+
			var toolbar = FindViewById<Toolbar>(Resource.Id.content_toolbar);
			// The toolbar title text color
			toolbar.SetTitleTextColor(ContextCompat.GetColor(this, Resource.Color.df_ios_common_text_light));
			// Register the toolbar as our action bar
			SetSupportActionBar(toolbar);
			// Set title to Videos as default 
			SupportActionBar.Title = EasyCaptureStrings.IDS_VIDEOS;

			// Need to link the toolbar to the drawer layout
			m_drawerLayout = FindViewById<DrawerLayout>(Resource.Id.content_drawer);

			Intent intent = Intent;

			// The search is started here in OnCreate. m_docListFragment is still unassigned at
			// this point in a fresh instance, so the animation only shows if a fragment field was
			// already set.
			if (Intent.ActionSearch.Equals(intent.Action))
			{
				string query = intent.GetStringExtra(SearchManager.Query);

				if (m_docListFragment != null)
				{
					// Show the animation right away instead of "lazily" after showing the empty list, because
					// the humans instinctively click again when we display the empty list and lose focus but we
					// gotta retrieve.
					m_docListFragment.DisplayRefreshAnimation();
				}

				// Kick off the search
				m_appViewModel.RemoteOrganizerViewModel.SearchViewModel.Search(query);
			}

			// Setup the Drawer
			bool isTaskRoot = ((RenmevikExpressApplication) Application).RemoteContentActivityIsTaskRoot;

			// The hamburger drawer is offered only at the task root outside a search. In every
			// other case the drawer is locked closed and Home acts as up (see
			// OnOptionsItemSelected).
			if (isTaskRoot && string.IsNullOrEmpty(m_appViewModel.RemoteOrganizerViewModel.SearchViewModel.StringToSearch))
			{
				// Choose the hamburger button icon
				m_drawerToggle = new ActionBarDrawerToggle(this, m_drawerLayout,
											Resource.String.DrawerOpen_ContentDesc, Resource.String.DrawerOpen_ContentDesc);
				m_drawerLayout.AddDrawerListener(m_drawerToggle);

				SupportActionBar.SetHomeButtonEnabled(true);
			}
			else
			{
				m_drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
				if (!string.IsNullOrEmpty(m_appViewModel.RemoteOrganizerViewModel.SearchViewModel.StringToSearch))
				{
					// Set title to Search Results for a search context
					SupportActionBar.Title = EasyCaptureStrings.IDS_SEARCHRESULT;
				}
				else if (!string.IsNullOrEmpty(HetakusoNaVM.RemoteContentTitle))
				{
					// Set title to Sideload Title for sideload context
					SupportActionBar.Title = HetakusoNaVM.RemoteContentTitle;
				}
				else
				{
					// Can be null while the collection name is still loading. The title then stays
					// "Videos" until OnLocationNameFetcherPropertyChanged sets it.
					var contextDisplayName = GetLocationContextDisplayName();
					if (!string.IsNullOrEmpty(contextDisplayName))
					{
						// Name of the collection or favorite list when in a collection context, etc. otherwise "Videos".
						SupportActionBar.Title = contextDisplayName;
					}
				}
			}

			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			BuildDrawer(Resource.Id.nav_view);

			// After recreation the FragmentManager restores fragments itself. Adding a new one
			// only when none is found avoids stacking duplicates in the container.
			Fragment gridFragment = SupportFragmentManager.FindFragmentById(Resource.Id.doc_list_container);
			if (gridFragment == null)
			{
				m_docListFragment = new RemoteContentDocListFragment();
				FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
				transaction.Add(Resource.Id.doc_list_container, m_docListFragment);
				transaction.Commit();
			}
			else if (gridFragment is RemoteContentDocListFragment)
			{
				m_docListFragment = (RemoteContentDocListFragment) gridFragment;
			}

			// Delay-load the Fragment when DetailsFrame is the container
			if (FindViewById(Resource.Id.doc_hub_container) != null)
			{
				Fragment sideFragment = SupportFragmentManager.FindFragmentById(Resource.Id.doc_hub_container);
				if (sideFragment == null)
				{
					m_docHubFragment = new RemoteContentDocHubFragment();
					FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
					transaction.Add(Resource.Id.doc_hub_container, m_docHubFragment);
					transaction.Commit();
				}
				else if (sideFragment is RemoteContentDocHubFragment)
				{
					m_docHubFragment = (RemoteContentDocHubFragment) sideFragment;
				}
			}

			// Syncs the hamburger icon with the drawer state once the layout is set up.
			if (m_drawerToggle != null)
				m_drawerToggle.SyncState();
		}

		protected override void OnStart()
		{
			base.OnStart();
		
			// Register the event for updating drawer header when user logged the first time
			RegisterDocListFragmentHandlers(true);
			RegisterHubFragmentHandlers(true);
			RegisterLocalUIHandlers(true);

			// Runs before the general handlers are registered, so this deselection raises no UI
			// update here.
			if (m_appViewModel.RemoteOrganizerViewModel.IsActive)
			{
				// If the list is started from a deep link, make sure that nothing is selected so the first item is selected by default
				m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.DeselectAll();
			}

			if (m_docHubFragment != null)
			{
				// This is a bit perture : we need to update the m_docHubFragment that may not be in the right state when opening the app.
				m_docHubFragment.UpdateViewWithViewModelCurrentItem(m_appViewModel.RemoteOrganizerViewModel, GetCurrentItem());
			}

			RegisterGeneralViewModelOrModelHandlers(true);

			// IsActive distinguishes returning to a view model that is already running from a
			// fresh navigation, which activates it and loads from scratch.
			if (m_appViewModel.RemoteOrganizerViewModel.IsActive)
			{
				// If we are coming back in the app, there's no need to do the GoHome unless we have a force refresh

				// There are only two reasons to come in here:
				// A. Force Refresh flag is present. The force refresh flag is used to trigger a one-time-only refresh when switching channels
				// B. For each successive start (subsequent to the one-time only refresh for the force refresh flag) just switch the doc list.
				if (!m_forceRefreshIsConsumed && HasForceRefreshExtra() && ((this.Intent.Flags & ActivityFlags.LaunchedFromHistory) == 0))
				{
					// The presenter item type has changed: we must refresh the view from scratch
					m_forceRefreshIsConsumed = true;

					if (m_docListFragment != null)
					{
						m_docListFragment.DisplayRefreshAnimation();
					}

					m_appViewModel.RemoteOrganizerViewModel.Refresh();
				}
				else
				{
					// Subsequent starts: only switch the doc list.
					DoChangeDocList();
				}
			}
			else
			{
				// If the view model is not active, it means that it is a new navigation.
				if (m_docListFragment != null)
				{
					m_docListFragment.DisplayRefreshAnimation();
				}

				m_appViewModel.RemoteOrganizerViewModel.Activate(true);
			
				// Forces the lister to always keep a current item, so the side pane has something
				// to show after the first load.
				if (!m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.HasAlwaysCurrentItem)
				{
					m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.HasAlwaysCurrentItem = true;
				}

				m_appViewModel.RemoteOrganizerViewModel.Refresh();
			}
		}

		protected override void OnResume()
		{
			base.OnResume();
			TryHonorIntentAsTvContextRecreation();
		}
			
		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutBoolean(FORCE_REFRESH_CONSUMED_BUNDLE_KEY, m_forceRefreshIsConsumed);
		}

		// Every handler registered in OnStart is removed here, keeping registration balanced
		// across start and stop cycles.
		protected override void OnStop()
		{
			base.OnStop();

			// Unregister the event for updating drawer header when user logged the first time
			RegisterDocListFragmentHandlers(false);
			RegisterHubFragmentHandlers(false);
			RegisterLocalUIHandlers(false);

			// Unregister to avoid leaks
			RegisterGeneralViewModelOrModelHandlers(false);

			RegisterLocationNameFetcher(false);

			// Do not keep the previous item highlighted when going back to the list
			// The reason we also pass false is that we are leaving the UI and therefore, do not want it to be animated.
			m_docListFragment.MarkCurrentItem(m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItemIndex, false);
		}

		protected override void OnDestroy()
		{
			m_docHubFragment = null;
			m_docListFragment = null;

			// The layout and toggle are disposed and nulled before base.OnDestroy so that the
			// managed peers stop holding the old views.
			if (m_drawerLayout != null)
			{
				// Stop this memory leak (leaking an obsolete NavigationView)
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

		public override void OnBackPressed()
		{
			// Handle any in-progress search as the back button pressed event
			if (!string.IsNullOrEmpty(m_appViewModel.RemoteOrganizerViewModel.SearchViewModel.StringToSearch))
			{
				m_appViewModel.RemoteOrganizerViewModel.SearchViewModel.ClearSearch();
			}

			base.OnBackPressed();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			GC.Collect(GC.MaxGeneration);
		}

		// The drawer is opening and closing via the hamburger button
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home)
			{
				// In a search context Home clears the search and closes this screen. Without a
				// drawer toggle it acts as up by finishing.
				if (string.IsNullOrEmpty(m_appViewModel.RemoteOrganizerViewModel.SearchViewModel.StringToSearch))
				{
					if (m_drawerToggle != null)
					{
						m_drawerToggle.OnOptionsItemSelected(item);
					}
					else
					{
						Finish();
					}
				}
				else
				{
					m_appViewModel.RemoteOrganizerViewModel.SearchViewModel.ClearSearch();
					Finish();
				}
				// Home is always reported as handled, so the base class never handles it a second
				// time.
				return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		// AppCompat ActionMode life-cycle methods.
		public override void OnSupportActionModeStarted(AndroidX.AppCompat.View.ActionMode mode)
		{
			// Lock Navigation Drawer when Action Mode is on.
			if (m_drawerLayout != null)
				m_drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
			
			if (m_docHubFragment != null)
			{
				// Avoid to show the question mark when switching the assessment if taggin or tagger tray is opened
				m_docHubFragment.FreezeUIInputForForeignActionMode(true);
			}

			base.OnSupportActionModeStarted(mode);
		}

		public override void OnSupportActionModeFinished(AndroidX.AppCompat.View.ActionMode mode)
		{
			// Unlock Navigation Drawer
			if (m_drawerLayout != null)
				m_drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeUnlocked);
			
			if (m_docHubFragment != null)
			{
				// Avoid to show the question mark when switching the assessment if taggin or tagger tray is opened
				m_docHubFragment.FreezeUIInputForForeignActionMode(false);
			}

			base.OnSupportActionModeFinished(mode);
		}

		// ActionMode life-cycle methods.
		public override void OnActionModeStarted(Android.Views.ActionMode mode)
		{
			// Lock Navigation Drawer when Action Mode is on.
			if (m_drawerLayout != null)
				m_drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
			
			if (m_docHubFragment != null)
			{
				// Avoid to show the question mark when switching the assessment if taggin or tagger tray is opened
				m_docHubFragment.FreezeUIInputForForeignActionMode(true);
			}

			base.OnActionModeStarted(mode);
		}

		public override void OnActionModeFinished(Android.Views.ActionMode mode)
		{
			// Unlock Navigation Drawer
			if (m_drawerLayout != null)
				m_drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeUnlocked);
			
			if (m_docHubFragment != null)
			{
				// Avoid to show the question mark when switching the assessment if taggin or tagger tray is opened
				m_docHubFragment.FreezeUIInputForForeignActionMode(false);
			}

			base.OnActionModeFinished(mode);
		}

		private bool HasForceRefreshExtra()
		{
			// Missing intent, missing extras or a missing key all count as false.
			return Intent?.Extras?.GetBoolean(DF_FORCE_REFRESH_EXTRA_TAG) == true;
		}

		/// <summary>
		/// Used when in a collection and there may be a pending load of the collection name.
		/// If the collection name is not already loaded, return null.
		/// </summary>
		/// <returns></returns>
		private string GetLocationContextDisplayName()
		{
			// The fetcher is created once. It subscribes only while its name is still empty, and
			// the subscription is removed after the first Name change.
			if (m_locationNameFetcher == null)
			{
				m_locationNameFetcher = CreateLocationNameFetcher();

				if (m_locationNameFetcher != null && string.IsNullOrEmpty(m_locationNameFetcher.Name))
				{
					RegisterLocationNameFetcher(true);
				}
			}

			if (m_locationNameFetcher == null)
			{
				return null;
			}

			return m_locationNameFetcher.Name;
		}

		/// <summary>
		/// Used in a collection.  This builds the a dummy fetcher to get the collection name.
		/// If the collection data is not already cached, this might trigger an async network communication.
		/// </summary>
		/// <returns></returns>
		private IPresenterItem CreateLocationNameFetcher()
		{
			// Populate the name of the location for the items 
			// so that they can display the location name as section headers.
			// WORKAROUND: this one lacks push-notifications of the "Name" change since it is reused.
			// Since it's for the video list title, it is less likely to hit.

			long channelId = ApplicationCoreState.Instance.ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel.PresenterContext.LocationManager.LocationContext.ChannelId;
			long collectionId = ApplicationCoreState.Instance.ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel.PresenterContext.LocationManager.LocationContext.CollectionId;

			// A channel id of 0 means no specific location, so no fetcher is created and the title
			// stays generic.
			if (channelId == 0)
			{
				// We are not in a specific location
				return null;
			}

			// A collection id of 0 addresses the channel itself; otherwise the reference addresses
			// the collection inside the channel.
			var channelRef = (collectionId == 0) ? new DCPReference(channelId) : new DCPReference(channelId, collectionId);

			// We should not cache this item since we may reuse it

			return ApplicationCoreState.Instance.ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindOrCreatePresenterItem(channelRef);
		}

		/// <summary>
		/// Used in a collection.  Update the ActionBar title when the location name changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnLocationNameFetcherPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Name")
			{
				if (!string.IsNullOrEmpty(m_locationNameFetcher.Name))
				{
					SupportActionBar.Title = m_locationNameFetcher.Name;
				}

				// Unsubscribes after the first Name change, even if that change leaves the name
				// empty.
				RegisterLocationNameFetcher(false);
			}
		}

		/// <summary>
		/// Used in a collection.
		/// </summary>
		/// <param name="register"></param>
		private void RegisterLocationNameFetcher(bool register)
		{
			if (m_locationNameFetcher != null)
			{
				if (register)
				{
					// Update the ActionBar title when the location name changed.
					m_locationNameFetcher.PropertyChanged += OnLocationNameFetcherPropertyChanged;
				}
				else
				{
					// Update the ActionBar title when the location name changed.
					m_locationNameFetcher.PropertyChanged -= OnLocationNameFetcherPropertyChanged;
				}
			}
		}

		// Register the method to handle screen item click
		private void RegisterLocalUIHandlers(bool register)
		{
			// The NavigationView wrapper is disposed after the event wiring. This releases only
			// the managed peer, not the Java view.
			using (var menunav = FindViewById(Resource.Id.nav_view) as NavigationView)
			{
				if (menunav != null)
				{
					if (register)
					{
						menunav.NavigationItemSelected += OnNavigationItemSelected;
					}
					else
					{
						// Unregister to avoid leaks in dispose();
						menunav.NavigationItemSelected -= OnNavigationItemSelected;
					}


					// Header index 0 is the only header this code reads. The login box inside it
					// opens the login or logout flow.
					View navheader = menunav.GetHeaderView(0);

					if (navheader != null)
					{
						View loginDrawerBox = navheader.FindViewById(Resource.Id.nav_login);
						if (loginDrawerBox != null)
						{
							if (register)
							{
								loginDrawerBox.Click += OnHandleNavigatioHeaderClick;
							}
							else
							{
								loginDrawerBox.Click -= OnHandleNavigatioHeaderClick;
							}
						}
					}
				}
			}
		}

		// RegisterEvent for handing screen clickin the doc list
		private void RegisterDocListFragmentHandlers(bool register)
		{
			if (m_docListFragment != null)
			{
				if (register)
				{
					m_docListFragment.ItemClicked += OnHandleOrganizerItemClick;
					m_docListFragment.RefreshData += OnHandleRefreshDocList;
				}
				else
				{
					m_docListFragment.ItemClicked -= OnHandleOrganizerItemClick;
					m_docListFragment.RefreshData -= OnHandleRefreshDocList;
				}
			}
		}

		// RegisterEvent for handing screen clickin the hub
		private void RegisterHubFragmentHandlers(bool register)
		{
			if (m_docHubFragment != null)
			{
				if (register)
				{
					// Regsiter doc item click on the detail frame
					m_docHubFragment.ThumbnailClicked += OnHandleDocHubThumbnailClick;
				}
				else
				{
					m_docHubFragment.ThumbnailClicked -= OnHandleDocHubThumbnailClick;
				}
			}
		}

		/// <summary>
		/// Register the view model handler that concerns the entire screen. Each fragment has its own view model handler.
		/// </summary>
		/// <param name="register"></param>
		private void RegisterGeneralViewModelOrModelHandlers(bool register)
		{
			var organizerViewModel = m_appViewModel.RemoteOrganizerViewModel;
			
			if (register)
			{
				organizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.PropertyChanged += OnHandleViewModel;

				// Custom export
				m_appViewModel.LoginViewModel.PropertyChanged += OnHandleLoginViewModel;
			}
			else
			{
				organizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.PropertyChanged -= OnHandleViewModel;

				// Custom export
				m_appViewModel.LoginViewModel.PropertyChanged -= OnHandleLoginViewModel;
			}
		}
			
		/// <summary>
		/// This is the handler for the clicking navigation item in the drawer layout
		/// </summary>
		/// <param name="arg"></param>
		public void OnNavigationItemSelected(object sender, NavigationView.NavigationItemSelectedEventArgs arg)
		{
			//Close the Drawer
			m_drawerLayout.CloseDrawers();

			// turn off nav drawer visibility out of MainMenu
			NavigationHelpers.ProcessNavigationItemSelected(this, arg.MenuItem, -1);
		}

		#region TVContextRecreationActivityBase implementation

		/// <summary>
		/// This is called on Android Tv (possibly other targets also in the future) when an intent points to a player context representing a channel.
		/// </summary>
		protected override void TryHonorIntentAsTvContextRecreation()
		{
			// No need to override to construct the proper localModel since this is already done in App.cs in OnSwitchSessionCompleted.
			if (ShouldHonorTVContextRecreationIntent())
			{
				// Marked consumed before any early return, so an unknown or non-player intent is
				// not re-examined on every later OnResume.
				IsRecreationIntentConsumed = true;

				var tvContext = TvContextRecreationHelper.IntentToTvContext(Intent);

				if (tvContext == null)
				{
					// Unknown intent, do nothing
					return;
				}

				// A context with no player context that is not in Player view mode only points at
				// a channel. The list screen then behaves as on a normal launch and nothing
				// further is started.
				if (tvContext.PlayerContext == null && tvContext.ApplicationMode.ViewMode != ApplicationMode.ViewModeEnum.Player)
				{
					// The channel is there for the motivation center: let RemoteContentActivity work as usual.
					return;
				}

				// Launching needs the populated item list, so while the lister is still
				// retrieving, the context is parked in DeferredRecreationContext.
				// OnHandleViewModel replays it on the next PresenterItemList change that arrives
				// after retrieval ends, then clears it so it runs only once.
				if (! m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.IsRetrievingData)
				{
					// Launch directly
					TryLaunchNextActivityFor(tvContext);
				}
				else
				{
					DeferredRecreationContext = tvContext;
				}
			}
		}

		/// <summary>
		/// This method contains code shared by the player and the non-player context to launch the next activity.
		/// </summary>
		/// <param name="applicationContext">Application context.</param>
		private void TryLaunchNextActivityFor(IApplicationContext applicationContext)
		{
			var listerViewModel = m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel;
			var playerContext = applicationContext.PlayerContext;

			// Apply any selection specified by the PlayerContext.
			var piList = new System.Collections.Generic.List<IPresenterItem>(listerViewModel.PresenterItemList);

			// A content context takes the first listed item straight into tagging and leaves the
			// selection alone. With an empty list nothing happens and nothing is deferred again.
			if (applicationContext.ContentContext != null)
			{
				// When in a saved search, start the OrganizerActivity and tag the first item.

				if (piList.Count > 0)
				{
					var firstMatch = piList[0];

					// Leave the selections as is.
					m_appViewModel.SystemUIHandler.LogInfo(string.Format("RemoteContentActivity.TryLaunchNextActivityFor: Trigger DoEnterTaggerMode for smart playlist"));
					ExtendedDispatcher.Dispatcher.BeginInvoke(() => DoEnterTaggerMode(firstMatch, null));
				}
			}
			else
			{
				// Select the relevant item to display in the detail frame: follow TV pattern of forcing the selection after getting the new items

				// Select the item: will enable to show the highlight in main content view and the details view
				// Scenario to handle:
				// Legacy: playerContentReference is NULL
				// New scenario from web: Find the item in the list and handle the error if the item is not found
				DCPReference piReference = playerContext.PlayerContentReference;
				// Matching is by ContentReference equality. When nothing matches, the current item
				// stays unchanged and the match load below still runs.
				IPresenterItem newMatch = piList.Find(x => x.ContentReference == piReference);
				if (newMatch != null)
				{
					// Trigger OnHandleMatchClickedEvent: needed to refresh the downloadbutton
					listerViewModel.CurrentItem = newMatch;
				}

				// Declared as null first so that each lambda can refer to both handlers. Each
				// handler removes both subscriptions, so whichever of success or error fires
				// first, neither fires again for a later load.
				MatchLoadedHandler localSuccessHandler = null;
				MatchLoadErrorHandler localErrorHandler = null;

				localSuccessHandler = (piMatch, userState) =>
				{
					m_appViewModel.SystemUIHandler.LogInfo(string.Format("RemoteContentActivity.TryLaunchNextActivityFor: Match Loaded"));

					m_appViewModel.RemotePresenterContext.GlobalCacheManager.MatchLoaded -= localSuccessHandler;
					m_appViewModel.RemotePresenterContext.GlobalCacheManager.MatchLoadError -= localErrorHandler;

					var bogus = piMatch.AttachedFileList;

					// Tagger entry is posted through the dispatcher rather than run inside the
					// cache callback.
					ExtendedDispatcher.Dispatcher.BeginInvoke(() => DoEnterTaggerMode(piMatch, playerContext));
					
					return;
				};

				localErrorHandler = (piMatch, userState, ex) =>
				{
					m_appViewModel.RemotePresenterContext.GlobalCacheManager.MatchLoaded -= localSuccessHandler;
					m_appViewModel.RemotePresenterContext.GlobalCacheManager.MatchLoadError -= localErrorHandler;

					m_appViewModel.SystemUIHandler.LogError(string.Format("RemoteContentActivity.TryLaunchNextActivityFor: Error loading match"), ex);
				};

				m_appViewModel.RemotePresenterContext.GlobalCacheManager.MatchLoaded += localSuccessHandler;
				m_appViewModel.RemotePresenterContext.GlobalCacheManager.MatchLoadError += localErrorHandler;

				m_appViewModel.SystemUIHandler.LogInfo(string.Format("RemoteContentActivity.TryLaunchNextActivityFor: Trigger LoadMatch"));
				// Subscriptions are attached before LoadMatch, so a result raised synchronously
				// from the cache is still seen.
				m_appViewModel.RemotePresenterContext.GlobalCacheManager.LoadMatch(playerContext.PlayerContentReference.MatchOf(), null);
			}
		}
		#endregion

		/// <summary>
		/// Push the whole datalist to the fragment as an update for the list
		/// </summary>
		private void DoChangeDocList()
		{
			if (m_docListFragment != null)
			{
				m_docListFragment.UpdateRemoteOrganizerViewModelDocListChanged(m_appViewModel.RemoteOrganizerViewModel);
			}
		}

		/// <summary>
		/// Push an atomic data change to be reflected in the UI
		/// </summary>
		private void DoChangeSelectedItemOnDocHub()
		{
			if (m_docListFragment != null)
			{
				int newselindex = m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItemIndex;

				// An index of -1 means no current item, so nothing is marked.
				if (newselindex != -1)
				{
					m_docListFragment.MarkCurrentItem(newselindex, true);
				}
			}

			if (m_docHubFragment != null)
			{
				m_docHubFragment.UpdateViewWithViewModelCurrentItem(m_appViewModel.RemoteOrganizerViewModel, GetCurrentItem());
			}
		}

		// Retrieve the model from the ViewModel and update the UserControl accordingly
		private void OnHandleViewModel(object sender, PropertyChangedEventArgs e)
		{
			// Handle the case where the ViewModel property of interest is the collection of data
			if (e.PropertyName == "PresenterItemList")
			{
				// Property changes may be raised off the UI thread. A missing
				// SynchronizationContext is taken as that signal, and the update is posted to the
				// main looper.
				if (SynchronizationContext.Current == null)
				{
					m_handler.Post(DoChangeDocList);
				}
				else
				{
					DoChangeDocList();
				}

				// This is the replay point for a TV deep link that was deferred while the list was
				// loading.
				if (! m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.IsRetrievingData && 
					DeferredRecreationContext != null)
				{
					TryLaunchNextActivityFor(DeferredRecreationContext);
					DeferredRecreationContext = null;
				}
			}
			// Handle the case where the ViewModel property of interest is the Index
			else if (e.PropertyName == "CurrentItem")
			{
				if (SynchronizationContext.Current == null)
				{
					m_handler.Post(DoChangeSelectedItemOnDocHub);
				}
				else
				{
					DoChangeSelectedItemOnDocHub();
				}
			}
		}

		private void OnHandleLoginViewModel(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsUserLoggedIn")
			{
				using (var menunav = FindViewById(Resource.Id.nav_view) as NavigationView)
				{
					if (menunav != null)
					{
						View navheader = menunav.GetHeaderView(0);

						if (navheader != null)
						{
							UpdateNavDrawerHeader(navheader);
						}
					}
				}
			}
		}
			
		// Click in the Header to show the credential of users
		void OnHandleNavigatioHeaderClick(object sender, EventArgs a)
		{
			if (m_drawerLayout != null)
			{
				//Close the drawer
				m_drawerLayout.CloseDrawers();
			}

			if (m_appViewModel.LoginViewModel != null && m_appViewModel.LoginViewModel.IsUserLoggedIn)
			{
				//custom
				var builder = new AlertDialog.Builder(this, Resource.Style.CommonAlertDialogTheme);
				builder.SetTitle(EasyCaptureStrings.IDS_CONFIRM_LOGOUT_TITLE);
				builder.SetMessage(EasyCaptureStrings.IDS_CONFIRM_LOGOUT_MSG);
				builder.SetPositiveButton(EasyCaptureStrings.IDS_LOG_OUT, (sender2, e2) =>
				{
					m_appViewModel.LoginViewModel.Logout();
				});
				builder.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, delegate { });
				var dialog = builder.Create();
				dialog.Show();
			}
			else
			{
				(Application as RenmevikExpressApplication).ApplicationController.LoginDialog(false);
			}
		}

		// This is the handler for the NextPage or PrevPage operation initiated from the SubcollectionListFragment
		// This is also coming from the action from onOptionsItemSelected()
		void OnHandleRefreshDocList()
		{
			if (m_docListFragment != null)
			{
				m_docListFragment.DisplayRefreshAnimation();
			}

			m_appViewModel.RemoteOrganizerViewModel.Refresh();
		}

		// Handling Click on Thumbnail and Subdoc item in the DocList
		private void OnHandleOrganizerItemClick(int itemIndex)
		{
			// Get a reference to the viewmodel
			IPresenterItemListerViewModel listerViewModel = m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel;

			// itemIndex = PresenterItemListerViewModel.ContentCount when ShowNewDownload
			if (itemIndex >= listerViewModel.ContentCount)
			{
				if (!listerViewModel.PagingViewModel.IsLastPage)
					listerViewModel.PagingViewModel.IncrementPageIndex();
			}
			else
			{
				if (itemIndex >= 0 && itemIndex < listerViewModel.ContentCount)
				{
					if (m_docListFragment != null)
					{
						int prevselindex = listerViewModel.CurrentItemIndex;

						// The previous highlight is cleared only when it refers to a different
						// item.
						if (prevselindex != -1 && prevselindex != itemIndex)
						{
							// Animate the changes!
							m_docListFragment.MarkCurrentItem(prevselindex, false);
						}
					}

					// Only set the item if actually different.
					if (listerViewModel.CurrentItemIndex != itemIndex)
					{
						// Trigger OnHandleMatchClickedEvent for the Player
						listerViewModel.CurrentItem = listerViewModel.PresenterItemList[itemIndex];
					}
				}

				// UpdateViewWithViewModelCurrentItem will be called through the OnPropertyChanged event

				IPresenterItem currentItem = listerViewModel.CurrentItem;

				// Segments go straight to tagging. Other items show details, either in the side
				// pane or in a separate activity when there is no pane.
				if (currentItem is IPresenterItemSegment)
				{
					DoEnterTaggerMode(currentItem, null);
				}
				else
				{
					// There is no DocHub in portrait mode as there is no DualPane mode, we need to launch the Activity
					// to show the DocHub
					if (m_docHubFragment == null)
					{
						Intent intent = new Intent(this, typeof(RemoteContentDocHubActivity));
						StartActivity(intent);
					}
				}
			}
		}

		// Subscribes before EnterTaggerMode so that a synchronous TaggerModeEntered is not missed.
		// The handler unsubscribes itself on its first call.
		private void DoEnterTaggerMode(IPresenterItem currentItem, IPlayerContext playerContext)
		{
			((RenmevikExpressApplication)Application).ApplicationController.TaggerModeEntered += ApplicationController_TaggerModeEntered;

			// This will launch the tagger activity
			((RenmevikExpressApplication) Application).ApplicationController.EnterTaggerMode(currentItem, playerContext);
		}

		private void ApplicationController_TaggerModeEntered(IPresenterItem presenterItem)
		{
			((RenmevikExpressApplication)Application).ApplicationController.TaggerModeEntered -= ApplicationController_TaggerModeEntered;

			// A null item means tagger mode was not entered, so nothing is launched.
			if (presenterItem == null)
				return;
			
			if (((RenmevikExpressApplication) Application).ApplicationController.ApplicationViewModel.TaggerViewModel != null)
			{
				// The tagger starts only with a network connection. Otherwise Retry runs the
				// thumbnail-click path again.
				if (NetworkInformation.Instance.IsNetworkAvailable)
				{
					var intent = new Intent(this, typeof(TaggerActivity));
					StartActivity(intent);
				}
				else
				{
					using (var alertDialog = new AlertDialog.Builder(this, Resource.Style.CommonAlertDialogTheme))
					{
						alertDialog.SetMessage(EasyCaptureStrings.IDS_TAGGER_NO_NETWORK);
						alertDialog.SetCancelable(true);
						alertDialog.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, delegate { });
						alertDialog.SetPositiveButton(EasyCaptureStrings.IDS_RETRY, (sender, e) =>
						{
							OnHandleDocHubThumbnailClick();
						});
						alertDialog.Create().Show();
					}
				}
			}
		}

		// Handler for the tagging (not to be confused with the download to tag)
		private void OnHandleDocHubThumbnailClick()
		{
			// Repeated taps within the DoubleClickKiller window (constructed with 2000) are
			// ignored.
			if (!m_doubleClickKiller.CanExecute())
				return;

			// We need to make sure we have files
			IPresenterItem presenterItem = m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;

			// Only items whose Extension is a match view model and that have a thumbnail can be
			// tagged. Anything else returns silently.
			if (presenterItem == null || presenterItem.Extension == null || !(presenterItem.Extension is Renmevik.ViewModel.Presenter.IPresenterItemMatchViewModel))
				return;

			if (string.IsNullOrEmpty(presenterItem.Thumbnail))
				return;

			var actualMatch = presenterItem.Extension;

			((RenmevikExpressApplication) Application).ApplicationController.EnterTaggerMode((IPresenterItemMatch) presenterItem);

			if (((RenmevikExpressApplication) Application).ApplicationController.ApplicationViewModel.TaggerViewModel != null)
			{
				if (NetworkInformation.Instance.IsNetworkAvailable)
				{
					var intent = new Intent(this, typeof(TaggerActivity));
					StartActivity(intent);
				}
				else
				{
					// Show a dialog to suggest connecting to the network
					using (var alertDialog = new AlertDialog.Builder(this, Resource.Style.CommonAlertDialogTheme))
					{
						alertDialog.SetMessage(EasyCaptureStrings.IDS_TAGGER_NO_NETWORK);
						alertDialog.SetCancelable(true);
						alertDialog.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, delegate { });
						alertDialog.SetPositiveButton(EasyCaptureStrings.IDS_RETRY, (sender, e) =>
						{
							OnHandleDocHubThumbnailClick();
						});
						alertDialog.Create().Show();
					}
				}
			}
		}

		// Handler for the sharing of a file
		public void OnHandleDocHubShareClick()
		{
			Toast.MakeText(ApplicationContext, "Share video (not yet implemented) - feature in assessment", ToastLength.Short).Show();
		}

		/// <summary>
		/// Creates a navigation drawer with a menu. Sets the drawerListener if any deeplink was opened to TV context
		/// </summary>
		private void BuildDrawer(int navViewIdInLayout)
		{
			using (NavigationView navigationView = FindViewById(navViewIdInLayout) as NavigationView)
			{
				if (navigationView != null)
				{
					NavigationHelpers.CreateLeftDrawerMenu(this, navigationView);
					// Create left nav drawer

					NavigationHelpers.UpdateNavigationDrawerHeader(navigationView, m_appViewModel.LoginViewModel);

					// The branded channel list is added only when the configuration enables it.
					if (((RenmevikExpressApplication) Application).ApplicationConfiguration.ShowBrandedMenu)
					{
						// Update the branded channel list
						NavigationHelpers.UpdateNavigationDrawerBrandedChannelListWithViewModel(
							this, navViewIdInLayout, (BrandedNavigationController)((RenmevikExpressApplication) Application).ApplicationController.BrandedNavigationController);
					}
				}
			}
		}

		private void UpdateNavDrawerHeader(View header)
		{
		}

		private string GetFileringCollectionName()
		{
			return "NOT YET IMPLEMENTED";
		}

		// Null when the lister has no current item.
		public IPresenterItem GetCurrentItem()
		{
			return m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;
		}

		// Rebuilds the whole drawer, including the header with the current login state.
		public void UpdateDrawer()
		{
			BuildDrawer(Resource.Id.nav_view);
		}
	}
}
