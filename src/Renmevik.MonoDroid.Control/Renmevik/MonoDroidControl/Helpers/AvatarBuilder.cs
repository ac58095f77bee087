/*
 * Renders a round avatar bitmap: a circle filled with the background colour and a white initial
 * centred over it. The hex-string overload parses the colour and returns null if anything fails,
 * including drawing.
 */
using Android.Content;
using Android.Graphics;
using System;

namespace Renmevik.MonoDroidControl.Helpers
{
	public class AvatarBuilder
	{
		public AvatarBuilder()
		{
		}

		public static Bitmap Build(Context context, string colorCode, string initial, Point size)
		{
			try
			{
				// Example: "#1A2B3C" gives r=26, g=43, b=60; fewer than six hex digits, non-hex
				// text or a null string is caught and yields null.
				var cc = colorCode.TrimStart('#');
				var r = int.Parse(cc.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
				var g = int.Parse(cc.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
				var b = int.Parse(cc.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);

				Color bgdcolor = new Color(r, g, b);
				return Build(context, bgdcolor, initial, size);
			}
			catch (Exception) { return null; }
		}

		public static Bitmap Build(Context context, Color bgdcolor, string initial, Point size)
		{
			Bitmap bitmap = Bitmap.CreateBitmap(size.X, size.Y, Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(bitmap);
			float density = context.Resources.DisplayMetrics.Density;

			Paint paint = new Paint();
			paint.Color = bgdcolor;
			// Centre and radius come from integer halves of the size, so for 48 by 48 the circle
			// sits at (24, 24) with radius 24.
			canvas.DrawCircle(size.X / 2, size.Y / 2, size.X / 2, paint);

			paint.Color = Color.White;
			paint.TextSize = 24 * density;

			Rect bounds = new Rect();
			// Only the first character is measured, so initial must be non-empty; the text is
			// placed so those bounds sit centred.
			paint.GetTextBounds(initial, 0, 1, bounds);
			var height = bounds.Height();
			var width = bounds.Width();
			float x = (size.X - width) / 2.0f;
			float y = (size.Y + height) / 2.0f;

			canvas.DrawText(initial, x, y, paint);

			return bitmap;
		}
	}
}
