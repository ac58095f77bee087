/*
 * Shows navigation tree roots in a list view and raises ItemClicked with the clicked row's
 * position. Its owner passes data by calling ChangeNavigationRootList, which creates the adapter
 * the first time and updates it afterwards. That call does nothing before the view exists. The
 * click handler is attached in OnStart and detached in OnStop, and the list view is disposed in
 * OnDestroyView.
 */
using Android.OS;
using AndroidX.Fragment.App;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System;
using Renmevik.ViewModel.Organizer;

namespace Renmevik.Application.EasyCapture
{
	public class NavigationTreeRootListFragment : Fragment
	{
		/// <summary>
		/// Set in OnCreateView and nulled in OnDestroyView; every use checks it for null.
		/// </summary>
		ListView m_navTreeRootListView;


		public NavigationTreeRootListFragment()
		{
		}


		protected NavigationTreeRootListFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}


		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}


		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.navigationtreerootlist_layout, null);

			// If the found view is not a ListView, the cast gives null, and handlers and updates
			// are then skipped.
			m_navTreeRootListView = view.FindViewById(Resource.Id.navtreeroot_list_view) as ListView;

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
		}


		public override void OnDestroyView()
		{
			base.OnDestroyView();

			if (m_navTreeRootListView != null)
			{
				// Nulling after Dispose makes a late RegisterUIHandlers or
				// ChangeNavigationRootList call skip the list.
				m_navTreeRootListView.Dispose();
				m_navTreeRootListView = null;
			}
		}


		public override void OnDestroy()
		{
			base.OnDestroy();
		}


		/// <summary>
		/// Raised with the row position, which matches the index in the list passed to
		/// ChangeNavigationRootList.
		/// </summary>
		public event Action<int> ItemClicked;


		public void ChangeNavigationRootList(IList<NavigationTreeDefinitionViewModel> newList)
		{
			if (View != null)
			{
				if (m_navTreeRootListView != null)
				{
					if (m_navTreeRootListView.Adapter == null)
					{
						// The first call creates the adapter from the list, and later calls refill
						// that same adapter.
						m_navTreeRootListView.Adapter = new NavigationTreeRootListAdapter(newList);
					}
					else if (m_navTreeRootListView.Adapter is NavigationTreeRootListAdapter adapter)
					{
						adapter.ChangeNavigationTreeRootList(newList);
					}
				}
			}
		}


		private void RegisterUIHandlers(bool register)
		{
			if (m_navTreeRootListView != null)
			{
				if (register)
				{
					m_navTreeRootListView.ItemClick += OnListViewItemClick;
				}
				else
				{
					m_navTreeRootListView.ItemClick -= OnListViewItemClick;
				}
			}
		}


		private void OnListViewItemClick(object sender, AdapterView.ItemClickEventArgs arg)
		{
			// With no subscriber, the click is ignored.
			this.ItemClicked?.Invoke(arg.Position);
		}
	}
}
