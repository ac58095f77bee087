// Stands in for Android.Widget.AdapterView and AbsListView's item click, recycler and multi-choice
// members (Mono.Android): the adapter, the listener and the checked count are kept; the caller raises
// the events.
using System;

namespace Android.Widget
{
    public abstract partial class AdapterView : Android.Views.ViewGroup
    {
        public AdapterView(Android.Content.Context context) : base(context) { }
        public AdapterView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public AdapterView(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public AdapterView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, Android.Views.View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }
            public Android.Views.View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }
    }

    public partial class AbsListView
    {
        public BaseAdapter Adapter { get; set; }

        public int CheckedItemCount { get; private set; }

        public IMultiChoiceModeListener MultiChoiceModeListener { get; private set; }

        public event EventHandler<RecyclerEventArgs> Recycler;

        public void SetMultiChoiceModeListener(IMultiChoiceModeListener listener)
        {
            MultiChoiceModeListener = listener;
        }

        public partial interface IMultiChoiceModeListener : Android.Views.ActionMode.ICallback
        {
            void OnItemCheckedStateChanged(Android.Views.ActionMode mode, int position, long id, bool @checked);
        }

        public partial class RecyclerEventArgs : EventArgs
        {
            public RecyclerEventArgs(Android.Views.View view)
            {
                View = view;
            }

            public Android.Views.View View { get; private set; }
        }
    }
}

namespace Android.Widget
{
    public partial class AbsListView
    {
        private readonly Android.Util.SparseBooleanArray m_checkedItemPositions = new Android.Util.SparseBooleanArray();

        public int FirstVisiblePosition { get; private set; }

        public int LastVisiblePosition
        {
            get { return FirstVisiblePosition + ChildCount - 1; }
        }

        public Android.Util.SparseBooleanArray CheckedItemPositions
        {
            get { return m_checkedItemPositions; }
        }

        public void ClearChoices()
        {
            m_checkedItemPositions.Clear();
            CheckedItemCount = 0;
        }

        public void SmoothScrollToPosition(int position)
        {
        }
    }

    public partial class Spinner : AdapterView
    {
        public Spinner(Android.Content.Context context) : base(context) { }
        public Spinner(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Android.Util
{
    public partial class SparseBooleanArray : Java.Lang.Object
    {
        private readonly System.Collections.Generic.SortedList<int, bool> m_values = new System.Collections.Generic.SortedList<int, bool>();

        public int Size() { return m_values.Count; }
        public int KeyAt(int index) { return m_values.Keys[index]; }
        public bool ValueAt(int index) { return m_values.Values[index]; }
        public void Put(int key, bool value) { m_values[key] = value; }
        public void Clear() { m_values.Clear(); }
    }
}
