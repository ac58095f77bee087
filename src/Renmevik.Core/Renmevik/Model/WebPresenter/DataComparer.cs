using System;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// Compares dotted version strings ("1.10.2") number by number; a missing number counts as 0.
    /// </summary>
    public static class DataComparer
    {
        /// <summary>
        /// Less than 0, 0 or greater than 0 as version1 is older than, the same as or newer than
        /// version2.
        /// </summary>
        public static int CompareVersionStrings(string version1, string version2)
        {
            string[] parts1 = (version1 ?? string.Empty).Split('.');
            string[] parts2 = (version2 ?? string.Empty).Split('.');
            int count = System.Math.Max(parts1.Length, parts2.Length);
            for (int i = 0; i < count; i++)
            {
                long number1 = i < parts1.Length && parts1[i].Length > 0 ? long.Parse(parts1[i]) : 0;
                long number2 = i < parts2.Length && parts2[i].Length > 0 ? long.Parse(parts2[i]) : 0;
                if (number1 != number2)
                    return number1 < number2 ? -1 : 1;
            }
            return 0;
        }
    }
}
