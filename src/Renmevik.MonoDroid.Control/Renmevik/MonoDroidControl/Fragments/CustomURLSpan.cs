/*
 * A clickable link span that drops the underline and draws in one fixed RGB colour, overriding the
 * styling the base class applies.
 */
using Android.Graphics;
using Android.Text.Style;
using Android.Text;

namespace Renmevik.MonoDroidControl.Fragments
{
    public class CustomURLSpan : URLSpan
    {
        public CustomURLSpan(string url)
            : base(url)
        {
        }

        /// <summary>
        /// The base call runs first, so these assignments win over its link styling.
        /// </summary>
        public override void UpdateDrawState(TextPaint ds)
        {

            base.UpdateDrawState(ds);

            // Underline is the default.

            ds.UnderlineText = false;
            ds.LinkColor = (int)new Color(51, 153, 255);
            ds.Color = new Color(51, 153, 255);
        }
    }
}
