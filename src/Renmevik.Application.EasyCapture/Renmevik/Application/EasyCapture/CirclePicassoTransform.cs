/*
 * Crops a bitmap to its centred square and paints that square as an anti-aliased circle, as a
 * Picasso transformation; Key is the string Picasso uses to tell this transformation's results
 * apart in its cache.
 */
using Android.Graphics;
using Java.Lang;
using Square.Picasso;
using System;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Circle picasso transform. The is a replacement of square.picassoImage.Circle
    /// </summary>
    public class CirclePicassoTransform : Java.Lang.Object, ITransformation
    {
        public CirclePicassoTransform() {
    }

    public Bitmap Transform(Bitmap source)
        {
            var size = System.Math.Min(source.Width, source.Height);

            // This centres the crop. For example, a 300x200 source gives a size of 200, with x =
            // 50 and y = 0.
            int x = (source.Width - size) / 2;
            int y = (source.Height - size) / 2;

            var squaredBitmap = Bitmap.CreateBitmap(source, x, y, size, size);
            // CreateBitmap may return the source itself when nothing is cut away, so the source is
            // recycled only when a separate square copy was made.
            if (squaredBitmap != source)
            {
                source.Recycle();
            }

            Bitmap bitmap = Bitmap.CreateBitmap(size, size, squaredBitmap.GetConfig());

            Canvas canvas = new Canvas(bitmap);
            Paint paint = new Paint();
            BitmapShader shader = new BitmapShader(squaredBitmap, Shader.TileMode.Clamp, Shader.TileMode.Clamp);
            paint.SetShader(shader);
            paint.AntiAlias = true;

            float r = size / 2f;
            canvas.DrawCircle(r, r, r, paint);

            // Once it has been drawn through the shader, the square copy is no longer needed; only
            // the circular bitmap leaves this method.
            squaredBitmap.Recycle();
            return bitmap;
        }

        public string Key
        {
            get
            {
                return "CroppedCircular()";
            }
        }
    }
}
