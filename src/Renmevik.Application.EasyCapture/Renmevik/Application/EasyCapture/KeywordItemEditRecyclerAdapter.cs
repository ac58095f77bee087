/*
 * A RecyclerView adapter that flattens one keyword's state into two sections, each led by a header
 * row. The first section holds the currently selected values and the second holds the template's
 * predefined values that are not already listed. BuildLineItems rebuilds this flat list when the
 * view model is replaced, when the model or its template raises PropertyChanged, and after each
 * click. Tapping a value row removes it from the view model if it is selected, or adds it
 * otherwise. Header and value rows use separate view types and layouts.
 */
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Renmevik.ViewModel.Session;
using Renmevik.Application.EasyCaptureBase.Resources;
using System.ComponentModel;
using System.Collections.Generic;

namespace Renmevik.Application.EasyCapture
{
    public class KeywordItemEditRecyclerAdapter : RecyclerView.Adapter
    {
        private ITemplatedKeywordEditViewModel m_templatedKeywordItemViewModel;

        /// <summary>
        /// One row of the flattened list. For a header, Value is the section title; for a cell, it
        /// is the keyword value. IsLastOfSection hides the cell's separator.
        /// </summary>
        internal class LineItem
        {
            internal LineItem() : base()
            {
                IsLastOfSection = false;
            }

            internal bool IsHeader { get; set; }

            internal bool IsSelected { get; set; }

            internal string Value { get; set; }

            internal bool IsLastOfSection {get; set; }
        }

        /// <summary>
        /// Empty until BuildLineItems first runs; after that it holds at least the two header rows.
        /// </summary>
        private List<LineItem> m_lineItems = new List<LineItem>();

        /// <summary>
        /// View type ids returned by GetItemViewType and matched in OnCreateViewHolder to choose a
        /// layout.
        /// </summary>
        private const int headerViewType = 0;
        private const int cellViewType = 1;

        public KeywordItemEditRecyclerAdapter() : base()
        {
        }

        public ITemplatedKeywordEditViewModel TemplatedKeywordItemViewModel
        {
            get
            {
                return m_templatedKeywordItemViewModel;
            }
            internal set
            {
                // Unsubscribes from the old model and its template, then subscribes to the new
                // ones only when a template exists. The list is rebuilt even for a null model,
                // leaving just the two headers.
                if (m_templatedKeywordItemViewModel?.Template != null)
                {
                    m_templatedKeywordItemViewModel.PropertyChanged -= OnTemplatedKeywordItemViewModelPropertyChanged;
                    m_templatedKeywordItemViewModel.Template.PropertyChanged -= OnTemplatedKeywordItemViewModelPropertyChanged;
                }
                m_templatedKeywordItemViewModel = value;
                if (m_templatedKeywordItemViewModel?.Template != null)
                {
                    m_templatedKeywordItemViewModel.PropertyChanged += OnTemplatedKeywordItemViewModelPropertyChanged;
                    m_templatedKeywordItemViewModel.Template.PropertyChanged += OnTemplatedKeywordItemViewModelPropertyChanged;
                }

                BuildLineItems();
            }
        }

        private void OnTemplatedKeywordItemViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            BuildLineItems();
        }

        public override int ItemCount
        {
            get
            {
                return m_lineItems == null ? 0 : m_lineItems.Count;
            }
        }

        public override int GetItemViewType(int position)
        {
            // Positions index m_lineItems directly, so they match the list as of the last
            // NotifyDataSetChanged.
            return m_lineItems[position].IsHeader ? headerViewType : cellViewType;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is KeywordValueCellRecyclerViewHolder)
            {
                (holder as KeywordValueCellRecyclerViewHolder).IsSelected = m_lineItems[position].IsSelected;
                (holder as KeywordValueCellRecyclerViewHolder).Value = m_lineItems[position].Value;
                (holder as KeywordValueCellRecyclerViewHolder).Separator.Visibility = m_lineItems[position].IsLastOfSection ? ViewStates.Invisible : ViewStates.Visible;
            }
            else if (holder is KeywordValueHeaderRecyclerViewHolder)
            {
                (holder as KeywordValueHeaderRecyclerViewHolder).Title = m_lineItems[position].Value;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == cellViewType)
                return new KeywordValueCellRecyclerViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.keyword_value_edit_cell_view, parent, false), OnItemClicked);
            else if (viewType == headerViewType)
                return new KeywordValueHeaderRecyclerViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.keyword_header_value_view, parent, false));

            return null;
        }

        /// <summary>
        /// The position comes from the cell holder's click callback, and clicks on header rows are
        /// ignored. Example: clicking an unselected "Red" calls AddValue("Red"). Once "Red" appears
        /// in Values, the rebuild lists it under the selected header and leaves it out of the
        /// predefined section.
        /// </summary>
        private void OnItemClicked(int position)
        {
            if (m_lineItems[position].IsHeader)
                return;

            if (m_lineItems[position].IsSelected)
                m_templatedKeywordItemViewModel.RemoveValue(m_lineItems[position].Value);
            else
                m_templatedKeywordItemViewModel.AddValue(m_lineItems[position].Value);

             // Rebuilds right away instead of waiting for the model to raise PropertyChanged.
             BuildLineItems();
        }

        /// <summary>
        /// Returns 0 when there is no model or no values array; otherwise it is the array length.
        /// </summary>
        private int NbrOfSelectedValues
        {
            get
            {
                if (m_templatedKeywordItemViewModel?.Values == null)
                    return 0;
                return m_templatedKeywordItemViewModel.Values.Length;
            }
        }

        /// <summary>
        /// Rebuilds from scratch in this order: header, selected values, header, predefined values.
        /// Example: Values ["A"] with predefined ["A","B"] gives header, A (selected, last of
        /// section), header, B (last of section).
        /// </summary>
        private void BuildLineItems()
        {
            m_lineItems.Clear();

            m_lineItems.Add(new LineItem() { IsHeader = true, Value = EasyCaptureStrings.IDS_PUBLISH_KWSELECTEDSECTION });
            if (m_templatedKeywordItemViewModel?.Values != null)
            {
                foreach (var value in m_templatedKeywordItemViewModel?.Values)
                {
                    m_lineItems.Add(new LineItem() { IsHeader = false, Value = value, IsSelected = true });
                }
            }
            // With no selected values, the last item is the header itself. The flag then lands on
            // the header, which does not use it when bound.
            m_lineItems[m_lineItems.Count - 1].IsLastOfSection = true;

            m_lineItems.Add(new LineItem() { IsHeader = true, Value = EasyCaptureStrings.IDS_PUBLISH_KWPREDEFINEDSECTION });
            if (m_templatedKeywordItemViewModel?.Template?.PredefinedValues != null)
            {
                foreach (string value in m_templatedKeywordItemViewModel.Template.PredefinedValues)
                {
                    // Find checks every row already added, headers included, with ordinal string
                    // equality. A predefined value equal to a selected one is therefore shown only
                    // once, in the selected section.
                    if (m_lineItems.Find(x => x.Value == value) == null)
                        m_lineItems.Add(new LineItem() { IsHeader = false, Value = value, IsSelected = false });
                }
            }
            m_lineItems[m_lineItems.Count - 1].IsLastOfSection = true;

            // The whole list was replaced, so all rows are rebound.
            NotifyDataSetChanged();
        }
     }
}
