/*
 * Declares a callback that receives both the previous and the new recorder state.
 */
namespace Renmevik.Component.Media
{
    public delegate void SceneRecorderStateChangedHandler(RecorderState oldState,
        RecorderState newState);
}
