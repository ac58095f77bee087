namespace Renmevik.Application.EasyCapture.AppResources
{
    /// <summary>
    /// The product's activation identity: the product id the activation server knows this app by,
    /// and the public key activation codes are verified with.
    /// </summary>
    public static class Resource
    {
        /// <summary>
        /// The product's GUID, from the app's resources (the ProductCode string also sent in
        /// ClientAppInfo).
        /// </summary>
        public static string ProductId
        {
            get { return Android.App.Application.Context.Resources.GetString(EasyCapture.Resource.String.ProductCode); }
        }

        /// <summary>
        /// No key ships with the source: the product's public key is empty here, so no activation
        /// code verifies (ActivationViewModel refuses an empty key) until the product's real key
        /// is supplied with the build.
        /// </summary>
        public static string PublicKey
        {
            get { return string.Empty; }
        }
    }
}
