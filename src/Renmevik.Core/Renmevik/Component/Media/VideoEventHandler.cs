/*
 * Declares a video event callback taking a sender and VideoEventArgs.
 */
namespace Renmevik.Component.Media
{
	public delegate void VideoEventHandler(object sender, VideoEventArgs e);
}
