// Stands in for Android.Widget.AdapterView, AdapterView<T>, IAdapter, IListAdapter, ISpinnerAdapter and
// ChoiceMode (Mono.Android, android.widget): the adapter, the selection and the item events kept as
// values; PerformItemClick and SetSelection raise the events a touch would raise on a device.
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public partial interface IListAdapter : IAdapter
    {
    }

    public partial interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public enum ChoiceMode
    {
        None = 0,
        Single = 1,
        Multiple = 2,
        MultipleModal = 3,
    }

    public abstract partial class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;

        private int m_selectedItemPosition = InvalidPosition;

        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected AdapterView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;

        protected abstract IAdapter RawAdapter { get; }

        public int Count
        {
            get { return RawAdapter == null ? 0 : RawAdapter.Count; }
        }

        public int FirstVisiblePosition
        {
            // Always 0 in this stub, as if the list were never scrolled; on Android it is the
            // position of the first row shown, which grows as the list scrolls.
            get { return 0; }
        }

        public int LastVisiblePosition
        {
            get { return ChildCount - 1; }
        }

        public int SelectedItemPosition
        {
            get { return m_selectedItemPosition; }
        }

        public long SelectedItemId
        {
            get { return m_selectedItemPosition == InvalidPosition || RawAdapter == null ? long.MinValue : RawAdapter.GetItemId(m_selectedItemPosition); }
        }

        public Java.Lang.Object SelectedItem
        {
            get { return m_selectedItemPosition == InvalidPosition || RawAdapter == null ? null : RawAdapter.GetItem(m_selectedItemPosition); }
        }

        public Java.Lang.Object GetItemAtPosition(int position)
        {
            // A negative position is passed straight to the adapter here, whereas Android returns
            // null for it without asking the adapter.
            return RawAdapter == null ? null : RawAdapter.GetItem(position);
        }

        public int GetPositionForView(View view)
        {
            // Only a direct child is found here; Android also accepts a view nested inside a row
            // and walks up its parents to that row.
            int index = IndexOfChild(view);
            return index < 0 ? InvalidPosition : FirstVisiblePosition + index;
        }

        public virtual void SetSelection(int position)
        {
            // ItemSelected is raised at once, with a null view, on every call, even for the
            // position already selected; on Android the listener is told later, during layout, and
            // only when the selection changed.
            m_selectedItemPosition = position;
            if (position == InvalidPosition)
                NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
            else
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, RawAdapter == null ? position : RawAdapter.GetItemId(position)));
        }

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            EventHandler<ItemClickEventArgs> itemClick = ItemClick;
            if (itemClick == null)
                return false;
            itemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        public bool PerformItemLongClick(View view, int position, long id)
        {
            ItemLongClickEventArgs args = new ItemLongClickEventArgs(true, this, view, position, id);
            ItemLongClick?.Invoke(this, args);
            return args.Handled;
        }

        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        public partial class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id)
            {
                Handled = handled;
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public bool Handled { get; set; }
            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        public partial class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        public partial class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent)
            {
                Parent = parent;
            }

            public AdapterView Parent { get; private set; }
        }
    }

    public abstract partial class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected AdapterView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual T Adapter { get; set; }

        protected override IAdapter RawAdapter
        {
            get { return Adapter; }
        }
    }
}
