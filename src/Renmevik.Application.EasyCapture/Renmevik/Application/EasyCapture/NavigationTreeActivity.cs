/*
 * Hosts the navigation group grid fragment under a toolbar and a locked drawer, and binds it to
 * the application's branded navigation controller. OnStart subscribes to organizer, controller and
 * group-list property changes and to fragment clicks, then pushes the current list and loading
 * state; OnStop unsubscribes the same groups. Property changes update the fragment and the toolbar
 * title. Clicks become forward navigation or a page advance. Up and back move back in the tree
 * while the controller allows it and otherwise leave the activity, and browsing mode starts the
 * content activity.
 */
using AndroidX.AppCompat.App;
using Android.OS;
using AndroidX.Fragment.App;
using Android.Views;
using System.ComponentModel;
using System;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.DrawerLayout.Widget;
using Renmevik.Common.Statistics;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// AdjustPan pans the window for the soft keyboard instead of resizing it, and the activity may
	/// be resized in multi-window mode.
	/// </summary>
	[Android.App.Activity(Label = "@string/ApplicationName", Theme = "@style/RenmevikExpressTheme", WindowSoftInputMode = SoftInput.AdjustPan, ResizeableActivity=true)]
	public class NavigationTreeActivity : AppCompatActivity
	{
		Renmevik.Application.EasyCaptureBase.ApplicationViewModel m_appViewModel;
		/// <summary>
		/// Taken from the application in OnCreate; most handlers dereference it without checking,
		/// so they assume it is set.
		/// </summary>
		BrandedNavigationController m_brandedNavCtrlModel;
		/// <summary>
		/// Disposed and nulled in OnDestroy.
		/// </summary>
		DrawerLayout m_drawerLayout;
		/// <summary>
		/// Either added fresh or found again after recreation; nulled in OnDestroy so no later
		/// update reaches it.
		/// </summary>
		NavigationGroupListFragment m_navGroupListFragment;


		public NavigationTreeActivity()
		{
		}


		protected NavigationTreeActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}


		protected override void OnCreate(Bundle savedInstanceState)
		{
			// Sets a VM policy that logs leaked activity instances, before base.OnCreate runs.
			StrictMode.SetVmPolicy(new StrictMode.VmPolicy.Builder().DetectActivityLeaks().PenaltyLog().Build());

			base.OnCreate(savedInstanceState);

			m_appViewModel = (Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel;
			m_brandedNavCtrlModel = (Application as RenmevikExpressApplication).ApplicationController.BrandedNavigationController as BrandedNavigationController;

			this.SetContentView(Resource.Layout.navigationtree_layout);

			// Set up the action bar.
			var toolBar = FindViewById<Toolbar>(Resource.Id.toolbar);
			// Toolbar title text uses the white text colour; the toolbar then becomes the support
			// action bar.
			toolBar.SetTitleTextColor(ContextCompat.GetColor(this, Resource.Color.white_text));
			SetSupportActionBar(toolBar);

			// Title will be updated once the data is retrieved
			UpdateActionBarTitleWithCurrentItem();

			// Create links between the toolbar, fragments and drawer layout	
			m_drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
			// The drawer is locked closed, so it cannot be swiped open.
			m_drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
			// Shows the up arrow, which OnOptionsItemSelected handles as Android.Resource.Id.Home.
			this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			// fragment that will show the list of groups in the current collection folder
			Fragment navGroupsFragment = this.SupportFragmentManager.FindFragmentById(Resource.Id.navtree_fragmentgrouplistcontainer);
			// After recreation the fragment manager restores the fragment in its container, so a
			// new one is added only when the container is empty; this avoids stacking two copies.
			if (navGroupsFragment == null)
			{
				// create for first time				
				m_navGroupListFragment = new NavigationGroupListFragment();
				var transaction = this.SupportFragmentManager.BeginTransaction();
				transaction.Add(Resource.Id.navtree_fragmentgrouplistcontainer, m_navGroupListFragment);
				// Commit schedules the add instead of running it at once, so the fragment may have
				// no view yet when OnStart pushes data; its update methods then do nothing.
				transaction.Commit();
			}
			else if (navGroupsFragment is NavigationGroupListFragment groupsFragment)
			{
				// fragment already exists, probably after a device rotation
				m_navGroupListFragment = groupsFragment;
			}
		}


		protected override void OnStart()
		{
			base.OnStart();

			// Each registration here is paired with a matching unregistration in OnStop.
			RegisterGeneralViewModelOrModelHandlers(true);

			RegisterBrandedNavigationControllerChangedHandlers(true);
			RegisterNavigationGroupListFragmentHandlers(true);

			// If the organizer is still in browsing mode when the activity starts again, one
			// NavigateBack is issued before the UI is refreshed.
			if (m_brandedNavCtrlModel.OrganizerViewModel.IsOrganizerModeBrowsing)
			{
				m_brandedNavCtrlModel.NavigateBack();
			}

			// Handle the case where the activity is destroyed and recreated, meanwhile the navigation or download of the group asset is on the way
			UpdateUIWithNavigationGroupList();
			UpdateUIWithWithLoadingIndicator();
		}


		protected override void OnStop()
		{
			base.OnStop();

			RegisterGeneralViewModelOrModelHandlers(false);

			RegisterBrandedNavigationControllerChangedHandlers(false);
			RegisterNavigationGroupListFragmentHandlers(false);
		}


		protected override void OnDestroy()
		{
			// Dropping the fragment reference stops later updates from reaching it.
			m_navGroupListFragment = null;

			if (m_drawerLayout != null)
			{
				m_drawerLayout.Dispose();
				m_drawerLayout = null;
			}

			// don't remove this line
			base.OnDestroy();
			// Dispose runs after base.OnDestroy; the override below then forces a garbage
			// collection.
			this.Dispose();
		}


		protected override void OnResume()
		{
			base.OnResume();
		}


		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// Collects every generation after the base dispose has released the Java peer.
			System.GC.Collect(System.GC.MaxGeneration);
		}


		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Home is the up arrow enabled in OnCreate, and it is handled in the same way as the
			// back button.
			if (item.ItemId == Android.Resource.Id.Home)
			{
				// re-use the back navigation button
				if (m_brandedNavCtrlModel != null && m_brandedNavCtrlModel.CanNavigateBack())
				{
					m_brandedNavCtrlModel.NavigateBack();

					return true; // if brand navigation tree will be displayed, don't close the activity
				}
				else
				{
					// let's close the activity
					this.Finish();
					// Returning true marks the item as handled after finishing.
					return true;
				}
			}

			return base.OnOptionsItemSelected(item);
		}


		public override void OnBackPressed()
		{
			// The navigation tree gets the back press first; only at its top does the activity's
			// default back behaviour run.
			if (m_brandedNavCtrlModel != null && m_brandedNavCtrlModel.CanNavigateBack())
			{
				// navigate back to the parent folder in the navigation tree
				m_brandedNavCtrlModel.NavigateBack();
			}
			else
			{
				// regular back button behavior
				base.OnBackPressed();
			}
		}


		/// <summary>
		/// Organizer mode changes are followed through OrganizerViewModel, which is used without a
		/// null check.
		/// </summary>
		private void RegisterGeneralViewModelOrModelHandlers(bool register)
		{
			if (m_brandedNavCtrlModel != null)
			{
				if (register)
				{
					m_brandedNavCtrlModel.OrganizerViewModel.PropertyChanged += OnHandleRemoteOrganizerViewModel;
				}
				else
				{
					m_brandedNavCtrlModel.OrganizerViewModel.PropertyChanged -= OnHandleRemoteOrganizerViewModel;
				}
			}
		}


		private void RegisterBrandedNavigationControllerChangedHandlers(bool register)
		{
			// Controller and group-list events are followed only when the branded menu is shown.
			// Registration and unregistration read the same setting, so they stay paired only
			// while it does not change between OnStart and OnStop.
			if ((Application as RenmevikExpressApplication).ApplicationConfiguration.ShowBrandedMenu)
			{
				if (m_brandedNavCtrlModel != null)
				{
					if (register)
					{
						m_brandedNavCtrlModel.PropertyChanged += OnHandleBrandedNavigationControllerChanged;
					}
					else
					{
						m_brandedNavCtrlModel.PropertyChanged -= OnHandleBrandedNavigationControllerChanged;
					}

					// The group-lister subscription depends on NavigationViewModel existing at
					// that moment.
					if (m_brandedNavCtrlModel.NavigationViewModel != null)
					{
						if (register)
						{
							m_brandedNavCtrlModel.NavigationViewModel.NavigationGroupListerViewModel.PropertyChanged += OnHandleNavigationGroupListChanged;
						}
						else
						{
							m_brandedNavCtrlModel.NavigationViewModel.NavigationGroupListerViewModel.PropertyChanged -= OnHandleNavigationGroupListChanged;
						}
					}
				}
			}
		}


		private void RegisterNavigationGroupListFragmentHandlers(bool register)
		{
			if (m_navGroupListFragment != null)
			{
				if (register)
				{
					m_navGroupListFragment.NavigationGroupClicked += HandleNavigationGroupClick;
				}
				else
				{
					m_navGroupListFragment.NavigationGroupClicked -= HandleNavigationGroupClick;
				}
			}
		}


		private void OnHandleBrandedNavigationControllerChanged(object sender, PropertyChangedEventArgs e)
		{
			// Property names are compared as literal strings, so they must match the names the
			// controller raises.
			if (e.PropertyName == "ChannelList")
			{
				// the whole content of the list of channels is refreshed
				NavigationHelpers.UpdateNavigationDrawerBrandedChannelListWithViewModel(this, Resource.Id.navtree_branded_channellist_view, (Application as RenmevikExpressApplication).ApplicationController.BrandedNavigationController as BrandedNavigationController);
			}
			else if (e.PropertyName == "CurrentChannelInfo")
			{
				// Update the action bar
				UpdateActionBarTitleWithCurrentItem();
			}
		}


		private void OnHandleNavigationGroupListChanged(object sender, PropertyChangedEventArgs e)
		{
			// A new group list refreshes the grid and the title, and a change in IsRetrievingData
			// toggles the progress bar.
			if (e.PropertyName == "NavigationGroupList")
			{
				// update UI with the new list of elements
				UpdateUIWithNavigationGroupList();
				// refresh the label with the number of collections per page
				UpdateActionBarTitleWithCurrentItem();
			}
			else if (e.PropertyName == "IsRetrievingData")
			{
				// possible download of the data
				UpdateUIWithWithLoadingIndicator();
			}
		}


		private void OnHandleRemoteOrganizerViewModel(object sender, PropertyChangedEventArgs e)
		{
			// Entering navigation mode records a page view, and entering browsing mode opens the
			// content activity.
			if (e.PropertyName == "OrganizerMode" && m_brandedNavCtrlModel != null)
			{
				if (m_brandedNavCtrlModel.OrganizerViewModel.IsOrganizerModeNavigation)
				{
					var app = Application as RenmevikExpressApplication;
					app.SendGoogleAnalyticsPageView(StatisticsTrackingEventPage.NavigationGroups.ToString());
				}

				if (m_brandedNavCtrlModel.OrganizerViewModel.IsOrganizerModeBrowsing)
				{
					// A content was selected by user, need to start the activity to browse the asset
					StartVideoBrowsingActivity();
				}
			}
		}


		private void UpdateUIWithNavigationGroupList()
		{
			if (m_navGroupListFragment != null && m_brandedNavCtrlModel != null)
			{
				// Passes the raw list; the fragment works out the displayed count, including
				// paging.
				m_navGroupListFragment.ChangeNavigationGroupList(m_brandedNavCtrlModel.NavigationViewModel.NavigationGroupListerViewModel.NavigationGroupList);
			}
		}


		private void UpdateUIWithWithLoadingIndicator()
		{
			if (m_navGroupListFragment != null && m_brandedNavCtrlModel != null)
			{
				// The fragment shows the bar while data is being retrieved and hides it otherwise.
				m_navGroupListFragment.ChangeNavigationGroupLoadingIndicator(m_brandedNavCtrlModel.NavigationViewModel.NavigationGroupListerViewModel.IsRetrievingData);
			}
		}


		private void HandleNavigationGroupClick(int index)
		{
			// Positions inside the loaded list navigate into that group. Positions at or past its
			// end appear when paging reports more items than are loaded (for example 20 loaded of
			// 50), and clicking one advances the page index instead.
			if( index < m_brandedNavCtrlModel.NavigationViewModel.NavigationGroupListerViewModel.NavigationGroupList.Count )
			{ 
				// Entries that are not NavigationGroupViewModel give null and are ignored.
				var navigationGroup = m_brandedNavCtrlModel.NavigationViewModel.NavigationGroupListerViewModel.NavigationGroupList[index] as ViewModel.Organizer.NavigationGroupViewModel;
				if (navigationGroup != null)
				{
					m_brandedNavCtrlModel.NavigateForward(navigationGroup);
				}
			}
			else if( m_brandedNavCtrlModel.NavigationViewModel.NavigationGroupListerViewModel.ShowPaging && m_brandedNavCtrlModel.NavigationViewModel.NavigationGroupListerViewModel.PagingViewModel != null)
			{
				m_brandedNavCtrlModel.NavigationViewModel.NavigationGroupListerViewModel.PagingViewModel.IncrementPageIndex();
			}
		}


		private void UpdateActionBarTitleWithCurrentItem()
		{
			// At the root, with a null or empty path, the title is the channel name; deeper down
			// it is the first keyword header. If neither is available, the title is left
			// unchanged.
			var navigationContext = m_brandedNavCtrlModel.NavigationViewModel.NavigationContext;
			if (navigationContext.NavigationPath == null || navigationContext.NavigationPath.Count == 0)
			{
				// use the channel name since we are at the root
				if (m_brandedNavCtrlModel != null && m_brandedNavCtrlModel.CurrentChannelInfo != null)
				{
					SupportActionBar.Title = m_brandedNavCtrlModel.CurrentChannelInfo.Name;
				}
			}
			else
			{
				// we are back where the user is logged in
				if (navigationContext.NavigationHeader.KeywordHeader.Count > 0)
				{
					SupportActionBar.Title = navigationContext.NavigationHeader.KeywordHeader[0];
				}
			}
		}


		private void StartVideoBrowsingActivity()
		{
			// The two application flags are set before StartActivity, so they are already in place
			// when the content activity starts.
			var intent = new Android.Content.Intent(this, typeof(RemoteContentActivity));
			(Application as RenmevikExpressApplication).RemoteContentActivityIsTaskRoot = false;
			(Application as RenmevikExpressApplication).RemoteContentActivityForNavigation = true;
			StartActivity(intent);
		}
	}
}
