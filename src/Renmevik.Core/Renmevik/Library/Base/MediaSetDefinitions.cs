namespace Renmevik.Library.Base
{
    /// <summary>
    /// Names shared by media set definitions.
    /// </summary>
    public static class MediaSetDefinitions
    {
        /// <summary>
        /// support only per platform or per location
        /// </summary>
        public enum TargetEnum
        {
            /// <summary>
            /// Definition applies across the platform.
            /// </summary>
            Platform,
            /// <summary>
            /// Definition applies to one location only.
            /// </summary>
            Local
        }
    }
}
