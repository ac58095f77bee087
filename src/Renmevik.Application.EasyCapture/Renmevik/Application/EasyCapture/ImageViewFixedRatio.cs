using Android.Content;
using Android.Util;
using Android.Widget;
using System;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Image view that shrinks one measured side so the content area keeps the aspect ratio from
	/// GetAspectRatio, with padding excluded.
	/// </summary>
	public class ImageViewFixedRatio : ImageView
	{
		public ImageViewFixedRatio(Context context) : base(context) { }
		public ImageViewFixedRatio(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
		public ImageViewFixedRatio(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}
		public ImageViewFixedRatio(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}


		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

			int originalWidth = MeasuredWidth;
			int originalHeight = MeasuredHeight;

			// net width and height due to padding		
			int netWidth = originalWidth - PaddingLeft - PaddingRight;

			// compute height given width and aspect ratio
			int heightForGivenWidth = (int)((originalHeight - PaddingTop - PaddingBottom) * GetAspectRatio());  // note int cast to avoid returning .9999 as 0

			// compute width given height and aspect ratio
			int widthForGivenHeight = (int)(netWidth / GetAspectRatio());  // note int cast to avoid returning .9999 as 0

			// If the net width is larger than that, height is the limit and the width shrinks;
			// otherwise width is the limit and the height is derived from it.
			if (netWidth > heightForGivenWidth)
			{
				// constrained by height
				originalWidth = heightForGivenWidth + PaddingLeft + PaddingRight;
			}
			else
			{
				// constrained by width
				originalHeight = widthForGivenHeight + PaddingTop + PaddingBottom;
			}

			SetMeasuredDimension(originalWidth, originalHeight);
		}


		// by default assume 1:1
		protected virtual double GetAspectRatio()
		{
			return 1.0;
		}
	}
}
