using Renmevik.Library.Base;

namespace Renmevik.Library
{
    /// <summary>
    /// Factory for TaggingPanel objects (this is the new style interface).
    /// </summary>
    public interface ITaggingFactory2 : ITaggingFactory
    {
        /// <summary>
        /// Only reachable through an ITaggingFactory2 reference.
        /// InitializeFactoryForTaggingElements accepts the base ITaggingFactory.
        /// </summary>
        ITaggingPanel CreateTaggingPanel( TaggingTemplateKindEnum kind );
    }
}
