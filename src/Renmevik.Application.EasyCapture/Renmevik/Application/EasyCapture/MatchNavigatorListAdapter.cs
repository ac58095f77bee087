/*
 * Adapts a list of presenter items to navigator rows. GetItemViewType and GetView both pick the
 * row class from the item's type: document items get match rows, sections get scene rows and
 * sectors get segment rows; anything else throws. GetView reuses the recycled row, then sets its
 * index, the shared audio view model, the item and the editable flag, in that order.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Content.Res;
using Java.Lang;
using System.Collections.Generic;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Tagger;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Navigator list adapter for three row types: document, section and sector items.
    /// </summary>
    public class MatchNavigatorListAdapter : BaseAdapter
    {
        public MatchNavigatorListAdapter()
        {
        }

        /// <summary>
        /// Copied to each row as GetView binds it. Rows already on screen keep the old value until
        /// they are bound again.
        /// </summary>
        public bool IsEditable
        {
            get { return m_isEditable; }
            set { m_isEditable = value; }
        }

        /// <summary>
        /// The setter stores the list as given and does not notify the list view.
        /// </summary>
        public List<IPresenterItem> PresenterItemList
        {
            get { return m_presenterItemList; }
            set { m_presenterItemList = value; }
        }

        /// <summary>
        /// Shared by all rows. Each row holds it only weakly, while this field is a strong
        /// reference.
        /// </summary>
        public IAudioAnnotationPlayerAndRecorderViewModel AudioAnnotationPlayerAndRecorderViewModel
        {
            get { return m_audioAnnotationPlayerAndRecorderViewModel; }
            set { m_audioAnnotationPlayerAndRecorderViewModel = value; }
        }

        /// <summary>
        /// Out-of-range positions and a null list give null, which GetItemViewType and GetView turn
        /// into exceptions.
        /// </summary>
        private IPresenterItem GetPresenterItem(int position)
        {
            if (m_presenterItemList == null || position < 0 || position >= m_presenterItemList.Count)
            {
                return null;
            }
            return m_presenterItemList[position];
        }

        public override int Count
        {
            get
            {
                if (m_presenterItemList == null)
                {
                    return 0;
                }
                return m_presenterItemList.Count;
            }
        }

        /// <summary>
        /// Returns the position wrapped as a Java Integer, not the presenter item.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return new Java.Lang.Integer(position);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int ViewTypeCount
        {
            get
            {
                // Must match the number of distinct values GetItemViewType returns, 0 to 2, so
                // each recycled view keeps to its own subclass.
                return 3;
            }
        }

        /// <summary>
        /// Must agree with the branches in GetView, so the recycled view passed there is of the
        /// class chosen for pi.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            IPresenterItem pi = GetPresenterItem(position);
            if (pi is IPresenterItemDocument)
            {
                return 0;
            }
            else if (pi is IPresenterItemSection)
            {
                return 1;
            }
            else if (pi is IPresenterItemSector)
            {
                return 2;
            }
            // A null item or any other item type throws an exception, as it does in GetView.
            throw new NotImplementedException();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The cast relies on the view type: a recycled view always comes from the same type as
            // pi, so it is not replaced.
            MatchNavigatorItemViewBase view = (MatchNavigatorItemViewBase)convertView;

            IPresenterItem pi = GetPresenterItem(position);

            if (pi is IPresenterItemDocument)
            {
                if (view == null)
                {
                    view = new MatchNavigatorMatchItemView(parent.Context);
                }
            }
            else if (pi is IPresenterItemSection)
            {
                if (view == null)
                {
                    view = new MatchNavigatorSceneItemView(parent.Context);
                }
            }
            else if (pi is IPresenterItemSector)
            {
                if (view == null)
                {
                    view = new MatchNavigatorSegmentItemView(parent.Context);
                }
            }
            else
            {
                throw new NotImplementedException();
            }

            // Index is set on every call because a recycled row may still carry another position.
            view.Index = position;
            // Set before PresenterItem, so that the audio listeners are in place when that setter
            // queues the view refresh.
            view.AudioAnnotationPlayerAndRecorderViewModel = m_audioAnnotationPlayerAndRecorderViewModel;

            if (pi != null)
            {
                // The PresenterItem setter unhooks listeners from the row's previous item before
                // binding this one.
                view.PresenterItem = pi;
                view.IsEditable = m_isEditable;
            }
            else
            {
                throw new System.Exception("MatchNavigatorAdapter.GetView: pi == null");
            }
            return view;
        }

        /// <summary>
        /// The view must be a row produced by GetView; any other view fails the cast.
        /// </summary>
        public void SelectItem(int position, View view)
        {
            MatchNavigatorItemViewBase itemView = (MatchNavigatorItemViewBase)view;
            itemView.OnCellSelected(true);
        }

        private bool m_isEditable = false;
        private List<IPresenterItem> m_presenterItemList = null;
        private IAudioAnnotationPlayerAndRecorderViewModel m_audioAnnotationPlayerAndRecorderViewModel = null;
	}
}
