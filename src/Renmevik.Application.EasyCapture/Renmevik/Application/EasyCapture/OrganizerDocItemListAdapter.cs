/*
 * Feeds a list view from a list of IPresenterItem, exposing each item's Extension as an
 * IPresenterItemViewModel and building each row through
 * OrganizerDocItemView.CreateViewFromViewModelItem. ChangeOrganizerDocItemViewModelList swaps the
 * whole list and tells the view to reload. A null list behaves as an empty one. The view holder
 * class at the end holds the widgets of one row.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using System.Collections.Generic;
using Renmevik.ViewModel.Presenter;
using Renmevik.Model.Presenter;
using Renmevik.Common;

namespace Renmevik.Application.EasyCapture
{
    public class OrganizerDocItemListAdapter : BaseAdapter<IPresenterItemViewModel>
    {
        private IList<IPresenterItem> m_docItemViewModelList;



        public OrganizerDocItemListAdapter(IList<IPresenterItem> docList)
        {
            m_docItemViewModelList = docList;
        }

        /// <summary>
        /// Keeps a reference to the given list instead of a copy, then calls NotifyDataSetChanged
        /// so the list view asks again for Count and its rows.
        /// </summary>
        public void ChangeOrganizerDocItemViewModelList(IList<IPresenterItem> newList)
        {
            m_docItemViewModelList = newList;
            this.NotifyDataSetChanged();
        }

        // Override indexer
        public override IPresenterItemViewModel this[int index]
        {
            get
            {
                // Returns null when the list is null, when the index is past the end, or when the
                // item or its Extension is null or is not an IPresenterItemViewModel.
                if (m_docItemViewModelList != null && index < m_docItemViewModelList.Count)
                {
                    var item = m_docItemViewModelList[index];
                    if (item != null && item.Extension != null)
                    {                   
                        return item.Extension as IPresenterItemViewModel;
                    }
                }
                return null;
            }
        }

        public override long GetItemId(int position)
        {
            if (m_docItemViewModelList != null)
            {
                int index = position;
                int count = m_docItemViewModelList.Count;
            }
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            IPresenterItemViewModel itemViewModel = null ;
            // Positions past the end of the list yield no view; a null or mismatched Extension
            // still reaches the row factory as a null view model.
            if (m_docItemViewModelList == null || position >= m_docItemViewModelList.Count)
            {
                return null;
            }
            var item = m_docItemViewModelList[position];
            if (item != null && item.Extension != null)
            {
                itemViewModel = item.Extension as IPresenterItemViewModel;
            }
            return OrganizerDocItemView.CreateViewFromViewModelItem(itemViewModel, parent, convertView);
        }
        
        public override int Count
        {
            get
            {
                // Reports 0 while no list is set, so the list view requests no rows.
                return m_docItemViewModelList != null ? m_docItemViewModelList.Count : 0;
            }
        }
    }
    /// <summary>
    /// Deriving from Java.Lang.Object lets an instance be handed to Java APIs that take a Java
    /// object, such as a view's tag. Its properties refer to the text, image, overlay and progress
    /// widgets of one document row.
    /// </summary>
    public class OrganizerDocItemViewHolder : Java.Lang.Object
    {
        public OrganizerDocItemViewHolder()
        {
        }

        protected OrganizerDocItemViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Android.Widget.TextView Name { get; set; }
        public Android.Widget.TextView CreatedDate { get; set; }
        public Android.Widget.TextView OverallVideoDuration { get; set; }
        public Android.Views.View SelectionOverlay { get; set; }
        public Android.Widget.ImageView SelectionMark { get; set; }
        public Android.Widget.ImageView StatusMark { get; set; }
        public Android.Widget.TextView ProgressSynchro { get; set; }
        public Android.Widget.ProgressBar SpinningSynchro { get; set; }
        public Android.Widget.ImageView SelectionBorder { get; set; }
    }
}
