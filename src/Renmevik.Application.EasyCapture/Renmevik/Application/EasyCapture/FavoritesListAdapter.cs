/*
 * Feeds a list of presenter items into a list view. Each row's view model is the item's Extension
 * cast to IPresenterItemViewModel, and building each row is delegated to FavoritesItemView.
 * ChangeDocItemViewModelList replaces the whole list and asks the list view to redraw. A null list
 * reports zero rows.
 */
using System.Collections.Generic;
using Android.Widget;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Android.Util;
using Android.Views;
using AndroidX.Core.Content;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Favorites/Sport session list adapter.
	/// </summary>
    public class FavoritesListAdapter : BaseAdapter<IPresenterItemViewModel>
	{
		/// <summary>
		/// Holds the caller's list reference as passed, and may be null.
		/// </summary>
		IList<IPresenterItem> m_docItemViewModelList;
		
		public FavoritesListAdapter(IList<IPresenterItem> docList)
		{
			m_docItemViewModelList = docList;
		}
		
		public void ChangeDocItemViewModelList(IList<IPresenterItem> newList)
		{
			m_docItemViewModelList = newList;
			NotifyDataSetChanged();
		}

		public override IPresenterItemViewModel this[int index] 
		{
			get
			{
				// A null list or an index at or past Count returns null instead of throwing.
				if(m_docItemViewModelList == null || index >= m_docItemViewModelList.Count)
				{
					// To throw or not throw, that is the question
					return null;
				}
				
				IPresenterItem doc = m_docItemViewModelList[index];
				if(doc != null && doc.Extension != null)
				{
					return doc.Extension as IPresenterItemViewModel;
				}
				return null;
			}
		}

		/// <summary>
		/// Every row reports id 0.
		/// </summary>
		public override long GetItemId(int position)
		{
			return 0;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// This gets called a lot, so please keep code in here to a minimum and optimized
    		IPresenterItemViewModel optInstanceOfFolderThumb = null;
			// Indexed without a null check. The list view only requests positions below Count, and
			// Count is 0 when the list is null.
			IPresenterItem doc = m_docItemViewModelList[position];
			if(doc != null && doc.Extension != null)
			{
				optInstanceOfFolderThumb = doc.Extension as IPresenterItemViewModel;
			}
			
			return FavoritesItemView.CreateViewFromViewModelItem(optInstanceOfFolderThumb, parent, convertView);
		}

		public override int Count
		{
			get
			{
				if(m_docItemViewModelList == null)
				{
					return 0;
				}
				return m_docItemViewModelList.Count;
			}
		}
	}
}
