/*
 * A ViewGroup that can serve as the media component's interaction container; its OnLayout is
 * empty, so it never positions or sizes its child views itself.
 */
using Android.Content;
using Android.Util;
using Android.Views;

namespace Renmevik.Application.EasyCapture
{
    public class InteractionContainer : ViewGroup, Component.Media.IInteractionContainer
    {
        public InteractionContainer (Context context)
            : base (context)
        {
        }

        public InteractionContainer (Context context, IAttributeSet attrs)
            : base (context, attrs)
        {
        }

        protected override void OnLayout (bool changed, int l, int t, int r, int b)
        {
        }
    }
}
