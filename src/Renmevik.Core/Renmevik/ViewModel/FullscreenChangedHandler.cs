/*
 * Callback type carrying whether the new state is fullscreen or not.
 */
namespace Renmevik.ViewModel
{
    public delegate void FullscreenChangedHandler(bool newStateIsFullscreen);
}
