/*
 * Spinner adapter for string entries that marks the chosen entry with a check mark, shown only in
 * the drop-down list.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;

namespace Renmevik.Application.EasyCapture
{
    class SortingContextAdapter : ArrayAdapter<string>
    {
        public SortingContextAdapter(Context context, string[] entries)
            : base(context, Resource.Layout.dropdown_item, Resource.Id.entry, entries)
        {
            // -1 matches no position, since positions start at 0, so no entry is checked until
            // Selection is set.
            Selection = -1;
        }

        protected SortingContextAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public int Selection
        {
            get;
            set;
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, ViewGroup parent)
        {
            // The closed spinner shows only the text, with the check mark hidden as Gone.
            Android.Views.View view = base.GetView(position, convertView, parent);
            if (view != null)
            {
                ImageView checkMark = view.FindViewById<ImageView>(Resource.Id.checkMark);
                if (checkMark != null)
                {
                    checkMark.Visibility = ViewStates.Gone;
                }
            }
            return view;
        }

        public override Android.Views.View GetDropDownView(int position, Android.Views.View convertView, ViewGroup parent)
        {
            // Reuses the recycled row when one is given and otherwise inflates the same item
            // layout; the label and mark are refilled each time because a reused row still holds
            // another position's state.
            Android.Views.View view = convertView;
            if (view == null)
            {
                view = LayoutInflater.From(Context).Inflate(Resource.Layout.dropdown_item, null);
            }

            TextView label = view.FindViewById<TextView>(Resource.Id.entry);
            if (label != null)
            {
                label.Text = GetItem(position).ToString();
            }

            ImageView checkMark = view.FindViewById<ImageView>(Resource.Id.checkMark);
            if (checkMark != null)
            {
                // Invisible rather than Gone keeps the mark's space, so labels in checked and
                // unchecked rows stay aligned; for example, with Selection 2 only the row at
                // position 2 shows the mark.
                checkMark.Visibility = (position == Selection) ? ViewStates.Visible : ViewStates.Invisible;
                checkMark.SetColorFilter(
                    new PorterDuffColorFilter(UIHelper.GetColor(view.Context, Resource.Color.primary_green),
                    PorterDuff.Mode.SrcAtop));
            }

            return view;
        }
    }
}
