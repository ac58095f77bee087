/*
 * Describes a session client: public id, name, subscription flag and reported activity.
 */
namespace Renmevik.Component.TaggingSession
{
    public interface ISessionClient
    {
        string PublicId { get; }

        string Name { get; }

        bool IsSubscribed { get; }

        ActivityReport Activity { get; }
    }
}
