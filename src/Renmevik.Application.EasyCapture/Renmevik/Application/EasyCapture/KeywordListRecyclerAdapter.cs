/*
 * A RecyclerView adapter with one row per keyword view model in a keyword list view model. Rows
 * are read directly from the TemplatedKeywordEditViewModels collection by position. Each holder
 * reports a tap as its position, and the adapter raises KeywordClicked with the keyword at that
 * position.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Renmevik.ViewModel.Session;

namespace Renmevik.Application.EasyCapture
{
    public class KeywordListRecyclerAdapter : RecyclerView.Adapter
    {
        private ITemplatedKeywordListEditViewModel m_templatedKeywordListViewModel;

        public KeywordListRecyclerAdapter() : base()
        {
        }

        public event EventHandler<ITemplatedKeywordEditViewModel> KeywordClicked;

        public ITemplatedKeywordListEditViewModel TemplatedKeywordListViewModel
        {
            get
            {
                return m_templatedKeywordListViewModel;
            }
            internal set
            {
                m_templatedKeywordListViewModel = value;
                // A new model may have any number of keywords, so every row is refreshed.
                NotifyDataSetChanged();
            }
        }

        #region IRecyclerAdapter members

        public override int ItemCount
        {
            get
            {
                // Zero rows when there is no model or no collection.
                return m_templatedKeywordListViewModel?.TemplatedKeywordEditViewModels == null ? 0 : m_templatedKeywordListViewModel.TemplatedKeywordEditViewModels.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var keywordHolder = holder as KeywordListRecyclerViewHolder;
            (holder as KeywordListRecyclerViewHolder).TemplatedKeywordEditViewModel = m_templatedKeywordListViewModel?.TemplatedKeywordEditViewModels?[position];
            // Only the last row hides its separator. With 3 items, positions 0 and 1 show it and
            // position 2 does not.
            keywordHolder.Separator.Visibility = (position != ItemCount - 1) ? ViewStates.Visible : ViewStates.Invisible;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new KeywordListRecyclerViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.keyword_list_edit_cell_view, parent, false), OnItemClicked);
        }

        /// <summary>
        /// The lookup uses the current collection at the clicked position, with the adapter as
        /// sender.
        /// </summary>
        private void OnItemClicked(int position)
        {
            KeywordClicked?.Invoke(this, m_templatedKeywordListViewModel?.TemplatedKeywordEditViewModels?[position]);
        }
        #endregion
    }
}
