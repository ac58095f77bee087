/*
 * A list adapter over loaded presenter items that may hold fewer items than the server's total.
 * When it does, it adds one trailing placeholder row. For example, 20 items loaded of 50 gives
 * Count 21, and position 20 is the placeholder. Each row's view comes from
 * RemoteContentDocItemView, which gets the item's view model, or null for the placeholder.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Renmevik.ViewModel.Presenter;
using Android.Views;
using Renmevik.Model.Presenter;

namespace Renmevik.Application.EasyCapture
{
	public class RemoteContentDocItemListAdapter : BaseAdapter<IPresenterItemViewModel>
	{
		IList<IPresenterItem> m_docItemViewModelList = null;
		int m_totalDocCount = 0;
        /// <summary>
        /// Set from outside through SetInActionMode; it changes only which rows IsEnabled allows.
        /// </summary>
        bool m_inActionMode = false;
        

		public RemoteContentDocItemListAdapter (IList<IPresenterItem> docList, int totalDocCount)
		{
			m_docItemViewModelList = docList;
			m_totalDocCount = totalDocCount;
		}

		/// <summary>
		/// Replacing the list and then notifying makes the list view query Count and GetView again.
		/// </summary>
		public void ChangeDocItemViewModelList (IList<IPresenterItem> newList, int totalDocCount)
		{
			m_docItemViewModelList = newList;
			m_totalDocCount = totalDocCount;

			NotifyDataSetChanged ();
		}
		
		/// <summary>
		/// True only for the one row after the last loaded item, and only while loading is
		/// incomplete.
		/// </summary>
		public bool PositionIsFake (int position)
		{
			return  (m_docItemViewModelList.Count != m_totalDocCount /*If we do not have all items loaded yet*/ && 
			         position == m_docItemViewModelList.Count); /*position out of actual item range*/
		}

        public void SetInActionMode(bool isIn)
        {
            m_inActionMode = isIn;
        }

        #region IList implementation

        public override IPresenterItemViewModel this[int index] {
			get {
				// An index past the loaded items, such as the placeholder's, gives null instead of
				// throwing.
				if (m_docItemViewModelList == null || m_docItemViewModelList.Count <= index)
					return null;
				var item =  m_docItemViewModelList [index];
				if (item != null && item.Extension != null)
				{
					// An item whose Extension is not an IPresenterItemViewModel also yields null.
					return item.Extension as IPresenterItemViewModel;
				}

				return null;
			}
		}

		#endregion

		#region BaseAdapter implementation

		public override long GetItemId (int position)
		{
			// Every row reports id 0.
			return 0;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			IPresenterItemViewModel viewModel = null;
			var positionIsFake = PositionIsFake (position);
			if (!positionIsFake)
			{
				var item = m_docItemViewModelList [position];
				if (item != null && item.Extension != null)
				{
					viewModel = item.Extension as IPresenterItemViewModel;
				}
			}

			return RemoteContentDocItemView.CreateViewFromViewModelItem (viewModel, parent, convertView, positionIsFake);
		}

		public override int Count {
			get {
				if (m_docItemViewModelList == null)
					return 0;
				else
				{
					if (m_docItemViewModelList.Count != m_totalDocCount)
					{
						return m_docItemViewModelList.Count + 1;
					}
					else
					{
						return m_totalDocCount;
					}
				}
			}
		}

		public override bool AreAllItemsEnabled ()
		{
			// False while the placeholder is shown, which tells the list view to ask IsEnabled per
			// row.
			return m_docItemViewModelList.Count == m_totalDocCount;
		}

        public override bool IsEnabled(int position)
        {
            // Outside action mode every row is enabled. Inside it, only loaded rows are, so the
            // placeholder cannot be selected.
            return (!m_inActionMode) || (position >= 0 && position < m_docItemViewModelList.Count);
        }

		#endregion
	}
}
