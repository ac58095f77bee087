namespace Renmevik.Library
{
    /// <summary>
    /// Wrapper interface for Renmevik.Library.Base.IDrawingDocumentExtended
    /// </summary>
    public interface IDrawingDocumentExtended : Base.IDrawingDocumentExtended
    {
        /// <summary>
        /// Base.IDrawingDocumentExtended is a distinct type that this interface only exposes.
        /// </summary>
        Base.IDrawingDocumentExtended Document { get; }
    }
}
