namespace Renmevik.Component.Media
{
    /// <summary>
    /// This type provides a set of extension methods for the DataDeviceModel type
    /// </summary>
    public static class DataDeviceModelExtension
    {
        /// <summary>
        /// Get a string the represent the value of the device model for a user display
        /// </summary>
        /// <param name="value">The valid data device model</param>
        /// <returns>A string for user display</returns>
        public static string ToDisplayName(this DataDeviceModel value)
        {
            // Any model not listed here, including Unknown, shows as "Unknown".
            if (value == DataDeviceModel.AsiFieldWiz) return "Asi - FieldWiz";

            if (value == DataDeviceModel.TagHeuerPocketPro) return "TagHeuer - PocketPro";

            if (value == DataDeviceModel.SuntooMoveSense) return "Suntoo - Movesense";

            return "Unknown";
        }
    }
}
