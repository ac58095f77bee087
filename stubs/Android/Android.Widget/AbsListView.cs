// Stands in for Android.Widget.AbsListView's scroll and multi-choice listeners, its recycler event,
// its checked items, and Android.Widget.ScrollState (Mono.Android). Nothing scrolls here: the checked
// positions and the listeners are kept as values.
using System;
using System.Collections.Generic;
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
        private readonly HashSet<int> m_checkedPositions = new HashSet<int>();
        private IOnScrollListener m_onScrollListener;
        private IMultiChoiceModeListener m_multiChoiceModeListener;

        public event EventHandler<RecyclerEventArgs> Recycler;

        public ChoiceMode ChoiceMode { get; set; }

        public int CheckedItemCount
        {
            get { return m_checkedPositions.Count; }
        }

        public int CheckedItemPosition
        {
            get
            {
                foreach (int position in m_checkedPositions)
                    return position;
                return InvalidPosition;
            }
        }

        public void SetOnScrollListener(IOnScrollListener l)
        {
            m_onScrollListener = l;
        }

        public void SetMultiChoiceModeListener(IMultiChoiceModeListener listener)
        {
            m_multiChoiceModeListener = listener;
        }

        public void SetItemChecked(int position, bool value)
        {
            if (value)
                m_checkedPositions.Add(position);
            else
                m_checkedPositions.Remove(position);
        }

        public bool IsItemChecked(int position)
        {
            return m_checkedPositions.Contains(position);
        }

        public void ClearChoices()
        {
            m_checkedPositions.Clear();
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
