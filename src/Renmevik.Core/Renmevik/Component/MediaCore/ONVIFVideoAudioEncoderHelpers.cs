/*
 * Converts an ONVIF media profile into a Renmevik encoding profile. The caller supplies a factory
 * for the target object. The code copies the profile's id and name, then its audio encoder
 * settings, then its video encoder settings. Codec enums are translated by two switch helpers; any
 * codec they do not list becomes UnknownType. The IP camera class calls this once per profile it
 * gets from the camera.
 */
using Renmevik.Component.Media;
using Renmevik.Network.Onvif.WebService;
using System;
using System.Text;

namespace Renmevik.Component.MediaCore
{
	internal static class ONVIFVideoAudioEncoderHelpers
	{

		public static IVideoAudioEncodingProfile ConvertONVIFProfileToRenmevik(Func<IVideoAudioEncodingProfile> profileFactory, Profile onvifProfile)
		{
			// A null profile yields null before the factory is checked, so a null factory only
			// throws when there is a profile to convert.
			if (onvifProfile == null)
				return null;
			if (profileFactory == null)
				throw new ArgumentNullException("profileFactory");

			IVideoAudioEncodingProfile ret = profileFactory();
			ret.Id = onvifProfile.token;
			// The token doubles as the display name when the camera gives no name or an empty one.
			ret.Name = (string.IsNullOrEmpty(onvifProfile.Name) ? onvifProfile.token : onvifProfile.Name);

			// Retrieve Audio Configuration Settings
			if (onvifProfile.AudioEncoderConfiguration != null)
			{
				ret.AudioSamplingRate = onvifProfile.AudioEncoderConfiguration.SampleRate;
				ret.AudioKbps = onvifProfile.AudioEncoderConfiguration.Bitrate;

				// Map ONVIF audio codec to Renmevik.
				ret.AudioFormatType = MapONVIFAudioCodecToRenmevik(onvifProfile.AudioEncoderConfiguration.Encoding);
				// The channel count is fixed at 1 whatever the audio configuration says.
				ret.AudioChannelCount = 1;  // Effort to surface the channel count?
			}

			// Retrieve Video Configuration Settings 
			if (onvifProfile.VideoEncoderConfiguration != null)
			{

				ret.VideoFormatType = MapONVIFVideoCodecToRenmevik(onvifProfile.VideoEncoderConfiguration.Encoding);
				// intra count (gov length)
				if (ret.VideoFormatType == VideoFormatType.H264)
				{
					if (onvifProfile.VideoEncoderConfiguration.H264 != null)
						ret.KeyFrameInterval = onvifProfile.VideoEncoderConfiguration.H264.GovLength;
				}
				else if (ret.VideoFormatType == VideoFormatType.MPEG4)
				{
					if (onvifProfile.VideoEncoderConfiguration.MPEG4 != null)
						ret.KeyFrameInterval = onvifProfile.VideoEncoderConfiguration.MPEG4.GovLength;
				}

				// A missing resolution becomes a 0x0 size rather than leaving VideoSize unset.
				ret.VideoSize = new System.Windows.Size(onvifProfile.VideoEncoderConfiguration.Resolution == null ? 0 : onvifProfile.VideoEncoderConfiguration.Resolution.Width,
					onvifProfile.VideoEncoderConfiguration.Resolution == null ? 0 : onvifProfile.VideoEncoderConfiguration.Resolution.Height);

				// Requiring a nonzero height makes the GCD loop end with a at least 1, so the
				// division below cannot divide by zero.
				if (ret.VideoSize.Height != 0)
				{
					// euclid
					ulong a = (ulong)ret.VideoSize.Width, b = (ulong)ret.VideoSize.Height, t;
					// Euclid's algorithm leaves the greatest common divisor in a. For 1920x1080,
					// (a,b) goes (1920,1080), (1080,840), (840,240), (240,120), (120,0), so the
					// GCD is 120 and the aspect ratio is 16:9.
					while (b != 0)
					{
						t = b;
						b = a % b;
						a = t;
					}
					ret.VideoAspect = new System.Windows.Size(ret.VideoSize.Width / (int)a, ret.VideoSize.Height / (int)a);
				}

				// Dont think Renmevik supports synthetic frame rate
				VideoRateControl rateControl = onvifProfile.VideoEncoderConfiguration.RateControl;
				if (rateControl != null)
				{

					ret.FrameRate = new FrameRate(rateControl.FrameRateLimit, rateControl.EncodingInterval);
					ret.VideoKbps = rateControl.BitrateLimit;
				}
				// Set to Intra for every profile that has a video configuration, whatever its
				// codec.
				ret.FrameType = FrameTypeEnum.Intra;

			}

			return ret;
		}

		static AudioFormatType MapONVIFAudioCodecToRenmevik(AudioEncoding encoding)
		{
			switch (encoding)
			{
				case AudioEncoding.G711:
					return AudioFormatType.G711;
				case AudioEncoding.G726:
					return AudioFormatType.G726;
				case AudioEncoding.AAC:
					return AudioFormatType.AAC;

				default:
					return AudioFormatType.UnknownType;

			}
		}

		static VideoFormatType MapONVIFVideoCodecToRenmevik(VideoEncoding encoding)
		{
			switch (encoding)
			{
				case VideoEncoding.JPEG:
					// ONVIF's JPEG encoding is a stream of JPEG frames, so it is surfaced as
					// MJPEG.
					return VideoFormatType.MJPEG;
				case VideoEncoding.MPEG4:
					return VideoFormatType.MPEG4;
				case VideoEncoding.H264:
					return VideoFormatType.H264;

				default:
					return VideoFormatType.UnknownType;

			}
		}
	}
}
