using System;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Constants shared by the security data contracts.
    /// </summary>
    public static class Setting
    {
        /// <summary>
        /// Data contract namespace of the platform services, the one most contracts here name.
        /// </summary>
        public const string DFSW_CONTRAT_NAME_SPACE = "http://www.renmevik.com/2013/PlatformServices2013";

        /// <summary>
        /// Date standing for no date: an end or expiration date equal to it means unlimited validity.
        /// </summary>
        public static readonly DateTime NULL_DATETIME = DateTime.MinValue;

        /// <summary>
        /// Bytes in one megabyte; a double, so byte sizes divided by it round to whole megabytes.
        /// </summary>
        public const double ONE_MB = 1024 * 1024;
    }
}
