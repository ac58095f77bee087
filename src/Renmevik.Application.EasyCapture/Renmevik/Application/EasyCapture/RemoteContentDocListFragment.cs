/*
 * Shows the remote organizer's documents in a grid with pull-to-refresh and a loading panel, and
 * passes user actions to the hosting activity through the ItemClicked and RefreshData events. The
 * activity pushes each new list through UpdateRemoteOrganizerViewModelDocListChanged, which
 * creates or updates the adapter, points the property-change collector at the list and sets the
 * count header. Per-item changes come back from the collector with the item's index and refresh
 * only that row, and only if it is on screen. Grid and refresh listeners are attached in OnStart
 * and detached in OnStop.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Presenter;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Grid of the remote organizer's documents. The list comes from the browsing lister; while not
	/// every item is loaded, the adapter adds a placeholder row whose click asks the activity for the
	/// next page.
	/// </summary>
	public class RemoteContentDocListFragment : Fragment, SwipeRefreshLayout.IOnRefreshListener
	{
		/// <summary>
		/// Created in OnCreate and kept until OnDestroy; its sources are cleared in OnStop and set
		/// again only by the next list update.
		/// </summary>
		private PropertyChangedEventGatherDispatcher m_modelEventCollector;
		private GridView m_gridview;
		private SwipeRefreshLayout m_swipeRefreshLayout;
		private View m_loadingAnimation;

		/// <summary>
		/// Raised with the clicked grid position, and only while the fragment is attached to an
		/// activity.
		/// </summary>
		public event Action<int> ItemClicked;
		/// <summary>
		/// Raised by a pull-to-refresh gesture.
		/// </summary>
		public event Action RefreshData;

		public RemoteContentDocListFragment()
		{
		}

		protected RemoteContentDocListFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			m_modelEventCollector = new PropertyChangedEventGatherDispatcher();
			m_modelEventCollector.PropertyChanged += OnGatheredDocListPropertyChanged;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.fragment_item_grid, null);

			// The header shows a zero count until the first list update.
			SetDocCountInHeader(view, 0);
			m_gridview = view.FindViewById<GridView>(Resource.Id.gridView);
			m_swipeRefreshLayout = view.FindViewById(Resource.Id.remote_item_swipelayout) as SwipeRefreshLayout;
			m_loadingAnimation = view.FindViewById(Resource.Id.loadingPanel);
			return view;
		}

		public override void OnStart()
		{
			base.OnStart();
			RegisterUIHandlers(true);
		}

		public override void OnStop()
		{
			base.OnStop();
			RegisterUIHandlers(false);
			// While stopped, item changes no longer reach the rows. OnStart does not restore the
			// sources, so per-row updates resume only after the activity pushes the list again.
			m_modelEventCollector.SetEventSources(null, -1);
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();
			// Views are disposed and nulled, so later calls find null and skip their work.
			if (m_gridview != null)
			{
				m_gridview.Dispose();
				m_gridview = null;
			}
			if (m_swipeRefreshLayout != null)
			{
				m_swipeRefreshLayout.Dispose();
				m_swipeRefreshLayout = null;
			}
			if (m_loadingAnimation != null)
			{
				m_loadingAnimation.Dispose();
				m_loadingAnimation = null;
			}
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			m_modelEventCollector.PropertyChanged -= OnGatheredDocListPropertyChanged;
		}

		/// <summary>
		/// Shows the remote organizer's current list; a null list is shown while the organizer is
		/// inactive.
		/// </summary>
		public void UpdateRemoteOrganizerViewModelDocListChanged(IRemoteOrganizerViewModel remoteOrganizerViewModel)
		{
			// The list always comes from the browsing lister of the given organizer.
			IPresenterItemListerViewModel lister = remoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel;
			// An inactive organizer shows a null list with a count of 0. For example, with 25 of
			// 100 items loaded, the adapter gets the 25 items and a total of 100, and the header
			// shows 100.
			IList<IPresenterItem> newList = remoteOrganizerViewModel.IsActive ? lister.PresenterItemList : null;
			int totalDocCount = newList == null ? 0 : (int)lister.TotalItemCount;

			if (m_loadingAnimation != null)
				m_loadingAnimation.Visibility = lister.IsRefreshing ? ViewStates.Visible : ViewStates.Invisible;
			// Before OnCreateView or after OnDestroyView there is no grid, so only the loading
			// panel is updated.
			if (View == null)
				return;

			// The adapter is created on the first call, and later calls hand it the new list and
			// total.
			var adapter = m_gridview.Adapter as RemoteContentDocItemListAdapter;
			if (adapter == null)
			{
				m_gridview.Adapter = new RemoteContentDocItemListAdapter(newList, totalDocCount);
			}
			else
			{
				adapter.ChangeDocItemViewModelList(newList, totalDocCount);
			}

			// A null list is registered with a count of 0.
			m_modelEventCollector.SetEventSources(newList, newList == null ? 0 : newList.Count);
			SetDocCountInHeader(View, totalDocCount);
		}

		public void MarkCurrentItem(int position, bool visible)
		{
			// Rows that are off screen are skipped and keep no marker state here.
			var itemView = GetViewByPosition(position);
			if (itemView != null)
			{
				var itemCurrentImage = itemView.FindViewById<ImageView>(Resource.Id.itemImage_current);
				if (itemCurrentImage != null)
				{
					itemCurrentImage.Visibility = visible ? ViewStates.Visible : ViewStates.Invisible;
				}
			}
		}

		public void DisplayRefreshAnimation()
		{
			if (m_loadingAnimation != null)
				m_loadingAnimation.Visibility = ViewStates.Visible;
		}

		/// <summary>
		/// Pulling the list down asks the activity to refresh it; the layout's own spinner stops at
		/// once, as progress shows in the loading panel.
		/// </summary>
		public void OnRefresh()
		{
			if (m_swipeRefreshLayout != null)
				m_swipeRefreshLayout.Refreshing = false;
			if (RefreshData != null)
				RefreshData();
		}

		static void SetDocCountInHeader(View view, int docCount)
		{
			if (view != null)
			{
				var docCountText = view.FindViewById<TextView>(Resource.Id.itemCountInCategory);
				if (docCountText != null)
				{
					// Only counts above 1 use the plural format, so 0 and 1 both use the singular
					// one; 2 gives the plural.
					docCountText.Text = (docCount > 1) ?
						EasyCaptureStrings.IDS_X_VIDEOSFormat(docCount) :
						EasyCaptureStrings.IDS_1_VIDEOFormat(docCount);
				}
			}
		}

		/// <summary>
		/// Returns the on-screen row view for an adapter position, or null when it is scrolled out
		/// of sight (the grid keeps children for visible rows only).
		/// </summary>
		View GetViewByPosition(int position)
		{
			if (View == null || m_gridview == null)
				return null;
			// Example: with positions 10 to 21 visible, position 15 maps to child 5 and position 9
			// gives null.
			if (position < m_gridview.FirstVisiblePosition || position > m_gridview.LastVisiblePosition)
				return null;
			return m_gridview.GetChildAt(position - m_gridview.FirstVisiblePosition);
		}

		private void RegisterUIHandlers(bool register)
		{
			if (m_gridview != null)
			{
				if (register)
					m_gridview.ItemClick += OnGridViewItemClick;
				else
					m_gridview.ItemClick -= OnGridViewItemClick;
			}
			if (m_swipeRefreshLayout != null)
			{
				// The fragment itself is the refresh listener while started; null removes it.
				m_swipeRefreshLayout.SetOnRefreshListener(register ? this : null);
			}
		}

		private void OnGatheredDocListPropertyChanged(object sender, int index, string propertyName)
		{
			// The collector's list index is used directly as the grid position.
			var itemView = GetViewByPosition(index);
			var viewModel = sender as IPresenterItemViewModel;
			if (itemView != null && viewModel != null)
			{
				RemoteContentDocItemView.UpdateViewWithViewModelData(itemView, viewModel, propertyName);
			}
		}

		private void OnGridViewItemClick(object o, AdapterView.ItemClickEventArgs a)
		{
			// A click is dropped when the fragment is detached or nobody listens.
			if (Activity != null && ItemClicked != null)
			{
				ItemClicked(a.Position);
			}
		}
	}
}
