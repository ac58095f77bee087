// Stands in for Java.Lang.Integer and Java.Lang.Long (Mono.Android, java.lang.Integer/Long): the
// boxed values and their decimal parsing (NumberFormatException becomes .NET's FormatException).
using System.Globalization;

namespace Java.Lang
{
    public sealed partial class Integer : Object
    {
        private readonly int m_value;

        public Integer(int value)
        {
            m_value = value;
        }

        public static int ParseInt(string s)
        {
            return int.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
        }

        public static explicit operator int(Integer value)
        {
            return value.m_value;
        }
    }

    public sealed partial class Long : Object
    {
        public static long ParseLong(string s)
        {
            return long.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
        }
    }
}
