namespace Renmevik.Component.Media
{
	/// <summary>
	/// The video position changed by a frame step (not by playback or a seek), so a view model
	/// can show the drawing of the frame it stepped onto.
	/// </summary>
	public class VideoFrameSteppedEventArgs : VideoEventArgs
	{
	}
}
