/*
 * Shows the remote favorites list and, on layouts that contain the hub container, a hub pane for
 * the current item beside it. OnCreate creates the list and hub fragments, or reattaches the ones
 * the fragment manager restored. OnStart subscribes to fragment, drawer and view model events,
 * then activates and refreshes the favorites view model. OnStop removes the same subscriptions.
 * All item state lives in the shared favorites view model: list clicks set its current item, its
 * PropertyChanged events redraw the list and hub, and a hub thumbnail tap enters tagger mode and
 * opens TaggerActivity.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.DrawerLayout.Widget;
using Renmevik.Common;
using Renmevik.Common.Statistics;
using Renmevik.Model.Presenter;
using Renmevik.Application.EasyCaptureBase;
using System.ComponentModel;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel;
using System.Threading;
using Renmevik.Application.EasyCaptureBase.Resources;

namespace Renmevik.Application.EasyCapture
{	
	[Activity (Label = "@string/ApplicationName", Theme = "@style/RenmevikExpressTheme", ResizeableActivity = true)]			
	public class FavoritesActivity : AndroidX.AppCompat.App.AppCompatActivity, IDocHubCurrentItem, IActivityUpdateDrawer
	{
		/// <summary>
		/// Read once in OnCreate. Every list, count and current-item value this activity uses is
		/// read live from RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel, so the
		/// activity keeps no copy of the favorites.
		/// </summary>
		ApplicationViewModel m_appViewModel;
		AndroidX.DrawerLayout.Widget.DrawerLayout m_drawerLayout;
		AndroidX.AppCompat.App.ActionBarDrawerToggle m_drawerToggle;

		FavoritesItemsListFragment m_favListFragment;
		/// <summary>
		/// Stays null when the layout has no idFavoritesDocHubFactment container. Null is the
		/// single-pane case: an item click then starts FavoritesDocHubActivity instead of updating
		/// a pane.
		/// </summary>
		FavoritesDocHubFragment m_favDocHubFragment;

		/// <summary>
		/// Bound to the main looper, so Post runs the callback on the UI thread even when a view
		/// model event comes from another thread. It is disposed and set to null in OnDestroy.
		/// </summary>
		Android.OS.Handler m_handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);

		/// <summary>
		/// OnHandleDocHubThumbnailClick drops a tap when CanExecute returns false, so quick
		/// repeated taps do not enter tagger mode several times.
		/// </summary>
		DoubleClickKiller m_doubleClickKiller = new DoubleClickKiller(2000);

		public FavoritesActivity()
		{
		}

		/// <summary>
		/// Needed by the Xamarin.Android runtime when it wraps an existing Java instance of this
		/// activity.
		/// </summary>
		protected FavoritesActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
		
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			
			m_appViewModel = (Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel;

			// Select the appropriate layout
			SetContentView(Resource.Layout.favorites_activity);
			
			//setting top icon bar action.
			var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
			toolbar.SetTitleTextColor(ContextCompat.GetColor(this, Resource.Color.text_color));
			
			SetSupportActionBar(toolbar);
			// SupportActionBar refers to the toolbar only after SetSupportActionBar, so the title
			// must be set after that call.
			this.SupportActionBar.Title = Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_FAVORITES;

			//Setup the drawer manager
			m_drawerLayout = FindViewById<AndroidX.DrawerLayout.Widget.DrawerLayout>(Resource.Id.drawer_layout);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			m_drawerToggle = new AndroidX.AppCompat.App.ActionBarDrawerToggle(this, m_drawerLayout, Resource.String.openDrawer, Resource.String.openDrawer);  //ActionBarDrawerToggle connects the hamburger button to the DrawerLayout
			m_drawerLayout.AddDrawerListener(m_drawerToggle);	//For opening the nav menu by clicking hamburger button
			SupportActionBar.SetHomeButtonEnabled(true);		//Enables the hamburger menu on the ActionBar

			// Assign the drawer
			BuildDrawer(Resource.Id.nav_view);

			//Setup "My Library"
			var libraryFragment = this.SupportFragmentManager.FindFragmentById(Resource.Id.idFavoritesListFactment);
			// After recreation the fragment manager has already restored the list fragment, so it
			// is reused rather than added a second time. If the fragment found is of another type,
			// m_favListFragment stays null and the null checks below skip list work.
			if(libraryFragment == null)
			{
				m_favListFragment = new FavoritesItemsListFragment();
				AndroidX.Fragment.App.FragmentTransaction newtrans = this.SupportFragmentManager.BeginTransaction();
				newtrans.Add(Resource.Id.idFavoritesListFactment, m_favListFragment);
				// Commit only schedules the add, so the fragment is not attached yet when this
				// method returns.
				newtrans.Commit();
			}
			else if(libraryFragment is FavoritesItemsListFragment)
			{
				m_favListFragment = (FavoritesItemsListFragment)libraryFragment;
			}

			//Find the DocHub for landscape
			if (FindViewById(Resource.Id.idFavoritesDocHubFactment) != null)
			{
				var docHubFragment = this.SupportFragmentManager.FindFragmentById(Resource.Id.idFavoritesDocHubFactment);
				if(docHubFragment == null)
				{
					m_favDocHubFragment = new FavoritesDocHubFragment();
					AndroidX.Fragment.App.FragmentTransaction newtrans = this.SupportFragmentManager.BeginTransaction();
					newtrans.Add(Resource.Id.idFavoritesDocHubFactment, m_favDocHubFragment);
					newtrans.Commit();
				}
				else if(docHubFragment is FavoritesDocHubFragment)
				{
					m_favDocHubFragment = (FavoritesDocHubFragment)docHubFragment;
				}
			}
			// Called after the drawer and fragments are set up so the toggle icon matches the
			// drawer's restored open or closed state.
			m_drawerToggle.SyncState(); //Syncs the state of the DrawerToggle with the DrawerLayout once it has been restored
		}
		
		protected override void OnStart()
		{
			base.OnStart();
		
			// Handlers are registered before Activate and Refresh below, so PropertyChanged events
			// raised during that refresh already reach this activity.
			RegisterFavListFragmentHandlers(true);
			RegisterHubFragmentHandlers(true);
			RegisterLocalUIHandlers(true);
			// Clears any multi-selection left from an earlier visit before the list is shown
			// again.
			if(m_appViewModel.RemoteOrganizerViewModel.IsActive)
			{
				m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.DeselectAll();
			}

			// Ensure the doc hub is updated
			if(m_favDocHubFragment != null)
			{
				m_favDocHubFragment.UpdateViewWithViewModelCurrentItem(m_appViewModel.RemoteOrganizerViewModel, GetCurrentItem());
			}

			RegisterGeneralViewModelOrModelHandlers(true);
			
			// When both view models are already active, the list the view model already holds is
			// pushed to the fragment at once. Otherwise the refresh animation is shown and
			// activation starts, and the list is filled later by OnHandleViewModel on a
			// PresenterItemList change.
			if((m_appViewModel.RemoteOrganizerViewModel.IsActive) && (m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.IsActivated))
			{
				DoChangeDocList();
			}
			else
			{
				//enable the refresh animation
				if(m_favListFragment != null)
				{
					m_favListFragment.DisplayRefreshAnimation();
				}
				//if mode is not already remote, then setting the switch to remote from local.
				//local mode is set as active by default.
				m_appViewModel.RemoteOrganizerViewModel.Activate(true);
				if(!m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.IsActivated)
				{
					m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.Activate(true);
				}
			}

			if(!m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.HasAlwaysCurrentItem)
			{
				m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.HasAlwaysCurrentItem = true;
			}
			// Runs on every start, including when the view model was already active, so coming
			// back to this screen always reloads the favorites.
			m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.Refresh();

			((RenmevikExpressApplication)Application).SendGoogleAnalyticsPageView(StatisticsTrackingEventPage.Favorites.ToString());
		}
		
		/// <summary>
		/// Removes exactly the subscriptions OnStart added, so a stopped activity gets no view
		/// model or UI events, then clears the current-item mark in the list.
		/// </summary>
		protected override void OnStop()
		{
			base.OnStop();
			RegisterFavListFragmentHandlers(false);
			RegisterHubFragmentHandlers(false);
			RegisterLocalUIHandlers(false);

			RegisterGeneralViewModelOrModelHandlers(false);             // <--- Unsubscribe from app events
			m_favListFragment.MarkCurrentItem(m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.CurrentItemIndex, false);
		}

		/// <summary>
		/// Drops the fragment references and disposes the managed wrappers of the drawer, toggle
		/// and handler before base.OnDestroy. Dispose() is then called on the activity itself.
		/// </summary>
		protected override void OnDestroy()
		{
			m_favDocHubFragment = null;
			m_favListFragment = null;
			if(m_drawerLayout != null)
			{
				m_drawerLayout.Dispose();
				m_drawerLayout = null;
			}
			if(m_drawerToggle != null)
			{
				m_drawerToggle.Dispose();
				m_drawerToggle = null;
			}
			if(m_handler != null)
			{
				m_handler.Dispose();
				m_handler = null;
			}
			base.OnDestroy ();
			Dispose();
		}
		
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			return base.OnCreateOptionsMenu(menu);
		}

		/// <summary>
		/// Forces a collection of every generation on each call, whether disposing is true or
		/// false.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			System.GC.Collect(System.GC.MaxGeneration);
		}

		/// <summary>
		/// The Home id is the toolbar's home/hamburger button. It is forwarded to the drawer
		/// toggle, which opens or closes the drawer, and true is returned whatever the toggle
		/// reports.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Android.Resource.Id.Home:
					{
						//Handles the home icon activity. It can be navifation drawer or back button
						m_drawerToggle.OnOptionsItemSelected(item);
						return true;
					}
				default:
					{
						return base.OnOptionsItemSelected(item);
					}
			}
		}

		#region Selection on the list or hub - Enter -
		/// <summary>
		/// While a contextual action mode is open, the drawer is locked closed and hub input is
		/// frozen. The matching Finished override unlocks both. The support and framework variants
		/// below repeat the same steps, since either kind of mode can be started.
		/// </summary>
		public override void OnSupportActionModeStarted(AndroidX.AppCompat.View.ActionMode mode)
		{
			if (m_drawerLayout != null)
			{
				m_drawerLayout.SetDrawerLockMode(AndroidX.DrawerLayout.Widget.DrawerLayout.LockModeLockedClosed);
			}
			if (m_favDocHubFragment != null)
			{
				m_favDocHubFragment.FreezeUIInputForForeignActionMode(true);
			}
			base.OnSupportActionModeStarted(mode);
		}

		public override void OnSupportActionModeFinished(AndroidX.AppCompat.View.ActionMode mode)
		{
			if (m_drawerLayout != null)
			{
				m_drawerLayout.SetDrawerLockMode(AndroidX.DrawerLayout.Widget.DrawerLayout.LockModeUnlocked);
			}
			if (m_favDocHubFragment != null)
			{
				m_favDocHubFragment.FreezeUIInputForForeignActionMode(false);
			}
			base.OnSupportActionModeFinished(mode);
		}

		public override void OnActionModeStarted(ActionMode mode)
		{
			if (m_drawerLayout != null)
			{
				m_drawerLayout.SetDrawerLockMode(AndroidX.DrawerLayout.Widget.DrawerLayout.LockModeLockedClosed);
			}
			if (m_favDocHubFragment != null)
			{
				m_favDocHubFragment.FreezeUIInputForForeignActionMode(true);
			}
			base.OnActionModeStarted(mode);
		}

		public override void OnActionModeFinished(ActionMode mode)
		{
			if (m_drawerLayout != null)
			{
				m_drawerLayout.SetDrawerLockMode(AndroidX.DrawerLayout.Widget.DrawerLayout.LockModeUnlocked);
			}
			if (m_favDocHubFragment != null)
			{
				m_favDocHubFragment.FreezeUIInputForForeignActionMode(false);
			}
			base.OnActionModeFinished(mode);
		}
		#endregion - END - Selection on the list or hub

		#region View Model and DfModel handlers - Enter -
		/// <summary>
		/// Subscribes when register is true and unsubscribes when it is false. OnStart and OnStop
		/// each call it once with the opposite flag, so += and -= stay paired and handlers do not
		/// pile up across restarts. The header is header view 0 of the navigation view.
		/// </summary>
		void RegisterLocalUIHandlers (bool register)
		{
			// Nav drawer
			using (var navigationView = FindViewById (Resource.Id.nav_view) as Google.Android.Material.Navigation.NavigationView)
			{
				if (navigationView != null)
				{
					if (register)
					{
						navigationView.NavigationItemSelected += OnNavigationItemSelected;
					}
					else
					{
						navigationView.NavigationItemSelected -= OnNavigationItemSelected;
					}
					var header = navigationView.GetHeaderView (0);
					if (header != null)
					{
						var clickCatcher = header.FindViewById (Resource.Id.idLinkToRenmevik);
						if (clickCatcher != null)
						{
							if (register)
							{
								clickCatcher.Click += OnHandleNavigatioHeaderClick;
							}
							else
							{
								clickCatcher.Click -= OnHandleNavigatioHeaderClick;
							}
						}
					}
				}
			}
		}

		void RegisterFavListFragmentHandlers(bool register)
		{
			if(m_favListFragment != null)
			{
				if(register)
				{
					m_favListFragment.ItemClicked += OnHandleOrganizerItemClick;
					m_favListFragment.RefreshData += OnHandleRefreshDocList;
				}
				else
				{
					m_favListFragment.ItemClicked -= OnHandleOrganizerItemClick;
					m_favListFragment.RefreshData -= OnHandleRefreshDocList;
				}
			}
		}

		void RegisterHubFragmentHandlers(bool register)
		{
			if(m_favDocHubFragment != null)
			{
				if(register)
				{
					m_favDocHubFragment.ThumbnailClicked += OnHandleDocHubThumbnailClick;
				}
				else
				{
					m_favDocHubFragment.ThumbnailClicked -= OnHandleDocHubThumbnailClick;
				}
			}
		}

		/// <summary>
		/// Covers three event sources: the favorites view model, the login view model and the
		/// application configuration. Each one must get its -= in OnStop, or the application-level
		/// objects would keep a reference to this stopped activity.
		/// </summary>
		void RegisterGeneralViewModelOrModelHandlers(bool register)
		{
			if(register)
			{
				m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.PropertyChanged += OnHandleViewModel;

				m_appViewModel.LoginViewModel.PropertyChanged += OnHandleLoginViewModel;

				((RenmevikExpressApplication)Application).ApplicationConfiguration.PropertyChanged += OnHandleApplicationConfiguration;
			}
			else
			{
				m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.PropertyChanged -= OnHandleViewModel;

				m_appViewModel.LoginViewModel.PropertyChanged -= OnHandleLoginViewModel;

				((RenmevikExpressApplication)Application).ApplicationConfiguration.PropertyChanged -= OnHandleApplicationConfiguration;
			}
		}

		public void OnNavigationItemSelected (object sender, Google.Android.Material.Navigation.NavigationView.NavigationItemSelectedEventArgs arg)
		{
			// Closes the drawer first, then hands the chosen menu item to the shared navigation
			// helper.
			m_drawerLayout.CloseDrawers();
			NavigationHelpers.ProcessNavigationItemSelected (this, arg.MenuItem, 32);
		}

		/// <summary>
		/// Handles the change item view model list.
		/// </summary>
        void DoChangeDocList()
		{
			// GetMainDocList returns null while the remote organizer is inactive or data is still
			// being retrieved, so the fragment can receive a null list together with the current
			// TotalItemCount and IsRefreshing values.
			if(m_favListFragment != null)
			{
				m_favListFragment.ChangeRemoteContentDocItemViewModelList(
					GetMainDocList(), 
					(int)m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.TotalItemCount, 
					m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.IsRefreshing
					);
			}   
		}

		/// <summary>
		/// Handles the change selected item on doc hub.
		/// </summary>
        void DoChangeSelectedItemOnDocHub()
		{
			// The item list must also change first
			if(m_favListFragment != null)
			{
				// -1 means there is no current item. The list mark is then skipped, but the hub
				// below is still updated with whatever GetCurrentItem returns.
				int index = m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.CurrentItemIndex;
				if(index != -1)
				{
					m_favListFragment.MarkCurrentItem(index, true);
				}
			}

			if(m_favDocHubFragment != null)
			{
				m_favDocHubFragment.UpdateViewWithViewModelCurrentItem(m_appViewModel.RemoteOrganizerViewModel, GetCurrentItem());
			}
		}

		/// <summary>
		/// Only PresenterItemList and CurrentItem are handled, and every other property name is
		/// ignored. A null SynchronizationContext means the event was raised on a thread without
		/// one, so the work is posted to the main-looper handler. Otherwise it runs inline.
		/// </summary>
		void OnHandleViewModel (object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "PresenterItemList")
			{
				// ONLY CALLED FROM REMOTE
				if(SynchronizationContext.Current == null)
				{
					m_handler.Post(DoChangeDocList);
				}
				else
				{
					DoChangeDocList();
				}
			}
			else if (e.PropertyName == "CurrentItem")
			{
				if(SynchronizationContext.Current == null)
				{
					m_handler.Post(DoChangeSelectedItemOnDocHub);
				}
				else
				{
					DoChangeSelectedItemOnDocHub();
				}
			}
		}
        
		void OnHandleLoginViewModel(object sender, PropertyChangedEventArgs e)
		{
			// Only a login state or email change redraws the drawer header, because those are the
			// values passed to UpdateNavigationDrawerHeader.
			if((e.PropertyName == "IsUserLoggedIn") || (e.PropertyName == "Email"))
			{
				using(var navigationView = FindViewById (Resource.Id.nav_view) as Google.Android.Material.Navigation.NavigationView)
				{
					NavigationHelpers.UpdateNavigationDrawerHeader (navigationView, m_appViewModel.LoginViewModel);
				}
			}
		}

		void OnHandleNavigatioHeaderClick(object sender, EventArgs a)
		{
			if (m_drawerLayout != null)
			{
				m_drawerLayout.CloseDrawers();
			}
			NavigationHelpers.ProcessNavigationHeaderClick (this, m_appViewModel.LoginViewModel);
		}

		/// <summary>
		/// Raised by the list fragment's RefreshData event. It reactivates the view model first
		/// when needed, so Refresh always runs on an activated view model.
		/// </summary>
		void OnHandleRefreshDocList()
		{
			//enable the refresh animation
			if (m_favListFragment != null)
			{
				m_favListFragment.DisplayRefreshAnimation();
			}
			
			//reactivate if the favorites doclister is not activated 
			if (!m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.IsActivated)
			{
				m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.Activate(true);
			}

			//Refreshing the mode data. Here it is equivalent to doing pull to refresh on favorites.
			m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.Refresh();
		}

		void OnHandleOrganizerItemClick(int itemIndex)
		{
			// Bounded by TotalItemCount. Example: current index 3, tap on 5. Index 3 is unmarked
			// and CurrentItem is set to PresenterItemList[5]. A CurrentItem change then reaches
			// DoChangeSelectedItemOnDocHub, which marks 5. Tapping 3 again changes nothing.
			if((itemIndex >= 0) && (itemIndex < m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.TotalItemCount))
			{
				if(m_favListFragment != null)
				{
					int currentIndex = m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.CurrentItemIndex;
					if(currentIndex != -1 && currentIndex != itemIndex)
					{
						// Unmark the indexes in the list - notice the check that a current exists and that they arent the same
						m_favListFragment.MarkCurrentItem(currentIndex, false);
					}
				}
				
				//Reset the current item on list updation if we are on search list.
				if(m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.CurrentItemIndex != itemIndex)
				{
					m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.CurrentItem
						= m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.PresenterItemList[itemIndex];
				}
			}

			// Start hub ondemand for impatient users on the phone.
			if(m_favDocHubFragment == null)
			{
				var intent = new Intent(this, typeof(FavoritesDocHubActivity));
				StartActivity(intent);
			}	
		}

		/// <summary>
		/// The current item must have an extension that is an IPresenterItemMatchViewModel. Then
		/// tagger mode is entered with the item itself, cast to IPresenterItemMatch. TaggerActivity
		/// starts only if a tagger view model now exists and the network is available. Otherwise a
		/// dialog offers Retry, which re-runs this whole method, including the click guard and
		/// EnterTaggerMode.
		/// </summary>
		void OnHandleDocHubThumbnailClick ()
		{
			if(!m_doubleClickKiller.CanExecute())
			{
				return;
			}

			var presenterItem = m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.CurrentItem;
			if(presenterItem == null || presenterItem.Extension == null || !(presenterItem.Extension is IPresenterItemMatchViewModel))
			{
				return;
			}
			var presenterItemMatch = presenterItem.Extension as IPresenterItemMatchViewModel;
			((RenmevikExpressApplication)Application).ApplicationController.EnterTaggerMode((IPresenterItemMatch)presenterItem);

			if(((RenmevikExpressApplication)Application).ApplicationController.ApplicationViewModel.TaggerViewModel != null) {
				//check for network connection status, before progressing ahead further
				if(NetworkInformation.Instance.IsNetworkAvailable)
				{		
					var intent = new Intent(this, typeof(TaggerActivity));
					StartActivity(intent);
				}
				else
				{
					using (var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this, Resource.Style.RenmevikAppAlertDialogTheme))
					{
						alert.SetMessage(Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_TAGGER_NO_NETWORK);
						alert.SetCancelable(true);
						alert.SetNegativeButton(Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_CANCEL, (IDialogInterfaceOnClickListener)null);
						alert.SetPositiveButton(Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_RETRY, (sender, e) =>
							{
								OnHandleDocHubThumbnailClick();
							});
						alert.Create().Show();
					}
				}
			}
		}

        /// <summary>
        /// A change in AvailableSpaces rebuilds the drawer menu and invalidates the options menu,
        /// since both can depend on that configuration.
        /// </summary>
        void OnHandleApplicationConfiguration (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if(e.PropertyName == "AvailableSpaces")
			{
				BuildDrawer (Resource.Id.nav_view);
				this.InvalidateOptionsMenu ();
			}
		}

		/// <summary>
		/// Called from OnCreate, from the AvailableSpaces handler and from UpdateDrawer. It builds
		/// the left menu, then the header, then the branded channel list, but the branded list only
		/// when ShowBrandedMenu is set.
		/// </summary>
		void BuildDrawer(int navViewIdInLayout)
		{
			using (var navigationView = FindViewById (navViewIdInLayout) as Google.Android.Material.Navigation.NavigationView)
			{
				if (navigationView != null)
				{
					NavigationHelpers.CreateLeftDrawerMenu(this, navigationView);
					NavigationHelpers.UpdateNavigationDrawerHeader (navigationView, m_appViewModel.LoginViewModel);
					if (((RenmevikExpressApplication)Application).ApplicationConfiguration.ShowBrandedMenu)
					{
						NavigationHelpers.UpdateNavigationDrawerBrandedChannelListWithViewModel (this, navViewIdInLayout, (BrandedNavigationController)((RenmevikExpressApplication)Application).ApplicationController.BrandedNavigationController);
					}
				}
			}
		}
		#endregion - END - View Model and DfModel handlers

		
		#region fetching data - Enter
		/// <summary>
		/// Returns null rather than a partial list in two cases: when the remote organizer is
		/// inactive, or while data is still being retrieved.
		/// </summary>
		IList<IPresenterItem> GetMainDocList()
		{
			if(!m_appViewModel.RemoteOrganizerViewModel.IsActive)
			{
				return null;
			}
			
			if(m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.IsRetrievingData)
			{
				return null;
			}
			
			return m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.PresenterItemList;
		}
		
		void UpdateNavDrawerHeader(View header)
		{
		}
		
		/// <summary>
		/// Reads the view model's current item on every call, so the hub always gets the live value
		/// rather than a cached one.
		/// </summary>
		public IPresenterItem GetCurrentItem()
		{
			return m_appViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.CurrentItem;
		}
		#endregion - END - fetching data
		
		#region IActivityUpdateDrawer implementation
		/// <summary>
		/// Lets other code ask this activity to rebuild its drawer through the same BuildDrawer
		/// path used in OnCreate.
		/// </summary>
		public void UpdateDrawer ()
		{
			BuildDrawer (Resource.Id.nav_view);
		}
		#endregion
	}
}
