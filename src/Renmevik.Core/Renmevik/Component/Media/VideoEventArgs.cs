using System;

namespace Renmevik.Component.Media
{
	/// <summary>
	/// Arguments of the video element, composer and player events.
	/// </summary>
	public class VideoEventArgs : EventArgs
	{
	}
}
