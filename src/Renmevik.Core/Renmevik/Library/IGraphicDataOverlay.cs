using Renmevik.Library.Base;

namespace Renmevik.Library
{
    /// <summary>
    /// Graphic data overlay interface for documents.
    /// </summary>
    public interface IGraphicDataOverlay
    {
        /// <summary>
        /// Get the DDE media manager.
        /// </summary>
        /// <value>The media manager.</value>
        DDEMediaManager MediaManager { get; }

        /// <summary>
        /// Get the extended drawing document.
        /// </summary>
        /// <value>The GDO drawing document extended.</value>
        IDrawingDocumentExtended DrawingDocumentExtended { get; }
    }
}
