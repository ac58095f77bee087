/*
 * Lists the kinds of activity a session client can report about itself.
 */
namespace Renmevik.Component.TaggingSession
{
    public enum ActivityReport
    {
        None,
        Listening,
        Watching,
        Recording
    }
}
