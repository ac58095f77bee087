/*
 * Supplies a 4:3 ratio to the fixed-ratio image view, whose measuring treats the ratio as width
 * divided by height and shrinks one side to fit it.
 */
using Android.Util;
using Android.Widget;
using System;

namespace Renmevik.Application.EasyCapture
{
	public class ImageView43ratio : ImageViewFixedRatio
	{
		const double ASPECT_RATIO_4_3 = (double)(4.0 / 3.0);


		public ImageView43ratio(Android.Content.Context context) : base(context)
		{
		}


		public ImageView43ratio(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}


		public ImageView43ratio(Android.Content.Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}


		public ImageView43ratio(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}


		protected override double GetAspectRatio()
		{
			// With no padding, a view measured 400 by 600 gets a height of 400 / (4/3) = 300,
			// because 400 is not more than 600 × 4/3 = 800.
			return ASPECT_RATIO_4_3;
		}
	}
}
