/*
 * Provides an RGB colour value and two palettes that map the tags Color1 to Color8 to concrete
 * colours in standard, dark and light shades. Color holds three bytes and converts to and from the
 * "#RRGGBB" form. Colors holds shared static instances for each shade, in a plain set and a
 * high-contrast set. The static constructor of Style builds DefaultStyle from the plain set and
 * HighContrastStyle from the high-contrast set, with one dictionary per shade. Lookups go by
 * ColorTag or by the tag's name as a string.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Renmevik.Model.Presenter;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// A mutable reference type: one instance can be stored in several places, so changing its
    /// channels affects every holder, including the Style dictionaries that share the Colors
    /// fields.
    /// </summary>
    public class Color
    {
        public Byte Red{ get; set; }

        public Byte Green{ get; set; }

        public Byte Blue{ get; set; }

        /// <summary>
        /// Builds a new instance from three channel bytes; each call returns a separate object.
        /// </summary>
        public static Color FromHex(Byte r, Byte g, Byte b)
        {
            return new Color() {
                Red = r,
                Green = g,
                Blue = b
            };
        }

        /// <summary>
        /// Each channel is written as two upper-case hex digits, so Colors.Red (158, 54, 0) gives
        /// "#9E3600". The output always has seven characters and is accepted by TryParse.
        /// </summary>
        public override string ToString ()
        {
            return "#" + this.Red.ToString("X2") + this.Green.ToString("X2") + this.Blue.ToString("X2");
        }

        /// <summary>
        /// Accepts a seven-character string made of '#' and three two-digit hex pairs, in either
        /// letter case, so "#9e3600" gives 158, 54, 0. HexNumber also allows leading and trailing
        /// white space, so a pair such as " 9" parses as 9. On any failure the method returns
        /// false, and c is still a new Color with all channels at zero, never null.
        /// </summary>
        public static Boolean TryParse(string v, out Color c)
        {
            c = new Color();
            bool result = false;
            Byte red, green, blue;
            // The length check runs before any Substring call, so shorter input returns false
            // instead of throwing.
            if (!String.IsNullOrEmpty(v) && (v[0] == '#') && (v.Length == 7) && (Byte.TryParse(v.Substring(1, 2), System.Globalization.NumberStyles.HexNumber, null, out red)
                && (Byte.TryParse(v.Substring(3, 2), System.Globalization.NumberStyles.HexNumber, null, out green)))
                && (Byte.TryParse(v.Substring(5, 2), System.Globalization.NumberStyles.HexNumber, null, out blue)))
            {
                c.Red = red;
                c.Green = green;
                c.Blue = blue;
                result = true;
            }

            return result;
        }
    }

    /// <summary>
    /// Every member is a public static field set by its field initializer, so the instance
    /// constructor adds nothing. Each field is a single shared Color instance that Style's
    /// dictionaries also reference.
    /// </summary>
    public class Colors
    {
        public Colors ()
        {
        }

        /// <summary>
        /// Plain, Light and Dark fields give three shades for each of eight names. Style maps these
        /// names to Color1 through Color8 in the order listed here.
        /// </summary>
        public static Color Red = Color.FromHex (158, 54, 0);

        public static Color Orange = Color.FromHex (204, 51, 0);

        public static Color Yellow = Color.FromHex (244, 172, 46);

        public static Color Green = Color.FromHex (108, 198, 28);

        public static Color Cyan = Color.FromHex ( 66, 190, 182);

        public static Color Blue = Color.FromHex ( 96, 154, 198);

        public static Color Violet = Color.FromHex ( 95,  78, 116);

        public static Color Magenta = Color.FromHex ( 98,  98,  98);

        public static Color RedLight = Color.FromHex (187, 115,  77);

        public static Color OrangeLight = Color.FromHex (219, 113,  77);

        public static Color YellowLight = Color.FromHex (247, 197, 109);

        public static Color GreenLight = Color.FromHex (152, 215,  97);

        public static Color CyanLight = Color.FromHex (123, 210, 204);

        public static Color BlueLight = Color.FromHex (144, 184, 215);

        public static Color VioletLight = Color.FromHex (143, 131, 158);

        public static Color MagentaLight = Color.FromHex (145, 145, 145);

        public static Color RedDark = Color.FromHex (128,  32,   0);

        public static Color OrangeDark = Color.FromHex (183,  30,   0);

        public static Color YellowDark = Color.FromHex (238, 144,  27);

        public static Color GreenDark = Color.FromHex ( 77, 176,  15);

        public static Color CyanDark = Color.FromHex ( 41, 166, 156);

        public static Color BlueDark = Color.FromHex ( 66, 123, 167);

        public static Color VioletDark = Color.FromHex ( 65,  51,  84);

        public static Color MagentaDark = Color.FromHex ( 68,  68,  68);

        /// <summary>
        /// The high-contrast set uses only the channel values 0, 63, 127 and 255.
        /// </summary>
        public static Color HighContrastRed = Color.FromHex (255,   0, 0);

        public static Color HighContrastOrange = Color.FromHex (255, 127, 0);

        public static Color HighContrastYellow = Color.FromHex (255, 255, 0);

        public static Color HighContrastGreen = Color.FromHex (  0, 255, 0);

        public static Color HighContrastCyan = Color.FromHex (  0, 255, 255);

        public static Color HighContrastBlue = Color.FromHex (  0, 0, 255);

        public static Color HighContrastViolet = Color.FromHex (127,   0, 255);

        public static Color HighContrastMagenta = Color.FromHex (255,   0, 255);

        public static Color HighContrastRedLight = Color.FromHex (255,  63,  63);

        public static Color HighContrastOrangeLight = Color.FromHex (255, 127,  63);

        public static Color HighContrastYellowLight = Color.FromHex (255, 255,  63);

        public static Color HighContrastGreenLight = Color.FromHex ( 63, 255,  63);

        public static Color HighContrastCyanLight = Color.FromHex ( 63, 255, 255);

        public static Color HighContrastBlueLight = Color.FromHex ( 63,  63, 255);

        public static Color HighContrastVioletLight = Color.FromHex (127,  63, 255);

        public static Color HighContrastMagentaLight = Color.FromHex (255,  63, 255);

        public static Color HighContrastRedDark = Color.FromHex (127,   0,   0);

        public static Color HighContrastOrangeDark = Color.FromHex (127,  63,   0);

        public static Color HighContrastYellowDark = Color.FromHex (127, 127,   0);

        public static Color HighContrastGreenDark = Color.FromHex (  0, 127,   0);

        public static Color HighContrastCyanDark = Color.FromHex (  0, 127, 127);

        public static Color HighContrastBlueDark = Color.FromHex (  0,   0, 127);

        public static Color HighContrastVioletDark = Color.FromHex ( 63,   0, 127);

        public static Color HighContrastMagentaDark = Color.FromHex (127,   0, 127);


    }

    /// <summary>
    /// A Style holds three dictionaries keyed by ColorTag, one per shade. Only the two instances
    /// built in the static constructor have them filled. A Style made with the implicit public
    /// constructor holds null dictionaries, and any lookup on it throws NullReferenceException.
    /// </summary>
    public class Style
    {
        private static Style m_defaultStyle;

        private static Style m_highContrastStyle;

        /// <summary>
        /// Runs once before Style is first used, so DefaultStyle and HighContrastStyle are already
        /// built when read. The object initializers can set the private fields because they run
        /// inside the class. Both instances map Color1 to Color8 in the same order: Red, Orange,
        /// Yellow, Green, Cyan, Blue, Violet, Magenta.
        /// </summary>
        static Style ()
        {
            m_defaultStyle = new Style () {
                m_standardColors = new Dictionary<ColorTag, Control.Presenter.Color>() {
                    { ColorTag.Color1, Colors.Red },
                    { ColorTag.Color2, Colors.Orange },
                    { ColorTag.Color3, Colors.Yellow },
                    { ColorTag.Color4, Colors.Green },
                    { ColorTag.Color5, Colors.Cyan },
                    { ColorTag.Color6, Colors.Blue },
                    { ColorTag.Color7, Colors.Violet },
                    { ColorTag.Color8, Colors.Magenta }
                },
                m_darkColors = new Dictionary<ColorTag, Control.Presenter.Color>() {
                    { ColorTag.Color1, Colors.RedDark },
                    { ColorTag.Color2, Colors.OrangeDark },
                    { ColorTag.Color3, Colors.YellowDark },
                    { ColorTag.Color4, Colors.GreenDark },
                    { ColorTag.Color5, Colors.CyanDark },
                    { ColorTag.Color6, Colors.BlueDark },
                    { ColorTag.Color7, Colors.VioletDark },
                    { ColorTag.Color8, Colors.MagentaDark }
                },
                m_lightColors = new Dictionary<ColorTag, Control.Presenter.Color>() {
                    { ColorTag.Color1, Colors.RedLight },
                    { ColorTag.Color2, Colors.OrangeLight },
                    { ColorTag.Color3, Colors.YellowLight },
                    { ColorTag.Color4, Colors.GreenLight },
                    { ColorTag.Color5, Colors.CyanLight },
                    { ColorTag.Color6, Colors.BlueLight },
                    { ColorTag.Color7, Colors.VioletLight },
                    { ColorTag.Color8, Colors.MagentaLight }
                }
            };

            m_highContrastStyle = new Style() {
                m_standardColors = new Dictionary<ColorTag, Control.Presenter.Color>() {
                    { ColorTag.Color1, Colors.HighContrastRed },
                    { ColorTag.Color2, Colors.HighContrastOrange },
                    { ColorTag.Color3, Colors.HighContrastYellow },
                    { ColorTag.Color4, Colors.HighContrastGreen },
                    { ColorTag.Color5, Colors.HighContrastCyan },
                    { ColorTag.Color6, Colors.HighContrastBlue },
                    { ColorTag.Color7, Colors.HighContrastViolet },
                    { ColorTag.Color8, Colors.HighContrastMagenta }
                },
                m_darkColors = new Dictionary<ColorTag, Control.Presenter.Color>() {
                    { ColorTag.Color1, Colors.HighContrastRedDark },
                    { ColorTag.Color2, Colors.HighContrastOrangeDark },
                    { ColorTag.Color3, Colors.HighContrastYellowDark },
                    { ColorTag.Color4, Colors.HighContrastGreenDark },
                    { ColorTag.Color5, Colors.HighContrastCyanDark },
                    { ColorTag.Color6, Colors.HighContrastBlueDark },
                    { ColorTag.Color7, Colors.HighContrastVioletDark },
                    { ColorTag.Color8, Colors.HighContrastMagentaDark }
                },
                m_lightColors = new Dictionary<ColorTag, Control.Presenter.Color>() {
                    { ColorTag.Color1, Colors.HighContrastRedLight },
                    { ColorTag.Color2, Colors.HighContrastOrangeLight },
                    { ColorTag.Color3, Colors.HighContrastYellowLight },
                    { ColorTag.Color4, Colors.HighContrastGreenLight },
                    { ColorTag.Color5, Colors.HighContrastCyanLight },
                    { ColorTag.Color6, Colors.HighContrastBlueLight },
                    { ColorTag.Color7, Colors.HighContrastVioletLight },
                    { ColorTag.Color8, Colors.HighContrastMagentaLight }
                }
            };
        }

        public static Style DefaultStyle 
        {
            get
            {
                return m_defaultStyle;
            }
        }

        public static Style HighContrastStyle
        {
            get
            {
                return m_highContrastStyle;
            }
        }

        /// <summary>
        /// These fields are assigned only by the static constructor, and no method in this class
        /// replaces or edits them afterwards.
        /// </summary>
        private IDictionary<ColorTag, Color> m_darkColors;

        private IDictionary<ColorTag, Color> m_standardColors;

        private IDictionary<ColorTag, Color> m_lightColors;

        /// <summary>
        /// All the instance lookups share GetColor; the tag and string overloads differ only in how
        /// the key is obtained. Each throws InvalidOperationException for a key that is not in the
        /// chosen dictionary.
        /// </summary>
        public Color GetStyleStandardColor(ColorTag colorTag)
        {
            return GetColor (colorTag, m_standardColors);
        }

        public Color GetStyleDarkColor(ColorTag colorTag)
        {
            return GetColor (colorTag, m_darkColors);
        }

        public Color GetStyleLightColor(ColorTag colorTag)
        {
            return GetColor (colorTag, m_lightColors);
        }

        public Color GetStyleStandardColor(string color)
        {
            return GetColor (color, m_standardColors);
        }

        public Color GetStyleLightColor(string color)
        {
            return GetColor (color, m_lightColors);
        }

        public Color GetStyleDarkColor(string color)
        {
            return GetColor (color, m_darkColors);
        }

        /// <summary>
        /// Accepts an enum member name such as "Color1", matched case-sensitively. A string of digits
        /// also parses, because Enum.TryParse takes numeric text, but it then throws at the
        /// dictionary lookup unless it names one of the eight tags.
        /// </summary>
        private Color GetColor(String color, IDictionary<ColorTag,Color> colors)
        {
            if (String.IsNullOrEmpty (color)) {
                throw new InvalidOperationException ("You should not call this method for this value");
            }
            // The -1 start value does not survive, because Enum.TryParse always assigns its out
            // parameter, even on failure.
            ColorTag colorTag = (ColorTag)(-1);
            if (!Enum.TryParse (color, out colorTag)) {
                throw new InvalidOperationException ("You should not call this method for this value");
            }
            return GetColor (colorTag, colors);            
        }

        /// <summary>
        /// TryGetValue avoids KeyNotFoundException, so every missing tag surfaces as the same
        /// InvalidOperationException. For example, (ColorTag)(-1) or any value outside Color1 to
        /// Color8 throws here.
        /// </summary>
        private Color GetColor(ColorTag colorTag, IDictionary<ColorTag,Color> colors)
        {
            Color color;
            if (!colors.TryGetValue(colorTag, out color)) {
                throw new InvalidOperationException ("You should not call this method for this value");
            }
            return color;
        }

        /// <summary>
        /// Treats -1 as the marker for no colour. Any other value counts as defined here, even one
        /// that the dictionaries do not hold and that GetColor would reject.
        /// </summary>
        public static bool IsColorDefined (ColorTag colorTag)
        {
            return colorTag != (ColorTag)(-1);
        }

        /// <summary>
        /// None of these static shortcuts consult HighContrastStyle; high-contrast colours come
        /// only from that instance's own methods.
        /// </summary>
        public static Color GetDarkColor(ColorTag colorTag)
        {
            return DefaultStyle.GetStyleDarkColor(colorTag);
        }

        public static Color GetStandardColor(ColorTag colorTag)
        {
            return DefaultStyle.GetStyleStandardColor(colorTag);
        }

        public static Color GetLightColor(ColorTag colorTag)
        {
            return DefaultStyle.GetStyleLightColor(colorTag);
        }

        public static Color GetLightColor(string color)
        {
            return DefaultStyle.GetStyleLightColor(color);
        }

        public static Color GetStandardColor(string color)
        {
            return DefaultStyle.GetStyleStandardColor(color);
        }

        public static Color GetDarkColor(string color)
        {
            return DefaultStyle.GetStyleDarkColor(color);
        }
    }
}
