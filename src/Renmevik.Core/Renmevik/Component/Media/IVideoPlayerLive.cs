/*
 * Per-device live video switches keyed by capture device path: enable within a destination
 * rectangle, show with a delay, and query each state.
 */
using System;
using Renmevik.Math;

namespace Renmevik.Component.Media
{
	#region IVideoPlayerLive

	public interface IVideoPlayerLive
	{
		void EnableLiveVideo(string captureDevicePath, Math.Rect2 destRect);
		void DisableLiveVideo(string captureDevicePath);
		bool IsLiveVideoEnabled(string captureDevicePath);

		void ShowLiveVideo(string captureDevicePath, Int64 liveDelay);
		void HideLiveVideo(string captureDevicePath);
		bool IsLiveVideoShown(string captureDevicePath);
	}

	#endregion
}
