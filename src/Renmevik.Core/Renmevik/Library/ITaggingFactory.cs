using Renmevik.Library.Base;

namespace Renmevik.Library
{
    /// <summary>
    /// Factory for TaggingPanel objects (this is the legacy style interface).
    /// </summary>
    public interface ITaggingFactory
    {
        /// <summary>
        /// This is the parameterless form. ITaggingFactory2 adds an overload taking a
        /// TaggingTemplateKindEnum.
        /// </summary>
        ITaggingPanel CreateTaggingPanel();
    }
}
