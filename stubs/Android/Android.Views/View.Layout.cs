// Stands in for the layout side of Android.Views.View and ViewGroup (Mono.Android): the inflation and
// JNI constructors, measuring, padding and the layout/draw callbacks a custom view overrides. No
// layout pass runs here; measured sizes are what the view last set.
using System;

namespace Android.Views
{
    public partial class View
    {
        /// <summary>
        /// The attribute set and style are ignored, so no id, padding or other value from the
        /// attributes reaches the view, unlike Android, which applies them.
        /// </summary>
        public View(Android.Content.Context context, Android.Util.IAttributeSet attrs)
            : this(context)
        {
        }

        public View(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyle)
            : this(context)
        {
        }

        public View(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : this((Android.Content.Context)null)
        {
        }

        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        /// <summary>
        /// Does nothing here, so MeasuredWidth and MeasuredHeight stay 0 until a view sets them;
        /// Android's default sets a measured size from the measure specs.
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        protected virtual void OnDraw(Android.Graphics.Canvas canvas)
        {
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }

        protected virtual void OnDetachedFromWindow()
        {
        }

        protected virtual void OnAttachedToWindow()
        {
        }

        protected virtual void OnFinishInflate()
        {
        }
    }

    public partial class ViewGroup
    {
        public ViewGroup(Android.Content.Context context, Android.Util.IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public ViewGroup(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        public ViewGroup(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}
