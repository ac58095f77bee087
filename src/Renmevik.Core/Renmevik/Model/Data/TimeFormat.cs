/*
 * Holds string identifiers for time formats, each built as the shared Prefix followed by its own
 * field name. Each base form comes in four variants, bare and with the suffixes _0, _00 and _000.
 */
using Renmevik.Common;

namespace Renmevik.Model.Data
{
    public static class TimeFormat
    {
        /// <summary>
        /// These are const, so assemblies that reference them compile the text in; changing Prefix
        /// changes every identifier and stops matching values that were already stored.
        /// </summary>
        public const string Prefix = "com.renmevik.timeformat.";

        /// <summary>
        /// For example, H_MM_SS_0 has the value "com.renmevik.timeformat.H_MM_SS_0".
        /// </summary>
        public const string H_MM_SS = Prefix + "H_MM_SS";
        public const string H_MM_SS_0 = Prefix + "H_MM_SS_0";
        public const string H_MM_SS_00 = Prefix + "H_MM_SS_00";
        public const string H_MM_SS_000 = Prefix + "H_MM_SS_000";

        /// <summary>
        /// These names differ from the H_ group only by letter case, so the values stay distinct
        /// only under case-sensitive comparison; a case-insensitive match would merge the two
        /// groups.
        /// </summary>
        public const string h_MM_SS = Prefix + "h_MM_SS";
        public const string h_MM_SS_0 = Prefix + "h_MM_SS_0";
        public const string h_MM_SS_00 = Prefix + "h_MM_SS_00";
        public const string h_MM_SS_000 = Prefix + "h_MM_SS_000";

        public const string h_M_SS = Prefix + "h_M_SS";
        public const string h_M_SS_0 = Prefix + "h_M_SS_0";
        public const string h_M_SS_00 = Prefix + "h_M_SS_00";
        public const string h_M_SS_000 = Prefix + "h_M_SS_000";

        public const string h_m_SS = Prefix + "h_m_SS";
        public const string h_m_SS_0 = Prefix + "h_m_SS_0";
        public const string h_m_SS_00 = Prefix + "h_m_SS_00";
        public const string h_m_SS_000 = Prefix + "h_m_SS_000";

        public const string h_m_S = Prefix + "h_m_S";
        public const string h_m_S_0 = Prefix + "h_m_S_0";
        public const string h_m_S_00 = Prefix + "h_m_S_00";
        public const string h_m_S_000 = Prefix + "h_m_S_000";

        public const string MM_SS = Prefix + "MM_SS";
        public const string MM_SS_0 = Prefix + "MM_SS_0";
        public const string MM_SS_00 = Prefix + "MM_SS_00";
        public const string MM_SS_000 = Prefix + "MM_SS_000";

        public const string M_SS = Prefix + "M_SS";
        public const string M_SS_0 = Prefix + "M_SS_0";
        public const string M_SS_00 = Prefix + "M_SS_00";
        public const string M_SS_000 = Prefix + "M_SS_000";

        public const string m_SS = Prefix + "m_SS";
        public const string m_SS_0 = Prefix + "m_SS_0";
        public const string m_SS_00 = Prefix + "m_SS_00";
        public const string m_SS_000 = Prefix + "m_SS_000";

        public const string m_S = Prefix + "m_S";
        public const string m_S_0 = Prefix + "m_S_0";
        public const string m_S_00 = Prefix + "m_S_00";
        public const string m_S_000 = Prefix + "m_S_000";

        /// <summary>
        /// The shortest forms follow the same Prefix-plus-name rule as all the groups above.
        /// </summary>
        public const string SS = Prefix + "SS";
        public const string SS_0 = Prefix + "SS_0";
        public const string SS_00 = Prefix + "SS_00";
        public const string SS_000 = Prefix + "SS_000";

        public const string S = Prefix + "S";
        public const string S_0 = Prefix + "S_0";
        public const string S_00 = Prefix + "S_00";
        public const string S_000 = Prefix + "S_000";
    }
}
