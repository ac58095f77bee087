/*
 * Replaces the height constraint with AtMost at the largest size a measure spec can hold. The top
 * two bits store the mode, hence the shift by 2. As a result, the grid measures the full height of
 * all its rows instead of limiting itself and scrolling.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace Renmevik.Application.EasyCapture
{
    public class InnerGridView : GridView
    {
        public InnerGridView(Context context) : base(context)
        {
        }

        public InnerGridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public InnerGridView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int heightSpec = View.MeasureSpec.MakeMeasureSpec(Int32.MaxValue >> 2, MeasureSpecMode.AtMost);
            base.OnMeasure(widthMeasureSpec, heightSpec);
        }
    }
}
