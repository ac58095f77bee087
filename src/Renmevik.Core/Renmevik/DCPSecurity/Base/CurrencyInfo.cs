namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Currency of prices and credits.
    /// </summary>
    public class CurrencyInfo
    {
        /// <summary>
        /// The currency; no code here names one, the values come from the platform.
        /// </summary>
        public enum CurrencyEnum
        {
        }
    }
}
