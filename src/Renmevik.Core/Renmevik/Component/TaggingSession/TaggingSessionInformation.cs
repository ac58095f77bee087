/*
 * Plain data holder for one session's id, title and description.
 */
namespace Renmevik.Component.TaggingSession
{
    public class TaggingSessionInformation
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
