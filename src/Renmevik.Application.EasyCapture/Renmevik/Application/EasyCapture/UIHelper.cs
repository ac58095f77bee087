/*
 * Static helpers shared by the UI code. They build Android colors and paints from model or
 * presenter colors and convert between density points and pixels. They also toggle the status bar
 * on an AppCompatActivity, check the device brand, hit-test screen coordinates against views, and
 * parse HTML with the right overload for the API level.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using Android.Graphics.Drawables;
using Renmevik.Control.Presenter;
using Renmevik.Model.Drawing;
using Renmevik.MonoX;
using Android.Runtime;
using AndroidX.Core.Content;
using Android.Text;
using System;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Creates helper static methods for easy recall throughout the application
	/// </summary>
	public static class UIHelper
	{
        public static Android.Graphics.Color GetColor(Renmevik.Model.Drawing.Color color)
        {
            // The model color is converted to its double form and then to bytes; the byte result's
            // alpha is kept.
            Renmevik.Model.Drawing.ColorByte cb = Renmevik.Model.Drawing.ColorHelper.GetColorByte(Renmevik.Model.Drawing.ColorHelper.GetColorDouble(color));
            return new Android.Graphics.Color(cb.R, cb.G, cb.B, cb.A);
        }

        public static Android.Graphics.Color ColorFromWhiteAlpha(float white, float alpha)
        {
            // Inputs are expected in 0..1; multiplying by 255.99999 maps 1.0 to 255 and 0.5 to 127
            // after truncation.
            byte wb = (byte)(white * 255.99999);
            byte ab = (byte)(alpha * 255.99999);

            return new Android.Graphics.Color(wb, wb, wb, ab);
        }

        /// <summary>
        /// Returns a new stroke-style Paint on every call; callers own it.
        /// </summary>
        public static Paint GetLinePaint(float lineWidth, byte r, byte g, byte b, byte a)
        {
            Paint result = new Paint();
            result.StrokeWidth = lineWidth;
            result.Color = new Android.Graphics.Color(r, g, b, a);
            result.SetStyle(Paint.Style.Stroke);

            return result;
        }

        public static Paint GetLinePaint(float lineWidth, Renmevik.Control.Presenter.Color c)
        {
            // Presenter colors carry no alpha here, so the line is opaque.
            return GetLinePaint(lineWidth, c.Red, c.Green, c.Blue, 255);
        }

        /// <summary>
        /// Fill-style Paint with zero stroke width, newly created on each call.
        /// </summary>
        public static Paint GetFillPaint(Android.Graphics.Color color)
        {
            Paint result = new Paint();
            result.StrokeWidth = 0;
            result.Color = color;
            result.SetStyle(Paint.Style.Fill);

            return result;
        }

        public static Paint GetFillPaint(byte r, byte g, byte b, byte a)
        {
            return GetFillPaint(new Android.Graphics.Color(r, g, b, a));
        }

        public static Paint GetFillPaint(Renmevik.Control.Presenter.Color c)
        {
            return GetFillPaint(c.Red, c.Green, c.Blue, 255);
        }

        public static RectF CreateRectF(float x, float y, float w, float h)
        {
            // Converts width and height to right and bottom: (10, 20, 30, 40) gives left 10, top
            // 20, right 40, bottom 60.
            return new RectF(x, y, x + w, y + h);
        }

        public static int PointsToPixels(Context context, int dots)
        {
            // Density-independent points to pixels, truncated: density 2.625 and 16 points give
            // 42.
            return (int)(context.Resources.DisplayMetrics.Density * dots);
        }

        public static float PointsToPixels(Context context, float dots)
        {
            return (float)(context.Resources.DisplayMetrics.Density * dots);
        }

        public static int PixelsToPoints(Context context, int pixels)
        {
            var density = context.Resources.DisplayMetrics.Density;
            // The reverse conversion, truncated toward zero; a zero density returns the input
            // unchanged instead of dividing by it.
            return density != 0 ? (int)(pixels / density) : pixels;
        }

        public static float PixelsToPoints(Context context, float pixels)
        {
            var density = context.Resources.DisplayMetrics.Density;
            return density != 0 ? pixels / density : pixels;
        }

        public static Drawable GetDrawable(Context context, int id)
        { 
            return ContextCompat.GetDrawable(context, id);
        }

        public static void HideStatusBar(Context context)
        {
            var activity = context as AndroidX.AppCompat.App.AppCompatActivity;
            // Acts only on an AppCompatActivity whose Java handle is live and whose window exists;
            // any other context is ignored.
            if (activity != null && activity.Handle != IntPtr.Zero && activity.Window != null)
            {
                View v = activity.Window.DecorView;
                if (v != null)
                    v.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.Fullscreen;
            }
        }

        public static void ShowStatusBar(Context context)
        {
            var activity = context as AndroidX.AppCompat.App.AppCompatActivity;
            if (activity != null && activity.Handle != IntPtr.Zero && activity.Window != null)
            {
                View v = activity.Window.DecorView;
                if (v != null)
                    v.SystemUiVisibility = 0;
            }
        }


        public static bool IsSamsungDevice()
        {
            // The device brand is compared case-insensitively against a fixed name; IsGoogleDevice
            // and IsSonyDevice follow the same pattern.
            return (string.Compare("Samsung", Build.Brand, true) == 0);
        }

        public static bool IsGoogleDevice()
        {
            return (string.Compare("google", Build.Brand, true) == 0);
        }

        public static bool IsSonyDevice()
        {
            return (string.Compare("sony", Build.Brand, true) == 0);
        }

        public static bool IsSamsungPhone(Android.Content.Res.Resources resources)
        {
            // True only when the screen layout is small or normal and the brand check also
            // matches.
            return ScreenLayout.IsSmallOrNormal(resources) && IsSamsungDevice();
        }

        public static string AddTrailingSpaceOnDevice(string label)
        {
            // Three spaces are appended to every label, whatever the device.
            string textLocaleFix = "   "; //Samsung fix label truncating in menu

            return label + textLocaleFix;
        }

        public static bool IsPointInsideView(float x, float y, View view)
        {
            if (view == null)
                return false;

            int[] location = new int[2];
            // Uses screen coordinates, so x and y must also be screen-relative, such as raw touch
            // positions.
            view.GetLocationOnScreen(location);
            int viewX = location[0];
            int viewY = location[1];

            // point is inside view bounds
            if ((x > viewX && x < (viewX + view.Width)) &&
                (y > viewY && y < (viewY + view.Height)))
            {
                return true;
            }

            return false;
        }

        public static bool IsPointInsideViewExt(float x, float y, View view, int tolerancePx)
        {
            if (view == null)
                return false;

            int[] location = new int[2];
            view.GetLocationOnScreen(location);
            int viewX = location[0];
            int viewY = location[1];

            // point is inside view bounds
            if ((x > viewX-tolerancePx && x < (viewX + view.Width+tolerancePx)) &&
                (y > viewY-tolerancePx && y < (viewY + view.Height+tolerancePx)))
            {
                return true;
            }

            return false;
        }

        public static Android.Graphics.Color GetColor(Context context, int resourceColor)
        {
            // Resolves the color resource through ContextCompat, which respects the context's
            // theme, and wraps the ARGB int.
            return new Android.Graphics.Color(ContextCompat.GetColor(context, resourceColor));
        }

        public static ISpanned FromHtml(string text)
        {
            // API 24 and later use the flags overload in legacy mode; older versions fall back to
            // the single-argument call.
            if ((int) Build.VERSION.SdkInt >= 24)
                return Html.FromHtml(text, FromHtmlOptions.ModeLegacy);

            return Html.FromHtml(text);
        }
    }
}
