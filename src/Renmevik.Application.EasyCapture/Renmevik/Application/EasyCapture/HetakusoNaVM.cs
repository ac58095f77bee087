namespace Renmevik.Application.EasyCapture
{
    //// Global storage used in place of a proper view model.
    public static class HetakusoNaVM
    {
        /// <summary>
        /// Static fields are shared by every screen and live for the whole process; nothing here
        /// resets them.
        /// </summary>
        public static string RemoteContentTitle = string.Empty;
        public static string LastSearchString = string.Empty;
    }
}
