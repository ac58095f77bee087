/*
 * A capture device flagged as front-facing or not.
 */
namespace Renmevik.Component.Media
{
    #region VideoCaptureDevice

    public interface IVideoCaptureDevice : ICaptureDevice
    {
        bool IsFront { get; }
    }

    #endregion
}
