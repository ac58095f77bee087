/*
 * Shows navigation groups in a grid with a group count header and a progress bar, and reports grid
 * clicks by position through NavigationGroupClicked. The hosting activity pushes data by calling
 * ChangeNavigationGroupList and ChangeNavigationGroupLoadingIndicator, and both do nothing while
 * the fragment has no view. Grid handlers are attached in OnStart and detached in OnStop. The grid
 * field is set in OnCreateView and disposed in OnDestroyView. A home menu item returns to the
 * navigation root, by restarting the root activity on small or normal screens or through the
 * branded controller otherwise.
 */
using System;
using System.Collections.Generic;

using Android.OS;
using AndroidX.Fragment.App;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Session;
using Renmevik.Common.Statistics;
using Renmevik.Application.EasyCaptureBase.Resources;

namespace Renmevik.Application.EasyCapture
{
	public class NavigationGroupListFragment : Fragment
	{
		/// <summary>
		/// Id given to the home item in OnCreateOptionsMenu and matched in OnOptionsItemSelected.
		/// </summary>
		const int HOME_MENU_ID = 40;
		/// <summary>
		/// Set in OnCreateView and nulled in OnDestroyView; ChangeNavigationGroupList relies on
		/// View being non-null to mean this is set.
		/// </summary>
		GridView m_gridview;


		public NavigationGroupListFragment()
		{
		}


