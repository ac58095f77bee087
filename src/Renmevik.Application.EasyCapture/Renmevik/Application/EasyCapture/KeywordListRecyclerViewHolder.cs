/*
 * A view holder for one keyword row. It shows the keyword's category, with the footnote mark
 * appended and bold text when the template is not optional, and the keyword's values joined by
 * commas, or "-" when it has none. Setting TemplatedKeywordEditViewModel refreshes the labels at
 * once through ViewModelToView. A click on the row reports the holder's binding position to the
 * callback supplied by the adapter.
 */
using System;
using Android.Graphics;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Renmevik.ViewModel.Session;
using Renmevik.Application.EasyCaptureBase.Resources;

namespace Renmevik.Application.EasyCapture
{
    public class KeywordListRecyclerViewHolder : RecyclerView.ViewHolder
    {
        private ITemplatedKeywordEditViewModel m_templatedKeywordEditViewModel;

        public KeywordListRecyclerViewHolder(View itemView, Action<int> onItemClicked) : base(itemView)
        {
            Separator = itemView.FindViewById<View>(Resource.Id.keyword_list_cell_view_separator);

            CategoryLabel = itemView.FindViewById<TextView>(Resource.Id.keyword_list_cell_view_category_label);
            ValueLabel = itemView.FindViewById<TextView>(Resource.Id.keyword_list_cell_view_value_label);

            var arrowView = itemView.FindViewById<ImageView>(Resource.Id.keyword_list_cell_view_arrow);
            // Tints the arrow icon with the lightBlue colour resource.
            arrowView.SetColorFilter(new PorterDuffColorFilter(UIHelper.GetColor(itemView.Context, Resource.Color.lightBlue), PorterDuff.Mode.SrcAtop));

            if (onItemClicked != null)
                itemView.Click += (object sender, EventArgs e) => { onItemClicked(BindingAdapterPosition); };
        }

        /// <summary>
        /// The runtime uses this constructor to wrap an existing Java object. It finds no child
        /// views, so the labels stay null and ViewModelToView returns early.
        /// </summary>
        protected KeywordListRecyclerViewHolder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Write-only; setting it redraws the labels for the new keyword.
        /// </summary>
        public ITemplatedKeywordEditViewModel TemplatedKeywordEditViewModel
        {
            set
            {
                m_templatedKeywordEditViewModel = value;
                ViewModelToView();
            }
        }

        public View Separator { get; private set; }

        private TextView CategoryLabel { get; set; }
        private TextView ValueLabel { get; set; }

        protected void ViewModelToView()
        {
            if (CategoryLabel == null || ValueLabel == null)
                return;

            if (m_templatedKeywordEditViewModel == null)
                return;

            // A required keyword shows its category followed by IDS_PUBLISH_FOOTNOTE; an optional
            // one shows the category alone.
            string footNote = m_templatedKeywordEditViewModel.Template.IsOptional ? String.Empty : EasyCaptureStrings.IDS_PUBLISH_FOOTNOTE;

            CategoryLabel.Text = $"{m_templatedKeywordEditViewModel.Category}{footNote}";
            if (!m_templatedKeywordEditViewModel.Template.IsOptional)
               CategoryLabel.SetTypeface(CategoryLabel.Typeface, TypefaceStyle.Bold);

            if (m_templatedKeywordEditViewModel.HasValue)
            {
                string valuesString = String.Empty;
                // Joins with ", " after the first value: ["A","B","C"] becomes "A, B, C".
                foreach (var value in m_templatedKeywordEditViewModel.Values)
                {
                    valuesString += String.IsNullOrEmpty(valuesString) ? value : $", {value}";
                }

                ValueLabel.Text = valuesString;
            }
            else
            {
                ValueLabel.Text = "-";
            }
        }
    }
}
