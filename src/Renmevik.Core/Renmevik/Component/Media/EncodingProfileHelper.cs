/*
 * Static helpers that narrow lists of encoding profiles and pick the one that best fits a
 * requested frame rate, width and bitrate. The filters build a new list and keep input order, so a
 * caller can chain them (for example video-plus-audio, then 16x9, then key-frame class) before
 * passing the result to one of the selection methods. The selection methods walk the list once; on
 * a tie the earlier profile wins, and an empty list gives null.
 */
using System;
using System.Collections.Generic;


namespace Renmevik.Component.Media
{
	public static class EncodingProfileHelper
	{

		public static List<IVideoAudioEncodingProfile> FilterVideoAudioEncodingProfiles(List<IEncodingProfile> inList)
		{
			List<IVideoAudioEncodingProfile> result = new List<IVideoAudioEncodingProfile>();

			foreach (IEncodingProfile profile in inList)
			{
				if(profile is IVideoAudioEncodingProfile)
					result.Add(profile as IVideoAudioEncodingProfile);
			}

			return result;
		}

		/// <summary>
		/// Keeps the video profiles that also implement IVideoAudioEncodingProfile, but returns
		/// them still typed as IVideoEncodingProfile, so the result can go straight into the other
		/// video-list helpers.
		/// </summary>
		public static List<IVideoEncodingProfile> FilterVideoAudioEncodingProfiles(List<IVideoEncodingProfile> inList)
		{
			List<IVideoEncodingProfile> result = new List<IVideoEncodingProfile>();

			foreach (IVideoEncodingProfile profile in inList)
			{
				if(profile is IVideoAudioEncodingProfile)
					result.Add(profile);
			}

			return result;
		}

		public static List<IVideoEncodingProfile> Filter16x9VideoEncodingProfiles(List<IVideoEncodingProfile> inList)
		{
			List<IVideoEncodingProfile> result = new List<IVideoEncodingProfile>();

			foreach (IVideoEncodingProfile profile in inList)
			{
				if(profile.Is16x9)
					result.Add(profile);
			}

			return result;
		}

		/// <summary>
		/// Sorts profiles into two classes, key frame every frame (interval 1) or sparser (interval
		/// above 1); a requested interval of 0 or below matches neither, so the result is empty.
		/// </summary>
		public static List<IVideoEncodingProfile> FilterVideoEncodingProfilesFromKeyFrameInterval(List<IVideoEncodingProfile> inList, int keyFrameInterval)
		{
			List<IVideoEncodingProfile> result = new List<IVideoEncodingProfile>();

			foreach (IVideoEncodingProfile profile in inList)
			{
				if((keyFrameInterval==1 && profile.KeyFrameInterval==1)
					|| (keyFrameInterval>1 && profile.KeyFrameInterval>1))
					result.Add(profile);
			}

			return result;
		}

		/// <summary>
		/// Gets the closest video encoding profile. Remember to only send in profiles without audio
		/// </summary>
		/// <param name="videoEncodingProfileList">Video encoding profile list.</param>
		/// <param name="frameRate">Frame rate.</param>
		/// <param name="videoWidth">Video width.</param>
		/// <param name="videoKbps">Video kbps.</param>
		public static IVideoEncodingProfile GetClosestVideoEncodingProfile(List<IVideoEncodingProfile> videoEncodingProfileList, 
		                                                            FrameRate frameRate, 
		                                                            int videoWidth,
		                                                            int videoKbps)
		{
			// The width and bitrate are used as divisors and distances below, so zero or negative
			// values are rejected up front.
			if(!frameRate.IsValid || videoWidth<=0 || videoKbps<=0)
				throw new MediaComponentException("EncodingProfileHelper.GetClosestVideoEncodingProfile: !frameRate.IsValid || videoWidth == 0 || videoKbps <= 0");

			IVideoEncodingProfile closestVideoEncodingProfile = null;
			string closestString = null;

			double frameRatePerSec = frameRate.FramesPerSec;

			foreach (IVideoEncodingProfile videoEncodingProfile in videoEncodingProfileList)
			{
				// Each profile is checked as it is reached, so one bad profile throws even if a
				// good match came earlier.
				if(!videoEncodingProfile.FrameRate.IsValid || videoEncodingProfile.VideoSize.Width<=0 || videoEncodingProfile.VideoKbps<=0)
					throw new MediaComponentException("EncodingProfileHelper.GetClosestVideoEncodingProfile: !videoEncodingProfile.FrameRate.IsValid || videoEncodingProfile.VideoSize.Width == 0 || videoEncodingProfile.VideoKbps <= 0");

				// The width distance is a ratio of larger to smaller, so it is never below 1, and
				// halving or doubling the width counts the same.
				double distance1 = System.Math.Abs(frameRatePerSec-videoEncodingProfile.FrameRate.FramesPerSec);
				double distance2 = System.Math.Max((double)videoWidth, videoEncodingProfile.VideoSize.Width)/
					System.Math.Min((double)videoWidth, videoEncodingProfile.VideoSize.Width);
				int distance3 = System.Math.Abs(videoEncodingProfile.VideoKbps-videoKbps);

				// Scaling by 1000 and flooring keeps three decimals; the cap keeps each value
				// within the seven-digit padding, and differences under 0.001 count as equal.
				distance1 = System.Math.Floor(System.Math.Min(1000*distance1, 999999));
				distance2 = System.Math.Floor(System.Math.Min(1000*distance2, 999999));
				distance3 = System.Math.Min(distance3, 999999);

				// Zero-padded fields make string order the same as comparing frame rate first,
				// then width ratio, then kbps. Example: target 25 fps, width 1280, 2000 kbps
				// against a 30 fps, 640 wide, 1500 kbps profile gives "0005000_0002000_0000500".
				string distanceString = string.Format("{0:0000000}_{1:0000000}_{2:0000000}", (int)distance1, (int)distance2, distance3);

				// Strict less-than keeps the first of equal-distance profiles.
				if(closestString==null || string.Compare(distanceString, closestString)<0)
				{
					closestVideoEncodingProfile = videoEncodingProfile;
					closestString = distanceString;
				}
			}

			return closestVideoEncodingProfile;
		}

