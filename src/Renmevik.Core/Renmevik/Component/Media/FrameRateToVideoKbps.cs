namespace Renmevik.Component.Media
{
	/// <summary>
	/// One entry of a profile's frame-rate to video-bitrate map: the video bitrate (kb/s) to use
	/// at a frame rate (frames per second). GetVideoKbps interpolates between entries.
	/// </summary>
	public class FrameRateToVideoKbps
	{
		public FrameRateToVideoKbps(double frameRate, int videoKbps)
		{
			FrameRate = frameRate;
			VideoKbps = videoKbps;
		}

		public double FrameRate { get; set; }
		public int VideoKbps { get; set; }
	}
}
