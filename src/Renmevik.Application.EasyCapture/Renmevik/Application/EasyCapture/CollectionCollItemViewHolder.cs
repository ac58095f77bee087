/*
 * Holds the views of one collection row and ties the row to a presenter collection. Setting
 * PICollection moves the PropertyChanged subscription from the previous collection to the new one.
 * Any later property change then asks the owning adapter to rebind just this row. Taps on the row
 * and on the ellipsis are forwarded as the holder's current BindingAdapterPosition to callbacks
 * supplied by the adapter.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Renmevik.Model.Presenter;
using System;

namespace Renmevik.Application.EasyCapture
{
    class CollectionCollItemViewHolder : RecyclerView.ViewHolder
    {
        private IPresenterItemCollection m_piCollection;

        public ImageView CollectionIcon { get; private set; }
        public TextView CollectionName { get; private set; }
        public TextView VideosCount { get; private set; }
        public ImageButton Ellipsis { get; private set; }
        public View Separator { get; private set; }

        public CollectionCollItemViewHolder(View itemView, Action<int> onItemClicked, Action<int> onEllipsisClicked) : base(itemView)
        {
            CollectionIcon = itemView.FindViewById<ImageView>(Resource.Id.cct_icon);
            CollectionName = itemView.FindViewById<TextView>(Resource.Id.cct_name);
            VideosCount = itemView.FindViewById<TextView>(Resource.Id.cct_vcount);
            Ellipsis = itemView.FindViewById<ImageButton>(Resource.Id.cct_ellipsis);
            // The ellipsis is optional in the layout; when it is absent, only the whole-row click
            // is wired.
            if (Ellipsis != null)
            {
                // Tints the ellipsis icon grey with SrcAtop, so the color covers only the icon's
                // visible pixels.
                Ellipsis.SetColorFilter(new PorterDuffColorFilter(UIHelper.GetColor(itemView.Context, Resource.Color.material_grey_500), PorterDuff.Mode.SrcAtop));
                // Uses Click, so the handler runs once per tap.
                Ellipsis.Click += (sender, e) =>
                {
                    onEllipsisClicked(BindingAdapterPosition);
                };
            }
            Separator = itemView.FindViewById<View>(Resource.Id.cct_separator);
            itemView.Click += (sender, e) => onItemClicked(BindingAdapterPosition);
        }

        /// <summary>
        /// Used by the Android runtime when it wraps an existing Java object; no views or click
        /// handlers are set up here.
        /// </summary>
        protected CollectionCollItemViewHolder(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public IPresenterItemCollection PICollection
        {
            get
            {
                return m_piCollection;
            }
            set
            {
                // Unsubscribing before the swap matters when a recycled holder is rebound:
                // otherwise the old collection would keep triggering refreshes on this row.
                if (m_piCollection != null)
                    m_piCollection.PropertyChanged -= PICollection_PropertyChanged;

                m_piCollection = value;

                if (m_piCollection != null)
                    m_piCollection.PropertyChanged += PICollection_PropertyChanged;
            }
        }

        private void PICollection_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var itemView = ItemView;
            if (itemView != null)
            {
                // A holder that is not currently attached to a RecyclerView ignores the change; an
                // attached one triggers NotifyItemChanged, which runs OnBindViewHolder again for
                // this position.
                var parent = itemView.Parent as RecyclerView;
                if (parent != null)
                {
                    parent.GetAdapter().NotifyItemChanged(BindingAdapterPosition);
                }
            }
        }
    }
}
