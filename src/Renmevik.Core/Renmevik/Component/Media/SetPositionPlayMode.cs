/*
 * Enumerates play modes for setting a position; Keep is zero and NoPlay is eleven.
 */
namespace Renmevik.Component.Media
{
    public enum SetPositionPlayMode
    {
        Keep,
        Paused,
        Playing,
        SetPlay, SetPause, PlayState, Play, None, DoNothing, KeepPlayState, Fast, NoPlay
    }
}
