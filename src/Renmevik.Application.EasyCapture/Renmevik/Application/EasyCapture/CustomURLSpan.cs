/*
 * Link span that keeps the normal link behavior but draws its text without an underline, in one
 * fixed blue for both link and text color.
 */
using Android.Content;
using Android.Net;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;

namespace Renmevik.Application.EasyCapture
{
	public class CustomURLSpan : URLSpan
	{
		public CustomURLSpan(string url) : base(url)
		{
		}

		public override void UpdateDrawState(TextPaint ds)
		{
			base.UpdateDrawState(ds);
			ds.UnderlineText = false;
			ds.LinkColor = new Android.Graphics.Color(55, 108, 231);
			ds.Color = new Android.Graphics.Color(55, 108, 231);
		}
	}
}
