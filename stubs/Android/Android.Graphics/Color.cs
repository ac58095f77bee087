// Stands in for Android.Graphics.Color (Mono.Android): a 32-bit ARGB colour.
namespace Android.Graphics
{
    public partial struct Color
    {
        /// <summary>
        /// Holds a colour as one packed ARGB int with alpha in the top byte: Argb(0x80, 1, 2, 3)
        /// gives 0x80010203.
        /// </summary>
        private int m_argb;

        public Color(int argb)
        {
            m_argb = argb;
        }

        public static Color Transparent
        {
            get { return new Color(0); }
        }

        public static Color White
        {
            get { return new Color(unchecked((int)0xFFFFFFFF)); }
        }

        public static Color Black
        {
            get { return new Color(unchecked((int)0xFF000000)); }
        }

        public static Color Argb(int alpha, int red, int green, int blue)
        {
            return new Color(((alpha & 0xff) << 24) | ((red & 0xff) << 16) | ((green & 0xff) << 8) | (blue & 0xff));
        }

        public static Color Rgb(int red, int green, int blue)
        {
            return Argb(0xff, red, green, blue);
        }

        public byte A
        {
            get { return (byte)(m_argb >> 24); }
            set { m_argb = (m_argb & 0x00ffffff) | (value << 24); }
        }

        public byte R
        {
            get { return (byte)(m_argb >> 16); }
        }

        public byte G
        {
            get { return (byte)(m_argb >> 8); }
        }

        public byte B
        {
            get { return (byte)m_argb; }
        }

        public int ToArgb()
        {
            return m_argb;
        }
    }
}
