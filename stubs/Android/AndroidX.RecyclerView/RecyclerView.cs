// Stands in for AndroidX.RecyclerView.Widget.RecyclerView with its Adapter, ViewHolder, LayoutManager and
// ItemDecoration, and LinearLayoutManager (Xamarin.AndroidX.RecyclerView): the adapter and layout manager
// are kept as values; no layout pass runs here, so no holder is created or bound by the view.
using System;
using Android.Content;
using Android.Util;

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView : Android.Views.ViewGroup
    {
        public const int NoPosition = -1;

        private Adapter m_adapter;
        private LayoutManager m_layoutManager;

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public RecyclerView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual void SetAdapter(Adapter adapter)
        {
            m_adapter = adapter;
        }

        public virtual Adapter GetAdapter()
        {
            return m_adapter;
        }

        public virtual void SetLayoutManager(LayoutManager layout)
        {
            m_layoutManager = layout;
        }

        public virtual LayoutManager GetLayoutManager()
        {
            return m_layoutManager;
        }

        /// <summary>
        /// The holder shown at that adapter position; none here, as nothing is laid out.
        /// </summary>
        public virtual ViewHolder FindViewHolderForAdapterPosition(int position)
        {
            return null;
        }

        /// <summary>
        /// Always gives null, unlike AndroidX, which gives the laid-out holder at that position.
        /// </summary>
        public virtual ViewHolder FindViewHolderForLayoutPosition(int position)
        {
            return null;
        }

        public abstract partial class Adapter : Java.Lang.Object
        {
            protected Adapter() { }
            protected Adapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract int ItemCount { get; }

            public virtual int GetItemViewType(int position)
            {
                return 0;
            }

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public abstract ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType);

            /// <summary>
            /// Does nothing, unlike AndroidX, which makes the list rebind and lay out its items
            /// again; NotifyItemChanged below is empty in the same way.
            /// </summary>
            public void NotifyDataSetChanged()
            {
            }

            public void NotifyItemChanged(int position)
            {
            }
        }

        public abstract partial class ViewHolder : Java.Lang.Object
        {
            private readonly Android.Views.View m_itemView;

            protected ViewHolder(Android.Views.View itemView)
            {
                m_itemView = itemView;
            }

            protected ViewHolder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public Android.Views.View ItemView
            {
                get { return m_itemView; }
            }

            /// <summary>
            /// The adapter position the holder was last bound at; NoPosition until then.
            /// </summary>
            public int BindingAdapterPosition { get; internal set; } = NoPosition;
        }

        public abstract partial class LayoutManager : Java.Lang.Object
        {
            protected LayoutManager() { }
            protected LayoutManager(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public virtual void ScrollToPosition(int position)
            {
            }
        }

        public abstract partial class ItemDecoration : Java.Lang.Object
        {
            protected ItemDecoration() { }
            protected ItemDecoration(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        }
    }

    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context)
        {
        }

        protected LinearLayoutManager(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
