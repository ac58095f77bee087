namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// Provides operation indices so that we know which operation to hide
    /// </summary>
    public enum AccessLimitedOperation
    {
        /// <summary>
        /// Values are explicit so each operation keeps a stable index; renumbering changes which
        /// operation is limited.
        /// </summary>
        OpenApplication = 0,

        ShowFavorites = 1,

        ShowSubscription = 2,

        Share = 3,

        Download = 4,

        Publish = 5,

        CreateCloudCollection = 6,

        AccessCloud = 7
    }
}
