/*
 * Callback type for ICompositionView.CompositionContainerChanged, passing the view whose container
 * changed.
 */
namespace Renmevik.Component.Media
{
    public delegate void CompositionContainerChangedHandler(ICompositionView sender);
}
