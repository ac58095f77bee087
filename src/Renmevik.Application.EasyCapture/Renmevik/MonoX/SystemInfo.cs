namespace Renmevik.MonoX
{
    /// <summary>
    /// Information about the Android device the app runs on.
    /// </summary>
    public static class SystemInfo
    {
        /// <summary>
        /// The device's identity for activation: the Android ID, the same value the app sends as
        /// ClientAppInfo.ProductUniqueId. It is scoped to the signing key and can change after a
        /// factory reset.
        /// </summary>
        public static string DeviceId
        {
            get { return Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId); }
        }
    }
}
