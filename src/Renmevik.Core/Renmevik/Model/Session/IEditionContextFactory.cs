/*
 * Factory contract whose single method yields an EditionContext for the session.
 */
using Renmevik.Library.Web;

namespace Renmevik.Model.Session
{
    public interface IEditionContextFactory
    {
        EditionContext CreateSessionEditionContext();
    }
}
