/*
 * Declares a callback passing a string identifier and a long change in duration.
 */
namespace Renmevik.Component.Media
{
    public delegate void TimelineObjectChangedHandler(string id, long deltaDuration);
}
