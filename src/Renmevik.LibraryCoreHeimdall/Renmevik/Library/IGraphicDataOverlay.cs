/*
 * Exposes a graphic overlay's media manager and extended drawing document.
 */
using Renmevik.LibraryCore.Document;

namespace Renmevik.Library
{
    public interface IGraphicDataOverlay
    {
        Renmevik.Library.Base.DDEMediaManager MediaManager { get; }

        IDrawingDocumentExtended DrawingDocumentExtended { get; }
	}
}
