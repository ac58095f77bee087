// Stands in for AndroidX.RecyclerView.Widget.ItemTouchHelper with its Callback and SimpleCallback
// (Xamarin.AndroidX.RecyclerView): the direction and action-state constants and the movement flags a
// callback gives; no touch reaches a list here, so the swipe and draw hooks are the caller's to call.
using System;

namespace AndroidX.RecyclerView.Widget
{
    public partial class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Up = 1;
        public const int Down = 2;
        public const int Left = 4;
        public const int Right = 8;

        public const int ActionStateIdle = 0;
        public const int ActionStateSwipe = 1;
        public const int ActionStateDrag = 2;

        private readonly Callback m_callback;
        private RecyclerView m_recyclerView;

        public ItemTouchHelper(Callback callback)
        {
            m_callback = callback;
        }

        public virtual void AttachToRecyclerView(RecyclerView recyclerView)
        {
            // Only keeps the list, unlike AndroidX, which adds the helper as an item decoration
            // and touch listener so that swipes and drags reach the callback.
            m_recyclerView = recyclerView;
        }

        public abstract partial class Callback : Java.Lang.Object
        {
            protected Callback() { }
            protected Callback(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

            /// <summary>
            /// Packs the directions allowed when idle, swiping and dragging, one byte per action state.
            /// </summary>
            public static int MakeMovementFlags(int dragFlags, int swipeFlags)
            {
                return MakeFlag(ActionStateIdle, swipeFlags | dragFlags) | MakeFlag(ActionStateSwipe, swipeFlags) | MakeFlag(ActionStateDrag, dragFlags);
            }

            public static int MakeFlag(int actionState, int directions)
            {
                return directions << (actionState * 8);
            }

            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);

            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);

            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);

            public virtual void OnChildDraw(Android.Graphics.Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
            {
            }
        }

        public abstract partial class SimpleCallback : Callback
        {
            private readonly int m_defaultDragDirs;
            private readonly int m_defaultSwipeDirs;

            protected SimpleCallback(int dragDirs, int swipeDirs)
            {
                m_defaultDragDirs = dragDirs;
                m_defaultSwipeDirs = swipeDirs;
            }

            protected SimpleCallback(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public virtual int GetDragDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
            {
                return m_defaultDragDirs;
            }

            public virtual int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
            {
                return m_defaultSwipeDirs;
            }

            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
            {
                return MakeMovementFlags(GetDragDirs(recyclerView, viewHolder), GetSwipeDirs(recyclerView, viewHolder));
            }
        }
    }
}
