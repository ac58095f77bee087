/*
 * Describes the screen as one fixed capture device that reports both video and audio, is never
 * front-facing and accepts every encoding profile.
 */
using Renmevik.Common;


namespace Renmevik.Component.Media
{
	/// <summary>
	/// Summary description for ScreenCaptureDevice.
	/// </summary>
	public class ScreenCaptureDevice : IVideoAudioCaptureDevice
	{
		public ScreenCaptureDevice()
		{}

		#region ICaptureDevice interface

		public string Path
		{
			get
			{
				return Name;
			}
		}

		public string Name
		{
			get
			{
				return "ScreenDevice";
			}
		}

		/// <summary>
		/// Path is a constant, so this is true for any device whose Path is "ScreenDevice".
		/// </summary>
		public bool RefersToSameCaptureDevice(ICaptureDevice captureDevice)
		{
			return Path==captureDevice.Path;
		}

		public bool SupportsEncodingProfile(IEncodingProfile encodingProfile)
		{
			return true;
		}

		public bool IsFront
		{
			get
			{
				return false;
			}
		}
		#endregion

		#region IAudioCaptureDevice interface
		public bool HasAudio
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region IVideoCaptureDevice interface
		public bool HasVideo
		{
			get
			{
				return true;
			}
		}
		#endregion

	}
}
