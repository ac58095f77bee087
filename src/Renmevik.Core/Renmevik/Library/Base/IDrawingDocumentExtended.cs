namespace Renmevik.Library.Base
{
    /// <summary>
    /// The drawing document of a GraphicDataOverlay, created by the factory with the overlay's media
    /// manager.
    /// </summary>
    public interface IDrawingDocumentExtended : IDrawingDocument
    {
    }
}
