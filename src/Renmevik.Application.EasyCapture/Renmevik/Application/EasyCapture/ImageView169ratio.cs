/*
 * Supplies a fixed 16:9 ratio to the ImageViewFixedRatio base class by overriding GetAspectRatio;
 * each constructor only forwards its arguments to the matching base constructor.
 */
using Android.Content;
using Android.Util;

namespace Renmevik.Application.EasyCapture
{
    public class ImageView169ratio : ImageViewFixedRatio
    {
        // ReSharper disable InconsistentNaming
        private const double ASPECT_RATIO_16_9 = 16.0 / 9.0;
        // ReSharper restore InconsistentNaming

        public ImageView169ratio(Context context) : base(context)
        {
        }
        public ImageView169ratio(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
        public ImageView169ratio(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        /// <summary>
        /// Xamarin.Android uses this constructor when it wraps an existing Java object in a managed
        /// instance.
        /// </summary>
        public ImageView169ratio(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #region ImageViewFixedRatio overrides

        protected override double GetAspectRatio()
        {
            // 16.0 / 9.0 is about 1.778.
            return ASPECT_RATIO_16_9;
        }

        #endregion
    }
}
