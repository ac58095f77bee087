/*
 * Adapts a list of navigation-group view models to grid rows and adds one extra paging row
 * whenever fewer groups are loaded than the total count. Count decides how many rows exist, and
 * GetView decides whether a row shows a group or the paging placeholder before handing off to
 * NavigationGroupItemView. ChangeNavigationGroupViewModelList replaces both the list and the total
 * together, so the two always describe the same data set.
 */
using System.Collections.Generic;
using Renmevik.ViewModel.Organizer;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// A BaseAdapter which adapts Navigation Group Item View Model to the Navigation Group Item View.
	/// </summary>
	public class NavigationGroupItemListAdapter : Android.Widget.BaseAdapter<INavigationGroupViewModel>
	{
		/// <summary>
		/// The loaded groups. This can be null, in which case Count is 0 and the indexer returns
		/// null.
		/// </summary>
		private IList<INavigationGroupViewModel> m_navGroupViewModelList;

		/// <summary>
		/// The total number of groups available. It is compared with the loaded count to decide
		/// whether a paging row is appended.
		/// </summary>
		private int m_totalGroupCount;

		private BrandedNavigationController m_brandedNavCtrlModel;

		public NavigationGroupItemListAdapter (BrandedNavigationController refToViewModel, IList<INavigationGroupViewModel> navGroupList, int totalGroupCount)
		{
			m_brandedNavCtrlModel = refToViewModel;
			m_navGroupViewModelList = navGroupList;
			m_totalGroupCount = totalGroupCount;
		}

        public void ChangeNavigationGroupViewModelList(IList<INavigationGroupViewModel> newList, int totalGroupCount)
		{
			m_navGroupViewModelList = newList;
			m_totalGroupCount = totalGroupCount;

			// Makes the bound view re-query Count and GetView with the new list and total.
			this.NotifyDataSetChanged();
		}


        public override INavigationGroupViewModel this[int position] {
			get {
				// Out-of-range positions return null instead of throwing, which covers the paging
				// row at index Count.
				if ((m_navGroupViewModelList == null)
					|| (position >= m_navGroupViewModelList.Count))
					return null;
				else
					return m_navGroupViewModelList[position];
			}
		}

		public override long GetItemId (int position)
		{
			// Every row reports the same id, 0.
			return 0;
		}
			
		public override Android.Views.View GetView (int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
		{
			if ((m_navGroupViewModelList == null)||(position > m_navGroupViewModelList.Count)) {
				return null;
			}

			INavigationGroupViewModel navigationGroupVM = null;
			// For example, with 20 groups loaded out of 50, Count is 21 and position 20 is the
			// paging row. That row gets no view model.
			var specialForPaging = (m_navGroupViewModelList.Count != m_totalGroupCount) && (position == m_navGroupViewModelList.Count);

			if ((specialForPaging == false) && (position < m_navGroupViewModelList.Count)) {
				navigationGroupVM = m_navGroupViewModelList [position];
			}

            // Position 0 is flagged as the special first row, which gets a two-line label and a
            // visible top label.
            return NavigationGroupItemView.CreateViewFromViewModelItem(m_brandedNavCtrlModel, navigationGroupVM, parent, convertView, (position==0), specialForPaging);
		}

		public override int Count {
			get {
				if (m_navGroupViewModelList == null)
					return 0;
				
				// With 20 of 50 loaded this returns 21, leaving room for the paging row. When
				// everything is loaded it returns the total.
				if (m_navGroupViewModelList.Count != m_totalGroupCount) {
					return m_navGroupViewModelList.Count + 1;
				} else {
					return m_totalGroupCount;
				}
			}

		}
	}
}
