using Renmevik.Common;
using Renmevik.Model.Presenter;

namespace Renmevik.Component.Media
{
	/// <summary>
	/// Rounds a video position (in reference time) to the frame, field or second grid of a frame
	/// rate. An invalid frame rate, None and the modes without a grid leave the position as it is.
	/// </summary>
	public static class VideoPositionHelper
	{
		/// <summary>
		/// Rounds on the frame rate of the section's media.
		/// </summary>
		public static long RoundVideoPosition(long videoPosition, IPresenterItemSection section, VideoPositionRoundingMode videoPositionRoundingMode)
		{
			return RoundVideoPosition(videoPosition, new FrameRate(section.MediaProperties), videoPositionRoundingMode);
		}

		public static long RoundVideoPosition(long videoPosition, FrameRate frameRate, VideoPositionRoundingMode videoPositionRoundingMode)
		{
			if (!frameRate.IsValid)
			{
				return videoPosition;
			}

			double averageTimePerFrame = frameRate.AverageTimePerFrame;
			switch (videoPositionRoundingMode)
			{
				case VideoPositionRoundingMode.RoundToClosestFrame:
				case VideoPositionRoundingMode.RoundToFrame:
				case VideoPositionRoundingMode.RoundToNearestFrame:
				case VideoPositionRoundingMode.ToNearestFrame:
				case VideoPositionRoundingMode.Nearest:
				case VideoPositionRoundingMode.Frame:
				case VideoPositionRoundingMode.Round:
					return (long)(System.Math.Round(videoPosition / averageTimePerFrame) * averageTimePerFrame);

				case VideoPositionRoundingMode.FloorFrame:
				case VideoPositionRoundingMode.ToFloor:
				case VideoPositionRoundingMode.Backward:
					return (long)(System.Math.Floor(videoPosition / averageTimePerFrame) * averageTimePerFrame);

				case VideoPositionRoundingMode.CeilFrame:
				case VideoPositionRoundingMode.Forward:
				case VideoPositionRoundingMode.TempInclusiveEnd:
					return (long)(System.Math.Ceiling(videoPosition / averageTimePerFrame) * averageTimePerFrame);

				case VideoPositionRoundingMode.RoundToClosestField:
				case VideoPositionRoundingMode.RoundToField:
				case VideoPositionRoundingMode.Field:
				case VideoPositionRoundingMode.InterlacedField:
					return (long)(System.Math.Round(videoPosition / (averageTimePerFrame / 2)) * (averageTimePerFrame / 2));

				case VideoPositionRoundingMode.RoundToHalfField:
					return (long)(System.Math.Round(videoPosition / (averageTimePerFrame / 4)) * (averageTimePerFrame / 4));

				case VideoPositionRoundingMode.RoundToSecond:
					long second = TimeConversion.SecondsToReferenceTime(1.0);
					return (long)System.Math.Round((double)videoPosition / second) * second;

				default:
					return videoPosition;
			}
		}
	}
}
