// Stands in for Android.Widget.ImageView's scale type, view bounds and image alpha, and
// LinearLayout's orientation (Mono.Android): values are kept.
// Stands in for Android.Widget.ImageView.SetColorFilter and Android.Graphics.PorterDuffColorFilter
// (Mono.Android): the filter is kept.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public partial class ImageView
    {
        public ScaleType CurrentScaleType { get; private set; }

        public bool AdjustViewBounds { get; private set; }

        public int ImageAlpha { get; set; } = 255;

        public void SetScaleType(ScaleType scaleType)
        {
            CurrentScaleType = scaleType;
        }

        public void SetAdjustViewBounds(bool adjustViewBounds)
        {
            AdjustViewBounds = adjustViewBounds;
        }

        public sealed partial class ScaleType : Java.Lang.Object
        {
            public static readonly ScaleType Center = new ScaleType();
            public static readonly ScaleType CenterCrop = new ScaleType();
            public static readonly ScaleType CenterInside = new ScaleType();
            public static readonly ScaleType FitCenter = new ScaleType();
            public static readonly ScaleType FitXy = new ScaleType();
        }
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public partial class LinearLayout
    {
        public Orientation Orientation { get; set; }
    }
}

namespace Android.Graphics
{
    public partial class PorterDuffColorFilter : ColorFilter
    {

    }
}
