/*
 * Holds the separator and title label of a section header row in a RecyclerView. The adapter sets
 * the text through the write-only Title and can reach the separator directly.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using System;

namespace Renmevik.Application.EasyCapture
{
    public class KeywordValueHeaderRecyclerViewHolder : RecyclerView.ViewHolder
    {
        public KeywordValueHeaderRecyclerViewHolder(View itemView) : base(itemView) 
        {
            Separator   = itemView.FindViewById<View>(Resource.Id.separator);
            Label       = itemView.FindViewById<TextView>(Resource.Id.label);
        }

        protected KeywordValueHeaderRecyclerViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Title
        {
            set
            {
                // If the layout has no label view, the title is left unset instead of throwing.
                if (Label == null)
                    return;

                Label.Text = value;
            }
        }

        public View Separator { get; private set;}

        TextView Label { get; set; }
    }
}
