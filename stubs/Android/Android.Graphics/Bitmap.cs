// Stands in for Android.Graphics.Bitmap and BitmapFactory (Mono.Android, android.graphics): a
// bitmap is its size, its pixel format and its pixels in a byte array (cleared by EraseColor). No
// image codec stands here: decoding gives null and compressing writes nothing and gives false, as
// Android does for data it cannot decode or encode.
using System;

namespace Android.Graphics
{
    public sealed partial class Bitmap : Java.Lang.Object
    {
        public enum Config
        {
            Alpha8 = 1,
            Rgb565 = 3,
            Argb4444 = 4,
            Argb8888 = 5,
        }

        public enum CompressFormat
        {
            Jpeg = 0,
            Png = 1,
            Webp = 2,
        }

        private readonly byte[] m_pixels;
        private readonly Config m_config;

        private Bitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0)
                throw new Java.Lang.IllegalArgumentException("width and height must be > 0");
            Width = width;
            Height = height;
            m_config = config;
            m_pixels = new byte[width * height * BytesPerPixel(config)];
            HasAlpha = config != Config.Rgb565;
        }

        private static int BytesPerPixel(Config config)
        {
            switch (config)
            {
                case Config.Alpha8:
                    return 1;
                case Config.Rgb565:
                case Config.Argb4444:
                    return 2;
                default:
                    return 4;
            }
        }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            return new Bitmap(width, height, config);
        }

        // A region of the source: here a blank bitmap of the region's size (no pixels are copied).
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height)
        {
            return new Bitmap(width, height, source.GetConfig());
        }

        /// <summary>
        /// A new bitmap of the given size in the source's format (no pixels are resampled: there is
        /// no rasteriser here).
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            return new Bitmap(dstWidth, dstHeight, src.m_config);
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public bool HasAlpha { get; set; }

        public bool IsRecycled { get; private set; }

        public Config GetConfig()
        {
            return m_config;
        }

        public int ByteCount
        {
            get { return m_pixels.Length; }
        }

        public void EraseColor(Color c)
        {
            int argb = c.ToArgb();
            int bytesPerPixel = BytesPerPixel(m_config);
            for (int i = 0; i < m_pixels.Length; i += bytesPerPixel)
            {
                if (bytesPerPixel == 1)
                {
                    m_pixels[i] = (byte)(argb >> 24);
                }
                else if (bytesPerPixel == 4)
                {
                    m_pixels[i] = (byte)(argb >> 16);
                    m_pixels[i + 1] = (byte)(argb >> 8);
                    m_pixels[i + 2] = (byte)argb;
                    m_pixels[i + 3] = (byte)(argb >> 24);
                }
                else
                {
                    m_pixels[i] = 0;
                    m_pixels[i + 1] = 0;
                }
            }
        }

        public void CopyPixelsFromBuffer(Java.Nio.Buffer src)
        {
            var bytes = (Java.Nio.ByteBuffer)src;
            bytes.Get(m_pixels, 0, Math.Min(m_pixels.Length, bytes.Remaining()));
        }

        public bool Compress(CompressFormat format, int quality, System.IO.Stream stream)
        {
            return false;
        }

        public void Recycle()
        {
            IsRecycled = true;
        }
    }

    public static partial class BitmapFactory
    {
        public partial class Options : Java.Lang.Object
        {
            public Bitmap.Config InPreferredConfig;
        }

        public static Bitmap DecodeFile(string pathName)
        {
            return null;
        }

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            return null;
        }

        public static Bitmap DecodeStream(System.IO.Stream stream)
        {
            return null;
        }
    }
}
