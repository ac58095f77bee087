using Renmevik.Library.Web;
using Renmevik.Library.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// A utility class to create an EditionContext instance base on Renmevik tools argument.
    /// </summary>
    public interface IEditionContextFactory : Renmevik.Model.Session.IEditionContextFactory
    {
        /// <summary>
        /// Create an EditionContext for the given match.
        /// </summary>
        /// <param name="match">The given match.</param>
        /// <returns>An EditionContext instance</returns>
        EditionContext CreateMatchEditionContext(IPresenterItemMatch match);
    }
}
