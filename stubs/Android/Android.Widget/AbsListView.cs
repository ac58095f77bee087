// Stands in for Android.Widget.AbsListView's scroll and multi-choice listeners, its recycler event,
// its checked items, and Android.Widget.ScrollState (Mono.Android). Nothing scrolls here: the checked
// positions and the listeners are kept as values.
using System;
using Android.Views;

namespace Android.Widget
{
    public enum ScrollState
    {
        Idle = 0,
        TouchScroll = 1,
        Fling = 2,
    }

    public partial class AbsListView
    {
        private readonly Android.Util.SparseBooleanArray m_checkedItemPositions = new Android.Util.SparseBooleanArray();
        private IOnScrollListener m_onScrollListener;
        private IMultiChoiceModeListener m_multiChoiceModeListener;

        public event EventHandler<RecyclerEventArgs> Recycler;

        public ChoiceMode ChoiceMode { get; set; }

        public int CheckedItemCount
        {
            get
            {
                int count = 0;
                for (int i = 0; i < m_checkedItemPositions.Size(); i++)
                    if (m_checkedItemPositions.ValueAt(i))
                        count++;
                return count;
            }
        }

        public int CheckedItemPosition
        {
            get
            {
                for (int i = 0; i < m_checkedItemPositions.Size(); i++)
                    if (m_checkedItemPositions.ValueAt(i))
                        return m_checkedItemPositions.KeyAt(i);
                return InvalidPosition;
            }
        }

        /// <summary>
        /// Every position whose checked state was set, unchecked ones kept with false, as Android does.
        /// </summary>
        public Android.Util.SparseBooleanArray CheckedItemPositions
        {
            // Given even when ChoiceMode is None, where Android gives null.
            get { return m_checkedItemPositions; }
        }

        public void SetOnScrollListener(IOnScrollListener l)
        {
            m_onScrollListener = l;
        }

        public void SetMultiChoiceModeListener(IMultiChoiceModeListener listener)
        {
            m_multiChoiceModeListener = listener;
        }

        /// <summary>
        /// Only records the value, without looking at ChoiceMode: single-choice mode leaves the
        /// other items checked, None mode still records the value, and the multi-choice listener is
        /// not told, unlike Android.
        /// </summary>
        public void SetItemChecked(int position, bool value)
        {
            m_checkedItemPositions.Put(position, value);
        }

        public bool IsItemChecked(int position)
        {
            return m_checkedItemPositions.Get(position);
        }

        public void ClearChoices()
        {
            m_checkedItemPositions.Clear();
        }

        public void SmoothScrollToPosition(int position)
        {
        }

        public partial interface IOnScrollListener
        {
            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);
            void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
        }

        public partial interface IMultiChoiceModeListener : ActionMode.ICallback
        {
            void OnItemCheckedStateChanged(ActionMode mode, int position, long id, bool @checked);
        }

        public partial class RecyclerEventArgs : EventArgs
        {
            public RecyclerEventArgs(View view)
            {
                View = view;
            }

            public View View { get; private set; }
        }
    }
}
