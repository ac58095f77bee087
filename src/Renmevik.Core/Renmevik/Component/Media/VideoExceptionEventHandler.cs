/*
 * Declares a callback taking a sender and VideoExceptionEventArgs for video exception events.
 */
namespace Renmevik.Component.Media
{
	public delegate void VideoExceptionEventHandler(object sender, VideoExceptionEventArgs e);
}
