/*
 * Callback type for ICompositionView.AudioPlayerContainerChanged, passing the view that changed.
 */
namespace Renmevik.Component.Media
{
    public delegate void AudioPlayerContainerChangedHandler(ICompositionView sender);
}
