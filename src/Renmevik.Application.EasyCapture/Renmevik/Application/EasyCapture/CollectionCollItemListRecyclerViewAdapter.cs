/*
 * Feeds a RecyclerView with collection rows: an optional local collection always comes first,
 * followed by the presenter collection list. Each row shows an icon, a name and a video count. A
 * trailing ellipsis button appears only for synchronized collections, and a separator is drawn on
 * every row except the last. View holders report taps by adapter position through the two
 * callbacks passed in OnCreateViewHolder, and the adapter re-raises them as ItemClick and
 * EllipsisClick. Positions in those events include the local row's offset, so listeners must map
 * them back the same way GetPresenterItemCollectionFromPosition does.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Model.Presenter;
using System;
using System.Collections.Generic;

namespace Renmevik.Application.EasyCapture
{
    class CollectionCollItemListRecyclerViewAdapter : RecyclerView.Adapter
    {
        private IList<IPresenterItemCollection> m_collectionViewModelList;
        private IPresenterItemCollection m_localCollection;

        public event EventHandler<int> ItemClick;
        public event EventHandler<int> EllipsisClick;

        public CollectionCollItemListRecyclerViewAdapter(IList<IPresenterItemCollection> collList, IPresenterItemCollection localCollection)
        {
            m_collectionViewModelList = collList;
            m_localCollection = localCollection;
        }

        /// <summary>
        /// Both the list and the local collection are replaced together, then a full refresh runs,
        /// since row positions shift when the local entry appears or disappears.
        /// </summary>
        public void UpdateViewModelList(IList<IPresenterItemCollection> newList, IPresenterItemCollection localCollection)
        {
            m_collectionViewModelList = newList;
            m_localCollection = localCollection;
            NotifyDataSetChanged();
        }

        /// <summary>
        /// For example, three cloud collections plus a local one give 4 rows; with no local
        /// collection the count is just the list count.
        /// </summary>
        public override int ItemCount => (m_collectionViewModelList == null ? 0 : m_collectionViewModelList.Count) + (m_localCollection == null ? 0 : 1);

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            CollectionCollItemViewHolder outHolder = holder as CollectionCollItemViewHolder;
            var pi = GetPresenterItemCollectionFromPosition(position);
            outHolder.PICollection = pi;
            // Synchronized collections get one drawable and unsynchronized ones another; the same
            // flag decides ellipsis visibility below.
            outHolder.CollectionIcon.SetImageResource(pi.IsSynchronized ? Resource.Drawable.ic_currency_productlist_24 : Resource.Drawable.bluefullfile);
            outHolder.CollectionName.Text = (pi.Name ?? "");
            var count = pi.GetChildCount();
            // Any count above 1 uses the plural format; 0 and 1 both use the singular format.
            outHolder.VideosCount.Text = count > 1 ? EasyCaptureStrings.IDS_X_VIDEOSFormat(count) : EasyCaptureStrings.IDS_1_VIDEOFormat(count);
            outHolder.Ellipsis.Visibility = pi.IsSynchronized ? ViewStates.Visible : ViewStates.Invisible;
            // The last row hides its separator but keeps its space (Invisible, not Gone).
            outHolder.Separator.Visibility = position != ItemCount - 1 ? ViewStates.Visible : ViewStates.Invisible;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The holder receives these callbacks so its click handlers can report
            // BindingAdapterPosition back through this adapter's events.
            return new CollectionCollItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.collectioncollitemlistitemview, parent, false), OnItemClicked, OnEllipsisClicked);
        }

        private IPresenterItemCollection GetPresenterItemCollectionFromPosition(int position)
        {
            if (position < 0 || position > ItemCount)
                return null;

            // With a local collection present, position 0 is the local row and the list is read at
            // position minus one; for example, position 2 reads list index 1. Without it, position
            // 2 reads list index 2.
            if (position == 0 && m_localCollection != null)
                return m_localCollection;

            return m_collectionViewModelList[position - (m_localCollection == null ? 0 : 1)];
        }

        private void OnItemClicked(int position)
        {
            ItemClick?.Invoke(this, position);
        }

        private void OnEllipsisClicked(int position)
        {
            EllipsisClick?.Invoke(this, position);
        }
    }
}
