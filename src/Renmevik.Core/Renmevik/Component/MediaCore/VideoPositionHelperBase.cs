using System;
using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
    /// <summary>
    /// Field arithmetic of video positions (reference time): a field lasts half a frame. Without
    /// a valid frame rate a field is one unit of reference time, so the two conversions stay each
    /// other's inverse.
    /// </summary>
    public static class VideoPositionHelperBase
    {
        public static long GetFieldIndex(long videoPosition, FrameRate frameRate, VideoPositionRoundingMode vprm)
        {
            if (!frameRate.IsValid)
                return videoPosition;
            long roundedPosition = VideoPositionHelper.RoundVideoPosition(videoPosition, frameRate, vprm);
            return (long)System.Math.Round(roundedPosition / (frameRate.AverageTimePerFrame / 2));
        }

        public static long GetVideoPositionFromFieldIndex(long fieldIndex, FrameRate frameRate)
        {
            if (!frameRate.IsValid)
                return fieldIndex;
            return (long)System.Math.Round(fieldIndex * (frameRate.AverageTimePerFrame / 2));
        }

        /// <summary>
        /// Rounds to the frame grid of averageTimePerFrame: Forward up, Backward down, None not at
        /// all, any other mode to the nearest frame.
        /// </summary>
        public static long RoundVideoPosition(long videoPosition, double averageTimePerFrame, VideoPositionRoundingMode vprm)
        {
            if (averageTimePerFrame <= 0 || vprm == VideoPositionRoundingMode.None)
                return videoPosition;
            double frames = videoPosition / averageTimePerFrame;
            switch (vprm)
            {
                case VideoPositionRoundingMode.Forward:
                    return (long)(System.Math.Ceiling(frames) * averageTimePerFrame);
                case VideoPositionRoundingMode.Backward:
                    return (long)(System.Math.Floor(frames) * averageTimePerFrame);
                default:
                    return (long)(System.Math.Round(frames) * averageTimePerFrame);
            }
        }
    }
}
