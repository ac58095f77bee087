/*
 * Holds the separator, value label and check mark of one keyword value row in a RecyclerView. An
 * adapter sets the row's text and selection through write-only properties and receives taps as
 * adapter positions.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Renmevik.Application.EasyCapture
{
    public class KeywordValueCellRecyclerViewHolder : RecyclerView.ViewHolder
    {
        public KeywordValueCellRecyclerViewHolder(View itemView, Action<int> onItemClicked) : base(itemView) 
        {
            Separator   = itemView.FindViewById<View>(Resource.Id.separator);
            ValueLabel  = itemView.FindViewById<TextView>(Resource.Id.value);
            CheckMark   = itemView.FindViewById<ImageView>(Resource.Id.check_mark);

            // Tints the check mark with the primary green colour in SrcAtop mode, which keeps the
            // image's shape and replaces its colours.
            CheckMark.SetColorFilter(new PorterDuffColorFilter(UIHelper.GetColor(itemView.Context, Resource.Color.PrimaryGreen), PorterDuff.Mode.SrcAtop));

            if (onItemClicked != null)
            {
                // The position is read when the tap happens, not when the holder is built, so a
                // recycled holder reports the row it currently shows.
                itemView.Click += (sender, e) => onItemClicked(BindingAdapterPosition);
            }
        }

        protected KeywordValueCellRecyclerViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Value
        {
            set
            {
                if (ValueLabel == null)
                    return;

                ValueLabel.Text = value;
            }
        }

        public bool IsSelected
        {
            set
            {
                if (CheckMark == null)
                    return;

                // Invisible, not Gone, keeps the check mark's space in the layout while the row is
                // unselected.
                CheckMark.Visibility = value ? ViewStates.Visible : ViewStates.Invisible;
            }
        }

        public View Separator { get; private set; }

        TextView ValueLabel { get; set; }

        ImageView CheckMark { get; set; }
    }
}
