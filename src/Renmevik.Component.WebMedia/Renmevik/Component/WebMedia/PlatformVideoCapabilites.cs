using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;

namespace Renmevik.Component.WebMedia
{
    /// <summary>
    /// What the web player (a MediaElement per video, see WebVideoElement) can do: it plays in
    /// place and starts by itself once a source is opened (AutoPlay), but it raises no MediaReady,
    /// cannot step frames natively, preload, change the rate or render preview images, and seeks
    /// no more exactly than the media allows.
    /// </summary>
    public class PlatformVideoCapabilites : IPlatformVideoCapabilities
    {
        #region IPlatformVideoCapabilities Members

        public bool RequiresInitialPlay
        {
            get { return false; }
        }

        public bool SupportsInPlacePlayback
        {
            get { return true; }
        }

        public bool SupportsMediaReady
        {
            get { return false; }
        }

        public bool SupportsExactPositioning
        {
            get { return false; }
        }

        public bool SupportsNativeStepping
        {
            get { return false; }
        }

        public bool SupportsPreloading
        {
            get { return false; }
        }

        /// <summary>
        /// The MediaElement reports its download progress and offset.
        /// </summary>
        public bool SupportsAdvancedProgressiveDownload
        {
            get { return true; }
        }

        public bool SupportsPreviewImage
        {
            get { return false; }
        }

        public bool IsSingleton
        {
            get { return false; }
        }

        public int MaxConnectedCount
        {
            get { return 1; }
        }

        public int MaxIncompleteCount
        {
            get { return 2; }
        }

        public long CorrectionForPositioning
        {
            get { return 0; }
        }

        public bool MustSeekToEnd
        {
            get { return false; }
        }

        public bool MustStepAfterPause
        {
            get { return false; }
        }

        public int NativeSteppingVideoPositionDelayMS
        {
            get { return 0; }
        }

        public long VideoTruncation
        {
            get { return 0; }
        }

        public long CueOutReachedOffset
        {
            get { return 0; }
        }

        public int UpdateToFillBufferRatio
        {
            get { return 1; }
        }

        #endregion
    }
}