		protected NavigationGroupListFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}


		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}


		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.navigationgrouplist_layout, null);

			// Needed to have the options delegated to the activity
			HasOptionsMenu = true;

			m_gridview = view.FindViewById<GridView>(Resource.Id.navgroup_gridview);

			// initialize the header to 0
			SetGroupCountInHeader(0);

			return view;
		}


		public override void OnStart()
		{
			base.OnStart();

			// Subscribing here and unsubscribing in OnStop keeps each handler attached once per
			// start.
			RegisterUIHandlers(true);

			// The page view is tracked only for small or normal screen layouts.
			if (MonoX.ScreenLayout.IsSmallOrNormal(Resources))
			{
				var app = Activity.Application as RenmevikExpressApplication;
				app.SendGoogleAnalyticsPageView(StatisticsTrackingEventPage.NavigationGroups.ToString());
			}
		}


		public override void OnStop()
		{
			base.OnStop();

			RegisterUIHandlers(false);
		}


		public override void OnDestroyView()
		{
			base.OnDestroyView();

			// Nulling after Dispose makes any later RegisterUIHandlers call skip the grid.
			if (m_gridview != null)
			{
				m_gridview.Dispose();
				m_gridview = null;
			}
		}


		public override void OnDestroy()
		{
			base.OnDestroy();
		}


		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);
			// Without an activity there is no context for building or tinting the menu, so the
			// menu is left as the base built it.
			if (Activity == null)
				return;

			var listMenus = new List<MenuBuilder.MenuDesc>();
			// The home item is always shown as an action, with its icon and the root label.
			listMenus.Add(new MenuBuilder.MenuDesc(HOME_MENU_ID, EasyCaptureStrings.IDS_NAVIGATION_TREE_ROOT, Resource.Drawable.ic_home_white_24dp, ShowAsAction.Always));
			MenuBuilder.Build(Activity.ApplicationContext, menu, listMenus);

			// Enables the home item and tints it with the white text colour.
			MenuBuilder.EnableAndGreyMenuItem(menu, HOME_MENU_ID, true, UIHelper.GetColor(Activity, Resource.Color.white_text));			
		}


		public override bool OnOptionsItemSelected(IMenuItem item)
		{			
			if (item.ItemId == HOME_MENU_ID)
			{
				// I want to reset the navigation tree, if not already at root
				if (MonoX.ScreenLayout.IsSmallOrNormal(Activity.Resources))
				{
					var intent = new Intent(Activity, typeof(NavigationTreeRootActivity));
					// NewTask together with ClearTask clears the current task, so the root
					// activity starts as the only activity in it.
					intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

					Activity.Finish();
					Activity.StartActivity(intent);
				}
				else
				{
					// On larger screens the root is reached in place: the branded controller
					// navigates to the root of the session's current navigation tree.
					var appViewModel = (Activity.Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel;
					var remoteNavCtrl = (Activity.Application as RenmevikExpressApplication).ApplicationController.BrandedNavigationController as BrandedNavigationController;
					var remotePresenterContext = appViewModel.RemotePresenterContext as Model.Session.ISessionContext;
					var homeNavTreeDef = remotePresenterContext.NavigationManager.CurrentNavigationTree;
					remoteNavCtrl.NavigateRoot(homeNavTreeDef);
				}

				return true;
			}


			// Items other than home fall through to the base handling.
			var defaultResult = base.OnOptionsItemSelected(item);
			return defaultResult;
		}


		/// <summary>
		/// Raised with the clicked grid position; the subscriber decides what that position means.
		/// </summary>
		public event Action<int> NavigationGroupClicked;


		/// <summary>
		/// The item count comes from paging when paging is shown, otherwise from the list. With
		/// paging, TotalItemCount 50 and 60 loaded items give 60, and 20 loaded items give 50.
		/// Without paging, a null list gives 0.
		/// </summary>
		public void ChangeNavigationGroupList(IList<INavigationGroupViewModel> newList)
		{
			if (View != null)
			{
				BrandedNavigationController remoteNavCtrl = null;
				if (Activity != null)
				{
					remoteNavCtrl = (Activity.Application as RenmevikExpressApplication).ApplicationController.BrandedNavigationController as BrandedNavigationController;
				}

				int actualItemCount = 0;
				// Paging counts are used only when every link of this chain exists and ShowPaging
				// is true.
				if (remoteNavCtrl != null && remoteNavCtrl.NavigationViewModel != null && remoteNavCtrl.NavigationViewModel.NavigationGroupListerViewModel != null && remoteNavCtrl.NavigationViewModel.NavigationGroupListerViewModel.ShowPaging && remoteNavCtrl.NavigationViewModel.NavigationGroupListerViewModel.PagingViewModel != null)
				{
					var pagingViewModel = remoteNavCtrl.NavigationViewModel.NavigationGroupListerViewModel.PagingViewModel;
					actualItemCount = (int)pagingViewModel.TotalItemCount;
					// the number of items in the current page can be more than the original model during download if more data was downloaded than the page size
					if (newList != null && newList.Count > actualItemCount)
					{
						actualItemCount = newList.Count;
					}
				}
				else if (newList != null)
				{
					actualItemCount = newList.Count;
				}

				// The adapter is created once and updated in place afterwards.
				if (m_gridview.Adapter == null)
				{
					// set the grid adapter for the first time
					m_gridview.Adapter = new NavigationGroupItemListAdapter(remoteNavCtrl, newList, actualItemCount);
				}
				else if (m_gridview.Adapter is NavigationGroupItemListAdapter adapter)
				{
					adapter.ChangeNavigationGroupViewModelList(newList, actualItemCount);
				}

				// overall number of elements in the group
				SetGroupCountInHeader(actualItemCount);
			}
		}


		public void ChangeNavigationGroupLoadingIndicator(bool isLoading)
		{
			if (View != null)
			{
				var progressBar = View.FindViewById<ProgressBar>(Resource.Id.navtree_progressbar);
				if (progressBar != null)
				{
					// Invisible hides the bar but keeps its space in the layout.
					progressBar.Visibility = isLoading ? ViewStates.Visible : ViewStates.Invisible;
				}
			}
		}


		private void RegisterUIHandlers(bool register)
		{
			if (m_gridview != null)
			{
				if (register)
				{
					m_gridview.ItemClick += OnGridViewItemClick;
					m_gridview.Recycler += OnGridViewRecycler;
				}
				else
				{
					m_gridview.ItemClick -= OnGridViewItemClick;
					m_gridview.Recycler -= OnGridViewRecycler;
				}
			}
		}


		private void OnGridViewItemClick(object sender, AdapterView.ItemClickEventArgs arg)
		{
			// Clicks arriving while the fragment is detached or has no subscriber are dropped.
			if (Activity != null && NavigationGroupClicked != null)
			{
				NavigationGroupClicked(arg.Position);
			}
		}


		/// <summary>
		/// When the grid recycles a row, the row's bitmap is recycled and its image cleared before
		/// the row is reused. The using blocks dispose only the managed wrappers.
		/// </summary>
		private void OnGridViewRecycler(object o, AbsListView.RecyclerEventArgs a)
		{
			using (var imageview = a.View.FindViewById(Resource.Id.image) as ImageView)
			{
				if (imageview != null)
				{
					using (var previewImageBitmapDrawable = imageview.Drawable as BitmapDrawable)
					{
						if (previewImageBitmapDrawable != null && previewImageBitmapDrawable.Bitmap != null)
						{
							previewImageBitmapDrawable.Bitmap.Recycle();
							previewImageBitmapDrawable.Bitmap.Dispose();
						}
					}

					// Clearing the image stops the view from drawing the bitmap that was just
					// recycled.
					imageview.SetImageBitmap(null);
				}
			}
		}


		private void SetGroupCountInHeader(int groupCount)
		{
			// aggregated count for all groups
			if (View != null)
			{
				var tvCount = View.FindViewById<TextView>(Resource.Id.navtree_groupcount);
				if (tvCount != null)
				{
					// Only counts above 1 use the plural text, so 0 and 1 use the single-group
					// format; for example 3 gives the plural text.
					tvCount.Text = (groupCount > 1) ? EasyCaptureStrings.IDS_X_GROUPSFormat(groupCount) : EasyCaptureStrings.IDS_1_GROUPFormat(groupCount);
				}
			}
		}
	}
}
