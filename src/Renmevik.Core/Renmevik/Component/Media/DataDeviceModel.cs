namespace Renmevik.Component.Media
{
    /// <summary>
    /// Valid data device model types
    /// </summary>
    public enum DataDeviceModel
    {
        /// <summary>
        /// The TagHeuer pocket pro device
        /// </summary>
        TagHeuerPocketPro,

        /// <summary>
        /// The Suntoo move sense device
        /// </summary>
        SuntooMoveSense,

        /// <summary>
        /// The ASI FieldWiz device
        /// </summary>
        AsiFieldWiz,

        /// <summary>
        /// Default, None
        /// </summary>
        Unknown
    }
}
