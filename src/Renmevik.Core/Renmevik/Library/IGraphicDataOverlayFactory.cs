using Renmevik.Library.Base;

namespace Renmevik.Library
{
    /// <summary>
    /// Factory interface for Graphic Data Overlay (GDO) for document creation.
    /// </summary>
    public interface IGraphicDataOverlayFactory
    {
        /// <summary>
        /// Create the DDE media manager.
        /// </summary>
        /// <returns>The GDO media source manager.</returns>
        DDEMediaManager CreateGDOMediaSourceManager();

        /// <summary>
        /// Create the extended drawing document
        /// </summary>
        /// <param name="mediaManager">Media manager.</param>
        /// <returns>The drawing document extended.</returns>
        Base.IDrawingDocumentExtended CreateDrawingDocumentExtended(DDEMediaManager mediaManager);
    }
}
