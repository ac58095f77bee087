// Stands in for Android.Widget.ImageButton, BaseAdapter(<T>), AbsListView, ListView, ProgressBar.Progress,
// Android.Views.MotionEvent(Actions), View.MeasureSpec/RequestLayout/Alpha, IMenu, IMenuItem,
// LayoutInflater.From/FromContext and Resources.GetString/GetBoolean (Mono.Android), called members only.
// No resource table stands here: strings read empty and booleans false.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public partial class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public ImageButton(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public abstract partial class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent);

        public event EventHandler DataSetChanged;

        public void NotifyDataSetChanged()
        {
            DataSetChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public abstract partial class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }
    }

    public partial class AbsListView : AdapterView<IListAdapter>
    {
        public AbsListView(Context context) : base(context) { }
        public AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AbsListView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public AbsListView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public partial class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public ListView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public partial class ProgressBar
    {
        public int Progress { get; set; }
        public int Max { get; set; }
    }
}

namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Pointer2Down = 261,
    }

    public sealed partial class MotionEvent : Java.Lang.Object
    {
        private float m_x;
        private float m_y;

        public MotionEventActions Action { get; private set; }
        public int PointerCount { get; private set; } = 1;

        /// <summary>
        /// Obtain keeps only the action and one point, and the times and metaState are dropped.
        /// PointerCount stays 1, and GetX and GetY with an index ignore it and give that one point,
        /// unlike Android, which reads the pointer at that index.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            return new MotionEvent { Action = action, m_x = x, m_y = y };
        }

        public float GetX() { return m_x; }
        public float GetY() { return m_y; }
        public float GetX(int pointerIndex) { return m_x; }
        public float GetY(int pointerIndex) { return m_y; }
    }

    public partial interface IMenuItem
    {
        int ItemId { get; }
    }

    public partial interface IMenu
    {
        IMenuItem FindItem(int id);
    }

    public partial class View
    {
        public float Alpha { get; set; } = 1f;

        /// <summary>
        /// RequestLayout does nothing here; on Android it schedules a new measure and layout pass
        /// for the view tree.
        /// </summary>
        public void RequestLayout()
        {
        }

        public static partial class MeasureSpec
        {
            public static int GetSize(int measureSpec) { return measureSpec & 0x3fffffff; }
            public static MeasureSpecMode GetMode(int measureSpec) { return (MeasureSpecMode)(measureSpec & unchecked((int)0xc0000000)); }
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) { return (size & 0x3fffffff) | (int)mode; }
        }
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 1073741824,
        AtMost = int.MinValue,
    }

    public partial class LayoutInflater
    {
        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        public static LayoutInflater FromContext(Context context)
        {
            return new LayoutInflater(context);
        }
    }
}

namespace Android.Content.Res
{
    public partial class Resources
    {
        public string GetString(int id)
        {
            return string.Empty;
        }

        public bool GetBoolean(int id)
        {
            return false;
        }
    }
}

namespace Android.Views
{
    public partial class View
    {
        public Java.Lang.Object Tag { get; set; }

        public View FindViewById(int id)
        {
            return FindViewTraversal(id);
        }
    }
}

namespace Android.Widget
{
    public partial class ImageView
    {
        public Android.Graphics.Drawables.Drawable Drawable { get; private set; }
        public int ImageResource { get; private set; }

        public void SetImageResource(int resId) { ImageResource = resId; Drawable = null; }
        public void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) { Drawable = drawable; ImageResource = 0; }
        /// <summary>
        /// The bitmap is dropped and Drawable reads null afterwards, unlike Android, which shows
        /// the bitmap wrapped as a BitmapDrawable.
        /// </summary>
        public void SetImageBitmap(Android.Graphics.Bitmap bitmap) { Drawable = null; ImageResource = 0; }
    }
}

namespace Android.Graphics
{
    public partial struct Color
    {
        public Color(int r, int g, int b, int a)
            : this((a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff))
        {
        }
    }
}
