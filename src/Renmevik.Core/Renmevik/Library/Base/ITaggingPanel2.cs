namespace Renmevik.Library.Base
{
    /// <summary>
    /// A tagging panel that tells its kind; the template writes that kind beside the panel.
    /// </summary>
    public interface ITaggingPanel2 : ITaggingPanel
    {
        TaggingTemplateKindEnum Kind { get; }
    }
}
