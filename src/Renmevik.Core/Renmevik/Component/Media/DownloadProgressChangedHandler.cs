/*
 * Callback type passing the progressive download manager whose progress changed.
 */
namespace Renmevik.Component.Media
{
    public delegate void DownloadProgressChangedHandler(IProgressiveDownloadManager sender);
}
