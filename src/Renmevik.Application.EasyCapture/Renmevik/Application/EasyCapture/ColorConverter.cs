/*
 * Converts a presenter color to an Android color. The first overload is fully opaque; the second
 * takes an alpha, cast to byte, so 256 wraps to 0.
 */
using Android.Graphics;
using Renmevik.Control.Presenter;

namespace Renmevik.Application.EasyCapture
{
    public static class ColorConverter
    {
        public static Android.Graphics.Color ToColor(Renmevik.Control.Presenter.Color c)
        {
            return new Android.Graphics.Color(c.Red, c.Green, c.Blue, (byte)255);
        }

        public static Android.Graphics.Color ToColor(Renmevik.Control.Presenter.Color c, int alpha)
        {
            return new Android.Graphics.Color(c.Red, c.Green, c.Blue, (byte)alpha);
        }
    }
}