		/// <summary>
		/// Gets the closest audio encoding profile. Remember to only send in profiles without video
		/// </summary>
		/// <param name="audioEncodingProfileList">Audio encoding profile list.</param>
		/// <param name="audioKbps">Audio kbps.</param>
		public static IAudioEncodingProfile GetClosestAudioEncodingProfile(List<IAudioEncodingProfile> audioEncodingProfileList, int audioKbps
		                                                            )
		{
			IAudioEncodingProfile closestAudioEncodingProfile = null;

			foreach (IAudioEncodingProfile audioEncodingProfile in audioEncodingProfileList)
			{
				// Plain absolute kbps distance; on a tie the earlier profile stays, and an empty
				// list returns null.
				if(closestAudioEncodingProfile==null || 
				   System.Math.Abs(audioEncodingProfile.AudioKbps-audioKbps) < 
				   System.Math.Abs(closestAudioEncodingProfile.AudioKbps-audioKbps))
				{
					closestAudioEncodingProfile = audioEncodingProfile;
				}
			}

			return closestAudioEncodingProfile;
		}

		/// <summary>
		/// Gets an exact video encoding profile match. Remember to only send in profiles with video and audio
		/// </summary>
		/// <param name="videoEncodingProfileList">Video encoding profile list.</param>
		/// <param name="frameRate">Frame rate.</param>
		/// <param name="videoWidth">Video width.</param>
		public static IVideoAudioEncodingProfile GetMatchingVideoEncodingProfile(List<IVideoAudioEncodingProfile> videoEncodingProfileList, 
		                                                                   FrameRate frameRate, 
		                                                                   int videoWidth)
		{
			if(!frameRate.IsValid || videoWidth<=0)
				throw new MediaComponentException("EncodingProfileHelper.GetMatchingVideoEncodingProfile: !frameRate.IsValid || videoWidth == 0");

			double frameRatePerSec = frameRate.FramesPerSec;

			// Check for a perfect match
			foreach (IVideoAudioEncodingProfile videoEncodingProfile in videoEncodingProfileList)
			{
				// VideoKbps is validated here but not used for matching; profiles after the
				// returned match are never validated.
				if(!videoEncodingProfile.FrameRate.IsValid || videoEncodingProfile.VideoSize.Width<=0 || videoEncodingProfile.VideoKbps<=0)
					throw new MediaComponentException("EncodingProfileHelper.GetMatchingVideoEncodingProfile: !videoEncodingProfile.FrameRate.IsValid || videoEncodingProfile.VideoSize.Width == 0 || videoEncodingProfile.VideoKbps <= 0");

				// Frame rates must be exactly equal as doubles, so 29.97 will not match a profile
				// computed as 30000/1001 unless both yield the same value.
				if (videoEncodingProfile.VideoSize.Width == videoWidth
					&& videoEncodingProfile.FrameRate.FramesPerSec == frameRatePerSec)
				{
					return videoEncodingProfile;
				}
			}

			return null;
		}

	}
}
