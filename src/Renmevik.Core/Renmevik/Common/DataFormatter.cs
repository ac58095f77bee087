using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Renmevik.Common
{
    /// <summary>
    /// Turns times, dates, sizes and texts into the strings shown to the user.
    /// </summary>
    public static class DataFormatter
    {
        public enum ReferenceTimeFormat
        {
            /// <summary>
            /// Two decimals, fine enough to tell apart the frames of the usual video rates.
            /// </summary>
            FrameRateBased
        }

        public enum FileSizeUnit
        {
            B,
            KB,
            MB,
            GB
        }

        /// <summary>
        /// Durations in lists are shown in whole seconds.
        /// </summary>
        public const int DEFAULT_DURATION_DECIMALS_FORMATTER = 0;

        /// <summary>
        /// The culture's short date with the year on two digits (see FormatDateTime).
        /// </summary>
        public const string YEAR_DATE_ON_2_DIGIT_FORMATTER = "{0:d__}";

        /// <summary>
        /// The hyperlink code written by CreateHyperlinkCode: [url="link" target="target"]text[/url].
        /// </summary>
        private const string LinkPattern = @"\[url=""(?<link>(.|\n)*?)""\s*(target=""(?<target>(.|\n)*?)"")?](?<text>(.|\n)*?)\[\/url\]";

        public static string FormatReferenceTime(long referenceTime, int decimals)
        {
            return FormatReferenceTime(referenceTime, decimals, false);
        }

        public static string FormatReferenceTime(long referenceTime, ReferenceTimeFormat format, bool roundUp)
        {
            return FormatReferenceTime(referenceTime, 2, roundUp);
        }

        public static string FormatReferenceTime(long referenceTime, int decimals, bool roundUp)
        {
            return FormatReferenceTime(referenceTime, decimals, roundUp, false, string.Empty, string.Empty);
        }

        /// <summary>
        /// Shows a reference time as m:ss, or h:mm:ss from one hour on or when forceHours is set,
        /// with the given number of decimals: 65.25 s with 2 decimals gives "1:05.25". Decimals are
        /// cut; roundUp rounds up to the last decimal shown instead, so that a duration is never
        /// shown shorter than it is. A negative time starts with "-", a positive one with
        /// positiveSign and zero with zeroSign.
        /// </summary>
        public static string FormatReferenceTime(long referenceTime, int decimals, bool roundUp, bool forceHours, string positiveSign, string zeroSign)
        {
            if (roundUp)
            {
                long unit = DecimalUnit(decimals);
                referenceTime = (long)System.Math.Ceiling((double)referenceTime / unit) * unit;
            }

            string sign = referenceTime > 0 ? positiveSign : (referenceTime == 0 ? zeroSign : string.Empty);
            string format = (forceHours ? "H_MM_SS" : "h_M_SS") + (decimals > 0 ? "_" + new string('0', decimals) : string.Empty);
            return sign + FormatReferenceTimeHMS(referenceTime, format);
        }

        /// <summary>
        /// Formats a reference time by a time format key without its prefix, such as "H_MM_SS_00".
        /// Each letter group is a field (H hours, M minutes, S seconds), joined by ':'. The first
        /// field shown holds the whole amount (MM_SS shows 62 minutes as "62:05") and is padded to
        /// as many digits as it has letters; the later ones have two digits. A lower-case field is
        /// left out while nothing is shown before it and it is zero: h_M_SS gives "2:05", and
        /// "1:02:05" from one hour on. A last group of zeros adds as many decimals, cut, not
        /// rounded. A negative time starts with "-".
        /// </summary>
        public static string FormatReferenceTimeHMS(long referenceTime, string format)
        {
            string[] fields = format.Split('_');
            int fieldCount = fields.Length;
            int decimals = 0;
            if (fields[fieldCount - 1].StartsWith("0"))
            {
                decimals = fields[fieldCount - 1].Length;
                fieldCount--;
            }

            long time = System.Math.Abs(referenceTime);
            long seconds = time / TimeConversion.SecondToReferenceTimeFactor;
            StringBuilder text = new StringBuilder(referenceTime < 0 ? "-" : string.Empty);
            bool leading = true;

            for (int i = 0; i < fieldCount; i++)
            {
                string field = fields[i];
                char letter = char.ToUpperInvariant(field[0]);
                long value = seconds / (letter == 'H' ? 3600 : (letter == 'M' ? 60 : 1));

                if (leading)
                {
                    if (char.IsLower(field[0]) && value == 0)
                    {
                        continue;
                    }
                    text.Append(value.ToString(new string('0', field.Length), CultureInfo.InvariantCulture));
                    leading = false;
                }
                else
                {
                    text.Append(':').Append((value % 60).ToString("00", CultureInfo.InvariantCulture));
                }
            }

            if (decimals > 0)
            {
                long fraction = (time % TimeConversion.SecondToReferenceTimeFactor) / DecimalUnit(decimals);
                text.Append('.').Append(fraction.ToString(new string('0', decimals), CultureInfo.InvariantCulture));
            }

            return text.ToString();
        }

        /// <summary>
        /// FormatReferenceTimeHMS for a time in seconds.
        /// </summary>
        public static string FormatTimeHMS(double seconds, string format)
        {
            return FormatReferenceTimeHMS(TimeConversion.SecondsToReferenceTime(seconds), format);
        }

        /// <summary>
        /// string.Format with the culture. A standard date format letter followed by "__", such as
        /// "{0:d__}" or "{0:G__}", stands for that culture pattern with the year on two digits.
        /// </summary>
        public static string FormatDateTime(DateTime dateTime, string format, CultureInfo culture)
        {
            string cultureFormat = Regex.Replace(format, @"\{(\d+):(\w)__\}", m =>
                "{" + m.Groups[1].Value + ":" + culture.DateTimeFormat.GetAllDateTimePatterns(m.Groups[2].Value[0])[0].Replace("yyyy", "yy") + "}");
            return string.Format(culture, cultureFormat, dateTime);
        }

        /// <summary>
        /// Puts the short date of the week's first day into format, such as "Week of {0}".
        /// </summary>
        public static string FormatCalendarWeek(DateTime weekStart, string format, CultureInfo culture)
        {
            return string.Format(culture, format, weekStart.ToString("d", culture));
        }

        /// <summary>
        /// DateTime.MinValue, the empty date, stands for a validity without end and gives
        /// unlimitedText.
        /// </summary>
        public static string FormatExpirationDate(DateTime expirationDate, string format, string unlimitedText, CultureInfo culture)
        {
            if (expirationDate == DateTime.MinValue)
            {
                return unlimitedText;
            }

            return FormatDateTime(expirationDate, format, culture);
        }

        /// <summary>
        /// The default name of an item: its date and time, short, in the user's culture.
        /// </summary>
        public static string FormatNameBasedOnDateTime(DateTime dateTime)
        {
            return string.Format(CultureInfo.CurrentCulture, "{0:g}", dateTime);
        }

        /// <summary>
        /// A name for files and items that sorts by time: the universal sortable layout with '-'
        /// for ':', which file names cannot hold, e.g. "2024-03-05 14-07-09".
        /// </summary>
        public static string CreateUniversalSortableNameFromDateTime(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH-mm-ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Uses the largest unit, up to GB, that the size reaches: 1536 gives "1.5 KB".
        /// </summary>
        public static string FormatByteSize(double byteSize)
        {
            FileSizeUnit unit = FileSizeUnit.B;
            while (unit < FileSizeUnit.GB && byteSize >= System.Math.Pow(1024, (int)unit + 1))
            {
                unit++;
            }

            return FormatByteSize(byteSize, unit);
        }

        /// <summary>
        /// The size in the given unit (1024 of the one below), with up to two decimals.
        /// </summary>
        public static string FormatByteSize(double byteSize, FileSizeUnit unit)
        {
            return string.Format(CultureInfo.CurrentCulture, "{0:0.##} {1}", byteSize / System.Math.Pow(1024, (int)unit), unit);
        }

        /// <summary>
        /// Puts the share of the quota left, in whole percent, and the quota's size into format.
        /// </summary>
        public static string FormatSizeQuota(long bytesLeft, long maximalBytes, string format)
        {
            return string.Format(CultureInfo.CurrentCulture, format, System.Math.Round(100.0 * bytesLeft / maximalBytes), FormatByteSize(maximalBytes));
        }

        /// <summary>
        /// Decomposes the text so that each accent is a mark of its own, drops the marks and
        /// composes the rest again: "é" becomes "e".
        /// </summary>
        public static string RemoveDiacritics(string text)
        {
            string decomposed = text.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();

            foreach (char c in decomposed)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(c);
                }
            }

            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// Makes every line end a single '\n'.
        /// </summary>
        public static string NormalizeNewline(string text)
        {
            return text.Replace("\r\n", "\n").Replace('\r', '\n');
        }

        /// <summary>
        /// The hyperlink code that text controls show as a link: [url="link" target="target"]text[/url].
        /// </summary>
        public static string CreateHyperlinkCode(string url, string text, string target)
        {
            return string.Format("[url=\"{0}\" target=\"{1}\"]{2}[/url]", url, target, text);
        }

        /// <summary>
        /// For plain text views: each hyperlink code becomes its text followed by the link in
        /// brackets, or the link alone where the text is the link.
        /// </summary>
        public static string ProcessURLsInText(string text)
        {
            return Regex.Replace(text, LinkPattern, m =>
                m.Groups["text"].Value == m.Groups["link"].Value ? m.Groups["link"].Value : m.Groups["text"].Value + " (" + m.Groups["link"].Value + ")");
        }

        private static long DecimalUnit(int decimals)
        {
            long unit = TimeConversion.SecondToReferenceTimeFactor;
            for (int i = 0; i < decimals; i++)
            {
                unit /= 10;
            }
            return unit;
        }
    }
}
