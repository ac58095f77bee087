/*
 * Declares a callback signature that passes a sender and its new fullscreen flag.
 */
namespace Renmevik.Component.Media
{
	public delegate void VideoElementFullscreenChangedHandler(object sender, bool isFullscreen);
}
