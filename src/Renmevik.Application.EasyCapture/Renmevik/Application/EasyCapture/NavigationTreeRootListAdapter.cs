/*
 * Turns navigation tree definitions into a list of their labels and shows one text row per label
 * in a list view. Labels are copied at construction and again by ChangeNavigationTreeRootList,
 * which then tells the list to redraw. Rows are inflated only when no convertView is offered, and
 * otherwise reused.
 */
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Renmevik.ViewModel.Organizer;

namespace Renmevik.Application.EasyCapture
{
	public class NavigationTreeRootListAdapter : BaseAdapter<string>
	{
		List<string> m_navTreeRootList;

	
		public NavigationTreeRootListAdapter(IList<NavigationTreeDefinitionViewModel> navTreeRootList)
		{
			if (m_navTreeRootList == null)
			{
				m_navTreeRootList = new List<string>();
			}

			// A null or empty input leaves an empty list, so Count is 0.
			if (navTreeRootList == null || navTreeRootList.Count == 0)
				return;

			foreach(var treeRoot in navTreeRootList)
			{
				m_navTreeRootList.Add(treeRoot.Label);
			}
		}


		protected NavigationTreeRootListAdapter(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public void ChangeNavigationTreeRootList(IList<NavigationTreeDefinitionViewModel> navTreeRootList)
		{
			if (m_navTreeRootList == null)
			{
				m_navTreeRootList = new List<string>();
			}

			// A null new list keeps the old labels; an empty new list empties the list.
			if (navTreeRootList != null)
			{
				m_navTreeRootList.Clear();
				foreach (var treeRoot in navTreeRootList)
				{
					m_navTreeRootList.Add(treeRoot.Label);
				}
			}

			// Notifies even when a null list left the labels unchanged.
			NotifyDataSetChanged();
		}

		public override string this[int index]
		{
			get
			{
				// An index at or past the end yields null instead of throwing.
				if (m_navTreeRootList == null || index >= m_navTreeRootList.Count)
					return null;

				return m_navTreeRootList[index];
			}
		}


		public override long GetItemId(int position)
		{
			// Every item reports id 0, so ids cannot tell rows apart.
			return 0;
		}


		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			if (m_navTreeRootList == null || position >= m_navTreeRootList.Count)
				return null;

			var view = convertView;
			if (view == null) // otherwise, create a new item layout
				view = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.navigationtreerootlist_row, null);

			// Disposing here releases only the managed wrapper of the TextView; the view stays in
			// the row.
			using (var textView = view.FindViewById(Resource.Id.navtreeroot_list_row_view) as TextView)
			{
				// update the item view
				if (textView != null)
				{
					textView.Text = m_navTreeRootList[position];
				}
			}

			return view;
		}


		/// <summary>
		/// Reports 0 when the list is missing, so the view shows no rows.
		/// </summary>
		public override int Count
		{
			get
			{
				if (m_navTreeRootList == null)
				{
					return 0;
				}

				return m_navTreeRootList.Count;
			}
		}
	}
}
