/*
 * A RelativeLayout that also implements ICompositionContainer and adds no behaviour of its own;
 * both constructors pass the context, and optionally the XML attributes, straight to the base
 * layout.
 */
using Android.Content;
using Android.Util;
using Android.Widget;

using Renmevik.Component.Media;

namespace Renmevik.Application.EasyCapture
{
    public class CompositionContainer : RelativeLayout, ICompositionContainer
    {
        public CompositionContainer(Context context) : base(context)
        {
        }

        public CompositionContainer(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
