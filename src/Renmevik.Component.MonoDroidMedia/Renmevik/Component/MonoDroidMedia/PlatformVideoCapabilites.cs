/*
 * Reports fixed playback capabilities to the media core. Several answers depend on the static
 * VideoPlayerType, which defaults to BasicVideoPlayer. Because the statics are shared, changing
 * them changes what every instance reports.
 */
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;

namespace Renmevik.Component.MonoDroidMedia
{
    public class PlatformVideoCapabilites : IPlatformVideoCapabilities
    {
        /// <summary>
        /// Zero seconds converted to reference time; VideoTruncation returns it as is.
        /// </summary>
        public static long StaticVideoTruncation = TimeConversion.SecondsToReferenceTime(0.0);
        /// <summary>
        /// Used only while the basic player is selected; CueOutReachedOffset returns 0 for any
        /// other player type.
        /// </summary>
        public static long StaticCueOutReachedOffset = TimeConversion.SecondsToReferenceTime(0.15);
        public static VideoPlayerType VideoPlayerType = VideoPlayerType.BasicVideoPlayer;
        public static VideoSurfaceType VideoSurfaceType = VideoSurfaceType.SurfaceView;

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

        /// <summary>
        /// Exact positioning and native stepping are claimed only when a non-basic player type is
        /// set.
        /// </summary>
        public bool SupportsExactPositioning
        {
            get { return VideoPlayerType != VideoPlayerType.BasicVideoPlayer; }
        }

        public bool SupportsNativeStepping
        {
            get { return VideoPlayerType != VideoPlayerType.BasicVideoPlayer; }
        }

        public bool SupportsPreloading
        {
            get { return false; }
        }

        public bool SupportsAdvancedProgressiveDownload
        {
            get { return true; }
        }

        public bool SupportsPreviewImage
        {
            get { return true; }
        }

        public bool IsSingleton
        {
            get { return false; }
        }

        /// <summary>
        /// With the basic player, at most one connected player is allowed; any other type returns 0
        /// here.
        /// </summary>
        public int MaxConnectedCount
        {
            get { return VideoPlayerType == VideoPlayerType.BasicVideoPlayer ? 1 : 0; }
        }

        public int MaxIncompleteCount
        {
            get { return 2; }
        }

        /// <summary>
        /// A fixed correction of 50000 applies only to the basic player.
        /// </summary>
        public long CorrectionForPositioning
        {
            get { return VideoPlayerType == VideoPlayerType.BasicVideoPlayer ? 50000 : 0; }
        }

        /// <summary>
        /// Seeking to the end is required exactly when the basic player is in use.
        /// </summary>
        public bool MustSeekToEnd
        {
            get
            {
                return (VideoPlayerType == VideoPlayerType.BasicVideoPlayer);
            }
        }

        public bool MustStepAfterPause
        {
            get { return false; }
        }

        public int NativeSteppingVideoPositionDelayMS
        {
            get
            {
                return 0;
            }
        }

        public long VideoTruncation
        {
            get { return StaticVideoTruncation; }
        }

        public long CueOutReachedOffset
        {
            get { return VideoPlayerType == VideoPlayerType.BasicVideoPlayer ? StaticCueOutReachedOffset : 0; }
        }


        public int UpdateToFillBufferRatio
        {
            get { return 1; }
        }
        #endregion
    }
}
