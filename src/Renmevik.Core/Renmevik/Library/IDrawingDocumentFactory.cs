namespace Renmevik.Library
{
    /// <summary>
    /// Mechanism for creating drawing documents through the legacy interface
    /// </summary>
    public interface IDrawingDocumentFactory
    {
        /// <summary>
        /// This returns the Base type, not the Renmevik.Library.IDrawingDocument wrapper.
        /// </summary>
        Base.IDrawingDocument CreateDrawingDocument();
    }
}
