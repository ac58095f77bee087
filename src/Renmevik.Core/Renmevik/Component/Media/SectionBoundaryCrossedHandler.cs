/*
 * Declares a callback passing a sender, a long composer position and an integer direction.
 */
namespace Renmevik.Component.Media
{
    public delegate void SectionBoundaryCrossedHandler(object sender, long composerPosition, int direction);
}
