/*
 * Classifies a navigation group's content as documents, segments, mixed, or unknown.
 */
namespace Renmevik.ViewModel.Organizer
{
    public enum NavigationGroupContentType
    {
        Document,
        Segment,
        Mixed,
        Unknown
    }
}
