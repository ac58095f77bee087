namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// Raised when the owner's document map changes.
    /// </summary>
    public delegate void DrawingDocumentMapChangedHandler(IDrawingDocumentOwner sender);

    // This interface is to be implemented by any class needing to own a drawing document
    public interface IDrawingDocumentOwner
    {
        IDocument DrawingDocument { get; set; }
        bool HasDrawingDocument { get; }
        DrawingDocumentMap DrawingDocumentMap { get; }
        event DrawingDocumentMapChangedHandler DrawingDocumentMapChanged;
    }
}
